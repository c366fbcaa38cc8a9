/*
 * Enum of members P0 to P5 whose values equal their digits.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum ParameterType
    {
        P0=0,
        P1=1,
        P2=2,
        P3=3,
        P4=4,
        P5=5
    }
}
