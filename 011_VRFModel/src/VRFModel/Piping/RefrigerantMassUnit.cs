/*
 * Two lookup rows keyed by refrigerant type, releasable refrigerant type, operating mode, pipe
 * DiaType and a status string. RefrigerantMassUnit adds a pipe dimension and a per-unit mass,
 * while RefrigerantDensity carries a density stored as a Weight.
 */
using VRFModel.Enum;

namespace VRFModel.Piping
{
    public class RefrigerantMassUnit
    {
        public RefrigerantType m_RefrigerantType { get; set; }
        public ReleasableRefrigerantType m_ReleasableRefrigerantType { get; set; }
        public OperatingModeType OperatingMode { get; set; }
        public DiaType m_PipieType { get; set; }
        public VRFCommon.Units.PipeDimension m_PipeDimension { get; set; }
        public VRFCommon.Units.Weight MassUnit { get; set; }
        public string RefStatus { get; set; }
    }

    public class RefrigerantDensity
    {
        public ReleasableRefrigerantType m_ReleasableRefrigerantType { get; set; }
        public RefrigerantType m_RefrigerantType { get; set; }
        public DiaType m_PipieType { get; set; }
        public OperatingModeType OperatingMode { get; set; }
        public VRFCommon.Units.Weight Density { get; set; }
        public string RefStatus { get; set; }
    }
}
