/*
 * Holds five lists, four of connected devices and one of rooms, each starting empty so callers can
 * add to them at once; the class only stores them and has no logic to fill or check them.
 */
using System.Collections.Generic;
using VRFProject.Piping.PipingComponent;

namespace VRFProject.Piping.Helper
{
    public class ReleaseRefrigerantDeviceCount
    {
        List<BaseConnDev> deviceNotSetRoomInfo = new List<BaseConnDev>();

        public List<BaseConnDev> DeviceNotSetRoomInfo
        {
            get { return deviceNotSetRoomInfo; }
            // The setter swaps in a new list object, so a reference taken earlier from the getter
            // no longer sees later changes, and assigning null makes the getter return null; the
            // other four setters behave the same.
            set { deviceNotSetRoomInfo = value; }
        }

        List<BaseConnDev> deviceReleaseRefExceedLimit = new List<BaseConnDev>();

        public List<BaseConnDev> DeviceReleaseRefExceedLimit
        {
            get { return deviceReleaseRefExceedLimit; }
            set { deviceReleaseRefExceedLimit = value; }
        }

        List<BaseConnDev> deviceNeedSSV = new List<BaseConnDev>();

        public List<BaseConnDev> DeviceNeedSSV
        {
            get { return deviceNeedSSV; }
            set { deviceNeedSSV = value; }
        }

        List<BaseConnDev> deviceNeedSA = new List<BaseConnDev>();

        public List<BaseConnDev> DeviceNeedSA
        {
            get { return deviceNeedSA; }
            set { deviceNeedSA = value; }
        }

        /// <summary>
        /// Unlike the other four lists, this one collects rooms rather than devices.
        /// </summary>
        List<VRFModel.Canvas.Room> roomNeedMV = new List<VRFModel.Canvas.Room>();

        public List<VRFModel.Canvas.Room> RoomNeedMV
        {
            get { return roomNeedMV; }
            set { roomNeedMV = value; }
        }
    }
}
