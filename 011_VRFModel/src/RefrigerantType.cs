/*
 * Enum of refrigerant choices: R410A as 0, R32 as 1, R401AorR32 as 2.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum RefrigerantType
    {
        R410A = 0,

        R32 = 1,

        R401AorR32 = 2
    }
}
