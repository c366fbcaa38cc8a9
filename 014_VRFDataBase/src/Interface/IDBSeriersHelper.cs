using System.Collections.Generic;

namespace VRFDataBase.Interface
{
    /// <summary>
    /// O Series DB helper
    /// </summary>
    public interface IDBSeriersHelper
    {
        List<OIDUSeries> GetSeriesData();

        /// <summary>
        /// The block name depends on the CAD group, capacity, region flag and whether the unit is
        /// indoor.
        /// </summary>
        string GetBlockName(string cadGroup, double capcity, bool isNA, bool isIDU);

    }
}
