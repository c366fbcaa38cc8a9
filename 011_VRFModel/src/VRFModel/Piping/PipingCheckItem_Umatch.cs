using System;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;

namespace VRFModel.Piping
{
    /// <summary>
    /// One row of length and height limits, chosen by limit group and by a capacity band of
    /// m_CapaMin to m_CapaMax.
    /// </summary>
    [Serializable]
    public class PipingCheckItem_Umatch
    {
        /// <summary>
        /// 配管界限区分
        /// </summary>
        public int m_PipingLimitGroup { get; set; }
        /// <summary>
        /// 配管长度
        /// </summary>
        public Length m_PipingLength { get; set; }
        /// <summary>
        /// 落差
        /// </summary>
        public Length m_FallHeight { get; set; }
        /// <summary>
        /// 能力区分下限
        /// </summary>
        public int m_CapaMin { get; set; }
        /// <summary>
        /// 能力区分上限
        /// </summary>
        public int m_CapaMax { get; set; }

        /// <summary>
        /// This tells whether the row was read in metric or imperial units; the Length values carry
        /// their own units as well.
        /// </summary>
        public bool m_IsMetric { get; set; }
    }

    /// <summary>
    /// The limit kept in m_LimitValue is picked by the pair of check type and check item.
    /// </summary>
    [Serializable]
    public class PipingCheckItem
    {
        /// <summary>
        /// 天井式、壁挂式和U Match制约项目类型
        /// </summary>
        public PipingCheckType m_PipingCheckType { get; set; }
        /// <summary>
        /// 配管制约项目信息
        /// </summary>
        public PipingCheckItemType m_PipingCheckItemType { get; set; }
        /// <summary>
        /// 检查项目的值
        /// </summary>
        public Length m_LimitValue { get; set; }
    }
}
