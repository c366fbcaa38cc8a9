/*
 * Pairs a lower and an upper double bound for connectable indoor-unit capacity. Copy returns a new
 * struct with the same two values.
 */
using System;

namespace VRFModel.Enum
{
    /// <summary>
    /// 室内机容量（可连接的）
    /// </summary>
    [Serializable]
    public struct CapaRange
    {
        /// <summary>
        /// 下限
        /// </summary>
        public double low { get; set; }
        /// <summary>
        /// 上限
        /// </summary>
        public double high { get; set; }

        public CapaRange Copy()
        {
            CapaRange range = new CapaRange();
            range.low = this.low;
            range.high = this.high;
            return range;
        }
    }
}
