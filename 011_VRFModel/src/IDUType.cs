using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Values 5 and 6 and 9 and 10 are unused. The Umatch kinds use 11 to 13.
    /// </summary>
    public enum IDUType
    {
        /// <summary>
        /// 普通室内机
        /// </summary>
        NormalIDU=0,

        /// <summary>
        /// 新风系统主机
        /// </summary>
        FreshAir_X=1,

        /// <summary>
        /// 新风系统风机
        /// </summary>
        FreshAir_D=2,

        /// <summary>
        /// AHUKIT
        /// </summary>
        AHUKIT=3,

        /// <summary>
        /// DUCT
        /// </summary>
        Duct=4,
        /// <summary>
        /// 新排交换系统
        /// </summary>
        XRZ=7,
        /// <summary>
        /// AHU is 8. AHUKIT is a different member, 3.
        /// </summary>
        AHU=8,

        /// <summary>
        /// Umatch内机
        /// </summary>
        Umatch=11,

        /// <summary>
        /// Umatch风管机
        /// </summary>
        Umatch_Duct=12,

        /// <summary>
        /// Umatch风柜机
        /// </summary>
        Umatch_FC=13
    }
}
