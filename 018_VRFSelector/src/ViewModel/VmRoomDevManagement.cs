/*
 * Keeps a view-model copy of the project's building, floor and room tree in step with the project
 * model, and tracks which indoor units the selected room holds. The constructor builds the copy
 * from the current project's model tree and subscribes to that model tree's update event. On each
 * update whose ids resolve to a model item, the handler adds, deletes, edits or reorders the
 * matching node, building a new node first when the copy has none. InitIDUSelected copies a room's
 * units into m_IDUSelected. InitIDUNodex then groups every project unit by system and ticks those
 * already selected, so InitIDUSelected must run first. IDUSelectedChange edits that selection as
 * boxes change, and other methods search the floors' canvases by system or device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFProject.Canvas;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.DrawingModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;

namespace VRFSelector.ViewModel
{
    public class VmRoomDevManagement : BaseViewModel
    {
        private Indoor IDU;
        private BuildTree BuildTree;
        private object _SelectNode;
        private object _OldSelectNode;
        private object designPanlSelectNode;
        /// <summary>
        /// Set from IsShowCheckBox in the constructor, so the device panel starts shown exactly
        /// when room check boxes are shown.
        /// </summary>
        private bool IsShowDevPanl = false;
        /// <summary>
        /// Rows for the units of the selected room; each row is named after its system's outdoor
        /// unit, or the W30016 text when the unit has no system.
        /// </summary>
        private ObservableCollection<IDUNodex> IDUSelected;
        private IDUNodex IDUNodex;

        /// <summary>
        /// The three flags are applied to the tree built here; nodes the update handler creates
        /// later set their own menu and check-box flags instead.
        /// </summary>
        public VmRoomDevManagement(bool IsShowCheckBox, bool TreeIsExpand, bool IsShowMenu)
        {
            m_IDUSelected = new ObservableCollection<IDUNodex>();
            m_BuildTree = GetBuildTree(ProjectHelper.GetCurrProject().m_BuildTree);
            m_BuildTree.SetAllRoomNodeIsCheckBoxStatus(IsShowCheckBox);
            m_BuildTree.SetTreeNodeIsExpanded(TreeIsExpand);
            m_BuildTree.SetTreeNodeMenuIsVisable(IsShowMenu);
            m_IsShowDevPanl = IsShowCheckBox;
            // The handler is attached to the project model's tree, not to m_BuildTree, so changes
            // made to the model reach this view-model copy.
            ProjectHelper.GetCurrProject().m_BuildTree.BuildTreeUpdateEvent += new VRFProject.Canvas.BuildTreeModel.BuildTreeUpdateDelegate(M_BuildTree_BuildTreeUpdateEvent);
        }

        /// <summary>
        /// Mirrors one model change into m_BuildTree: the three ids locate the changed item, its
        /// runtime type picks the building, floor or room branch, and nodeAction picks the
        /// operation. When the copy has no node for the item, one is built from the model item,
        /// which is what Add needs.
        /// </summary>
        private void M_BuildTree_BuildTreeUpdateEvent(Guid bid, Guid fid, Guid rid, TreeNodeAction nodeAction)
        {
            var item = ProjectHelper.GetCurrProject().m_BuildTree.GetBuildTreeNode(bid, fid, rid);
            if (item != null)
            {
                if (item is VRFModel.Canvas.Build)
                {
                    var build = item as VRFModel.Canvas.Build;
                    BuildNode bn = m_BuildTree.GetBuildNode(build.BuildGuid);
                    // A building node built here gets menus on all of its nodes through
                    // SetAllNodeShowMenu.
                    if (bn == null)
                    {
                        bn = new BuildNode(build);
                        bn.SetAllNodeShowMenu();
                    }
                    switch (nodeAction)
                    {
                        case TreeNodeAction.Add:
                            {
                                m_BuildTree.AddBuidNode(bn);
                                break;
                            }
                        case TreeNodeAction.Delete:
                            {
                                // Deletion goes by guid, so the node found or built above need not
                                // be the instance held in the tree.
                                m_BuildTree.DeleteBuild(bn.BuildGuid);
                                break;
                            }
                        case TreeNodeAction.Edit:
                            {
                                bn.Updata(build);
                                break;
                            }
                        case TreeNodeAction.Up:
                        case TreeNodeAction.Down:
                            {
                                BuidTreeMoveItem(bn, nodeAction);
                                break;
                            }
                    }

                }
                else if (item is VRFModel.Canvas.BuildFloor)
                {

                    var floor = item as VRFModel.Canvas.BuildFloor;
                    BuildFloorNode fn = m_BuildTree.GetFloorNode(floor.FloorGuid);
                    if (fn == null)
                    {
                        // The new floor node is tied to the building node found by the floor's
                        // BuildGuid.
                        fn = new BuildFloorNode(m_BuildTree.GetBuildNode(floor.BuildGuid), floor);
                        fn.IsShowMenu = true;
                    }
                    switch (nodeAction)
                    {
                        case TreeNodeAction.Add:
                            {
                                m_BuildTree.AddFloorNode(fn);
                                break;
                            }
                        case TreeNodeAction.Delete:
                            {
                                // Floor deletion needs both the building guid and the floor guid.
                                m_BuildTree.DeleteFloor(floor.BuildGuid, floor.FloorGuid);
                                break;
                            }
                        case TreeNodeAction.Edit:
                            {
                                fn.Updata(floor);
                                break;
                            }
                        case TreeNodeAction.Up:
                        case TreeNodeAction.Down:
                            {
                                BuidTreeMoveItem(fn, nodeAction);
                                break;
                            }
                    }
                }
                else if (item is VRFModel.Canvas.Room)
                {
                    var room = item as VRFModel.Canvas.Room;
                    RoomNode rn = m_BuildTree.GetRoomNode(room.m_RoomGuid);

                    if (rn == null)
                    {
                        rn = new RoomNode(room);
                        rn.IsShowMenu = true;
                        // New room nodes always show a menu and a check box, whatever flags were
                        // passed to the constructor.
                        rn.m_IsCheckBox = true;
                    }
                    switch (nodeAction)
                    {
                        case TreeNodeAction.Add:
                            {
                                m_BuildTree.AddRoomNode(rn);
                                break;
                            }
                        case TreeNodeAction.Delete:
                            {
                                // Room deletion passes the node itself, unlike building and floor
                                // deletion, which go by guid.
                                m_BuildTree.DeleteRoom(rn);
                                break;
                            }
                        case TreeNodeAction.Edit:
                            {
                                rn.Updata(room);
                                break;
                            }
                        case TreeNodeAction.Up:
                        case TreeNodeAction.Down:
                            {
                                BuidTreeMoveItem(rn, nodeAction);
                                break;
                            }
                    }

                }
            }
        }
        /// <summary>
        /// Setting a unit raises the change and then marks in the tree each room listed in the
        /// unit's RoomContext.RoomInfos; setting null only raises the change.
        /// </summary>
        public Indoor m_IDU
        {
            get
            {
                return IDU;
            }
            set
            {
                UpdateProperty(ref IDU, value, "m_IDU");
                if (m_IDU != null)
                {
                    foreach (var item in m_IDU.RoomContext.RoomInfos)
                    {
                        m_BuildTree.SetRoomCheckStatus(item.m_Room);
                    }
                }
            }
        }

        public BuildTree m_BuildTree
        {
            get
            {
                return BuildTree;
            }
            set
            {
                UpdateProperty(ref BuildTree, value, "m_BuildTree");
            }
        }

        public object m_SelectNode
        {
            get
            {
                return _SelectNode;
            }

            set
            {
                // The outgoing node is saved before the new one is stored, so m_OldSelectNode
                // holds the previous selection; it is overwritten on every set, even when the same
                // node is set again.
                m_OldSelectNode = m_SelectNode;
                UpdateProperty(ref _SelectNode, value, "m_SelectNode");
            }
        }

        public object m_OldSelectNode
        {
            get
            {
                return _OldSelectNode;
            }

            set
            {
                UpdateProperty(ref _OldSelectNode, value, "m_OldSelectNode");
            }
        }

        public object m_DesignPanlSelectNode
        {
            get
            {
                return designPanlSelectNode;
            }

            set
            {
                UpdateProperty(ref designPanlSelectNode, value, "m_DesignPanlSelectNode");
            }
        }

        public bool m_IsShowDevPanl
        {
            get
            {
                return IsShowDevPanl;
            }

            set
            {
                UpdateProperty(ref IsShowDevPanl, value, "m_IsShowDevPanl");
            }
        }

        public ObservableCollection<IDUNodex> m_IDUSelected
        {
            get
            {
                return IDUSelected;
            }

            set
            {
                UpdateProperty(ref IDUSelected, value, "m_IDUSelected");
            }
        }

        public IDUNodex m_IDUNodex
        {
            get
            {
                return IDUNodex;
            }

            set
            {
                UpdateProperty(ref IDUNodex, value, "m_IDUNodex");
            }
        }

        /// <summary>
        /// True only when the tree holds exactly one building; for example, a count of 2 gives
        /// false.
        /// </summary>
        public bool IsTheLastBuild(BuildNode build)
        {
            if (m_BuildTree.BuildList.Count == 1)
            {
               return true;
            }

            return false;
        }

        public bool IsTheLastFloor(BuildFloorNode buildFloor)
        {
           // Finds the floor's building by BuildGuid; an unknown building gives false, and
           // otherwise the result is true only for exactly one floor.
           var bn = m_BuildTree.BuildList.FirstOrDefault(item => item.BuildGuid == buildFloor.BuildGuid);
            if (bn != null && bn.FloorList.Count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitIDUSelected()
        {
            // Runs only when the selected node is a room; for any other selection, including none,
            // the previous list is left as it was. Otherwise the list is cleared and rebuilt from
            // the room's units in order.
            if (m_SelectNode != null && m_SelectNode is RoomNode)
            {
                RoomNode roomNode = m_SelectNode as RoomNode;
                m_IDUSelected.Clear();
                foreach (var item in roomNode.m_IDUList)
                {
                    IDUNodex node = new IDUNodex();
                    node.m_NodeGuid = item.m_GuidSelf;
                    // Guid.Empty in m_Guid_Sys marks a unit that belongs to no system.
                    if (item.m_Guid_Sys != Guid.Empty)
                    {
                        node.m_NodeName = ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item1 => item1.m_GuidSelf == item.m_Guid_Sys).m_ODUName;
                    }
                    else
                    {
                        node.m_NodeName = LanguageHelper.GetControlLanguage("W30016");
                    }
                    node.m_DeviceModel = item.m_IDUInfo.m_strModel;
                    node.m_DevceCustomerModel = item.m_IDUInfo.m_strModelCustomer;
                    node.m_SystemIDU = item;
                    m_IDUSelected.Add(node);
                }
            }
        }

        /// <summary>
        /// Builds a two-level list. m_IDUNodex.m_Devices holds one group per system, named after
        /// its outdoor unit, plus a final W30016 group for units with no system. Each group's
        /// m_Devices holds the unit rows, and each row is named after the unit itself. The tick on
        /// each row comes from m_IDUSelected.
        /// </summary>
        public void InitIDUNodex()
        {
            m_IDUNodex = new IDUNodex();
            m_IDUNodex.m_Devices = new ObservableCollection<IDUNodex>();

            var systemList = ProjectHelper.GetCurrProject().m_ProjectSystem;
            var iduList = ProjectHelper.GetCurrProject().GetTotalProjectIDU();
            // Unassigned units are gathered here and appended only after the loop, so their group
            // comes after every system group and is omitted when it is empty.
            IDUNodex odu = new IDUNodex();

            odu.m_NodeName = LanguageHelper.GetControlLanguage("W30016");
            odu.m_Devices = new ObservableCollection<IDUNodex>();
            foreach (var idu in iduList)
            {
                IDUNodex iduNodex = new IDUNodex();
                iduNodex.m_NodeGuid = idu.m_GuidSelf;
                iduNodex.m_NodeName = idu.m_IDUName;
                iduNodex.m_DeviceModel = idu.m_IDUInfo.m_strModel;
                iduNodex.m_DevceCustomerModel = idu.m_IDUInfo.m_strModelCustomer;
                iduNodex.m_SystemIDU = idu;
                // For example, a unit already in the selected room's list starts ticked; all other
                // units start unticked.
                iduNodex.m_IsChecked = IsIDUSelected(idu.m_GuidSelf);

                if (idu.m_Guid_Sys == Guid.Empty)
                {
                    odu.m_Devices.Add(iduNodex);
                }
                else
                {
                    // Groups are looked up by system guid in the list built so far, so the units
                    // of one system share one group in the order they are met. For example, A(S1),
                    // B(S2), C(S1) gives S1[A, C] and S2[B].
                    var subOdu = m_IDUNodex.m_Devices.FirstOrDefault(item => item.m_NodeGuid == idu.m_Guid_Sys);
                    if (subOdu == null)
                    {
                        var system = systemList.FirstOrDefault(item => item.m_GuidSelf == idu.m_Guid_Sys);
                        // A unit whose system guid matches no project system gets no group and is
                        // left out of the list.
                        if (system != null)
                        {
                            var newSystem = new IDUNodex();
                            newSystem.m_NodeGuid = system.m_GuidSelf;
                            newSystem.m_NodeName = system.m_ODUName;
                            newSystem.m_Devices = new ObservableCollection<IDUNodex>();
                            newSystem.m_Devices.Add(iduNodex);
                            m_IDUNodex.m_Devices.Add(newSystem);
                        }
                    }
                    else
                    {
                        subOdu.m_Devices.Add(iduNodex);
                    }
                }

            }

            if (odu.m_Devices.Count > 0)
                m_IDUNodex.m_Devices.Add(odu);
        }

        private bool IsIDUSelected(Guid iduGuid)
        {
            // Matches on the guid held by m_SystemIDU rather than on m_NodeGuid; rows in this file
            // set both from the same m_GuidSelf.
            var info = m_IDUSelected.FirstOrDefault(item => item.m_SystemIDU.m_GuidSelf == iduGuid);
            if (info != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only true adds a unit; false or null removes it. A unit already listed is not added
        /// again: its box raises Checked once more whenever the dialog list shows it ticked.
        /// </summary>
        public void IDUSelectedChange(IDUNodex nodex, bool? status)
        {
            if (status == true)
            {
                if (m_IDUSelected.Any(item => item.m_NodeGuid == nodex.m_NodeGuid))
                    return;
                IDUNodex node = new IDUNodex();
                node.m_NodeGuid = nodex.m_NodeGuid;
                // The stored name follows the same rule as InitIDUSelected: the outdoor unit name
                // of the unit's system, or W30016. The dialog row's own name, which is the unit
                // name, is not copied.
                if (nodex.m_SystemIDU.m_Guid_Sys != Guid.Empty)
                {
                    node.m_NodeName = ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item1 => item1.m_GuidSelf == nodex.m_SystemIDU.m_Guid_Sys).m_ODUName;
                }
                else
                {
                    node.m_NodeName = LanguageHelper.GetControlLanguage("W30016");
                }
                node.m_DeviceModel = nodex.m_DeviceModel;
                node.m_DevceCustomerModel = nodex.m_DevceCustomerModel;
                node.m_SystemIDU = nodex.m_SystemIDU;
                m_IDUSelected.Add(node);
            }
            else
            {
                // Removal matches m_NodeGuid, which for rows added here equals the unit's guid; an
                // unlisted unit leaves the list unchanged.
                var item = m_IDUSelected.FirstOrDefault(node => node.m_NodeGuid == nodex.m_NodeGuid);
                if (item != null)
                {
                    m_IDUSelected.Remove(item);
                }
            }
        }

        /// <summary>
        /// Adds each building of the model tree, in order, to a new view-model tree, then marks the
        /// first building as selected.
        /// </summary>
        public BuildTree GetBuildTree(BuildTreeModel buildTreeModel)
        {
            BuildTree bt = new BuildTree();
            if (buildTreeModel != null)
            {
                foreach (var item in buildTreeModel.BuildList)
                {
                    bt.AddBuild(item);
                }
            }
            bt.BuildList[0].IsSelected = true;
            return bt;
        }

        public void UpdateRoomIDUList(VRFProject.IndoorUnit.SystemIDU systemIDU)
        {
            m_BuildTree.UpdateRoomIDUList(systemIDU);
        }

        /// <summary>
        /// True when the building already has a floor flagged IsLowest other than floorGuid;
        /// excluding floorGuid means a floor never counts against itself. An unknown building gives
        /// false.
        /// </summary>
        public bool IsBuidingExciteLowestFloor(Guid BuildGuid, Guid floorGuid)
        {
            var buildNode = m_BuildTree.BuildList.FirstOrDefault(item => item.BuildGuid == BuildGuid);
            if (buildNode != null)
            {
                var floorNode = buildNode.FloorList.FirstOrDefault(item => item.IsLowest && item.FloorGuid != floorGuid);
                if (floorNode != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 树形图移动
        /// </summary>
        /// <param name="item">树形图节点</param>
        /// <param name="nodeAction">Up为上移，否则下移</param>
        public void BuidTreeMoveItem(object item, TreeNodeAction nodeAction)
        {
            // The item is tried as a building, then as a floor, then as a room; any other object
            // is ignored.
            if (nodeAction == VRFSelectionCanvas.Enum.TreeNodeAction.Up)
            {
                var buildNode = item as BuildNode;
                if (buildNode != null)
                {
                    int index = m_BuildTree.BuildList.IndexOf(buildNode);
                    // An item that is not found (-1) or is already first stays put; for example, a
                    // building at index 2 moves to index 1.
                    if (index != -1 && index != 0)
                    {
                        m_BuildTree.BuildList.Move(index, index - 1);
                    }
                }
                else
                {
                    var buildFloorNode = item as BuildFloorNode;
                    if (buildFloorNode != null)
                    {
                        // The node does not say which building holds it, so every building's floor
                        // list is searched and only the list that contains it changes.
                        foreach (var bn in m_BuildTree.BuildList)
                        {
                            int index = bn.FloorList.IndexOf(buildFloorNode);
                            if (index != -1 && index != 0)
                            {
                                bn.FloorList.Move(index, index - 1);
                            }
                        }
                    }
                    else
                    {
                        var roomNode = item as RoomNode;
                        if (roomNode != null)
                        {
                            // Rooms are searched in every floor of every building for the same
                            // reason.
                            foreach (var bn in m_BuildTree.BuildList)
                            {
                                foreach (var fn in bn.FloorList)
                                {
                                    int index = fn.RoomList.IndexOf(roomNode);
                                    if (index != -1 && index != 0)
                                    {
                                        fn.RoomList.Move(index, index - 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                var buildNode = item as BuildNode;
                if (buildNode != null)
                {
                    int index = m_BuildTree.BuildList.IndexOf(buildNode);
                    // The last index is the limit when moving down; for example, with 3 buildings,
                    // the one at index 2 stays put.
                    if (index != -1 && index != (m_BuildTree.BuildList.Count - 1))
                    {
                        m_BuildTree.BuildList.Move(index, index + 1);
                    }
                }
                else
                {
                    var buildFloorNode = item as BuildFloorNode;
                    if (buildFloorNode != null)
                    {
                        foreach (var bn in m_BuildTree.BuildList)
                        {
                            int index = bn.FloorList.IndexOf(buildFloorNode);
                            // A floor at the end of its own building's list stays put, even if
                            // other buildings follow.
                            if (index != -1 && index != (bn.FloorList.Count - 1))
                            {
                                bn.FloorList.Move(index, index + 1);
                            }
                        }
                    }
                    else
                    {
                        var roomNode = item as RoomNode;
                        if (roomNode != null)
                        {
                            foreach (var bn in m_BuildTree.BuildList)
                            {
                                foreach (var fn in bn.FloorList)
                                {
                                    int index = fn.RoomList.IndexOf(roomNode);
                                    // Same end-of-list limit for rooms, within the room's own
                                    // floor.
                                    if (index != -1 && index != (fn.RoomList.Count - 1))
                                    {
                                        fn.RoomList.Move(index, index + 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public VmSelectionCanvas GetFloorVmCanvas(Guid floor)
        {
            return m_BuildTree.GetVmCanvasFromFloor(floor);
        }

        //删除所有选型界面中的对应系统
        public void RemoveSystenInfo(Guid sysGuid)
        {
            foreach (var build in m_BuildTree.BuildList)
            {
                foreach (var item in build.FloorList)
                {
                    item.m_Canvas.m_VmSelectSystem.RemoveSystemInfo(sysGuid);
                }
            }
        }

        //从所有Canvas中寻找对应的设备
        public VmSelectionCanvas FindDeviceInBuilding(Guid deivceSelfGuid)
        {
            // Returns the canvas of the first floor, in building order and then floor order, whose
            // GetItems finds the device; returns null when no canvas finds it.
            foreach (var build in m_BuildTree.BuildList)
            {
                foreach (var item in build.FloorList)
                {
                    var idu = item.m_Canvas.GetItems(deivceSelfGuid);
                    if (idu != null)
                        return item.m_Canvas;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据层GUID，获得FloorNode
        /// </summary>
        /// <param name="floor">层的GUID</param>
        /// <returns>当前层的FloorNode</returns>
        public BuildFloorNode GetFloorNode(Guid floor)
        {
            // Reads the view-model copy.
            return m_BuildTree.GetFloorNode(floor);
        }

        /// <summary>
        /// 根据层GUID，获得Floor
        /// </summary>
        /// <param name="floor">当前层GUID</param>
        /// <returns>当前层GUID对应的CanvasModel.Floor</returns>
        public VRFModel.Canvas.BuildFloor GetFloor(Guid floor)
        {
            // Unlike GetFloorNode, this reads the project model tree rather than the view-model
            // copy.
            return ProjectHelper.GetCurrProject().m_BuildTree.GetFloor(floor);
        }
    }

    /// <summary>
    /// Serves both as a unit row (guid, models, SystemIDU) and as a group (a system, the unassigned
    /// set, or the root) whose m_Devices holds rows. Group nodes built in InitIDUNodex leave the
    /// unit fields unset.
    /// </summary>
    public class IDUNodex : BaseViewModel
    {
        private Guid nodeGuid;
        /// <summary>
        /// Set only when InitIDUNodex builds a row; IDUSelectedChange does not update it.
        /// </summary>
        private bool ischecked;
        private string nodeName;
        private string deviceModel;
        private string devceCustomerModel;
        private ObservableCollection<IDUNodex> devices;
        private VRFProject.IndoorUnit.SystemIDU systemIDU;

        public Guid m_NodeGuid
        {
            get
            {
                return nodeGuid;
            }

            set
            {
                UpdateProperty(ref nodeGuid, value, "m_NodeGuid");
            }
        }

        public bool m_IsChecked
        {
            get
            {
                return ischecked;
            }

            set
            {
                UpdateProperty(ref ischecked, value, "m_IsChecked");
            }
        }

        public string m_NodeName
        {
            get
            {
                return nodeName;
            }

            set
            {
                UpdateProperty(ref nodeName, value, "m_NodeName");
            }
        }

        public string m_DeviceModel
        {
            get
            {
                return deviceModel;
            }

            set
            {
                UpdateProperty(ref deviceModel, value, "m_DeviceModel");
            }
        }

        public string m_DevceCustomerModel
        {
            get
            {
                return devceCustomerModel;
            }

            set
            {
                UpdateProperty(ref devceCustomerModel, value, "m_DevceCustomerModel");
            }
        }

        public ObservableCollection<IDUNodex> m_Devices
        {
            get
            {
                return devices;
            }

            set
            {
                UpdateProperty(ref devices, value, "m_Devices");
            }
        }

        public VRFProject.IndoorUnit.SystemIDU m_SystemIDU
        {
            get
            {
                return systemIDU;
            }

            set
            {
                UpdateProperty(ref systemIDU, value, "m_SystemIDU");
            }
        }
    }
}
