using System;
using System.Collections .Generic;

namespace VRFModel .Common
{
    /// <summary>
    /// Serializable, so the numeric values 1 and 2 are what gets stored. There is no member for 0.
    /// </summary>
    [Serializable()]
    public enum AdjustType
    {
        /// <summary>
        /// 只调整内机冷媒
        /// </summary>
        OnlyIdrUnit=1,
        /// <summary>
        /// 同时调整内机冷媒和外机冷媒
        /// </summary>
        BothIndUnitAndOdrUnit=2        
    }


    /// <summary>
    /// Members 0 and 1 are serializable. Keep the values stable for saved data.
    /// </summary>
    [Serializable()]
    public enum CorrectionMethodType
    {
        /// <summary>
        /// 一次修正值加入
        /// </summary>
        OneTime = 0,
        /// <summary>
        /// 二次补正
        /// </summary>
        Second = 1
    }
}
