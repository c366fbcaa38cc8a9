/*
 * Hosts the device-layout designer canvas, with a magnifier, a zoom box and drag-and-drop of
 * devices from the system tree onto the current floor. The constructor points the magnifier brush
 * at the scroll viewer. UserControl_Loaded builds the indoor-series lookup and logic objects.
 * DesignerCanvas_Loaded captures the canvas and subscribes to its events. Changes of DataContext
 * copy the active canvas's snap and mode settings into static flags and move collection and
 * property subscriptions from the old view model to the new one. SetVmIndoor and SetVmDrawing must
 * be called before loading and dropping, because those paths use the injected view models without
 * null checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelector.Common;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;

namespace VRFSelector.SelectionCanvasControls
{
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCanvas : UserControl
    {
        #region Guid

        /// <summary>
        /// 系统的Guid
        /// </summary>
        private Guid SystemGuid = Guid.Empty;

        private Guid FloorGuid = Guid.Empty;

        #endregion

        #region Params

        //记录点击的第一个点
        private Point? ptStart;
        /// <summary>
        /// Magnifier brush; its Visual is the scroll viewer, so the ellipse repaints whatever the
        /// viewer shows.
        /// </summary>
        private VisualBrush vb;
        /// <summary>
        /// Stays null until DesignerCanvas_Loaded runs; GetDesignerCanvas returns null before then.
        /// </summary>
        private DesignerCanvas myDesignerCanvas;
        private CanvasLogic canvasLogic;
        private VRFDataBase.DBIDUSeriesHelper iduSeriesHelper;
        private IndoorSelectionLogic indoorLogic;
        /// <summary>
        /// Indoor series grouped under string keys, loaded for the project's current area and
        /// frequency in UserControl_Loaded.
        /// </summary>
        private Dictionary<string, List<VRFModel.IndoorUnit.IDUSeries>> dicIDUSeries;

        /// <summary>
        /// These view models and trees are injected through the Set methods below, not created by
        /// this control.
        /// </summary>
        private VmDrawing vmDrawing;
        private VmSelectionCanvas vmCanvas;
        private VmIndoor vmIndoor;
        private VmOutdoor vmOutdoor;
        private VRFSelector.Model.BuildTree buildTree;
        private VRFSelector.Model.SystemTree systemTree;

        #endregion

        #region Ctor

        public SelectionCanvas()
        {
            InitializeComponent();

            // MagnifierEllipse.Fill must be a VisualBrush in the markup, or this cast throws.
            vb = (VisualBrush)MagnifierEllipse.Fill;
            vb.Visual = DesignerScrollViewer;

            // Removing before adding keeps the handler attached at most once;
            // DesignerCanvas_Loaded repeats the same pair for the same reason.
            DataContextChanged -= SelectionCanvas_DataContextChanged;
            DataContextChanged += SelectionCanvas_DataContextChanged;
        }

        #endregion
        #region help Method(s)

        /// <summary>
        /// SelectionCanvas1 控件被加载时，首先需要进行逻辑的初始化
        /// 这里不能进行DesignerCanvas的初始化，因为此时还没被绑定
        /// DesignerCanvas会在DesignerCanvas.Loaded事件中被获取并完成初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The helper instance is requested for the current area and frequency, so the series
            // list matches the open project's region.
            iduSeriesHelper = VRFDataBase.DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(),PageConst.ProjectHelper.GetCurrFreq());
            dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();

            indoorLogic = new IndoorSelectionLogic(dicIDUSeries);
            canvasLogic = new CanvasLogic();

            // Needs vmIndoor from SetVmIndoor; a null view model here throws during loading.
            this.vmIndoor.ReLoadBaseIDUSeriesIndoorName();

            this.UpdateDeviceUI();
        }

        /// <summary>
        /// DesignerCanvas被加载时，需要将DesignerCanvas注册到各个逻辑对象中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesignerCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);//读取当前系统语言
            // The canvas arrives as the event sender because it is created inside a template and
            // cannot be reached earlier.
            myDesignerCanvas = sender as DesignerCanvas;
            zoomBox.DesignerCanvas = myDesignerCanvas;
            vmCanvas = DataContext as VmSelectionCanvas;
            ReleaseDataSource();

            DataContextChanged -= SelectionCanvas_DataContextChanged;
            DataContextChanged += SelectionCanvas_DataContextChanged;

            // Every subscription on the canvas uses the remove-then-add pattern, so a repeated
            // Loaded does not stack handlers.
            myDesignerCanvas.DataContextChanged -= MyDesignerCanvas_DataContextChanged;
            myDesignerCanvas.DataContextChanged += MyDesignerCanvas_DataContextChanged;

            myDesignerCanvas.CanvasActionEvent -= MyDesignerCanvas_CanvasActionEvent;
            myDesignerCanvas.CanvasActionEvent += MyDesignerCanvas_CanvasActionEvent;
            this.myDesignerCanvas.AllowDrop = true;
            this.myDesignerCanvas.Drop += MyDesignerCanvas_Drop;
        }

        private void MyDesignerCanvas_CanvasActionEvent(object sender, CanvasAction action)
        {
            // Only ReselectIndoor has an effect; every other action falls into the empty default.
            switch (action)
            {
                default:
                    break;
                case CanvasAction.ReselectIndoor:
                    vmDrawing.m_VmIndoor.CanvasCopyIDUToProject();
                    break;
            }
        }

        /// <summary>
        /// 拖拽后树形结构和管理树对应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyDesignerCanvas_Drop(object sender, DragEventArgs e)
        {

            // Only DeviceNode payloads from the tree are handled; any other drop is still marked
            // handled below with no effect.
            if (e.Data.GetDataPresent(typeof(VRFSelector.Model.DeviceNode)))
            {

                VRFSelector.Model.DeviceNode deviceNode = e.Data.GetData(typeof(VRFSelector.Model.DeviceNode)) as VRFSelector.Model.DeviceNode;
                VRFSelector.Model.SystemFloorNode dropFromFloorNode = vmDrawing.m_SystemTree.GetDeviceFloor(deviceNode.DeviceData);
                // The target node is keyed by the device's own system and the canvas's
                // working-layer floor. A drop therefore always targets the floor being viewed.
                VRFSelector.Model.SystemFloorNode dropToSysFlrNode = vmDrawing.m_SystemTree.GetSystemFloorNode(deviceNode.DeviceData.m_SysGuid, vmCanvas.m_WorkingLayer.FloorGuid);
                // The first time a system's device lands on a floor, a system-floor node is
                // created and then looked up again, so dropToSysFlrNode is non-null afterwards.
                if (dropToSysFlrNode == null)
                {
                    vmDrawing.CreateSystemFloor(deviceNode.DeviceData.m_SysGuid, vmCanvas.m_WorkingLayer.FloorGuid);
                    dropToSysFlrNode = vmDrawing.m_SystemTree.GetSystemFloorNode(deviceNode.DeviceData.m_SysGuid, vmCanvas.m_WorkingLayer.FloorGuid);//system下创建一个空floor
                }
                // Reference comparison. Example: a device whose node sits on floor A, dropped
                // while the working layer is floor B, gives two different nodes and takes the
                // cross-floor path.
                if (dropToSysFlrNode != dropFromFloorNode)//跨楼层拖拽
                {
                    VmSelectionCanvas roomManagement = vmDrawing.m_VmRoomDevManagement.FindDeviceInBuilding(deviceNode.DeviceGuid);//原先的roomdev
                    if (roomManagement != null)
                    {
                        ObservableCollection<SelectableDesignerItemViewModelBase> outDoorToDelete = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                        // Dragging an outdoor unit removes every outdoor item of that system from
                        // the old canvas. Any other device type removes only its own item.
                        if (deviceNode.TreeNodeType == VRFModel.Enum.TreeNodeType.DeviceOdu)
                        {
                            ObservableCollection<SelectableDesignerItemViewModelBase> outdoorCollection = roomManagement.GetAllOutdoorDeviceToDelete(deviceNode.SystemGuid);
                            if (outdoorCollection != null)
                            {
                                outDoorToDelete = outdoorCollection;
                            }
                        }
                        else
                        {
                            SelectableDesignerItemViewModelBase device = roomManagement.GetItems(deviceNode.DeviceGuid);
                            if (device != null)
                            {
                                outDoorToDelete.Add(device);
                            }
                        }
                        // The old canvas is cleared first, and the tree node is moved second. The
                        // device then belongs to the new system floor before it is added below.
                        this.vmDrawing.MoveDeviceOutOfCanvas(roomManagement, outDoorToDelete, dropToSysFlrNode.SystemGuid, dropToSysFlrNode.FloorGuid);//原先的roomMana移出上个楼层的画布
                        vmDrawing.DragMoveDevice(dropFromFloorNode, dropToSysFlrNode, deviceNode.DeviceData.m_DeviceGuid);//原先的roomMana放入现在roommana
                    }
                }
                // Runs for same-floor drops too, placing the device at the drop point in canvas
                // coordinates.
                this.AddDeviceToCanvas(deviceNode.DeviceData.m_BlockType, vmCanvas, deviceNode.DeviceData.m_SysGuid, deviceNode.DeviceData.m_DeviceGuid,
                           e.GetPosition(this.myDesignerCanvas));//添加到operation树
            }

            // Marking the event handled stops it from bubbling to ancestor drop handlers.
            e.Handled = true;
        }


        /// <summary>
        /// 初始化CanvasTool后去掉最上面的View Tab栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanvasTool_Loaded(object sender, RoutedEventArgs e)
        {
            // Assumes the tool's first visual child is a Grid whose first row holds the tab
            // header.
            Grid g = VisualTreeHelper.GetChild(sender as DependencyObject, 0) as Grid;
            if (g != null)
            {
                // A height of zero hides the tab strip while keeping its row in the layout.
                g.RowDefinitions[0].Height = new GridLength(0);//the first item in the grid is the TAB controls
            }
        }

        /// <summary>
        /// 获取myDesignerCanvas
        /// </summary>
        public DesignerCanvas GetDesignerCanvas()
        {
            return myDesignerCanvas;
        }
        public void SetVmDrawing(VmDrawing vm)
        {
            vmDrawing = vm;
        }
        public void SetVmIndoor(VmIndoor vm)
        {
            vmIndoor = vm;
        }
        public void SetVmOutdoor(VmOutdoor vm)
        {
            vmOutdoor = vm;
        }

        public void SetBuildTree(VRFSelector.Model.BuildTree bt)
        {
            buildTree = bt;
        }
        public void SetSystemTree(VRFSelector.Model.SystemTree st)
        {
            systemTree = st;
        }
        #endregion
        #region CanvasDisplayStatus

        private void LoaclCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            // The operation-status overlay is visible only while the pointer is over the canvas
            // and is hidden again on leave.
            this.OperationStatusCanvas.Visibility = Visibility.Visible;
        }

        private void DesignerCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            this.OperationStatusCanvas.Visibility = Visibility.Hidden;
        }


        #endregion CanvasDisplayStatus


        private void SelectionCanvas_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // vmCanvas follows the DataContext and becomes null when the new context is not a
            // VmSelectionCanvas.
            vmCanvas = DataContext as VmSelectionCanvas;


            VmSelectionCanvas oldCanvas = e.OldValue as VmSelectionCanvas;
            // Ribbon state is carried over only when switching from one canvas view model to
            // another, not on the first assignment.
            if (oldCanvas != null && vmCanvas != null)
            {
                //恢复或保存之前的Canvas所看到的图层
                vmCanvas.InitRibbonStatus(oldCanvas);
            }

            if (vmCanvas != null)
            {
                //DataContext is VmSelectionCanvas
                VmSelectionCanvas.IsOrthogonalMode = vmCanvas.m_OrthogonalModeSetting;
                VmSelectionCanvas.IsParallelMode = vmCanvas.m_ParallelModeSetting;
                VmSelectionCanvas.IsOrthogonalSnap = vmCanvas.m_OrthogonalSnapMode;
                VmSelectionCanvas.IsConnectionSnap = vmCanvas.m_ConnectionSnapMode;
                VmSelectionCanvas.IsMiddlePointSnap = vmCanvas.m_MiddlePointSnapMode;

                // If the remembered working layer is no longer in the layer list, the first layer
                // takes its place. This requires m_Layers to be non-empty, and the fill color is
                // reset from the shared UI setting.
                if (!vmCanvas.m_Layers.Contains(vmCanvas.m_WorkingLayer))
                {
                    VmCanvasUISetting setting = VmCanvasUISetting.GetInstance();
                    vmCanvas.m_WorkingLayer = vmCanvas.m_Layers[0];
                    vmCanvas.CanvasFillColor = setting.CanvasUISetting.CanvasFillColor;
                }

            }
        }

        private void MyDesignerCanvas_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // Handlers are detached from the previous view model first so it no longer drives this
            // control. The cast assumes the canvas DataContext is always a VmSelectionCanvas.
            if (e.OldValue != null)
            {
                VmSelectionCanvas vm = (VmSelectionCanvas)e.OldValue;
                vm.m_VmSelectSystem.m_SystemInfos.CollectionChanged -= M_SystemInfos_CollectionChanged;
                vm.Items.CollectionChanged -= Items_CollectionChanged;
                foreach (var item in vm.Items)
                {
                    // Only branch items get the property handler, because only their window-return
                    // connection is watched.
                    if (item is DeviceVmBranch)
                    {
                        item.PropertyChanged -= Device_PropertyChanged;
                    }
                }
            }
            ReleaseDataSource();

            // Existing branch items are subscribed individually, and items added later are picked
            // up through Items_CollectionChanged.
            if (e.NewValue != null)
            {
                VmSelectionCanvas newVm = (VmSelectionCanvas)e.NewValue;
                newVm.Items.CollectionChanged += Items_CollectionChanged;
                newVm.m_VmSelectSystem.m_SystemInfos.CollectionChanged += M_SystemInfos_CollectionChanged;
                foreach (var item in newVm.Items)
                {
                    if (item is DeviceVmBranch)
                    {
                        item.PropertyChanged += Device_PropertyChanged;
                    }
                }
            }
        }

        private void M_SystemInfos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Auto-selects the first system when nothing is selected and the list is non-empty.
            // Example: when the first device of a system is placed on an empty canvas, that system
            // becomes the selection.
            if (vmCanvas.m_VmSelectSystem.m_SelectSystemInfo == null)
            {
                if (vmCanvas.m_VmSelectSystem.m_SystemInfos.Count > 0)
                {
                    vmCanvas.m_VmSelectSystem.m_SelectSystemInfo = vmCanvas.m_VmSelectSystem.m_SystemInfos[0];
                }
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset notification fills neither NewItems nor OldItems, so neither branch below
            // runs for it.
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is DeviceVmBranch)
                    {
                        (item as INPCBase).PropertyChanged += Device_PropertyChanged;
                    }
                    if (item is DeviceVm)
                    {
                        // A placed device registers its system in the selector list; devices whose
                        // system is not found are skipped.
                        VRFProject.OutdoorUnit.ProjectSystem system = vmOutdoor.GetProjectSystem((item as DeviceVm).m_DeviceData.m_SysGuid);
                        if (system != null)
                        {
                            vmCanvas.m_VmSelectSystem.AddSystemInfo(system.m_GuidSelf,
                                                    system.m_ODUName);
                        }
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is DeviceVmBranch)
                    {
                        (item as INPCBase).PropertyChanged -= Device_PropertyChanged;
                    }
                    if (item is DeviceVm)
                    {
                        VRFProject.OutdoorUnit.ProjectSystem system = vmOutdoor.GetProjectSystem((item as DeviceVm).m_DeviceData.m_SysGuid);
                        if (system != null)
                        {
                            // The system entry is removed only when no item of that system remains
                            // on the canvas. Removing one of two indoor units of a system keeps
                            // the entry.
                            if (vmCanvas.GetItem((item as DeviceVm).m_DeviceData.m_SysGuid, DeviceAction.Delete).Count == 0)
                            {
                                vmCanvas.m_VmSelectSystem.RemoveSystemInfo(system.m_GuidSelf);
                            }
                        }
                    }
                }
            }
        }

        private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the window-return connect model; other property changes are ignored.
            if (e.PropertyName == "m_WindowReturnPointConnectModel")
            {
                //处理连接Model
                DeviceVm sourceDeviceVm = sender as DeviceVm;
                // Both the target model and the hit-test point must be set. They are cleared after
                // connecting so the same pipe end is not connected twice.
                if (sourceDeviceVm.m_WindowReturnPointConnectModel != null && sourceDeviceVm.m_WindowReturnHitTestPoint != null)
                {
                    ConnectPipeEndAndDevice(sourceDeviceVm.m_WindowReturnPointConnectModel, sourceDeviceVm.m_WindowReturnHitTestPoint);
                    sourceDeviceVm.m_WindowReturnHitTestPoint = null;
                    sourceDeviceVm.m_WindowReturnPointConnectModel = null;
                }

                // The branch edit panel collapses whenever this property changes, whether or not a
                // connection was made.
                BranchEditCanvas.Visibility = Visibility.Collapsed;
            }
        }
    }

}
