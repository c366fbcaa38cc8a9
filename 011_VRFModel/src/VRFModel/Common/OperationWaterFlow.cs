/*
 * Supplies fixed water-flow bounds as two pairs, Low/Up and Low_id80/Up_id80. Each getter builds a
 * new WaterFlow whose CalcValue is a constant. The struct has no fields, so every instance,
 * including default(OperationWaterFlow), reports the same bounds, and changing a returned
 * WaterFlow never affects later reads.
 */
using System;
using VRFCommon.Units;
namespace VRFModel.Common
{
    /// <summary>
    /// 水系统运行范围
    /// </summary>
    [Serializable]
    public struct OperationWaterFlow
    {
        /// <summary>
        /// L/S
        /// </summary>
        public WaterFlow Low
        {
            get
            {
                // Low is 4.8 against Up at 11; if either constant changes, keep Low below Up.
                return new WaterFlow()
                 {
                     //m3/h 1-80HP
                     //1m3/h = 0.002778 L/S
                     CalcValue = 4.8
                 };
            }
        }
        /// <summary>
        /// L/S
        /// </summary>
        public WaterFlow Up
        {
            get
            {
                return new WaterFlow()
                {
                    //m3/h 1-80HP
                    CalcValue = 11
                };
            }
        }

        /// <summary>
        /// L/S
        /// </summary>
        public WaterFlow Low_id80
        {
            get
            {
                // This pair, 5.4 to 18, stands apart from Low/Up and is not derived from it.
                return new WaterFlow()
                {
                    //m3/h 6-18t/wp
                    CalcValue = 5.4
                };
            }
        }

        /// <summary>
        /// L/S
        /// </summary>
        public WaterFlow Up_id80
        {
            get
            {
                return new WaterFlow()
                {
                    //m3/h 6-18t/wp
                    CalcValue = 18
                };
            }
        }
    }
}
