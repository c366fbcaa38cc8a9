/*
 * Serializable value type grouping four doubles into one coefficient input; its default value has
 * every field zero.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_d_C
    {
        public double CurCapacityPercent { get; set; }
        public double Odoor_DBT { get; set; }
        public double InWBT { get; set; }
        public double WaterFlow { get; set; }
    };
}
