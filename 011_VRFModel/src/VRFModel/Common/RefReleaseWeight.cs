using System;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.Common
{
    /// <summary>
    /// 制冷剂泄漏量
    /// </summary>
    [Serializable]
    public class RefReleaseWeight
    {
        /// <summary>
        /// 排放制冷剂场所
        /// </summary>
        public ReleasableRefrigerantType m_ReleasableRefrigerantType { get; set; }
       
        /// <summary>
        /// 运行模式
        /// </summary>
        public OperatingModeType OperatingMode { get; set; }

        /// <summary>
        /// 制冷剂泄漏量
        /// </summary>
        public Weight ReleaseWeight { get; set; }
    }
}
