/*
 * Wraps one Generator with fixed wiring labels set in the constructor: "H1,H2", "D1,D2" and "L,N"
 * for power. The constructor does not set m_SystemGenerator, so it stays null until a caller
 * assigns it.
 */
using System;
using VRFModel.HotWater;

namespace VRFProject.Wring.WringDevice
{
    [Serializable]
    public class W_Generator
    {
        public W_Generator(Generator generator)
        {
            m_generator = generator;
            m_H1H2 = "H1,H2";
            m_D1D2 = "D1,D2";
            m_PowerTerminal = "L,N";
        }

        public Generator m_generator { get; set; }

        public SystemGenerator m_SystemGenerator { get; set; }

        public string m_H1H2 { get; set; }

        public string m_D1D2 { get; set; }

        public string m_PowerTerminal { get; set; }
    }
}
