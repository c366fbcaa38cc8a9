using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// The value chooses which outlet pipes a branch has. TwoPipe and MultiPipe list only gas and
    /// liquid outlets.
    /// </summary>
    public enum BranchDiameterType
    {
        /// <summary>
        /// 2 pipe （分歧管出口类型只有 Gas pipe和Liquid）
        /// </summary>
        TwoPipe = 0,

        /// <summary>
        /// 3 pipe
        /// </summary>
        ThreePipe = 1,

        /// <summary>
        /// HW机型多管（分歧管出口类型只有 Gas pipe和Liquid）
        /// </summary>
        MultiPipe = 2,

        /// <summary>
        /// Sw机型分歧管
        /// </summary>
        OnePipe = 3
    }
}
