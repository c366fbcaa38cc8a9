/*
 * Decides whether an indoor unit may join an already chosen group, keeping FreshAir and AhuKit
 * series apart. Any unit of another series is always allowed.
 */
using System;
using System.Linq;
using VRFSelector.Model;
using System.Collections.ObjectModel;

namespace VRFSelector.ViewModel.Logic
{
    /// <summary>
    /// 对外机的业务逻辑
    /// </summary>
    [Serializable]
    public class OutdoorSelectorLogic
    {
        /// <summary>
        /// 一拖二下，连接的构件规则
        /// </summary>
        /// <param name="hasAddedIndoor"></param>
        /// <param name="indoor"></param>
        /// <returns></returns>
        public bool IsCanAddIndoor(ObservableCollection<BaseIndoor> hasAddedIndoor, BaseIndoor indoor)
        {
            // If the group holds any FreshAir unit, only an AhuKit candidate is rejected, and the
            // AhuKit check below is skipped. For {FreshAir, other}, an AhuKit candidate gives
            // false and a FreshAir candidate gives true. An empty group always gives true.
            var lists = hasAddedIndoor.Where(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir);
            if (lists.Count() > 0)
            {
                if (indoor.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit)
                {
                    return false;
                }
            }
            else
            {
                lists = hasAddedIndoor.Where(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit);
                if (lists.Count() > 0)
                {
                    if (indoor.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

    }
}
