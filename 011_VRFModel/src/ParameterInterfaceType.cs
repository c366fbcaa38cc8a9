/*
 * Enum of members PT0 to PT20 whose values equal their digits, 0 through 20.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum ParameterInterfaceType
    {
        PT0=0,
        PT1=1,
        PT2=2,
        PT3=3,
        PT4=4,
        PT5=5,
        PT6=6,
        PT7=7,
        PT8=8,
        PT9=9,
        PT10=10,
        PT11=11,
        /// <summary>
        /// Pt12 is cased differently from the other members, so any case-sensitive lookup by name
        /// must spell it exactly this way.
        /// </summary>
        Pt12 = 12,
        PT13=13,
        PT14=14,
        PT15=15,
        PT16=16,
        PT17=17,
        PT18=18,
        PT19=19,
        PT20=20,
    }
}
