/*
 * Carries report condition values as plain strings: In/Out groups ending in C and in H, plus
 * m_EnterDBTC, m_OutWaterFlow and m_Altitude. Nothing is parsed or checked, so values are kept
 * exactly as assigned and unset ones stay null.
 */
using System;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    [Serializable]
    public class Condition
    {
        public string m_InDBTC { get; set; }
        public string m_InWBTC { get; set; }
        public string m_InRelativeHumidityC { get; set; }

        public string m_OutDBTC { get; set; }
        public string m_EnterDBTC { get; set; }
        public string m_OutWBTC { get; set; }
        public string m_OutRelativeHumidityC { get; set; }

        public string m_InDBTH { get; set; }
        public string m_InWBTH { get; set; }
        public string m_InRelativeHumidityH { get; set; }

        public string m_OutDBTH { get; set; }
        public string m_OutWBTH { get; set; }
        public string m_OutRelativeHumidityH { get; set; }

        public string m_OutWaterFlow { get; set; }
        public string m_Altitude { get; set; }
    }
}
