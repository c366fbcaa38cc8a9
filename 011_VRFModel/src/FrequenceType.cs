/*
 * Enum of mains frequencies whose numeric values equal the hertz figure, 50 and 60.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum FrequenceType
    {
        /// <summary>
        /// 50Hz
        /// </summary>
        _50Hz = 50,

        _60Hz = 60
    }
}
