/*
 * Serializable value type wrapping a single double, Altitude, as a coefficient input.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_e
    {
        public double Altitude { get; set; }
    };
}
