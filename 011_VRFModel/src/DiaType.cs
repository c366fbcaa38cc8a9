using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Dia类型
    /// </summary>
    public enum DiaType
    {
        /// <summary>
        /// Gas-Low
        /// </summary>
        GasLow = 0,

        /// <summary>
        /// Gas-Hight
        /// </summary>
        GasHigh = 1,

        /// <summary>
        /// Liquid
        /// </summary>
        Liquid = 3
    }
}
