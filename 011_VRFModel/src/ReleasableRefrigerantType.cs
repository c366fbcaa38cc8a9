using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Same regions as Area, but numbered from 0. Europe is 0 here and 1 in Area.
    /// </summary>
    public enum ReleasableRefrigerantType
    {
        /// <summary>
        /// 欧洲
        /// </summary>
        Europe = 0,

        /// <summary>
        /// 北美
        /// </summary>
        North_American = 1,

        /// <summary>
        /// 南美
        /// </summary>
        Latin_American = 2,

        /// <summary>
        /// 非洲
        /// </summary>
        Africa = 3,

        /// <summary>
        /// 亚洲
        /// </summary>
        Asia = 4,

        /// <summary>
        /// 中东
        /// </summary>
        Middle_East = 5,

        /// <summary>
        /// 澳大利亚
        /// </summary>
        Australia = 6,

        /// <summary>
        /// 台湾
        /// </summary>
        Taiwan = 7
    }
}
