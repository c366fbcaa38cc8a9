/*
 * Wraps an outdoor BasicUnit with its wiring labels. Units with the Umatch selector get "G1,G2"
 * and "D1,D2", and others get a single space for each. The power terminal text comes from
 * WringHelper, which is given the inverted metric flag.
 */
using System;
using VRFModel.OutdoorUnit;

namespace VRFProject.Wring.WringDevice
{
    [Serializable]
    /// <summary>
    /// 描述室外机接线信息类
    /// </summary>
    public class W_ODU
    {
        public W_ODU(BasicUnit Unit, bool IsMetric)
        {
            m_ODU = Unit;
            if (Unit.m_ODUType.m_SelectorType == VRFCommon.SelectorType.Umatch)
            {
                m_G1G2 = "G1,G2";
                m_D1D2 = "D1,D2";
            }
            else
            {
                m_G1G2 = " ";
                m_D1D2 = " ";
            }
            bool IsImperial = !IsMetric;
            m_PowerTerminal = WringHelper.GetPowerTerminal(IsImperial, Unit.m_DevElectric.PLineCount);
        }

        public BasicUnit m_ODU { get; set; }

        //接线
        public string m_G1G2 { get; set; }

        public string m_D1D2 { get; set; }

        public string m_PowerTerminal { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays false until a caller assigns it.
        /// </summary>
        public bool m_IsMaster { get; set; }
    }
}
