/*
 * Declares piping branch lookups keyed by an integer type, optionally narrowed by the IsU flag,
 * capacity, split count or outdoor model, plus branch diameters and variable pipe diameters.
 */
using VRFModel.Piping.PipeDevice;
using VRFCommon.Units;

namespace VRFDataBase.Interface
{
    public interface IDBPipingBranchHelper
    {
        PipingBranch GetPipingBranch(bool IsU, int type, Energy Capa);
        PipingBranch GetPipingBranch(bool IsU, int type);
        PipingBranch GetPipingBranch(int type);
        PipingBranch GetPipingBranch(bool IsU, int type, Energy Capa, int SpiltCount);
        PipingBranch GetPipingBranchForCombinedKIT(bool IsU, int type, Energy Capa, int SpiltCount);
        PipingBranch GetPipingBranch(bool IsU, int type, string ODUModel);
        /// <summary>
        /// Returns an Energy capacity limit for the given flag and split count.
        /// </summary>
        Energy GetBranchTMaxCapa(bool IsU, int SpiltCount);
        BranchDiameter GetBranchDiameter(string model);
        VariablePipeDiameter GetVariablePipe(string branch, string pipe);
    }
}
