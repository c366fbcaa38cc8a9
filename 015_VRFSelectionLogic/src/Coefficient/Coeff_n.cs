/*
 * Serializable value type combining an int IDUSeriesID with four doubles into one coefficient
 * input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_n
    {
        public int IDUSeriesID { get; set; }
        public double RelativeHumidity { get; set; }
        public double InDBT { get; set; }
        public double OutDBT { get; set; }
        public double Capacity { get; set; }
    };
}
