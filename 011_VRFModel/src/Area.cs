using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Values start at 1, so default(Area) is 0 and matches no region. ReleasableRefrigerantType
    /// lists the same regions starting at 0, so converting between the two by number is off by one.
    /// </summary>
    public enum Area
    {
        /// <summary>
        /// 欧洲
        /// </summary>
        Europe = 1,

        /// <summary>
        /// 北美
        /// </summary>
        North_American = 2,

        /// <summary>
        /// 南美
        /// </summary>
        Latin_American = 3,

        /// <summary>
        /// 非洲
        /// </summary>
        Africa = 4,

        /// <summary>
        /// 亚洲
        /// </summary>
        Asia = 5,

        /// <summary>
        /// 中东
        /// </summary>
        Middle_East = 6,

        /// <summary>
        /// 澳大利亚
        /// </summary>
        Australia = 7,

        /// <summary>
        /// 台湾
        /// </summary>
        Taiwan = 8,

        /// <summary>
        /// 未匹配任何区域 (default(Area))
        /// </summary>
        DEFAULT = 0
    }
}
