/*
 * Models the four connection points of an ordinary unit, any of which can take the upstream pipe.
 * The constructor creates the points for the device view model and then registers them with the
 * base class, which keeps their visibility, lock state and drag movement in step. Lookups and
 * disconnects map a PointPosition to one point. Otherwise they fall back to the device point or to
 * all four.
 */
using System;
using System.Collections.Generic;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 一般设备（室内机、室外机、立管）的连接点：设备点及左、上、下三个连接点
    /// </summary>
    [Serializable]
    public class DeviceConnectorModel : PointsConnectorModel
    {
        private PointModel devicePoint;
        private PointModel deviceLeft;
        private PointModel deviceTop;
        private PointModel deviceBottom;

        public DeviceConnectorModel(DeviceVm deviceVm) : base(deviceVm)
        {
            m_BlockType = BlockType.Device;
            devicePoint = new PointModel(m_DeviceVm, PointPosition.DevicePoint);
            deviceLeft = new PointModel(m_DeviceVm, PointPosition.DeviceLeft);
            deviceTop = new PointModel(m_DeviceVm, PointPosition.DeviceTop);
            deviceBottom = new PointModel(m_DeviceVm, PointPosition.DeviceBottom);
            // Must follow the four assignments, because Register subscribes to every entry of
            // Points.
            Register();
        }

        /// <summary>
        /// The setters only swap the reference. The replaced point keeps its handlers, and the new
        /// one gets none until Register runs.
        /// </summary>
        public PointModel DevicePoint { get { return devicePoint; } set { devicePoint = value; } }
        public PointModel DeviceLeft { get { return deviceLeft; } set { deviceLeft = value; } }
        public PointModel DeviceTop { get { return deviceTop; } set { deviceTop = value; } }
        public PointModel DeviceBottom { get { return deviceBottom; } set { deviceBottom = value; } }

        protected override PointModel[] Points
        {
            // Builds a new array on each call, ordered device point, left, top, bottom; the
            // upstream list keeps this order.
            get { return new[] { DevicePoint, DeviceLeft, DeviceTop, DeviceBottom }; }
        }

        /// <summary>
        /// Every point of a unit can take its upstream pipe.
        /// </summary>
        public override List<PointModel> GetUpstreamPointModelList()
        {
            // Returns a new list, so callers may change it without touching the model.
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
                    // Goes through GetUpstreamPointModel, which maps each of these four values to
                    // its own point.
                    GetUpstreamPointModel(pointPosition).DisConnect();
                    break;
                default:
                    foreach (PointModel pm in Points)
                        pm.DisConnect();
                    break;
            }
        }
    }
}
