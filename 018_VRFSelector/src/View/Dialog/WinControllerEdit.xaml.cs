/*
 * Provides the WPF dialog for wiring controllers and safety alarms to the indoor units (IDUs) of a
 * system. The integer type passed to the constructor sets the mode. Mode 0 shows the wiring-group
 * list. Modes 1 and 3 show the IDU list. Mode 2 opens on a given controller: it selects that
 * controller's existing group, creates a new multi-controller group after the user confirms, or
 * falls back to mode 1. Items are dragged out of the catalogue and selected lists with an adorner
 * and dropped onto targets that add or remove them. Every change goes through the shared
 * VmWringEdit instance, which is also the DataContext. Group edits finish with
 * UpdateAllIDUController(false, null), UpdateSystem and SaveBuildingWringControl, in that order.
 * IDU edits finish with SaveIDUController.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.View.Dialog;
using VRFSelector.View.DragDropStyle;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinControllerEdit.xaml 的交互逻辑
    /// </summary>
    public partial class WinControllerEdit : BaseWindow
    {
        /// <summary>
        /// The view model behind every list and panel here. The constructor assigns it once per
        /// mode, or twice when mode 2 falls back to mode 1, and then uses it as the DataContext.
        /// </summary>
        public VmWringEdit vmWringEdit;
        /// <summary>
        /// Holds the item being dragged for all four drag sources. It is a ControllerWring or a
        /// SafetyAlarmsWring depending on the list the drag started from, and each source casts it
        /// to its own type.
        /// </summary>
        private object currentController;
        /// <summary>
        /// Mode switch read by the constructor, UpdateGrid, BtnOk_Click and both list selection
        /// handlers. Values are 0 for groups, 1 and 3 for IDUs, and 2 for a given controller. The
        /// constructor can change it from 2 to 1.
        /// </summary>
        private int Type;
        // 拖动图片
        private AdornerLayer mAdornerLayer = null;
        /// <summary>
        /// Cleared only when the multi-controller confirmation returns null. In that case the
        /// constructor returns before DataContext, the refrigerant panel and the group-list
        /// subscription are set up.
        /// </summary>
        public bool IShowWin = true;

        public bool isWringEdit = true;

        /// <summary>
        /// query continue drag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // mAdornerLayer is non-null only while DoDragDrop runs in one of the PreviewMouseMove
            // handlers. Calling Update there redraws the drag image as the pointer moves.
            mAdornerLayer.Update();

        }
        //是否开户选择IDU控制器界面(如果选择IDU控制器不需要弹出模块选择窗口)
        public bool IsIDUWringEdit = false;

        /// <summary>
        /// 室内机编辑
        /// 添加编辑时多室内机时常规界面
        /// </summary>
        /// <param name="IDU">要编辑的室内机，没有的话即为控制器界面</param>
        public WinControllerEdit(VmWring VmWring, IndoorUnits IDU = null, ControllerWring controllerWring = null, SafetyAlarmsWring safetyAlarmsWring = null, int type = 0)
        {
            // Must run first, because every named element used below is created by it.
            InitializeComponent();
            LanguageHelper.GetElement(this);
            _lock_del = new object();

            // Stores this window's message element in the shared PageConst slot before any handler
            // runs. Handlers below report their results through PageCommon.ShowEditOutdoorMsg.
            PageConst.TxtEditOduMsg = TxtOutdoorMsg;
            Type = type;
            // Each case chooses which list is visible and builds the view model in the matching
            // mode. Types 1 and 3 both build mode 1. Type 3 stays 3 in the field, so UpdateGrid
            // and BtnOk_Click do nothing extra for it.
            switch (Type)
            {
                //可以编辑校验所点击的室内机还是系统相关界面
                case 0:
                    WiringListBorder.Visibility = Visibility.Visible;
                    IDUsListBorder.Visibility = Visibility.Collapsed;
                    vmWringEdit = new VmWringEdit(VmWring, null, 0);
                    break;
                case 1:
                case 3:
                    WiringListBorder.Visibility = Visibility.Collapsed;
                    IDUsListBorder.Visibility = Visibility.Visible;
                    vmWringEdit = new VmWringEdit(VmWring, IDU, 1);
                    // Setting the index raises LbIDUs_SelectionChanged. vmWringEdit is already
                    // assigned, so that handler can load the chosen IDU's controllers and alarms.
                    LbIDUSLists.SelectedIndex = vmWringEdit.SetLbIDUSelectedIndex();
                    break;
                case 2:
                    vmWringEdit = new VmWringEdit(VmWring, IDU, 2);
                    // XK, LC and DB count as multi-controller types. VA, YK, GC and any other
                    // value do not.
                    bool bIsMultiController = false;
                    switch (controllerWring.m_ControllerType)
                    {
                        case ControllerType.XK:
                        case ControllerType.LC:
                        case ControllerType.DB:
                            bIsMultiController = true;
                            break;
                        case ControllerType.VA:
                        case ControllerType.YK:
                        case ControllerType.GC:
                            bIsMultiController = false;
                            break;
                        default:
                            bIsMultiController = false;
                            break;
                    }
                    // A result of -1 means no existing wiring group matches controllerWring, so a
                    // group must be created or the dialog must switch to IDU mode.
                    int index = vmWringEdit.SetLbWringSelectedIndex(controllerWring);
                    if (index == -1)
                    {
                        bool? showResult = null;
                        //添加提示，XK DB LC 类型的控制器添加时弹出确认界面
                        if ((IDU.ControllerCollection.FirstOrDefault(item => item.m_IsMultiControl == true) == null)
                            && bIsMultiController )
                        {
                            showResult = ShowTips(controllerWring);
                            // A null dialog result is treated as a cancel, and the window is
                            // marked not to be shown.
                            if(showResult==null)
                            {
                                IShowWin = false;
                                return;
                            }
                        }

                        // Trace: XK confirmed with true creates a new group. XK answered false,
                        // VA, or XK on an IDU that already has a multi control all take the else
                        // branch. In the last case showResult stays null, so it also takes the
                        // else branch.
                        if (bIsMultiController && (showResult == true))
                        {
                            WiringListBorder.Visibility = Visibility.Visible;
                            IDUsListBorder.Visibility = Visibility.Collapsed;
                            // AddWringGroup returns the new group's index. Setting it raises
                            // LbWringLists_SelectionChanged while Type is still 2, which makes
                            // that group current before InitWiringGroup fills it from
                            // controllerWring.
                            LbWringLists.SelectedIndex = vmWringEdit.AddWringGroup(true);
                            vmWringEdit.InitWiringGroup(controllerWring);
                            UpdateGrid();
                        }
                        else
                        {
                            WiringListBorder.Visibility = Visibility.Collapsed;
                            IDUsListBorder.Visibility = Visibility.Visible;
                            // The field switches to 1 so later handlers behave as IDU mode. A new
                            // mode-1 view model replaces the mode-2 one built above.
                            Type = 1;
                            vmWringEdit = new VmWringEdit(VmWring, IDU, 1);
                            LbIDUSLists.SelectedIndex = vmWringEdit.SetLbIDUSelectedIndex();
                        }
                    }
                    else
                    {
                        // The existing group is selected, and its selection handler binds the
                        // right-hand panel.
                        LbWringLists.SelectedIndex = index;
                    }
                    break;
            }
            DataContext = vmWringEdit;
            // The type combo appears only for R410A systems. The constructor parameter type is
            // checked here, not the field, so a mode-2 call that fell back to mode 1 still picks
            // index 0 through controllerWring. Changing the index raises
            // CtrTypeComBox_SelectionChanged.
            if (vmWringEdit.GetSystemRefrigerant() == RefrigerantType.R410A)
            {
                ControllerTypePanel.Visibility = Visibility.Visible;
                if (controllerWring != null || type==1)
                {
                    CtrTypeComBox.SelectedIndex = 0;
                }
                else
                {
                    CtrTypeComBox.SelectedIndex = 1;
                }
            }
            else
            {
                ControllerTypePanel.Visibility = Visibility.Collapsed;
            }
            // Subscribed only after the constructor's own group creation, so the handler does not
            // run for groups added above.
            vmWringEdit.WringGroupList.CollectionChanged += WringGroupList_CollectionChanged;

        }

        private bool? ShowTips(ControllerWring controllerWring)
        {
            // Formats the localized text W20038 with the controller's customer model name. The
            // dialog result comes back as true, false or null.
            string text=string.Format(LanguageHelper.GetControlLanguage("W20038"),controllerWring.m_ModelCustomer);
            return PageCommon.ShowDialog(text);
        }

        /// <summary>
        /// When the list becomes empty, the group detail panel is hidden. When groups exist but
        /// none is current, the last group is made current and rebound. For example, adding the
        /// first group with nothing selected makes it current.
        /// </summary>
        private void WringGroupList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (vmWringEdit.WringGroupList.Count == 0)
            {
                WringGroupInfo.Visibility = Visibility.Collapsed;
            }
            else
            {
                WringGroupInfo.Visibility = Visibility.Visible;
                if (vmWringEdit.currentControllerWring == null)
                {
                    vmWringEdit.currentControllerWring = vmWringEdit.WringGroupList.Last();
                    UpdateGrid();
                }
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Modes 0 and 2 run the save sequence: rebuild IDU controllers from the groups, update
            // the system, then save. Mode 1 saves nothing here, because IDU handlers call
            // SaveIDUController after each change. Mode 3 matches no case.
            switch (Type)
            {
                case 0:
                case 2:
                    vmWringEdit.UpdateAllIDUController(false, null);
                    vmWringEdit.UpdateSystem();
                    vmWringEdit.SaveBuildingWringControl();
                    break;
                case 1:
                    break;
            }
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without calling any save method. Changes that handlers have already saved
            // stay in place.
            Close();
        }

        #region 控制器列表拖回移除

        /// <summary>
        /// 从已选控制器拖回列表时移除
        /// </summary>
        private void listBoxController_Drop(object sender, DragEventArgs e)
        {
            // Reads the dragged payload by type. Drops of any other data, or drops made when no
            // IDU is loaded, are ignored.
            object data = e.Data.GetData(typeof(ControllerWring));
            ControllerWring cw = data as ControllerWring;
            if (cw == null)
            {
                return;
            }
            if (vmWringEdit.currentIDU == null)
            {
                return;
            }
            // A vmController is built for the current system and IDU for each drop. It receives
            // the removal and is then passed to SaveIDUController.
            vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
            vmWringEdit.RemoveIDUController(cw, vmcontroller);
            // The removal check is skipped only for the two model strings listed. For every other
            // model it runs after the controller is removed.
            if (cw.m_Model != "XE70-11/H" && cw.m_Model != "XK57")
            {
                vmWringEdit.CheckControllerRemoveResult();
            }
            vmWringEdit.SaveIDUController(vmcontroller);
        }

        /// <summary>
        /// 从控制器列表拖出
        /// </summary>
        private void WrapPanel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Starts a drag only while the left button is held. Each mouse move with the button up
            // returns at once.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            ListBox source = listBoxController;
            // The selected value is only a fallback. It is replaced by the content of the
            // ListBoxItem under the pointer, so the dragged item is the one under the mouse even
            // if selection lags.
            currentController = source.SelectedValue;
            HitTestResult hit = VisualTreeHelper.HitTest(source, e.GetPosition(source));
            if (hit == null)
            {
                return;
            }
            // The hit element is usually a child inside the item template, so the code walks up
            // the visual tree to the enclosing ListBoxItem. Moves over empty list space return
            // here.
            ListBoxItem hitItem = Utils.FindVisualParent<ListBoxItem>(hit.VisualHit);
            if (hitItem == null)
            {
                return;
            }
            if (hitItem != null)
            {
                currentController = hitItem.Content;
            }
            // The adorner is attached before DoDragDrop, which blocks until the drop ends. After
            // that the adorner is removed and the layer reference is cleared.
            DragDropAdorner adorner = new DragDropAdorner(hitItem);
            mAdornerLayer = AdornerLayer.GetAdornerLayer(source);
            mAdornerLayer.Add(adorner);
            if (currentController == null)
            {
                return;
            }
            // The payload is typed as ControllerWring with a Copy effect. Drop handlers look it up
            // by that type.
            DragDrop.DoDragDrop(source, new DataObject((ControllerWring)currentController), DragDropEffects.Copy);
            mAdornerLayer.Remove(adorner);
            mAdornerLayer = null;
        }

        /// <summary>
        /// 从已选安全报警拖回列表时移除
        /// </summary>
        private void ListBoxSafetyAlarms_Drop(object sender, DragEventArgs e)
        {
            // Same flow as the controller removal, but for safety alarms. The alarm is removed
            // from the current IDU, and the result is saved through a fresh vmController.
            object data = e.Data.GetData(typeof(SafetyAlarmsWring));
            SafetyAlarmsWring alarm = data as SafetyAlarmsWring;
            if (alarm == null)
            {
                return;
            }
            if (vmWringEdit.currentIDU == null)
            {
                return;
            }
            vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
            vmWringEdit.RemoveIDUSafetyAlarms(alarm, vmcontroller);
            vmWringEdit.SaveIDUController(vmcontroller);
        }

        /// <summary>
        /// 从安全报警列表拖出
        /// </summary>
        private void SAWrapPanel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            ListBox source = listBoxSafetyAlarms;
            // Mirrors WrapPanel_PreviewMouseMove for the safety-alarm catalogue. The payload is a
            // SafetyAlarmsWring instead.
            currentController = source.SelectedValue;
            HitTestResult hit = VisualTreeHelper.HitTest(source, e.GetPosition(source));
            if (hit == null)
            {
                return;
            }
            ListBoxItem hitItem = Utils.FindVisualParent<ListBoxItem>(hit.VisualHit);
            if (hitItem == null)
            {
                return;
            }
            if (hitItem != null)
            {
                currentController = hitItem.Content;
            }
            DragDropAdorner adorner = new DragDropAdorner(hitItem);
            mAdornerLayer = AdornerLayer.GetAdornerLayer(source);
            mAdornerLayer.Add(adorner);
            if (currentController == null)
            {
                return;
            }
            DragDrop.DoDragDrop(source, new DataObject((SafetyAlarmsWring)currentController), DragDropEffects.Copy);
            mAdornerLayer.Remove(adorner);
            mAdornerLayer = null;
        }

        #endregion

        #region 布线组界面

        private void LbWringLists_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs only in modes 0 and 2, so selection changes made while the dialog is in IDU
            // mode leave the panels alone.
            if (LbWringLists.SelectedItem == null || (Type != 0 && Type != 2))
            {
                return;
            }
            WringGroupInfo.Visibility = Visibility.Visible;
            IDUControllerInfo.Visibility = Visibility.Collapsed;
            vmWringEdit.currentControllerWring = LbWringLists.SelectedItem as ControllerWring;
            // The drop hint is shown while the selected group has a null or empty model, which
            // means no controller has been dropped onto it yet.
            TbDropController.Visibility = string.IsNullOrEmpty(vmWringEdit.currentControllerWring.m_Model)
                ? Visibility.Visible
                : Visibility.Collapsed;
            // Refreshes which controller-type tabs are visible, then rebinds the detail panel to
            // the new current group.
            InitControllerTypeTableShow();
            UpdateGrid();
        }

        /// <summary>
        /// 新增布线组
        /// </summary>
        private void AddWringControlled_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selecting the new group's index makes it current through
            // LbWringLists_SelectionChanged. The drop hint is then shown for it right away.
            LbWringLists.SelectedIndex = vmWringEdit.AddWringGroup(false);
            TbDropController.Visibility = Visibility.Visible;
            UpdateGrid();
        }

        /// <summary>
        /// 编辑布线组包含的室内机
        /// </summary>
        private void AddWringControlledEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Fills IDUs with candidates for the group. When none exist, error ErrorMessage019 is
            // shown and no filter dialog opens.
            vmWringEdit.InitIDUs(true);
            if (vmWringEdit.IDUs.Count == 0)
            {
                Mes mes = new Mes();
                mes.Add(MesType.Error, "ErrorMessage019");
                PageCommon.ShowEditOutdoorMsg(mes);
                return;
            }
            // The filter dialog opens modally in group mode, with true and no IDU. After it
            // closes, its messages are shown, the panel is rebound and the group save sequence
            // runs.
            WinIDUsfilter win = new WinIDUsfilter(vmWringEdit, true, null);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
            PageCommon.ShowEditOutdoorMsg(win.mes);
            UpdateGrid();
            vmWringEdit.UpdateAllIDUController(false, null);
            vmWringEdit.UpdateSystem();
            vmWringEdit.SaveBuildingWringControl();
        }

        /// <summary>
        /// 控制器拖放到布线组
        /// </summary>
        private void borderGroupController_Drop(object sender, DragEventArgs e)
        {
            // Accepts only ControllerWring payloads. When no group is current, a blank group is
            // created so the check below has an object to work on.
            object data = e.Data.GetData(typeof(ControllerWring));
            if (data == null)
            {
                return;
            }
            if (vmWringEdit.currentControllerWring == null)
            {
                vmWringEdit.currentControllerWring = new ControllerWring();
            }
            Mes mes = new Mes();
            ControllerWring dropped = data as ControllerWring;
            // IsController checks the dropped controller against the IDUs already in the group and
            // writes any problem into mes.
            if (vmWringEdit.IsController(vmWringEdit.currentControllerWring.m_WringIUDs, dropped, mes))
            {
                // Fields are copied into the existing group object rather than replacing it. This
                // keeps the same reference in WringGroupList and in the ListBox selection.
                // SetViewModelCustomer runs after the copy.
                ControllerWring group = vmWringEdit.currentControllerWring;
                group.m_ID = dropped.m_ID;
                group.m_IsStandard = dropped.m_IsStandard;
                group.m_LineModel = dropped.m_LineModel;
                group.m_Image = dropped.m_Image;
                group.m_ControllerType = dropped.m_ControllerType;
                group.m_ModelCustomer = dropped.m_ModelCustomer;
                group.m_Model = dropped.m_Model;
                group.SetViewModelCustomer(dropped.m_ModelCustomer);
                UpdateGrid();
                vmWringEdit.UpdateAllIDUController(false, null);
                vmWringEdit.UpdateSystem();
                vmWringEdit.SaveBuildingWringControl();
                TbDropController.Visibility = Visibility.Collapsed;
            }
            // Runs on both outcomes, so a rejected drop shows its reason and an accepted one shows
            // any notes left in mes.
            PageCommon.ShowEditOutdoorMsg(mes);
        }

        /// <summary>
        /// 刷新右侧信息的数据源
        /// </summary>
        private void UpdateGrid()
        {
            // Modes 0 and 2 bind the detail panel to the current group. Mode 1 binds the IDU
            // controller list to the view model. Mode 3 binds nothing.
            switch (Type)
            {
                case 0:
                case 2:
                    WringGroupInfo.DataContext = vmWringEdit.currentControllerWring;
                    break;
                case 1:
                    IDUsControllers.DataContext = vmWringEdit;
                    break;
            }
        }

        #endregion

        #region  2019-08-07 临时死保护
        /// <summary>
        /// Guards the delete sequence in Del_MouseDown. No other member locks on it.
        /// </summary>
        private object _lock_del = new object();

        #endregion

        #region 选择控制器拖出添加到IDU
        /// <summary>
        /// 删除单个控制器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Del_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //点击子项获取值
            Point point = e.GetPosition(this.LbWringLists);
            // The hit test runs against LbWringLists at the click position, so the delete target
            // is the group whose item contains the click.
            HitTestResult result = VisualTreeHelper.HitTest(this.LbWringLists, point);
            if (result == null)
            {
                return;
            }
            ListBoxItem myListBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (myListBoxItem == null)
            {
                return;
            }
            ControllerWring cw = myListBoxItem.Content as ControllerWring;
            if (cw != null)
            {
                //2019-08-07  临时加锁
                lock (_lock_del)
                {
                    // The group is detached from every IDU before it leaves the list. Removing it
                    // raises WringGroupList_CollectionChanged, which hides the detail panel if the
                    // list is now empty.
                    vmWringEdit.UpdateAllIDUController(true, cw);//所有IDU先删除
                    vmWringEdit.WringGroupList.Remove(cw);
                    // This is a reference comparison. Only deleting the group being shown moves
                    // the selection to the first item.
                    if (cw == vmWringEdit.currentControllerWring)
                    {
                        LbWringLists.SelectedIndex = 0;
                    }
                    
                        // IDU controllers are rebuilt from the remaining groups and then saved, in
                        // the same order BtnOk_Click uses.
                        vmWringEdit.UpdateAllIDUController(false, null);
                        vmWringEdit.UpdateSystem();
                        vmWringEdit.SaveBuildingWringControl();
                }
            }
        }

        /// <summary>
        /// 拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxSelectController_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // Drags from the IDU's selected-controller list. The pointer lookup matches the
                // catalogue drag, but the adorner layer belongs to IDUsControllers.
                ListBox lb = IDUsControllers;
                currentController = lb.SelectedValue;
                //必须放在return前面，否则拖动时需要重复左直按住鼠标移动两次才导致拖拽图片和当前选择listBoxItem不对！
                // 获取当前鼠标相对于listview的位置
                Point point = e.GetPosition(this.IDUsControllers);
                // hit test 工具类，获取鼠标点击的集合
                HitTestResult result = VisualTreeHelper.HitTest(this.IDUsControllers, point);
                if (result == null)
                {
                    return;
                }
                ListBoxItem selectedItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
                if (selectedItem == null)
                {
                    return;
                }
                if (selectedItem != null)
                {
                    currentController = selectedItem.Content;
                }
                // 鼠标拖动生成拖动图片（并且获取拖放数据，添加LBitemMode adorner）
                DragDropAdorner DropAdoner = new DragDropAdorner(selectedItem);
                // Adorner 在VisualTree上面进行拖动元素的样式设计，这个layer包含了数个Aoorner
                // 否则拖拽时只阻断了落下之后的程序继续执行，也就是说落下时增加元素已确定（只能拖动确定最后一次落下的操作）
                //在拖动前把样式附加到Adorner上
                mAdornerLayer = AdornerLayer.GetAdornerLayer(IDUsControllers);
                // The drag image is attached to the list's adorner layer, where
                // OnQueryContinueDrag keeps it updated until DoDragDrop returns.
                mAdornerLayer.Add(DropAdoner);
                if (currentController != null)
                {
                    // The selected controller is offered as a ControllerWring, so the same payload
                    // type works for both adding and removing drop targets.
                    DataObject dragData = new DataObject((ControllerWring)currentController);

                    DragDrop.DoDragDrop(lb, dragData, DragDropEffects.Copy);
                    //去除被拖动元素的样式
                    mAdornerLayer.Remove(DropAdoner);
                    mAdornerLayer = null;
                }
            }
        }

        private void ControllerControl_Drop(object sender, DragEventArgs e)
        {
            IDataObject dataObject = new DataObject();
            dataObject = e.Data;
            // Only ControllerWring payloads are handled. A drop is ignored when IDUController
            // already contains the dragged object.
            object data = dataObject.GetData(typeof(ControllerWring));
            if (data != null)
            {

                ControllerWring cw = data as ControllerWring;
                vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
                if (cw != null)
                {
                    if (vmWringEdit.IDUController.Contains(cw))
                    {
                        return;
                    }

                    //判断控制器和室内机匹配
                    int num = vmWringEdit.IDUController.Count(item => item.m_ControllerType != ControllerType.YK);
                    //判断控制器选择正确性
                    ControllerWring controllerCopy = cw.CloneObject();
                    Mes mes = new Mes();
                    // The three checks run in order with short-circuit: selection result,
                    // duplicate controller, then whether it can join. The first failure stops the
                    // rest and leaves its reason in mes.
                    if (vmWringEdit.CheckControllerSelectResult(controllerCopy.m_ControllerType, ref mes)
                          && vmWringEdit.CheckIsAddTheSameController(controllerCopy, ref mes)
                          && vmWringEdit.CheckIsControllerCanJion(controllerCopy, ref mes))
                    {
                        //作为界面显示备胎，名字是界面显示的名字
                        controllerCopy.m_Name = vmWringEdit.SetSysControllerName(false, null);
                        // The copy gets a display name from SetSysControllerName, a fresh Guid so
                        // repeated drops of the same catalogue item stay distinct, and the
                        // selected IDU's Guid as its owner.
                        controllerCopy.Guid = Guid.NewGuid();
                        controllerCopy.Guid_IDU = vmWringEdit.currentidu.m_GuidSelf;
                        // Each of the three collections receives its own clone. A later edit to
                        // one therefore does not change the others.
                        vmWringEdit.IDUController.Add(controllerCopy.CloneObject());
                        vmcontroller.SelectControllerCollection.Add(controllerCopy.CloneObject());
                        vmWringEdit.currentIDU.ControllerCollection.Add(controllerCopy.CloneObject());
                        PageCommon.ShowEditOutdoorMsg(mes);
                    }
                    else
                    {
                        PageCommon.ShowEditOutdoorMsg(mes);
                    }
                }
                // SaveIDUController runs whether the checks passed or failed, as long as a payload
                // was present.
                vmWringEdit.SaveIDUController(vmcontroller);
            }
        }

        #endregion

        #region 用户选择控制器界面

        private void LbIDUs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs only in modes 1 and 3, and not while IDUAddWiringGroup_MouseDown holds
            // IsIDUWringEdit.
            if (LbIDUSLists.SelectedItem != null && (Type == 1 || Type == 3) && !IsIDUWringEdit)
            {
                WringGroupInfo.Visibility = Visibility.Collapsed;
                IDUControllerInfo.Visibility = Visibility.Visible;

                // Controllers and alarms are loaded for the selected IDU before currentidu is set
                // and the lists are reloaded. The tab and list refreshes then read that loaded
                // state.
                vmWringEdit.LoadIDUController(LbIDUSLists.SelectedItem as WringIDUInfo);
                vmWringEdit.LoadIDUSafetyAlarms(LbIDUSLists.SelectedItem as WringIDUInfo);
                vmWringEdit.currentidu = LbIDUSLists.SelectedItem as WringIDUInfo;
                vmWringEdit.ReloadIDUController();
                InitWringControllerListShow();
                vmWringEdit.InitWringSafetyAlarmsList();
                InitControllerTypeTableShow();
                InitSafetyAlarmsTypeTableShow();
                InitWringSafetyAlarmsListShow();
                //加载IDU的时候将这些操作保存到备胎中，，在IDU界面增加控制器首先是要保存到备胎系统里面
                vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
                // Saves a snapshot of the loaded IDU at once, so later drops in this view start
                // from a saved state.
                vmWringEdit.SaveIDUController(vmcontroller);
                //切换IDU的时候去掉信息提示
                Mes mes = new Mes();
                // Passing an empty Mes clears any message left over from the previous IDU.
                PageCommon.ShowEditOutdoorMsg(mes);
            }
        }

        /// <summary>
        /// 初始化IDU含有的控制类型
        /// </summary>
        private void InitControllerTypeTableShow()
        {
            // Skipped when the catalogue list is empty, which leaves the previous tab visibility
            // as it was. Each tab is shown only if that controller type exists.
            if (vmWringEdit.WringControllerList.Count > 0)
            {

                if (vmWringEdit.IsControllerExist(ControllerType.XK))
                {
                    CtrXK.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrXK.Visibility = Visibility.Collapsed;
                    // Hiding any tab resets the selection to the first tab. For example, a list
                    // with only VA and YK hides XK, DB, LC and GC and selects index 0.
                    TabControllerType.SelectedIndex = 0;
                }
                if (vmWringEdit.IsControllerExist(ControllerType.DB))
                {
                    CtrDB.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrDB.Visibility = Visibility.Collapsed;
                    TabControllerType.SelectedIndex = 0;
                }
                if (vmWringEdit.IsControllerExist(ControllerType.LC))
                {
                    CtrLC.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrLC.Visibility = Visibility.Collapsed;
                    TabControllerType.SelectedIndex = 0;
                }
                if (vmWringEdit.IsControllerExist(ControllerType.YK))
                {
                    CtrYK.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrYK.Visibility = Visibility.Collapsed;
                    TabControllerType.SelectedIndex = 0;
                }
                if (vmWringEdit.IsControllerExist(ControllerType.VA))
                {
                    CtrVA.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrVA.Visibility = Visibility.Collapsed;
                    TabControllerType.SelectedIndex = 0;
                }
                if (vmWringEdit.IsControllerExist(ControllerType.GC))
                {
                    CtrGC.Visibility = Visibility.Visible;
                }
                else
                {
                    CtrGC.Visibility = Visibility.Collapsed;
                    TabControllerType.SelectedIndex = 0;
                }
            }
        }

        private void InitSafetyAlarmsTypeTableShow()
        {
            // The standard-sensor tab shows when at least one alarm has m_IsStandardSensors true,
            // and the other tab shows when at least one has it false. The selection is reset only
            // when the second tab is hidden.
            if (vmWringEdit.WringSafetyAlarmsList.Count > 0)
            {
                if (vmWringEdit.WringSafetyAlarmsList.FirstOrDefault(item => item.m_IsStandardSensors == true) != null)
                {
                    Sensor.Visibility = Visibility.Visible;
                }
                else
                {
                    Sensor.Visibility = Visibility.Collapsed;
                }
                if (vmWringEdit.WringSafetyAlarmsList.FirstOrDefault(item => item.m_IsStandardSensors == false) != null)
                {
                    NOSensor.Visibility = Visibility.Visible;
                }
                else
                {
                    NOSensor.Visibility = Visibility.Collapsed;
                    TabSafetyAlarmsType.SelectedIndex = 0;
                }
            }
        }

        #region 选择控制器拖出添加到IDU

        /// <summary>
        /// 拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxSelectSafetyAlarms_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // Mirrors listBoxSelectController_PreviewMouseMove for the IDU's selected safety
                // alarms, with the adorner on IDUsSafetyAlarms.
                ListBox lb = IDUsSafetyAlarms;
                currentController = lb.SelectedValue;
                //必须放在return前面，否则拖动时需要重复左直按住鼠标移动两次才导致拖拽图片和当前选择listBoxItem不对！
                // 获取当前鼠标相对于listview的位置
                Point point = e.GetPosition(this.IDUsSafetyAlarms);
                // hit test 工具类，获取鼠标点击的集合
                HitTestResult result = VisualTreeHelper.HitTest(this.IDUsSafetyAlarms, point);
                if (result == null)
                {
                    return;
                }
                ListBoxItem selectedItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
                if (selectedItem == null)
                {
                    return;
                }
                if (selectedItem != null)
                {
                    currentController = selectedItem.Content;
                }
                // 鼠标拖动生成拖动图片（并且获取拖放数据，添加LBitemMode adorner）
                DragDropAdorner DropAdoner = new DragDropAdorner(selectedItem);
                // Adorner 在VisualTree上面进行拖动元素的样式设计，这个layer包含了数个Aoorner
                // 否则拖拽时只阻断了落下之后的程序继续执行，也就是说落下时增加元素已确定（只能拖动确定最后一次落下的操作）
                //在拖动前把样式附加到Adorner上
                mAdornerLayer = AdornerLayer.GetAdornerLayer(IDUsSafetyAlarms);
                mAdornerLayer.Add(DropAdoner);

                if (currentController != null)
                {
                    // The payload is a SafetyAlarmsWring, so only alarm drop targets read it.
                    DataObject dragData = new DataObject((SafetyAlarmsWring)currentController);

                    DragDrop.DoDragDrop(lb, dragData, DragDropEffects.Copy);
                    //去除被拖动元素的样式
                    mAdornerLayer.Remove(DropAdoner);
                    mAdornerLayer = null;
                }
            }
        }

        private void SafetyAlarms_Drop(object sender, DragEventArgs e)
        {
            IDataObject dataObject = new DataObject();
            dataObject = e.Data;
            // Alarm counterpart of ControllerControl_Drop. An alarm that IDUSafetyAlarms already
            // contains is ignored.
            object data = dataObject.GetData(typeof(SafetyAlarmsWring));
            if (data != null)
            {

                SafetyAlarmsWring cw = data as SafetyAlarmsWring;
                vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
                if (cw != null)
                {
                    if (vmWringEdit.IDUSafetyAlarms.Contains(cw))
                    {
                        return;
                    }
                    SafetyAlarmsWring alarmCopy = cw.CloneObject();
                    Mes mes = new Mes();
                    // Two checks run with short-circuit, and the first failure leaves its reason
                    // in mes. Unlike controllers, no display name is assigned.
                    if (vmWringEdit.ChecksafetyAlarmSelectResult(ref mes)
                          && vmWringEdit.CheckIsAddTheSafetyAlarms(alarmCopy, ref mes))
                    {
                        //作为界面显示备胎，名字是界面显示的名字

                        alarmCopy.Guid = Guid.NewGuid();
                        // The owner is taken from currentidu, and separate clones go into the
                        // three collections, as with controllers.
                        alarmCopy.Guid_IDU = vmWringEdit.currentidu.m_GuidSelf;
                        vmWringEdit.IDUSafetyAlarms.Add(alarmCopy.CloneObject());
                        vmcontroller.SelectsafetyAlarmsCollection.Add(alarmCopy.CloneObject());
                        vmWringEdit.currentIDU.SafetyAlarmsCollection.Add(alarmCopy.CloneObject());
                        PageCommon.ShowEditOutdoorMsg(mes);
                    }
                    else
                    {
                        PageCommon.ShowEditOutdoorMsg(mes);
                    }
                }
                // Saved after every alarm drop that carried a payload, including rejected ones.
                vmWringEdit.SaveIDUController(vmcontroller);
            }
        }

        #endregion

        private void LbIDUs_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Maps the click position to the ListBoxItem under the pointer. Clicks outside any
            // element return early.
            Point point = e.GetPosition(this.LbIDUSLists);
            HitTestResult result = VisualTreeHelper.HitTest(this.LbIDUSLists, point);
            if (result == null)
            {
                return;
            }
            ListBoxItem myListBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
        }

        /// <summary>
        /// 添加布线组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IDUAddWiringGroup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //点击子项获取值
            Point point = e.GetPosition(this.LbIDUSLists);
            // The click position on LbIDUSLists identifies which IDU row's add-group element was
            // pressed.
            HitTestResult result = VisualTreeHelper.HitTest(this.LbIDUSLists, point);
            if (result == null)
            {
                return;
            }
            ListBoxItem myListBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (myListBoxItem == null)
            {
                return;
            }

            WringIDUInfo cw = myListBoxItem.Content as WringIDUInfo;
            if (cw != null)
            {
                // The selection changes before the flag is raised, so LbIDUs_SelectionChanged
                // still loads the clicked IDU. The flag then blocks reloads while the steps below
                // run.
                LbIDUSLists.SelectedIndex = vmWringEdit.IDUs.IndexOf(cw);
                IsIDUWringEdit = true;
                Mes mes = new Mes();
                //校验IDU的布线组数是否大于1
                if (!vmWringEdit.CheckIsIDUWiringGroupCountless1(ref mes))
                {
                    PageCommon.ShowEditOutdoorMsg(mes);
                    IsIDUWringEdit = false;
                    return;
                }
                // Fills WringGroupList with the groups offered for this IDU. This also raises
                // WringGroupList_CollectionChanged.
                vmWringEdit.InitWiringGroupSelect(cw);
                //校验当前控制器中有没有可增加的布线组
                if(vmWringEdit.WringGroupList.Count == 0)
                {
                    // No offered groups means there is nothing to add, so error ErrorMessage021 is
                    // shown.
                    mes.Add(MesType.Error, "ErrorMessage021");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    IsIDUWringEdit = false;
                    return;
                }

                // The filter dialog opens in IDU mode, with false and the IDU. Afterwards the
                // IDU's controllers are saved and the system's IDU collection is updated.
                WinIDUsfilter win = new WinIDUsfilter(vmWringEdit, false, cw);
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
                PageCommon.ShowEditOutdoorMsg(win.mes);
                //增加IDU保存选择结果
                vmController vmcontroller = new vmController(vmWringEdit.currentSystem, vmWringEdit.currentIDU);
                vmWringEdit.SaveIDUController(vmcontroller);
                vmWringEdit.UpdateSysIduCollection();
            }
            // Reached when the clicked item is not a WringIDUInfo and after a normal finish. Every
            // early return above also clears the flag.
            IsIDUWringEdit = false;
        }

        #endregion
        #region 控制类型界面

        private void TabControllerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A tab switch refreshes the controller catalogue for the type of the newly selected
            // tab.
            InitWringControllerListShow();
        }

        private void TabSafetyAlarmsType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InitWringSafetyAlarmsListShow();
        }

        /// <summary>
        /// 初始化安全报警选择界面
        /// </summary>
        private void InitWringSafetyAlarmsListShow()
        {
            TabItem tabItem = TabSafetyAlarmsType.SelectedItem as TabItem;
            if (tabItem != null)
            {
                bool bIsSensor = false;
                // Only the tab named Sensor passes true. Any other tab shows the non-sensor alarm
                // list.
                if (tabItem.Name == "Sensor")
                {
                    bIsSensor = true;
                }
                vmWringEdit.InitWringSafetyAlarmsListShow(bIsSensor);
            }
        }
        /// <summary>
        /// 初始化控制器选择界面
        /// </summary>
        private void InitWringControllerListShow()
        {
            TabItem tabItem = TabControllerType.SelectedItem as TabItem;
            if (tabItem != null)
            {
                ControllerType ctype = ControllerType.VA;
                // Maps each tab name to its ControllerType. An unknown name falls to GC, and no
                // selected tab leaves the list unchanged.
                switch (tabItem.Name)
                {
                    case "CtrXK":
                        ctype = ControllerType.XK;
                        break;
                    case "CtrDB":
                        ctype = ControllerType.DB;
                        break;
                    case "CtrLC":
                        ctype = ControllerType.LC;
                        break;
                    case "CtrYK":
                        ctype = ControllerType.YK;
                        break;
                    case "CtrVA":
                        ctype = ControllerType.VA;
                        break;
                    case "CtrGC":
                        ctype = ControllerType.GC;
                        break;
                    default:
                        ctype = ControllerType.GC;
                        break;
                }
                vmWringEdit.InitWringControllerListShow(ctype);
            }
        }

        #endregion
        #region 切换控制器选择方式

        //选择方式改变界面列表显示切换
        private void CtrTypeComBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string SelectedItem = CtrTypeComBox.SelectedItem as string;
            // Only an item equal to the localized W12241 text shows the controller boxes. Any
            // other item, including null, shows the safety-alarm boxes.
            if (SelectedItem != null && SelectedItem == LanguageHelper.GetControlLanguage("W12241"))
            {
                GbSelectedController.Visibility = Visibility.Visible;
                GbControllerLists.Visibility = Visibility.Visible;
                GbSelectedSafetyAlarms.Visibility = Visibility.Collapsed;
                GbSafetyAlarmsLists.Visibility = Visibility.Collapsed;
            }
            else
            {
                GbSelectedController.Visibility = Visibility.Collapsed;
                GbControllerLists.Visibility = Visibility.Collapsed;
                GbSelectedSafetyAlarms.Visibility = Visibility.Visible;
                GbSafetyAlarmsLists.Visibility = Visibility.Visible;
            }
        }

        #endregion
        /// <summary>
        /// 标签页鼠标滚动支持
        /// </summary>
        private void ScrollViewerTab_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            var scrollViewer = sender as System.Windows.Controls.ScrollViewer;
            if (scrollViewer == null) return;

            // 根据滚轮方向水平滚动
            if (e.Delta > 0)
                scrollViewer.LineLeft();
            else
                scrollViewer.LineRight();

            // Marking the event handled stops the wheel from also scrolling an outer container.
            e.Handled = true;
        }

        /// <summary>
        /// 标签页左箭头点击
        /// </summary>
        private void TabScrollLeft_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.ScrollViewer scrollViewer = FindSiblingScrollViewer(sender);
            if (scrollViewer != null)
            {
                // Moves 150 units left and clamps at 0. For example, an offset of 100 becomes 0.
                scrollViewer.ScrollToHorizontalOffset(
                    Math.Max(0, scrollViewer.HorizontalOffset - 150));
            }
        }

        /// <summary>
        /// 标签页右箭头点击
        /// </summary>
        private void TabScrollRight_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.ScrollViewer scrollViewer = FindSiblingScrollViewer(sender);
            if (scrollViewer != null)
            {
                // Moves 150 units right and clamps at ExtentWidth minus ViewportWidth. For
                // example, extent 800, viewport 500 and offset 250 give min(300, 400) = 300.
                scrollViewer.ScrollToHorizontalOffset(
                    Math.Min(scrollViewer.ExtentWidth - scrollViewer.ViewportWidth,
                             scrollViewer.HorizontalOffset + 150));
            }
        }

        /// <summary>
        /// 标签页滚动变化时更新箭头可见性
        /// </summary>
        private void TabScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = sender as System.Windows.Controls.ScrollViewer;
            if (scrollViewer == null) return;

            // 获取父Grid下的RepeatButton
            var parent = VisualTreeHelper.GetParent(scrollViewer);
            var grid = parent as System.Windows.Controls.Grid;
            if (grid == null) return;

            // The arrow buttons are found by their Grid column in the ScrollViewer's parent Grid:
            // column 0 is left and column 2 is right.
            var leftButton = FindChildRepeatButton(grid, 0);
            var rightButton = FindChildRepeatButton(grid, 2);

            if (leftButton != null)
                leftButton.Visibility = scrollViewer.HorizontalOffset > 0 ? Visibility.Visible : Visibility.Collapsed;
            // The right arrow hides within one unit of the end. For example, extent 800, viewport
            // 500 and offset 299.5 give 799.5, which is not below 799, so it hides.
            if (rightButton != null)
                rightButton.Visibility = scrollViewer.HorizontalOffset + scrollViewer.ViewportWidth < scrollViewer.ExtentWidth - 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 查找关联的ScrollViewer
        /// </summary>
        private System.Windows.Controls.ScrollViewer FindSiblingScrollViewer(object sender)
        {
            var element = sender as FrameworkElement;
            if (element == null) return null;

            // Assumes the arrow button and its ScrollViewer share a parent Grid, and returns the
            // first ScrollViewer found among the Grid's children.
            var parent = VisualTreeHelper.GetParent(element);
            var grid = parent as System.Windows.Controls.Grid;
            if (grid == null) return null;

            // 查找Grid中的ScrollViewer
            foreach (var child in grid.Children)
            {
                var sv = child as System.Windows.Controls.ScrollViewer;
                if (sv != null) return sv;
            }
            return null;
        }

        /// <summary>
        /// 查找指定列的RepeatButton
        /// </summary>
        private System.Windows.Controls.Primitives.RepeatButton FindChildRepeatButton(System.Windows.Controls.Grid grid, int column)
        {
            foreach (var child in grid.Children)
            {
                var btn = child as System.Windows.Controls.Primitives.RepeatButton;
                // Returns the first RepeatButton in the given column, or null when none is there.
                // Callers skip that arrow on null.
                if (btn != null && System.Windows.Controls.Grid.GetColumn(btn) == column)
                    return btn;
            }
            return null;
        }
    }
}
