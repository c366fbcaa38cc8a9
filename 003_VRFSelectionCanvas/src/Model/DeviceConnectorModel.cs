using System;
using System.Collections.Generic;
using System.ComponentModel;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 一般设备（室内机、室外机、立管）的连接点：设备点及左、上、下三个连接点
    /// </summary>
    [Serializable]
    public class DeviceConnectorModel : ConnectorModel
    {
        private PointModel devicePoint;
        private PointModel deviceLeft;
        private PointModel deviceTop;
        private PointModel deviceBottom;

        private bool isShowConnectors = true;
        private bool isHitTestVisible = true;

        public DeviceConnectorModel(DeviceVm deviceVm) : base(deviceVm)
        {
            m_BlockType = BlockType.Device;
            devicePoint = new PointModel(m_DeviceVm, PointPosition.DevicePoint);
            deviceLeft = new PointModel(m_DeviceVm, PointPosition.DeviceLeft);
            deviceTop = new PointModel(m_DeviceVm, PointPosition.DeviceTop);
            deviceBottom = new PointModel(m_DeviceVm, PointPosition.DeviceBottom);
            Register();
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            Register();
        }

        private void Register()
        {
            foreach (PointModel pm in Points)
                pm.PropertyChanged += Connector_PropertyChanged;
            PointStatusChanged += ConnectorModel_PointStatusChanged;
        }

        public PointModel DevicePoint { get { return devicePoint; } set { devicePoint = value; } }
        public PointModel DeviceLeft { get { return deviceLeft; } set { deviceLeft = value; } }
        public PointModel DeviceTop { get { return deviceTop; } set { deviceTop = value; } }
        public PointModel DeviceBottom { get { return deviceBottom; } set { deviceBottom = value; } }

        private PointModel[] Points
        {
            get { return new[] { DevicePoint, DeviceLeft, DeviceTop, DeviceBottom }; }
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
            if (pm != null && e.PropertyName == "IsPointConnected" && IsShowConnectors)
            {
                pm.IsVisibility = !pm.IsPointConnected;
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
            IsShowConnectors = status;
            foreach (PointModel pm in Points)
                if (pm.PointStatus == PointStatus.IsFree)
                    pm.IsVisibility = IsShowConnectors;
        }

        public void IsHitableLayerChange(bool status)
        {
            IsHitTestVisible = status;
            foreach (PointModel pm in Points)
                if (pm.PointStatus == PointStatus.IsFree)
                    pm.IsHitTestVisible = IsHitTestVisible;
        }

        /// <summary>
        /// Every point of a unit can take its upstream pipe.
        /// </summary>
        public override List<PointModel> GetUpstreamPointModelList()
        {
            return new List<PointModel>(Points);
        }

        /// <summary>
        /// The point at the given position, or the device point for any other position.
        /// </summary>
        public override PointModel GetUpstreamPointModel(PointPosition position)
        {
            switch (position)
            {
                case PointPosition.DeviceLeft:
                    return DeviceLeft;
                case PointPosition.DeviceTop:
                    return DeviceTop;
                case PointPosition.DeviceBottom:
                    return DeviceBottom;
                default:
                    return DevicePoint;
            }
        }

        /// <summary>
        /// A named position disconnects just that point; any other value disconnects all four.
        /// </summary>
        public override void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            switch (pointPosition)
            {
                case PointPosition.DevicePoint:
                case PointPosition.DeviceLeft:
                case PointPosition.DeviceTop:
                case PointPosition.DeviceBottom:
                    GetUpstreamPointModel(pointPosition).DisConnect();
                    break;
                default:
                    foreach (PointModel pm in Points)
                        pm.DisConnect();
                    break;
            }
        }

        /// <summary>
        /// Each point and any point linked to it move by the same offset.
        /// </summary>
        public override void MoveConnectPoint(double dx, double dy)
        {
            foreach (PointModel pm in Points)
            {
                pm.DragMovePoint(dx, dy);
                if (pm.m_ConnectedPoint != null)
                    pm.m_ConnectedPoint.DragMovePoint(dx, dy);
            }
        }
    }
}
