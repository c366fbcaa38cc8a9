using System;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.Piping
{
    /// <summary>
    /// Each row gives the extra refrigerant charge for one refrigerant, charge method, pipe kind
    /// and pipe size.
    /// </summary>
    [Serializable]
    public class RefrigerantPipe
    {
        /// <summary>
        /// 冷媒种类
        /// </summary>
        public RefrigerantType m_RefrigerantType { get; set; }
        /// <summary>
        /// 冷媒追加充方式
        /// </summary>
        public AddRefrigerantType m_AddRefrigerantType { get; set; }
        /// <summary>
        /// 冷媒管种类
        /// </summary>
        public PipeFlag m_PipeFlag { get; set; }
        /// <summary>
        /// Piping diameter（Inch）
        /// </summary>
        public PipeDimension m_PipeDimension { get; set; }
        /// <summary>
        /// 追加充填量
        /// </summary>
        public Weight m_CalcValue { get; set; }
    }
}
