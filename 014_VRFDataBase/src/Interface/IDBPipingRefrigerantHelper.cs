/*
 * Declares refrigerant charge lookups for pipes, units, Umatch units and special units, keyed by
 * refrigerant and addition type where given, plus refrigerant mass per pipe.
 */
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFModel.Piping;

namespace VRFDataBase.Interface
{
    public interface IDBPipingRefrigerantHelper
    {
        void Init_Pipe();
        RefrigerantPipe GetPipeCalcValue(RefrigerantType refType, AddRefrigerantType addType, PipeDimension Dim);
        /// <summary>
        /// Capacity and ratio come as plain doubles here, not Energy values.
        /// </summary>
        RefrigerantUnit GetUnitCalcValue(RefrigerantType refType,AddRefrigerantType addType,double Capa, double CapaRatio, int IDUCount);
        RefrigerantUmatch GetUnitUmatchCalcValue(int RefCalcType, int Capa);
        List<RefrigerantSpecialUnit> GetSpecialUnit(RefrigerantType refType,AddRefrigerantType addType);
        /// <summary>
        /// Returns a Weight selected by refrigerant, releasable type, operating mode, pipe side and
        /// dimension.
        /// </summary>
        Weight GetRefMassUnitOfPipe(RefrigerantType refType,ReleasableRefrigerantType releasableRefrigerantType, OperatingModeType operatingMode,DiaType pipeType, PipeDimension pipeDimension);
    }
}
