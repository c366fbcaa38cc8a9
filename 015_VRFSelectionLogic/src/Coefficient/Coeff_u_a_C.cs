/*
 * Serializable value type combining three ints (coeType, IndoorType, CapSwitch) with three doubles
 * into one coefficient input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_u_a_C
    {
        public int coeType{get;set;}
        public int IndoorType { get; set; }
        public int CapSwitch { get; set; }
        public double Odoor_DBT { get; set; }
        public double InDBT { get; set; }
        public double InWBT { get; set; }
    };
}
