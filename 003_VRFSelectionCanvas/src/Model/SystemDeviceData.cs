/*
 * Extends DeviceData with one floor Guid whose setter goes through the inherited UpdateProperty
 * under its own property name.
 */
using System;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas.Model
{
    [Serializable]
    public class SystemDeviceData : DeviceData
    {
        /// <summary>
        /// Defaults to Guid.Empty until a floor is assigned.
        /// </summary>
        private Guid _NotConnectedFloorGuid = Guid.Empty;
        /// <summary>
        /// 未連結視窗的樓層Guid
        /// </summary>
        public Guid m_NotConnectedFloorGuid 
        {
            get { return _NotConnectedFloorGuid; }
            set 
            {
                UpdateProperty(ref _NotConnectedFloorGuid, value, "m_NotConnectedFloorGuid");
            }
        }
    }
}
