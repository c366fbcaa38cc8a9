/*
 * Serializable value type made of three ints: coeType, IndoorType and CapaSwitch.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_u_Para
    {
        public int coeType { get; set; }
        public int IndoorType { get; set; }
        public int CapaSwitch { get; set; }
    };
}
