/*
 * Models a building as a tree node that owns an ordered, observable list of floors, plus its own
 * id, name and tree-view selection and expansion flags. The constructor gives the building a fresh
 * id before any floor exists, so InitFloor can hand that id to each new floor, which then seeds
 * itself with one default room. AddFloor skips floors whose FloorGuid is already present, and
 * DeleteFloor removes the given floor object. Every settable property routes through the inherited
 * UpdateProper with its own name as a string, so renaming a property means changing that string
 * too.
 */
using System;
using VRFModel.Common;
using VRFModel.Enum;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace VRFModel.Canvas
{
    /// <summary>
    /// 建筑物
    /// </summary>
    [Serializable]
    public class Build : BaseModel
    {
        /// <summary>
        /// new Guid() is Guid.Empty; the constructor replaces it with a generated id, so Empty is
        /// only seen before construction finishes.
        /// </summary>
        private Guid _BuildGuid = new Guid();
        private string _Name;
        private bool isSelected;
        private bool isExpanded;
        /// <summary>
        /// 最低层的楼层对象
        /// </summary>
        private Guid lowestFloorGuid;
        /// <summary>
        /// 楼层集合
        /// </summary>
        private ObservableCollection<BuildFloor> _FloorList = new ObservableCollection<BuildFloor>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        public Build(string name)
        {
            // Must run before InitFloor is called, because InitFloor passes BuildGuid into each
            // new floor and its default canvas layers.
            BuildGuid = Guid.NewGuid();
            Name = name;
        }
        #region 自定义方法
        /// <summary>
        /// 初始化楼层
        /// </summary>
        public  void InitFloor(string floorName,string roomName,string defLayerName,string toolLayerName)
        {
            // The floor receives this building's id, so its rooms and default layers are tagged
            // with the owning building.
            var floor = new BuildFloor(BuildGuid,floorName,defLayerName,toolLayerName);
            // The seeded room takes the floor's default room height, which the BuildFloor
            // constructor sets to 3.6, and its default room area.
            floor.IintRoom(roomName);
            FloorList.Add(floor);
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
        /// 建筑名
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
        /// 楼层集合链
        /// </summary>
        public ObservableCollection<BuildFloor> FloorList
        {
            get
            {
                return _FloorList;
            }
            set
            {
                UpdateProper(ref _FloorList, value, "FloorList");
            }
        }
        /// <summary>
        /// 最低楼层
        /// </summary>
        public Guid LowestFloorGuid
        {
            get { return lowestFloorGuid; }
            set
            {
                UpdateProper(ref lowestFloorGuid, value, "LowestFloorGuid");
            }
        }

        /// <summary>
        /// 树节点类型
        /// </summary>
        public TreeNodeType TreeNodeType
        {
            // Fixed value with no setter; tree templates can tell a building node from floor and
            // system nodes by it.
            get { return TreeNodeType.BuildNode; }
        }
        #endregion
        #region 方法
   
        /// <summary>
        /// 添加楼层
        /// </summary>
        public void AddFloor(BuildFloor buildFloor)
        {
            // Duplicates are detected by FloorGuid, not by reference, so a different floor object
            // with an id already in the list is ignored without any error.
            var item = this.FloorList.FirstOrDefault(m => m.FloorGuid == buildFloor.FloorGuid);
            if (item == null)
            {
                this.FloorList.Add(buildFloor);
            }
        }
        /// <summary>
        /// 编辑楼层
        /// </summary>
        public void EditFloor()
        {
        }
        /// <summary>
        /// 删除楼层
        /// </summary>
        public void DeleteFloor(BuildFloor floor)
        {
            // Removing a floor that is not in the list just returns false; no exception is raised.
            this.FloorList.Remove(floor);
        }
        /// <summary>
        /// 更新建筑信息
        /// </summary>
        public void Updata(Build build)
        {
            // Only the name is taken from the source; the id, floors, lowest-floor id and tree
            // flags stay as they are.
            Name = build.Name;
        }
        #endregion
    }
}
