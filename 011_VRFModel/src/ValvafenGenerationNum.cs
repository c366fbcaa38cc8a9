using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// VALVAFEN9 is 3, after GVMX at 2.
    /// </summary>
    public enum ValvafenGenerationNum
    {
        VALVAFEN5=0,

        GVM6=1,

        GVMX=2,
        VALVAFEN9=3
    }
}
