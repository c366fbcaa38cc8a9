using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// default(WringSysType) is HeatPump.
    /// </summary>
    public enum WringSysType
    {
        /// <summary>
        /// 制热
        /// </summary>
        HeatPump = 0,

        /// <summary>
        /// 热回收
        /// </summary>
        HeatRecovery = 1,

        /// <summary>
        /// 制热水
        /// </summary>
        HeatWater = 2
    }
}
