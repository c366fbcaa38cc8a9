/*
 * Serializable value type grouping three double values into one coefficient input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_m
    {
        public double InDBT_HValue { get; set; }
        public double OutDBT_HValue { get; set; }
        public double RelativeHumidityValue_H { get; set; }
    };
}
