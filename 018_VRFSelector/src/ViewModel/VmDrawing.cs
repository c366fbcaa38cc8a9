/*
 * Acts as the view model behind the drawing page. It keeps three views of one refrigerant design
 * in step: the project model, the system tree shown in the sidebar, and the device items on each
 * floor canvas. Most tree operations change the project first and then apply the same change to
 * m_SystemTree. Device moves then update the outdoor view model's indoor-unit pools, refresh the
 * system labels on the affected canvases and recompute capacity ratios. Canvas items are
 * reconciled against each system's outdoor units. Indoor units, branches, pipes, outdoor units and
 * vertical pipes reach system membership through AddDeviceVmToSystem and leave it through
 * DeleteDeviceVmFromSystem. Cross-canvas moves go through the undo/redo command manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;


using VRFProject;
using VRFProject.IndoorUnit;
using VRFSelector.Model;
using VRFSelector.Common;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelector.ViewModel.Logic;
using VRFSelectionCanvas.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFProject.OutdoorUnit;
using VRFDataBase;
using VRFModel.IndoorUnit;
using VRFCommon;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using static VRFSelectionCanvas.Model.DeviceData;
using System.Windows.Threading;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// Holds the current project, the sidebar system tree, the indoor and outdoor selection view
    /// models and the building/floor canvas manager, all built once in Init. Every public operation
    /// works through these shared references, so they must all be set before any tree, canvas or
    /// system call is made.
    /// </summary>
    [Serializable()]
    public class VmDrawing : BaseViewModel
    {
        /// <summary>
        /// Captured in Init from Application.Current, so the view model must be built while an
        /// application object exists. Invoke on it runs a callback synchronously on that
        /// dispatcher's thread, which the collection-change handler and the auto-selection update
        /// depend on.
        /// </summary>
        Dispatcher CurrDispatcher;
        CanvasLogic canvasLogic;

        /// <summary>工程Model</summary>
        VRFProject.Project.Project project;

        /// <summary> 左侧栏1 </summary>
        bool _IsLeftSidebar = true;
        /// <summary> 左侧栏2 </summary>
        bool _IsRightSidebar = true;
        /// <summary> 左侧坐标局部视图切换</summary>
        string _LeftSidebar = "Left";

        string _RightSidebar = "Right";

        /// <summary>
        /// Starts as an empty tree so the property never returns null before Init. Init then
        /// replaces it with the tree that CanvasLogic builds from the project's saved tree and the
        /// building tree.
        /// </summary>
        SystemTree _SystemTree = new SystemTree();

        VmIndoor vmIndoor;
        VmOutdoor vmOutdoor;
        VmRoomDevManagement vmRoomDevManagement;


        /// <summary>
        /// Built over the series dictionary loaded in Init; LoadVmIndoorIduData uses it to turn a
        /// stored indoor unit into a BaseIndoor with its model and ids.
        /// </summary>
        IndoorSelectionLogic indoorLogic;

        /// <summary>
        /// Indoor-unit series keyed by string, read once from the database helper for the current
        /// area and frequency; it is not reloaded if those settings change later.
        /// </summary>
        Dictionary<string, List<IDUSeries>> dicIDUSeries;
        DBIDUSeriesHelper iduSeriesHelper;

        /// <summary>
        /// The canvas currently being edited. AddDeviceVmToSystem copies its working layer's floor
        /// and layer ids onto newly added indoor units and vertical pipes, so it must be set before
        /// those calls.
        /// </summary>
        VmSelectionCanvas vmSelectionCanvas;
        /// <summary>
        /// Backing field for m_IsInit; nothing in this class reads or sets it apart from the
        /// property.
        /// </summary>
        bool IsInit = false;
        public VmDrawing()
            : base()
        {
            Init();
        }

        /// <summary>
        /// The order of steps matters. The project is fetched first, and the room/device manager is
        /// created before the tree, because GetSystemTree takes its m_BuildTree. The series helper
        /// and dictionary must exist before IndoorSelectionLogic is built from them.
        /// </summary>
        private void Init()
        {
            CurrDispatcher = Application.Current.Dispatcher;

            // Takes the project that is current at construction time; later project switches are
            // not seen by this instance.
            project = PageConst.ProjectHelper.GetCurrProject();

            canvasLogic = new CanvasLogic();
            // The three flags are passed straight to the manager's constructor; their meaning is
            // defined there.
            vmRoomDevManagement = new VmRoomDevManagement(false, true, false);
              // Assigning through the property rather than the field lets UpdateProperty report
              // the change under the name "m_SystemTree".
              m_SystemTree = canvasLogic.GetSystemTree(project.m_SystemTree, vmRoomDevManagement.m_BuildTree);

            // The helper is obtained for the current area and frequency, so the series list below
            // is limited to that area.
            iduSeriesHelper = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();

            indoorLogic = new IndoorSelectionLogic(dicIDUSeries);

            vmIndoor = new VmIndoor();
            vmOutdoor = new VmOutdoor();
            // Every cross-canvas move below is routed through this manager; it is created empty
            // for each view model.
            commander = new VRFSelectionCanvas.ReUndoSupport.ReUndoCommandGroupManager();

        }

        /// <summary>
        /// Only this class assigns it (private setter); other code can read it but cannot swap the
        /// undo history.
        /// </summary>
        public VRFSelectionCanvas.ReUndoSupport.ReUndoCommandGroupManager commander { get; private set; }
        #region 选择的系统树
        /// <summary>
        /// Plain auto-property with no change notification, unlike the other bound properties here.
        /// </summary>
        public Model.DrawingModel.MessageNode SystemTreeSelect
        {
            get;
            set;
        }
        #endregion
        #region SystemTree 系统树

        /// <summary>
        /// 系统树
        /// </summary>
        public SystemTree m_SystemTree
        {
            get { return _SystemTree; }
            set
            {
                UpdateProperty(ref _SystemTree, value, "m_SystemTree");
            }
        }
        #endregion
        #region 侧边栏
        /// <summary>
        /// 边栏1
        /// </summary>
        public bool m_IsLeftSidebar
        {
            get
            {
                return _IsLeftSidebar;
            }
            set
            {
                UpdateProperty<bool>(ref _IsLeftSidebar, value,"m_IsLeftSidebar");
            }
        }
        /// <summary>
        /// 边栏2
        /// </summary>
        public bool m_IsRightSidebar
        {
            get
            {
                return _IsRightSidebar;
            }
            set
            {
                UpdateProperty<bool>(ref _IsRightSidebar, value, "m_IsRightSidebar");
            }
        }
        /// <summary>
        /// 左侧边坐标栏显示内容
        /// </summary>
        public string m_LeftSidebar
        {
            get
            {
                return _LeftSidebar;
            }
            set
            {
                UpdateProperty<string>(ref _LeftSidebar, value, "m_LeftSidebar");
            }

        }
        /// <summary>
        /// 右侧边坐标栏显示内容
        /// </summary>
        public string m_RightSidebar
        {
            get
            {
                return _RightSidebar;
            }
            set
            {
                UpdateProperty<string>(ref _RightSidebar, value, "m_RightSidebar");
            }

        }
        #endregion

        /// <summary>
        /// 室内机选型 viewModel
        /// </summary>
        public VmIndoor m_VmIndoor
        {
            get
            {
                return vmIndoor;
            }
            set
            {
                UpdateProperty<VmIndoor>(ref vmIndoor, value, "m_VmIndoor");
            }
        }

        /// <summary>
        /// 室外机选型 viewModel
        /// </summary>
        public VmOutdoor m_VmOutdoor
        {
            get
            {
                return vmOutdoor;
            }
            set
            {
                UpdateProperty<VmOutdoor>(ref vmOutdoor, value, "m_VmOutdoor");
            }
        }
        /// <summary>
        /// 室内机选型 viewModel
        /// </summary>
        public VmRoomDevManagement m_VmRoomDevManagement
        {
            get
            {
                return vmRoomDevManagement;
            }
            set
            {
                UpdateProperty<VmRoomDevManagement>(ref vmRoomDevManagement, value, "m_VmRoomDevManagement");
            }
        }

        /// <summary>
        /// 当前画布
        /// </summary>
        public VmSelectionCanvas m_VmSelectionCanvas
        {
            get
            {
                return vmSelectionCanvas;
            }
            set
            {
                UpdateProperty<VmSelectionCanvas>(ref vmSelectionCanvas, value, "m_VmSelectionCanvas");
            }
        }

        /// <summary>
        /// Public wrapper over IsInit that raises a change notification through UpdateProperty
        /// under the name "m_IsInit".
        /// </summary>
        public bool m_IsInit
        {
            get
            {
                return IsInit;
            }
            set
            {
                UpdateProperty<bool>(ref IsInit, value, "m_IsInit");
            }
        }

        /// <summary>
        /// 释放事件响应
        /// </summary>
        public void ReleaseEventListence()
        {
        }

        void m_ProjectSystem_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CurrDispatcher.Invoke(() =>
            {
                //增加或删除系统后,菜单不做显示
                if (e.Action == NotifyCollectionChangedAction.Add)
                {

                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    return;
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {

                }
            });
        }


        /// <summary>
        /// 查找设备在所有画布中的位置
        /// </summary>
        /// <param name="deivceSelfGuid"></param>
        /// <returns></returns>
        public VmSelectionCanvas FindDeviceInBuilding(Guid deivceSelfGuid)
        {
            // Finds which floor canvas holds a device by scanning every building, then every floor
            // of each building, and returns the first canvas whose GetItems finds the guid. The
            // cost grows with the number of floors. It returns null when no canvas holds the
            // device, and callers treat null as "not drawn".
            foreach (var build in m_VmRoomDevManagement.m_BuildTree.BuildList)
            {
                foreach (var floor in build.FloorList)
                {
                    // GetItems returns null when the guid is not on that canvas; any non-null item
                    // ends the search.
                    DeviceVm item = floor.m_Canvas.GetItems(deivceSelfGuid);
                    if (item != null)
                        return floor.m_Canvas;
                }
            }
            return null;
        }
        #region 系统树操作
        /// <summary>
        /// Registers a building floor as a not-connected floor. A SystemFloor is built with
        /// Guid.Empty as its system id and the FloorUndeployedDevices node type, wrapped in a tree
        /// node, and added to the project and then to the tree.
        /// </summary>
        public void AddFloorToNotConnectedList(BuildFloorNode floorNode)
        {
            VRFModel.Canvas.SystemFloor systemFloor = new VRFModel.Canvas.SystemFloor(Guid.Empty, floorNode.FloorGuid, m_VmRoomDevManagement.GetFloor(floorNode.FloorGuid), VRFModel.Enum.TreeNodeType.FloorUndeployedDevices);

            //如果是NotConnectedFloor，系统ID设为Guid.Empty
            SystemFloorNode systemFloorNode = new SystemFloorNode(systemFloor, m_VmRoomDevManagement.GetFloorNode(floorNode.FloorGuid));

            // The project gets the data record and the tree gets the node wrapper; both must
            // receive it or the two views diverge.
            project.AddFloorToNotConnectedList(systemFloor);
            m_SystemTree.AddFloorToNotConnectedList(systemFloorNode);
        }

        /// <summary>
        /// Removes a floor everywhere. First every system-floor node for that floor is emptied:
        /// each device goes to its system's floorless node, or to the undeployed node when its
        /// system no longer exists. Then canvas items of real systems are removed, and finally the
        /// floor is dropped from project and tree.
        /// </summary>
        public void DeleteFloor(BuildFloorNode floorNode)
        {
            // Fetched once before the loop; it is the destination for devices whose system node
            // cannot be found.
            SystemFloorNode undeploayedFloor = m_SystemTree.GetUndeployedDevices();
            foreach (var sf in m_SystemTree.GetAllFloorNode(floorNode.FloorGuid))
            {
                if (sf != null)
                {
                    // Always takes element 0 and loops until the list is empty. The loop therefore
                    // relies on DragMoveDevice taking the moved device out of sf.DeviceList; a
                    // device that stays in the list would be tried again.
                    while (sf.DeviceList.Count > 0)
                    {
                        DeviceNode device = sf.DeviceList[0];
                        SystemNode systemNode = m_SystemTree.GetSystemNode(sf.SystemGuid);
                        if (systemNode != null)
                        {
                            // Guid.Empty as the floor id selects the system's node that has no
                            // floor, so a deleted floor's devices stay in their system but become
                            // floorless.
                            SystemFloorNode sysFloor = m_SystemTree.GetSystemFloorNode(systemNode.SystemGuid, Guid.Empty);
                            DragMoveDevice(sf, sysFloor, device.DeviceGuid);
                        }
                        else
                        {
                            DragMoveDevice(sf, undeploayedFloor, device.DeviceGuid);
                        }
                    }
                    VmSelectionCanvas vm = m_VmRoomDevManagement.GetFloorVmCanvas(floorNode.FloorGuid);
                    // Only nodes bound to a real system (non-empty SystemGuid) are cleared from
                    // the canvas and removed as system floors; the not-connected floor node is
                    // left to the final DeleteFloor calls.
                    if (vm != null && sf.SystemGuid != Guid.Empty)
                    {
                        DeleteSystemTreeDevice(vm, sf.SystemGuid, DeviceAction.DeleteSelect, sf);
                    }
                }
            }
            // Project and tree deletions come last, after all devices have been moved out of the
            // floor's nodes.
            project.DeleteFloor(floorNode.FloorGuid);
            m_SystemTree.DeleteFloor(floorNode.FloorGuid);
        }
        #endregion

        //系统操作
        #region systemTreeOprationSystem
        /// <summary>
        /// 添加一个系统
        /// </summary>
        /// <param name="sysGuid"></param>
        /// <param name="systemName"></param>
        public void AddSystem(VRFModel.Canvas.System system)
        {
            // Project first, then tree, the same pairing used by the edit, bind and delete helpers
            // below.
            project.AddSystem(system);
            m_SystemTree.AddSystem(system);
        }
        /// <summary>
        /// 编辑系统节点基本信息 添加中调用
        /// </summary>
        /// <param name="projectSystem"></param>
        public void EditSystem(ProjectSystem projectSystem)
        {
            // Converts the project system into its DeviceData through InitDeviceDate, then hands
            // the same object to both project and tree.
            DeviceData systemDevice = projectSystem.InitDeviceDate();
            project.EditSysten(systemDevice);
            m_SystemTree.EditSysDevice(systemDevice);
        }
        /// <summary>
        /// 编辑系统节点基本信息 问提草签中调用
        /// </summary>
        /// <param name="projectSystem"></param>
        public void EditSystem(DeviceData device)
        {
            // Same as the overload above, for callers that already hold the system's DeviceData.
            project.EditSysten(device);
            m_SystemTree.EditSysDevice(device);
        }

        /// <summary>
        /// 删除一个系统 【同时需要移动这个系统的设备到未连接层】
        /// </summary>
        /// <param name="SystemGuid"></param>
        public void DeleteSystem(Guid SystemGuid)
        {
            // Deleting a system empties it in a fixed order. Devices on its floors go to the first
            // undeployed-devices node, its entry in that node is removed, its branches, pipes and
            // vertical pipes are released, and then the outdoor, project and tree records are
            // deleted. The method needs a system node for the guid, since FloorList is read
            // without a null check.
            SystemNode currSystem = m_SystemTree.GetSystemNode(SystemGuid);
            // Uses only the first entry of UndeployedDevices as the destination pool, so the tree
            // needs at least one.
            SystemFloorNode uncoonect = m_SystemTree.UndeployedDevices[0];

            // Floors of type UndeployedDevices are skipped; every other floor is emptied with
            // DragMoveDevice's move-all form (no device guid).
            foreach (var item in currSystem.FloorList)
            {
                if (item.TreeNodeType == VRFModel.Enum.TreeNodeType.UndeployedDevices)
                {
                }
                else
                    DragMoveDevice(item, uncoonect);
            }

            // Removes the entry keyed by the system guid from the not-connected node;
            // MoveDeviceFlood uses the system guid as a device id for the same kind of entry.
            uncoonect.DeleteDevice(SystemGuid);
            // Runs before the outdoor and project deletions because it reads the system's piping
            // through m_VmOutdoor.GetProjectSystem.
            RemoveSystemBranchTom_WaitBranch(SystemGuid);
            m_VmOutdoor.DeleteOutdoor(SystemGuid);
            project.DeleteSystem(SystemGuid);
            // The tree node is deleted last, after all device moves that look it up have finished.
            m_SystemTree.DeleteSystem(SystemGuid);
        }

        /// <summary>
        /// 获取指定系统结点
        /// </summary>
        /// <param name="sysID"></param>
        /// <returns></returns>
        public SystemNode GetSystemNode(Guid sysID)
        {
            return m_SystemTree.GetSystemNode(sysID);
        }
        #endregion
        #region systemTreeOperationFool
        /// <summary>
        /// 绑定系统和楼层
        /// </summary>
        /// <param name="systemFloor"></param>
        /// <param name="systemFloorNode"></param>
        public void BindingSystemFloor(VRFModel.Canvas.SystemFloor systemFloor, SystemFloorNode systemFloorNode)
        {
            // Both halves of a system-floor binding are added, the data record to the project and
            // its node to the tree. CreateSystemFloor is the usual caller.
            project.BindingSystemFloor(systemFloor);
            m_SystemTree.BindingSystemFloor(systemFloorNode);
        }
        /// <summary>
        /// 编辑楼层名称
        /// </summary>
        /// <param name="SystemGuid"></param>
        /// <param name="FloorGuid"></param>
        /// <param name="name"></param>
        public void EditSystemFloorName(Guid floorGuid, string name)
        {
            // Renames by floor guid alone, so every system-floor entry for that floor is renamed
            // together in both models.
            project.EditSystemFloorName(floorGuid, name);
            m_SystemTree.EditSystemFloorName(floorGuid, name);
        }

        /// <summary>
        /// 删除系统中一个楼层
        /// </summary>
        /// <param name="SystemGuid"></param>
        /// <param name="FloorGuid"></param>
        public void DeleteSystemFloor(Guid SystemGuid, Guid FloorGuid)
        {
            // After the project and tree drop the system-floor entry, the project also removes the
            // vertical pipes of that system on that floor.
            project.DeleteSystemFloor(SystemGuid, FloorGuid);
            m_SystemTree.DeleteSystemFloor(SystemGuid, FloorGuid);

            project.DeleteFloorVerticalPipe(SystemGuid, FloorGuid);
        }

        #endregion
        #region systemTreeOperationDevice 
        /// <summary>
        /// 添加一个设备到系统
        /// </summary>
        /// <param name="deviceData"></param>
        public void AddDevice(DeviceData device)
        {
            // Adds to the project first and then to the tree; CreateSystemTree relies on the
            // system node already existing here.
            project.AddDevice(device);
            m_SystemTree.AddDevice(device);
        }
        /// <summary>
        /// 室内机选型窗口中调用，室内机信息中只有室内机编号，不知道室内机的位置和室内机GUID
        /// </summary>
        /// <param name="systemIDU"></param>
        public void EditDevice(SystemIDU systemIDU)
        {
            // A SystemIDU carries only the system id and its own guid. The floor is looked up in
            // the tree (GetDeviceNodeFloor), and SetIduDevice builds a fresh DeviceData from
            // these. Canvas items are not touched here, unlike the DeviceData overload.
            DeviceData device = SetIduDevice(systemIDU, systemIDU.m_Guid_Sys, GetDeviceNodeFloor(systemIDU.m_Guid_Sys, systemIDU.m_GuidSelf));

            project.EditDevice(device);
            m_SystemTree.EditSysDevice(device);
        }

        /// <summary>
        /// 编辑设备信息
        /// </summary>
        /// <param name="device"></param>        
        public void EditDevice(DeviceData device)
        {
            // Refreshes the canvas item first so the drawing matches the data that project and
            // tree then store.
            EditDeviceVm(device);
            project.EditDevice(device);
            m_SystemTree.EditSysDevice(device);
        }

        /// <summary>
        /// 编辑系统中设备基本参数  传入保存前的GUID
        /// </summary>
        /// <param name="device"></param>
        public void EditSystemDevice(DeviceData device)
        {
            // Updates project and tree only; the canvas is left as it is.
            project.EditDevice(device);
            m_SystemTree.EditSysDevice(device);
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="deviceData">设备实体</param>
        /// <param name="deviceAction">删除动作</param>
        public void DeleteDevice(DeviceData deviceData, DeviceAction deviceAction)
        {
            // Chooses how a device leaves its place by the action recorded on it. Move actions
            // relocate through DragMoveDevice, the management action only removes the project's
            // unconnected indoor entry, and the remaining actions delete the device from the
            // outdoor model, the project and the tree.
            switch (deviceAction)
            {
                // Passes Guid.Empty as the device, which makes DragMoveDevice move every device on
                // the source floor node into the system's floorless node, not just this one.
                case DeviceAction.DeleteSelect:
                    DragMoveDevice(m_SystemTree.GetDeviceFloor(deviceData),
                                   m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid, Guid.Empty), Guid.Empty);
                    break;
                // These actions move only this device (by its guid) into its system's floorless
                // node.
                case DeviceAction.MoveSystemIDU:
                case DeviceAction.Link:
                case DeviceAction.None:
                    DragMoveDevice(m_SystemTree.GetDeviceFloor(deviceData),
                                   m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid, Guid.Empty), deviceData.m_DeviceGuid);
                    break;
                // The target is the floor's not-connected node (system Guid.Empty, the device's
                // floor), so the device leaves its system but stays on its floor.
                case DeviceAction.RemoveFromSysIDU:
                    DragMoveDevice(m_SystemTree.GetDeviceFloor(deviceData),
                                   m_SystemTree.GetSystemFloorNode(Guid.Empty, deviceData.m_FloorGuid), deviceData.m_DeviceGuid);
                    break;
                // Only the project's unconnected indoor record is removed; tree and canvas are
                // left alone.
                case DeviceAction.DeleteVmDevMgInSysTree:
                    project.DelProjectIDUUnConnectedIndoor(deviceData.m_DeviceGuid);
                    break;
                // Indoor units that belong to a system are first removed from that system in the
                // outdoor view model. Project and tree then delete the device with the flag false,
                // whereas the default branch passes true.
                case DeviceAction.DeleteFromDevManage:
                    if (deviceData.m_SysGuid != Guid.Empty)
                    {
                        m_VmOutdoor.DeleteSystemIDU(deviceData.m_SysGuid, deviceData.m_DeviceGuid);
                    }
                    project.DeleteDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid, deviceData.m_DeviceGuid, false);
                    m_SystemTree.DeleteSysDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid, deviceData.m_DeviceGuid, false);
                    break;
                // Every action not listed above, for example Delete as set by SetDeviceAction,
                // ends up here.
                default:
                    if (deviceData.m_SysGuid != Guid.Empty)
                    {
                        m_VmOutdoor.DeleteSystemIDU(deviceData.m_SysGuid, deviceData.m_DeviceGuid);
                    }
                    project.DeleteDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid, deviceData.m_DeviceGuid, true);
                    m_SystemTree.DeleteSysDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid, deviceData.m_DeviceGuid, true);
                    break;
            }
        }
        /// <summary>
        /// 删除系统中室内机
        /// </summary>
        /// <param name="deviceData"></param>
        public void DelSystemIndoor(DeviceData deviceData)
        {
            // Null input is ignored; otherwise the project and then the tree remove the indoor
            // unit.
            if (deviceData != null)
            {
                project.DelSystemIndoor(deviceData);
                m_SystemTree.DelSystemIndoor(deviceData);
            }
        }
        /// <summary>
        /// 删除设备(20-12-05)
        /// </summary>
        /// <param name="deviceData"></param>
        public void DelDeviceNode(DeviceData deviceData)
        {
            if (deviceData != null)
            {
                // Removes the node with the flag false from both models. Then, if the project's
                // total indoor list still has a unit with this device guid, that unit is also
                // removed from the project.
                project.DeleteDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid,
                                        deviceData.m_DeviceGuid, false);
                m_SystemTree.DeleteSysDevice(deviceData.m_SysGuid, deviceData.m_FloorGuid,
                   deviceData.m_DeviceGuid, false);
                // Matches on the unit's DeviceData guid rather than its own guid; when no unit
                // matches, only the tree and node removal above take effect.
                SystemIDU m_SystemIDUData = project.GetTotalProjectIDU().FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == deviceData.m_DeviceGuid);
                if (m_SystemIDUData != null)
                {
                    VRFProject.IndoorUnit.SystemIDU temp = m_SystemIDUData;
                    project.DelIDU_FromProject(temp);
                }
            }
        }
        /// <summary>
        /// 将设备从画布移动到指定楼层
        /// </summary>
        /// <param name="deviceData"></param>
        public void MoveDeviceFlood(DeviceData deviceData)
        {
            // Moves a device's tree node to the system-floor node named by its own m_SysGuid and
            // m_FloorGuid. The target node is created when it is missing or belongs to another
            // floor. If none can be made, the system's first floor entry is used.
            SystemFloorNode source = m_SystemTree.GetDeviceFloor(deviceData);
            SystemFloorNode tager = m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid, deviceData.m_FloorGuid);
            // When the lookup returns a node but the building floor node carries a different
            // FloorGuid, the existing node does not match and a new system floor is created for
            // this floor.
            if (tager != null)
            {
                var floor = m_VmRoomDevManagement.GetFloorNode(deviceData.m_FloorGuid);
                //与systemID 不对应，需要重新建立floor
                if (floor != null)
                {
                    if (tager.FloorGuid != floor.FloorGuid)
                    {
                        CreateSystemFloor(deviceData.m_SysGuid, deviceData.m_FloorGuid);
                        tager = m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid, deviceData.m_FloorGuid);
                    }
                }
            }
            else
            {
                // No node yet for this system/floor pair, so one is bound; CreateSystemFloor does
                // nothing when the building floor cannot be found.
                CreateSystemFloor(deviceData.m_SysGuid, deviceData.m_FloorGuid);
                tager = m_SystemTree.GetSystemFloorNode(deviceData.m_SysGuid, deviceData.m_FloorGuid);
            }
            // Last fallback is FloorList[0] of the system. When neither the system nor the floor
            // resolves, tager stays null and is passed on as is.
            if (tager == null)
            {
                SystemNode system = m_SystemTree.GetSystemNode(deviceData.m_SysGuid);
                if (system != null)
                {
                    tager = system.FloorList[0];
                }
            }

            // Background blocks stand for a whole system, and in the tree they are keyed by the
            // system guid rather than the device guid.
            if (deviceData.m_BlockType == BlockType.Background)
            {
                DragMoveDevice(source, tager, deviceData.m_SysGuid);
            }
            else
            {
                DragMoveDevice(source, tager, deviceData.m_DeviceGuid);
            }
        }
        /// <summary>
        /// 创建并建立系统树和单设备的关系
        /// </summary>
        /// <param name="deviceData"></param>
        public void CreateSystemTree(DeviceData deviceData)
        {
            //新建系统
            VRFModel.Canvas.System system = new VRFModel.Canvas.System(deviceData.m_SysGuid,
                                                                       deviceData.m_Name,
                                                                       LanguageHelper.GetControlLanguage("NotConnectDevcie"));
            // Creates a new system named after the device, whose second text comes from the
            // "NotConnectDevcie" language entry, and adds it to project and tree before anything
            // else refers to it.
            AddSystem(system);//VRF代替系统名称
            // A device with no floor (Guid.Empty) gets no system-floor node; it will live in the
            // system's own nodes.
            if (deviceData.m_FloorGuid != Guid.Empty)
            {
                //将设备所在的楼层加进去
                CreateSystemFloor(deviceData.m_SysGuid, deviceData.m_FloorGuid);
            }

            // Added after the system and floor exist so the project and the tree can place it
            // under them.
            AddDevice(deviceData);
            SystemDeviceData systemDeviceData = deviceData as SystemDeviceData;
            if (systemDeviceData != null)
            {
                // Only SystemDeviceData instances record the not-connected floor, taken as the
                // first entry of the freshly created system's FloorList.
                systemDeviceData.m_NotConnectedFloorGuid = system.FloorList[0].FloorGuid;
            }

            //更新系统绑定的IndoorUnit

            ProjectSystem pSys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == deviceData.m_SysGuid);
            ObservableCollection<Guid> listIndoorUnitInFloor;
            // When the project has no ProjectSystem with this guid, the label step below is
            // skipped.
            if (pSys != null)
            {
                listIndoorUnitInFloor = pSys.GetAllIndoorFloorGuid(); //获取系统绑定的室内机guid

            }
            else
            {
                listIndoorUnitInFloor = null;
            }
            if (listIndoorUnitInFloor != null)
            {
                // For each floor holding one of the system's indoor units, that floor's canvas
                // gets the system's guid and outdoor name in its system selector; floors without a
                // canvas are skipped.
                foreach (Guid item in listIndoorUnitInFloor)
                {
                    VmSelectionCanvas vmSelectionCanvas = m_VmRoomDevManagement.GetFloorVmCanvas(item);
                    if (vmSelectionCanvas != null)
                    {
                        vmSelectionCanvas.m_VmSelectSystem.AddSystemInfo(pSys.m_GuidSelf, pSys.m_ODUName);
                    }
                }
            }

        }

        /// <summary>
        /// 创建并建立系统树和楼层的关系
        /// </summary>
        /// <param name="deviceData"></param>
        public void CreateSystemFloor(Guid sysGuid, Guid floorGuid)
        {
            // Binds a system to a building floor. An empty system guid gives a
            // FloorUndeployedDevices node, any other guid a SystemFloor node. Nothing happens if
            // the building floor is unknown.
            VRFModel.Canvas.BuildFloor floor = m_VmRoomDevManagement.GetFloor(floorGuid);
            if (floor != null)
            {
                VRFModel.Enum.TreeNodeType treeNodeType;
                if (sysGuid == Guid.Empty)
                {
                    treeNodeType = VRFModel.Enum.TreeNodeType.FloorUndeployedDevices;
                }
                else
                {
                    treeNodeType = VRFModel.Enum.TreeNodeType.SystemFloor;
                }

                // The data record and the tree node are built from the same floor objects so both
                // models point at the same building floor.
                VRFModel.Canvas.SystemFloor systemFloor = new VRFModel.Canvas.SystemFloor(sysGuid, floorGuid, floor, treeNodeType);
                SystemFloorNode systemFloorNode = new SystemFloorNode(systemFloor, m_VmRoomDevManagement.GetFloorNode(floorGuid));

                //绑定之前树中没有的
                BindingSystemFloor(systemFloor, systemFloorNode);

            }
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="deviceData"></param>
        public void DeleteSystemTree(DeviceData deviceData)
        {
            // Removes the whole system the device belongs to, with all steps of DeleteSystem, not
            // only the device.
            DeleteSystem(deviceData.m_SysGuid);
        }



        #endregion
        #region SelectionViewModel操作

        /// <summary>
        /// 自动选型 side bar 更新子系统  同时更新canvas中的属性
        /// </summary>
        /// <param name="deviceData"></param>
        public void SystemAutoSelectedUpdate(DeviceData deviceData)
        {
            // Runs synchronously on the captured UI dispatcher because it changes canvas items and
            // bound collections.
            CurrDispatcher.Invoke(() =>
            {
                // The system is loaded only when the device is drawn on some canvas; without a
                // canvas nothing below runs, not even the tree update.
                VmSelectionCanvas canvas = FindDeviceInBuilding(deviceData.m_DeviceGuid);
                ProjectSystem system=null; 
                if (canvas != null)
                {
                      system = m_VmOutdoor.LoadSystem(deviceData.m_SysGuid);
                }
                if (system != null)
                {
                    if (canvas != null)//将室外机信息到到画布中
                    {
                        Point point = new Point();
                        ObservableCollection<SelectableDesignerItemViewModelBase> listTemp = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                        // Reconciles existing outdoor items with the system's outdoor units in
                        // order. The first N existing items are reused for the first N units,
                        // extra units get new items, and leftover items are removed.
                        var oduItems = canvas.GetAllOutdoorUnits(deviceData.m_SysGuid);
                        foreach (P_ODU podu in system.m_PipingSys.GetListOfPODU())
                        {
                            // Reusing an item: its data is replaced, its size is taken from the
                            // data (height from m_Length, width from m_Width), and its position
                            // becomes the anchor for any new items placed after it.
                            if (oduItems.Count != 0)
                            {
                                //画布上存在
                                DeviceVmOutdoor item = oduItems[0] as DeviceVmOutdoor;
                                canvasLogic.UpdateDeviceOduBuildingInfo(podu, canvas);
                                item.m_DeviceData = podu.m_DeviceData;
                                item.ItemHeight = item.m_DeviceData.m_Length;
                                item.ItemWidth = item.m_DeviceData.m_Width;
                                // Removing the consumed item means oduItems ends up holding only
                                // the surplus items to delete.
                                oduItems.RemoveAt(0);
                                point.X = item.Left;
                                point.Y = item.Top;
                            }
                            else
                            {
                                //画布上不存在
                                if (podu.m_DeviceData == null)
                                {
                                    podu.InitDeviceDate(system);
                                }
                                // Units without an item get device data (created here if missing),
                                // building info updated, and a new item.
                                canvasLogic.UpdateDeviceOduBuildingInfo(podu, canvas);
                                //防止X是0以后一直加减加不上
                                point.X = point.X + podu.m_DeviceData.m_Width + 75;
                                // Each new item is placed to the right of the previous anchor by
                                // its own width plus 75. Example: anchor X = 0, width 100 gives X
                                // = 175; a second unit of width 100 gives 350. Y stays at the last
                                // reused item's Top, or 0 if none.
                                DeviceVmOutdoor item = new DeviceVmOutdoor(point, podu.m_DeviceData, system.m_GuidSelf);
                                listTemp.Add(item);
                            }
                        }

                        // New items are added in one batch, after the current selection is
                        // cleared.
                        if (listTemp.Count != 0)
                        {
                            AddDeviceToCanvas(listTemp, canvas);
                        }
                        // Surplus items are first disconnected from the piping, then marked Delete
                        // so that handlers reading m_DeviceAction see a deletion, then removed
                        // through the canvas command.
                        if (oduItems.Count != 0)
                        {
                            foreach (var item in oduItems)
                            {
                                DeviceVmOutdoor vmOdubod = item as DeviceVmOutdoor;
                                if (vmOdubod != null)
                                {
                                    DisConnectDeviceVm(vmOdubod);
                                }
                            }
                            SetDeviceAction(oduItems, DeviceAction.Delete);

                            canvas.RemoveItemsCommand.Execute(oduItems);
                        }
                    }
                    #region 20180918 修改自动选型之后的树展开完全展开的问题
                    // The project's copy of the tree and this view model's tree both get the
                    // system's updated data.
                    project.m_SystemTree.EditSystem(system.m_SystemDeviceData);
                    #endregion

                    m_SystemTree.EditSysDevice(system.m_SystemDeviceData);
                    // Reloads the outdoor editing panel for the system so it shows the new
                    // selection.
                    LoadCurrentOutdoorShow(deviceData.m_SysGuid);
                }
            });
        }
        /// <summary>
        /// 编辑系统节点
        /// </summary>
        /// <param name="deviceData"></param>
        public void EditSystemNode(DeviceData deviceData)
        {
            // The canvas item is refreshed only when the device is drawn somewhere.
            VmSelectionCanvas canvas = FindDeviceInBuilding(deviceData.m_DeviceGuid);
            if (canvas != null)
            {
                EditDeviceVm(deviceData);
            }
            // Renames the system's label in the selector of every floor canvas holding one of its
            // indoor units; if no ProjectSystem matches, nothing is renamed.
            ProjectSystem pSys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == deviceData.m_SysGuid);
            ObservableCollection<Guid> listIndoorUnitInFloor;
            if (pSys != null)
            {
                listIndoorUnitInFloor = pSys.GetAllIndoorFloorGuid(); //获取系统绑定的室内机guid

            }
            else
            {
                listIndoorUnitInFloor = null;
            }
            if (listIndoorUnitInFloor != null)
            {
                foreach (Guid item in listIndoorUnitInFloor)
                {
                    VmSelectionCanvas vmSelectionCanvas = m_VmRoomDevManagement.GetFloorVmCanvas(item);
                    if (vmSelectionCanvas != null)
                    {
                        vmSelectionCanvas.m_VmSelectSystem.EditSystemInfoName(pSys.m_GuidSelf, pSys.m_ODUName);
                    }
                }
            }

        }
        #endregion

        #region 工程方面操作----系统树操作
        /// <summary>
        /// 拖拽系统树子设备从一个楼层到另外一个楼层
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public void DragMoveDevice(SystemFloorNode source, SystemFloorNode target, Guid device = default(Guid))
        {
            // A default guid means "move every device on the source node", with filters. A
            // specific guid moves just that device with no filtering. Either way the floor
            // canvases' system labels are then refreshed, and capacity ratios are recomputed for
            // the systems that lost or gained devices.
            if (device == default(Guid))
            {
                // Iterates a snapshot (ToList) because each move takes the device out of
                // source.DeviceList.
                foreach (var item in source.DeviceList.ToList())
                {
                    #region 订正 20171008 指定IDU不能拖动到其他系统的ODU
                    //如果不是移动到未连接列表
                    if (item.DeviceData.m_BlockType == BlockType.Background)
                    {
                        // Background (whole-system) entries are never moved into the undeployed
                        // pool, and never into another system.
                        if (target.TreeNodeType == VRFModel.Enum.TreeNodeType.UndeployedDevices)
                        {
                            continue;
                        }
                        if (target.SystemGuid != source.SystemGuid)
                        {
                            continue;
                        }
                    }
                    #endregion
                    // Compares the source node type to the enum's zero value; such sources get a
                    // refrigerant check against the target system even when the target is the
                    // undeployed pool.
                    if (source.TreeNodeType == 0)
                    {
                        if (!CheckRefrigerant(target.SystemGuid, item.DeviceData))
                        {
                            continue;
                        }
                    }
                    // Moves into anything but the undeployed pool must pass the refrigerant check;
                    // failing devices stay where they are.
                    if (target.TreeNodeType != VRFModel.Enum.TreeNodeType.UndeployedDevices)
                    {
                        if (!CheckRefrigerant(target.SystemGuid, item.DeviceData))
                        {
                            continue;
                        }
                    }
                    // Each move is applied three times in the same order: project data, tree node,
                    // then the outdoor view model's indoor-unit pools.
                    project.DragMoveDevice(source.m_SystemFloor, target.m_SystemFloor, item.DeviceGuid);
                    m_SystemTree.DragMoveDevice(source, target, item.DeviceGuid);
                    MoveDevice(source, target, item.DeviceGuid);
                }
            }
            else
            {
                // The single-device form returns early on a null source. The move-all form reads
                // source.DeviceList without that check.
                if (source == null)
                {
                    return;
                }
                project.DragMoveDevice(source.m_SystemFloor, target.m_SystemFloor, device);
                m_SystemTree.DragMoveDevice(source, target, device);
                MoveDevice(source, target, device);
            }
            //更新所有的
            VmSelectionCanvas s = m_VmRoomDevManagement.GetFloorVmCanvas(source.FloorGuid);
            // Both source and target floor canvases rebuild their system selector entries from the
            // items they now hold; floors with no canvas are skipped.
            if (s != null)
            {
                UpdataSysComboxSource(s);
            }
            VmSelectionCanvas t = m_VmRoomDevManagement.GetFloorVmCanvas(target.FloorGuid);
            if (t != null)
            {
                UpdataSysComboxSource(t);
            }


            //重新计算系统中总制冷量和制热量
            if (source.SystemGuid != Guid.Empty && source.SystemGuid != target.SystemGuid)
            {
                // The source system's capacity ratio is recomputed only when the device really
                // left a system, that is when the source is a real system and differs from the
                // target.
                ProjectSystem sourceSystem = m_VmOutdoor.GetProjectSystem(source.SystemGuid);
                if (sourceSystem != null)
                {

                    sourceSystem.RefreshCapaRatio();
                    vmOutdoor.UpdateSystemOutdoorDesign(sourceSystem);

                }

            }
            // The target system is recomputed whenever it is a real system, even when it is the
            // same as the source.
            if (target.SystemGuid != Guid.Empty)
            {
                ProjectSystem targetSystem = m_VmOutdoor.GetProjectSystem(target.SystemGuid);
                if (targetSystem != null)
                {
                    targetSystem.RefreshCapaRatio();
                    vmOutdoor.UpdateSystemOutdoorDesign(targetSystem);
                }
            }
        }

        /// <summary>
        /// 拖拽系统树设备 为履历管理画布中删除的做准备
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="device"></param>
        public void DragMoveDevice(SystemFloorNode source, SystemFloorNode target, ObservableCollection<Guid> device)
        {
            // Moves only the devices whose DeviceData guid appears in the given list, with no type
            // or refrigerant filtering. It does not refresh canvas labels or capacities, unlike
            // the Guid overload.
            foreach (var item in source.DeviceList.ToList())
            {
                if (device.Contains(item.DeviceData.m_DeviceGuid))
                {
                    project.DragMoveDevice(source.m_SystemFloor, target.m_SystemFloor, item.DeviceGuid);
                    m_SystemTree.DragMoveDevice(source, target, item.DeviceGuid);
                    MoveDevice(source, target, item.DeviceGuid);
                }
            }
        }
        #region 系统树节点查询
        /// <summary>
        /// 获取系统树指定楼层的LayerFloorLinKID
        /// <param name="systemGuid"></param>
        /// <param name="deviceGuid"></param>
        /// <returns></returns>
        public Guid GetDeviceNodeFloor(Guid systemGuid, Guid deviceGuid)
        {
            return m_SystemTree.GetDeviceNodeFloor(systemGuid, deviceGuid);
        }

        /// <summary>
        /// 获取系统树指定指定节点
        /// </summary>
        /// <param name="m_SysGuid"></param>
        /// <param name="floorGuid"></param>
        /// <returns></returns>
        public SystemFloorNode GetSystemFloorNode(Guid m_SysGuid, Guid floorGuid)
        {
            return m_SystemTree.GetSystemFloorNode(m_SysGuid, floorGuid);
        }
        #endregion

        /// <summary>
        /// 获取未规划子系统
        /// </summary>
        /// <returns></returns>
        public SystemFloorNode GetNotConnectFloor()
        {
            return m_SystemTree.GetUndeployedDevices();
        }

        /// <summary>
        /// 检查集合数据制冷剂类型 将集合传递进来进行判定
        /// </summary>
        /// <param name="device"></param>
        /// <param name="sysGuid"></param>
        public void CheckRefrigerant(ObservableCollection<SelectableDesignerItemViewModelBase> device, Guid sysGuid)
        {
            // Filters the collection in place, removing each indoor item whose refrigerant does
            // not suit the system. The index is advanced only when an item is kept. Example: [A
            // fails, B passes] removes A at index 0, B moves to index 0 and is checked, then i
            // becomes 1 and the loop ends.
            int i = 0;
            while (i < device.Count)
            {
                // Items that are not DeviceVm, or not indoor blocks, are always kept.
                DeviceVm vmDevice = device[i] as DeviceVm;
                if (vmDevice != null && vmDevice.m_BlockType == BlockType.Indoor)
                {
                    if (!CheckRefrigerant(sysGuid, vmDevice.m_DeviceData))
                    {
                        device.RemoveAt(i);
                        continue;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// 检查制冷剂类型 
        /// </summary>
        /// <param name="moveTo"></param>
        /// <param name="compared"></param>
        /// <returns></returns>
        public bool CheckRefrigerant(Guid sysGuid, DeviceData deviceData)
        {
            // Returns true unless it can show a mismatch. The indoor unit is looked up only when
            // the target system exists, and an unknown system or unit gives true.
            SystemIDU comparedData = null;
            ProjectSystem systemData = m_VmOutdoor.GetProjectSystem(sysGuid);
            if (systemData != null)
            {
                // Looks in the project's total indoor list by the unit's own guid against the
                // device guid.
                comparedData = project.GetTotalProjectIDU().FirstOrDefault(item => item.m_GuidSelf == deviceData.m_DeviceGuid);
            }
            if (comparedData != null)
            {
                //目标是新系统 判断是否有源系统 若有源系统则判断两个系统的制冷剂是否是一种类型
                //目标是已经有的系统 则判断已经有的系统是否兼容源系统制冷剂类型
                var compare = comparedData.m_IDUInfo;//判断制冷剂类型的室内机型
                // The unit's chosen refrigerant decides the rule. R410A and R32 must equal the
                // outdoor type's refrigerant exactly. R401AorR32 accepts an outdoor refrigerant of
                // either R32 or R410A. Any other value falls through to true.
                switch (compare.m_RefrigerantSelected)
                {
                    case VRFModel.Enum.RefrigerantType.R410A:
                    case VRFModel.Enum.RefrigerantType.R32:
                        return systemData.m_ODUInfo.m_ODUType.m_RefrigerantType == compare.m_RefrigerantSelected;
                    case VRFModel.Enum.RefrigerantType.R401AorR32:
                        switch (systemData.m_ODUInfo.m_ODUType.m_RefrigerantType)
                        {
                            case VRFModel.Enum.RefrigerantType.R32:
                            case VRFModel.Enum.RefrigerantType.R410A:
                                return true;
                            default:
                                return false;
                        }

                    default:
                        break;
                }
            }
            // Reached for unknown systems, unknown units and refrigerant values not listed in the
            // switch.
            return true;
        }
        /// <summary>
        /// 更新系统树上在平面图上显示系统名称
        /// </summary>
        /// <param name="vmCanvas"></param>
        public void UpdataSysComboxSource(VmSelectionCanvas vmCanvas)
        {
            ObservableCollection<Guid> itemsSys;
            // Makes the canvas's system selector match the systems of the items drawn on it. Stale
            // entries are removed first, then every present system that m_VmOutdoor knows is added
            // with its outdoor name.
            if (vmCanvas != null)
            {
                itemsSys = vmCanvas.GetAllItemsSysGuid();//列出画布中设备所有系统Guid
            }
            else
            {
                itemsSys = null;
            }
            if (itemsSys != null)
            {
                // The loop has no increment clause. The index moves on only when an entry is kept,
                // so after a removal the entry now at the same index is checked next.
                for (int i = 0; i < vmCanvas.m_VmSelectSystem.m_SystemInfos.Count;)
                {
                    SystemInfo item = vmCanvas.m_VmSelectSystem.m_SystemInfos[i];
                    if (!itemsSys.Contains(item.m_sysGuid))
                    {
                        vmCanvas.m_VmSelectSystem.RemoveSystemInfo(item.m_sysGuid);//删除平面图中 用虚线画出的 室外机和室内机对应关系
                    }
                    else
                    {
                        i++;
                    }
                }
                // AddSystemInfo is called for every present system, including ones already listed;
                // guids without a ProjectSystem are skipped.
                foreach (Guid item in itemsSys)
                {
                    ProjectSystem system = m_VmOutdoor.GetProjectSystem(item);
                    if (system != null)
                    {
                        vmCanvas.m_VmSelectSystem.AddSystemInfo(system.m_GuidSelf, system.m_ODUName);//添加系统guid、系统名称到平面图中
                    }
                }
            }
        }

        #endregion
        #region 工程方面操作----画布操作

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="device"></param>
        /// <param name="vm"></param>
        public void AddDeviceToCanvas(SelectableDesignerItemViewModelBase device, VmSelectionCanvas vm)
        {
            // Clearing the selection first means the new item is not added alongside a stale
            // selection; a null canvas is ignored.
            if (vm != null)
            {
                vm.ClearSelectedItemsCommand.Execute(null);
                vm.AddItemCommand.Execute(device);
            }
        }

        /// <summary>
        /// 添加 20-04-03 脱离设备管理进行编辑 若画布中不有  改变一个图层中的属性 若画布中有则替换掉  
        /// </summary>
        public void AddDeviceToCanvas(ObservableCollection<SelectableDesignerItemViewModelBase> device, VmSelectionCanvas vm)
        {
            // Batch form: nothing happens for a null canvas or an empty collection.
            if (vm != null && device.Count != 0)
            {
                vm.ClearSelectedItemsCommand.Execute(null);
                vm.AddItemsCommand.Execute(device);
            }
        }
        /// <summary>
        /// 删除设备---从画布中删除
        /// </summary>
        /// <param name="device"></param>
        /// <param name="vm"></param>
        public void DeleteDevice(ObservableCollection<SelectableDesignerItemViewModelBase> device, VmSelectionCanvas vm)
        {
            // Removes through the canvas's own command after clearing the selection; a null canvas
            // or empty collection is ignored.
            if (vm != null && device.Count != 0)
            {
                vm.ClearSelectedItemsCommand.Execute(null);
                vm.RemoveItemsCommand.Execute(device);
            }
        }
        public void DeleteSystemTreeDevice(VmSelectionCanvas vmCanvas, Guid itemGuid, DeviceAction deviceAction, SystemFloorNode systemFloorNode = null)
        {
            // GetItem receives the action, so the items it returns for removal can depend on the
            // action as well as the guid.
            if (vmCanvas != null)
            {
                DeleteDevice(vmCanvas.GetItem(itemGuid, deviceAction), vmCanvas);
            }
            // With a node given, the matching system-floor entry is also deleted from project and
            // tree, along with its vertical pipes.
            if (systemFloorNode != null)
            {
                DeleteSystemFloor(systemFloorNode.SystemGuid, systemFloorNode.FloorGuid);
            }
        }
        #endregion
        #region 工程方面操作----vm操作
        #region 设备数据 设备vm作为媒介沟通系统树与整个ViewModel
        /// <summary>
        /// 编辑一个设备的信息
        /// </summary>
        /// <param name="deviceData">系统设备</param>
        /// <param name="sysFloorGuid">系统Guid</param>
        /// <param name="floorGuid">楼层Guid</param>
        /// <returns></returns>
        public void EditDeviceVm(DeviceData deviceData)
        {
            // Updates the drawn item for a device on its floor's canvas. Indoor items are
            // disconnected, given the new data and resized. Background (system) entries rebuild
            // the outdoor items from the system's outdoor units. Both paths finish by reloading
            // the outdoor panel.
            var canvas = m_VmRoomDevManagement.GetFloorVmCanvas(deviceData.m_FloorGuid);
            if (canvas != null)
            {
                switch (deviceData.m_BlockType)
                {
                    case BlockType.Indoor:
                        DeviceVmIndoor EditDevice = (DeviceVmIndoor)canvas.GetItems(deviceData.m_SysGuid, deviceData.m_DeviceGuid);
                        if (EditDevice != null)
                        {
                            // Disconnects the piping before the data is replaced so the connection
                            // state is based on the old data.
                            DisConnectDeviceVm(EditDevice);
                            EditDevice.m_DeviceData = deviceData;
                            // Height comes from m_Length and width from m_Width of the new data.
                            EditDevice.ItemHeight = EditDevice.m_DeviceData.m_Length;
                            EditDevice.ItemWidth = EditDevice.m_DeviceData.m_Width;
                        }
                        LoadCurrentOutdoorShow(deviceData.m_SysGuid);
                        break;
                    // Unlike SystemAutoSelectedUpdate, every existing outdoor item is disconnected
                    // before the reconciliation, and units without data are not initialised here.
                    case BlockType.Background:
                        ProjectSystem system = m_VmOutdoor.LoadSystem(deviceData.m_SysGuid);
                        if (system != null)
                        {
                            if (canvas != null)//20180921 画布存在将室外机信息到到画布中
                            {
                                Point point = new Point();
                                ObservableCollection<SelectableDesignerItemViewModelBase> listTemp = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                                var oduItems = canvas.GetAllOutdoorUnits(deviceData.m_SysGuid);
                                // Disconnecting all items first means reused items are also
                                // detached from their old pipes.
                                foreach (var item in oduItems)
                                {
                                    DeviceVmOutdoor vmOdubod = item as DeviceVmOutdoor;
                                    if (vmOdubod != null)
                                    {
                                        DisConnectDeviceVm(vmOdubod);
                                    }
                                }
                                // Same in-order reconciliation as in SystemAutoSelectedUpdate:
                                // reuse items from the front, place extra units 75 plus their
                                // width to the right of the last anchor, and delete the rest.
                                foreach (P_ODU podu in system.m_PipingSys.GetListOfPODU())
                                {
                                    if (oduItems.Count != 0)
                                    {
                                        //画布上存在
                                        DeviceVmOutdoor item = oduItems[0] as DeviceVmOutdoor;
                                        canvasLogic.UpdateDeviceOduBuildingInfo(podu, canvas);
                                        item.m_DeviceData = podu.m_DeviceData;
                                        item.ItemHeight = item.m_DeviceData.m_Length;
                                        item.ItemWidth = item.m_DeviceData.m_Width;
                                        oduItems.RemoveAt(0);
                                        point.X = item.Left;
                                        point.Y = item.Top;
                                    }
                                    else
                                    {
                                        //画布上不存在
                                        canvasLogic.UpdateDeviceOduBuildingInfo(podu, canvas);
                                        //防止X是0以后一直加减加不上
                                        point.X = point.X + podu.m_DeviceData.m_Width + 75;
                                        // New items carry the system's own guid rather than the
                                        // guid in the incoming device data.
                                        DeviceVmOutdoor item = new DeviceVmOutdoor(point, podu.m_DeviceData, system.m_GuidSelf);
                                        listTemp.Add(item);
                                    }
                                }

                                if (listTemp.Count != 0)
                                {
                                    AddDeviceToCanvas(listTemp, canvas);
                                }
                                // Leftover items are marked Delete before removal so deletion
                                // handlers see that action.
                                if (oduItems.Count != 0)
                                {
                                    SetDeviceAction(oduItems, DeviceAction.Delete);
                                    canvas.RemoveItemsCommand.Execute(oduItems);
                                }
                            }
                            // Both the project's tree and the view model tree get the system's
                            // updated device data.
                            project.m_SystemTree.EditSystem(system.m_SystemDeviceData);
                            m_SystemTree.EditSysDevice(system.m_SystemDeviceData);

                        }
                        LoadCurrentOutdoorShow(deviceData.m_SysGuid);
                        break;
                    default:
                        break;
                }


            }
        }

        /*
         * 冷媒管钩选断开连接
         */
        public void DisConnectDeviceVm(DeviceVm EditDevice)
        {
            // Detaches a device at its start point in two places: in the owning system's piping
            // (when the system can be loaded) and on the canvas item itself.
            ProjectSystem ProjectSystemData = m_VmOutdoor.LoadSystem(EditDevice.m_DeviceData.m_SysGuid);
            if (ProjectSystemData != null)
            {
                ProjectSystemData.m_PipingSys.CanvasDisConnect(EditDevice, null, PointPosition.StartPoint, false);
            }
            // The item-level disconnect runs even when no system was found.
            EditDevice.DisConnect(PointPosition.StartPoint);

        }
        /// <summary>
        /// 设置指定DeviceVm类型的操作成
        /// </summary>
        /// <param name="items"></param>
        /// <param name="deviceAction"></param>
        public void SetDeviceAction(ObservableCollection<SelectableDesignerItemViewModelBase> items, DeviceAction deviceAction)
        {
            // Stamps the action onto each item's data; non-DeviceVm items are ignored. Deletion
            // paths read this action later.
            foreach (var item in items)
            {
                DeviceVm device = item as DeviceVm;
                if (device != null)
                {
                    device.m_DeviceData.m_DeviceAction = deviceAction;
                }
            }
        }
        #endregion

        #region 操作器具
        /// <summary>
        /// 添加设备
        /// </summary>
        /// <param name="item"></param>
        public void AddDeviceVmToSystem(DesignerItemViewModelBase item, bool IsRecursion = false, Guid systemGuid = default(Guid))
        {
            // Puts a canvas item into system membership by type: indoor unit, branch, pipe,
            // outdoor unit or vertical pipe. Branches and pipes recurse into connected parts that
            // have no system yet (default guid) and give them systemGuid. Since each part gets its
            // guid before recursing, no part is visited twice. Example: a Y branch whose total
            // pipe and two branch pipes are unassigned adds the branch, then each pipe, then any
            // unassigned device at a pipe's far end. Any exception is logged and the walk stops
            // there.
            try
            {
                DeviceVmIndoor currDevice = item as DeviceVmIndoor;
                if (currDevice != null)
                {
                    // The system guid is only overwritten during recursion; a top-level call keeps
                    // the item's own m_SysGuid.
                    if (IsRecursion)
                    {
                        currDevice.m_DeviceData.m_SysGuid = systemGuid;
                    }


                    //更新设备
                    if (currDevice.m_DeviceData.m_DeviceAction == DeviceAction.DeleteFromDevManage)
                    {
                        // Items coming back from device management take the floor and layer of
                        // whichever canvas already holds them; otherwise they take the current
                        // canvas's working layer.
                        VmSelectionCanvas vmCanvas = this.FindDeviceInBuilding(currDevice.m_DeviceData.m_DeviceGuid);
                        if (vmCanvas != null)
                        {
                            currDevice.m_DeviceData.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
                            currDevice.m_DeviceData.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
                        }

                    }
                    else
                    {
                        // Requires m_VmSelectionCanvas to be set, since its working layer is read
                        // directly.
                        currDevice.m_DeviceData.m_FloorGuid = m_VmSelectionCanvas.m_WorkingLayer.FloorGuid;
                        currDevice.m_DeviceData.m_LayerGuid = m_VmSelectionCanvas.m_WorkingLayer.LayerGuid;
                    }
                    // Moves the unit's data from the unconnected pool into its system before the
                    // tree node is checked.
                    AddIndoorUnit(currDevice);

                    #region 订正 20171020 MOVE到该系统中设备楼层不一致 也进行一下移动操作
                    // If the tree shows the device under a different floor than its data now says,
                    // the node is moved to match.
                    if (m_SystemTree.GetDeviceFloor(currDevice.m_DeviceData).FloorGuid != currDevice.m_DeviceData.m_FloorGuid)
                    {
                        MoveDeviceFlood(currDevice.m_DeviceData);
                    }
                    #endregion

                    // Refreshes the indoor view model's collection after the change of membership.
                    m_VmIndoor.UpdataAllIndoorUnitCollection();
                }
                else
                {
                    DeviceVmBranch currBranch = item as DeviceVmBranch;
                    if (currBranch != null)
                    {
                        // A recursive visit also sets the branch's system. A branch whose type is
                        // still Default and whose upstream part is a vertical pipe is marked
                        // IndoorLastUpStream.
                        if (IsRecursion)
                        {
                            currBranch.m_DeviceData.m_SysGuid = systemGuid;
                            //201712 更新垂直管和第一个分歧管的与系统绑定
                            if (currBranch.m_IndoorOutdoorType == IndoorOutdoorType.Default)
                            {
                                if (currBranch.m_UpstreamDev is DeviceVmVerticalPipe)
                                {
                                    currBranch.m_IndoorOutdoorType = IndoorOutdoorType.IndoorLastUpStream;
                                }
                            }
                        }
                        // When systemGuid is Guid.Empty (the default argument), the walk stops
                        // after this branch is registered, so unconnected branches never spread a
                        // system to their pipes.
                        AddBranch(currBranch);
                        //未连接的管路或者设备会传递一个无用的值进行主系统添加操作，因为无法传递添加管路的借口在管路物体的添加  代码20-12-05
                        if (systemGuid == Guid.Empty)
                        {
                            return;
                        }

                        #region 处理分歧管
                        // The Y branch recurses into its total pipe and two branch pipes, each
                        // only if present and still unassigned.
                        DeviceVmBranchY bY2 = currBranch as DeviceVmBranchY;
                        if (bY2 != null)
                        {
                            if (bY2.m_PipeTotal != null && bY2.m_PipeTotal.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY2.m_PipeTotal, true, systemGuid);
                            }
                            if (bY2.m_PipeBranch1 != null && bY2.m_PipeBranch1.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY2.m_PipeBranch1, true, systemGuid);
                            }
                            if (bY2.m_PipeBranch2 != null && bY2.m_PipeBranch2.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY2.m_PipeBranch2, true, systemGuid);
                            }
                            return;
                        }
                        // The T4 branch recurses the same way into its total pipe and four branch
                        // pipes.
                        DeviceVmBranchT4 bY4 = currBranch as DeviceVmBranchT4;
                        if (bY4 != null)
                        {
                            if (bY4.m_PipeTotal != null && bY4.m_PipeTotal.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY4.m_PipeTotal, true, systemGuid);
                            }
                            if (bY4.m_PipeBranch1 != null && bY4.m_PipeBranch1.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY4.m_PipeBranch1, true, systemGuid);
                            }
                            if (bY4.m_PipeBranch2 != null && bY4.m_PipeBranch2.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY4.m_PipeBranch2, true, systemGuid);
                            }
                            if (bY4.m_PipeBranch3 != null && bY4.m_PipeBranch3.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY4.m_PipeBranch3, true, systemGuid);
                            }
                            if (bY4.m_PipeBranch4 != null && bY4.m_PipeBranch4.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY4.m_PipeBranch4, true, systemGuid);
                            }

                            return;
                        }
                        // The T8 branch recurses the same way into its total pipe and eight branch
                        // pipes.
                        DeviceVmBranchT8 bY5 = currBranch as DeviceVmBranchT8;
                        if (bY5 != null)
                        {
                            if (bY5.m_PipeTotal != null && bY5.m_PipeTotal.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeTotal, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch1 != null && bY5.m_PipeBranch1.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch1, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch2 != null && bY5.m_PipeBranch2.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch2, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch3 != null && bY5.m_PipeBranch3.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch3, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch4 != null && bY5.m_PipeBranch4.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch4, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch5 != null && bY5.m_PipeBranch5.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch5, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch6 != null && bY5.m_PipeBranch6.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch6, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch7 != null && bY5.m_PipeBranch7.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch7, true, systemGuid);
                            }
                            if (bY5.m_PipeBranch8 != null && bY5.m_PipeBranch8.m_PipeData.m_SysGuid == default(Guid))
                            {
                                this.AddDeviceVmToSystem(bY5.m_PipeBranch8, true, systemGuid);
                            }

                            return;
                        }
                        #endregion
                    }
                    else
                    {
                        // Pipes get the system during recursion, are registered through AddPipe,
                        // then spread to their next, upstream, indoor and outdoor devices.
                        DeviceVmPipe currPipe = item as DeviceVmPipe;
                        if (currPipe != null)
                        {
                            if (IsRecursion)
                            {
                                currPipe.m_PipeData.m_SysGuid = systemGuid;
                            }
                            AddPipe(currPipe.m_PipeData);
                            // As with branches, an empty systemGuid ends the walk after
                            // registration.
                            if (systemGuid == Guid.Empty)
                            {
                                return;
                            }
                            // Each neighbour is visited only if present and still without a
                            // system, which stops the walk at parts already handled.
                            if (currPipe.m_NextDev != null && currPipe.m_NextDev.m_DeviceData.m_SysGuid == default(Guid))
                            {
                                AddDeviceVmToSystem(currPipe.m_NextDev, true, systemGuid);
                            }
                            if (currPipe.m_UpstreamDev != null && currPipe.m_UpstreamDev.m_DeviceData.m_SysGuid == default(Guid))
                            {
                                AddDeviceVmToSystem(currPipe.m_UpstreamDev, true, systemGuid);
                            }
                            if (currPipe.m_IndoorDev != null && currPipe.m_IndoorDev.m_DeviceData.m_SysGuid == default(Guid))
                            {
                                AddDeviceVmToSystem(currPipe.m_IndoorDev, true, systemGuid);
                            }
                            if (currPipe.m_OutdoorDev != null && currPipe.m_OutdoorDev.m_DeviceData.m_SysGuid == default(Guid))
                            {
                                AddDeviceVmToSystem(currPipe.m_OutdoorDev, true, systemGuid);
                            }
                        }
                        else
                        {
                            // Outdoor units take the floor and layer of the canvas holding them,
                            // if any, and their tree node is moved to match.
                            DeviceVmOutdoor currOduDevice = item as DeviceVmOutdoor;
                            if (currOduDevice != null)
                            {
                                VmSelectionCanvas vmCanvas = this.FindDeviceInBuilding(currOduDevice.m_DeviceData.m_DeviceGuid);
                                if (vmCanvas != null)
                                {
                                    currOduDevice.m_DeviceData.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
                                    currOduDevice.m_DeviceData.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
                                }
                                MoveDeviceFlood(currOduDevice.m_DeviceData);
                            }
                            else
                            {
                                // Vertical pipes take the current canvas's working layer and are
                                // attached to their system's vertical pipe list.
                                DeviceVmVerticalPipe devVmVeticalPipe = item as DeviceVmVerticalPipe;
                                if (devVmVeticalPipe != null)
                                {
                                    devVmVeticalPipe.m_DeviceData.m_FloorGuid = m_VmSelectionCanvas.m_WorkingLayer.FloorGuid;
                                    devVmVeticalPipe.m_DeviceData.m_LayerGuid = m_VmSelectionCanvas.m_WorkingLayer.LayerGuid;
                                    AddVerticalPipeToSystem(devVmVeticalPipe);
                                }
                            }
                        }
                    }
                }       
            }
            catch (Exception ex)
            {
                // Errors are only logged; work done before the failure is not undone.
                VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
            }
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="item"></param>
        public void DeleteDeviceVmFromSystem(DesignerItemViewModelBase item)
        {
            // Takes a canvas item out of system membership by type. Outdoor and indoor units may
            // have their floor cleared, depending on the recorded action, and their tree node is
            // moved. Vertical pipes, branches and pipes lose floor and layer and are removed from
            // their system or the waiting pool.
            DeviceVmOutdoor currOduDevice = item as DeviceVmOutdoor;
            if (currOduDevice != null)
            {
                // For these four actions the floor is cleared, so MoveDeviceFlood looks up the
                // system's floorless node. For None and DeleteVmDevMgInSysTree the floor is kept.
                // Other actions fall through unchanged.
                switch (currOduDevice.m_DeviceData.m_DeviceAction)
                {
                    case DeviceAction.DeleteFromOtherCanvas://未测试
                    case DeviceAction.MoveSystemIDU:
                    case DeviceAction.DeleteSelect:
                    case DeviceAction.Link:
                        currOduDevice.m_DeviceData.m_FloorGuid = default(Guid);
                        break;
                    case DeviceAction.None:
                        break;
                    case DeviceAction.DeleteVmDevMgInSysTree:
                        break;
                }
                // Runs for every outdoor item whatever the action, moving its tree node to match
                // the data as changed above.
                MoveDeviceFlood(currOduDevice.m_DeviceData);
            }
            else
            {
                DeviceVmIndoor currIDUDevice = item as DeviceVmIndoor;
                if (currIDUDevice != null)
                {
                    switch (currIDUDevice.m_DeviceData.m_DeviceAction)
                    {
                        case DeviceAction.DeleteFromOtherCanvas://未测试
                        case DeviceAction.MoveSystemIDU:
                        case DeviceAction.DeleteSelect:
                        case DeviceAction.Link:
                            currIDUDevice.m_DeviceData.m_FloorGuid = default(Guid);
                            break;
                        case DeviceAction.None:
                            break;
                        case DeviceAction.DeleteVmDevMgInSysTree:
                            break;
                    }
                    MoveDeviceFlood(currIDUDevice.m_DeviceData);
                }
                else
                {
                    // Vertical pipes drop floor, layer and their up/down floor links before being
                    // removed from the system's list.
                    DeviceVmVerticalPipe devVmVeticalPipe = item as DeviceVmVerticalPipe;
                    if (devVmVeticalPipe != null)
                    {
                        devVmVeticalPipe.m_DeviceData.m_FloorGuid = default(Guid);
                        devVmVeticalPipe.m_DeviceData.m_LayerGuid = default(Guid);
                        // Clears the pipe's upper and lower floor state before it is taken out of
                        // the system.
                        devVmVeticalPipe.ClearVerticalPipeUpAndDownFloor();//冰箱里加上垂直管状态清空 确保移动到素材库中最纯粹
                        DeleteVerticalPipe(devVmVeticalPipe);
                    }
                    else
                    {
                        // Branches lose floor and layer, then are removed from their system's or
                        // the waiting pool's branch list.
                        DeviceVmBranch devVmBranch = item as DeviceVmBranch;
                        if (devVmBranch != null)
                        {
                            devVmBranch.m_DeviceData.m_FloorGuid = default(Guid);
                            devVmBranch.m_DeviceData.m_LayerGuid = default(Guid);
                            DeleteBranch(devVmBranch);
                        }
                        else
                        {
                            // Pipes lose floor and layer, then are removed from their system's or
                            // the waiting pool's pipe list; other item types are ignored.
                            DeviceVmPipe dvp = item as DeviceVmPipe;
                            if (dvp != null)
                            {
                                dvp.m_PipeData.m_FloorGuid = default(Guid);
                                dvp.m_PipeData.m_LayerGuid = default(Guid);
                                DeletePipe(dvp);
                            }
                            else
                            {

                            }
                        }
                    }
                }
            }

        }
        #endregion

        #region 操作集合数据进行底层操作 为视图模块服务
        /// <summary>
        /// Moves an indoor unit's data from the unconnected pool into its system. This happens only
        /// when the device names a system and the pool still holds a unit with that guid; otherwise
        /// nothing changes.
        /// </summary>
        public void AddIndoorUnit(DeviceVmIndoor deviceVm)
        {
            //20171020 为室外机加入系统吃上数据
            DeviceData device = deviceVm.m_DeviceData;

            if (device.m_SysGuid != Guid.Empty)
            {
                ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(device.m_SysGuid);
                // The lookup is by device guid in the unconnected pool, so a unit already in a
                // system is not found and is left alone.
                VRFProject.IndoorUnit.SystemIDU Idu = m_VmOutdoor.GetSystemIDUFromUnConnected(device.m_DeviceGuid);
                if (Idu != null)
                {
                    // The unit is added to the system in the outdoor view model, and the project
                    // also moves it from its project-level list into the system.
                    pSys.AddIDU(Idu);
                    project.MoveIDU_ProjectToSystem(Idu);
                }
            }

        }
        /// <summary>
        /// 添加垂直管到系统 在属性框中进行调用
        /// </summary>
        /// <param name="DevVmPiep"></param>  
        public void AddVerticalPipeToSystem(DeviceVmVerticalPipe DevVmPiep)
        {
            // Attaches a vertical pipe to the system named in its data. A pipe waiting in the
            // outdoor pool is reused and taken out of the pool; otherwise a new VerticalPipe is
            // built for the pipe's floor. The system must exist, since its data is read directly.
            ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(DevVmPiep.m_DeviceData.m_SysGuid);
            VerticalPipe verticalPipe = vmOutdoor.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == DevVmPiep.m_DeviceData.m_DeviceGuid);
            if (verticalPipe != null)
            {
                // The connection-to-outdoor state is set from the system's own floor and its
                // not-connected floor before the pipe joins the system.
                verticalPipe.UpdataVerticalPipeIsConnectToODU(pSys.m_SystemDeviceData.m_FloorGuid, pSys.m_SystemDeviceData.m_NotConnectedFloorGuid);
                pSys.AddVerticalPipe(verticalPipe);

                // Removed from the waiting pool only after it has been added to the system, then
                // its floor links are rebuilt.
                vmOutdoor.m_VerticalPipes.Remove(verticalPipe);
                verticalPipe.UpdateFloorRelationship();
            }
            else
            {
                // The floor is looked up in the current project by the pipe's floor guid; the new
                // pipe gets the device's name.
                VerticalPipe vpNEW = new VerticalPipe(PageConst.ProjectHelper.GetCurrProject().GetFloor(DevVmPiep.m_DeviceData.m_FloorGuid), DevVmPiep.m_DeviceData);
                vpNEW.m_Name = DevVmPiep.m_DeviceData.m_Name;
                vpNEW.UpdataVerticalPipeIsConnectToODU(pSys.m_SystemDeviceData.m_FloorGuid, pSys.m_SystemDeviceData.m_NotConnectedFloorGuid);
                pSys.AddVerticalPipe(vpNEW);
            }
        }
        /// <summary>
        /// 移动设备
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public void MoveDevice(SystemFloorNode source, SystemFloorNode target, Guid device)
        {
            // Only moves between different systems change the indoor-unit pools; a move within one
            // system is a no-op here.
            if (source.SystemGuid != target.SystemGuid)
            {
                SystemIDU sysIDU;
                // Units in the undeployed node are taken from the unconnected pool, others from
                // the source system; if neither has the unit, nothing changes.
                if (source.TreeNodeType == VRFModel.Enum.TreeNodeType.UndeployedDevices)
                    sysIDU = m_VmOutdoor.GetUnConnectedSystemIDU(device);
                else
                    sysIDU = m_VmOutdoor.GetConnectedSystemIDU(source.SystemGuid, device);

                if (sysIDU == null)
                {
                    return;
                }
                //移动到 待分配池
                if (target.TreeNodeType == VRFModel.Enum.TreeNodeType.UndeployedDevices ||
                    target.TreeNodeType == VRFModel.Enum.TreeNodeType.FloorUndeployedDevices)
                {
                    // Both undeployed node types send the unit to the unconnected pool.
                    m_VmOutdoor.AddUnconnectedSystemIDU(sysIDU);
                }
                //移动到 系统池
                else
                {
                    if (sysIDU != null)
                    {
                        // Any other target adds the unit to that system and refreshes its outdoor
                        // design. The target system must exist, since it is used without a null
                        // check.
                        ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(target.SystemGuid);
                        pSys.AddIDU(sysIDU);
                        vmOutdoor.UpdateSystemOutdoorDesign(pSys);
                    }


                }
            }

        }


        /// <summary>
        /// 移动设备到待分配Node 为图元操作服务
        /// 类别一 借用待分配系统中室内机对应的系统中室内机中进行操作
        /// 类别二 直接直接拿管理中数据进行操作
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="device"></param>
        public void MoveDeiceToProjectUnConnectNode(SystemFloorNode source, Guid device)
        {
            // Like MoveDevice but always to the unconnected pool, and the source pool is chosen by
            // an empty system guid rather than the node type.
            SystemIDU sysIDU;
            #region  2017/10/14 从待分配添加一个送入待分配 收入待分配 管理设备也没增加 
            // A source without a system reads the unconnected pool, so a unit found there is added
            // back to the same pool.
            if (source.SystemGuid == Guid.Empty)
                sysIDU = m_VmOutdoor.GetUnConnectedSystemIDU(device);
            else
                sysIDU = m_VmOutdoor.GetConnectedSystemIDU(source.SystemGuid, device);

            if (sysIDU == null)
            {
                return;
            }
            //移动到 待分配池
            m_VmOutdoor.AddUnconnectedSystemIDU(sysIDU);
            #endregion

        }

        /// <summary>
        /// Registers a branch in exactly one list. A branch found in the waiting pool is taken out
        /// and reused; otherwise a new one is built (T4, T8, or Y for any other branch type). It is
        /// then added to its system's list or back to the waiting pool.
        /// </summary>
        public void AddBranch(DeviceVmBranch deviceVm)
        {
            DeviceData device = deviceVm.m_DeviceData;

            // Only the waiting pool is searched for an existing branch object, matched by its own
            // guid against the device guid.
            var target = m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid);
            if (target == null)
            {
                // The concrete branch class follows the view type; any branch view that is not T4
                // or T8 becomes a Y branch.
                if (deviceVm is DeviceVmBranchT4)
                {
                    target = new BranchT4();
                    
                }
                else if (deviceVm is DeviceVmBranchT8)
                {
                    target = new BranchT8();
                }
                else
                {
                    target = new BranchY();
                }
                // A new branch gets the device data and its canvas pipe at the start point before
                // it is placed in a list.
                target.InitDeviceData(device);
                target.InitCanvasBranchPipe(PointPosition.StartPoint);
            }
            else
            {
                // Taken out of the waiting pool so it is not listed twice when it is re-added
                // below.
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.Remove(target);
            }
            //非空说明是已知的系统中管路 虽然数据设备已经得到 但是相对系统连接关系存在于系列化文件中分类中
            if (device.m_SysGuid != Guid.Empty)
            {
                // A branch that names a system goes into that system's waiting-branch list; the
                // system must exist, since it is used directly.
                ProjectSystem pjSys = m_VmOutdoor.GetProjectSystem(device.m_SysGuid);
                pjSys.m_PipingSys.m_WaitBranch.Add(target);

            }
            else
            {
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.Add(target);
            }

        }
        /// <summary>
        /// Releases a system's piping. All branches and pipes move to the shared waiting pool with
        /// their system cleared, and vertical pipes drawn on a canvas are deleted from that canvas.
        /// Nothing happens for an unknown system.
        /// </summary>
        public void RemoveSystemBranchTom_WaitBranch(Guid systemGuid)
        {
            ProjectSystem thisProjectSystem = m_VmOutdoor.GetProjectSystem(systemGuid);
            if (thisProjectSystem != null)
            {
                VerticalPipe vp;
                int i = 0;
                // Always reads index 0 (i never changes) and removes it after copying, so the loop
                // drains the list from the front until it is empty.
                while (thisProjectSystem.m_PipingSys.m_WaitBranch.Count > 0)
                {
                    BaseBranch branch = thisProjectSystem.m_PipingSys.m_WaitBranch[i];
                    if (branch != null)
                    {
                        branch.m_DeviceData.m_SysGuid = Guid.Empty;
                        m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.Add(branch);
                        thisProjectSystem.m_PipingSys.m_WaitBranch.RemoveAt(i);
                    }
                }
                int j = 0;
                // Same draining pattern for pipes, with j fixed at 0.
                while (thisProjectSystem.m_PipingSys.m_WaitPipe.Count > 0)
                {
                    BasePipe basePipe = thisProjectSystem.m_PipingSys.m_WaitPipe[j];
                    if (basePipe != null)
                    {
                        basePipe.m_PipeData.m_SysGuid = Guid.Empty;
                        m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.Add(basePipe);
                        thisProjectSystem.m_PipingSys.m_WaitPipe.RemoveAt(j);
                    }
                }
                int k = 0;
                // Vertical pipes are read by index until GetVerticalPipe returns null. k advances
                // only for pipes not on any canvas; after a canvas deletion the same index is read
                // again.
                while ((vp = thisProjectSystem.GetVerticalPipe(k)) != null)
                {
                    VmSelectionCanvas canvas = FindDeviceInBuilding(vp.m_DeviceData.m_DeviceGuid);
                    if (canvas != null)
                    {
                        // Deletion uses the Link action and no system-floor node, so only the
                        // canvas items are removed here.
                        DeleteSystemTreeDevice(canvas, vp.m_DeviceData.m_DeviceGuid, DeviceAction.Link, null);
                    }
                    else
                    {
                        k++;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a branch from the list that holds it and clears its system guid. Branches with a
        /// system are removed from that system's list; others from the waiting pool. An unknown
        /// system leaves everything unchanged.
        /// </summary>
        public void DeleteBranch(DeviceVmBranch deviceVm)
        {
            DeviceData device = deviceVm.m_DeviceData;
            if (device.m_SysGuid != Guid.Empty)
            {
                ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(device.m_SysGuid);
                if (pSys != null)
                {
                    BaseBranch dBp = pSys.m_PipingSys.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid);
                    pSys.m_PipingSys.m_WaitBranch.Remove(dBp);
                    device.m_SysGuid = Guid.Empty;
                }
            }
            else
            {

                // For branches without a system, the matching entry in the waiting pool is
                // removed; the device data is otherwise unchanged.
                BaseBranch m_Branch = m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid);
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.Remove(m_Branch);
            }
        }
        /// <summary>
        /// Removes the pipe from its system's vertical pipe list by device guid; an unknown system
        /// is ignored.
        /// </summary>
        public void DeleteVerticalPipe(DeviceVmVerticalPipe dvmVp)
        {
            ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(dvmVp.m_DeviceData.m_SysGuid);
            if (pSys != null)
            {
                pSys.RemoveVerticalPipe(dvmVp.m_DeviceData.m_DeviceGuid);
            }
        }

        /// <summary>
        /// Registers a pipe the same way AddBranch registers a branch. A CuPipe found in the
        /// waiting pool is reused and taken out, otherwise a new CuPipe is built from the data. It
        /// then goes to its system's list or back into the waiting pool.
        /// </summary>
        public void AddPipe(PipeData pipeData)
        {
            PipeData device = pipeData;
            // The cast with as means a waiting entry that is not a CuPipe counts as not found.
            CuPipe pipe = m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid) as CuPipe;
            if (pipe == null)
            {
                pipe = new CuPipe();
                pipe.InitPipeData(device, true);
            }
            else
            {
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.Remove(pipe);
            }

            // A pipe naming a system is added to that system's waiting-pipe list; the system must
            // exist.
            if (device.m_SysGuid != Guid.Empty)
            {
                ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(device.m_SysGuid);
                pSys.m_PipingSys.m_WaitPipe.Add(pipe);

            }
            else
            {
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.Add(pipe);
            }
        }
        /// <summary>
        /// Removes a pipe from its system's list and clears its system guid, or removes it from the
        /// waiting pool when it has no system; an unknown system changes nothing.
        /// </summary>
        public void DeletePipe(DeviceVmPipe dvp)
        {
            PipeData device = dvp.m_PipeData;
            if (device.m_SysGuid != Guid.Empty)
            {
                ProjectSystem pSys = m_VmOutdoor.GetProjectSystem(device.m_SysGuid);
                if (pSys != null)
                {
                    BasePipe dBp = pSys.m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid);
                    pSys.m_PipingSys.m_WaitPipe.Remove(dBp);
                    device.m_SysGuid = Guid.Empty;
                }

            }
            else
            {

                BasePipe m_basePile = m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceGuid);
                m_VmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.Remove(m_basePile);
            }

        }

        /// <summary>
        /// 为Viewmodel内提供转换室内机参数的工具
        /// 这里的参数会传递到工程中给整个执行程序使用
        /// systemGuid 和 floorGuid 并没有用,室内机在这两个方面是新的
        /// </summary>
        /// <param name="systemIDU"></param>
        /// <param name="system"></param>
        /// <param name="floor"></param>
        /// <returns></returns>
        public DeviceData SetIduDevice(SystemIDU systemIDU, Guid system, Guid floor)
        {
            // Builds fresh indoor DeviceData for the tree: the system and floor come from the
            // arguments, and the id, name and models from the SystemIDU. The block type is Indoor
            // and the message type SystemTree; all other fields keep their defaults.
            DeviceData device = new DeviceData();



            // Guid.Empty here places the device outside any system.
            device.m_SysGuid = system;
            //不变的
            device.m_FloorGuid = floor;
            //不变的
            device.m_DeviceGuid = systemIDU.m_GuidSelf;
            //不变
            device.m_Name = systemIDU.m_IDUName;
            device.m_Model = systemIDU.m_IDUInfo.m_strModel;
            device.m_CustomerModel = systemIDU.m_IDUInfo.m_strModelCustomer;
            device.m_BlockType = BlockType.Indoor;
            // Marks the data as coming from the system tree.
            device.m_DeviceMesType = DeviceMesType.SystemTree;
            return device;
        }

        #endregion

        #region 负责将现示效果与底层图形功能的中间环节

        /// <summary>
        /// 加载最新设置的室外机参数  -->显示到编辑界面
        /// </summary>
        /// <param name="m_CurrSelectOdu"></param>
        /// <returns></returns>
        public VmOutdoor LoadCurrentOutdoorShow(Guid SystemGuid)
        {
            // Fills the outdoor editing panel for a system. It does so only when the system loads:
            // lists are refreshed, a fresh design copy is built, the collections are rebuilt and
            // the current id is set. The outdoor view model is returned whether or not the load
            // succeeded.
            ProjectSystem temp = m_VmOutdoor.LoadSystem(SystemGuid);
            if (temp != null)
            {
                m_VmOutdoor.UpdateListXZR();
                // SetOutdoorInfo reads the manual bounds from the previous CurrentOutdoorDesign,
                // so it must run before this assignment replaces it.
                m_VmOutdoor.CurrentOutdoorDesign = SetOutdoorInfo();
                m_VmOutdoor.SetHRGeneratorCollection();
                m_VmOutdoor.SetHRWaterCollection();
                m_VmOutdoor.SetHRFloorCollection();
                m_VmOutdoor.SetFloorCollection();
                m_VmOutdoor.SetWaterCollection();
                #region GWXS-1166
                // Records which system the panel now shows.
                m_VmOutdoor.CurrentSelectOutdoorId = SystemGuid;//给新的标签页赋值guid保存设备
                #endregion
                //室外机串联展示室内机  连接的室内机和未连接的室内机 这里获取的是标准关系到界面权限的值
                m_VmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
            }
            // Callers get the same view model instance in every case; check CurrentSelectOutdoorId
            // to see whether it was updated.
            return m_VmOutdoor;
        }
        /// <summary>
        /// 初始化室内选型中当前的主系统选型 的参数
        /// </summary>
        public void InitVmIndoorIduData()
        {
            // Resets the current indoor selection: its refrigerant is set from the view model's,
            // the series for that refrigerant are loaded, and the first series is chosen.
            // IndoorUnitSeriesCollection must therefore not be empty.
            m_VmIndoor.CurrentSelectIndoor.m_RefrigerantSelected = m_VmIndoor.m_RefrigerantType;
            m_VmIndoor.GetIndoorSeries(m_VmIndoor.CurrentSelectIndoor.m_RefrigerantSelected);
            // The first series is taken without a match, so it depends on the order returned by
            // GetIndoorSeries.
            m_VmIndoor.CurrentSelectIndoor.IduSeries = m_VmIndoor.IndoorUnitSeriesCollection[0];
        }
        /// <summary>
        /// 当前设备加载 室内机数据信息
        /// </summary>
        /// <param name="IDUGuid">当前点击的室内机Guid</param>
        /// <return></returns>
        public void LoadVmIndoorIduData(Guid IDUGuid)
        {
            #region 首先是读上次编辑的数据 ，因此首先读的是list中的值 再向页面中赋值
            // Loads an indoor unit into the editor. The stored unit is turned into a BaseIndoor,
            // the series list is rebuilt for its refrigerant, and the saved series is swapped for
            // the same-named entry of the new list. A clone then becomes the current selection
            // with the unit's ids.
            BaseIndoor BasicIdu = indoorLogic.GetBaseIndoor(m_VmIndoor.GetSystemIDU(IDUGuid));
            m_VmIndoor.CurrentSelectIndoor = new Model.Indoor();
            //ViewModel已经创建 无需再次创建
            m_VmIndoor.CurrentSelectIndoorId = Guid.Empty;
            BaseIDUSeries SelectedBaseIDU = null;
            // The series list must be rebuilt for the unit's refrigerant before the name match
            // below.
            m_VmIndoor.GetIndoorSeries(BasicIdu.IndoorModel.m_RefrigerantSelected);
            foreach (BaseIDUSeries item in m_VmIndoor.IndoorUnitSeriesCollection)
            {
                
                // Matching by IndoorName links the selection to an object from the displayed list.
                // With no match the series becomes null.
                if (item.IndoorName == BasicIdu.IndoorModel.IduSeries.IndoorName)
                {
                    SelectedBaseIDU = item;
                    break;
                }
            }
            // Set on the stored model before cloning, so the clone carries the list entry.
            BasicIdu.IndoorModel.IduSeries = SelectedBaseIDU;
            // The editor gets a clone, so edits do not change the stored model until saved.
            m_VmIndoor.CurrentSelectIndoor = BasicIdu.IndoorModel.CloneObject();
            m_VmIndoor.CurrentSelectIndoorId = BasicIdu.Id;
            m_VmIndoor.CurrentSelectIndoorSysId = BasicIdu.SysId;
            m_VmIndoor.SetManualSelection(BasicIdu.Id);
            // The wind level is copied explicitly after cloning.
            m_VmIndoor.CurrentSelectIndoor.WindLevelind = BasicIdu.IndoorModel.WindLevelind;        //添加风量等级 依据项目：GWXS-431


            #endregion
        }

        /// <summary>
        /// 设置加载到界面的室外机的信息  现示内容和数据内容分离
        /// </summary>
        public OutdoorDesign SetOutdoorInfo()
        {
            // Builds a new design from CurrentOutdoorShow for the editor. Base info and design
            // conditions are cloned. Option collections are rebuilt and each selected value is
            // re-picked from its new collection. Indoor-unit collections are copied by reference.
            OutdoorDesign outdoor = new OutdoorDesign();
            // After cloning, MaxConnectionIndex is scaled by 100 into a string; for example "1.3"
            // becomes "130".
            outdoor.OutdoorBaseInfoModel = m_VmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.CloneObject();
            //存储值
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndex = (Convert.ToDouble(outdoor.OutdoorBaseInfoModel.MaxConnectionIndex) * 100d).ToString();
            //存储值
            outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection = m_VmOutdoor.GetOutdoorType(outdoor.OutdoorBaseInfoModel.m_RefrigerantType, true);
            // The outdoor type is re-picked by Name from the fresh collection, and the power and
            // series lookups that follow read that name, so this must come first. A match is
            // required.
            outdoor.OutdoorBaseInfoModel.OutdoorType = outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection.FirstOrDefault(p => p.Name == outdoor.OutdoorBaseInfoModel.OutdoorType.Name);

            // Power options depend on the chosen outdoor type name and the refrigerant.
            outdoor.OutdoorBaseInfoModel.PowerCollection = m_VmOutdoor.GetElectricSource(outdoor.OutdoorBaseInfoModel.OutdoorType.Name,
                                                                                         SelectorType.VRF,
                                                                                         outdoor.OutdoorBaseInfoModel.m_RefrigerantType);

            outdoor.OutdoorBaseInfoModel.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            // Series options depend on type name, power, selector type and refrigerant; the
            // selected series is then re-picked by SeriesFlag.
            outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection = m_VmOutdoor.GetOutdoorSeries(outdoor.OutdoorBaseInfoModel.OutdoorType.Name,
                                                                                                outdoor.OutdoorBaseInfoModel.Power,
                                                                                                 outdoor.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_SelectorType,
                                                                                                 outdoor.OutdoorBaseInfoModel.m_RefrigerantType);
            //存储值
            outdoor.OutdoorBaseInfoModel.OutdoorSeries = outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == outdoor.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag);
            // Connection-index options are derived from the series chosen on the previous line.
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndexCollection = m_VmOutdoor.GetMaxConnectionIndex(outdoor.OutdoorBaseInfoModel.OutdoorSeries, true);

            // The design conditions are cloned, so editing them does not touch CurrentOutdoorShow.
            outdoor.HeatingDesignCondition = m_VmOutdoor.CurrentOutdoorShow.HeatingDesignCondition.CloneObject();
            outdoor.CoolingDesignCondition = m_VmOutdoor.CurrentOutdoorShow.CoolingDesignCondition.CloneObject();
            outdoor.WaterDesignCondition = m_VmOutdoor.CurrentOutdoorShow.WaterDesignCondition.CloneObject();
            outdoor.AltitudeDesignCondition = m_VmOutdoor.CurrentOutdoorShow.AltitudeDesignCondition.CloneObject();


            outdoor.OutdoorSelectionModel = m_VmOutdoor.CurrentOutdoorShow.OutdoorSelectionModel.CloneObject();

            outdoor.WaterSystemDesignModel = m_VmOutdoor.CurrentOutdoorShow.WaterSystemDesignModel.CloneObject();
            outdoor.HRWaterSystemDesignModel = m_VmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.CloneObject();

            // Bounds come from the previous CurrentOutdoorDesign, with the literal "50" and "135"
            // used only when the stored value is null.
            outdoor.ManualSelectionBasicUnit.LowerBound = m_VmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound == null ? "50" : m_VmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound;
            outdoor.ManualSelectionBasicUnit.UpperBound = m_VmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound == null ? "135" : m_VmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound;
            // Indoor entries are added one by one into the new design's collections; the same item
            // objects are shared, not cloned.
            foreach (var item in m_VmOutdoor.CurrentOutdoorShow.ConnectionIndoorCollection)
            {
                outdoor.ConnectionIndoorCollection.Add(item);
            }
            foreach (var item in m_VmOutdoor.NotConnectionIndoorCollection)
            {
                outdoor.NotConnectionIndoorCollection.Add(item);
            }
            // Keeps the shown design's id and access flag, then copies its connected XRZ indoor
            // list item by item.
            outdoor.Id = m_VmOutdoor.CurrentOutdoorShow.Id;
            //以下为xrz设计新加
            //访问xrz标志
            outdoor.Is_Access_XRZ = m_VmOutdoor.CurrentOutdoorShow.Is_Access_XRZ;
            //循环添加xrz绑定室内机信息
            foreach (BaseIndoor item in m_VmOutdoor.CurrentOutdoorShow.ConnectionXRZCollection)
            {
                outdoor.ConnectionXRZCollection.Add(item);
            }
            return outdoor;
        }
        #endregion
        #endregion

        /// <summary>
        /// The move is handed to the undo/redo manager so it can be undone.
        /// </summary>
        public void MoveDeviceToOtherCanvas(VmSelectionCanvas vmSourseCanvas, VmSelectionCanvas vmTargetCanvas,
            ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
        {
            commander.MoveDeviceToOtherCanvas(vmSourseCanvas, vmTargetCanvas, devices, targetSystemGuid, targetFloorGuid);
        }
        /// <summary>
        /// Same delegation for moves that take devices off a canvas.
        /// </summary>
        public void MoveDeviceOutOfCanvas(VmSelectionCanvas vmSourseCanvas, ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
        {
            commander.MoveDeviceOutOfCanvas(vmSourseCanvas, devices, targetSystemGuid, targetFloorGuid);
        }
        /// <summary>
        /// Same delegation for moves that put devices onto a canvas.
        /// </summary>
        public void MoveDeviceInToCanvas(VmSelectionCanvas vmTargetCanvas, ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
        {
            commander.MoveDeviceInToCanvas(vmTargetCanvas, devices, targetSystemGuid, targetFloorGuid);
        }

        /// <summary>
        /// Reassigns indoor units to another system in the outdoor view model. Each item is removed
        /// from its current system if found there, gets the new floor, and is added to the target
        /// system when that system exists.
        /// </summary>
        public void MoveDeviceSystemToSystem(ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid systemGuid, Guid floorGuid)
        {
            // Looked up once; when the target system is unknown, devices lose their old system
            // membership and get the new floor but join no system.
            ProjectSystem currSys = m_VmOutdoor.GetProjectSystem(systemGuid);
            ProjectSystem System;
            VRFProject.IndoorUnit.SystemIDU Idu;
            foreach (var item in devices)
            {
                DeviceVm device = item as DeviceVm;
                if (device != null)
                {
                    System = m_VmOutdoor.GetProjectSystem(device.m_DeviceData.m_SysGuid);
                    if (System != null)
                    {
                        // The unit is matched by its own guid against the device guid within the
                        // old system.
                        Idu = System.m_SysIDU.FirstOrDefault(sys => sys.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                    
                    if (Idu != null)
                    {
                        m_VmOutdoor.DeleteSystemIDU(System.m_GuidSelf, Idu.m_GuidSelf);
                    }
                    }
                    // The floor is set for every DeviceVm, even when no old or new system was
                    // found.
                    device.m_DeviceData.m_FloorGuid = floorGuid;
                    if (currSys != null)
                    {
                        // Added by device guid; the unit's data is found in the outdoor view model
                        // by that guid.
                        m_VmOutdoor.AddSystemIDU(currSys.m_GuidSelf, device.m_DeviceData.m_DeviceGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the shared CanvasLogic instance created in Init rather than a new one.
        /// </summary>
        public CanvasLogic GetCanvasLogic() { return canvasLogic; }
    }
}
