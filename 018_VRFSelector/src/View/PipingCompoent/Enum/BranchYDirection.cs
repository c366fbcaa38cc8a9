using System;

namespace VRFSelector.View.PipingCompoent.Enum
{
    /// <summary>
    /// BranchY的方向
    /// </summary>
    [Serializable]
    public enum BranchYDirection
    {
        /// <summary>
        /// 朝上
        /// </summary>
        Up,
        /// <summary>
        /// 朝左
        /// </summary>
        Left,
        /// <summary>
        /// Numbering is implicit: with Left_ODU here, Right is 3 and Down is 4. Adding members
        /// mid-list shifts later values.
        /// </summary>
        Left_ODU,

        /// <summary>
        /// 朝右
        /// </summary>
        Right,
        /// <summary>
        /// 朝下
        /// </summary>
        Down
    }
}
