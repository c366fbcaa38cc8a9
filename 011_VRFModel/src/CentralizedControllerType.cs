/*
 * Enum with two members, CC as 0 and NET as 1.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum CentralizedControllerType
    {
        CC = 0,
        NET = 1
    }
}
