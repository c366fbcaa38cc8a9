using System;
using VRFCommon.Units;

namespace VRFModel.Piping
{
    /// <summary>
    /// U Match冷媒追加充方式
    /// </summary>
    [Serializable]
    public class RefrigerantUmatch
    {
        /// <summary>
        /// 配管计算类型" m_RefCalcType
        /// "1：番号
        ///  2：通过计算
        ///  3:费率"
        /// </summary>
        public int m_RefCalcType { get; set; }
        /// <summary>
        /// 追加冷媒量
        /// </summary>
        public Weight m_CalcValue { get; set; }
        /// <summary>
        /// 额定合计能力Max
        /// </summary>
        public double m_CapaMax { get; set; }
        /// <summary>
        /// 额定合计能力Min
        /// </summary>
        public double m_CapaMin { get; set; }
        /// <summary>
        /// 配管长度L
        /// </summary>
        public double m_ChargePipeL { get; set; }
    }
}
