using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// 室外机类型
    /// </summary>
    [Serializable]
    public enum OndoorTypeEnum
    {
        /// <summary>
        /// 热泵
        /// </summary>
        HeatPump = 1,
        /// <summary>
        /// 热回收
        /// </summary>
        HeatRecovery = 2,
        /// <summary>
        /// 热水机
        /// </summary>
        WaterHeater = 3,
    }
}
