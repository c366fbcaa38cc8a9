/*
 * Declares lookups of centralized controllers: the whole list, or one entry by model string.
 */
namespace VRFDataBase.Interface
{
    using System.Collections.Generic;

    using VRFModel.BMS;

    public interface IDBCentralControHelper
    {
        List<CentralizedController> GetDBCentralControl();
        CentralizedController GetCentralControlInfo(string model);
    }
}
