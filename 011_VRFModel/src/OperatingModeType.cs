using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// default(OperatingModeType) is Heating, not Shutdown.
    /// </summary>
    public enum OperatingModeType
    {
        /// <summary>
        /// 制热
        /// </summary>
        Heating=0,

        /// <summary>
        /// 制冷
        /// </summary>
        Cooling=1,

        /// <summary>
        /// 关机
        /// </summary>
        Shutdown=2
    }
}
