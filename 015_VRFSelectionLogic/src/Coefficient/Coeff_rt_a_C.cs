/*
 * Serializable value type pairing an int coeType with three doubles as one coefficient input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_rt_a_C
    {
        public int coeType{get;set;}


        public double Odoor_DBT { get; set; }
        public double InDBT { get; set; }
        public double InWBT { get; set; }
    };
}
