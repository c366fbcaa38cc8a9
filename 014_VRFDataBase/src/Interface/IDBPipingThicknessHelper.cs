/*
 * Declares piping thickness lookups and updates of piping diameter states, plus an availability
 * check and pipe volume per metre, both keyed by diameter string.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping;

namespace VRFDataBase.Interface
{
    public interface IDBPipingThicknessHelper
    {
        PipingThickness GetPipingThicknessByPipingDim(double pipingDim);
        void UpdatePipingThickness(ObservableCollection<PipingDiaState> pipingDiaStates);
        bool GetPipingDiaIsUnAvailable(string dia);
        List<PipingThickness> GetPipingThicknesses();
        /// <summary>
        /// Takes the same collection as UpdatePipingThickness but returns a bool.
        /// </summary>
        bool UpdatePipingDiaState(ObservableCollection<PipingDiaState> pipingDiaStates);
        Area2 GetPipeVolumePerMeters(string PipeDiaStr);
    }
}
