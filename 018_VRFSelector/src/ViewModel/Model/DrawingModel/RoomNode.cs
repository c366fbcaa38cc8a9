/*
 * Wraps a project Room for binding in tree and list views, with change notification on each
 * property. The constructor copies the room's values and collects the current project's indoor
 * units whose room context points at this room's guid. InitRoomIndoor later turns that list into
 * RoomIndoor rows. Updata pulls edited values back in. Getdata builds a new Room for the project
 * tree. CloneBaseInfo makes a second node that shares the same unit collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFProject.IndoorUnit;
using VRFSelector.Model;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.ViewModel.Model.DrawingModel
{
    /// <summary>
    /// 房间节点：房间基本信息与放在房间中的室内机
    /// </summary>
    public class RoomNode : BaseViewModel
    {
        /// <summary>
        /// The guids identify this room and its floor and building. The list matching below
        /// compares on roomGuid.
        /// </summary>
        private Guid roomGuid;
        private Guid floorGuid;
        private Guid buildGuid;
        private string roomName;
        private Length height;
        private Length falseCeiling;
        private Area2 roomArea;
        private bool isLowest;
        private bool isSelected;
        private bool isExpanded;
        private bool isShowMenu;
        private bool isChecked;
        private bool isCheckBox;
        /// <summary>
        /// Filled by the constructor. RoomIndoors stays empty until InitRoomIndoor runs.
        /// </summary>
        private ObservableCollection<SystemIDU> iduList = new ObservableCollection<SystemIDU>();
        private ObservableCollection<RoomIndoor> roomIndoors = new ObservableCollection<RoomIndoor>();

        public RoomNode(Room room)
        {
            roomGuid = room.m_RoomGuid;
            floorGuid = room.m_FloorGuid;
            buildGuid = room.m_BuildGuid;
            roomName = room.m_RoomName;
            height = room.m_Height;
            falseCeiling = room.m_FalseCeiling;
            roomArea = room.m_RoomArea;
            isLowest = room.m_IsLowest;
            isSelected = room.IsSelected;
            isExpanded = room.IsExpanded;
            // 房间中的室内机：项目中房间信息指向本房间的室内机
            var project = ProjectHelper.GetCurrProject();
            // With no current project, the node has an empty unit list.
            if (project != null)
            {
                foreach (var idu in project.GetTotalProjectIDU())
                {
                    // A unit is added once if any of its room entries has a non-null room with
                    // this guid, even when it lists the room more than once.
                    if (idu.m_RoomContext.RoomInfos.Any(item => item.m_Room != null && item.m_Room.m_RoomGuid == roomGuid))
                        iduList.Add(idu);
                }
            }
        }

        /// <summary>
        /// Used only by CloneBaseInfo, which sets the fields directly without change notifications.
        /// </summary>
        private RoomNode() { }

        public Guid m_RoomGuid
        {
            get { return roomGuid; }
            set { UpdateProperty(ref roomGuid, value, "m_RoomGuid"); }
        }

        public Guid m_FloorGuid
        {
            get { return floorGuid; }
            set { UpdateProperty(ref floorGuid, value, "m_FloorGuid"); }
        }

        public Guid m_BuildGuid
        {
            get { return buildGuid; }
            set { UpdateProperty(ref buildGuid, value, "m_BuildGuid"); }
        }

        public string m_RoomName
        {
            get { return roomName; }
            set { UpdateProperty(ref roomName, value, "m_RoomName"); }
        }

        public Length m_Height
        {
            get { return height; }
            set { UpdateProperty(ref height, value, "m_Height"); }
        }

        public Length m_FalseCeiling
        {
            get { return falseCeiling; }
            set { UpdateProperty(ref falseCeiling, value, "m_FalseCeiling"); }
        }

        public Area2 m_RoomArea
        {
            get { return roomArea; }
            set { UpdateProperty(ref roomArea, value, "m_RoomArea"); }
        }

        public bool IsLowest
        {
            get { return isLowest; }
            set { UpdateProperty(ref isLowest, value, "IsLowest"); }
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

        /// <summary>
        /// Starts false, since the Room constructor does not copy it.
        /// </summary>
        public bool m_IsChecked
        {
            get { return isChecked; }
            set { UpdateProperty(ref isChecked, value, "m_IsChecked"); }
        }

        /// <summary>
        /// 是否显示勾选框
        /// </summary>
        public bool m_IsCheckBox
        {
            get { return isCheckBox; }
            set { UpdateProperty(ref isCheckBox, value, "m_IsCheckBox"); }
        }

        /// <summary>
        /// Replacing the whole collection raises m_IDUList. Adding or removing units raises only
        /// the collection's own events.
        /// </summary>
        public ObservableCollection<SystemIDU> m_IDUList
        {
            get { return iduList; }
            set { UpdateProperty(ref iduList, value, "m_IDUList"); }
        }

        public ObservableCollection<RoomIndoor> RoomIndoors
        {
            get { return roomIndoors; }
            set { UpdateProperty(ref roomIndoors, value, "RoomIndoors"); }
        }

        /// <summary>
        /// 由房间中的室内机重建列表，每行带该室内机在本房间的安装信息
        /// </summary>
        public void InitRoomIndoor()
        {
            // Clears the rows and rebuilds them, so repeated calls do not add duplicates.
            RoomIndoors.Clear();
            foreach (var idu in m_IDUList)
            {
                // Takes the first entry for this room. For a unit placed in rooms A and B, the row
                // built in room B's node gets B's entry. Units with no matching entry get no row.
                var info = idu.m_RoomContext.RoomInfos.FirstOrDefault(item => item.m_Room != null && item.m_Room.m_RoomGuid == m_RoomGuid);
                if (info != null)
                    RoomIndoors.Add(new RoomIndoor(idu, info));
            }
        }

        /// <summary>
        /// Unchecks every row. m_IDUList is not touched.
        /// </summary>
        public void ClearRoomIndoorCheckedStatus()
        {
            foreach (var item in RoomIndoors)
                item.m_IsChecked = false;
        }

        /// <summary>
        /// Copies name, height, area and false ceiling from the edited room. Guids and the other
        /// flags keep their current values.
        /// </summary>
        public void Updata(Room room)
        {
            // Read all first: each set is saved at once into the project's room, which may be this one.
            Length height = room.m_Height, falseCeiling = room.m_FalseCeiling;
            Area2 roomArea = room.m_RoomArea;
            m_RoomName = room.m_RoomName;
            m_Height = height;
            m_RoomArea = roomArea;
            m_FalseCeiling = falseCeiling;
        }

        /// <summary>
        /// 交给项目树编辑用的房间数据（只带可编辑的信息）
        /// </summary>
        public Room Getdata()
        {
            // The new Room gets this node's building, floor, name and guid. Selection and
            // expansion state are not carried over.
            Room room = new Room(m_BuildGuid, m_FloorGuid, m_RoomName);
            room.m_RoomGuid = m_RoomGuid;
            room.m_Height = m_Height.Copy();
            room.m_FalseCeiling = m_FalseCeiling.Copy();
            room.m_RoomArea = m_RoomArea.Copy();
            room.m_IsLowest = IsLowest;
            return room;
        }

        /// <summary>
        /// Guids, name and flags are copied as values. Both unit collections are the same instances
        /// as this node's, so changes to one node's lists show in the clone. Selection, expansion
        /// and check state start false.
        /// </summary>
        public RoomNode CloneBaseInfo()
        {
            return new RoomNode
            {
                roomGuid = m_RoomGuid, floorGuid = m_FloorGuid, buildGuid = m_BuildGuid, roomName = m_RoomName, isLowest = IsLowest,
                isShowMenu = IsShowMenu, isCheckBox = m_IsCheckBox, iduList = m_IDUList, roomIndoors = RoomIndoors,
                height = m_Height.Copy(),
                falseCeiling = m_FalseCeiling.Copy(),
                roomArea = m_RoomArea.Copy()
            };
        }
    }
}
