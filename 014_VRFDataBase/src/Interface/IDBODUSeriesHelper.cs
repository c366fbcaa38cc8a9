/*
 * Declares outdoor-unit series lookups, grouped for the current area or filtered by flag, plus
 * working conditions and Umatch outdoor info.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel.OutdoorUnit;
using VRFModel.Common;

namespace VRFDataBase.Interface
{
    public interface IDBODUSeriesHelper
    {
        Dictionary<string, List<ODUSeries>> GetAllODUSeriesForCurrArea();
        List<ODUSeries> GetODUSeries(string SeriesFlag);
        /// <summary>
        /// Returns void, so any result comes back only through the passed collection.
        /// </summary>
        void GetUmatchOutInfo(ObservableCollection<UmatchODU> oduList, string iduModel);
        WorkingCondtion GetODUWorkingCondition(int WorkingConditionID);
    }
}
