using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Fall From IDU 类型, 计算Fall距离
    /// </summary>
    public enum DropFromIdu
    {
        /// <summary>
        /// ODU 部分高于 IDU 部分
        /// </summary>
        OduAbove = 1,

        /// <summary>
        /// ODU部分 等于 IDU 部分
        /// </summary>
        Zero = 2,

        /// <summary>
        /// ODU 部分低于 IDU 部分
        /// </summary>
        IduAbove = 3
    }
}
