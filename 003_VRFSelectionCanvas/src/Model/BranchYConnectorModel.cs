using System;
using System.Collections.Generic;
using System.ComponentModel;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// Y 型分歧管连接点：一个总管点、两个分支点
    /// </summary>
    [Serializable]
    public class BranchYConnectorModel : ConnectorModel
    {
        private PointModel total;
        private PointModel branch1;
        private PointModel branch2;

        private bool isShowConnectors = true;
        private bool isHitTestVisible = true;

        public BranchYConnectorModel(DeviceVmBranchY deviceVm) : base(deviceVm)
        {
            m_BlockType = BlockType.BranchY;
            total = new PointModel(m_DeviceVm, PointPosition.Total);
            branch1 = new PointModel(m_DeviceVm, PointPosition.Branch1);
            branch2 = new PointModel(m_DeviceVm, PointPosition.Branch2);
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

        public PointModel TotalConnector { get { return total; } set { total = value; } }
        public PointModel Branch1Connector { get { return branch1; } set { branch1 = value; } }
        public PointModel Branch2Connector { get { return branch2; } set { branch2 = value; } }

        private PointModel[] Points
        {
            get { return new[] { TotalConnector, Branch1Connector, Branch2Connector }; }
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
        /// After the joint was moved, the pipe ends linked to its points are snapped back onto
        /// them.
        /// </summary>
        public void RefreshOrthogonalCoordinates()
        {
            foreach (PointModel pm in Points)
                if (pm.m_ConnectedPoint != null)
                    pm.m_ConnectedPoint.SetConnectedPoint(pm);
        }

        /// <summary>
        /// Total is the one upstream point.
        /// </summary>
        public override List<PointModel> GetUpstreamPointModelList()
        {
            return new List<PointModel> { TotalConnector };
        }

        public override PointModel GetUpstreamPointModel(PointPosition position)
        {
            return TotalConnector;
        }

        public override void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            switch (pointPosition)
            {
                case PointPosition.Total:
                    TotalConnector.DisConnect();
                    break;
                case PointPosition.Branch1:
                    Branch1Connector.DisConnect();
                    break;
                case PointPosition.Branch2:
                    Branch2Connector.DisConnect();
                    break;
                default:
                    foreach (PointModel pm in Points)
                        pm.DisConnect();
                    break;
            }
        }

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
