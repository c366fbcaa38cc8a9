/*
 * Holds one project's data: its systems, the indoor units not yet in any system, control settings,
 * piping diameter states, canvas colours and the building and system trees. Indoor units move
 * between m_ProjectIDUUnConnected and each system's m_SysIDU, matched by m_GuidSelf, and each move
 * raises DeviceDataUpdateEvent so the canvas can follow it. A system goes through SelectUnit and
 * Register when it enters the project and through Unregister when it leaves. Tree methods pass
 * their work to m_BuildTree or m_SystemTree, and a cache of canvas vertical pipes, not serialized,
 * drives the upstream links between floors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFModel.Piping;
using VRFProject.BMS;
using VRFProject.Canvas;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;

namespace VRFProject.Project
{
    /// <summary>
    /// This is the signature of DeviceDataUpdateEvent: it carries the affected device data and the
    /// kind of change, so one handler can tell creates, edits, deletes and moves apart.
    /// </summary>
    public delegate void DeviceDataUpdateHandler(DeviceData sender, DeviceDataUpdateAction action);

    /// <summary>
    /// 工程：项目信息、系统、未连接室内机、集中控制、接线控制、建筑树与系统树
    /// </summary>
    [Serializable]
    public class Project : BaseModel
    {
        /// <summary>
        /// ProjectContext holds the project information. It has no initializer, so it stays null
        /// until it is assigned.
        /// </summary>
        private ProjectContext _ProjectContext;
        private ObservableCollection<ProjectSystem> _ProjectSystem = new ObservableCollection<ProjectSystem>();
        private ObservableCollection<SystemIDU> _ProjectIDUUnConnected = new ObservableCollection<SystemIDU>();
        private BuildingCentralizedControl _CentralizedControl = new BuildingCentralizedControl();
        private BuildingWringControl _WringControl = new BuildingWringControl();
        /// <summary>
        /// This field starts null on purpose. GetAvailablePipingDia treats null as a new project
        /// and builds the states on first use.
        /// </summary>
        private ObservableCollection<PipingDiaState> _pipingDiaStates;
        /// <summary>
        /// These two fields are read from the SoftwareHelper instance when the project is
        /// constructed, so a project keeps the mode and selector type that were current at that
        /// moment.
        /// </summary>
        private SelectionDesignMode _SelectionDesignMode = SoftwareHelper.GetInstance().m_SelectionDesignMode;
        private SelectorType _SelectorType = SoftwareHelper.GetInstance().m_SelectorType;
        private CanvasUISettingModel _CanvasUISettingModel = new CanvasUISettingModel();
        private BuildTreeModel _BuildTree = new BuildTreeModel();
        private SystemTreeModel _SystemTree = new SystemTreeModel();

        /// <summary>
        /// 画布上的立管设备（不保存）
        /// </summary>
        [NonSerialized]
        private Dictionary<Guid, DeviceVm> _CanvasDevices;

        /// <summary>
        /// 工程设备数据变化通知画布
        /// </summary>
        [field: NonSerialized]
        public event DeviceDataUpdateHandler DeviceDataUpdateEvent;

        public ProjectContext m_ProjectContext
        {
            get { return _ProjectContext; }
            set { UpdateProper(ref _ProjectContext, value, "m_ProjectContext"); }
        }

        public ObservableCollection<ProjectSystem> m_ProjectSystem
        {
            get { return _ProjectSystem; }
            set { UpdateProper(ref _ProjectSystem, value, "m_ProjectSystem"); }
        }

        public ObservableCollection<SystemIDU> m_ProjectIDUUnConnected
        {
            get { return _ProjectIDUUnConnected; }
            set { UpdateProper(ref _ProjectIDUUnConnected, value, "m_ProjectIDUUnConnected"); }
        }

        public BuildingCentralizedControl m_CentralizedControl
        {
            get { return _CentralizedControl; }
            set { UpdateProper(ref _CentralizedControl, value, "m_CentralizedControl"); }
        }

        public BuildingWringControl m_WringControl
        {
            get { return _WringControl; }
            set { UpdateProper(ref _WringControl, value, "m_WringControl"); }
        }

        public ObservableCollection<PipingDiaState> m_pipingDiaStates
        {
            get { return _pipingDiaStates; }
            set { UpdateProper(ref _pipingDiaStates, value, "m_pipingDiaStates"); }
        }

        public SelectionDesignMode m_SelectionDesignMode
        {
            get { return _SelectionDesignMode; }
            set { UpdateProper(ref _SelectionDesignMode, value, "m_SelectionDesignMode"); }
        }

        public SelectorType m_SelectorType
        {
            get { return _SelectorType; }
            set { UpdateProper(ref _SelectorType, value, "m_SelectorType"); }
        }

        public CanvasUISettingModel m_CanvasUISettingModel
        {
            get { return _CanvasUISettingModel; }
            set { UpdateProper(ref _CanvasUISettingModel, value, "m_CanvasUISettingModel"); }
        }

        public BuildTreeModel m_BuildTree
        {
            get { return _BuildTree; }
            set { UpdateProper(ref _BuildTree, value, "m_BuildTree"); }
        }

        public SystemTreeModel m_SystemTree
        {
            get { return _SystemTree; }
            set { UpdateProper(ref _SystemTree, value, "m_SystemTree"); }
        }

        private void OnDeviceDataUpdate(DeviceData device, DeviceDataUpdateAction action)
        {
            // The null check lets every change method run when no canvas is listening.
            if (DeviceDataUpdateEvent != null)
            {
                DeviceDataUpdateEvent(device, action);
            }
        }

        #region 配管尺寸
        /// <summary>
        /// 可用配管尺寸；新工程第一次读取时按数据库建立尺寸状态
        /// </summary>
        public List<double> GetAvailablePipingDia()
        {
            // UpdateProjectPipingDiaStates must leave m_pipingDiaStates non-null, or the query
            // below throws.
            if (m_pipingDiaStates == null)
            {
                ProjectContainerHelpr.GetInstance().UpdateProjectPipingDiaStates(this);
            }
            // The result is only the diameters of states marked available, kept in their stored
            // order. For example, states 12.7 (available), 15.88 (not) and 19.05 (available) give
            // [12.7, 19.05].
            return m_pipingDiaStates.Where(item => item.m_IsAvailable).Select(item => item.m_PipingDim).ToList();
        }
        #endregion

        /// <summary>
        /// 打开工程后重新挂接系统的事件
        /// </summary>
        public void GetProjectChanged()
        {
            // Each system is first unregistered and then registered again. After a project is
            // opened, this rebuilds the wiring that the non-serialized event fields lost.
            foreach (ProjectSystem system in m_ProjectSystem)
            {
                system.Unregister();
                system.Register();
            }
        }

        #region 室内机负荷
        /// <summary>
        /// 统计所有室内机的需求负荷（冷、热、显热、新风量）和室内机总容量（容量比的分子）
        /// </summary>
        public static BaseODUDgnContext CalcAllIndoorUnitTotalLoadRequired(ObservableCollection<SystemIDU> SysIDU, BaseODUDgnContext Context)
        {
            // Each sum starts from new objects, so the values written to Context never share
            // instances with any indoor unit.
            Energy cool = new Energy();
            Energy heat = new Energy();
            Energy sensible = new Energy();
            WindVol wind = new WindVol();
            Energy capa = new Energy();
            foreach (SystemIDU idu in SysIDU)
            {
                // Capacity is added for every indoor unit. Loads are added only for normal units,
                // and fresh-air units add only wind volume. For example, a normal unit with
                // cooling 5 plus a fresh-air unit with wind 800 gives cooling 5, wind 800, and the
                // capacity of both units.
                capa.CalcValue += idu.m_IDUInfo.m_douUnitCapa.CalcValue;
                if (idu.m_IDUDgnContext is NormalIDUDgnContext normal)
                {
                    cool.CalcValue += normal.m_douCoolingLoad.CalcValue;
                    heat.CalcValue += normal.m_douHeatingLoad.CalcValue;
                    sensible.CalcValue += normal.m_douSensibleLoad.CalcValue;
                }
                else if (idu.m_IDUDgnContext is FreshAirDgnContex freshAir)
                {
                    wind.CalcValue += freshAir.m_douWindLoad.CalcValue;
                }
            }
            // The method replaces these five values on the Context it was given and returns that
            // same object, so the caller's Context is changed in place.
            Context.m_SysIDUReq_C = cool;
            Context.m_SysIDUReq_H = heat;
            Context.m_SysIDUReq_S = sensible;
            Context.m_douWindLoad = wind;
            Context.m_SysIDUCapa = capa;
            return Context;
        }

        /// <summary>
        /// 室内机离开系统时清除系统信息
        /// </summary>
        public static void ClearSystemInfoForIDU(SystemIDU SysIDU)
        {
            SysIDU.m_Guid_Sys = Guid.Empty;
            // An indoor unit may have no device data, and in that case only its own system Guid is
            // cleared.
            if (SysIDU.m_DeviceData != null)
            {
                SysIDU.m_DeviceData.m_SysGuid = Guid.Empty;
            }
        }
        #endregion

        #region 系统
        /// <summary>
        /// 选型后加入工程；选型失败抛出语言键
        /// </summary>
        public void AddProjectSystem(ProjectSystem system)
        {
            // SelectUnit runs first. If it throws, nothing has been added yet, so the project is
            // left unchanged.
            system.SelectUnit();
            AddSystemIntoProject(system);
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                // The new system's indoor units are taken out of the unconnected list. Only units
                // that were actually in that list raise a move event.
                MoveIDU_ProjectToSystem(idu);
            }
        }

        public void AddSystemIntoProject(ProjectSystem system)
        {
            // A system without piping gets a fresh one before it is registered. An existing piping
            // system is kept as it is.
            if (system.m_PipingSys == null)
            {
                system.ResetPipingSys();
            }
            system.Register();
            m_ProjectSystem.Add(system);
            OnDeviceDataUpdate(system.InitDeviceDate(), DeviceDataUpdateAction.Create_System);
        }

        /// <summary>
        /// 用编辑后的系统（同一Guid）替换工程中的系统；画布编辑时保留已画的配管
        /// </summary>
        public void EditProjectSystem(ProjectSystem system, bool IsCanvas = false)
        {
            // A system whose Guid is not in the project is ignored, before SelectUnit runs.
            ProjectSystem old = m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == system.m_GuidSelf);
            if (old == null)
            {
                return;
            }
            // SelectUnit runs before the old system is unregistered, so a selection failure leaves
            // the old system fully in place.
            system.SelectUnit();
            old.Unregister();
            // Drawn piping is carried over from the old system only for canvas edits, and only
            // when both systems have piping. Every other edit starts from reset piping.
            if (IsCanvas && system.m_PipingSys != null && old.m_PipingSys != null)
            {
                system.UpdateBranchPipeAsEditSysDeepCopy(old);
            }
            else
            {
                system.ResetPipingSys();
            }
            system.Register();
            // The edited system is written into the old system's slot, so systems keep their order
            // and the list raises a replace rather than a remove and an add.
            m_ProjectSystem[m_ProjectSystem.IndexOf(old)] = system;
            OnDeviceDataUpdate(system.InitDeviceDate(), DeviceDataUpdateAction.Edit_System);
        }

        /// <summary>
        /// 删除系统，其室内机回到未连接列表
        /// </summary>
        public void DelProjectSystem(ProjectSystem system)
        {
            // The instance found in the collection is the one removed and notified, so the
            // argument only has to carry a matching Guid.
            ProjectSystem target = m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == system.m_GuidSelf);
            if (target == null)
            {
                return;
            }
            target.Unregister();
            m_ProjectSystem.Remove(target);
            foreach (SystemIDU idu in target.m_SysIDU)
            {
                ClearSystemInfoForIDU(idu);
                // Indoor units already in the unconnected list by Guid are not added twice.
                if (!m_ProjectIDUUnConnected.Any(item => item.m_GuidSelf == idu.m_GuidSelf))
                {
                    m_ProjectIDUUnConnected.Add(idu);
                }
            }
            OnDeviceDataUpdate(target.m_SystemDeviceData, DeviceDataUpdateAction.Delete_System);
        }

        /// <summary>
        /// 把未连接的室内机加入系统
        /// </summary>
        public void AddProjectSystemIDU(Guid sysGuid, Guid iduGuid)
        {
            ProjectSystem system = m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysGuid);
            SystemIDU idu = m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == iduGuid);
            // Nothing happens unless the system exists and the indoor unit is in the unconnected
            // list. A unit that is already in a system cannot be moved here.
            if (system != null && idu != null)
            {
                system.AddIDU(idu);
                MoveIDU_ProjectToSystem(idu);
            }
        }

        /// <summary>
        /// 从系统中删除室内机
        /// </summary>
        public void DelProjectSystemIDU(Guid sysGuid, Guid iduGuid)
        {
            ProjectSystem system = m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysGuid);
            // The lookup searches only that system's units. A missing system gives null here
            // instead of throwing.
            SystemIDU idu = system?.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == iduGuid);
            if (idu != null)
            {
                system.RemoveIDU(idu);
                OnDeviceDataUpdate(idu.m_DeviceData, DeviceDataUpdateAction.DeleteSystemIndoor_FromProject);
            }
        }
        #endregion

        #region 室内机
        public void AddIDU_ToProject(SystemIDU idu)
        {
            m_ProjectIDUUnConnected.Add(idu);
            OnDeviceDataUpdate(idu.m_DeviceData, DeviceDataUpdateAction.AddIndoor_ToProject);
        }

        /// <summary>
        /// 从工程中删除室内机（未连接的或系统中的）
        /// </summary>
        public void DelIDU_FromProject(SystemIDU idu)
        {
            // The unconnected list is checked first. Only if the unit is not there do the systems
            // get searched, and the first system holding that Guid is used.
            SystemIDU target = m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == idu.m_GuidSelf);
            if (target != null)
            {
                m_ProjectIDUUnConnected.Remove(target);
            }
            else
            {
                ProjectSystem system = m_ProjectSystem.FirstOrDefault(sys => sys.m_SysIDU.Any(item => item.m_GuidSelf == idu.m_GuidSelf));
                if (system == null)
                {
                    // An indoor unit found nowhere is dropped silently, and no event is raised.
                    return;
                }
                system.RemoveIDU(idu);
            }
            OnDeviceDataUpdate(idu.m_DeviceData, DeviceDataUpdateAction.DeleteIndoor_FromProject);
        }

        public void DelProjectIDUUnConnectedIndoor(Guid iduGuid)
        {
            SystemIDU target = m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == iduGuid);
            if (target != null)
            {
                m_ProjectIDUUnConnected.Remove(target);
            }
        }

        /// <summary>
        /// 室内机已加入系统，从未连接列表中移出
        /// </summary>
        public void MoveIDU_ProjectToSystem(SystemIDU idu)
        {
            SystemIDU target = m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == idu.m_GuidSelf);
            if (target != null)
            {
                m_ProjectIDUUnConnected.Remove(target);
                // The event is raised only when the unit was actually in the list. Calling this
                // for a unit that is not there does nothing.
                OnDeviceDataUpdate(idu.m_DeviceData, DeviceDataUpdateAction.MoveIndoor_ProjectToSystem);
            }
        }

        /// <summary>
        /// 复制系统的室内机：设备数据重新关联到复制出的系统
        /// </summary>
        public void MoveCopyIDU_ProjectToSystem(SystemIDU idu)
        {
            // The indoor unit's m_Guid_Sys must already point to the copied system, and
            // m_DeviceData must be non-null, because it is dereferenced here.
            idu.m_DeviceData.m_SysGuid = idu.m_Guid_Sys;
            MoveIDU_ProjectToSystem(idu);
        }

        /// <summary>
        /// 室内机已从系统移出，放回未连接列表
        /// </summary>
        public void MoveIDU_SystemToProject(SystemIDU idu)
        {
            // The event is raised even when the unit was already in the list, so the canvas is
            // notified either way.
            if (!m_ProjectIDUUnConnected.Any(item => item.m_GuidSelf == idu.m_GuidSelf))
            {
                m_ProjectIDUUnConnected.Add(idu);
            }
            OnDeviceDataUpdate(idu.m_DeviceData, DeviceDataUpdateAction.MoveIndoor_SystemToProject);
        }

        /// <summary>
        /// 工程中所有室内机（未连接的和各系统的）
        /// </summary>
        public List<SystemIDU> GetTotalProjectIDU()
        {
            // The method returns a new list: unconnected units first, then each system's units in
            // system order. Changing this list does not change the project.
            List<SystemIDU> list = m_ProjectIDUUnConnected.ToList();
            foreach (ProjectSystem system in m_ProjectSystem)
            {
                list.AddRange(system.m_SysIDU);
            }
            return list;
        }

        /// <summary>
        /// 各系统的新风机，键为系统Guid
        /// </summary>
        public Dictionary<string, List<SystemIDU>> GetTotalProjectXRZ()
        {
            // The keys are system Guids as strings. ToDictionary throws if two systems share a
            // Guid.
            return m_ProjectSystem.ToDictionary(system => system.m_GuidSelf.ToString(), system => system.m_SysXRZ.ToList());
        }
        #endregion

        #region 建筑树、系统树
        public void InitBuildTree(string buildName, string floorName, string roomName, string defLayerName, string toolLayerName)
        {
            m_BuildTree.InitBuildTree(buildName, floorName, roomName, defLayerName, toolLayerName);
        }

        public void InitNotConnectFloor(string NotConnectDevcie)
        {
            m_SystemTree.InitNotConnectFloor(NotConnectDevcie);
        }

        public BuildFloor GetFloor(Guid floorGuid)
        {
            return m_BuildTree.GetFloor(floorGuid);
        }

        public void AddFloorToNotConnectedList(SystemFloor systemFloor)
        {
            m_SystemTree.AddFloorToNotConnectedList(systemFloor);
        }

        public void DeleteFloor(Guid floorGuid)
        {
            m_SystemTree.DeleteFloor(floorGuid);
        }

        public void AddSystem(VRFModel.Canvas.System system)
        {
            m_SystemTree.AddSystem(system);
        }

        public void EditSysten(DeviceData device)
        {
            m_SystemTree.EditSystem(device);
        }

        public void DeleteSystem(Guid sysGuid)
        {
            m_SystemTree.DeleteSystem(sysGuid);
        }

        public void BindingSystemFloor(SystemFloor systemFloor)
        {
            m_SystemTree.AddSystemFloor(systemFloor);
        }

        public void EditSystemFloorName(Guid floorGuid, string name)
        {
            // The method searches both the undeployed floors and every system's floors, and it
            // renames every match, because one building floor can appear under several systems.
            // Entries with no BuildFloor are skipped.
            foreach (SystemFloor floor in m_SystemTree.UndeployedDevices.Concat(m_SystemTree.SystemList.SelectMany(sys => sys.FloorList)))
            {
                if (floor.FloorGuid == floorGuid && floor.BuildFloor != null)
                {
                    floor.BuildFloor.Name = name;
                }
            }
        }

        public void DeleteSystemFloor(Guid sysGuid, Guid floorGuid)
        {
            m_SystemTree.DeleteSystemFloor(sysGuid, floorGuid);
        }

        /// <summary>
        /// 删除系统在该楼层的立管
        /// </summary>
        public void DeleteFloorVerticalPipe(Guid sysGuid, Guid floorGuid)
        {
            ProjectSystem system = m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysGuid);
            VerticalPipe vpipe = system?.GetFloorVerticalPipe(floorGuid);
            // If the system is missing, or it has no vertical pipe on that floor, nothing is
            // removed.
            if (vpipe != null)
            {
                system.RemoveVerticalPipe(vpipe.m_DeviceData.m_DeviceGuid);
            }
        }

        public void AddDevice(DeviceData device)
        {
            m_SystemTree.AddDevice(device);
        }

        public void EditDevice(DeviceData device)
        {
            m_SystemTree.EditDevice(device);
        }

        public void DeleteDevice(Guid sysGuid, Guid floorGuid, Guid deviceGuid, bool IsKeepInSystem)
        {
            m_SystemTree.DeleteDevice(sysGuid, floorGuid, deviceGuid, IsKeepInSystem);
        }

        public void DelSystemIndoor(DeviceData device)
        {
            m_SystemTree.DelSystemIndoor(device);
        }

        public void DragMoveDevice(SystemFloor source, SystemFloor target, Guid device)
        {
            m_SystemTree.DragMoveDevice(source, target, device);
        }
        #endregion

        #region 画布立管
        private Dictionary<Guid, DeviceVm> CanvasDevices
        {
            get
            {
                // The dictionary is created lazily, because the field is null after
                // deserialization.
                if (_CanvasDevices == null)
                {
                    _CanvasDevices = new Dictionary<Guid, DeviceVm>();
                }
                return _CanvasDevices;
            }
        }

        /// <summary>
        /// 画布上的立管设备
        /// </summary>
        public DeviceVm GetDevice(Guid deviceGuid)
        {
            DeviceVm device;
            // TryGetValue leaves device null when the Guid is not cached, so the method returns
            // null for an unknown pipe.
            CanvasDevices.TryGetValue(deviceGuid, out device);
            return device;
        }

        /// <summary>
        /// 按室外机方向设置立管的上游立管；IsRecursion时同时更新上下层的立管
        /// </summary>
        public void SetVerticalPipeUpstreamDev(ProjectSystem system, DeviceVmVerticalPipe vmPipe, bool IsRecursion = false)
        {
            // The pipe is cached, or replaces an earlier entry with the same Guid, before the
            // system's outdoor-unit status is updated and its upstream link is set.
            CanvasDevices[vmPipe.m_DeviceData.m_DeviceGuid] = vmPipe;
            system.UpdataVerticalPipeOduStatus();
            SetUpstreamDev(system, vmPipe);
            if (IsRecursion)
            {
                // Following m_FloorVerPipeUp until null reaches every pipe above, and the next
                // loop reaches every pipe below. The pipes in these chains are updated but not
                // added to the cache.
                for (DeviceVmVerticalPipe up = vmPipe.m_FloorVerPipeUp; up != null; up = up.m_FloorVerPipeUp)
                {
                    SetUpstreamDev(system, up);
                }
                for (DeviceVmVerticalPipe down = vmPipe.m_FloorVerPipeDown; down != null; down = down.m_FloorVerPipeDown)
                {
                    SetUpstreamDev(system, down);
                }
            }
        }

        private void SetUpstreamDev(ProjectSystem system, DeviceVmVerticalPipe vmPipe)
        {
            VerticalPipe vpipe = system.GetVerticalPipe(vmPipe.m_DeviceData.m_DeviceGuid);
            // A pipe that the system model does not know keeps its current upstream device.
            if (vpipe == null)
            {
                return;
            }
            switch (vpipe.m_OutdoorDirection)
            {
                case OutdoorDirection.ToUp:
                    vmPipe.m_UpstreamDev = vmPipe.m_FloorVerPipeUp;
                    break;
                case OutdoorDirection.ToDown:
                    vmPipe.m_UpstreamDev = vmPipe.m_FloorVerPipeDown;
                    break;
                default:
                    // With any other direction, only an upstream that is a vertical pipe is
                    // cleared. An upstream device of another kind is left as it is.
                    if (vmPipe.m_UpstreamDev is DeviceVmVerticalPipe)
                    {
                        vmPipe.m_UpstreamDev = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// 立管从画布删除后，其余立管重新按室外机方向连接
        /// </summary>
        public void UpdateVerticalPipeDisConnect(ProjectSystem system, DeviceVmVerticalPipe vmPipe)
        {
            // Removing a Guid that is not cached is harmless. The outdoor-unit status is still
            // recomputed for the pipes that remain.
            CanvasDevices.Remove(vmPipe.m_DeviceData.m_DeviceGuid);
            system.UpdataVerticalPipeOduStatus();
        }
        #endregion
    }
}
