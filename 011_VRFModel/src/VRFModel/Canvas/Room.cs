/*
 * Models one room on the canvas. It holds its own id, the ids of its floor and building, its name,
 * storey height, false-ceiling height and area, and a list of the indoor-unit ids placed in it.
 * Every settable property writes through the base class's UpdateProper, passing its own property
 * name. The constructor gives the room a fresh id and a default storey height. GetRoomHeight picks
 * the height that placement code measures against, and Updata pulls the editable values from
 * another Room.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon.Units;
using System.Windows;
using VRFCommon.Units.Enum;

namespace VRFModel.Canvas
{
    [Serializable]
    public class Room : BaseModel
    {
        private Guid roomGuid;
        private Guid floorGuid;
        private Guid buildGuid;
        private string roomName;
        private Length Height;//层高
        private Length FalseCeiling;//吊顶高度
        private Area2 roomArea;//房间面积
        /// <summary>
        /// Kept protected, so callers change it only through AddIDU and RemoveIDU, which keep each
        /// id at most once.
        /// </summary>
        private ObservableCollection<Guid> IDUList;//室内机列表
        private bool IsLowest;

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProper(ref isSelected, value, "IsSelected"); }
        }

        private bool isExpanded;

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { UpdateProper(ref isExpanded, value, "IsExpanded"); }
        }

        /// <summary>
        /// The building, floor and name come from the caller, but the room's own id is always newly
        /// generated. Two rooms built from the same arguments therefore have distinct m_RoomGuid
        /// values.
        /// </summary>
        public Room(Guid buidGuid, Guid floorGuid, string name )
        {
            m_BuildGuid = buidGuid;
            m_FloorGuid = floorGuid;
            m_RoomName = name;
            m_RoomGuid = Guid.NewGuid();
            Length len = new Length();
            // The default of 3.6 is set in whatever unit UnitsSetting.LengthUnit holds at
            // construction time. m_FalseCeiling and m_RoomArea are not set here.
            len.SetValue(3.6, UnitsSetting.LengthUnit);
            m_Height = len;
            m_IDUList = new ObservableCollection<Guid>();
        }


        /// <summary>
        /// 房间ID 唯一
        /// </summary>
        public Guid m_RoomGuid
        {
            get { return roomGuid; }
            set { UpdateProper(ref roomGuid, value, "m_RoomGuid"); }
        }

        /// <summary>
        /// 楼层ID
        /// </summary>
        public Guid m_FloorGuid
        {
            get { return floorGuid; }
            set { UpdateProper(ref floorGuid, value, "m_FloorGuid"); }
        }

        /// <summary>
        /// 建筑ID
        /// </summary>
        public Guid m_BuildGuid
        {
            get { return buildGuid; }
            set { UpdateProper(ref buildGuid, value, "m_BuildGuid"); }
        }
        /// <summary>
        /// 房间名称
        /// </summary>
        public string m_RoomName
        {
            get { return roomName; }
            set { UpdateProper(ref roomName, value, "m_RoomName"); }
        }
        /// <summary>
        /// 层高
        /// </summary>
        public Length m_Height
        {
            get { return Height; }
            set { UpdateProper(ref Height, value, "m_Height"); }
        }

        /// <summary>
        /// 吊顶高度
        /// </summary>
        public Length m_FalseCeiling
        {
            get { return FalseCeiling; }
            set { UpdateProper(ref FalseCeiling, value, "m_FalseCeiling"); }
        }

        /// <summary>
        /// 房间面积
        /// </summary>
        public Area2 m_RoomArea
        {
            get { return roomArea; }
            set { UpdateProper(ref roomArea, value, "m_RoomArea"); }
        }

        /// <summary>
        /// 室内机列表
        /// </summary>
        protected ObservableCollection<Guid> m_IDUList
        {
            get { return IDUList; }
            set { UpdateProper(ref IDUList, value, "m_IDUList"); }
        }

        /// <summary>
        /// 是否是楼层最底层的房间
        /// </summary>
        public bool m_IsLowest
        {
            get { return IsLowest; }
            set { UpdateProper(ref IsLowest, value, "m_IsLowest"); }
        }
        /// <summary>
        /// 树形控件显示的ToolTip 菜单是 楼层 还是 房间
        /// </summary>
        public TreeNodeType TreeNodeType
        {
            get { return TreeNodeType.Room; }
        }

        public Length GetRoomHeight()
        {
            // A positive false-ceiling height takes precedence over the storey height. For
            // example, a ceiling of 2.7 with a storey of 3.6 gives 2.7. A ceiling of 0 falls back
            // to 3.6.
            if (m_FalseCeiling.CalcValue > 0)
                return m_FalseCeiling;
            return m_Height;
        }

        /// <summary>
        /// 添加室内机
        /// </summary>
        /// <param name="iduguid"></param>
        public void AddIDU(Guid iduguid)
        {
            // The Contains check keeps a repeated add from creating a duplicate entry, so the list
            // behaves like a set.
            if (!m_IDUList.Contains(iduguid))
                m_IDUList.Add(iduguid);
        }
        /// <summary>
        /// 删除室内机
        /// </summary>
        /// <param name="iduguid"></param>
        public void RemoveIDU(Guid iduguid)
        {
            // Removing an id that is not present leaves the list unchanged.
            if (m_IDUList.Contains(iduguid))
                m_IDUList.Remove(iduguid);
        }

        /// <summary>
        /// 是否已经放置了室内机
        /// </summary>
        /// <param name="iduGuid"></param>
        /// <returns></returns>
        public bool IsContainsIDU(Guid iduGuid)
        {
            if (m_IDUList.FirstOrDefault(item => item == iduGuid) != Guid.Empty)
                return true;
            return false;
        }

        /// <summary>
        /// Copies the name and copies of the height, area and false-ceiling values, so later edits
        /// to the source room do not reach this one. The ids and the indoor-unit list stay as they
        /// were.
        /// </summary>
        public void Updata(Room room)
        {
            m_RoomName = room.m_RoomName;
            m_Height = room.m_Height.Copy();
            m_RoomArea = room.m_RoomArea.Copy();
            m_FalseCeiling = room.m_FalseCeiling.Copy();
        }
    }
}
