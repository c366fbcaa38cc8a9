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
        Umatch_FC=13,

        // Members below have no rows in the database; they are appended with values that do not clash.
        /// <summary>
        /// 新风机(新)
        /// </summary>
        NewFreshAir=14,
        /// <summary>
        /// 模式转换器
        /// </summary>
        ODUConverter=15,
        /// <summary>
        /// 缓冲罐
        /// </summary>
        BufferTankF=16,
        /// <summary>
        /// 控制器
        /// </summary>
        Controller=17,
        /// <summary>
        /// 模块
        /// </summary>
        MODULE=18,
        /// <summary>
        /// 水箱机
        /// </summary>
        HSM=19,
        /// <summary>
        /// 热水机
        /// </summary>
        HTG=20
    }
}
