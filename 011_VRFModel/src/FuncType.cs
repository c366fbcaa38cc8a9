using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// The water-source variants start at 10. Values 4 to 9 are unused.
    /// </summary>
    public enum FuncType
    {
        /// <summary>
        /// 制热
        /// </summary>
        Heatpump = 0,

        /// <summary>
        /// 热回收
        /// </summary>
        HeatRecovery = 1,

        /// <summary>
        /// 制热水
        /// </summary>
        HeatWater = 2,

        /// <summary>
        /// 制冷
        /// </summary>
        CoolingOnly = 3,

        WaterHeatpump = 10,

        WaterHeatRecovery = 11
    }
}
