using System;

namespace VRFSelectionLogic.Coefficient
{
    /// <summary>
    /// Input key for coefficient b: fall height, pipe length, capacity.
    /// </summary>
    [Serializable]
    struct Coeff_b
    {
        public double FallHeight { get; set; }
        public double PipeLength { get; set; }
        public double ODUCapa { get; set; }
    };
}
