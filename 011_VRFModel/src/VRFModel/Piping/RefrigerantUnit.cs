using System;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.Piping
{
    /// <summary>
    /// 冷媒追加充填量 - 冷媒原有（包括OU + C Box）
    /// </summary>
    [Serializable]
    public class RefrigerantUnit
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
        /// 能力
        /// </summary>
        public Energy m_Capa { get; set; }
        /// <summary>
        /// 追加充填量
        /// </summary>
        public Weight m_CalcValue { get; set; }
        /// <summary>
        /// 能力比率Min
        /// </summary>
        public double m_CapaRatioMin { get; set; }
        /// <summary>
        /// 能力比率Max
        /// </summary>
        public double m_CapaRatioMax { get; set; }
        /// <summary>
        /// IDU额定能力合计Min
        /// </summary>
        public double m_IDUMin { get; set; }
        /// <summary>
        /// IDU额定能力合计Max
        /// </summary>
        public double m_IDUMax { get; set; }
    }
}
