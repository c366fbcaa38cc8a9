/*
 * Enum with two members, Outdoor as 0 and Indoor as 1.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum BlockValveType
    {
        Outdoor=0,
        Indoor=1
    }
}
