using VRFModel.Common;
using VRFCommon;

namespace VRFProject.OutdoorUnit
{
    /// <summary>
    /// 分支管方向
    /// </summary>
    public enum VerticalPipeBranchDirection
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default,
        /// <summary>
        /// 向上
        /// </summary>
        Up,
        /// <summary>
        /// 向下
        /// </summary>
        Down
    }

    /// <summary>
    /// 室外机走向
    /// </summary>
    public enum OutdoorDirection
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default,
        /// <summary>
        /// 直接走向
        /// </summary>
        ToThis,
        /// <summary>
        /// 向上走最短
        /// </summary>
        ToUp,
        /// <summary>
        /// 向下走最短
        /// </summary>
        ToDown
    }

    /// <summary>
    /// 输入界面数据时的 室外机立管
    /// </summary>
    public enum OutdoorFloorVerticalPipeType   
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default,
        /// <summary>
        /// 是
        /// </summary>
        YES,
        /// <summary>
        /// 否
        /// </summary>
        NO
    }
}
