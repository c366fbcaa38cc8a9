using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// 室内机系列
    /// </summary>
    [Serializable]
    public enum IndoorSeriesEnum
    {
        /// <summary>
        /// 新风
        /// </summary>
        FreshAir = 0,
        /// <summary>
        /// 一拖一吊顶
        /// </summary>
        OneWayCassetteType = 1,
        /// <summary>
        /// 高静压风管型(N1系列)
        /// </summary>
        HightEspDuctType = 2,
        /// <summary>
        /// 风管机末端机组
        /// </summary>
        AhuKit = 3,
        /// <summary>
        /// 低静压风管型(N1S系列)
        /// </summary>
        LowEspDuctType = 4,
    }
}
