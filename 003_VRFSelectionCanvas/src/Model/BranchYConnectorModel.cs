/*
 * Models the three connection points of a Y joint on one device view model, with the total point
 * as the only upstream end. The constructor creates the points and then registers the shared show
 * and lock handlers from the base class. After the joint moves, RefreshOrthogonalCoordinates pulls
 * the linked pipe ends back onto it. DisConnect frees either one point or all three.
 */
using System;
using System.Collections.Generic;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// Y 型分歧管连接点：一个总管点、两个分支点
    /// </summary>
    [Serializable]
    public class BranchYConnectorModel : PointsConnectorModel
    {
        private PointModel total;
        private PointModel branch1;
        private PointModel branch2;

        public BranchYConnectorModel(DeviceVmBranchY deviceVm) : base(deviceVm)
        {
            m_BlockType = BlockType.BranchY;
            total = new PointModel(m_DeviceVm, PointPosition.Total);
            branch1 = new PointModel(m_DeviceVm, PointPosition.Branch1);
            branch2 = new PointModel(m_DeviceVm, PointPosition.Branch2);
            // Register walks Points, so it must run after all three points are assigned.
            Register();
        }

        /// <summary>
        /// The setters only swap the reference; the handlers added by Register stay on the point
        /// that was replaced.
        /// </summary>
        public PointModel TotalConnector { get { return total; } set { total = value; } }
        public PointModel Branch1Connector { get { return branch1; } set { branch1 = value; } }
        public PointModel Branch2Connector { get { return branch2; } set { branch2 = value; } }

        protected override PointModel[] Points
        {
            // Builds a new array on each call, in the fixed order total, branch 1, branch 2.
            get { return new[] { TotalConnector, Branch1Connector, Branch2Connector }; }
        }

        /// <summary>
        /// After the joint was moved, the pipe ends linked to its points are snapped back onto
        /// them.
        /// </summary>
        public void RefreshOrthogonalCoordinates()
        {
            // Points that have no link are skipped.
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
            // The position is ignored: every branch feeds from the total point.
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
                // DefaultPosition and any device position land here and disconnect all three
                // points.
                default:
                    foreach (PointModel pm in Points)
                        pm.DisConnect();
                    break;
            }
        }
    }
}
