using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// Umatch is 10, separate from the VALVAFEN generations at 0 and 1.
    /// </summary>
    public enum GeneaLogyType
    {
        VALVAFEN5 = 0,

        VALVAFEN6 = 1,

        Umatch = 10
    }
}
