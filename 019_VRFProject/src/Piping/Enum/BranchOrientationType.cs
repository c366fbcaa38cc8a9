using System;

namespace VRFProject.Piping.Enum
{
    /// <summary>
    /// 分支方向
    /// </summary>
    [Serializable]
    public enum BranchOrientationType
    {
        /// <summary>
        /// 横线方向，向上
        /// </summary>
        HorizontalUp,
        /// <summary>
        /// 横线方向，向左
        /// </summary>
        HorizontalLeft,
        /// <summary>
        /// 竖线方向，向上
        /// </summary>
        VerticalUp,
        /// <summary>
        /// 竖线方向，向左
        /// </summary>
        VerticalLeft
    }
}
