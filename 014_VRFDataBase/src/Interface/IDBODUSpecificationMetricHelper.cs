/*
 * Exposes metric outdoor-unit specification tables for VRF and Umatch as DataTables.
 */
using System.Data;

namespace VRFDataBase.Interface
{
    public interface IDBODUSpecificationMetricHelper
    {
        DataTable ODUSpecificationMetric_VRF { get; }
        DataTable ODUSpecificationMetric_Umatch { get; }
    }
}
