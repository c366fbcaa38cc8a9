/*
 * Declares two initialization calls, a lookup of block valves by plan string, and one valve per
 * ODUType.
 */
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;

namespace VRFDataBase.Interface
{
    using System.Collections.ObjectModel;

    public interface IDBBlockValvePlanHelper
    {
        void InitBlockValveModels();

        void InitBlockValvePlan();

        ObservableCollection<PipingBlockValve> GetBlockValvePlan(string plan);

        PipingBlockValve GetBlockValve(ODUType oDUType);
    }
}
