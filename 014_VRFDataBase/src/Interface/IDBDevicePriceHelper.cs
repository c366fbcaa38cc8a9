/*
 * Declares device price operations: a single price by selector type, price type and model; price
 * lists filtered by unit system, area and frequency; a bulk import that reports success as a bool;
 * an update that takes two DataTables; and specification tables per price type.
 */
using VRFCommon;
using VRFModel.DevicePrice;
using VRFModel.Enum;

namespace VRFDataBase.Interface
{
    using System.Data;
    using System.Collections.ObjectModel;

    public interface IDBDevicePriceHelper
    {
        double GetPriceOfDevice(SelectorType stype, DevicePriceType dtype, string Model);
        ObservableCollection<DevicePrice> GetListOfDevicePrice(bool isMetric, DevicePriceType dtype, SelectorType stype, Area area, FrequenceType freq);
        bool ImportDevicePriceList(ObservableCollection<DevicePrice> devicePrices, bool isMetric);
        void UpdateDevicePrice(DataTable dataTable, DevicePriceType dtype, SelectorType selectorType, DataTable dataTable1);
        DataTable GetSpecification(DevicePriceType devicePriceType, SelectorType selectorType, bool isMetric);
    }

}
