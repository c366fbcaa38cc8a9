/*
 * Preconfigures a fixed model whose electrical supply depends on the mains frequency passed to the
 * constructor.
 */
using VRFModel.Common;
using VRFModel.Enum;
using System;

namespace VRFModel.IndoorUnit
{
	/// <summary>
	/// P1氟机组
	/// </summary>
	[Serializable]
    public class XRZmodel : BaseIDUInfo
    {
        public XRZmodel(int Hz)
        {
            m_strModel = "XRZ180L/A-T";
            m_strModelCustomer = "XRZ180L/A-T";
            // Only 50 selects the 50 Hz supply. Any other value, including 0, falls through to the
            // 60 Hz settings.
            if (Hz == 50)
            {
                m_ElectricSource = new ElectricSource { Voltage = "220-240V", Frequence = 50, Phase = 1 };
            }
            else
            {
                m_ElectricSource = new ElectricSource { Voltage = "208-230V", Frequence = 60, Phase = 1 };
            }
            m_douUnitCapa = new VRFCommon.Units.Energy() { CalcValue = 18 };
            this.m_IDUType = IDUType.XRZ;
            m_DevElectric = new DeviceElectric()
            {
                PLineCount = 3,
                PLineDia_1 = new VRFCommon.Units.WringDia() { CalcValue = 1 },
                Breaker = 6
            };
        }
    }
}
