/*
 * Models how air-conditioning systems are spread across floors. A System owns an ordered list of
 * SystemFloor entries, and each entry links the system id to one floor and holds the devices
 * placed there. The System constructor always creates an entry with floor id Guid.Empty, built on
 * a throwaway BuildFloor, at index 0 to hold devices not yet placed on a real floor. AddDevice
 * stamps each device with the owning system's id. Deleting a system floor moves its devices into
 * FloorList[0] before removing the entry, so devices end up back in that first entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelectionCanvas.Model;

namespace VRFModel.Canvas
{
    /// <summary>
    /// 系统楼层
    /// </summary>
    [Serializable]
    public class SystemFloor : BaseModel
    {
        /// <summary>
        /// Backing fields for the ids of the owning system and the linked floor.
        /// </summary>
        private Guid _SystemGuid;
        private Guid _FloorGuid;
        private bool isSelected;
        private bool isExpanded;
        private ObservableCollection<DeviceData> _DeviceList = new ObservableCollection<DeviceData>();
        /// <summary>
        /// Node type is passed in, unlike the other tree classes, so the same class can show either
        /// a normal system floor or the undeployed-devices entry.
        /// </summary>
        public SystemFloor(Guid systemID,Guid floorID,BuildFloor buildFloor,TreeNodeType treeNodeType)
        {
            this.SystemGuid = systemID;
            this.FloorGuid = floorID;
            this.BuildFloor = buildFloor;
            this.TreeNodeType = treeNodeType;
        }
        #region 属性
        /// <summary>
        /// 关联系统ID
        /// </summary>
        public Guid SystemGuid
        {
            get { return _SystemGuid; }
            set
            {
                UpdateProper(ref _SystemGuid, value, "SystemGuid");
            }
        }
        /// <summary>
        /// 关联楼层ID
        /// </summary>
        public Guid FloorGuid
        {
            get { return _FloorGuid; }
            set
            {
                UpdateProper(ref _FloorGuid, value, "FloorGuid");
            }
        }
        private BuildFloor _BuildFloor;
        /// <summary>
        /// 楼层对象
        /// 在树节点中显示对象
        /// </summary>
        public BuildFloor BuildFloor
        {
            get { return _BuildFloor; }
            set
            {
                UpdateProper(ref _BuildFloor, value, "BuildFloor");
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
        /// 树节点类型
        /// </summary>
        public TreeNodeType TreeNodeType { get; set; }
        /// <summary>
        /// 负荷集合
        /// </summary>
        public ObservableCollection<DeviceData> DeviceList
        {
            get { return _DeviceList; }
            set
            {
                UpdateProper(ref _DeviceList, value, "DeviceList");
            }
        }
     
        #endregion
        #region 方法
        /// <summary>
        /// 添加设备
        /// </summary>
        public void AddDevice(DeviceData device)
        {
            // A null device is ignored without any error.
            if (device != null)
            {
                // Overwrites any system id the device had before, so a device moved from another
                // system is re-tagged here; the same device object can still be added twice.
                device.m_SysGuid = SystemGuid;
                this.DeviceList.Add(device);
            }
        }
        /// <summary>
        /// 编辑机组
        /// </summary>
        public void EditDeviceUnit()
        {
            
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        public DeviceData DeleteDevice(Guid deviceID)
        {
            // Matches by device id and returns the removed device, or null if none matched, so
            // callers can move it elsewhere.
            var item = DeviceList.FirstOrDefault(m => m.m_DeviceGuid == deviceID);
            if (item != null)
            {
                DeviceList.Remove(item);
            }
            return item;
            
        }
      
        #endregion
    }

    /// <summary>
    /// 系统管理
    /// </summary>
    [Serializable]
    public class System : BaseModel
    {
        #region 属性
        private Guid _SystemGuid;
        private string _Name;
        private ObservableCollection<SystemFloor> _FloorList = new ObservableCollection<SystemFloor>();
        private bool isSelected;
        private bool isExpanded;
        #endregion
        #region  构造方法
        /// <summary>
        /// Fields are written directly rather than through the properties; SystemGuid must be set
        /// before AddNotConnectFloor, which stamps it on the placeholder entry.
        /// </summary>
        public System(Guid sysGuid, string name,string NotConnectDevcie)
        {
            this._SystemGuid = sysGuid;
            this._Name = name;
///系统创建时添加未连接楼层
            AddNotConnectFloor(NotConnectDevcie);
            
        }
        #endregion
        /// <summary>
        /// 系统ID
        /// </summary>
        public Guid SystemGuid
        {
            get { return _SystemGuid; }
            set
            {
                UpdateProper(ref _SystemGuid, value, "SystemGuid");
            }
        }
        /// <summary>
        /// 系统名
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set
            {
                UpdateProper(ref _Name, value, "Name");
            }
        }
        /// <summary>
        /// 楼层集合
        /// </summary>
        public ObservableCollection<SystemFloor> FloorList
        {
            get { return _FloorList; }
            set
            {
                UpdateProper(ref _FloorList, value, "FloorList");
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
        /// 树节点类型
        /// </summary>
        public TreeNodeType TreeNodeType { get { return TreeNodeType.SystemNode; } }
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
        #region 自定义方法


        /// <summary>
        /// 系统创建时添加未连接楼层
        /// </summary>
        private void AddNotConnectFloor(string NotConnectDevcie)
        {
            //添加未部署方案
            BuildFloor floor = new BuildFloor(Guid.Empty,  NotConnectDevcie, "default", "tool");
            // The BuildFloor constructor has already created its canvas layers with a freshly
            // generated floor id; only the floor's own id is reset to Guid.Empty here, and the
            // layers keep the generated one.
            floor.FloorGuid = Guid.Empty;

            // The entry's floor id is Guid.Empty, so any later AddFloor whose FloorGuid is
            // Guid.Empty is treated as a duplicate and ignored.
            var item = new SystemFloor(SystemGuid, floor.FloorGuid, floor,TreeNodeType.SystemUndeployedDevices) ;

            // Being added first makes this entry FloorList[0], the target that DeleteSystemFloor
            // moves devices into.
            FloorList.Add(item);
        }
        /// <summary>
        /// 更新楼层关联的系统ID
        /// </summary>
        private void UpdataSysID()
        {
            foreach (var item in FloorList)
            {
                // Re-stamps every system floor with this system's current id, for example after
                // SystemGuid has changed.
                item.SystemGuid = this.SystemGuid;
            }
        }
        /// <summary>
        /// 添加楼层
        /// </summary>
        public void AddFloor(SystemFloor systemFloor)
        {
            // Dedupe is by floor id: adding a second entry for floor X while one for X exists
            // leaves a single entry.
            var item = FloorList.FirstOrDefault(m => m.FloorGuid == systemFloor.FloorGuid);
            if (item==null)
                FloorList.Add(systemFloor);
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
        public void DeleteSystemFloor(Guid floorID)
        {
            // A floor id with no match leaves the list and all devices unchanged.
            var item = FloorList.FirstOrDefault(m => m.FloorGuid == floorID);
            if (item != null)
            {
                ///删除楼层时，自动添加负荷到第一个楼层中
                foreach (var dev in item.DeviceList.ToList())
                {
                    // ToList snapshots the devices first; if the deleted entry is FloorList[0]
                    // itself, AddDevice appends to the same collection being iterated, which would
                    // otherwise throw. The devices are not removed from the deleted entry, they
                    // are only added to the first one.
                    FloorList[0].AddDevice(dev);
                }
                FloorList.Remove(item);
            }
        }
        /// <summary>
        /// 更新楼层ID
        /// </summary>
        /// <param name="old"></param>
        /// <param name="next"></param>
        public void UpdataSysFloorID(Guid old,Guid next)
        {
            // Only the first entry with the old id is renamed, and the new id is not checked
            // against existing entries, so two entries can end up sharing an id.
            var item = FloorList.FirstOrDefault(m => m.FloorGuid == old);
            if (item != null)
                item.FloorGuid = next;
        }
        #endregion
    }
}
