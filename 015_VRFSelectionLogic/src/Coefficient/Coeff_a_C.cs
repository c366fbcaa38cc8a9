/*
 * Serializable value type holding one int type code and four doubles as a single coefficient
 * input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_a_C
    {
        public int m_ODUCalcType{get;set;}
        public double ODUCapa { get; set; }
        public double CurCapacityPercent { get; set; }
        public double Odoor_DBT { get; set; }
        public double InDBT { get; set; }

    };
}
