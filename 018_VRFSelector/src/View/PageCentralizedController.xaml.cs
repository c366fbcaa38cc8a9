/*
 * Code-behind for the centralized-controller page, where the user builds controller groups by
 * dragging outdoor systems and controller models between list boxes, and can switch to a wiring
 * drawing of one group. Drags start in Preview mouse handlers. Each one hit-tests the list under
 * the pointer, picks the payload, shows a DragDropAdorner and calls DragDrop.DoDragDrop. The
 * matching Drop handler reads the payload back by its CLR type and asks vm_CenterController to
 * add, edit or remove data. The view model is the DataContext and owns CenterCtrlGroupCollection;
 * its State and group collections raise change events that this page turns into a table refresh
 * and a reset of the wiring group picker. Page fields such as mAdornerLayer, selectGroup,
 * currentCentCtrl, ptStart and ctrlIsDown are shared between handlers, so their values depend on
 * which handler ran last, and each ThreadManager.OpenThread call is paired with a
 * ThreadManager.IsClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using VRFCommon;
using VRFDrawing;
using VRFSelector.Common;
using VRFSelector.View.DragDropStyle;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View
{
    //中央控制器
    public partial class PageCentralizedController : Page
    {
        /// <summary>
        /// UI dispatcher captured at construction; State_CollectionChanged uses it to run the table
        /// refresh on the UI thread whatever thread raised the change.
        /// </summary>
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// Created together with the page and set as its DataContext; all group, system and
        /// controller data the handlers read or change lives in this view model.
        /// </summary>
        private vm_CenterController Vm_CenterController = new vm_CenterController();
        /// <summary>
        /// Group whose name box last got focus. Only myNameBox_GotFocus assigns this field and only
        /// myNameBox_TextChanged reads it; the drop and click handlers that declare a local with
        /// the same name leave it unchanged. It starts as an empty group, not null.
        /// </summary>
        private CenterCtrlGroup currentCentCtrl = new CenterCtrlGroup();

        public PageCentralizedController()
        {
            // Opened here and closed in Page_Loaded, so the pair spans the time from construction
            // to the page's Loaded event.
            ThreadManager.OpenThread();
            CenterCtrlGroup currentCenControl = new CenterCtrlGroup();
            CurrDispatcher = Application.Current.Dispatcher;
            //判断当前语言
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            // Language is set before InitializeComponent so the elements created from XAML inherit
            // the current culture for binding formatting; LanguageHelper.GetElement receives the
            // page only after its element tree exists.
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // The page starts in the list layout, not the wiring layout; BtnWring_Click flips this
            // flag each time it toggles the layouts.
            BtnIsWring = false;
            this.DataContext = Vm_CenterController;
            // These image and tooltip values are the same ones BtnWring_Click restores when
            // leaving the wiring layout, so both places must change together.
            this.Wiring.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/ico/BtnWiring.png"));
            this.Wiring.ToolTip = LanguageHelper.GetControlLanguage("W60004");
            // 监听状态变化
            Vm_CenterController.State.CollectionChanged += State_CollectionChanged;
            // 中央控制器在绘图区,中间键监听
            MyDesignerCanvas.MouseDown += CentralCanvas_MouseDown;
            MyDesignerCanvas.MouseUp += CentralCanvas_MouseUp;
            // MouseDown, MouseMove and MouseUp together implement middle-button panning of the
            // drawing, sharing the reference point in ptStart.
            MyDesignerCanvas.MouseMove += CentralCanvas_MouseMove;
            // 监听键盘键
            this.KeyDown += PageCentralizedController_KeyDown;
            // These Keyboard.KeyDown and KeyUp handlers track the left Ctrl key in ctrlIsDown for
            // Ctrl+wheel zoom; they run alongside the page KeyDown handler above, which only deals
            // with Backspace.
            Keyboard.AddKeyDownHandler(this, this.CentralCanvas_KeyDown);
            Keyboard.AddKeyUpHandler(this, this.CentralCanvas_KeyUp);
            // 默认下拉框选择项（加载时）
            this.CCGroupSelectList.SelectedIndex = 0;
            // Every add, remove or reset of the groups moves the wiring group picker back to its
            // first entry, matching the initial selection made just above.
            Vm_CenterController.CenterCtrlGroupCollection.CollectionChanged += CenterCtrlGroupCollection_CollectionChanged;
			 //记录全局变量
            PageConst.CurrentFlowSetColor = "BtnCentralizedController";
        }

        #region 页面事件
        /// <summary>
        /// 键盘键Backspace
        /// </summary>
        private void PageCentralizedController_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace is marked handled at page level so the key stops bubbling here instead of
            // travelling further up to the page's host; all other keys pass through untouched.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 下拉款集合变化之后显示最顶自动加载最顶部
        /// </summary>
        void CenterCtrlGroupCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.CCGroupSelectList.SelectedIndex = 0;
        }

        /// <summary>
        /// 监听中央控制器配置页面状态变化
        /// </summary>
        void State_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Dispatcher.Invoke runs the delegate synchronously on the dispatcher thread, so
            // GetCenterCtrlGroupInfo updates bound data on the UI thread and this handler returns
            // only after the refresh is done.
            CurrDispatcher.Invoke(new Action(delegate
            {
                // A change that leaves State empty, such as a Clear, refreshes nothing.
                if (Vm_CenterController.State.Count != 0)
                {
                    // 获取修改后的中央控制器组才的赋值到表格上
                    Vm_CenterController.GetCenterCtrlGroupInfo();
                }
            }));
        }

        /// <summary>
        /// 添加集控组事件
        /// </summary>
        private void AddCentraliedControlled_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Vm_CenterController.Vm_AddControlGroup();
        }
        #endregion

        #region 拖拽事件
        /// <summary>
        /// 鼠标在外部机组已连上外部机组列表移除
        /// </summary>
        private void LbOutdoorSystemList_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            // The drag handlers pass a List<OutdoorCenCtrl> to DoDragDrop, and WPF stores such an
            // object under its type name, so asking for the same type returns the list; any other
            // payload gives null and the drop does nothing.
            object comcen = data.GetData(typeof(List<OutdoorCenCtrl>));
            if (comcen != null)
            {
                List<OutdoorCenCtrl> ccc =
                    comcen as List<OutdoorCenCtrl>;
                // Each dragged row is handled on its own; a row whose group or system can no
                // longer be found is skipped without a message.
                foreach (OutdoorCenCtrl outdoor in ccc)
                {
                    // Groups are matched through the dragged row's Ctrl_GroupGuid against each
                    // group's m_GuidSelf, and the system is then found inside that group by
                    // Sys_Guid, so the group's own instance is the one changed and removed.
                    foreach (CenterCtrlGroup cen in Vm_CenterController.CenterCtrlGroupCollection)
                    {
                        if (cen.m_GuidSelf == outdoor.Ctrl_GroupGuid)
                        {
                            OutdoorCenCtrl currentcentral = cen.OutdoorSystem.FirstOrDefault(
                                item => item.Sys_Guid == outdoor.Sys_Guid);
                            if (null != currentcentral)
                            {
                                // Unclickable rows keep their controller fields as they are; every
                                // other row loses its single controller before it is removed from
                                // the group.
                                if (!currentcentral.IsUnClick)
                                {
                                    currentcentral.Ctrl_Guid = new Guid();
                                    // A Umatch system that the view model reports as including a
                                    // gateway falls back to the "XK" image and the W40012 name;
                                    // any other system gets the "Blank" image and no name.
                                    if (currentcentral.m_SelectorType == SelectorType.Umatch && Vm_CenterController.IsUmatchIncludeGateway(currentcentral.Sys_Guid))
                                    {
                                        currentcentral.CtrlImage = "XK";
                                        currentcentral.CtrlName = LanguageHelper.GetControlLanguage("W40012");
                                    }
                                    else
                                    {
                                        currentcentral.CtrlImage = "Blank";
                                        currentcentral.CtrlName = null;
                                    }
                                }
                                //删除业务数据
                                cen.OutdoorSystem.Remove(currentcentral);
                                //系统数-1
                                cen.IduCount = cen.IduCount - currentcentral.IduCounts;
                                // Counters follow the removal: a group at IduCount 12 and
                                // SystemCount 3 that loses a system with IduCounts 4 ends at
                                // IduCount 8 and SystemCount 2.
                                cen.SystemCount = cen.SystemCount - 1;
                                // The view model is told only after the in-memory list and both
                                // counters have already changed, and it receives the removed row
                                // itself together with the group key.
                                Vm_CenterController.Vm_RemoveOutdoorCenCtrl(cen.m_GuidSelf, currentcentral);
                            }
                        }
                    }
                }
            }  
        }

        /// <summary>
        /// 鼠标在中央控制器中的组中数据拖动
        /// </summary>
        private void LbOutdoorCenCtrl_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            object comcen = data.GetData(typeof(List<OutdoorCenCtrl>));
            if (comcen != null)
            {
                // The drop point is hit-tested against the group list LbCenterCtrl, and the
                // nearest ListBoxItem up the visual tree decides which group receives the rows.
                Point p = e.GetPosition(LbCenterCtrl);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                    return;
                // This local hides the page field of the same name. The hit item is either a group
                // itself or a system row inside a group's inner list; for a row, the owning group
                // is the first whose OutdoorSystem contains that exact instance.
                CenterCtrlGroup currentCentCtrl = targetItem.Content as CenterCtrlGroup;
                if (null == currentCentCtrl)
                {
                    //进来就取出当前中央控制器的组
                    OutdoorCenCtrl indooritem = targetItem.Content as OutdoorCenCtrl;
                    if (indooritem != null)
                    {
                        foreach (var item in Vm_CenterController.CenterCtrlGroupCollection)
                        {
                            if (item.OutdoorSystem.Contains(indooritem))
                            {
                                currentCentCtrl = item;
                                break;
                            }
                        }
                    }
                }
                List<OutdoorCenCtrl> ccc = comcen as List<OutdoorCenCtrl>;
                foreach (OutdoorCenCtrl currentCtrl in ccc)
                {
                    // The lookup compares by reference; if no group was resolved, the first
                    // dragged row already makes the method return, so nothing from the list is
                    // added.
                    CenterCtrlGroup target = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(
                        item => item == currentCentCtrl);
                    if (null == target)
                    {
                        return;
                    }
                    // Each dropped row is rebuilt field by field into a new OutdoorCenCtrl instead
                    // of being added as is; its Ctrl_GroupGuid is not taken from the source row.
                    OutdoorCenCtrl currentOutdoorCenCtrl = new OutdoorCenCtrl();
                    currentOutdoorCenCtrl.Ctrl_GroupGuid = new Guid();
                    currentOutdoorCenCtrl.Ctrl_Guid = currentCtrl.Ctrl_Guid;
                    currentOutdoorCenCtrl.CtrlImage = currentCtrl.CtrlImage;
                    currentOutdoorCenCtrl.CtrlName = currentCtrl.CtrlName;
                    currentOutdoorCenCtrl.IduCounts = currentCtrl.IduCounts;
                    currentOutdoorCenCtrl.TotalOfIduCounts = currentCtrl.TotalOfIduCounts;
                    currentOutdoorCenCtrl.IsUnClick = currentCtrl.IsUnClick;
                    currentOutdoorCenCtrl.m_CtrlGroupIDUList = currentCtrl.m_CtrlGroupIDUList;
                    currentOutdoorCenCtrl.m_SelectorType = currentCtrl.m_SelectorType;
                    currentOutdoorCenCtrl.Sys_Guid = currentCtrl.Sys_Guid;
                    currentOutdoorCenCtrl.SystemImage = currentCtrl.SystemImage;
                    currentOutdoorCenCtrl.SystemName = currentCtrl.SystemName;
                    // The new row is recorded in OutdoorCenCtrlDeal before Vm_AddOutdoorSystem
                    // attaches it to the target group.
                    Vm_CenterController.OutdoorCenCtrlDeal.Add(currentOutdoorCenCtrl);
                    Vm_CenterController.Vm_AddOutdoorSystem(target, currentOutdoorCenCtrl);
                }
            }
        }

        /// <summary>
        /// Screen position of the last middle-button event while panning; null when no pan is in
        /// progress, which makes CentralCanvas_MouseMove do nothing.
        /// </summary>
        private Point? ptStart = null;
        /// <summary>
        /// 鼠标在外部机组已连接外部机组列表拖动
        /// </summary>
        private void WPOutdoorSystemList_PreviewMouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            List<OutdoorCenCtrl> currentIndoorList = new List<OutdoorCenCtrl>();
            // Nothing happens unless the left button is still down when the preview event arrives.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            { }
            else
            {
                Point p = e.GetPosition(LbOutdoorSystemList);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbOutdoorSystemList, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                    return;

                // With no selection only the pressed row is dragged; otherwise all selected rows
                // are dragged, even if the pressed row is not one of them.
                if (LbOutdoorSystemList.SelectedItems.Count <= 0)
                {
                    currentIndoorList.Add(targetItem.Content as OutdoorCenCtrl);
                }
                else
                {
                    foreach (var item in LbOutdoorSystemList.SelectedItems)
                    {
                        currentIndoorList.Add(item as OutdoorCenCtrl);
                    }
                }
                // The adorner goes on the adorner layer of boutdoorUnitsYetConnected and is kept
                // in mAdornerLayer so QueryContinueDrag can refresh it during the drag.
                DragDropAdorner adorner = new DragDropAdorner(targetItem);
                mAdornerLayer = AdornerLayer.GetAdornerLayer(boutdoorUnitsYetConnected);
                mAdornerLayer.Add(adorner);
                if (currentIndoorList.Count > 0)
                {
                    // DoDragDrop blocks until the drop finishes or is cancelled, so the adorner is
                    // removed only after the target's Drop handler has run; the
                    // List<OutdoorCenCtrl> payload is the type LbOutdoorCenCtrl_Drop and
                    // LbOutdoorSystemList_Drop ask for.
                    DragDrop.DoDragDrop(LbOutdoorSystemList, currentIndoorList, DragDropEffects.Copy);
                    mAdornerLayer.Remove(adorner);
                    mAdornerLayer = null;
                }
            }
        }       
        /// <summary>
        /// Group that owned the row of the last drag started from a group's inner list; the
        /// button-up branches of the two inner-list handlers use it to reach that list and clear
        /// its selection.
        /// </summary>
        private CenterCtrlGroup selectGroup { get; set; }
        /// <summary>
        /// 拖动外部机组一拉三
        /// </summary>
        private void borderConnectOutdoorUnits_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            List<OutdoorCenCtrl> currentIndoorList = new List<OutdoorCenCtrl>();
            // Runs only when the button is no longer pressed: it takes the ListBoxItem generated
            // for selectGroup, its ContentPresenter and the LbOutdoorCenCtrl list from the item
            // template, then deselects that list.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                ListBoxItem container = (ListBoxItem)LbCenterCtrl.ItemContainerGenerator.ContainerFromItem(selectGroup);
                // 在 ListBoxItem 中寻找到 ListBox
                // 此处存在风险, container 可能为 null
                ContentPresenter contentPresenter = FindFirstVisualChild<ContentPresenter>(container);
                DataTemplate dataTemplate = contentPresenter.ContentTemplate;
                // FindName on the DataTemplate needs the ContentPresenter the template was applied
                // to, because the named parts of a template exist once per generated item.
                ListBox listbox = dataTemplate.FindName("LbOutdoorCenCtrl", contentPresenter) as ListBox;
                if (listbox.SelectedItem != null)
                    listbox.SelectedIndex = -1;
            }
            else
            {
                Point p = e.GetPosition(LbCenterCtrl);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                    return;
                // Selection is read from the group's inner list that holds the pressed row. With
                // nothing selected there, only the row under the mouse is dragged.
                OutdoorCenCtrl pressedRow = targetItem.Content as OutdoorCenCtrl;
                if (null == pressedRow)
                    return;
                // ItemsControlFromItemContainer returns the inner ListBox that generated the
                // pressed row, so the selection is read per group rather than from LbCenterCtrl.
                ListBox ownerList = ItemsControl.ItemsControlFromItemContainer(targetItem) as ListBox;
                if (ownerList == null || ownerList.SelectedItems.Count <= 0)
                {
                    currentIndoorList.Add(pressedRow);
                }
                else
                {
                    foreach (var item in ownerList.SelectedItems)
                    {
                        currentIndoorList.Add(item as OutdoorCenCtrl);
                    }
                }
                // The owning group is found by the first dragged row's Ctrl_Guid, so the first
                // group holding any row with that controller Guid becomes selectGroup.
                foreach (CenterCtrlGroup cen in Vm_CenterController.CenterCtrlGroupCollection)
                {
                    OutdoorCenCtrl currentcentral = cen.OutdoorSystem.FirstOrDefault(
                               item => item.Ctrl_Guid == currentIndoorList[0].Ctrl_Guid);
                    if (null != currentcentral)
                    {
                        selectGroup = cen;
                        break;
                    }
                }
                DragDropAdorner adorner = new DragDropAdorner(targetItem);
                mAdornerLayer = AdornerLayer.GetAdornerLayer(boutdoorUnitsYetConnected);
                mAdornerLayer.Add(adorner);
                if (currentIndoorList.Count > 0)
                {
                    // The drag source is LbOutdoorSystemList and the payload a
                    // List<OutdoorCenCtrl>; dropping on LbOutdoorSystemList_Drop removes the rows
                    // from their groups, while LbOutdoorCenCtrl_Drop adds copies to the group
                    // under the pointer.
                    DragDrop.DoDragDrop(LbOutdoorSystemList, currentIndoorList, DragDropEffects.Copy);
                    mAdornerLayer.Remove(adorner);
                    mAdornerLayer = null;
                }
            }
        }

        /// <summary>
        /// 鼠标在中央控制器上选择器的数据拖动
        /// </summary>
        private void borderAllController_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            // The payload is the List<CentralizedCtrlModel> that
            // LbCenterCtrlLists_PreviewMouseMove sends from the left panel.
            object iduCentralCollection = data.GetData(typeof(List<CentralizedCtrlModel>));
            if (iduCentralCollection != null)
            {
                Point p = e.GetPosition(LbCenterCtrl);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                    return;
                // Local that hides the page field. If the hit item is a system row rather than a
                // group, this is null, no group compares equal below, and the drop adds nothing.
                CenterCtrlGroup currentCentCtrl = targetItem.Content as CenterCtrlGroup;
                List<CentralizedCtrlModel> iCentralCollection = iduCentralCollection as List<CentralizedCtrlModel>;
                foreach (CentralizedCtrlModel currentCtrl in iCentralCollection)
                {
                    foreach (CenterCtrlGroup itemCenCtrlGrp in Vm_CenterController.CenterCtrlGroupCollection)
                    {
                        // Groups are compared by reference, and every dropped model is applied to
                        // the same group in list order through Vm_AddAllController.
                        if (itemCenCtrlGrp == currentCentCtrl)
                        {
                            Vm_CenterController.Vm_AddAllController(itemCenCtrlGrp.m_GuidSelf, currentCtrl);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标在中央控制器单个控制器拖动
        /// </summary>
        private void borderSingleController_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            object localController = data.GetData(typeof(List<CentralizedCtrlModel>));
            if (localController != null)
            {
                Point p = e.GetPosition(LbCenterCtrl);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                    return;
                // The drop must land on a system row of a group's inner list; that row's selector
                // type decides whether single controllers are accepted at all.
                OutdoorCenCtrl currentIndoor = targetItem.Content as OutdoorCenCtrl;
                List<CentralizedCtrlModel> iCentralCollection = localController as List<CentralizedCtrlModel>;
                // Only RoofTop and Umatch systems take a single controller; every other selector
                // type leaves the drop without effect.
                switch (currentIndoor.m_SelectorType)
                {
                    case VRFCommon.SelectorType.RoofTop:
                    case VRFCommon.SelectorType.Umatch:
                        foreach (CentralizedCtrlModel currentCtrl in iCentralCollection)
                        {                       
                            // Checks run per dropped model, and each failure returns from the
                            // whole handler, so later models are not tried: a NET model stops
                            // silently, and an unclickable row shows W17011 with the row's
                            // controller name.
                            if (currentCtrl.Type == VRFModel.Enum.CentralizedControllerType.NET)
                            {
                                return;
                            }
                            if (currentIndoor.IsUnClick)
                            {
                                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("W17011"), currentIndoor.CtrlName));
                                return;
                            }
                            foreach (CenterCtrlGroup cenCtrl in Vm_CenterController.CenterCtrlGroupCollection)
                            {
                                foreach (OutdoorCenCtrl outControl in cenCtrl.OutdoorSystem)
                                {
                                    // The row is located by reference across all groups so that
                                    // the owning group's m_GuidSelf can be passed to the view
                                    // model.
                                    if (outControl == currentIndoor)
                                    {
                                        if (!Vm_CenterController.CheckGatewayController(outControl, currentCtrl))
                                        {
                                            return;
                                        }
                                        // The limit is strict: a system with IduCounts 20 against
                                        // MaxIdu 16 shows M40000 with the model name and limit and
                                        // stops, while IduCounts 16 passes.
                                        if (outControl.IduCounts > currentCtrl.MaxIdu)
                                        {
                                            PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40000"), currentCtrl.Name,
                                                currentCtrl.MaxIdu.ToString()));
                                            return;
                                        }
                                        // When several models are dropped and all pass, each
                                        // overwrites the previous one, so the last model in the
                                        // list ends up on the row.
                                        outControl.CtrlImage = currentCtrl.PicName;
                                        outControl.CtrlName = currentCtrl.Name;
                                        // Vm_EditSingleController gets the group key, the row's
                                        // Sys_Guid and the model after the row's displayed image
                                        // and name have already been changed.
                                        Vm_CenterController.Vm_EditSingleController(cenCtrl.m_GuidSelf, outControl.Sys_Guid, currentCtrl);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// 删除中央控制器全部控制器
        /// </summary>
        private void deleteCentralizedController_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The delete icon sits inside a group's template; hit-testing finds the group item,
            // and the group is deleted only if a group with the same m_GuidSelf is still in the
            // collection.
            Point p = e.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null == targetItem)
                return;
            CenterCtrlGroup currentCentCtrl = targetItem.Content as CenterCtrlGroup;
            if (null != currentCentCtrl)
            {
                CenterCtrlGroup tarCenCtrl = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(
                                    item => item.m_GuidSelf == currentCentCtrl.m_GuidSelf);
                if (null != tarCenCtrl)
                {
                    Vm_CenterController.Vm_DeleteControuGroup(tarCenCtrl); 
                }
            }          
        }

        /// <summary>
        /// 接线图设置
        /// </summary>
        private void BtnWring_Click(object sender, RoutedEventArgs e)
        {
            // The two branches switch between the list layout and the wiring layout by toggling
            // the same set of elements in opposite directions; BtnIsWring records which layout is
            // shown.
            if (!BtnIsWring)
            {
                BtnIsWring = true;
                this.Wiring.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/ico/back.png"));
                this.Wiring.ToolTip = LanguageHelper.GetControlLanguage("M50001");
                this.AddCentraliedControlled.Visibility = System.Windows.Visibility.Hidden;
                this.borderCentraliedController.Visibility = System.Windows.Visibility.Collapsed;
                this.borderCenterControllerList.Visibility = System.Windows.Visibility.Collapsed;
                this.borderCentralizedController.Visibility = System.Windows.Visibility.Visible;
                this.CCGroupSelect.Visibility = System.Windows.Visibility.Visible;
                this.CCGroupSelectList.Visibility = System.Windows.Visibility.Visible;
                this.LimitNumTip.Visibility = System.Windows.Visibility.Visible;
                this.LimitNum.Visibility = System.Windows.Visibility.Visible;
                this.BtnUpdate.Visibility = System.Windows.Visibility.Visible;
                // Entering the wiring layout always redraws the canvas from scratch for the group
                // picked in CCGroupSelectList; leaving it only hides the area and keeps the
                // children.
                MyDesignerCanvas.Children.Clear();
                CenterCtrlGroup ccg = this.CCGroupSelectList.SelectedValue as CenterCtrlGroup;
                if (ccg != null)
                {
                    Vm_CenterController.InitMyDesignerCanvas(MyDesignerCanvas, ccg.m_GuidSelf);
                }
                else
                {
                    // With no group picked, the canvas is still initialised, with new Guid()
                    // passed instead of a group key.
                    Vm_CenterController.InitMyDesignerCanvas(MyDesignerCanvas, new Guid());
                }
            }
            else
            {
                BtnIsWring = false;
                this.Wiring.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/ico/BtnWiring.png"));
                this.Wiring.ToolTip = LanguageHelper.GetControlLanguage("W60004");
                this.AddCentraliedControlled.Visibility = System.Windows.Visibility.Visible;
                this.borderCentraliedController.Visibility = System.Windows.Visibility.Visible;
                this.borderCenterControllerList.Visibility = System.Windows.Visibility.Visible;
                this.borderCentralizedController.Visibility = System.Windows.Visibility.Collapsed;
                this.CCGroupSelect.Visibility = System.Windows.Visibility.Collapsed;
                this.CCGroupSelectList.Visibility = System.Windows.Visibility.Collapsed;
                this.LimitNumTip.Visibility = System.Windows.Visibility.Collapsed;
                this.LimitNum.Visibility = System.Windows.Visibility.Collapsed;
                this.BtnUpdate.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True while the wiring layout is shown; set false in the constructor and toggled only by
        /// BtnWring_Click.
        /// </summary>
        private bool BtnIsWring;

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // OpenThread is matched by IsClose in the finally block, so an exception while drawing
            // still closes it.
            ThreadManager.OpenThread();
            try
            {
                MyDesignerCanvas.Children.Clear();
                // A row limit of 0 is raised to 1 before drawing, so the redraw never runs with a
                // zero limit; any other value is passed on unchanged.
                if (Vm_CenterController.LimitOfRow == 0)
                    Vm_CenterController.LimitOfRow = 1;
                CenterCtrlGroup ccg = this.CCGroupSelectList.SelectedValue as CenterCtrlGroup;
                if (ccg != null)
                {
                    Vm_CenterController.InitMyDesignerCanvas(MyDesignerCanvas, ccg.m_GuidSelf);
                }
                else
                {
                    Vm_CenterController.InitMyDesignerCanvas(MyDesignerCanvas, new Guid());
                }
            }
            finally
            {
                ThreadManager.IsClose();
            }
        }
        //鼠标中间键拖动
        private void CentralCanvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releasing the middle button ends the pan by clearing ptStart, so later MouseMove
            // events return early, and restores the arrow cursor.
            if (e.MiddleButton == MouseButtonState.Released)
            {
                ptStart = null;
                MyDesignerCanvas.Cursor = Cursors.Arrow;
            }
        }

        //中央控制器没内容的时候中间键移动位置
        private void CentralCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                // Positions are taken relative to the page and turned into screen points, so
                // scrolling the canvas under the pointer does not move the reference point.
                ptStart = this.PointToScreen(e.GetPosition(this));
                MyDesignerCanvas.Cursor = Cursors.SizeAll;
            }
        }

        //中央控制器没内容的时候中间键移动位置
        private void CentralCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                if (!ptStart.HasValue)
                    return;
                var p = this.PointToScreen(e.GetPosition(this));
                // Offsets move opposite to the pointer so the drawing follows the mouse: with
                // HorizontalOffset 200 and the pointer moving from X 500 to X 530, the new offset
                // is 200 - 30 = 170.
                var offsetX = DesignerScrollViewer.HorizontalOffset - (p.X - ptStart.Value.X);
                var offsetY = DesignerScrollViewer.VerticalOffset - (p.Y - ptStart.Value.Y);
                DesignerScrollViewer.ScrollToHorizontalOffset(offsetX);
                DesignerScrollViewer.ScrollToVerticalOffset(offsetY);
                // The reference point moves to the current position, so each event scrolls only by
                // the distance moved since the previous one.
                ptStart = p;
            }
            // Handled stays false so other MouseMove handlers on the route still receive the
            // event.
            e.Handled = false;
        }
        // 判断ctrl是否按下
        private void CentralCanvas_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the left Ctrl key is tracked; right Ctrl neither sets nor clears the flag.
            if (e.Key == Key.LeftCtrl)
            {
                ctrlIsDown = true;
            }
        }
        private void CentralCanvas_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl)
            {
                ctrlIsDown = false;
            }
        }

        /// <summary>
        /// Set by CentralCanvas_KeyDown, cleared by CentralCanvas_KeyUp and read by
        /// CentralCanvas_MouseWheel.
        /// </summary>
        private bool ctrlIsDown = false;
        //中央控制器没内容的时候放大
        private void CentralCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zoom acts only while left Ctrl is held: a positive delta calls ResizeZoom(true), a
            // negative one ResizeZoom(false), and the event is not marked handled.
            if (e.Delta != 0)
            {
                if (ctrlIsDown)
                {
                    if (e.Delta > 0)
                    {
                        this.zoomBox.ResizeZoom(true);
                    }
                    else
                    {
                        this.zoomBox.ResizeZoom(false);
                    }
                }
            }
        }
        #endregion

        #region 查找当前的对象事件(用来本地控制器左双击事件)
        /// <summary>
        /// Depth-first search that returns the first descendant of type T in child order, testing a
        /// child before its own subtree; it returns null when none exists. The inner-list handlers
        /// use it to reach the ContentPresenter of a group's ListBoxItem.
        /// </summary>
        public T FindFirstVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }
                else
                {
                    T childReturn = FindFirstVisualChild<T>(child);
                    if (childReturn != null)
                    {
                        return childReturn;
                    }
                }
            }
            return null;
        }
        #endregion

        //加载页面
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Closes the ThreadManager session opened in the constructor.
            ThreadManager.IsClose();
        }

        /// <summary>
        /// Adorner layer of the drag in progress; set just before each DoDragDrop and set back to
        /// null after it returns.
        /// </summary>
        private AdornerLayer mAdornerLayer = null;

        //在拖拽时
        private void QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Raised repeatedly while a drag runs; updating the layer re-renders the
            // DragDropAdorner during the drag.
            mAdornerLayer.Update();
        }

        #region 双击左侧选择器事件
        /// <summary>
        /// 双击左侧选择器弹出提示
        /// </summary>
        void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The event is left unhandled so the same press can still select items or start a
            // drag.
            e.Handled = false;
            if (e.ClickCount == 2)
            {
                List<CentralizedCtrlModel> localCentralCollection = new List<CentralizedCtrlModel>();
                Point p = new Point();
                HitTestResult hitTest;
                // Hit-testing uses the list of the open tab; if no item is under the pointer
                // there, the gateway list is tried as a second chance before giving up.
                if (tabGateway.IsSelected == true)
                {
                    p = e.GetPosition(LbGatewayLists);
                    hitTest = VisualTreeHelper.HitTest(LbGatewayLists, p);
                }
                else
                {
                    p = e.GetPosition(LbCenterCtrlLists);
                    hitTest = VisualTreeHelper.HitTest(LbCenterCtrlLists, p);
                }
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                if (null == targetItem)
                {
                    p = e.GetPosition(LbGatewayLists);
                    hitTest = VisualTreeHelper.HitTest(LbGatewayLists, p);
                    if (hitTest == null) return;
                    targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                    if (null == targetItem)
                        return;
                }


                // The dialog lists the selected models of the open tab, not the double-clicked
                // item; with nothing selected on that tab no window opens.
                if (LbCenterCtrlLists.SelectedItems.Count > 0 && tabCentralController.IsSelected == true)
                {
                    foreach (var item in LbCenterCtrlLists.SelectedItems)
                    {
                        localCentralCollection.Add(item as CentralizedCtrlModel);
                    }
                }
                else if (LbGatewayLists.SelectedItems.Count > 0 && tabGateway.IsSelected == true)
                {
                    foreach (var item in LbGatewayLists.SelectedItems)
                    {
                        localCentralCollection.Add(item as CentralizedCtrlModel);
                    }
                }
                if (localCentralCollection.Count > 0)
                {
                    //控制器弹出提示窗口
                    View.Dialog.WinControlTip tip = new Dialog.WinControlTip(localCentralCollection);
                    // The dialog is owned by the window hosting this page, so it stays in front of
                    // it.
                    tip.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(tip);
                }
            }
        }
        private void LbCenterCtrlLists_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            List<CentralizedCtrlModel> iduCentralCollection = new List<CentralizedCtrlModel>();
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
            }
            else
            {
                Point p = new Point();
                HitTestResult hitTest;
                // Tab index 1 drags from LbGatewayLists; index 0 and any other index drag from
                // LbCenterCtrlLists.
                switch (this.tabPanelList.SelectedIndex)
                {
                    //本地控制器拖动
                    case 0:
                    default:
                        p = e.GetPosition(LbCenterCtrlLists);
                        hitTest = VisualTreeHelper.HitTest(LbCenterCtrlLists, p);
                        if (hitTest == null) return;
                        ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                        if (null == targetItem)
                            return;
                        // With no selection only the item under the pointer is dragged; otherwise
                        // all selected items are, as in the outdoor-system list.
                        if (LbCenterCtrlLists.SelectedItems.Count <= 0)
                        {
                            iduCentralCollection.Add(targetItem.Content as CentralizedCtrlModel);
                        }
                        else
                        {
                            foreach (var item in LbCenterCtrlLists.SelectedItems)
                            {
                                iduCentralCollection.Add(item as CentralizedCtrlModel);
                            }
                        }
                        DragDropAdorner adorner = new DragDropAdorner(targetItem);
                        mAdornerLayer = AdornerLayer.GetAdornerLayer(borderCentraliedController);
                        mAdornerLayer.Add(adorner);
                        if (iduCentralCollection.Count > 0)
                        {
                            // The List<CentralizedCtrlModel> payload is what
                            // borderAllController_Drop and borderSingleController_Drop read.
                            DragDrop.DoDragDrop(LbCenterCtrlLists, iduCentralCollection, DragDropEffects.Copy);
                            mAdornerLayer.Remove(adorner);
                            mAdornerLayer = null;
                        }
                        break;
                    //网关控制器拖动
                    case 1:
                        p = e.GetPosition(LbGatewayLists);
                        hitTest = VisualTreeHelper.HitTest(LbGatewayLists, p);
                        if (hitTest == null) return;
                        // targetItem and adorner are declared in the case above; a switch body is
                        // one scope in C#, so this case reuses those variables by assigning them.
                        targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                        if (null == targetItem)
                            return;
                        if (LbGatewayLists.SelectedItems.Count <= 0)
                        {
                            iduCentralCollection.Add(targetItem.Content as CentralizedCtrlModel);
                        }
                        else
                        {
                            foreach (var item in LbGatewayLists.SelectedItems)
                            {
                                iduCentralCollection.Add(item as CentralizedCtrlModel);
                            }
                        }
                        adorner = new DragDropAdorner(targetItem);
                        mAdornerLayer = AdornerLayer.GetAdornerLayer(borderCentraliedController);
                        mAdornerLayer.Add(adorner);
                        if (iduCentralCollection.Count > 0)
                        {
                            DragDrop.DoDragDrop(LbGatewayLists, iduCentralCollection, DragDropEffects.Copy);  
                            mAdornerLayer.Remove(adorner);
                            mAdornerLayer = null;
                        }
                        break;
                }
            }
        }
        #endregion

        #region 中央控制器样式

        /// <summary>
        /// 鼠标在左侧选择器的数据拖动
        /// </summary>
        private void Image_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Dragging a group's whole controller needs a selected group in LbCenterCtrl whose
            // CentralizedCtrlModel.PicName is not "Blank"; otherwise no drag starts.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            object comcen;
            ListBox list = this.LbCenterCtrl;
            comcen = list.SelectedValue;
            CenterCtrlGroup comSource = list.SelectedValue as CenterCtrlGroup;
            if (null == comSource)
                return;
            if (comSource.CentralizedCtrlModel.PicName == "Blank")
            {
                return;
            }
            Point p = e.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null != targetItem)
            {
                // comcen only decides whether the drag starts; the data sent is always the
                // selected group comSource, even when the pointer is over another item.
                comcen = targetItem.Content;
            }
            DragDropAdorner adorner = new DragDropAdorner(hitTest.VisualHit as Image);
            mAdornerLayer = AdornerLayer.GetAdornerLayer(borderCentralizedController);
            mAdornerLayer.Add(adorner);
            if (comcen != null)
            {
                // The payload is a single CenterCtrlGroup, which LbCenterCtrlLists_Drop accepts
                // and handles by removing the group's controller.
                DragDrop.DoDragDrop(hitTest.VisualHit as Image, comSource, DragDropEffects.Copy);
                mAdornerLayer.Remove(adorner);
                mAdornerLayer = null;
            }
        }

        /// <summary>
        /// 鼠标在左侧选择器的错做移除
        /// </summary>
        private void LbCenterCtrlLists_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            // Two payloads are accepted: a CenterCtrlGroup from Image_PreviewMouseMove and a
            // single OutdoorCenCtrl from ImgLocalControll_PreviewMouseLeftButtonDown; any other
            // data does nothing.
            object comCenControll = data.GetData(typeof(CenterCtrlGroup));
            if (comCenControll != null)
            {
                CenterCtrlGroup comTemp = comCenControll as CenterCtrlGroup;
                // The group's model is replaced with an empty CentralizedCtrlModel before the view
                // model removes the controller by the group's m_GuidSelf.
                comTemp.CentralizedCtrlModel = new CentralizedCtrlModel();
                // 本地控制器的删除      
                Vm_CenterController.Vm_RemoveAllController(comTemp.m_GuidSelf);
            }
            else
            {
                comCenControll = data.GetData(typeof(OutdoorCenCtrl));
                if (comCenControll != null)
                {
                    OutdoorCenCtrl outTemp = comCenControll as OutdoorCenCtrl;
                    // The groups are copied to a list with ToList, and the owning group is the
                    // first one holding a row with both the same Sys_Guid and the same
                    // Ctrl_GroupGuid as the dropped row.
                    var CCGC = Vm_CenterController.CenterCtrlGroupCollection.ToList();
                    Guid cgGuid = CCGC.FirstOrDefault(item => item.OutdoorSystem.FirstOrDefault(item1 => 
                        item1.Sys_Guid == outTemp.Sys_Guid && item1.Ctrl_GroupGuid == outTemp.Ctrl_GroupGuid
                        ) != null).m_GuidSelf;
                    // The row's single controller is cleared as in LbOutdoorSystemList_Drop: a
                    // Umatch system with a gateway shows "XK" and W40012, and any other shows
                    // "Blank" with no name.
                    outTemp.Ctrl_Guid = new Guid();
                    if (outTemp.m_SelectorType == SelectorType.Umatch && Vm_CenterController.IsUmatchIncludeGateway(outTemp.Sys_Guid))
                    {
                        outTemp.CtrlImage = "XK";
                        outTemp.CtrlName = LanguageHelper.GetControlLanguage("W40012");
                    }
                    else
                    {
                        outTemp.CtrlImage = "Blank";
                        outTemp.CtrlName = null;
                    }
                    Vm_CenterController.Vm_DeleSingleController(cgGuid, outTemp.Sys_Guid);
                    // When the dropped row is Umatch or RoofTop and its group has a group-wide
                    // model with a non-null Name, the first system found without a controller name
                    // removes that group controller too, and the method returns.
                    if (outTemp.m_SelectorType == SelectorType.Umatch || outTemp.m_SelectorType == SelectorType.RoofTop)
                    {
                        CenterCtrlGroup ccg = CCGC.FirstOrDefault(item => item.m_GuidSelf == cgGuid);
                        //存在中央控制器数据
                        if (ccg != null && ccg.CentralizedCtrlModel.Name != null)
                        {
                            //有单个控制器没有填充的
                            foreach (OutdoorCenCtrl systemItem in ccg.OutdoorSystem)
                            {
                                if (string.IsNullOrEmpty(systemItem.CtrlName))
                                {
                                    //删除所有控制器
                                    ccg.CentralizedCtrlModel = new CentralizedCtrlModel();
                                    Vm_CenterController.Vm_RemoveAllController(cgGuid);
                                    return;
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 本地控制器拖动事件
        /// </summary>
        private void ImgLocalControll_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A row whose selector type is the enum's default value opens WinSysFilter instead of
            // dragging; other rows drag their single controller.
            OutdoorCenCtrl currentIndoor = new OutdoorCenCtrl();
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                // Same deselect step as in borderConnectOutdoorUnits_PreviewMouseLeftButtonDown,
                // driven by selectGroup from the last drag.
                ListBoxItem container = (ListBoxItem)LbCenterCtrl.ItemContainerGenerator.ContainerFromItem(selectGroup);
                // 在 ListBoxItem 中寻找到 ListBox
                // 此处存在风险, container 可能为 null
                ContentPresenter contentPresenter = FindFirstVisualChild<ContentPresenter>(container);
                DataTemplate dataTemplate = contentPresenter.ContentTemplate;
                ListBox listbox = dataTemplate.FindName("LbOutdoorCenCtrl", contentPresenter) as ListBox;
                if (listbox.SelectedItem != null)
                    listbox.SelectedIndex = -1;
            }
            else
            {
                Point p = e.GetPosition(LbCenterCtrl);
                HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
                if (hitTest == null) return;
                ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
                bool flag = false;
                if (null == targetItem)
                    return;
                currentIndoor = targetItem.Content as OutdoorCenCtrl;
                // A default selector type sends the row to the system-filter dialog rather than a
                // drag, and flag records that so the drag below is skipped.
                if (currentIndoor.m_SelectorType == default(SelectorType))
                {
                    //存在则在中央控制其组中双击提示增加机组
                    flag = true;
                    // WinSysFilter opens with false and the row's Sys_Guid, for the group whose
                    // m_GuidSelf equals the row's Ctrl_GroupGuid.
                    CenterCtrlGroup c = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(item => item.m_GuidSelf == currentIndoor.Ctrl_GroupGuid);
                    if (null != currentIndoor && (null != c))
                    {
                        WinSysFilter filter = new WinSysFilter(false, c, Vm_CenterController, currentIndoor.Sys_Guid);
                        filter.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(filter);
                    }
                }
                else
                {
                    flag = false;
                    // "Blank" and "XK" are the images set when a single controller is cleared, so
                    // such rows, like unclickable ones, start no drag.
                    if (currentIndoor.IsUnClick || currentIndoor.CtrlImage == "Blank" || currentIndoor.CtrlImage == "XK")
                    {
                        return;
                    }
                }
                if (!flag)
                {
                    // selectGroup becomes the first group holding a row with the same Ctrl_Guid,
                    // for the later deselect step.
                    foreach (CenterCtrlGroup cen in Vm_CenterController.CenterCtrlGroupCollection)
                    {
                        OutdoorCenCtrl currentcentral = cen.OutdoorSystem.FirstOrDefault(
                                   item => item.Ctrl_Guid == currentIndoor.Ctrl_Guid);
                        if (null != currentcentral)
                        {
                            selectGroup = cen;
                            break;
                        }
                    }
                    DragDropAdorner adorner = new DragDropAdorner(hitTest.VisualHit as Image);
                    mAdornerLayer = AdornerLayer.GetAdornerLayer(boutdoorUnitsYetConnected);
                    mAdornerLayer.Add(adorner);
                    if (currentIndoor != null)
                    {
                        // Unlike the other drags, the payload is one OutdoorCenCtrl, not a list,
                        // so of the drop handlers on this page only LbCenterCtrlLists_Drop, which
                        // asks for that type, accepts it.
                        DragDrop.DoDragDrop(LbOutdoorSystemList, currentIndoor, DragDropEffects.Copy);
                        mAdornerLayer.Remove(adorner);
                        mAdornerLayer = null;
                    }
                }
            }
        }

        /// <summary>
        /// 添加系统选择
        /// </summary>
        private void AddSystem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The group is resolved as in LbOutdoorCenCtrl_Drop, re-found by m_GuidSelf, and
            // WinSysFilter opens with true and new Guid(), unlike the false-and-Sys_Guid form used
            // for a single row.
            Point p = e.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null == targetItem)
                return;
            CenterCtrlGroup currentCentCtrl = targetItem.Content as CenterCtrlGroup;
            if (null == currentCentCtrl)
            {
                //进来就取出当前中央控制器的组
                OutdoorCenCtrl indooritem = targetItem.Content as OutdoorCenCtrl;
                if (indooritem != null)
                {
                    foreach (var item in Vm_CenterController.CenterCtrlGroupCollection)
                    {
                        if (item.OutdoorSystem.Contains(indooritem))
                        {
                            currentCentCtrl = item;
                            break;
                        }
                    }
                }
            }
            if (null != currentCentCtrl)
            {
                CenterCtrlGroup centreCtrol = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(
                                        item => item.m_GuidSelf == currentCentCtrl.m_GuidSelf);
                if (null != centreCtrol)
                {                   
                    WinSysFilter filter = new WinSysFilter(true, centreCtrol, Vm_CenterController, new Guid());
                    filter.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(filter);
                }
            }
        }

        //复制网关到组内所有系统
        private void CopyGatewayToAllSystem(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null == targetItem)
                return;
            CenterCtrlGroup currentCentCtrl = targetItem.Content as CenterCtrlGroup;
            if (null == currentCentCtrl)
            {
                //进来就取出当前中央控制器的组
                OutdoorCenCtrl indooritem = targetItem.Content as OutdoorCenCtrl;
                if (indooritem != null)
                {
                    foreach (var item in Vm_CenterController.CenterCtrlGroupCollection)
                    {
                        if (item.OutdoorSystem.Contains(indooritem))
                        {
                            currentCentCtrl = item;
                            break;
                        }
                    }
                }
            }
            if (null != currentCentCtrl)
            {
                // OpenThread and IsClose bracket the whole copy, and the finally block closes it
                // even if an edit throws.
                ThreadManager.OpenThread();
                try
                {
                    CenterCtrlGroup centreCtrol = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(
                                            item => item.m_GuidSelf == currentCentCtrl.m_GuidSelf);
                    if (null != centreCtrol)
                    {
                        // The gateway is chosen from GatewayList by exact Model text, and the
                        // first match is used for every system in the group.
                        CentralizedCtrlModel ccm = Vm_CenterController.GatewayList.FirstOrDefault(
                                            p1 => p1.Model == "ME50-00/EG(M)");
                        foreach (OutdoorCenCtrl systemItem in centreCtrol.OutdoorSystem)
                        {
                            switch (systemItem.m_SelectorType)
                            {
                                case SelectorType.Umatch:
                                case SelectorType.RoofTop:
                                    // Only clickable Umatch and RoofTop systems not already
                                    // reported as including a gateway change; each gets the
                                    // gateway image and name and a Vm_EditSingleController call
                                    // for its Sys_Guid.
                                    if (!systemItem.IsUnClick && !Vm_CenterController.IsUmatchIncludeGateway(systemItem.Sys_Guid))
                                    {
                                        systemItem.CtrlImage = ccm.PicName;
                                        systemItem.CtrlName = ccm.Name;
                                        Vm_CenterController.Vm_EditSingleController(centreCtrol.m_GuidSelf, systemItem.Sys_Guid, ccm);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                finally
                {
                    ThreadManager.IsClose();
                }
            }
        }

        /// <summary>
        /// 单个控制器添加的地方增加双击
        /// </summary>
        private void CtrlAddIDU_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens WinSysFilter for the row under the pointer, as the default-selector case of
            // ImgLocalControll_PreviewMouseLeftButtonDown does; nothing opens when no group's
            // m_GuidSelf equals the row's Ctrl_GroupGuid.
            OutdoorCenCtrl currentIndoor = new OutdoorCenCtrl();
            Point p = e.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null == targetItem)
                return;
            currentIndoor = targetItem.Content as OutdoorCenCtrl;
            CenterCtrlGroup c = Vm_CenterController.CenterCtrlGroupCollection.FirstOrDefault(item => item.m_GuidSelf == currentIndoor.Ctrl_GroupGuid);
            if (null != currentIndoor && (null != c))
            {
                WinSysFilter filter = new WinSysFilter(false, c, Vm_CenterController, currentIndoor.Sys_Guid);
                filter.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(filter);
            }
        }

        //只允许输入数字
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Accepted keys are numpad and top-row digits, Backspace, Enter and Escape; every
            // other key, including Tab, arrows and Delete, is marked handled and swallowed.
            if (((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                    e.Key == Key.Back || e.Key == Key.Return || e.Key == Key.Escape))
            {
                e.Handled = false;
            }
            else if (e.Key >= Key.D0 && !(e.Key > Key.D9))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// 在中央控制器名称修改的数据存储
        /// </summary>
        private void myNameBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The group comes from the last myNameBox_GotFocus; the field is null only when that
            // focus resolved to an item that was not a group, and before any focus it is the empty
            // group created with the page.
            if (null == currentCentCtrl)
                return;
            // The name is saved on every text change, not when the box loses focus.
            Vm_CenterController.UpdateControlGroupName(currentCentCtrl);
        }

        /// <summary>
        /// 在中央控制器名称修改的数据存储
        /// </summary>
        private void myNameBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus events carry no position, so the group is found from the current mouse
            // position over LbCenterCtrl; focus gained by keyboard uses wherever the pointer
            // happens to be.
            Point p = Mouse.GetPosition(LbCenterCtrl);
            HitTestResult hitTest = VisualTreeHelper.HitTest(LbCenterCtrl, p);
            if (hitTest == null) return;
            ListBoxItem targetItem = Utils.FindVisualParent<ListBoxItem>(hitTest.VisualHit);
            if (null == targetItem)
                return;
            // This assigns the page field, since no local is declared here, so a hit on a
            // non-group item sets it to null and myNameBox_TextChanged then skips saving.
            currentCentCtrl = targetItem.Content as CenterCtrlGroup;

        }
    }
}
