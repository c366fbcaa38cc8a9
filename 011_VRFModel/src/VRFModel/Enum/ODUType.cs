/*
 * Serializable value type collecting the attributes of an outdoor unit type: refrigerant type and
 * transitional flag, generation number, function and series types, air outlet orientation and
 * selector type. It also has flags for hot water, gateway, built-in SSV, metric units, canvas
 * support, fresh air, ERV and XR, plus m_TCL, m_StandardSSV, the SSV group, the max-IDU-count type
 * and the image group.
 */
using System;
using VRFCommon;

namespace VRFModel.Enum
{
    /// <summary>
    /// It has no constructor or methods, so a default instance has every member zero, false or
    /// null. Assignment copies all members at once.
    /// </summary>
    [Serializable]
    public struct ODUType
    {
        public bool IsTransRefrigerant { get; set; }
        public RefrigerantType m_RefrigerantType { get; set; }
        public ValvafenGenerationNum m_ValvafenGenerationNum { get; set; }
        public FuncType m_FuncType { get; set; }
        public ODUSeriesType m_SeriesType { get; set; }
        public OutWindOrentation m_OutWindOrentation { get; set; }
        public bool m_IsHotWater { get; set; }
        public SelectorType m_SelectorType { get; set; }
        public bool m_IsincludeGateWay { get; set; }
        public bool m_IsSSVBulitIn { get; set; }
        public double m_TCL { get; set; }
        public int m_StandardSSV { get; set; }
        public string m_SSVGroup { get; set; }
        public OduMaxIDUConutType m_MaxIDUConutType { get; set; }
        public bool m_IsMetric { get; set; }
         public bool m_IsSupportCanvas { get; set; }
        public int m_ImageGroup { get; set; }
        public bool m_IsFresh { get; set; }
        public bool m_IsERV { get; set; }
        public bool m_IsXR { get; set; }
    }
}
