using VRFModel.Piping.PipeDevice;

namespace VRFDataBase.Interface
{
    public interface IDBPipingModeConverterHelper
    {
        /// <summary>
        /// IsMetric chooses the unit system of the returned values.
        /// </summary>
        PipingModeConverter GetPipingModeConverter(int SpiltCount, string ODUModel, bool IsMetric);
    }
}
