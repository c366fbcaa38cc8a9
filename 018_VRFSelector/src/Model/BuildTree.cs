/*
 * View models for two UI trees. The building tree runs buildings → floors → rooms and is built
 * from project Build, BuildFloor and Room data. The system tree runs systems → system floors →
 * devices, with a separate list of floors for devices that belong to no system. Node constructors
 * copy values out of the project objects; Getdata and CloneBaseInfo produce detached copies for
 * editing, and Updata writes edited values back onto nodes. All lookups are linear searches by
 * Guid, add methods drop duplicates and ignore a missing parent, and room–indoor-unit links are
 * kept in step across room nodes, project rooms and each unit's room context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFSelectionCanvas.Model;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFSelectionCanvas;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.DrawingModel;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.Model
{
    /// <summary>
    /// 建筑树（界面）：项目 BuildTreeModel 的视图副本，节点只带基本信息，改动经 Getdata() 交回项目树
    /// </summary>
    public class BuildTree : BaseViewModel
    {
        private ObservableCollection<BuildNode> buildList = new ObservableCollection<BuildNode>();

        public ObservableCollection<BuildNode> BuildList
        {
            get { return buildList; }
            set { UpdateProperty(ref buildList, value, "BuildList"); }
        }

        /// <summary>
        /// Children returns the same collection object as BuildList; BuildNode and BuildFloorNode
        /// expose Children for floors and rooms the same way, so every level has one common
        /// property name.
        /// </summary>
        public ObservableCollection<BuildNode> Children
        {
            get { return BuildList; }
        }

        /// <summary>
        /// The new BuildNode builds floor and room nodes from the Build's lists, so a whole
        /// building subtree is added at once.
        /// </summary>
        public void AddBuild(Build build)
        {
            AddBuidNode(new BuildNode(build));
        }

        public void AddBuidNode(BuildNode buildNode)
        {
            // A node whose BuildGuid is already present is dropped, and the existing node is kept
            // unchanged.
            if (GetBuildNode(buildNode.BuildGuid) == null)
                BuildList.Add(buildNode);
        }

        public void AddFloorNode(BuildFloorNode floorNode)
        {
            BuildNode build = GetBuildNode(floorNode.BuildGuid);
            // GetFloorNode searches every building, so a floor Guid already used under another
            // building also blocks the add; a floor whose building is not in the tree is ignored.
            if (build != null && GetFloorNode(floorNode.FloorGuid) == null)
            {
                // ParentNode is pointed at the node found in this tree, which replaces any parent
                // the floor node carried in.
                floorNode.ParentNode = build;
                build.FloorList.Add(floorNode);
            }
        }

        public void AddRoomNode(RoomNode roomNode)
        {
            BuildFloorNode floor = GetFloorNode(roomNode.m_FloorGuid);
            // Only the room's floor Guid is used to place it; its building Guid is not checked,
            // and the duplicate check covers all rooms in the tree.
            if (floor != null && GetRoomNode(roomNode.m_RoomGuid) == null)
            {
                floor.RoomList.Add(roomNode);
            }
        }

        public BuildNode GetBuildNode(Guid bid)
        {
            return BuildList.FirstOrDefault(item => item.BuildGuid == bid);
        }

        public BuildFloorNode GetFloorNode(Guid fid)
        {
            // Buildings are searched in order and the first matching floor wins; null when no
            // building has it.
            foreach (var build in BuildList)
            {
                var floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                    return floor;
            }
            return null;
        }

        public BuildFloorNode GetBuildFloorNode(Guid fid)
        {
            return GetFloorNode(fid);
        }

        public RoomNode GetRoomNode(Guid rid)
        {
            return GetAllRoomNode().FirstOrDefault(item => item.m_RoomGuid == rid);
        }

        private IEnumerable<RoomNode> GetAllRoomNode()
        {
            // Lazy flattening over all buildings and floors; it is re-evaluated on each
            // enumeration, so it reflects the current tree.
            return BuildList.SelectMany(b => b.FloorList).SelectMany(f => f.RoomList);
        }

        public BuildFloorNode GetFloorNodeFromCanvas(VmSelectionCanvas vmCanvas)
        {
            // Returns the first floor whose m_Canvas equals the given view canvas, or null.
            return BuildList.SelectMany(b => b.FloorList).FirstOrDefault(f => f.m_Canvas == vmCanvas);
        }

        public VmSelectionCanvas GetVmCanvasFromFloor(Guid fid)
        {
            var floor = GetFloorNode(fid);
            return floor == null ? null : floor.m_Canvas;
        }

        /// <summary>
        /// Removing the building node also removes its floors and rooms from the view; project data
        /// is not touched here.
        /// </summary>
        public void DeleteBuild(Guid bid)
        {
            var build = GetBuildNode(bid);
            if (build != null)
                BuildList.Remove(build);
        }

        public void DeleteFloor(Guid bid, Guid fid)
        {
            var build = GetBuildNode(bid);
            if (build != null)
            {
                // The floor is looked up only under the given building; a floor with that Guid
                // under another building stays.
                var floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                    build.FloorList.Remove(floor);
            }
        }

        public void DeleteRoom(RoomNode roomNode)
        {
            var floor = GetFloorNode(roomNode.m_FloorGuid);
            if (floor != null)
            {
                // The match is by the passed node's Guids, so a different RoomNode instance with
                // the same Guids still removes the one held in the tree.
                var room = floor.RoomList.FirstOrDefault(item => item.m_RoomGuid == roomNode.m_RoomGuid);
                if (room != null)
                    floor.RoomList.Remove(room);
            }
        }

        public void SetAllRoomNodeIsCheckBoxStatus(bool isCheckBox)
        {
            // Applies to every room on every floor of every building.
            foreach (var room in GetAllRoomNode())
                room.m_IsCheckBox = isCheckBox;
        }

        public void SetTreeNodeIsExpanded(bool isExpanded)
        {
            // Sets the flag on all three levels: buildings, floors and rooms.
            foreach (var build in BuildList)
            {
                build.IsExpanded = isExpanded;
                foreach (var floor in build.FloorList)
                {
                    floor.IsExpanded = isExpanded;
                    foreach (var room in floor.RoomList)
                        room.IsExpanded = isExpanded;
                }
            }
        }

        public void SetTreeNodeMenuIsVisable(bool isShowMenu)
        {
            // Same three-level walk as SetTreeNodeIsExpanded, for the context-menu flag.
            foreach (var build in BuildList)
            {
                build.IsShowMenu = isShowMenu;
                foreach (var floor in build.FloorList)
                {
                    floor.IsShowMenu = isShowMenu;
                    foreach (var room in floor.RoomList)
                        room.IsShowMenu = isShowMenu;
                }
            }
        }

        /// <summary>
        /// 勾选室内机所在的房间
        /// </summary>
        public void SetRoomCheckStatus(Room room)
        {
            // This only ever sets the check to true; rooms already checked, or checked earlier,
            // are never cleared here.
            if (room == null) return;
            var node = GetRoomNode(room.m_RoomGuid);
            if (node != null)
                node.m_IsChecked = true;
        }

        /// <summary>
        /// 室内机的房间改变后，刷新各房间的室内机列表
        /// </summary>
        public void UpdateRoomIDUList(SystemIDU systemIDU)
        {
            // Each room first loses the unit, then gets it back if the unit's room context lists
            // that room. The unit therefore ends up once in exactly its rooms, at the end of their
            // lists. Example: a unit moved from room A to room B leaves A and is appended to B.
            foreach (var room in GetAllRoomNode())
            {
                // Room infos with a null m_Room are skipped and place the unit in no room.
                bool inRoom = systemIDU.m_RoomContext.RoomInfos.Any(item => item.m_Room != null && item.m_Room.m_RoomGuid == room.m_RoomGuid);
                var old = room.m_IDUList.FirstOrDefault(item => item.m_GuidSelf == systemIDU.m_GuidSelf);
                if (old != null)
                    room.m_IDUList.Remove(old);
                if (inRoom)
                    room.m_IDUList.Add(systemIDU);
            }
        }

        /// <summary>
        /// 房间内的室内机改为所选的室内机（项目中的房间与室内机同时更新）
        /// </summary>
        public void UpdateRoomIDUList(RoomNode roomNode, ObservableCollection<IDUNodex> iduSelected)
        {
            // The project room is looked up through the current project's build tree by the node's
            // three Guids; if it is not found, nothing changes, not even the node's own list.
            Room room = ProjectHelper.GetCurrProject().m_BuildTree.GetRoom(roomNode.m_BuildGuid, roomNode.m_FloorGuid, roomNode.m_RoomGuid);
            if (room == null) return;
            // ToList takes a snapshot because the loop removes from m_IDUList, and changing an
            // ObservableCollection while enumerating it throws InvalidOperationException.
            foreach (var idu in roomNode.m_IDUList.ToList())
            {
                // A unit missing from the selection is unlinked in three places: the project room,
                // the unit's own room context, and this node's list.
                if (iduSelected.FirstOrDefault(item => item.m_SystemIDU.m_GuidSelf == idu.m_GuidSelf) == null)
                {
                    room.RemoveIDU(idu.m_GuidSelf);
                    idu.m_RoomContext.DelRoom(room.m_RoomGuid);
                    roomNode.m_IDUList.Remove(idu);
                }
            }
            // Selected units not yet in the node are linked in the same three places. Example: the
            // node holds {A, B} and the selection is {B, C}, so A is removed, C is added, and B is
            // left as it is.
            foreach (var item in iduSelected)
            {
                SystemIDU idu = item.m_SystemIDU;
                if (roomNode.m_IDUList.FirstOrDefault(m => m.m_GuidSelf == idu.m_GuidSelf) == null)
                {
                    room.AddIDU(idu.m_GuidSelf);
                    idu.m_RoomContext.AddRoom(idu.m_GuidSelf, room);
                    roomNode.m_IDUList.Add(idu);
                }
            }
            // Runs once after both passes, so it sees the final unit list.
            roomNode.InitRoomIndoor();
        }
    }

    /// <summary>
    /// 建筑节点
    /// </summary>
    public class BuildNode : BaseViewModel
    {
        private Guid buildGuid;
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private bool isShowMenu;
        private ObservableCollection<BuildFloorNode> floorList = new ObservableCollection<BuildFloorNode>();

        /// <summary>
        /// Scalars are copied once, so later changes on the Build are not seen; IsShowMenu starts
        /// false, and each floor node gets this node as its parent.
        /// </summary>
        public BuildNode(Build build)
        {
            buildGuid = build.BuildGuid;
            name = build.Name;
            isSelected = build.IsSelected;
            isExpanded = build.IsExpanded;
            foreach (var floor in build.FloorList)
            {
                floorList.Add(new BuildFloorNode(this, floor));
            }
        }

        /// <summary>
        /// Parameterless constructor, used by CloneBaseInfo to build a copy without floors.
        /// </summary>
        private BuildNode() { }

        public Guid BuildGuid
        {
            get { return buildGuid; }
            set { UpdateProperty(ref buildGuid, value, "BuildGuid"); }
        }

        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value, "Name"); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value, "IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { UpdateProperty(ref isExpanded, value, "IsExpanded"); }
        }

        public bool IsShowMenu
        {
            get { return isShowMenu; }
            set { UpdateProperty(ref isShowMenu, value, "IsShowMenu"); }
        }

        public ObservableCollection<BuildFloorNode> FloorList
        {
            get { return floorList; }
            set { UpdateProperty(ref floorList, value, "FloorList"); }
        }

        public ObservableCollection<BuildFloorNode> Children
        {
            get { return FloorList; }
        }

        public void SetAllNodeShowMenu()
        {
            // Turns the menu flag on for this building and all of its floors and rooms; it never
            // turns them off.
            IsShowMenu = true;
            foreach (var floor in FloorList)
            {
                floor.IsShowMenu = true;
                foreach (var room in floor.RoomList)
                    room.IsShowMenu = true;
            }
        }

        public void Updata(Build build)
        {
            // Only the name is taken from the edited Build; Guid, flags and floors stay as they
            // were.
            Name = build.Name;
        }

        /// <summary>
        /// 交给项目树编辑用的建筑数据（只带可编辑的信息）
        /// </summary>
        public Build Getdata()
        {
            // The returned Build carries only the name and Guid, not floors, selection or
            // expansion state.
            Build build = new Build(Name);
            build.BuildGuid = BuildGuid;
            return build;
        }

        /// <summary>
        /// 编辑面板用的副本，不带楼层
        /// </summary>
        public BuildNode CloneBaseInfo()
        {
            // The object initializer writes the backing fields directly, so no property setters
            // run; the copy has an empty floor list and IsSelected and IsExpanded false.
            return new BuildNode { buildGuid = BuildGuid, name = Name, isShowMenu = IsShowMenu };
        }
    }

    /// <summary>
    /// 楼层节点，m_Canvas 为该楼层的画布
    /// </summary>
    public class BuildFloorNode : BaseViewModel
    {
        private Guid buildGuid;
        private Guid floorGuid;
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private bool isShowMenu;
        private bool isLowest;
        private Length floorHeight;
        private Length defRoomHeight;
        private Area2 defRoomArea;
        private VmSelectionCanvas canvas;
        private ObservableCollection<RoomNode> roomList = new ObservableCollection<RoomNode>();

        /// <summary>
        /// Every value is copied from the project floor. A view canvas is built from the floor
        /// canvas's items, layers and system infos when one exists and is left null otherwise, and
        /// each room is wrapped in a RoomNode.
        /// </summary>
        public BuildFloorNode(BuildNode parentNode, BuildFloor floor)
        {
            ParentNode = parentNode;
            buildGuid = floor.BuildGuid;
            floorGuid = floor.FloorGuid;
            name = floor.Name;
            isSelected = floor.IsSelected;
            isExpanded = floor.IsExpanded;
            isLowest = floor.IsLowest;
            floorHeight = floor.m_FloorHeight;
            defRoomHeight = floor.m_DefRoomHeight;
            defRoomArea = floor.m_DefRoomArea;
            if (floor.m_Canvas != null)
            {
                canvas = new VmSelectionCanvas(floor.m_Canvas.Items, floor.m_Canvas.m_Layers, floor.m_Canvas.m_SystemInfos);
            }
            foreach (var room in floor.RoomList)
            {
                roomList.Add(new RoomNode(room));
            }
        }

        /// <summary>
        /// Parameterless constructor, used by CloneBaseInfo.
        /// </summary>
        private BuildFloorNode() { }

        /// <summary>
        /// ParentNode is a plain property and raises no change notification.
        /// </summary>
        public BuildNode ParentNode { get; set; }

        public Guid BuildGuid
        {
            get { return buildGuid; }
            set { UpdateProperty(ref buildGuid, value, "BuildGuid"); }
        }

        public Guid FloorGuid
        {
            get { return floorGuid; }
            set { UpdateProperty(ref floorGuid, value, "FloorGuid"); }
        }

        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value, "Name"); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value, "IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { UpdateProperty(ref isExpanded, value, "IsExpanded"); }
        }

        public bool IsShowMenu
        {
            get { return isShowMenu; }
            set { UpdateProperty(ref isShowMenu, value, "IsShowMenu"); }
        }

        public bool IsLowest
        {
            get { return isLowest; }
            set
            {
                UpdateProperty(ref isLowest, value, "IsLowest");
                // The value is pushed to every room after the floor's own update. The constructor
                // sets the field directly, so rooms are not touched when the node is built.
                foreach (var room in RoomList)
                    room.IsLowest = value;
            }
        }

        public Length m_FloorHeight
        {
            get { return floorHeight; }
            set { UpdateProperty(ref floorHeight, value, "m_FloorHeight"); }
        }

        public Length m_DefRoomHeight
        {
            get { return defRoomHeight; }
            set { UpdateProperty(ref defRoomHeight, value, "m_DefRoomHeight"); }
        }

        public Area2 m_DefRoomArea
        {
            get { return defRoomArea; }
            set { UpdateProperty(ref defRoomArea, value, "m_DefRoomArea"); }
        }

        public VmSelectionCanvas m_Canvas
        {
            get { return canvas; }
            set { UpdateProperty(ref canvas, value, "m_Canvas"); }
        }

        public ObservableCollection<RoomNode> RoomList
        {
            get { return roomList; }
            set { UpdateProperty(ref roomList, value, "RoomList"); }
        }

        public ObservableCollection<RoomNode> Children
        {
            get { return RoomList; }
        }

        public void Updata(BuildFloor floor)
        {
            // Read all first: each set is saved at once into the project's floor, which may be this one.
            bool isLowest = floor.IsLowest;
            Length floorHeight = floor.m_FloorHeight, defRoomHeight = floor.m_DefRoomHeight;
            Area2 defRoomArea = floor.m_DefRoomArea;
            // Name, IsLowest (which also reaches every room) and the three sizes are updated;
            // Guids, canvas and rooms are left alone.
            Name = floor.Name;
            IsLowest = isLowest;
            m_FloorHeight = floorHeight;
            m_DefRoomHeight = defRoomHeight;
            m_DefRoomArea = defRoomArea;
        }

        /// <summary>
        /// 交给项目树编辑用的楼层数据（只带可编辑的信息）
        /// </summary>
        public BuildFloor Getdata()
        {
            // Canvas and rooms are not included, and all three size values must be non-null
            // because Copy() is called on each, here and in CloneBaseInfo.
            BuildFloor floor = new BuildFloor(BuildGuid, Name, "", "");
            floor.FloorGuid = FloorGuid;
            floor.IsLowest = IsLowest;
            floor.m_FloorHeight = m_FloorHeight.Copy();
            floor.m_DefRoomHeight = m_DefRoomHeight.Copy();
            floor.m_DefRoomArea = m_DefRoomArea.Copy();
            return floor;
        }

        public BuildFloorNode CloneBaseInfo()
        {
            // The clone shares ParentNode with this node but has no canvas and no rooms, with
            // IsSelected and IsExpanded false; fields are set directly, so IsLowest is not pushed
            // to any room.
            return new BuildFloorNode
            {
                ParentNode = ParentNode, buildGuid = BuildGuid, floorGuid = FloorGuid, name = Name, isLowest = IsLowest, isShowMenu = IsShowMenu,
                floorHeight = m_FloorHeight.Copy(),
                defRoomHeight = m_DefRoomHeight.Copy(),
                defRoomArea = m_DefRoomArea.Copy()
            };
        }
    }

    /// <summary>
    /// 房间中的一台室内机（房间面板的列表行）
    /// </summary>
    public class RoomIndoor : BaseViewModel
    {
        private bool isChecked;

        /// <summary>
        /// The unit and room info are fixed after construction through private setters; only
        /// m_IsChecked changes later.
        /// </summary>
        public RoomIndoor(SystemIDU idu, RoomInfo roomInfo)
        {
            m_IDU = idu;
            m_RoomInfo = roomInfo;
        }

        public SystemIDU m_IDU { get; private set; }

        public RoomInfo m_RoomInfo { get; private set; }

        public bool m_IsChecked
        {
            get { return isChecked; }
            set { UpdateProperty(ref isChecked, value, "m_IsChecked"); }
        }
    }

    /// <summary>
    /// 系统树（界面）：项目 SystemTreeModel 的节点视图
    /// </summary>
    public class SystemTree : BaseViewModel
    {
        /// <summary>
        /// Floors holding devices that are in no system; several methods fall back to its first
        /// entry when no better floor is found.
        /// </summary>
        private ObservableCollection<SystemFloorNode> undeployedDevices = new ObservableCollection<SystemFloorNode>();
        private ObservableCollection<SystemNode> systemList = new ObservableCollection<SystemNode>();

        public ObservableCollection<SystemFloorNode> UndeployedDevices
        {
            get { return undeployedDevices; }
            set { UpdateProperty(ref undeployedDevices, value, "UndeployedDevices"); }
        }

        public ObservableCollection<SystemNode> SystemList
        {
            get { return systemList; }
            set { UpdateProperty(ref systemList, value, "SystemList"); }
        }

        /// <summary>
        /// 未连接设备的总楼层（第一个）
        /// </summary>
        public SystemFloorNode GetUndeployedDevices()
        {
            // Null when the list is empty.
            return UndeployedDevices.FirstOrDefault();
        }

        public void AddFloorToNotConnectedList(SystemFloorNode floorNode)
        {
            // Duplicates are dropped by FloorGuid, so a second node for the same floor is ignored.
            if (UndeployedDevices.FirstOrDefault(item => item.FloorGuid == floorNode.FloorGuid) == null)
                UndeployedDevices.Add(floorNode);
        }

        /// <summary>
        /// 所有系统及未连接列表中该楼层的节点
        /// </summary>
        public List<SystemFloorNode> GetAllFloorNode(Guid floorGuid)
        {
            // The undeployed list comes first, then systems in order; one floor Guid can appear
            // once in the undeployed list and once in each system.
            List<SystemFloorNode> list = UndeployedDevices.Where(item => item.FloorGuid == floorGuid).ToList();
            foreach (var sys in SystemList)
                list.AddRange(sys.FloorList.Where(item => item.FloorGuid == floorGuid));
            return list;
        }

        public void DeleteFloor(Guid floorGuid)
        {
            var floor = UndeployedDevices.FirstOrDefault(item => item.FloorGuid == floorGuid);
            if (floor != null)
                UndeployedDevices.Remove(floor);
            // The floor is removed from the undeployed list and from every system that has it.
            foreach (var sys in SystemList)
                sys.DeleteSystemFloor(floorGuid);
        }

        public void AddSystem(VRFModel.Canvas.System system)
        {
            SystemNode node = new SystemNode(system);
            // Each system floor is wrapped without a BuildFloorNode, so its name comes from the
            // system floor's BuildFloor, or is empty. The system's Guid is not checked for
            // duplicates.
            foreach (var floor in system.FloorList)
                node.FloorList.Add(new SystemFloorNode(floor, null));
            SystemList.Add(node);
        }

        public SystemNode GetSystemNode(Guid sysID)
        {
            return SystemList.FirstOrDefault(item => item.SystemGuid == sysID);
        }

        public void DeleteSystem(Guid sysID)
        {
            var system = GetSystemNode(sysID);
            if (system != null)
                SystemList.Remove(system);
        }

        /// <summary>
        /// 系统楼层节点；floorGuid 为 Guid.Empty 时取系统的未连接楼层，sysID 为 Guid.Empty 时取未连接列表中的楼层
        /// </summary>
        public SystemFloorNode GetSystemFloorNode(Guid sysID, Guid floorGuid)
        {
            // Guid.Empty as sysID selects the undeployed list; otherwise an unknown system gives
            // null, as does a floor the system lacks.
            if (sysID == Guid.Empty)
                return UndeployedDevices.FirstOrDefault(item => item.FloorGuid == floorGuid);
            var system = GetSystemNode(sysID);
            if (system == null)
                return null;
            return system.FloorList.FirstOrDefault(item => item.FloorGuid == floorGuid);
        }

        /// <summary>
        /// 绑定系统和楼层
        /// </summary>
        public void BindingSystemFloor(SystemFloorNode systemFloorNode)
        {
            // A known system gets the floor unless it already has that FloorGuid. An unknown
            // SystemGuid, including Guid.Empty, sends the floor to the undeployed list.
            var system = GetSystemNode(systemFloorNode.SystemGuid);
            if (system != null)
            {
                if (system.FloorList.FirstOrDefault(item => item.FloorGuid == systemFloorNode.FloorGuid) == null)
                    system.FloorList.Add(systemFloorNode);
            }
            else
            {
                AddFloorToNotConnectedList(systemFloorNode);
            }
        }

        public void EditSystemFloorName(Guid floorGuid, string name)
        {
            // Renames every node of that floor, across the undeployed list and all systems.
            foreach (var floor in GetAllFloorNode(floorGuid))
                floor.Name = name;
        }

        public void DeleteSystemFloor(Guid sysID, Guid floorID)
        {
            var system = GetSystemNode(sysID);
            if (system != null)
                system.DeleteSystemFloor(floorID);
        }

        private IEnumerable<SystemFloorNode> GetAllSystemFloor()
        {
            // Lazy sequence over undeployed floors first, then each system's floors in order.
            return UndeployedDevices.Concat(SystemList.SelectMany(item => item.FloorList));
        }

        /// <summary>
        /// 设备所在的系统楼层节点
        /// </summary>
        public SystemFloorNode GetDeviceFloor(DeviceData device)
        {
            if (device == null) return null;
            // Returns the first floor, in GetAllSystemFloor order, whose device list holds this
            // Guid, or null.
            return GetAllSystemFloor().FirstOrDefault(floor => floor.DeviceList.Any(item => item.DeviceGuid == device.m_DeviceGuid));
        }

        /// <summary>
        /// 系统中设备所在楼层的ID
        /// </summary>
        public Guid GetDeviceNodeFloor(Guid systemGuid, Guid deviceGuid)
        {
            // Guid.Empty or an unknown system means the undeployed list is searched; Guid.Empty is
            // returned when no floor there holds the device.
            IEnumerable<SystemFloorNode> floors = systemGuid == Guid.Empty || GetSystemNode(systemGuid) == null
                ? UndeployedDevices : GetSystemNode(systemGuid).FloorList;
            var floor = floors.FirstOrDefault(f => f.DeviceList.Any(item => item.DeviceGuid == deviceGuid));
            return floor == null ? Guid.Empty : floor.FloorGuid;
        }

        /// <summary>
        /// 该楼层画布上各设备在系统树中所在的楼层节点（撤销/重做时一起恢复）
        /// </summary>
        public Dictionary<Guid, SystemFloorNode> GetAllDeviceFloorLocation(Guid floorGuid)
        {
            Dictionary<Guid, SystemFloorNode> dic = new Dictionary<Guid, SystemFloorNode>();
            foreach (var floor in GetAllSystemFloor())
            {
                foreach (var device in floor.DeviceList)
                {
                    // Devices are selected by their own DeviceData floor Guid, not by the node
                    // they sit under. The first occurrence wins, so a device found in an
                    // undeployed floor before a system floor is recorded under the undeployed one.
                    if (device.FloorGuid == floorGuid && !dic.ContainsKey(device.DeviceGuid))
                        dic.Add(device.DeviceGuid, floor);
                }
            }
            return dic;
        }

        /// <summary>
        /// 添加设备：放入所属系统的对应楼层（没有时为系统第一个楼层），未连接的放入未连接列表
        /// </summary>
        public void AddDevice(DeviceData device)
        {
            // Every existing node of this device is removed first, so the device ends up at most
            // once in the tree.
            ClearTheSameDevice(device.m_DeviceGuid);
            var system = GetSystemNode(device.m_SysGuid);
            if (system != null)
            {
                // The floor falls back to the system's first floor when no Guid matches. If the
                // system has no floors, the device, already cleared above, ends up nowhere.
                var floor = system.FloorList.FirstOrDefault(item => item.FloorGuid == device.m_FloorGuid) ?? system.FloorList.FirstOrDefault();
                if (floor != null)
                    floor.AddDevice(device);
            }
            else
            {
                // The same fallback is used within the undeployed list; with that list empty the
                // device is dropped.
                var floor = UndeployedDevices.FirstOrDefault(item => item.FloorGuid == device.m_FloorGuid) ?? UndeployedDevices.FirstOrDefault();
                if (floor != null)
                    floor.AddDevice(device);
            }
        }

        /// <summary>
        /// 编辑设备（外机同时改系统名称）
        /// </summary>
        public void EditSysDevice(DeviceData device)
        {
            var system = GetSystemNode(device.m_SysGuid);
            // Only an outdoor unit renames its system.
            if (system != null && device.m_BlockType == VRFSelectionCanvas.Enum.BlockType.Outdoor)
                system.Name = device.m_Name;
            // The first node found gets the new DeviceData and the method stops. Only when no node
            // exists and the system is known is the device added; an unknown system with no node
            // changes nothing further.
            foreach (var floor in GetAllSystemFloor())
            {
                var node = floor.DeviceList.FirstOrDefault(item => item.DeviceGuid == device.m_DeviceGuid);
                if (node != null)
                {
                    node.DeviceData = device;
                    return;
                }
            }
            if (system != null)
                AddDevice(device);
        }

        /// <summary>
        /// 删除设备：IsKeepInSystem 时留在系统的未连接楼层，否则移到未连接列表
        /// </summary>
        public void DeleteSysDevice(Guid sysID, Guid floorID, Guid deviceID, bool IsKeepInSystem)
        {
            var system = GetSystemNode(sysID);
            if (system != null)
            {
                var floor = system.FloorList.FirstOrDefault(item => item.FloorGuid == floorID);
                // Nothing happens when the floor or the device is not found in that system.
                if (floor == null) return;
                DeviceNode node = floor.DeleteDevice(deviceID);
                if (node == null) return;
                // With IsKeepInSystem and a non-empty device floor Guid, the node moves to the
                // system's first floor; otherwise it goes to the first undeployed floor, or is
                // dropped when that list is empty.
                if (node.FloorGuid != Guid.Empty && IsKeepInSystem && system.FloorList.Count > 0)
                    system.FloorList[0].DeviceList.Add(node);
                else if (UndeployedDevices.Count > 0)
                    UndeployedDevices[0].DeviceList.Add(node);
            }
            else
            {
                // With no such system and IsKeepInSystem false, the device is removed from the
                // first undeployed floor that holds it. If IsKeepInSystem is true, or no floor
                // matched, removal is tried on the first undeployed floor only.
                if (!IsKeepInSystem)
                {
                    foreach (var floor in UndeployedDevices)
                    {
                        if (floor.DeleteDevice(deviceID) != null)
                            return;
                    }
                }
                if (UndeployedDevices.Count > 0)
                    UndeployedDevices[0].DeleteDevice(deviceID);
            }
        }

        public void DelSystemIndoor(DeviceData deviceData)
        {
            // Only the first node found is removed; later duplicates, if any, remain.
            foreach (var floor in GetAllSystemFloor())
            {
                if (floor.DeleteDevice(deviceData.m_DeviceGuid) != null)
                    return;
            }
        }

        public void DragMoveDevice(SystemFloorNode source, SystemFloorNode target, Guid device)
        {
            // Does nothing when either floor is null or both are the same node.
            if (source == null || target == null || source == target) return;
            DeviceNode node = source.DeleteDevice(device);
            if (node != null)
            {
                // The floor Guid is written onto the shared DeviceData, so the node's FloorGuid
                // follows the move; its system Guid is unchanged.
                node.DeviceData.m_FloorGuid = target.FloorGuid;
                target.DeviceList.Add(node);
            }
        }

        private void ClearTheSameDevice(Guid deviceGuid)
        {
            // Deletes every copy of the device from every floor in the tree.
            foreach (var floor in GetAllSystemFloor().ToList())
                floor.DeleteDevice(deviceGuid);
        }
    }

    /// <summary>
    /// 系统节点（检查提示 m_Mes 来自 MessageNode）
    /// </summary>
    public class SystemNode : MessageNode
    {
        private Guid systemGuid;
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private ObservableCollection<SystemFloorNode> floorList = new ObservableCollection<SystemFloorNode>();

        /// <summary>
        /// Floors are not copied here; AddSystem fills FloorList after construction.
        /// </summary>
        public SystemNode(VRFModel.Canvas.System system)
        {
            systemGuid = system.SystemGuid;
            name = system.Name;
            isSelected = system.IsSelected;
            isExpanded = system.IsExpanded;
        }

        public Guid SystemGuid
        {
            get { return systemGuid; }
            set { UpdateProperty(ref systemGuid, value, "SystemGuid"); }
        }

        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value, "Name"); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value, "IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { UpdateProperty(ref isExpanded, value, "IsExpanded"); }
        }

        public ObservableCollection<SystemFloorNode> FloorList
        {
            get { return floorList; }
            set { UpdateProperty(ref floorList, value, "FloorList"); }
        }

        public void DeleteSystemFloor(Guid floorID)
        {
            // Only the first floor with that Guid is removed.
            var floor = FloorList.FirstOrDefault(item => item.FloorGuid == floorID);
            if (floor != null)
                FloorList.Remove(floor);
        }
    }

    /// <summary>
    /// 系统中的楼层节点（或未连接设备楼层）
    /// </summary>
    public class SystemFloorNode : BaseViewModel
    {
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private ObservableCollection<DeviceNode> deviceList = new ObservableCollection<DeviceNode>();

        public SystemFloorNode(SystemFloor systemFloor, BuildFloorNode floorNode)
        {
            m_SystemFloor = systemFloor;
            m_FloorNode = floorNode;
            // The name comes from the building floor node when one is given, else from the system
            // floor's BuildFloor, else "". It is copied once and changed later only by assigning
            // Name, as EditSystemFloorName does.
            name = floorNode != null ? floorNode.Name : (systemFloor.BuildFloor != null ? systemFloor.BuildFloor.Name : "");
            isSelected = systemFloor.IsSelected;
            isExpanded = systemFloor.IsExpanded;
            // Each device is wrapped in a new DeviceNode holding the same DeviceData.
            foreach (var device in systemFloor.DeviceList)
                deviceList.Add(new DeviceNode(device));
        }

        public SystemFloor m_SystemFloor { get; private set; }

        public BuildFloorNode m_FloorNode { get; private set; }

        /// <summary>
        /// SystemGuid, FloorGuid and TreeNodeType are read live from m_SystemFloor and have no
        /// setters.
        /// </summary>
        public Guid SystemGuid
        {
            get { return m_SystemFloor.SystemGuid; }
        }

        public Guid FloorGuid
        {
            get { return m_SystemFloor.FloorGuid; }
        }

        public TreeNodeType TreeNodeType
        {
            get { return m_SystemFloor.TreeNodeType; }
        }

        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value, "Name"); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value, "IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { UpdateProperty(ref isExpanded, value, "IsExpanded"); }
        }

        public ObservableCollection<DeviceNode> DeviceList
        {
            get { return deviceList; }
            set { UpdateProperty(ref deviceList, value, "DeviceList"); }
        }

        public void AddDevice(DeviceData device)
        {
            // A device already present by Guid is not added a second time.
            if (DeviceList.FirstOrDefault(item => item.DeviceGuid == device.m_DeviceGuid) == null)
                DeviceList.Add(new DeviceNode(device));
        }

        /// <summary>
        /// 移除设备，返回移除的节点（没有时为 null）
        /// </summary>
        public DeviceNode DeleteDevice(Guid deviceID)
        {
            // The first match is removed and returned, so callers such as DragMoveDevice can
            // re-add it elsewhere; null when absent.
            var node = DeviceList.FirstOrDefault(item => item.DeviceGuid == deviceID);
            if (node != null)
                DeviceList.Remove(node);
            return node;
        }
    }

    /// <summary>
    /// 系统树中的设备节点
    /// </summary>
    public class DeviceNode : BaseViewModel
    {
        private DeviceData deviceData;
        private bool isSelected;

        public DeviceNode(DeviceData device)
        {
            deviceData = device;
        }

        public DeviceData DeviceData
        {
            get { return deviceData; }
            set { UpdateProperty(ref deviceData, value, "DeviceData"); }
        }

        /// <summary>
        /// These getters read through DeviceData each time, so replacing DeviceData changes them
        /// all; only the DeviceData setter goes through UpdateProperty.
        /// </summary>
        public Guid DeviceGuid
        {
            get { return DeviceData.m_DeviceGuid; }
        }

        public Guid SystemGuid
        {
            get { return DeviceData.m_SysGuid; }
        }

        public Guid FloorGuid
        {
            get { return DeviceData.m_FloorGuid; }
        }

        public string Name
        {
            get { return DeviceData.m_Name; }
        }

        public TreeNodeType TreeNodeType
        {
            // Outdoor blocks map to DeviceOdu and every other block type to DeviceIdu.
            get { return DeviceData.m_BlockType == VRFSelectionCanvas.Enum.BlockType.Outdoor ? TreeNodeType.DeviceOdu : TreeNodeType.DeviceIdu; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value, "IsSelected"); }
        }
    }
}
