using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// default(OutWindOrentation) is Up.
    /// </summary>
    public enum OutWindOrentation
    {
       /// <summary>
        /// 上出风
       /// </summary>
      Up=0,

      /// <summary>
      /// 侧出风
      /// </summary>
      Side=1,

      /// <summary>
      /// 侧出风-模块机
      /// </summary>
      SideModule=2
    }
}
