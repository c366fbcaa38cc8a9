/*
 * Drives the drawing page: it keeps one shared page instance and builds a VmDrawing view model
 * whose building tree, system tree and per-floor canvases it watches through chained collection
 * and property handlers. Changes flow two ways. Edits in the trees or on a canvas are pushed into
 * the view model and the current project, and the project's DeviceDataUpdateEvent is routed back
 * into view-model and Canvas calls. Context-menu, dialog and drag-and-drop handlers move, add,
 * edit and delete devices and systems. Most of these change the canvas items first and then move
 * the matching node in the system tree with vm.DragMoveDevice. Init runs on the application
 * dispatcher, and InitVm must finish before any handler reads vm.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.OEMConfigManager;
using VRFModel;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.Model;
using VRFSelector.View.Dialog;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRF_Selector;
using VRF_Selector;

namespace VRFSelector.View
{
    /// <summary>
    /// PageDrawing.xaml 的交互逻辑
    /// </summary>
    public partial class PageDrawing : Page
    {
        /// <summary>
        /// Current view model. InitVm replaces it, and every handler reads this field at the time
        /// it runs rather than holding on to an earlier instance, so all handlers act on whichever
        /// VmDrawing is current.
        /// </summary>
        private VmDrawing vm;
        /// <summary>
        /// Project captured by InitVm from ProjectHelper.GetCurrProject(). The selection and drag
        /// handlers use it to look up systems and indoor units. Several menu handlers fetch the
        /// project again through ProjectHelper instead of reading this field.
        /// </summary>
        private Project project;

        private ConfigInfo configInfo;

        /// <summary>
        /// Single page returned by CreateInstance. It is created on the first call and reused
        /// afterwards.
        /// </summary>
        private static PageDrawing instance = null;

        /// <summary>
        /// Application dispatcher. It is captured in the constructor before Init runs, because Init
        /// executes its body through CurrDispatcher.Invoke and would fail on a null dispatcher.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;

        /// <summary>
        /// Lazily creates the shared page. The constructor already calls Init(true), so IsUpdata
        /// has no effect on the first call. On later calls, true rebuilds the view model and false
        /// returns the existing page untouched.
        /// </summary>
        public static PageDrawing CreateInstance(bool IsUpdata = false)
        {
            if (instance == null)
            { //如果没创建过
                instance = new PageDrawing();
            }
            else
            { //如果创建过
                if (IsUpdata)
                {
                    instance.Init(true);
                }
            }
            return instance;
        }

        public PageDrawing()
        {
            // FrameworkElement.Language sets the culture that WPF bindings use for formatting.
            // Taking it from the current culture's IETF tag replaces the default en-US formatting.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // This must come before Init(true) on the next lines, because Init dereferences
            // CurrDispatcher.
            CurrDispatcher = App.Current.Dispatcher;
            LanguageHelper.GetElement(this);
            // Builds the first VmDrawing, hooks every tree and canvas collection, and binds
            // DataContext.
            Init(true);
        }

        /// <summary>
        /// Called from every Page_Loaded, so each load adds one more subscription of the same
        /// handler. The handler only sets Handled, so repeated calls give the same result.
        /// </summary>
        private void Register()
        {
            this.KeyDown += PageDrawing_KeyDown;
        }

        /// <summary>
        /// Keeps handlers in step with the building list. Added buildings get name tracking and
        /// floor-list tracking. Removed buildings lose both, and every floor they held is deleted
        /// from the system tree through DeleteSystemTreeFloor.
        /// </summary>
        private void BuildList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BuildNode node in e.NewItems)
                {
                    node.PropertyChanged += BuildNode_PropertyChanged;
                    node.FloorList.CollectionChanged += FloorList_CollectionChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (BuildNode node in e.OldItems)
                {
                    node.PropertyChanged -= BuildNode_PropertyChanged;
                    node.FloorList.CollectionChanged -= FloorList_CollectionChanged;
                    // DeleteSystemTreeFloor logs and swallows its own exceptions, so a failure on
                    // one floor does not stop the rest of the removed building's floors from being
                    // processed.
                    foreach (BuildFloorNode floorNode in node.FloorList)
                    {
                        DeleteSystemTreeFloor(floorNode);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern one level down. Added floors have their canvas Items and Name changes
        /// watched. Removed floors are unhooked and their system-tree floor is deleted.
        /// </summary>
        private void FloorList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BuildFloorNode node in e.NewItems)
                {
                    // Watching the floor's canvas Items is what lets items placed or removed on
                    // that floor reach the system through CanvasItems_CollectionChanged.
                    node.m_Canvas.Items.CollectionChanged += CanvasItems_CollectionChanged;
                    node.PropertyChanged += BuildFloorNode_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (BuildFloorNode node in e.OldItems)
                {
                    node.m_Canvas.Items.CollectionChanged -= CanvasItems_CollectionChanged;
                    node.PropertyChanged -= BuildFloorNode_PropertyChanged;
                    DeleteSystemTreeFloor(node);
                }
            }
        }

        /// <summary>
        /// Only a "Name" change is written back. The project's build tree receives the node's data
        /// through EditBuild. Every other property name is ignored.
        /// </summary>
        private void BuildNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BuildNode node = sender as BuildNode;
            if (node != null)
            {
                if (e.PropertyName == "Name")
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(node.Getdata());
                }
            }
        }

        /// <summary>
        /// Floor counterpart of BuildNode_PropertyChanged. A floor rename is pushed into the
        /// project's build tree with EditFloor.
        /// </summary>
        private void BuildFloorNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BuildFloorNode node = sender as BuildFloorNode;
            if (node != null)
            {
                if (e.PropertyName == "Name")
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(node.Getdata());
                }
            }
        }

        /// <summary>
        /// Mirrors one floor canvas into the systems. First it attaches or detaches floor tracking
        /// on outdoor devices' DeviceData. Then added items are registered with their system, and
        /// removed items are disconnected on the canvas before being dropped from their system.
        /// </summary>
        private void CanvasItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    // Only DeviceVmOutdoor items get their DeviceData watched, so only outdoor
                    // devices that change m_FloorGuid trigger DeviceData_PropertyChanged.
                    var device = item as DeviceVmOutdoor;
                    if (device != null)
                    {
                        device.m_DeviceData.PropertyChanged += DeviceData_PropertyChanged;
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    var device = item as DeviceVmOutdoor;
                    if (device != null)
                    {
                        device.m_DeviceData.PropertyChanged -= DeviceData_PropertyChanged;
                    }
                }
            }

            switch (e.Action)
            {
                // Each removed designer item is disconnected first and then removed from its
                // system. A DeviceVm is disconnected as a device, a DeviceVmPipe as a pipe, and
                // any other designer item only reaches DeleteDeviceVmFromSystem.
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        var newValue = item as DesignerItemViewModelBase;
                        if (newValue != null)
                        {
                            var deviceVm = item as DeviceVm;
                            if (deviceVm != null)
                            {
                                Canvas.DisConnectDeviceVm(deviceVm);
                            }
                            else
                            {
                                var deleteDeviceVm = item as DeviceVmPipe;
                                if (deleteDeviceVm != null)
                                {
                                    Canvas.DisConnectPipe(deleteDeviceVm);
                                }
                            }
                            vm.DeleteDeviceVmFromSystem(newValue);
                        }
                    }
                    break;

                // Each added item that is a DesignerItemViewModelBase is registered with its
                // system. Other item types are skipped.
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        var newValue = item as DesignerItemViewModelBase;
                        if (newValue != null)
                        {
                            vm.AddDeviceVmToSystem(newValue);
                        }
                    }
                    break;

                // Replace, Move and Reset change nothing. ObservableCollection.Clear raises Reset
                // without OldItems, so items cleared that way are neither unhooked nor removed
                // from a system by this handler.
                case NotifyCollectionChangedAction.Replace:
                    break;

                case NotifyCollectionChangedAction.Move:
                    break;

                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        /// <summary>
        /// Reacts only to m_FloorGuid. It calls vm.MoveDeviceFlood directly, not the page's
        /// MoveDeviceFlood, so no canvas disconnect is attempted for this path.
        /// </summary>
        private void DeviceData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_FloorGuid")
            {
                var deviceData = sender as DeviceData;

                if (deviceData != null) vm.MoveDeviceFlood(deviceData);
            }
        }


        private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                var outdoor = sender as DeviceVmOutdoor;
                if (outdoor != null)
                {
                }
                else
                {
                    var indoor = sender as DeviceVmIndoor;
                    if (indoor != null)
                    {
                    }
                }
            }
            else if (e.PropertyName == "m_DeviceName")
            {
                var outdoor = sender as DeviceVmOutdoor;
                if (outdoor != null)
                {
                    vm.EditSystem(vm.m_VmOutdoor.LoadSystem(outdoor.m_DeviceData.m_SysGuid));
                }
            }
            else if (e.PropertyName == "m_DeviceData")
            {
            }
        }

        /// <summary>
        /// Runs on every load of the page, not only the first. It reapplies language and culture,
        /// refreshes the indoor series names on the existing view model and may prompt about the
        /// project canvas settings. Init(false) then releases the view model's listeners and
        /// rebinds DataContext without creating a new VmDrawing.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            CurrDispatcher = App.Current.Dispatcher;

            configInfo = ConfigInfo.GetInstance();
            if (vm != null)
            {
                vm.m_VmIndoor.ReLoadBaseIDUSeriesIndoorName();
            }
            ThreadManager.IsClose();
            ProjectContainerHelpr pch = ProjectContainerHelpr.GetInstance();
            // The prompt is shown once per IsOpen flag. OK sets IsUsingProjectSetting to true, and
            // Cancel or closing the box sets it to false. IsOpen is then cleared, so the next load
            // skips the prompt until something sets the flag again.
            if (pch.GetCurrProject().m_CanvasUISettingModel.IsOpen)
            {
                Window win = Window.GetWindow(this);
                // Passing the owning window keeps the message box modal to the window that hosts
                // this page.
                if (MessageBox.Show(win, LanguageHelper.GetControlLanguage("C30003"), LanguageHelper.GetControlLanguage("W00001"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    pch.GetCurrProject().m_CanvasUISettingModel.IsUsingProjectSetting = true;
                }
                else
                {
                    pch.GetCurrProject().m_CanvasUISettingModel.IsUsingProjectSetting = false;
                }
                pch.GetCurrProject().m_CanvasUISettingModel.IsOpen = false;
            }

            // The canvas UI setting singleton is re-initialised on each load before Init(false)
            // rebinds the page.
            VmCanvasUISetting canvasUISetting = VmCanvasUISetting.GetInstance();
            canvasUISetting.Init();
            Init(false);
            Register();
            PageConst.CurrentFlowSetColor = "BtnDrawing";
        }

        #region Project事件处理

        /// <summary>
        /// Routes the project's device-change notifications. Actions that affect canvas items go
        /// through page helpers, which touch Canvas before the view model. The others go straight
        /// to the view model. An action not listed here is ignored.
        /// </summary>
        private void Project_DeviceDataUpdateEvent(DeviceData sender, DeviceDataUpdateAction action)
        {
            switch (action)
            {
                case DeviceDataUpdateAction.AddIndoor_ToProject:
                    vm.AddDevice(sender);
                    break;

                case DeviceDataUpdateAction.DeleteIndoor_FromProject:
                    DeleteIndoorDevice(sender);
                    break;

                case DeviceDataUpdateAction.DeleteSystemIndoor_FromProject:
                    DeleteSystemIndoor(sender);
                    break;

                // Both move directions share MoveDeviceFlood, which decides by itself whether
                // canvas connections must be cut.
                case DeviceDataUpdateAction.MoveIndoor_SystemToProject:
                case DeviceDataUpdateAction.MoveIndoor_ProjectToSystem:
                    MoveDeviceFlood(sender);
                    break;

                case DeviceDataUpdateAction.Create_System:
                    vm.CreateSystemTree(sender);
                    break;

                case DeviceDataUpdateAction.Delete_System:
                    DeleteSystem(sender);
                    break;

                case DeviceDataUpdateAction.Edit_System:
                    vm.EditSystemNode(sender);
                    break;

                case DeviceDataUpdateAction.Edit_Indoor:
                    vm.EditDevice(sender);
                    break;

                case DeviceDataUpdateAction.SystemDeviceDataChange:
                    UpdateVerticalPipe(sender);
                    break;
                case DeviceDataUpdateAction.ReleaseSystemBranch:
                    // Only the system guid of the sender is passed on; the rest of its data is not
                    // used for this action.
                    vm.RemoveSystemBranchTom_WaitBranch(sender.m_SysGuid);
                    break;
                case DeviceDataUpdateAction.SystemNameChange:
                    // The system is reloaded by guid. If it is no longer found, the rename
                    // notification is dropped.
                    ProjectSystem system = vm.m_VmOutdoor.LoadSystem(sender.m_SysGuid);
                    if (system != null)
                    {
                        vm.EditSystem(system);
                    }
                    break;
                case DeviceDataUpdateAction.SystemAutoSelectedChange:
                    vm.SystemAutoSelectedUpdate(sender);
                    break;
            }
        }

        #endregion Project事件处理

        #region 设备号管理

        /// <summary>
        /// Moves a device's tree node to the floor node named by its DeviceData, first cutting its
        /// canvas connections when only the system changes. movedFromFloor is what GetDeviceFloor
        /// returns for the device, and movedToFloor matches the data's m_SysGuid and m_FloorGuid.
        /// Example: a device under system A on floor F whose data now names system B on floor F
        /// gives the nodes (A,F) and (B,F). The FloorGuids match and the SystemGuids differ, so its
        /// canvas item is disconnected. If either node is missing, or the floor also changes, the
        /// disconnect step is skipped.
        /// </summary>
        public void MoveDeviceFlood(DeviceData deviceData)
        {
            VmSelectionCanvas movedFromCanvas = null;

            SystemFloorNode movedFromFloor = vm.m_SystemTree.GetDeviceFloor(deviceData);
            if (movedFromFloor != null)
            {
                SystemFloorNode movedToFloor = vm.m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid,
                    deviceData.m_FloorGuid);

                if (movedToFloor != null
                    && ((movedFromFloor.FloorGuid == movedToFloor.FloorGuid)
                    && (movedFromFloor.SystemGuid != movedToFloor.SystemGuid)))
                {
                    movedFromCanvas = vm.m_VmRoomDevManagement.FindDeviceInBuilding(deviceData.m_DeviceGuid);
                }
            }

            // A canvas is found only in the same-floor, different-system case above. Otherwise the
            // device keeps its connections and only the tree move runs.
            if (movedFromCanvas != null)
            {
                Canvas.DisConnectDeviceVm(movedFromCanvas.GetItems(deviceData.m_DeviceGuid));
            }

            vm.MoveDeviceFlood(deviceData);
        }

        /// <summary>
        /// Deletes a whole system described by its system device data. Every canvas item of that
        /// system on the device's floor is removed with DeviceAction.DeleteSystem, then the
        /// system's tree node and the room-management system info are dropped. When the floor has
        /// no canvas, only the tree and info steps run.
        /// </summary>
        public void DeleteSystem(DeviceData deviceData)
        {
            var canvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(deviceData.m_FloorGuid);
            if (canvas != null)
            {
                Canvas.DeleteSystemTreeDevice(canvas, deviceData.m_SysGuid, DeviceAction.DeleteSystem);
            }

            vm.DeleteSystemTree(deviceData);
            vm.m_VmRoomDevManagement.RemoveSystenInfo(deviceData.m_SysGuid);
        }

        /// <summary>
        /// Recomputes the indoor/outdoor type of every vertical pipe of a system. Pipes are read by
        /// index until GetVerticalPipe returns null; for example, pipes 0 and 1 followed by null
        /// give two passes. The local named vm is a floor canvas, so the view model is reached as
        /// this.vm.
        /// </summary>
        public void UpdateVerticalPipe(DeviceData data)
        {
            ProjectSystem system = vm.m_VmOutdoor.LoadSystem(data.m_SysGuid);
            if (system != null)
            {
                int i = 0;
                while (true)
                {
                    VerticalPipe vpipe = system.GetVerticalPipe(i);
                    if (vpipe == null)
                        break;
                    // Pipes whose floor has no canvas, or whose canvas item is not a
                    // DeviceVmVerticalPipe, are skipped. The index still advances, so the loop
                    // ends.
                    VmSelectionCanvas vm = this.vm.m_VmRoomDevManagement.GetFloorVmCanvas(
                        vpipe.m_DeviceData.m_FloorGuid);
                    if (vm != null)
                    {
                        DeviceVm vpipeDev = vm.GetItems(vpipe.m_DeviceData.m_SysGuid, vpipe.m_DeviceData.m_DeviceGuid);
                        DeviceVmVerticalPipe vpipeDevVM = vpipeDev as DeviceVmVerticalPipe;
                        if (vpipeDevVM != null)
                        {
                            // The system's device guid is passed as the system guid. CreateSysNode
                            // places the system device with m_GuidSelf for both ids, which is why
                            // this lookup finds the system's own node.
                            SystemFloorNode fn =
                                        this.vm.GetSystemFloorNode(system.m_SystemDeviceData.m_DeviceGuid, system.m_SystemDeviceData.m_FloorGuid);
                            // If the system's own node sits in one of the two undeployed lists,
                            // every pipe falls back to Default. Otherwise the pipe's
                            // OutdoorFloorVerticalPipeType picks IndoorPipeOutdoor for YES and
                            // IndoorPipeIndoor for anything else.
                            if ((fn.TreeNodeType != TreeNodeType.UndeployedDevices) && (fn.TreeNodeType != TreeNodeType.FloorUndeployedDevices))
                            {
                                if (vpipe.m_OutdoorFloorVerticalPipeType == OutdoorFloorVerticalPipeType.YES)
                                {
                                    vpipeDevVM.m_IndoorOutdoorType = IndoorOutdoorType.IndoorPipeOutdoor;
                                }
                                else
                                {
                                    vpipeDevVM.m_IndoorOutdoorType = IndoorOutdoorType.IndoorPipeIndoor;
                                }
                            }
                            else
                            {
                                vpipeDevVM.m_IndoorOutdoorType = IndoorOutdoorType.Default;
                            }
                        }
                    }
                    i++;
                }
            }
        }

        #endregion 设备号管理

        #region Vm共通

        /// <summary>
        /// Dispatcher.Invoke runs the body on the UI thread and waits for it to finish. Callers
        /// such as CreateInstance therefore end with DataContext already bound. The old view
        /// model's listeners are released before a new one may replace it, and DataContext is
        /// reassigned in both modes.
        /// </summary>
        private void Init(bool IsUpdate)
        {
            CurrDispatcher.Invoke(new Action(() =>
            {
                if (vm != null)
                {
                    vm.ReleaseEventListence();
                }
                if (IsUpdate)
                {
                    InitVm();
                }
                this.DataContext = vm;
            }));
        }

        /// <summary>
        /// Builds a fresh VmDrawing and hooks it up. CollectionChanged reports only later changes,
        /// so every building, floor, canvas item and system-tree node that already exists is
        /// subscribed by hand here. The Canvas control is then given the new view model parts, and
        /// the page subscribes to the current project.
        /// </summary>
        private void InitVm()
        {
            vm = new VmDrawing();
            VmCanvasUISetting viewModel = VmCanvasUISetting.GetInstance();
            viewModel.Init();

            // Building tree, walked depth first: buildings get name and floor tracking, floors get
            // name and canvas tracking, and outdoor devices already on a canvas get floor-change
            // tracking.
            vm.m_VmRoomDevManagement.m_BuildTree.BuildList.CollectionChanged += BuildList_CollectionChanged;
            foreach (BuildNode node in vm.m_VmRoomDevManagement.m_BuildTree.BuildList)
            {
                node.PropertyChanged += BuildNode_PropertyChanged;
                node.FloorList.CollectionChanged += FloorList_CollectionChanged;

                foreach (BuildFloorNode floorNode in node.FloorList)
                {
                    floorNode.PropertyChanged += BuildFloorNode_PropertyChanged;
                    floorNode.m_Canvas.Items.CollectionChanged += CanvasItems_CollectionChanged;
                    foreach (var item in floorNode.m_Canvas.Items)
                    {
                        var device = item as DeviceVmOutdoor;
                        if (device != null)
                        {
                            device.m_DeviceData.PropertyChanged += DeviceData_PropertyChanged;
                        }
                    }
                }
            }

            // System tree: the system list, each system's floor list and every floor's device list
            // are hooked, including the UndeployedDevices collection.
            vm.m_SystemTree.SystemList.CollectionChanged += SystemList_CollectionChanged;
            // UndeployedDevices holds SystemFloorNode entries, so it shares the handler used for
            // each system's floor list.
            vm.m_SystemTree.UndeployedDevices.CollectionChanged += SystemTreeFloorList_CollectionChanged;
            foreach (SystemFloorNode floorNode in vm.m_SystemTree.UndeployedDevices)
            {
                floorNode.DeviceList.CollectionChanged += DeviceList_CollectionChanged;
            }
            foreach (SystemNode sNode in vm.m_SystemTree.SystemList)
            {
                sNode.FloorList.CollectionChanged += SystemTreeFloorList_CollectionChanged;
                foreach (SystemFloorNode floorNode in sNode.FloorList)
                {
                    floorNode.DeviceList.CollectionChanged += DeviceList_CollectionChanged;
                }
            }

            // Canvas receives the view model and its sub-models on every rebuild, so it never
            // keeps parts of a replaced VmDrawing.
            Canvas.SetVmDrawing(vm);
            Canvas.SetVmIndoor(vm.m_VmIndoor);
            Canvas.SetVmOutdoor(vm.m_VmOutdoor);
            Canvas.SetBuildTree(vm.m_VmRoomDevManagement.m_BuildTree);
            Canvas.SetSystemTree(vm.m_SystemTree);

            project = ProjectHelper.GetCurrProject();
            // A project that already has at least one system sets the current flow to the piping
            // step.
            if (project.m_ProjectSystem.Count > 0)
            {
                PageConst.CurrentFlow = "BtnPiping";
            }

            // Removing before adding keeps exactly one subscription of this page however often
            // InitVm runs. Removing a handler that is not attached does nothing.
            project.DeviceDataUpdateEvent -= Project_DeviceDataUpdateEvent;
            project.DeviceDataUpdateEvent += Project_DeviceDataUpdateEvent;
        }

        /// <summary>
        /// System-level counterpart of the building handlers. Added systems have their floor list
        /// and the device list of every floor they already hold subscribed. Removed systems are
        /// unhooked the same way.
        /// </summary>
        private void SystemList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SystemNode node in e.NewItems)
                {
                    node.FloorList.CollectionChanged += SystemTreeFloorList_CollectionChanged;
                    foreach (SystemFloorNode floorNode in node.FloorList)
                    {
                        floorNode.DeviceList.CollectionChanged += DeviceList_CollectionChanged;
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (SystemNode node in e.OldItems)
                {
                    node.FloorList.CollectionChanged -= SystemTreeFloorList_CollectionChanged;
                    foreach (SystemFloorNode floorNode in node.FloorList)
                    {
                        floorNode.DeviceList.CollectionChanged -= DeviceList_CollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes or unsubscribes the device list of each floor node added to or removed from a
        /// system's floor list or from UndeployedDevices.
        /// </summary>
        private void SystemTreeFloorList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SystemFloorNode node in e.NewItems)
                {
                    node.DeviceList.CollectionChanged += DeviceList_CollectionChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (SystemFloorNode node in e.OldItems)
                {
                    node.DeviceList.CollectionChanged -= DeviceList_CollectionChanged;
                }
            }
        }

        private void DeviceList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DeviceNode node in e.NewItems)
                {
                    VmSelectionCanvas floorCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(node.DeviceData.m_FloorGuid);
                    if (floorCanvas != null)
                    {
                        DeviceVm deviceVm = floorCanvas.GetItems(node.DeviceData.m_SysGuid, node.DeviceData.m_DeviceGuid);
                        if (deviceVm != null)
                        {
                        }
                    }
                }
            }
        }

        #endregion Vm共通

        #region Vm,Canvas事件

        #region 楼栋管理

        /// <summary>
        /// Restores the tree selection to the floor whose canvas is current. When no floor owns
        /// vm.m_VmSelectionCanvas, the first building is expanded and its first floor selected.
        /// That fallback needs at least one building with at least one floor, which the building
        /// and floor delete handlers try to preserve.
        /// </summary>
        private void TvDrawing_Loaded(object sender, EventArgs e)
        {
            BuildFloorNode floorNode = vm.m_VmRoomDevManagement.m_BuildTree.GetFloorNodeFromCanvas(vm.m_VmSelectionCanvas);
            if (floorNode == null)
            {
                vm.m_VmRoomDevManagement.m_BuildTree.BuildList[0].IsExpanded = true;
                vm.m_VmRoomDevManagement.m_BuildTree.BuildList[0].FloorList[0].IsSelected = true;
            }
            else
            {
                floorNode.ParentNode.IsExpanded = true;
                floorNode.IsSelected = true;
            }
        }

        private void TvDrawing_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.OldValue != null)
            {
                BuildNode buildNode = e.OldValue as BuildNode;
                if (buildNode != null)
                {
                    if (buildNode.FloorList.Count == 0)
                    {
                    }
                    else
                    {
                    }
                }
                else
                {
                    BuildFloorNode floorNode = e.OldValue as BuildFloorNode;
                }
            }
            // Only the new selection drives the page. A building with no floors is deleted from
            // the project. A building with floors shows its first floor's canvas and the building
            // panel. A floor shows its own canvas and the floor panel.
            if (e.NewValue != null)
            {
                BuildNode buildNode = e.NewValue as BuildNode;
                if (buildNode != null)
                {
                    if (buildNode.FloorList.Count == 0)
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.DeleteBuild(buildNode.BuildGuid);
                    }
                    else
                    {
                        vm.m_VmSelectionCanvas = buildNode.FloorList[0].m_Canvas;
                        // A canvas with no system info yet is filled from its items. Each DeviceVm
                        // whose system exists in the project adds that system's guid and outdoor
                        // name, so several devices of one system call AddSystemInfo several times,
                        // and any merging is left to AddSystemInfo.
                        if (vm.m_VmSelectionCanvas.m_VmSelectSystem.IsSystemInfosEmpty())
                        {
                            foreach (var item in vm.m_VmSelectionCanvas.Items)
                            {
                                var deviceVm = item as DeviceVm;
                                if (deviceVm is DeviceVm)
                                {
                                    var newSys= project.m_ProjectSystem.FirstOrDefault(sys => sys.m_GuidSelf == deviceVm.m_DeviceData.m_SysGuid);
                                    if(newSys != null)
                                    {
                                        vm.m_VmSelectionCanvas.m_VmSelectSystem.AddSystemInfo(newSys.m_GuidSelf, newSys.m_ODUName);
                                    }
                                }
                            }
                        }
                        BuildInfoPanel.Visibility = Visibility.Visible;
                        FloorInfoPanel.Visibility = Visibility.Collapsed;
                        BuildInfoPanel.DataContext = buildNode;
                    }
                }
                else
                {
                    // Any selected item that is not a BuildNode is taken to be a BuildFloorNode,
                    // and its canvas is read without a null check.
                    BuildFloorNode floorNode = e.NewValue as BuildFloorNode;
                    vm.m_VmSelectionCanvas = floorNode.m_Canvas;
                    if (vm.m_VmSelectionCanvas.m_VmSelectSystem.IsSystemInfosEmpty())
                    {
                        foreach (var item in vm.m_VmSelectionCanvas.Items)
                        {
                            var deviceVm = item as DeviceVm;
                            if (deviceVm is DeviceVm)
                            {
                                var newSys = project.m_ProjectSystem.FirstOrDefault(sys => sys.m_GuidSelf == deviceVm.m_DeviceData.m_SysGuid);
                                if (newSys != null)
                                {
                                    vm.m_VmSelectionCanvas.m_VmSelectSystem.AddSystemInfo(newSys.m_GuidSelf, newSys.m_ODUName);
                                }
                            }
                        }
                    }
                    BuildInfoPanel.Visibility = Visibility.Collapsed;
                    FloorInfoPanel.Visibility = Visibility.Visible;
                    FloorInfoPanel.DataContext = floorNode;
                }
            }
        }

        /// <summary>
        /// Double-clicking a device in a floor's list view centres the canvas on that device's
        /// item.
        /// </summary>
        public void TvDrawingFloorDevice_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem listViewItem = sender as ListViewItem;
            if (listViewItem != null)
            {
                DeviceVm deviceVm = listViewItem.DataContext as DeviceVm;
                if (deviceVm != null)
                {
                    FocusCanvasCenterToDevice(deviceVm);
                }
            }
        }

        #endregion 楼栋管理

        #region 机组管理

        /// <summary>
        /// Both system trees get drop support and the same drag, drop and auto-scroll handlers, so
        /// nodes can be dragged within or between the two trees.
        /// </summary>
        private void TvSystemDrawing_Loaded(object sender, EventArgs e)
        {
            TvSystemNotConnect.AllowDrop = true;
            TvSystemNotConnect.PreviewMouseMove += TvSystemDrawing_PreviewMouseMove;
            TvSystemNotConnect.Drop += TvSystemDrawing_Drop;
            TvSystemNotConnect.DragOver += TvSystemDrawing_DragOver;

            TvSystemDrawing.AllowDrop = true;

            TvSystemDrawing.PreviewMouseMove += TvSystemDrawing_PreviewMouseMove;
            TvSystemDrawing.Drop += TvSystemDrawing_Drop;
            TvSystemDrawing.DragOver += TvSystemDrawing_DragOver;
        }

        private void TvSystemDrawing_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
            {
                if (e.NewValue is SystemNode)
                {
                }
                else if (e.NewValue is SystemFloorNode)
                {
                }
            }
        }

        /// <summary>
        /// The DeviceNode overload of FocusCanvasCenterToDevice searches every building canvas for
        /// the device.
        /// </summary>
        public void TvSystemDrawing_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = sender as TreeViewItem;
            if (treeViewItem != null)
            {
                DeviceNode deviceNode = treeViewItem.DataContext as DeviceNode;
                if (deviceNode != null)
                {
                    FocusCanvasCenterToDevice(deviceNode);
                }
            }
        }

        #endregion 机组管理

        #region 页面背景侧边栏相关

        /// <summary>
        /// Toggles the left column. When opening, its width is one seventh of the three columns'
        /// summed actual widths; for example, columns of 0, 1200 and 200 give 1400/7 = 200.
        /// m_IsLeftSidebar flips after the width is set.
        /// </summary>
        private void BtnLeftSidebar_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            if (vm.m_IsLeftSidebar)
            {
                LeftGridSidebar.Width = new GridLength(0);
                vm.m_LeftSidebar = "Right";
            }
            else
            {
                LeftGridSidebar.Width = new GridLength((LeftGridSidebar.ActualWidth + CanvasGrid.ActualWidth +
                                                        RightGridSidebar.ActualWidth) / 7);
                vm.m_LeftSidebar = "Left";
            }

            vm.m_IsLeftSidebar = !vm.m_IsLeftSidebar;
        }

        /// <summary>
        /// Toggles the right column. When opening, its width is 1.25/7 of the summed widths; for
        /// example, 1400 gives 1400 × 1.25 / 7 = 250.
        /// </summary>
        private void BtnRightSidebar_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            if (vm.m_IsRightSidebar)
            {
                RightGridSidebar.Width = new GridLength(0);
                vm.m_RightSidebar = "Left";
            }
            else
            {
                RightGridSidebar.Width = new GridLength((LeftGridSidebar.ActualWidth + CanvasGrid.ActualWidth +
                                                         RightGridSidebar.ActualWidth) * 1.25 / 7);
                vm.m_RightSidebar = "Right";
            }

            vm.m_IsRightSidebar = !vm.m_IsRightSidebar;
        }

        #endregion 页面背景侧边栏相关

        #region 页面背景画布相关

        public void BtnCanvasWindow_Click(object sender, RoutedEventArgs routedEventArgs)
        {
        }

        #endregion 页面背景画布相关

        #region 楼栋管理

        /// <summary>
        /// Opens the building editor as a modal dialog over this page's window, sharing the
        /// room-management view model.
        /// </summary>
        private void BtnBuildingEdit_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            WinBuildingEdit win = new WinBuildingEdit(vm.m_VmRoomDevManagement);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
        }

        private void BtnInfoEdit_Click(object sender, RoutedEventArgs e)
        {
            // 保存信息面板中修改的楼栋/楼层名称
            if (TvBuildDrawing.SelectedItem is BuildNode buildNode)
            {
                // Selections that are neither a BuildNode nor a BuildFloorNode save nothing.
                ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(buildNode.Getdata());
            }
            else if (TvBuildDrawing.SelectedItem is BuildFloorNode floorNode)
            {
                ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(floorNode.Getdata());
            }
        }

        #endregion 楼栋管理

        #region 机组管理

        private void BtnSystemAdd_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            // Same flow as the system context menu's AddSystem_Click, but exceptions are not
            // caught here.
            CreateSysNode();
        }

        /// <summary>
        /// Opens a new-unit dialog based on the system tree selection. A SystemNode, or a
        /// DeviceNode that is not Indoor, opens the outdoor dialog, and an indoor DeviceNode opens
        /// the indoor dialog. A SystemFloorNode opens nothing. The mouse-args cast yields null for
        /// a Click, and neither dialog helper reads its arguments.
        /// </summary>
        private void BtnParaEdit_Click(object sender, RoutedEventArgs e)
        {
            if (TvSystemDrawing.SelectedItem is SystemNode)
            {
                SystemNode systemNode = TvSystemDrawing.SelectedItem as SystemNode;
                NewOutdoorWindow(sender, e as MouseButtonEventArgs);
            }
            else if (TvSystemDrawing.SelectedItem is SystemFloorNode)
            {
                SystemFloorNode systemFloorNode =
                    TvSystemDrawing.SelectedItem as SystemFloorNode;
            }
            else if (TvSystemDrawing.SelectedItem is DeviceNode)
            {
                DeviceNode deviceNode = TvSystemDrawing.SelectedItem as DeviceNode;
                switch (deviceNode.DeviceData.m_BlockType)
                {
                    case BlockType.Indoor:
                        NewIndoorWindow(sender, e as MouseButtonEventArgs);

                        break;

                    case BlockType.Background:
                    default:
                        NewOutdoorWindow(sender, e as MouseButtonEventArgs);
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the indoor view model to a blank Indoor with an empty id before the dialog opens,
        /// so the dialog starts as a new unit. The dialog is placed one fifth across and one sixth
        /// down the work area; for a 1920×1040 area at the origin that is Left 384 and Top about
        /// 173.
        /// </summary>
        private void NewIndoorWindow(object sender, MouseButtonEventArgs e)
        {
            vm.m_VmIndoor.CurrentSelectIndoor = new Indoor();
            vm.InitVmIndoorIduData();
            vm.m_VmIndoor.CurrentSelectIndoorId = Guid.Empty;
            WinAddIndoorUnit win = new WinAddIndoorUnit(vm.m_VmIndoor);
            Rect rect = SystemParameters.WorkArea;
            win.Left = rect.Left + rect.Width / 5;
            win.Top = rect.Top + rect.Height / 6;
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
        }

        /// <summary>
        /// Fills a default OutdoorBaseInfo by cascade and opens the outdoor editor. Refrigerant:
        /// the last used one if still offered, else the first offered, else R410A. Outdoor type:
        /// the first offered, with a message and no dialog when there are none. Power: the first
        /// offered or an empty string. Series: the lowest DisplayOrder. Max connection: the last
        /// entry.
        /// </summary>
        private void NewOutdoorWindow(object sender, MouseButtonEventArgs e)
        {
            vm.m_VmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();

            var outdoorBaseInfo = new OutdoorBaseInfo();
            outdoorBaseInfo.RefrigerantTypesCollection =
                vm.m_VmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoorBaseInfo.m_RefrigerantType = vm.m_VmOutdoor.m_RefrigerantTypeLast;
            if (!outdoorBaseInfo.RefrigerantTypesCollection.Contains(outdoorBaseInfo.m_RefrigerantType))
            {
                if (outdoorBaseInfo.RefrigerantTypesCollection.Count() > 0)
                {
                    outdoorBaseInfo.m_RefrigerantType = outdoorBaseInfo.RefrigerantTypesCollection[0];
                }
                else
                {
                    outdoorBaseInfo.m_RefrigerantType = RefrigerantType.R410A;
                }
            }
            outdoorBaseInfo.OutdoorTypeCollection =
                vm.m_VmOutdoor.GetOutdoorType(outdoorBaseInfo.m_RefrigerantType, true);
            if (outdoorBaseInfo.OutdoorTypeCollection.Count() != 0)
            {
                outdoorBaseInfo.OutdoorType = outdoorBaseInfo.OutdoorTypeCollection[0];
                outdoorBaseInfo.PowerCollection =
                    vm.m_VmOutdoor.GetElectricSource(outdoorBaseInfo.OutdoorType.Name, SelectorType.VRF,outdoorBaseInfo.m_RefrigerantType);
                if (outdoorBaseInfo.PowerCollection.Count() > 0)
                {
                    outdoorBaseInfo.Power = outdoorBaseInfo.PowerCollection[0];
                }
                else
                {
                    outdoorBaseInfo.Power = String.Empty;
                }
                // OutdoorSeries is read here before it is assigned two lines below, so the
                // selector type comes from the value a new OutdoorBaseInfo starts with.
                outdoorBaseInfo.OutdoorSeriesCollection = vm.m_VmOutdoor.GetOutdoorSeries(outdoorBaseInfo.OutdoorType.Name, outdoorBaseInfo.Power, outdoorBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, outdoorBaseInfo.m_RefrigerantType);

                // OrderBy is stable, so series with equal DisplayOrder keep their collection
                // order. An empty series list makes [0] throw.
                outdoorBaseInfo.OutdoorSeries = outdoorBaseInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).ToList()[0];
                outdoorBaseInfo.MaxConnectionIndexCollection = vm.m_VmOutdoor.GetMaxConnectionIndex(outdoorBaseInfo.OutdoorSeries);
                // Takes the last entry; for a list of three options that is index 2. An empty list
                // throws.
                outdoorBaseInfo.MaxConnectionIndex =
                    outdoorBaseInfo.MaxConnectionIndexCollection[
                        outdoorBaseInfo.MaxConnectionIndexCollection.Count - 1];

                vm.m_VmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorBaseInfo;

                // The project's not-yet-connected indoor units are copied into the new design so
                // the dialog can offer them for connection.
                foreach (BaseIndoor indoor in vm.m_VmOutdoor.NotConnectionIndoorCollection)
                {
                    vm.m_VmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(indoor);
                }
                vm.m_VmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);

                // Water tanks, generators and heating rooms are loaded for both variants before
                // the editor opens. CreateSysNode opens the same editor without these calls.
                vm.m_VmOutdoor.GetWaterTanks();
                vm.m_VmOutdoor.GetGenerators();
                vm.m_VmOutdoor.HRGetGenerators();
                vm.m_VmOutdoor.HRGetWaterTanks();
                vm.m_VmOutdoor.HRGetHeatingRooms();
                vm.m_VmOutdoor.GetHeatingRooms();
                vm.m_VmOutdoor.InitSetWtAndGenerator();
                WinOutdoorEdit win = new WinOutdoorEdit(vm.m_VmOutdoor);
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20028"));
            }
        }

        #endregion 机组管理

        #endregion Vm,Canvas事件

        #region 拖拽事件

        /// <summary>
        /// Marks Backspace as handled so elements above the page in the bubbling route do not act
        /// on the key.
        /// </summary>
        private void PageDrawing_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #endregion 拖拽事件

        #region 楼栋管理操作

        /// <summary>
        /// Lets the user pick a PNG file for the floor the context menu was opened on. It becomes
        /// that floor canvas's background, using the configured background colour. Cancelling the
        /// dialog changes nothing, and exceptions are logged.
        /// </summary>
        private void AddBuildingImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BuildFloorNode buildFloorNode =
                    ((MenuItem)e.OriginalSource).DataContext as BuildFloorNode;

                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "(*.png）|*.png";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    VmCanvasUISetting instance = VmCanvasUISetting.GetInstance();
                    buildFloorNode.m_Canvas.SetBackground(openFileDialog.FileName, instance.CanvasUISetting.BackgroudColor);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Creates a building with default names and one initial floor, then adds it to the
        /// project's build tree. The tree views change only through what the project's build tree
        /// raises, not here.
        /// </summary>
        private void NewBuild_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Build build = new Build(LanguageHelper.GetControlLanguage("BuildName"));
                build.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                ProjectHelper.GetCurrProject().m_BuildTree.AddBuild(build);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Refuses to delete the last building and shows a message. Any other building is deleted
        /// from the project's build tree by guid.
        /// </summary>
        private void DelBuild_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BuildNode buildNode = ((MenuItem)e.OriginalSource).DataContext as BuildNode;
                if (!vm.m_VmRoomDevManagement.IsTheLastBuild(buildNode))
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.DeleteBuild(buildNode.BuildGuid);
                }
                else
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("C30010"));
                    return;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void NewFloor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The new floor belongs to the building the menu was opened on and gets default
                // names.
                BuildNode buildNode = ((MenuItem)e.OriginalSource).DataContext as BuildNode;
                BuildFloor buildFloor = new BuildFloor(buildNode.BuildGuid, LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                ProjectHelper.GetCurrProject().m_BuildTree.AddFloor(buildFloor);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void DelFloor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BuildFloorNode buildFloorNode = ((MenuItem)e.OriginalSource).DataContext as BuildFloorNode;
                // A floor is deleted only when there is more than one building or its building has
                // more than one floor, and the floor is not the last one.
                if (vm.m_VmRoomDevManagement.m_BuildTree.BuildList.Count > 1
                    || buildFloorNode.ParentNode.FloorList.Count > 1)
                {
                    // The outer condition and IsTheLastFloor must both allow deletion. Either
                    // refusal shows the same message.
                    if (!vm.m_VmRoomDevManagement.IsTheLastFloor(buildFloorNode))
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.DeleteFloor(buildFloorNode.BuildGuid,
                        buildFloorNode.FloorGuid);
                    }
                    else
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("C30009"));
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("C30009"));
                    return;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        #endregion 楼栋管理操作

        #region 机组管理操作

        /// <summary>
        /// A ContextMenu is not part of the page's visual tree, so it is passed to
        /// LanguageHelper.GetElement on its own each time it opens.
        /// </summary>
        public void SystemMenuOpening(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            if (contextMenu != null)
            {
                LanguageHelper.GetElement(contextMenu);
            }
        }

        /// <summary>
        /// Removes a building floor from the system tree through the view model. Errors are logged
        /// and not rethrown.
        /// </summary>
        private void DeleteSystemTreeFloor(BuildFloorNode floorNode)
        {
            try
            {
                vm.DeleteFloor(floorNode);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        #region 拖拽

        /// <summary>
        /// Starts a drag when the left button is held over an already selected tree item whose data
        /// is not a SystemNode, so only device and floor nodes can be dragged. The payload is the
        /// item's DataContext. DragDrop.DoDragDrop blocks until the drop ends.
        /// </summary>
        private void TvSystemDrawing_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The search starts at the visual parent of the element under the mouse.
                TreeViewItem item = FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                if (item != null)
                {
                    if (item.IsSelected)
                    {
                        if (!(item.DataContext is SystemNode))
                        {
                            DragDrop.DoDragDrop(item, item.DataContext, DragDropEffects.Move);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each DragOver event may scroll the tree, so holding the pointer near an edge keeps
        /// scrolling.
        /// </summary>
        private void TvSystemDrawing_DragOver(object sender, DragEventArgs e)
        {
            TreeView treeView = sender as TreeView;
            if (treeView != null)
            {
                Point position = e.GetPosition(treeView);
                CheckScrollPosition(treeView, position);
            }
        }

        /// <summary>
        /// Scrolls when the pointer is in a 60-pixel band at either edge, faster the nearer it is.
        /// Top band: y = 10 moves the offset up by 50. Bottom band: height 400 and y = 390 moves it
        /// down by 60 - 10 = 50. y = 0 falls outside the top band, while y equal to the height is
        /// inside the bottom one.
        /// </summary>
        private void CheckScrollPosition(TreeView tv, Point position)
        {
            ScrollViewer scrollViewer = FindVisualChild<ScrollViewer>(tv);
            if (scrollViewer != null)
            {
                if (position.Y > 0 && position.Y < 60)
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 60 + position.Y);
                }
                else if (position.Y > scrollViewer.ActualHeight - 60 && position.Y <= scrollViewer.ActualHeight)
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollViewer.ActualHeight + 60 + position.Y);
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks each child before descending into it. It returns the
        /// first T found, or null when the subtree has none. For a TreeView this finds the
        /// ScrollViewer of its template.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(parent); i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T result = child as T;
                if (result != null)
                {
                    return result;
                }
                result = FindVisualChild<T>(child);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles two payloads: a single DeviceNode, or a whole SystemFloorNode. Both the dragged
        /// node and the drop target are resolved to system floor nodes. Nothing moves when either
        /// cannot be resolved or both resolve to the same floor node, and the event is marked
        /// handled in every case.
        /// </summary>
        private void TvSystemDrawing_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DeviceNode)))
            {
                TreeViewItem targetItem = FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                if (targetItem != null)
                {
                    var draggedData = e.Data.GetData(typeof(DeviceNode)) as DeviceNode;
                    var source = FindSystemFloorNode(draggedData);
                    var target = FindSystemFloorNode(targetItem.DataContext);

                    if (source != null && target != null && source != target)
                    {
                        DragDeviceAddToCanvas(source, target, draggedData.DeviceData);
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(SystemFloorNode)))
            {
                TreeViewItem targetItem = FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                if (targetItem != null)
                {
                    var draggedData = e.Data.GetData(typeof(SystemFloorNode)) as SystemFloorNode;
                    var source = FindSystemFloorNode(draggedData);
                    var target = FindSystemFloorNode(targetItem.DataContext);

                    if (source != null && target != null && source != target)
                    {
                        DragDeviceAddToCanvas(source, target);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Moves one device from one system floor node to another, changing canvas items first and
        /// then the tree. Indoor devices may go anywhere, subject to the refrigerant check. The
        /// system's own device (Background) may move only within its system and never to
        /// UndeployedDevices. Any other block type is ignored.
        /// </summary>
        private void DragDeviceAddToCanvas(SystemFloorNode source, SystemFloorNode target, DeviceData deviceData)
        {
            // Fixed placement point for canvas items created during a drop.
            Point p = new Point(50, 50);
            ObservableCollection<SelectableDesignerItemViewModelBase> srcItems = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            VmSelectionCanvas srcCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(source.FloorGuid);
            // tarCanvas is null when the target floor has no canvas, as for undeployed targets.
            VmSelectionCanvas tarCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(target.FloorGuid);
            if (deviceData.m_BlockType == BlockType.Indoor)
            {
                // The refrigerant check runs only when the unit is found among the project's
                // indoor units. A failed check aborts the drop before anything changes.
                SystemIDU grayUID = project.GetTotalProjectIDU().FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == deviceData.m_DeviceGuid);
                if (grayUID != null)
                {
                    if (source.TreeNodeType == TreeNodeType.UndeployedDevices)
                    {
                        if (!vm.CheckRefrigerant(target.SystemGuid, grayUID.m_DeviceData))
                        {
                            return;
                        }
                    }
                    if (target.TreeNodeType != TreeNodeType.UndeployedDevices)
                    {
                        if (!vm.CheckRefrigerant(target.SystemGuid, grayUID.m_DeviceData))
                        {
                            return;
                        }
                    }
                }
                // Source is an undeployed list. If the target is one as well, only the tree node
                // moves.
                if (source.TreeNodeType == TreeNodeType.FloorUndeployedDevices
                    || source.TreeNodeType == TreeNodeType.UndeployedDevices)
                {
                    if (target.TreeNodeType == TreeNodeType.FloorUndeployedDevices
                        || target.TreeNodeType == TreeNodeType.UndeployedDevices)
                        vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                    else
                    {
                        //Device located building
                        srcCanvas = vm.m_VmRoomDevManagement.FindDeviceInBuilding(deviceData.m_DeviceGuid);
                        if (srcCanvas != null)
                        {
                            if (deviceData.m_FloorGuid != target.FloorGuid)
                            {
                                srcItems.Add(srcCanvas.GetItems(deviceData.m_DeviceGuid));
                                vm.MoveDeviceToOtherCanvas(srcCanvas, tarCanvas, srcItems, target.SystemGuid, target.FloorGuid);
                            }
                            vm.DragMoveDevice(vm.GetNotConnectFloor(), target,
                                deviceData.m_DeviceGuid);
                        }
                        else//Gray Device
                        {
                            // The device has no canvas item yet. One is created at p for the
                            // target system and floor, then added to the target canvas.
                            ObservableCollection<DeviceData> deviceDatas = new ObservableCollection<DeviceData>();
                            deviceDatas.Add(deviceData);
                            srcItems = Canvas.CreateDevice(BlockType.Indoor, p,
                                target.SystemGuid, target.FloorGuid, deviceDatas);
                            vm.MoveDeviceInToCanvas(tarCanvas, srcItems,
                                target.SystemGuid, target.FloorGuid);
                            // A floor-level undeployed source is moved from directly. A global
                            // undeployed source is moved through the not-connected floor node.
                            if (source.TreeNodeType == TreeNodeType.FloorUndeployedDevices)
                            {
                                vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                            }
                            else
                            {
                                vm.DragMoveDevice(vm.GetNotConnectFloor(), target,
                                    deviceData.m_DeviceGuid);
                            }
                        }
                    }
                }
                else//Device located system
                {
                    // Source is a deployed floor, so the item is read from the source floor's
                    // canvas. A device with no item there is left untouched.
                    var device = srcCanvas.GetItems(deviceData.m_DeviceGuid);
                    if (device != null)
                    {
                        srcItems.Add(srcCanvas.GetItems(device.m_DeviceData.m_DeviceGuid));
                        // Dropping onto an undeployed list takes the item off its canvas. Any
                        // other target moves it across canvases.
                        if (target.TreeNodeType == TreeNodeType.FloorUndeployedDevices || target.TreeNodeType == TreeNodeType.UndeployedDevices)
                        {
                            vm.MoveDeviceOutOfCanvas(srcCanvas, srcItems, target.SystemGuid, target.FloorGuid);
                            vm.DragMoveDevice(vm.m_SystemTree.GetDeviceFloor(device.m_DeviceData), target, deviceData.m_DeviceGuid);
                        }
                        else
                        {
                            vm.MoveDeviceToOtherCanvas(srcCanvas, tarCanvas,
                              srcItems, target.SystemGuid, target.FloorGuid);
                            vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                        }
                    }
                }
            }
            else if (deviceData.m_BlockType == BlockType.Background)
            {
                // The system device cannot change system or go to the global undeployed list.
                if (source.SystemGuid != target.SystemGuid
                     || target.TreeNodeType == TreeNodeType.UndeployedDevices)
                    return;

                if (source.TreeNodeType == TreeNodeType.FloorUndeployedDevices
                    || source.TreeNodeType == TreeNodeType.UndeployedDevices)
                {
                    // From an undeployed list, a new system device is created at p on the target
                    // floor and added to its canvas.
                    ProjectSystem proSys = vm.m_VmOutdoor.GetProjectSystem(deviceData.m_SysGuid);
                    srcItems = Canvas.CreateDevice(BlockType.Background, p,
                        proSys.m_GuidSelf, target.FloorGuid, null, proSys);
                    vm.MoveDeviceInToCanvas(tarCanvas, srcItems,
                        target.SystemGuid, target.FloorGuid);
                    vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                }
                else if (target.TreeNodeType == TreeNodeType.FloorUndeployedDevices
                    || target.TreeNodeType == TreeNodeType.UndeployedDevices)
                {
                    // GetAllOutdoorDeviceToDelete gathers every outdoor item of the system on the
                    // source canvas, so the whole set moves together.
                    var allDevice = srcCanvas.GetAllOutdoorDeviceToDelete(deviceData.m_SysGuid);
                    vm.MoveDeviceOutOfCanvas(srcCanvas, allDevice,
                        target.SystemGuid, target.FloorGuid);
                    vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                }
                else
                {
                    var allDevice = srcCanvas.GetAllOutdoorDeviceToDelete(deviceData.m_SysGuid);

                    vm.MoveDeviceToOtherCanvas(srcCanvas, tarCanvas,
                                  allDevice, target.SystemGuid, target.FloorGuid);
                    vm.DragMoveDevice(source, target, deviceData.m_DeviceGuid);
                }
            }
        }

        /// <summary>
        /// Moves every device of a dragged floor node. From an undeployed list to a deployed floor,
        /// each device is taken from its current canvas or created fresh, then checked, re-assigned
        /// to the target system and placed on the target canvas. From a deployed floor, items are
        /// gathered from the source canvas and moved out of it or across. The tree follows at the
        /// end.
        /// </summary>
        private void DragDeviceAddToCanvas(SystemFloorNode source, SystemFloorNode target)
        {
            Point p = new Point(50, 50);
            ObservableCollection<SelectableDesignerItemViewModelBase> srcItems = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            ObservableCollection<Guid> guids = new ObservableCollection<Guid>();
            VmSelectionCanvas tarCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(target.FloorGuid);
            if (source.TreeNodeType == TreeNodeType.FloorUndeployedDevices || source.TreeNodeType == TreeNodeType.UndeployedDevices)
            {
                if (target.TreeNodeType != TreeNodeType.FloorUndeployedDevices && target.TreeNodeType != TreeNodeType.UndeployedDevices)
                {
                    // For each device: an item already on another floor is taken off its canvas
                    // and queued. An item already on the target floor is left in place.
                    foreach (DeviceNode devNode in source.DeviceList)
                    {
                        VmSelectionCanvas srcCanvas = vm.m_VmRoomDevManagement.FindDeviceInBuilding(devNode.DeviceData.m_DeviceGuid);
                        if (srcCanvas != null)
                        {
                            DeviceVm deviceVm = srcCanvas.GetItems(devNode.DeviceData.m_DeviceGuid);
                            if (deviceVm != null)
                            {
                                var src = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                                src.Add(deviceVm);
                                if (deviceVm.m_DeviceData.m_FloorGuid != target.FloorGuid)
                                {
                                    vm.MoveDeviceOutOfCanvas(srcCanvas, src,
                                      target.SystemGuid, target.FloorGuid);
                                    srcItems.Add(deviceVm);
                                }
                            }
                        }
                        else
                        {
                            // Devices without a canvas item get a new one at p. Indoor units are
                            // always created. The system device is created only when source and
                            // target belong to the same system.
                            ObservableCollection<DeviceData> deviceDatas = new ObservableCollection<DeviceData>();
                            if (devNode.TreeNodeType == TreeNodeType.DeviceIdu)
                            {
                                deviceDatas.Add(devNode.DeviceData);
                                ObservableCollection<SelectableDesignerItemViewModelBase> tmpItems = Canvas.CreateDevice(BlockType.Indoor, p,
                                source.SystemGuid, source.FloorGuid, deviceDatas);
                                foreach (var tmp in tmpItems)
                                {
                                    srcItems.Add(tmp);
                                }
                            }
                            else if (devNode.TreeNodeType == TreeNodeType.DeviceOdu && source.SystemGuid == target.SystemGuid)
                            {
                                ProjectSystem proSys = vm.m_VmOutdoor.GetProjectSystem(devNode.DeviceData.m_SysGuid);
                                ObservableCollection<SelectableDesignerItemViewModelBase> tmpItems = Canvas.CreateDevice(BlockType.Background, p,
                                    proSys.m_GuidSelf, source.FloorGuid, null, proSys);
                                foreach (var tmp in tmpItems)
                                {
                                    srcItems.Add(tmp);
                                }
                            }
                        }
                    }
                    // The refrigerant check runs when the source is the global undeployed list or
                    // when the target is not. Its result is not read here.
                    if (source.TreeNodeType == TreeNodeType.UndeployedDevices)
                    {
                        vm.CheckRefrigerant(srcItems, target.SystemGuid);
                    }
                    if (target.TreeNodeType != TreeNodeType.UndeployedDevices)
                    {
                        vm.CheckRefrigerant(srcItems, target.SystemGuid);
                    }
                    // A change of system is applied to the gathered items before they are placed
                    // on the target canvas.
                    if (source.SystemGuid != target.SystemGuid)
                    {
                        vm.MoveDeviceSystemToSystem(srcItems,
                        target.SystemGuid, target.FloorGuid);
                    }
                    vm.MoveDeviceInToCanvas(tarCanvas, srcItems,
                    target.SystemGuid, target.FloorGuid);
                }
                // The tree moves the floor node with default(Guid) as the device id. When both
                // nodes are undeployed lists, this is the only step.
                vm.DragMoveDevice(source, target, default(Guid));
            }
            else
            {
                VmSelectionCanvas srcCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(source.FloorGuid);
                foreach (DeviceNode devNode in source.DeviceList)
                {
                    // System devices are gathered only when the system stays the same, expanded to
                    // all of that system's outdoor items. Indoor items are gathered with their
                    // guids for the final tree move.
                    if (devNode.TreeNodeType == TreeNodeType.DeviceOdu && source.SystemGuid == target.SystemGuid)
                    {
                        var allDevice = srcCanvas.GetAllOutdoorDeviceToDelete(devNode.DeviceData.m_SysGuid);

                        foreach (var dev in allDevice)
                        {
                            srcItems.Add(dev);
                        }
                    }
                    else if (devNode.TreeNodeType == TreeNodeType.DeviceIdu)
                    {
                        srcItems.Add(srcCanvas.GetItems(devNode.DeviceData.m_DeviceGuid));
                        guids.Add(devNode.DeviceData.m_DeviceGuid);
                    }
                }
                if (source.TreeNodeType == TreeNodeType.UndeployedDevices)
                {
                    vm.CheckRefrigerant(srcItems, target.SystemGuid);
                }
                if (target.TreeNodeType != TreeNodeType.UndeployedDevices)
                {
                    vm.CheckRefrigerant(srcItems, target.SystemGuid);
                }
                if (source.SystemGuid != target.SystemGuid)
                {
                    vm.MoveDeviceSystemToSystem(srcItems,
                    target.SystemGuid, target.FloorGuid);
                }
                // An undeployed target takes the items off the source canvas. A deployed target
                // moves them across canvases.
                if (target.TreeNodeType == TreeNodeType.FloorUndeployedDevices || target.TreeNodeType == TreeNodeType.UndeployedDevices)
                {
                    vm.MoveDeviceOutOfCanvas(srcCanvas, srcItems,
                        target.SystemGuid, target.FloorGuid);
                }
                else
                {
                    vm.MoveDeviceToOtherCanvas(srcCanvas, tarCanvas,
                               srcItems, target.SystemGuid, target.FloorGuid);
                }
                vm.DragMoveDevice(source, target, default(Guid));
                // After the floor node moves, the gathered indoor guids are moved from the
                // not-connected floor node to the target.
                vm.DragMoveDevice(vm.GetNotConnectFloor(), target, guids);
            }
        }

        /// <summary>
        /// Resolves a drag source or drop target to a system floor node. A SystemNode gives its
        /// first floor, which must exist. A DeviceNode gives the floor of its system that matches
        /// its FloorGuid, or the result of GetSystemFloorNode when no system node has its
        /// SystemGuid. A SystemFloorNode is returned as is, and anything else gives null.
        /// </summary>
        private SystemFloorNode FindSystemFloorNode(object node)
        {
            SystemNode system = node as SystemNode;
            if (system != null)
            {
                return system.FloorList[0];
            }
            else
            {
                DeviceNode device = node as DeviceNode;
                if (device != null)
                {
                    SystemNode systemNode = vm.m_SystemTree.SystemList.FirstOrDefault(item => item.SystemGuid == device.SystemGuid);
                    if (systemNode != null)
                    {
                        return systemNode.FloorList.FirstOrDefault(item => item.FloorGuid == device.FloorGuid);
                    }
                    else
                    {
                        return vm.m_SystemTree.GetSystemFloorNode(device.SystemGuid, device.FloorGuid);
                    }
                }
                else
                {
                    SystemFloorNode floor = node as SystemFloorNode;
                    return floor;
                }
            }
        }

        #endregion 拖拽

        /// <summary>
        /// Walks up the visual tree one parent at a time. It returns the nearest ancestor of type
        /// T, or null once the root is passed. The starting element itself is never returned.
        /// </summary>
        private T FindAncestor<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
            if (parent == null)
                return null;

            var parentT = parent as T;
            return parentT ?? FindAncestor<T>(parent);
        }

        /// <summary>
        /// Removes a device from the system tree. A system device deletes its whole system. An
        /// indoor unit under a system has its canvas item disconnected and its node moved to the
        /// node GetSystemFloorNode returns for Guid.Empty and the same floor. An indoor unit with
        /// no system node is deleted from canvas and tree.
        /// </summary>
        private void DelFloorDevice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DeviceNode deviceNode = ((MenuItem)e.OriginalSource).DataContext as DeviceNode;
                if (deviceNode.DeviceData.m_BlockType == BlockType.Background)
                {
                    DeleteSystem(vm.m_SystemTree.GetSystemNode(deviceNode.DeviceData.m_SysGuid));
                }
                else
                {
                    var systemNode = vm.m_SystemTree.GetSystemNode(deviceNode.SystemGuid);
                    if (systemNode != null)
                    {
                        SystemFloorNode src = vm.m_SystemTree.GetSystemFloorNode(deviceNode.SystemGuid, deviceNode.FloorGuid);
                        if (src != null)
                        {
                            SystemFloorNode tar = vm.m_SystemTree.GetSystemFloorNode(Guid.Empty, deviceNode.FloorGuid);
                            if (tar != null)
                            {
                                // The canvas item stays on the floor; only its connections are cut
                                // before the tree node moves.
                                VmSelectionCanvas canvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(deviceNode.FloorGuid);
                                if (canvas != null)
                                {
                                    DeviceVm deviceVm = canvas.GetItems(deviceNode.SystemGuid, deviceNode.DeviceGuid);
                                    if (deviceVm != null)
                                    {
                                        Canvas.DisConnectDeviceVm(deviceVm);
                                    }
                                }
                                vm.DragMoveDevice(src, tar,
                                        deviceNode.DeviceGuid);
                            }
                        }
                    }
                    else
                    {
                        DeleteIndoorDevice(deviceNode.DeviceData);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 删除CanvasItem
        /// </summary>
        /// <param name="deviceData"></param>
        private void DeleteCanvasItem(DeviceData deviceData)
        {
            // Removes the device's item by device guid with DeviceAction.Delete from its floor's
            // canvas. The canvas found for the floor is passed on even when null.
            var canvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(deviceData.m_FloorGuid);
            Canvas.DeleteSystemTreeDevice(canvas, deviceData.m_DeviceGuid, DeviceAction.Delete);
        }

        /// <summary>
        /// 删除室内机
        /// </summary>
        /// <param name="deviceData"></param>
        private void DeleteIndoorDevice(DeviceData deviceData)
        {
            // Canvas first, then the tree node. DeleteSystemIndoor follows the same order with
            // DelSystemIndoor.
            DeleteCanvasItem(deviceData);
            vm.DelDeviceNode(deviceData);
        }

        private void DeleteSystemIndoor(DeviceData deviceData)
        {
            DeleteCanvasItem(deviceData);
            vm.DelSystemIndoor(deviceData);
        }

        private void FocusOnDevice_Click(object sender, RoutedEventArgs e)
        {
            // Centres the canvas on the device of the context menu's node. Nothing happens if no
            // building canvas holds it.
            DeviceNode deviceNode = ((MenuItem)e.OriginalSource).DataContext as DeviceNode;
            FocusCanvasCenterToDevice(deviceNode);
        }

        private void AddIndoorDevice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Adds indoor units under the system floor node the menu was opened on. Each unit
                // the dialog leaves in m_WaitingIDUs gets that node's system and floor, plus the
                // working layer of the canvas currently selected in the building tree. It is
                // placed on that selected canvas and registered with the view model.
                var src = ((MenuItem)e.OriginalSource).DataContext as SystemFloorNode;
                if (src != null)
                {
                    vm.m_VmIndoor.CurrentSelectIndoor = new Indoor();
                    vm.InitVmIndoorIduData();
                    vm.m_VmIndoor.CurrentSelectIndoorId = Guid.Empty;
                    WinAddIndoorUnit win = new WinAddIndoorUnit(vm.m_VmIndoor, 0, false, true);
                    Rect rect = SystemParameters.WorkArea;
                    win.Left = rect.Left + rect.Width / 5;
                    win.Top = rect.Top + rect.Height / 6;
                    win.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(win);
                    foreach (SystemIDU unit in vm.m_VmIndoor.m_WaitingIDUs)
                    {
                        unit.m_DeviceData.m_SysGuid = src.SystemGuid;
                        unit.m_DeviceData.m_FloorGuid = src.FloorGuid;
                        unit.m_DeviceData.m_LayerGuid = vm.m_VmSelectionCanvas.m_WorkingLayer.LayerGuid;
                        Canvas.AddDeviceToCanvas(BlockType.Indoor, vm.m_VmSelectionCanvas, src.SystemGuid, unit.m_DeviceData.m_DeviceGuid, default(Point));
                        vm.AddDevice(unit.m_DeviceData);
                    }
                    // Clearing the waiting list keeps these units from being added again by the
                    // next dialog that reads it.
                    vm.m_VmIndoor.m_WaitingIDUs.Clear();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void EditDevice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Indoor nodes open the indoor dialog on the loaded unit. Only the first unit it
                // leaves waiting is pushed to the canvas, and the list is then cleared.
                // System-device nodes open the system editor. Other block types do nothing.
                DeviceNode node = ((MenuItem)e.OriginalSource).DataContext as DeviceNode;
                if (node != null)
                {
                    if (node.DeviceData.m_BlockType == BlockType.Indoor)
                    {
                        vm.LoadVmIndoorIduData(node.DeviceData.m_DeviceGuid);
                        vm.m_VmIndoor.ReLoadBaseIDUSeriesIndoorName();
                        WinAddIndoorUnit win = new WinAddIndoorUnit(vm.m_VmIndoor, 2, true, true);
                        Rect rect = SystemParameters.WorkArea;
                        win.Left = rect.Left + rect.Width / 5;
                        win.Top = rect.Top + rect.Height / 6;
                        win.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(win);
                        if (vm.m_VmIndoor.m_WaitingIDUs.Count != 0)
                        {
                            Canvas.CanvasEditDevice(vm.m_VmIndoor.m_WaitingIDUs[0].m_DeviceData);
                            vm.m_VmIndoor.m_WaitingIDUs.Clear();
                        }
                    }
                    else if (node.DeviceData.m_BlockType == BlockType.Background)
                    {
                        EditSysNode(node.SystemGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 删除机组
        /// </summary>
        /// <param name="systemNode"></param>
        private void DeleteSystem(SystemNode systemNode)
        {
            // Deletes a whole system node. A null node is ignored. Floors after the first are
            // deleted by repeatedly taking index 1, which ends only because each DeleteSystemFloor
            // call leads to that floor being removed from FloorList. The remaining floor is then
            // cleared and the system itself deleted.
            if (systemNode != null)
            {// 删除子设备
                while (systemNode.FloorList.Count > 1)
                {
                    DeleteSystemFloor(systemNode.FloorList[1], DeviceAction.DeleteSystem);
                }
                SystemFloorNode FloorNode = systemNode.FloorList[0];
                int i = 0;
                // This clears the first floor down to one node. The system's own node
                // (BlockType.Background) is stepped over by advancing i, and every other node is
                // deleted in place. That relies on DeleteDevice removing the node from DeviceList.
                while (FloorNode.DeviceList.Count > 1)
                {
                    // Example: [IDU a, system s, IDU b]. i = 0 deletes a, leaving [s, b]. At i =
                    // 0, s is Background, so i becomes 1. b is deleted, leaving [s], and the loop
                    // stops.
                    DeviceNode node = FloorNode.DeviceList[i];
                    if (node.DeviceData.m_BlockType == BlockType.Background)
                    {
                        i++;
                        continue;
                    }
                    vm.DeleteDevice(node.DeviceData, DeviceAction.DeleteSystemDevice);
                }
                vm.DeleteSystem(systemNode.SystemGuid);
            }
        }

        /// <summary>
        /// 删除机组楼层
        /// 已经连接的和未连接楼层，自动从属于系统的子设备
        /// </summary>
        /// <param name="systemFloorNode"></param>
        private void DeleteSystemFloor(SystemFloorNode systemFloorNode, DeviceAction deviceAction)
        {
            // Removes one system floor's items from its floor canvas with the given action.
            // Nothing happens when the floor's system is not in the system list or the floor node
            // is an UndeployedDevices node.
            VmSelectionCanvas vmSelectionCanvas = vm.m_VmRoomDevManagement.GetFloorVmCanvas(systemFloorNode.FloorGuid);
            SystemNode systemNode = vm.m_SystemTree.SystemList.FirstOrDefault(item => item.SystemGuid == systemFloorNode.SystemGuid);

            if (systemNode != null && systemFloorNode.TreeNodeType != TreeNodeType.UndeployedDevices)
            {
                Canvas.DeleteSystemTreeDevice(vmSelectionCanvas, systemNode.SystemGuid, deviceAction, systemFloorNode);
            }
        }

        /// <summary>
        /// 删除机组楼层
        /// 过滤未连接楼层
        /// </summary>
        private void DeleteSystemFloor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Context-menu path: DeleteFromCanvas is used here, while whole-system deletion
                // passes DeleteSystem.
                SystemFloorNode systemFloorNode = ((MenuItem)e.OriginalSource).DataContext as SystemFloorNode;
                DeleteSystemFloor(systemFloorNode, DeviceAction.DeleteFromCanvas);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void DeleteSystem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only an explicit true from the confirmation dialog continues. False and null
                // both cancel.
                bool? res =
                        PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("C20022"));
                if (res != true)
                {
                    return;
                }
                MenuItem menu = e.OriginalSource as MenuItem;
                if (menu != null)
                {
                    SystemNode systemNode = menu.DataContext as SystemNode;
                    if (systemNode != null)
                    {
                        DeleteSystem(systemNode);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void BindedFloor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the floor-binding dialog for the system node under the context menu.
                SystemNode systemNode = ((MenuItem)e.OriginalSource).DataContext as SystemNode;
                WinSystemBindFloor win = new WinSystemBindFloor(vm, systemNode.SystemGuid);
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void AddSystem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateSysNode();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void EditSystem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the node from the menu item that raised the handler (sender), while the
                // other menu handlers read e.OriginalSource.
                var node = (sender as MenuItem).DataContext as SystemNode;
                if (node != null)
                {
                    EditSysNode(node.SystemGuid);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 新建机组
        /// </summary>
        public void CreateSysNode()
        {
            // Builds the same default OutdoorBaseInfo cascade as NewOutdoorWindow, but stops with
            // a message when no outdoor type is offered. After the editor closes, the system is
            // reloaded by CurrentSelectOutdoorId. If the editor was confirmed and the system has
            // basic units, its system device is placed on the working layer's floor and its tree
            // node moved there.
            vm.m_VmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();

            var outdoorBaseInfo = new OutdoorBaseInfo();
            outdoorBaseInfo.RefrigerantTypesCollection =
                vm.m_VmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoorBaseInfo.m_RefrigerantType = vm.m_VmOutdoor.m_RefrigerantTypeLast;
            if (!outdoorBaseInfo.RefrigerantTypesCollection.Contains(outdoorBaseInfo.m_RefrigerantType))
            {
                if (outdoorBaseInfo.RefrigerantTypesCollection.Count() > 0)
                {
                    outdoorBaseInfo.m_RefrigerantType = outdoorBaseInfo.RefrigerantTypesCollection[0];
                }
                else
                {
                    outdoorBaseInfo.m_RefrigerantType = RefrigerantType.R410A;
                }
            }
            outdoorBaseInfo.OutdoorTypeCollection =
                vm.m_VmOutdoor.GetOutdoorType(outdoorBaseInfo.m_RefrigerantType, true);
            if (outdoorBaseInfo.OutdoorTypeCollection.Count() == 0)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20028"));
                return;
            }
            outdoorBaseInfo.OutdoorType = outdoorBaseInfo.OutdoorTypeCollection[0];
            outdoorBaseInfo.PowerCollection =
                vm.m_VmOutdoor.GetElectricSource(outdoorBaseInfo.OutdoorType.Name, SelectorType.VRF, outdoorBaseInfo.m_RefrigerantType);
            if (outdoorBaseInfo.PowerCollection.Count() > 0)
            {
                outdoorBaseInfo.Power = outdoorBaseInfo.PowerCollection[0];
            }
            else
            {
                outdoorBaseInfo.Power = String.Empty;
            }
            outdoorBaseInfo.OutdoorSeriesCollection = vm.m_VmOutdoor.GetOutdoorSeries(outdoorBaseInfo.OutdoorType.Name, outdoorBaseInfo.Power, outdoorBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, outdoorBaseInfo.m_RefrigerantType);

            outdoorBaseInfo.OutdoorSeries = outdoorBaseInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).ToList()[0];
            outdoorBaseInfo.MaxConnectionIndexCollection = vm.m_VmOutdoor.GetMaxConnectionIndex(outdoorBaseInfo.OutdoorSeries);
            outdoorBaseInfo.MaxConnectionIndex =
                outdoorBaseInfo.MaxConnectionIndexCollection[
                    outdoorBaseInfo.MaxConnectionIndexCollection.Count - 1];

            vm.m_VmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorBaseInfo;

            foreach (BaseIndoor indoor in vm.m_VmOutdoor.NotConnectionIndoorCollection)
            {
                vm.m_VmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(indoor);
            }
            vm.m_VmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);

            WinOutdoorEdit win = new WinOutdoorEdit(vm.m_VmOutdoor);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);

            ProjectSystem system = vm.m_VmOutdoor.LoadSystem(vm.m_VmOutdoor.CurrentSelectOutdoorId);

            if (win.IsConfirm)
            {
                if (system.m_ODUInfo.m_obBasicUnits.Count() != 0)
                {
                    var floorCanvas = vm.m_VmRoomDevManagement.
                        GetFloorVmCanvas(vm.m_VmSelectionCanvas.m_WorkingLayer.FloorGuid);
                    // The system guid is used both as system id and device id of the system's
                    // canvas item.
                    Canvas.AddDeviceToCanvas(BlockType.Background, floorCanvas,
                        system.m_GuidSelf, system.m_GuidSelf, default(Point));

                    // src is the tree node currently holding the system's own device. tar is the
                    // system's node for the working floor.
                    var src = vm.m_SystemTree.GetDeviceFloor(system.InitDeviceDate());
                    var tar = vm.m_SystemTree.GetSystemFloorNode(system.m_GuidSelf,
                        floorCanvas.m_WorkingLayer.FloorGuid);

                    // A system that has no node for this floor yet gets one, and it is then looked
                    // up again so the move has a target.
                    if (tar == null)
                    {
                        vm.CreateSystemFloor(system.m_GuidSelf,
                        floorCanvas.m_WorkingLayer.FloorGuid);
                        tar = vm.m_SystemTree.GetSystemFloorNode(system.m_GuidSelf,
                        floorCanvas.m_WorkingLayer.FloorGuid);
                    }

                    vm.DragMoveDevice(src, tar, system.m_GuidSelf);
                }
            }
        }

        /// <summary>
        /// 编辑机组
        /// </summary>
        /// <param name="SystemGuid"></param>
        public void EditSysNode(Guid SystemGuid)
        {
            // Loads the system into the outdoor view model and opens the editor in edit mode. Its
            // refrigerant is stored as the last used one, which NewOutdoorWindow and CreateSysNode
            // start from. After a confirmed edit, a system with basic units has its canvas device
            // refreshed from the system device data.
            vm.LoadCurrentOutdoorShow(SystemGuid);
            vm.m_VmOutdoor.m_RefrigerantTypeLast = vm.m_VmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType;
            WinOutdoorEdit win = new WinOutdoorEdit(vm.m_VmOutdoor, true);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);

            if (win.IsConfirm)
            {
                ProjectSystem system = vm.m_VmOutdoor.GetProjectSystem(SystemGuid);
                if (system.m_ODUInfo.m_obBasicUnits.Count() != 0)
                {
                    Canvas.CanvasEditDevice(system.m_SystemDeviceData);
                }
            }
        }

        #endregion 机组管理操作

        /// <summary>
        /// Maps any selected system-tree node to its SystemNode: directly, or through the
        /// SystemGuid of a floor or device node. A found system becomes vm.SystemTreeSelect and
        /// Canvas shows its message with the system device data. No system, including a null
        /// selection, releases Canvas's data source. Errors are logged.
        /// </summary>
        private void SystemTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                SystemNode systemNode = null;

                SystemNode node = e.NewValue as SystemNode;
                if (node != null)
                {
                    systemNode = node;
                }
                else
                {
                    SystemFloorNode floorNode = e.NewValue as SystemFloorNode;
                    if (floorNode != null)
                    {
                        systemNode = vm.GetSystemNode(floorNode.SystemGuid);
                    }
                    else
                    {
                        DeviceNode deviceNode = e.NewValue as DeviceNode;
                        if (deviceNode != null)
                        {
                            systemNode = vm.GetSystemNode(deviceNode.SystemGuid);
                        }
                    }
                }
                if (systemNode != null)
                {
                    vm.SystemTreeSelect = systemNode;
                    Canvas.ShowMessage(systemNode.m_Mes,
                        vm.m_VmOutdoor.GetProjectSystem(systemNode.SystemGuid).m_SystemDeviceData);
                }
                else
                {
                    Canvas.ReleaseDataSource();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Mirrors the floor unit list's selection onto canvas items through IsSelected. Only the
        /// first removed and first added entries are handled, which matches single selection. Both
        /// must be DesignerItemViewModelBase.
        /// </summary>
        private void floorUnitList_SelectChange(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count != 0)
            {
                var oldSelect = e.RemovedItems[0] as DesignerItemViewModelBase;
                oldSelect.IsSelected = false;
            }
            if (e.AddedItems.Count != 0)
            {
                var oldSelect = e.AddedItems[0] as DesignerItemViewModelBase;
                oldSelect.IsSelected = true;
            }
        }

        #region 室外机可选支数
        /// <summary>
        /// Checking the box enables the count field. Unchecking disables it and resets its text to
        /// "0". IsChecked.Value requires the box never to be in the null state.
        /// </summary>
        private void Is_Access_XRZ_Click(object sender, RoutedEventArgs e)
        {
            if (Is_Access_XRZ.IsChecked.Value == true)
            {
                XRZ_1_Count.IsEnabled = true;
            }
            else
            {
                XRZ_1_Count.IsEnabled = false;
                XRZ_1_Count.Text = "0";
            }
        }
        private void XRZ_Count_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        #endregion


        #region 外部调用
        /// <summary>
        /// Searches every building canvas for the node's device guid. The canvas is centred only
        /// when both the canvas and the item are found.
        /// </summary>
        private void FocusCanvasCenterToDevice(DeviceNode deviceNode)
        {
            DeviceVm device = null;

            VmSelectionCanvas vmSelectionCanvas = vm.m_VmRoomDevManagement.FindDeviceInBuilding(deviceNode.DeviceGuid);
            if (vmSelectionCanvas != null)
            {
                device = vmSelectionCanvas.GetItems(deviceNode.DeviceGuid);
            }

            if (device != null)
            {
                Canvas.FocusCanvasCenterToDevice(device);
            }
        }

        /// <summary>
        /// Double-click and list paths call this with an item they already have. A null item is
        /// ignored.
        /// </summary>
        private void FocusCanvasCenterToDevice(DeviceVm focusDevice)
        {
            if (focusDevice != null)
            {
                Canvas.FocusCanvasCenterToDevice(focusDevice);
            }
        }

        #endregion
    }
}
