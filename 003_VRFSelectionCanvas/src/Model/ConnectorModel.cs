using System;
using System.Collections.Generic;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 设备连接点模型基类
    /// </summary>
    [Serializable]
    public class ConnectorModel : INPCBase
    {
        private DeviceVm deviceVm;
        private BlockType blockType;
        private PointStatus pointStatus;

        [field: NonSerialized]
        public event PointStatusChangedDelegate PointStatusChanged;

        /// <summary>
        /// 连接点位置需要重新计算（由画布上的连接点控件处理）
        /// </summary>
        [field: NonSerialized]
        public event UpdatePointPositionChangedDelegate UpdatePointPositionChanged;

        public ConnectorModel(DeviceVm vm)
        {
            deviceVm = vm;
        }

        public DeviceVm m_DeviceVm
        {
            get { return deviceVm; }
            set { UpdateProperty(ref deviceVm, value); }
        }

        public BlockType m_BlockType
        {
            get { return blockType; }
            set { UpdateProperty(ref blockType, value); }
        }

        /// <summary>
        /// 整个设备的连接点状态，设置后传给每个连接点
        /// </summary>
        public PointStatus PointStatus
        {
            get { return pointStatus; }
            set
            {
                UpdateProperty(ref pointStatus, value);
                PointStatusChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// 通知连接点控件重新定位连接点
        /// </summary>
        public void UpdatePointPosition()
        {
            UpdatePointPositionChanged?.Invoke();
        }

        public virtual List<PointModel> GetUpstreamPointModelList()
        {
            return new List<PointModel>();
        }

        public virtual PointModel GetUpstreamPointModel(PointPosition position)
        {
            return null;
        }

        public virtual bool GetResultOfMoreThanTwoConnection()
        {
            return false;
        }

        public virtual void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
        }

        public virtual void MoveConnectPoint(double dx, double dy)
        {
        }

        public delegate void PointStatusChangedDelegate(PointStatus sender);
        public delegate void UpdatePointPositionChangedDelegate();
    }
}
