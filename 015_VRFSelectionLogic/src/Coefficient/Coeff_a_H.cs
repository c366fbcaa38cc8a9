/*
 * Same shape as Coeff_a_C, but with Odoor_WBT in place of Odoor_DBT; assigning it copies all five
 * values.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_a_H
    {
        public int m_ODUCalcType { get; set; }
        public double ODUCapa { get; set; }
        public double CurCapacityPercent { get; set; }
        public double Odoor_WBT { get; set; }
        public double InDBT { get; set; }
    };
}
