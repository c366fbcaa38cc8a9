using System;
using VRFCommon.Units;
namespace VRFModel.Common
{
    /// <summary>
    /// 运行温度
    /// </summary>
    [Serializable]
    public struct OperationTemp
    {
        /// <summary>
        /// 运行温度下限（C）
        /// </summary>
        public Temperature Low { get; set; }

        /// <summary>
        /// 运行温度上限（C）
        /// </summary>
        public Temperature Up { get; set; }
    }
}
