/*
 * Carries one system's design conditions for the report as ready-made strings. The _C group holds
 * the cooling-mode indoor and outdoor temperatures and humidity, the _H group holds the
 * heating-mode ones, and the last four hold supply and refrigerant data.
 */
using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// 系统
    /// </summary>
    [Serializable]
    public class Condition
    {
        public string InDBT_C { get; set; }
        public string InWBT_C { get; set; }
        public string InRelativeHumidity_C { get; set; }
        public string OutDBT_C { get; set; }
        /// <summary>
        /// Only the cooling group has this value; there is no heating counterpart below.
        /// </summary>
        public string EnterDBT_C { get; set; }
        public string OutWBT_C { get; set; }
        public string OutRelativeHumidity_C { get; set; }

        public string InDBT_H { get; set; }
        public string InWBT_H { get; set; }
        public string InRelativeHumidity_H { get; set; }
        public string OutDBT_H { get; set; }
        public string OutWBT_H { get; set; }
        public string OutRelativeHumidity_H { get; set; }

        public string Volt { get; set; }

        public string Frequency { get; set; }

        public string Refrigerant { get; set; }
        public string OutWaterFlow { get; set; }
    }
}
