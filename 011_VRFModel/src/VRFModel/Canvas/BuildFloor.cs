/*
 * Models one floor of a building: its building and floor ids, name, tree flags, floor height,
 * default room height and area, its rooms, and the CanvasModel holding what is drawn on that
 * floor. The constructor creates a fresh floor id first and only then builds the canvas, because
 * both default layers are stamped with the building and floor ids. IintRoom creates rooms from the
 * floor's defaults, and AddRoom skips rooms whose id is already listed. Setting IsLowest pushes
 * the flag down to the rooms listed at that moment. Updata copies the editable values from another
 * floor onto this one, leaving ids, canvas and rooms unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;

namespace VRFModel.Canvas
{
    /// <summary>
    /// 建筑 楼层
    /// </summary>
    [Serializable]
    public class BuildFloor : BaseModel
    {
        /// <summary>
        /// Starts as Guid.Empty and is overwritten by the constructor with the id passed in.
        /// </summary>
        private Guid _BuildGuid = new Guid();
        private Guid _FloorGuid;
        private string _Name;
        private bool isSelected;
        private bool isExpanded;
        /// <summary>
        /// 最低楼层
        /// </summary>
        private bool _IsLowest;
        /// <summary>
        /// 楼层中画布
        /// </summary>
        private CanvasModel _canvas;
        /// <summary>
        /// 楼层高度
        /// </summary>
        private Length _FloorHeight;
        /// <summary>
        /// 默认房间高度
        /// </summary>
        private Length _DefRoomHeight;
        /// <summary>
        /// 默认面积 
        /// </summary>
        private Area2 _DefRoomArea;
        /// <summary>
        /// 房间 集合
        /// </summary>
        private ObservableCollection<Room> _RoomList = new ObservableCollection<Room>();
        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="build"></param>
        /// <param name="name"></param>
        /// <param name="defLayerName"></param>
        /// <param name="toolLayerName"></param>
        public BuildFloor(Guid build,string name, string defLayerName,string toolLayerName)
        {
            // Both ids must be assigned before the canvas is created at 241–244, because
            // AddDefaultLayer reads BuildGuid and FloorGuid; if the order were swapped, the layers
            // would get Guid.Empty.
            BuildGuid = build;
            FloorGuid = Guid.NewGuid();
            Name = name;
            // Default floor height is CalcValue 4 and default room height is 3.6, so a fresh room
            // is 0.4 lower than its floor.
            m_FloorHeight = new Length {CalcValue = 4};
            m_DefRoomHeight = new Length{CalcValue =3.6};
            m_Canvas = new CanvasModel();
             //给画布中的图层添加默认值
            m_Canvas.AddDefaultLayer(BuildGuid,FloorGuid,defLayerName,true);
            m_Canvas.AddDefaultLayer(BuildGuid, FloorGuid, toolLayerName, false);
        }
        #endregion
        #region 属性
        /// <summary>
        /// 建筑ID
        /// </summary>
        public Guid BuildGuid
        {
            get
            { return _BuildGuid; }
            set
            {
                UpdateProper(ref _BuildGuid, value, "BuildGuid");
            }
        }
        /// <summary>
        /// 楼层ID
        /// </summary>
        public Guid FloorGuid
        {
            get
            { return _FloorGuid; }
            set
            {
                UpdateProper(ref _FloorGuid, value, "FloorGuid");
            }
        }
        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                UpdateProper(ref _Name, value, "Name");
            }
        }
        /// <summary>
        /// 树节点显示选中列表
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                UpdateProper(ref isSelected, value, "IsSelected");
            }

        }

        /// <summary>
        /// 是否是最低楼层
        /// </summary>
        public bool IsLowest
        {
            // Reading returns only the stored flag; it is not recomputed from the rooms.
            get { return _IsLowest; }
            set
            {
                UpdateProper(ref _IsLowest, value, "IsLowest");
                // Only rooms already in RoomList receive the flag; a room added later through
                // IintRoom or AddRoom keeps its own m_IsLowest until IsLowest is set again.
                foreach (var item in RoomList)
                {
                    // Reads the property right after UpdateProper has stored the new value, so
                    // each room gets the value just assigned.
                    item.m_IsLowest = IsLowest;
                }
            }
        }


        /// <summary>
        /// 树节点是否展开
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                UpdateProper(ref isExpanded, value, "IsExpanded");
            }
        }

        /// <summary>
        /// 画布
        /// </summary>
        public CanvasModel m_Canvas
        {
            get
            {
                return _canvas;
            }
            set
            {
                UpdateProper(ref _canvas, value, "m_Canvas");

            }
        }

        /// <summary>
        /// 树节点类型
        /// </summary>
        public TreeNodeType TreeNodeType
        {
            // Fixed value with no setter, used to tell floor nodes apart from building and system
            // nodes in the tree.
            get { return TreeNodeType.buildFloorNode; }
        }

        /// <summary>
        /// 楼层高度
        /// </summary>
        public Length m_FloorHeight
        {
            get { return _FloorHeight; }
            set
            {
                UpdateProper(ref _FloorHeight, value, "m_FloorHeight");
            }
        }
   
        /// <summary>
        /// 房间集合
        /// </summary>
        public ObservableCollection<Room> RoomList
        {
            get { return _RoomList; }
            set
            {
                UpdateProper(ref _RoomList, value, "RoomList");
            }
        }

        /// <summary>
        /// 默认层高
        /// </summary>
        public Length m_DefRoomHeight
        {
            get { return _DefRoomHeight; }
            set
            {
                UpdateProper(ref _DefRoomHeight, value, "m_DefRoomHeight");
            }
        }
        /// <summary>
        /// 默认面积
        /// </summary>
        public Area2 m_DefRoomArea
        {
            get { return _DefRoomArea; }
            set
            {
                UpdateProper(ref _DefRoomArea, value, "m_DefRoomArea");
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 使用默认值初始化一个房间
        /// </summary>
        public void IintRoom(string roomName)
        {
            // The room is tagged with this floor's building and floor ids.
            var item = new Room(BuildGuid, FloorGuid, roomName);
            // Room height and area come from the floor defaults; m_DefRoomArea is never assigned
            // in the constructor, so it holds whatever a caller last set, or its default if none.
            item.m_Height = m_DefRoomHeight;
            item.m_RoomArea = m_DefRoomArea;
            RoomList.Add(item);
        }
        /// <summary>
        /// 具体逻辑方法
        /// 向集合中添加房间
        /// </summary>
        /// <param name="room"></param>
        public void AddRoom(Room room)
        {
            // Duplicates are detected by m_RoomGuid, so adding the same room id twice leaves one
            // entry.
            var item = RoomList.FirstOrDefault(m => m.m_RoomGuid == room.m_RoomGuid);
            if (item==null)
            {
                RoomList.Add(room);
            }
        }
        /// <summary>
        /// 从集合中删除
        /// </summary>
        /// <param name="room"></param>
        public void DelRoom(Room room)
        {
            // The guard matches any listed room with the same m_FloorGuid as the argument, not the
            // room itself; the removal at 438 is by the object passed in and does nothing if that
            // object is not in the list.
            var item = RoomList.FirstOrDefault(m => m.m_FloorGuid == room.m_FloorGuid);
            if (item != null)
            {
                RoomList.Remove(room);
            }
        }
        /// <summary>
        /// 修改功能
        /// </summary>
        /// <param name="buildFloor"></param>
        public void Updata(BuildFloor buildFloor)
        {
            // Name, lowest flag, floor height, default room height and default area are taken from
            // the source; ids, canvas and rooms are untouched.
            this.Name = buildFloor.Name;
          
            // Going through the IsLowest setter also pushes the new flag to every room currently
            // on this floor.
            this.IsLowest = buildFloor.IsLowest;
            // These three values are taken through the source's Copy() methods rather than by
            // assigning the source's values directly.
            this.m_FloorHeight = buildFloor.m_FloorHeight.Copy();
            this.m_DefRoomHeight = buildFloor.m_DefRoomHeight.Copy();
            this.m_DefRoomArea = buildFloor.m_DefRoomArea.Copy();
        }
        #endregion
    }
}
