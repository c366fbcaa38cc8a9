/*
 * Enum with Default as 0, and M1 to M4 whose values match their digits.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// 压缩机数量
    /// </summary>
    public enum OduMaxIDUConutType
    {
        Default=0,
        M1=1,
        M2=2,
        M3=3,
        M4=4
    }
}
