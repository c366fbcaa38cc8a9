/*
 * Exposes metric indoor-unit specification data as read-only DataTable properties, one per product
 * line, plus AHU kit capacities.
 */
using System.Data;

namespace VRFDataBase.Interface
{
    public interface IDBIDUSpecificationMetricHelper
    {
        DataTable IDUSpecificationMetric_VRF { get; }
        DataTable IDUSpecificationMetric_Umatch { get; }
        DataTable IDUSpecificationMetric_RoofTop { get; }
        DataTable AHUKITAdjustableCapacity { get; }
    }
}
