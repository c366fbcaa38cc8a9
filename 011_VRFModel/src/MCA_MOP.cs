using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// MCA or MOP 类型
    /// </summary>
    public enum MCA_MOP
    {
        /// <summary>
        /// MCA
        /// </summary>
        MCA = 0,

        /// <summary>
        /// MOP
        /// </summary>
        MOP = 1
    }
}
