/*
 * Exposes imperial outdoor-unit specification tables for VRF and Umatch as read-only DataTables.
 */
using System.Data;

namespace VRFDataBase.Interface
{
    public interface IDBODUSpecificationImperialHelper
    {
        DataTable ODUSpecificationImperical_VRF { get; }
        DataTable ODUSpecificationImperical_Umatch { get; }
    }
}
