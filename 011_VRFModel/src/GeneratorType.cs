using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Values start at 1, so default(GeneratorType) is not a member.
    /// </summary>
    public enum GeneratorType
    {
        /// <summary>
        /// 发生器
        /// </summary>
        Generator=1,

        /// <summary>
        /// 转换器
        /// </summary>
        Translator=2
    }
}
