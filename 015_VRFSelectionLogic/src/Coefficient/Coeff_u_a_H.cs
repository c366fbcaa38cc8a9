/*
 * Serializable value type holding two ints and two doubles as one coefficient input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_u_a_H
    {
        public int coeType { get; set; }
        public int IndoorType { get; set; }
        public double Odoor_WBT { get; set; }
        public double InDBT { get; set; }
    };
}
