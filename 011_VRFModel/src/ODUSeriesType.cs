using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// 室外机系列
    /// </summary>
    public enum ODUSeriesType
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// MINI
        /// </summary>
        Mini = 1,

        /// <summary>
        /// 扁平机
        /// </summary>
        Slim = 2,

        /// <summary>
        /// 水机
        /// </summary>
        Water = 4,

        /// <summary>
        /// Umatch室外机
        /// </summary>
        UMatch=11,
        /// <summary>
        /// Ultra HR-6室外机
        /// </summary>
        Ultra_HR_6=5,
        /// <summary>
        /// Ultra Mini-6室外机
        /// </summary>
        Ultra_Mini_6=6,

        /// <summary>
        /// VALVAFENFlex
        /// </summary>
        Flex=7
    }
}
