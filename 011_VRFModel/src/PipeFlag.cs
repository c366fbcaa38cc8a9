/*
 * Enum of members L1 to L8 valued 1 to 8; no member is 0.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
namespace VRFModel .Enum
{
   
    public enum PipeFlag
    {
        L1=1,
        L2=2,
        L3=3,
        L4=4,
        L5=5,
        L6=6,
        L7=7,
        L8=8,


    }
}
