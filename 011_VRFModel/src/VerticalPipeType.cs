using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// The values act as flags: UpAndDown (3) is Up (1) combined with Down (2).
    /// </summary>
    public enum VerticalPipeType
    {
        /// <summary>
        /// 不相连
        /// </summary>
        NoConnect=0,

        /// <summary>
        /// 与上相连
        /// </summary>
        Up=1,

        /// <summary>
        /// 与下相连
        /// </summary>
        Down=2,

        /// <summary>
        /// 上与下相连
        /// </summary>
        UpAndDown=3
    }
}
