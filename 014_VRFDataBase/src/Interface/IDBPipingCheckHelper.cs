/*
 * Declares piping limit lookups: check items by check and item type, numeric limits per system
 * type, and Umatch limits by group and capacity.
 */
using VRFModel.Enum;
using VRFModel.Piping;

namespace VRFDataBase.Interface
{
    public interface IDBPipingCheckHelper
    {
        PipingCheckItem getPipingCheckItem(PipingCheckType pipingType, PipingCheckItemType checkItemType);
        double GetPipingLimitValue(PipingSysType SysType, PipingCheckItemType ItemType, bool IsConnTranslator = false);
        PipingCheckItem_Umatch GetUmatchPipingLimitValue(int PipingLimitGroup, int Capa, bool IsMetric = false);
    }
}
