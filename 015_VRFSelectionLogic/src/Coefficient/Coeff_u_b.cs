/*
 * Serializable value type holding two ints and two doubles, FallHeight and PipeLength.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_u_b
    {
        public int coeType { get; set; }
        public int ODUCapaSwitch { get; set; }
        public double FallHeight { get; set; }
        public double PipeLength { get; set; }
    };
}
