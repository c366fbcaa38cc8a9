using System;

namespace VRFSelectionLogic.Coefficient
{
    /// <summary>
    /// Input key for coefficient b: outdoor table type, fall height, pipe length, capacity.
    /// </summary>
    [Serializable]
    struct Coeff_b
    {
        public int m_ODUCalcType { get; set; }
        public double FallHeight { get; set; }
        public double PipeLength { get; set; }
        public double ODUCapa { get; set; }
    };
}
