using System;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    /// <summary>
    /// 配管组的类型
    /// </summary>
    [Serializable]
    public enum PipingGroupType
    {
        /// <summary>
        /// 室内机配管组
        /// </summary>
        Indoor=0,

        /// <summary>
        /// 室外机配管组
        /// </summary>
        Outdoor=1
    }
}
