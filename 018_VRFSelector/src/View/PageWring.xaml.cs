/*
 * Code-behind for a wiring page that lists outdoor-unit systems in the TvOutdoor tree and draws
 * the selected system's controllers, safety alarms and indoor units on MyDesignerCanvas. Selecting
 * a tree item reloads that system's wiring view model, stores it in vmWring and redraws the
 * canvas. Menu clicks and canvas double-clicks open modal WinControllerEdit or other dialogs, and
 * afterwards the canvas is redrawn. Most of these handlers first reload the view model from the
 * selected tree item. The static Index lets a newly built page select the system that was selected
 * last.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFSelector.Common;
using VRFSelector.View.Dialog;
using VRFSelector.View.UserControls;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;
using VRFCommon;
using VRFModel.Enum;

namespace VRFSelector.View
{
    /// <summary>
    /// PageWring.xaml 的交互逻辑
    /// </summary>
    public partial class PageWring
    {
        /// <summary>
        /// Shared by every instance of the page. It is written on each tree selection and read when
        /// the tree loads, so a rebuilt page selects the same outdoor system again.
        /// </summary>
        static int Index = 0;
        /// <summary>
        /// Owns the collection of outdoor wiring systems bound to the tree.
        /// </summary>
        private VmPageWring vmPageWring;
        /// <summary>
        /// Wiring view model of the selected outdoor system. It is assigned only when a tree item
        /// is selected, and it is read again from the selected system after each reload so that
        /// later handlers use the refreshed instance.
        /// </summary>
        private VmWring vmWring;
        public PageWring()
        {
            // Set before InitializeComponent so that bindings built from the XAML format values
            // with the current culture instead of the WPF default.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            MenuItemIdu.Header = LanguageHelper.GetControlLanguage("M30007");
            MenuItemBatchEdit.Header = LanguageHelper.GetControlLanguage("M30013");
            MenuItemWringEdit.Header = LanguageHelper.GetControlLanguage("M30015");
            KeyDown += PageWring_KeyDown;
            vmPageWring = new VmPageWring();
            TvOutdoor.ItemsSource = vmPageWring.OutdoorWringSysCollection;
            PageConst.CurrentFlowSetColor = "BtnWring";
        }

        private void PageWring_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Backspace as handled stops the key press from bubbling above this page.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        private void TreeItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens the indoor-unit dialog for the current outdoor system. Unlike the controller
            // dialogs, the view model is not reloaded afterwards, and the existing vmWring is only
            // redrawn.
            WinIndoorUnitsTurn winIndoorUnitsTurn = new WinIndoorUnitsTurn(vmWring.CurrentOutdoorShow);
            winIndoorUnitsTurn.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winIndoorUnitsTurn);
            vmWring.RefreshCanvas(MyDesignerCanvas);
        }
        private void WringEdit_Click(object sender, RoutedEventArgs e)
        {
            // Mode 0 with no indoor unit, controller or alarm is the same add-controller call that
            // the canvas double-click uses.
            WinControllerEdit winControllerEdit = new WinControllerEdit(vmWring, null, null, null, 0);
            winControllerEdit.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winControllerEdit);
            // Relies on a tree item being selected. After the dialog, the wiring is rebuilt from
            // that system and the refreshed view model replaces vmWring.
            OutdoorWringSys outdoorWring = TvOutdoor.SelectedValue as OutdoorWringSys;
            outdoorWring.ReLoadVmWring();
            vmWring = outdoorWring.m_VmWring;
            vmWring.RefreshCanvas(MyDesignerCanvas);
        }
        private void MyDesignerCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only double-clicks are acted on, and single clicks fall through.
            if (e.ClickCount == 2)
            {
                Point pt = e.GetPosition(MyDesignerCanvas);
                // The hit test returns the topmost visual under the cursor. FindVisualParent then
                // walks up from it to find the user control that owns it.
                System.Windows.Media.HitTestResult hit = VisualTreeHelper.HitTest(MyDesignerCanvas, pt);
                if (hit == null)
                    return;

                UCController ctrl = Utils.FindVisualParent<UCController>(hit.VisualHit);
                if (ctrl != null)
                {
                    // A UCController shows either a ControllerWring or a SafetyAlarmsWring. A
                    // failed cast here sends the click to the safety-alarm branch.
                    ControllerWring selectCtrl = ctrl.DataContext as ControllerWring;
                    IndoorUnits selectIdu = null;
                    if (selectCtrl != null)
                    {
                        //判断被添加的是否是ODU模式转换
                        if ((vmWring.CurrentOutdoorShow.SystemType == VRFModel.Enum.FuncType.HeatRecovery || vmWring.CurrentOutdoorShow.SystemType == VRFModel.Enum.FuncType.WaterHeatRecovery) && (selectCtrl.m_IsMultiControl == false))
                        {
                            // In heat-recovery systems that are not multi-control, indoor units
                            // are grouped under mode converters, so each ContainIndoors group is
                            // searched. The break only leaves the inner loop, so later converters
                            // are still scanned.
                            foreach (ModeConverter odu in vmWring.CurrentOutdoorShow.ModeConvertersCollection)
                            {
                                foreach (var idus in odu.ContainIndoors)
                                {
                                    if (idus.Value.FirstOrDefault(item => item.ID == selectCtrl.Guid_IDU) != null)
                                    {
                                        selectIdu = idus.Value.FirstOrDefault(item => item.ID == selectCtrl.Guid_IDU);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other system types, and multi-control controllers, look the unit up
                            // in the flat IduCollection.
                            selectIdu = vmWring.CurrentOutdoorShow.IduCollection.FirstOrDefault(item => item.ID == selectCtrl.Guid_IDU);
                        }

                        // If a real indoor unit that is not an ODU converter is found, the
                        // controller dialog opens only when that unit already has controllers. If
                        // the controller has an empty IDU guid and an empty guid and is not
                        // multi-control, a message is shown. Every other case, including a unit
                        // that was not found, opens the add-controller dialog.
                        if (selectIdu != null && selectIdu.ID != Guid.Empty && selectIdu.IDUType != IDUType.ODUConverter)
                        {
                            if (selectIdu.ControllerCollection.Count > 0)
                            {
                                //当前IDU有控制器则打开编辑控制器页面
                                WinControllerEdit winController = new WinControllerEdit(vmWring, selectIdu, selectCtrl, null, 2);
                                winController.Owner = Window.GetWindow(this);
                                // The dialog decides through IShowWin whether it is shown. The
                                // reload and redraw below run either way.
                                if (winController.IShowWin)
                                    PageCommon.ShowDialog(winController);
                                OutdoorWringSys outdoorWring = TvOutdoor.SelectedValue as OutdoorWringSys;
                                outdoorWring.ReLoadVmWring();
                                vmWring = outdoorWring.m_VmWring;
                                vmWring.RefreshCanvas(MyDesignerCanvas);
                            }
                        }
                        else if (selectCtrl.Guid_IDU == Guid.Empty && selectCtrl.Guid == Guid.Empty && selectCtrl.m_IsMultiControl == false)
                        {
                            //当前IDU无室内机配置，提示连接室内机
                            System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0015"));
                        }
                        else
                        {
                            //当前IDU无控制器则打开添加控制器页面
                            WinControllerEdit winController = new WinControllerEdit(vmWring, null, null, null, 0);
                            winController.Owner = Window.GetWindow(this);
                            PageCommon.ShowDialog(winController);
                            OutdoorWringSys outdoorWring = TvOutdoor.SelectedValue as OutdoorWringSys;
                            outdoorWring.ReLoadVmWring();
                            vmWring = outdoorWring.m_VmWring;
                            vmWring.RefreshCanvas(MyDesignerCanvas);
                        }
                    }
                    else
                    {
                        // Any UCController that is not a ControllerWring is treated as a safety
                        // alarm. The same converter-or-flat lookup follows, but without the
                        // multi-control check.
                        SafetyAlarmsWring selecSA = ctrl.DataContext as SafetyAlarmsWring;
                        //判断被添加的是否是ODU模式转换
                        if (vmWring.CurrentOutdoorShow.SystemType == VRFModel.Enum.FuncType.HeatRecovery || vmWring.CurrentOutdoorShow.SystemType == VRFModel.Enum.FuncType.WaterHeatRecovery)
                        {
                            foreach (ModeConverter odu in vmWring.CurrentOutdoorShow.ModeConvertersCollection)
                            {
                                foreach (var idus in odu.ContainIndoors)
                                {
                                    if (idus.Value.FirstOrDefault(item => item.ID == selecSA.Guid_IDU) != null)
                                    {
                                        selectIdu = idus.Value.FirstOrDefault(item => item.ID == selecSA.Guid_IDU);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            selectIdu = vmWring.CurrentOutdoorShow.IduCollection.FirstOrDefault(item => item.ID == selecSA.Guid_IDU);
                        }

                        if (selectIdu != null && selectIdu.ID != Guid.Empty && selectIdu.IDUType != IDUType.ODUConverter)
                        {
                            // Mode 3 opens the alarm editor only when the unit already has alarms.
                            // Otherwise the double-click does nothing.
                            if (selectIdu.SafetyAlarmsCollection.Count > 0)
                            {
                                //当前IDU有安全警报器则打开编辑安全警报器页面
                                WinControllerEdit winController = new WinControllerEdit(vmWring, selectIdu, null, selecSA, 3);
                                winController.Owner = Window.GetWindow(this);
                                if (winController.IShowWin)
                                    PageCommon.ShowDialog(winController);
                                OutdoorWringSys outdoorWring = TvOutdoor.SelectedValue as OutdoorWringSys;
                                outdoorWring.ReLoadVmWring();
                                vmWring = outdoorWring.m_VmWring;
                                vmWring.RefreshCanvas(MyDesignerCanvas);
                            }

                        }
                    }

                }
                else//双击IDU打开安装选项设置页面
                {
                    // Double-clicking an indoor unit opens the installation-options dialog in mode
                    // 1 for real units. The reload and redraw still run for ODU converters and for
                    // units without an IndoorUnits context.
                    UCIduModel idu = Utils.FindVisualParent<UCIduModel>(hit.VisualHit);
                    if (idu != null)
                    {
                        IndoorUnits item = idu.DataContext as IndoorUnits;
                        if (item != null && item.IDUType != IDUType.ODUConverter)
                        {
                            WinControllerEdit winController = new WinControllerEdit(vmWring, item, null, null, 1);
                            winController.Owner = Window.GetWindow(this);
                            PageCommon.ShowDialog(winController);
                        }

                        OutdoorWringSys outdoorWring = TvOutdoor.SelectedValue as OutdoorWringSys;
                        outdoorWring.ReLoadVmWring();
                        vmWring = outdoorWring.m_VmWring;
                        vmWring.RefreshCanvas(MyDesignerCanvas);
                    }
                }
            }
        }

        private void btnExplain_Click(object sender, RoutedEventArgs e)
        {
            //弹出安装说明窗口
            PageCommon.ShowDialog(new WinGraphic(vmWring.CurrentOutdoorShow.SystemType));
            // Marked as handled so that the click does not bubble further.
            e.Handled = true;
        }
        private void TvOutdoor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the tree selection is cleared. In that case the current view
            // model and canvas are left as they are.
            if (e.NewValue == null)
                return;
            var outdoorWring = e.NewValue as OutdoorWringSys;
            // Umatch and RoofTop systems hide the indoor-unit and batch-edit menu items. Every
            // other selector type shows them.
            if (outdoorWring.m_ProjectSystem.m_SelectorType == SelectorType.Umatch || outdoorWring.m_ProjectSystem.m_SelectorType == SelectorType.RoofTop)
            {
                MenuItemIdu.Visibility = Visibility.Collapsed;
                MenuItemBatchEdit.Visibility = Visibility.Collapsed;
            }
            else
            {
                MenuItemIdu.Visibility = Visibility.Visible;
                MenuItemBatchEdit.Visibility = Visibility.Visible;
            }

            outdoorWring.ReLoadVmWring();
            vmWring = outdoorWring.m_VmWring;
            // Remembers the position in the shared static Index so that TvOutdoor_Loaded can
            // restore it.
            Index = vmPageWring.OutdoorWringSysCollection.IndexOf(outdoorWring);
            vmWring.RefreshCanvas(MyDesignerCanvas);
        }
        private void TvOutdoor_Loaded(object sender, EventArgs e)
        {
            // ContainerFromIndex returns null when the item container has not been generated. In
            // that case nothing is selected.
            var container = TvOutdoor.ItemContainerGenerator.ContainerFromIndex(Index);
            var treeViewItem = container as TreeViewItem;
            if (treeViewItem == null)
            {
                return;
            }
            // Selecting the item raises TvOutdoor_SelectedItemChanged, which loads vmWring and
            // draws the canvas.
            treeViewItem.IsSelected = true;
            treeViewItem.BringIntoView();
        }

        private void BatchEditControllers(object sender, RoutedEventArgs e)
        {
            // After batch editing, the current outdoor system is written back into the view
            // model's show list and redrawn, without calling ReLoadVmWring.
            WinBatchEditController winBatchEditController = new WinBatchEditController(vmWring.CurrentOutdoorShow);
            winBatchEditController.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winBatchEditController);
            vmWring.UpdateCurrentOutdoorInOutdoorShowList();
            vmWring.RefreshCanvas(MyDesignerCanvas);
        }
    }
}
