using System;
namespace VRFCommon
{
    /// <summary>
    /// 冷媒设计模式
    /// </summary>
    [Serializable]
    public enum SelectionDesignMode
    {
        /// <summary>
        /// 级别选择模式
        /// </summary>
        Process,
        /// <summary>
        /// 画布选择模式
        /// </summary>
        Canvas,
    }

    /// <summary>
    /// 选择系统
    /// </summary>
    [Serializable]
    public enum SelectorType
    {
        /// <summary>
        /// 2管机
        /// </summary>
        VRF,
        /// <summary>
        /// Umatch
        /// </summary>
        Umatch,
        /// <summary>
        /// rooftop
        /// </summary>
        RoofTop,
    }
}

namespace VRFCommon.Enum
{
    public enum ParametersType
    {
        VRFIDU,
        VRFODU,
        UMATCHIDU,
        UMATCHODU,
        RoofTop
    }
}
