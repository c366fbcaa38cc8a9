/*
 * Holds the device tree behind the system view. It consists of a list of systems, each with floors
 * of DeviceData, plus UndeployedDevices, a list of floors whose devices belong to no system.
 * Methods locate systems, floors and devices by GUID and move devices between these lists.
 * ClearTheSameDevice removes a device GUID from every floor so that a re-added device appears
 * once. Several paths fall back to index 0: UndeployedDevices[0] serves as the default unconnected
 * floor, which InitNotConnectFloor creates, and FloorList[0] serves as a system's default floor.
 * Those lists must therefore be non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VRFModel;
using VRFModel.Canvas;
using System.Collections.ObjectModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;
namespace VRFProject.Canvas
{
    [Serializable]
    public class SystemTreeModel : BaseModel
    {
        //未连接系统的室内机 VRFModel.Canvas.SystemFloor
        private ObservableCollection<SystemFloor> _UndeployedDevices = new ObservableCollection<SystemFloor>();
        public ObservableCollection<SystemFloor> UndeployedDevices
        {
            get
            {
                // A null field is replaced on read, so callers always get a list even after the
                // setter has stored null. SystemList has no such guard.
                if (_UndeployedDevices == null)
                {
                    _UndeployedDevices = new ObservableCollection<SystemFloor>();
                }
                return _UndeployedDevices;
            }
            set { UpdateProper(ref _UndeployedDevices, value); }
        }

        // 系统集合 VRFModel.Canvas.System
        private ObservableCollection<VRFModel.Canvas.System> systemList = new ObservableCollection<VRFModel.Canvas.System>();
        public ObservableCollection<VRFModel.Canvas.System> SystemList
        {
            get
            { 
                return systemList;
            }
            set
            {
                UpdateProper(ref systemList, value);
            }
        }
        #region 未连接机组的
        public void InitNotConnectFloor(string NotConnectDevcie)
        {
            BuildFloor buildFloor = new BuildFloor(Guid.Empty, NotConnectDevcie, "", "");
            buildFloor.FloorGuid = Guid.Empty;
            // The default unconnected floor uses Guid.Empty as both its system GUID and its floor
            // GUID. Because the code below treats UndeployedDevices[0] as this floor, it must be
            // added first. A second call adds another floor with the same empty GUID, since no
            // duplicate check is made.
            UndeployedDevices.Add(new SystemFloor(Guid.Empty, buildFloor.FloorGuid, buildFloor, TreeNodeType.UndeployedDevices));
        }
        #endregion

        #region 楼层集合对象

        /// <summary>
        /// 新增未连接系统的室内机的楼层
        /// </summary>
        /// <param name="systemFloor">楼层对象</param>
        public void AddFloorToNotConnectedList(SystemFloor systemFloor)
        {
            // A floor whose FloorGuid is already listed is ignored, and the existing instance is
            // kept.
            if (UndeployedDevices.FirstOrDefault(item => item.FloorGuid == systemFloor.FloorGuid) == null)
            {
                UndeployedDevices.Add(systemFloor);
            }
        }

        /// <summary>
        /// 删除未连接的室内机楼层数据
        /// </summary>
        /// <param name="floorGuid">楼层ID</param> 
        public void DeleteFloor(Guid floorGuid)
        {
            SystemFloor floor = UndeployedDevices.FirstOrDefault(item => item.FloorGuid == floorGuid);
            if (floor != null)
            {
                UndeployedDevices.Remove(floor);
            }
            // The floor is also removed from every system, not only from the unconnected list.
            foreach (VRFModel.Canvas.System sys in systemList)
            {
                sys.DeleteSystemFloor(floorGuid);
            }
        }
        #endregion

        #region 机组集合对象
        /// <summary>
        /// 添加系统
        /// </summary>
        /// <param name="system">系统对象</param>
        public void AddSystem(VRFModel.Canvas.System system)
        {
            SystemList.Add(system);
        }

        /// <summary>
        /// This only forwards to EditDevice. An outdoor DeviceData there renames the matching
        /// system.
        /// </summary>
        public void EditSystem(DeviceData device)
        {
            EditDevice(device);
        }

        /// <summary>
        /// 删除系统
        /// </summary>
        /// <param name="sysID">系统ID</param> 
        public void DeleteSystem(Guid sysID)
        {
            VRFModel.Canvas.System system = SystemList.FirstOrDefault(item => item.SystemGuid == sysID);
            // Only the first system with this GUID is removed. Its floors and devices are not
            // moved to the unconnected list.
            if (system != null) SystemList.Remove(system);
        }
        #endregion

        #region 系统集合对象

        /// <summary>
        /// 系统增加楼层
        /// </summary>
        /// <param name="systemFloor">楼层对象</param>
        public void AddSystemFloor(SystemFloor systemFloor)
        {
            VRFModel.Canvas.System system = systemList.FirstOrDefault(item => item.SystemGuid == systemFloor.SystemGuid);
            if (system != null)
            {
                system.AddFloor(systemFloor);
            }
            else
            {
                // A floor whose system is unknown is appended to the unconnected list without the
                // FloorGuid check that AddFloorToNotConnectedList performs.
                UndeployedDevices.Add(systemFloor);
            }
        }

        /// <summary>
        /// 删除系统的楼层
        /// </summary>
        /// <param name="sysID">系统ID</param>
        /// <param name="floorID">楼层ID</param>
        public void DeleteSystemFloor(Guid sysID, Guid floorID)
        {
            VRFModel.Canvas.System system = systemList.FirstOrDefault(item => item.SystemGuid == sysID);
            if (system != null)
            {
                system.DeleteSystemFloor(floorID);
            }
        }
        #endregion

        #region 楼层集合对象

        /// <summary>
        /// 增加室内机,如果機組下面沒有設備，就添加到未連接的列表裏面
        /// </summary>
        /// <param name="device">室内机设置数据</param>
        public void AddDevice(DeviceData device)
        {
            VRFModel.Canvas.System system = systemList.FirstOrDefault(item => item.SystemGuid == device.m_SysGuid);
            if (system != null)
            {
                SystemFloor systemFloor = system.FloorList.FirstOrDefault(item => item.FloorGuid == device.m_FloorGuid);
                if (systemFloor == null)
                {
                    // An unknown floor GUID falls back to the system's first floor. This throws if
                    // the system has no floors.
                    systemFloor = system.FloorList[0];
                }
                // The device GUID is cleared from all floors before adding, so a device moving,
                // for example, from an unconnected floor into system S ends up only on S's floor.
                ClearTheSameDevice(device.m_DeviceGuid);
                systemFloor.AddDevice(device);
            }
            else
            {
                ClearTheSameDevice(device.m_DeviceGuid);
                SystemFloor undeployedFloor = UndeployedDevices.FirstOrDefault(item => item.FloorGuid == device.m_FloorGuid);
                if (undeployedFloor != null)
                {
                    undeployedFloor.AddDevice(device);
                }
                else
                {
                    // A device whose floor is not among the unconnected floors goes to the default
                    // unconnected floor.
                    UndeployedDevices[0].AddDevice(device);
                }
            }
        }

        /// <summary>
        /// 编辑室内机数据
        /// </summary>
        /// <param name="device">室内机数据</param>
        public void EditDevice(DeviceData device)
        {
            VRFModel.Canvas.System system = systemList.FirstOrDefault(item => item.SystemGuid == device.m_SysGuid);
            if (system != null)
            {
                if (device.m_BlockType == BlockType.Outdoor)
                {
                    // For an outdoor device, the device name becomes the system's name.
                    system.Name = device.m_Name; //改变外机名称
                }
                SystemFloor systemFloor = system.FloorList.FirstOrDefault(item => item.FloorGuid == device.m_FloorGuid);
                // If the floor GUID is not on this system, nothing is changed and the device stays
                // where it was.
                if (systemFloor != null)
                {
                    // This runs before the device lookup below, so the device is first removed everywhere and
                    // then found missing and added again with the new data. UpdataDeviceData is
                    // reached only if the device was not removed.
                    ClearTheSameDevice(device.m_DeviceGuid); //外机换管子引起的机型图片变化前后不一致
                    DeviceData temp = systemFloor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == device.m_DeviceGuid);
                    if (temp != null)
                    {
                        temp.UpdataDeviceData(device);
                    }
                    else
                    {
                        systemFloor.AddDevice(device);
                    }
                }
            }
            else//未连接系统的数据
            {
                // For a device outside any system, only the first copy found is updated in place.
                // ClearTheSameDevice is not called here, and a device that is not found is not
                // added.
                foreach (SystemFloor buildFloor in UndeployedDevices)
                {
                    DeviceData temp = buildFloor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == device.m_DeviceGuid);
                    if (temp != null)
                    {
                        temp.UpdataDeviceData(device);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 删除室内机
        /// </summary>
        /// <param name="sysID">系统ID</param>
        /// <param name="floorID">楼层ID</param>
        /// <param name="deviceID">室内机ID</param>
        /// <param name="IsKeepInSystem">室内机是否仍然保持在原来的系统中，如果不是，就清空记录</param>
        public void DeleteDevice(Guid sysID, Guid floorID, Guid deviceID, bool IsKeepInSystem)
        {
            VRFModel.Canvas.System system = systemList.FirstOrDefault(item => item.SystemGuid == sysID);

            //处于机组
            if (system != null)
            {
                SystemFloor systemFloor = system.FloorList.FirstOrDefault(item => item.FloorGuid == floorID);
                if (systemFloor != null)
                {
                    DeviceData temp = systemFloor.DeleteDevice(deviceID);
                    if (temp == null) return;
                    // Example: a device removed from floor F2 of system S with IsKeepInSystem set
                    // goes to S's FloorList[0]. With the flag clear, or with an empty floor GUID,
                    // it goes to UndeployedDevices[0].
                    if (temp.m_FloorGuid != Guid.Empty && IsKeepInSystem)
                        system.FloorList[0].AddDevice(temp);
                    else
                        UndeployedDevices[0].AddDevice(temp);
                }
            }
            else
            {
                // Without the keep flag, the device is removed from the first unconnected floor
                // that holds it.
                if (!IsKeepInSystem)
                {
                    foreach (SystemFloor buildFloor in UndeployedDevices)
                    {
                        var deleteDevice = buildFloor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceID);
                        if (deleteDevice != null)
                        {
                            buildFloor.DeleteDevice(deleteDevice.m_DeviceGuid);
                            return;
                        }
                    }
                }


                // This step is reached with the keep flag set, or when no unconnected floor held
                // the device. It removes the device only from the default unconnected floor.
                if (UndeployedDevices[0].DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceID) != null)
                {

                    UndeployedDevices[0].DeleteDevice(deviceID);//从默认楼层移除
                }


            }
        }

        /// <summary>
        /// 删除室内机,用于在选型界面删除门自带盘管室内机时
        /// </summary>
        /// <param name="deviceData">室内机数据</param>
        public void DelSystemIndoor(DeviceData deviceData)
        {
            // System floors are searched before unconnected floors, and only the first occurrence
            // is deleted before returning.
            foreach (var sys in systemList)
            {
                foreach (var floor in sys.FloorList)
                {
                    var deleteDevice = floor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceData.m_DeviceGuid);
                    if (deleteDevice != null)
                    {
                        floor.DeleteDevice(deleteDevice.m_DeviceGuid);
                        return;
                    }
                }
            }

            foreach (var buildFloor in UndeployedDevices)
            {
                var deleteDevice = buildFloor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceData.m_DeviceGuid);
                if (deleteDevice != null)
                {
                    buildFloor.DeleteDevice(deleteDevice.m_DeviceGuid);
                    return;
                }
            }
        }
        /// <summary>
        /// 移动室内机,在楼层之间移动
        /// </summary>
        /// <param name="source">原来的楼层</param>
        /// <param name="target">现在楼层</param>
        /// <param name="device">室内机ID</param>
        public void DragMoveDevice(SystemFloor source, SystemFloor target, Guid device)
        {
            // The floors are compared by reference, so dropping a device onto its own floor
            // changes nothing.
            if (source != target)
            {
                DeviceData item = source.DeleteDevice(device);
                if (item != null)
                    item.m_FloorGuid = target.FloorGuid;
                target.AddDevice(item);
            }
        }

        #endregion

        #region 新增设备时，清除重复设备

        //根据设备的GUID清除重复设备
        public void ClearTheSameDevice(Guid deviceGuid)
        {
            // Checks every unconnected floor, then every system floor.
            DeviceData temp;
            // Unlike DelSystemIndoor, this does not stop at the first hit, so copies of the device
            // on several floors are all removed.
            foreach (SystemFloor undeployedFloor in UndeployedDevices)
            {
                temp = undeployedFloor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceGuid);
                if (temp != null)
                {
                    undeployedFloor.DeleteDevice(deviceGuid);
                }
            }

            foreach (VRFModel.Canvas.System system in SystemList)
            {
                foreach (SystemFloor floor in system.FloorList)
                {

                    temp = floor.DeviceList.FirstOrDefault(item => item.m_DeviceGuid == deviceGuid);
                    if (temp != null)
                    {
                        floor.DeleteDevice(deviceGuid);
                    }
                }
            }

        }


        #endregion
    }
}
