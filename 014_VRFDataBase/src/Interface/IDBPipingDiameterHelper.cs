/*
 * Declares pipe-size lookups that map capacity, refrigerant type and other selectors to PipeInfo
 * records, with an integer-based Umatch variant.
 */
using VRFCommon.Units;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;

namespace VRFDataBase.Interface
{
    public interface IDBPipingDiameterHelper
    {
        PipeInfo GetPipeInfo(Energy Capa, bool IsU, RefrigerantType refType);
        PipeInfoUmatch GetUmatchPipes(int PipingDiaType, int Capa, bool IsMetric);
        PipeInfo GetIndoor_HW(Energy Capa, RefrigerantType refType);
        PipeInfo GetIndoor_Branch_To_Branch_HW(Energy Capa, RefrigerantType refType);
        /// <summary>
        /// Capa defaults to default(Energy), so callers may omit it.
        /// </summary>
        PipeInfo GetOutdoor_HW(PipeType type, RefrigerantType refType, Energy Capa = default(Energy));
    }
}
