/*
 * Adds a device's size, mirroring, block type, top view, wind, pipe connect, cassette and
 * message-source fields to ToolData. Each field sits behind a setter that raises PropertyChanged
 * only when the value changes. UpdataDeviceData copies another instance into this one through
 * those setters, so listeners see one notification for each field that actually differs.
 */
using System;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 设备数据：画布图元与项目模型共用的设备信息（前八项同 ToolData）
    /// </summary>
    [Serializable]
    public class DeviceData : ToolData
    {
        private double Width;
        /// <summary>
        /// 宽
        /// </summary>
        public double m_Width
        {
            get { return Width; }
            // The name is passed explicitly and matches the property, so views bound to m_Width
            // are notified.
            set { UpdateProperty(ref Width, value, "m_Width"); }
        }

        private double Length;
        /// <summary>
        /// 长
        /// </summary>
        public double m_Length
        {
            get { return Length; }
            set { UpdateProperty(ref Length, value, "m_Length"); }
        }

        private double Height;
        /// <summary>
        /// 高
        /// </summary>
        public double m_Height
        {
            get { return Height; }
            set { UpdateProperty(ref Height, value, "m_Height"); }
        }

        private bool IsVerticalMirrorFlip;
        /// <summary>
        /// 垂直镜像
        /// </summary>
        public bool m_IsVerticalMirrorFlip
        {
            get { return IsVerticalMirrorFlip; }
            set { UpdateProperty(ref IsVerticalMirrorFlip, value, "m_IsVerticalMirrorFlip"); }
        }

        private bool IsHorizontalMirrorFlip;
        /// <summary>
        /// 水平镜像
        /// </summary>
        public bool m_IsHorizontalMirrorFlip
        {
            get { return IsHorizontalMirrorFlip; }
            set { UpdateProperty(ref IsHorizontalMirrorFlip, value, "m_IsHorizontalMirrorFlip"); }
        }

        private BlockType BlockType;
        /// <summary>
        /// 图元类型
        /// </summary>
        public BlockType m_BlockType
        {
            get { return BlockType; }
            set { UpdateProperty(ref BlockType, value, "m_BlockType"); }
        }

        private string TopViewType;
        /// <summary>
        /// 顶视图类型
        /// </summary>
        public string m_TopViewType
        {
            get { return TopViewType; }
            // Strings compare by value through Object.Equals, so assigning an equal string raises
            // nothing.
            set { UpdateProperty(ref TopViewType, value, "m_TopViewType"); }
        }

        private WindMode DeviceWindMode;
        /// <summary>
        /// 出风模式
        /// </summary>
        public WindMode m_DeviceWindMode
        {
            get { return DeviceWindMode; }
            set { UpdateProperty(ref DeviceWindMode, value, "m_DeviceWindMode"); }
        }

        private DeviceConnectMode DeviceConnectMode;
        /// <summary>
        /// 配管进出模式
        /// </summary>
        public DeviceConnectMode m_DeviceConnectMode
        {
            get { return DeviceConnectMode; }
            set { UpdateProperty(ref DeviceConnectMode, value, "m_DeviceConnectMode"); }
        }

        private bool IsCassette;
        /// <summary>
        /// 是否嵌入式
        /// </summary>
        public bool m_IsCassette
        {
            get { return IsCassette; }
            set { UpdateProperty(ref IsCassette, value, "m_IsCassette"); }
        }

        private DeviceMesType DeviceMesType;
        /// <summary>
        /// 消息来源
        /// </summary>
        public DeviceMesType m_DeviceMesType
        {
            get { return DeviceMesType; }
            set { UpdateProperty(ref DeviceMesType, value, "m_DeviceMesType"); }
        }

        /// <summary>
        /// 更新设备数据
        /// </summary>
        public void UpdataDeviceData(DeviceData device)
        {
            // As UpdataToolData: device id, system id and action keep their values.
            UpdataToolData(device);
            // device must not be null. The fields are copied one by one, so a listener on an early
            // field may still see old values in the later ones.
            m_Width = device.m_Width;
            // When this object is a PipeData, the call goes to DeviceData's m_Length rather than
            // PipeData's hiding property, so PipeLengthChanged is not raised here.
            m_Length = device.m_Length;
            m_Height = device.m_Height;
            m_IsVerticalMirrorFlip = device.m_IsVerticalMirrorFlip;
            m_IsHorizontalMirrorFlip = device.m_IsHorizontalMirrorFlip;
            m_BlockType = device.m_BlockType;
            m_TopViewType = device.m_TopViewType;
            m_DeviceWindMode = device.m_DeviceWindMode;
            m_DeviceConnectMode = device.m_DeviceConnectMode;
            m_IsCassette = device.m_IsCassette;
        }
    }
}
