/*
 * Serializable value type pairing an int coeType with two doubles, Odoor_WBT and InDBT.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_rt_a_H
    {
        public int coeType{get;set;}
        public double Odoor_WBT { get; set; }
        public double InDBT { get; set; }
    };
}
