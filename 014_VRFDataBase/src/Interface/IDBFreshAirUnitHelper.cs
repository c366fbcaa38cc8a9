/*
 * Declares a lookup of a FreshAirUnitOneByOne by model string.
 */
using VRFModel.IndoorUnit;

namespace VRFDataBase.Interface
{
    public interface IDBFreshAirUnitHelper
    {
        FreshAirUnitOneByOne GetFreshAirUnitOneByOne(string model);
    }
}
