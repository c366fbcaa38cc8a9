/*
 * A plain data holder for four double dimensions of a branch fitting, with no logic or checks of
 * its own.
 */
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping.PipeDevice;

namespace VRFDataBase
{
    public class BranchSize
    {
        public double Length_T_1 { get; set; }
        public double Length_T_2 { get; set; }
        public double Width_1_2 { get; set; }
        public double Height { get; set; }

    }
}
