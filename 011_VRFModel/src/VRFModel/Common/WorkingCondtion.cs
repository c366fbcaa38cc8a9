/*
 * Groups operating ranges for a water-side system: four OperationTemp low/up pairs (indoor inlet
 * and outdoor outlet water, each for cooling and heating) and an OperationWaterFlow. Every member
 * is a struct, so a getter returns a copy. To change a range, fetch it, edit the fetched value and
 * assign it back.
 */
using System;
using VRFCommon.Units;
namespace VRFModel.Common
{
    /// <summary>
    /// 工况参数
    /// </summary>
    [Serializable]
    public class WorkingCondtion
    {
        private OperationTemp _InOperationTemp_C;
        /// <summary>
        /// 室内侧进水温度制冷(C)
        /// </summary>
        public OperationTemp m_InOperationTemp_C
        {
            get { return _InOperationTemp_C; }
            set { _InOperationTemp_C = value; }
        }

        private OperationTemp _InOperationTemp_H;
        /// <summary>
        /// 室内侧进水温度制热(C)
        /// </summary>
        public OperationTemp m_InOperationTemp_H
        {
            get { return _InOperationTemp_H; }
            set { _InOperationTemp_H = value; }
        }

        private OperationTemp _OutOperationTemp_C;
        /// <summary>
        /// 室外侧出水温度制冷(C)
        /// </summary>
        public OperationTemp m_OutOperationTemp_C
        {
            get { return _OutOperationTemp_C; }
            set { _OutOperationTemp_C = value; }
        }

        private OperationTemp _OutOperationTemp_H;
        /// <summary>
        ///室外侧出水温度制热(C)
        /// </summary>
        public OperationTemp m_OutOperationTemp_H
        {
            get { return _OutOperationTemp_H; }
            set { _OutOperationTemp_H = value; }
        }

        /// <summary>
        /// OperationWaterFlow has no fields, so this member holds no per-object data and reports
        /// the same constant bounds for every instance.
        /// </summary>
        private OperationWaterFlow _WaterFlow;
        /// <summary>
        /// 水流量
        /// </summary>
        public OperationWaterFlow m_WaterFlow
        {
            get { return _WaterFlow; }
            set { _WaterFlow = value; }
        }
    }
}
