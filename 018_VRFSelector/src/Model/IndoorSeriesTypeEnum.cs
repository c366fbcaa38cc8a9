using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// 室内机系类型
    /// </summary>
    [Serializable]
    public enum IndoorSeriesTypeEnum
    {
        /// <summary>
        /// 普通室内机
        /// </summary>
        NormalIndoorUnit = 1,
        /// <summary>
        /// 新风
        /// </summary>
        FreshAir = 2,
        /// <summary>
        /// 风管机末端机组
        /// </summary>
        AhuKit = 3,
    }
}
