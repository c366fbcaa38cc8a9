/*
 * Enum of message severity, with Warn as 0 and Error as 1.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum MesType
    {
        Warn =0,
        Error =1
    }
}
