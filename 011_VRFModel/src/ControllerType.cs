/*
 * Enum of controller kinds, each member carrying a Description attribute text.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
using System.ComponentModel;
namespace VRFModel .Enum
{
    public enum ControllerType
    {
        [Description("XK")]
        XK=0,
       [Description("YK")]
       YK=1,
       /// <summary>
       /// Every member from here down carries the same Description text as XK; only YK has its own
       /// text.
       /// </summary>
       [Description("XK")]
       DB=2,
       [Description("XK")]
       VA=3,
       [Description("XK")]
       LC=4,
       [Description("XK")]
       GC =5,
    }
}
