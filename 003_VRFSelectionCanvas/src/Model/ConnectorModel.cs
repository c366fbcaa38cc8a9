/*
 * Defines the connection-point model that a canvas device carries, plus a group variant that
 * shows, locks and drags its points together. ConnectorModel holds the owning device view model, a
 * block type and a device-wide PointStatus, which it pushes out through an event. Its virtual
 * upstream, disconnect and move methods do nothing in the base class. PointsConnectorModel wires
 * each point's PropertyChanged and its own status event in Register. Subclasses call Register
 * after creating their points, and it runs again after deserialization because event fields are
 * not serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
                // UpdateProperty notifies only on a change, but the event below fires on every
                // set, so assigning the same status still pushes it to all points.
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

        /// <summary>
        /// The base defaults are an empty upstream list, a null upstream point, false, and a
        /// disconnect and move that do nothing.
        /// </summary>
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

    /// <summary>
    /// 一组连接点一起显示、锁定与拖动的连接点模型（一般设备与 Y 型分歧管）
    /// </summary>
    [Serializable]
    public abstract class PointsConnectorModel : ConnectorModel
    {
        /// <summary>
        /// Both flags start true, so new points are shown and hit-testable until a layer changes
        /// them.
        /// </summary>
        private bool isShowConnectors = true;
        private bool isHitTestVisible = true;

        protected PointsConnectorModel(DeviceVm deviceVm) : base(deviceVm)
        {
        }

        protected abstract PointModel[] Points { get; }

        /// <summary>
        /// Runs once the object is deserialized. The constructor does not run then, so without this
        /// call no point would be subscribed.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            Register();
        }

        /// <summary>
        /// Called by the constructor once the points exist, and after deserialization.
        /// </summary>
        protected void Register()
        {
            foreach (PointModel pm in Points)
                pm.PropertyChanged += Connector_PropertyChanged;
            // The model listens to its own status event, so the setter in ConnectorModel reaches
            // each point.
            PointStatusChanged += ConnectorModel_PointStatusChanged;
        }

        public bool IsHitTestVisible
        {
            get { return isHitTestVisible; }
            set { UpdateProperty(ref isHitTestVisible, value); }
        }

        public bool IsShowConnectors
        {
            get { return isShowConnectors; }
            set { UpdateProperty(ref isShowConnectors, value); }
        }

        /// <summary>
        /// A point that connects is hidden and locked; one that disconnects is shown and freed.
        /// </summary>
        private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pm = sender as PointModel;
            // While connectors are hidden, the handler does nothing, so a point that connects
            // during that time keeps its earlier visibility and status.
            if (pm != null && e.PropertyName == "IsPointConnected" && IsShowConnectors)
            {
                pm.IsVisibility = !pm.IsPointConnected;
                // For example, when a pipe end attaches, IsPointConnected becomes true, so the
                // point is hidden and set to IsLock.
                pm.PointStatus = pm.IsPointConnected ? PointStatus.IsLock : PointStatus.IsFree;
            }
        }

        private void ConnectorModel_PointStatusChanged(PointStatus sender)
        {
            foreach (PointModel pm in Points)
                pm.PointStatus = sender;
        }

        /// <summary>
        /// Only free points follow the show flag.
        /// </summary>
        public void IsShowConnectorsChange(bool status)
        {
            // Locked points are skipped, so a connected point stays hidden when connectors are
            // shown again.
            IsShowConnectors = status;
            foreach (PointModel pm in Points)
                if (pm.PointStatus == PointStatus.IsFree)
                    pm.IsVisibility = IsShowConnectors;
        }

        public void IsHitableLayerChange(bool status)
        {
            IsHitTestVisible = status;
            // As with visibility, only free points take the new hit-test flag.
            foreach (PointModel pm in Points)
                if (pm.PointStatus == PointStatus.IsFree)
                    pm.IsHitTestVisible = IsHitTestVisible;
        }

        /// <summary>
        /// Each point and any point linked to it move by the same offset.
        /// </summary>
        public override void MoveConnectPoint(double dx, double dy)
        {
            foreach (PointModel pm in Points)
            {
                pm.DragMovePoint(dx, dy);
                // Moving the linked end as well keeps the pipe attached. For example, an offset of
                // (5, -3) shifts both the device point and the pipe end on it by the same amount.
                if (pm.m_ConnectedPoint != null)
                    pm.m_ConnectedPoint.DragMovePoint(dx, dy);
            }
        }
    }
}
