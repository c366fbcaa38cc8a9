/*
 * Serializable value type bundling an indoor-unit series' attributes: integer standard controller
 * and SA values, the controller, the SA and controller group names, the metric flag, the
 * refrigerant type, and whether the transitional refrigerant and the series controller apply.
 */
using System;
using VRFModel.BMS;
using VRFCommon;

namespace VRFModel.Enum
{
    [Serializable]
    public struct IDUSeriesType
    {
        public int m_StandardController { get; set; }
        public Controller m_Controller { get; set; }
        public bool m_IsRefSensorBuiltIn { get; set; }
        public int m_StandardSA { get; set; }
        public string m_SAGroup { get; set; }
        public string m_controllerGroup { get; set; }
        public bool m_IsMetric { get; set; }
        /// <summary>
        /// 是否为过渡期机种
        /// </summary>
        public bool m_IsTransRefrigerant { get; set; }
        public RefrigerantType m_RefrigerantType { get; set; }
        /// <summary>
        /// 室内机是否使用对应控制器（SAGroup用）
        /// </summary>
        public bool m_IsUsingSeriesController { get; set; }
    }
}
