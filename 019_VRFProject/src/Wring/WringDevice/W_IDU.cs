/*
 * Wraps one SystemIDU with its wiring labels. Units with the Umatch selector get "H1,H2" and
 * "D1,D2", and all others get empty strings. The power terminal text comes from WringHelper, using
 * the unit's series metric flag and its power line count.
 */
using System;
using VRFProject.IndoorUnit;

namespace VRFProject.Wring.WringDevice
{
    [Serializable]
    /// <summary>
    /// 内机
    /// </summary>
    public class W_IDU
    {
        public W_IDU(SystemIDU IDU)
        {
            m_IDU = IDU;
            if (IDU.m_SelectorType == VRFCommon.SelectorType.Umatch)
            {
                m_H1H2 = "H1,H2";
                m_D1D2 = "D1,D2";
            }
            else
            {
                m_H1H2 = "";
                m_D1D2 = "";
            }

            // The series metric flag is inverted because WringHelper takes an imperial flag.
            bool IsImperial = !IDU.m_IDUInfo.m_IDUSeriesType.m_IsMetric;
            //接线
            m_PowerTerminal = WringHelper.GetPowerTerminal(IsImperial, IDU.m_IDUInfo.m_DevElectric.PLineCount);
        }

        /// <summary>
        /// 内机
        /// </summary>
        public SystemIDU m_IDU { get; set; }

        public string m_H1H2 { get; set; }

        public string m_D1D2 { get; set; }

        public string m_PowerTerminal { get; set; }
    }
}
