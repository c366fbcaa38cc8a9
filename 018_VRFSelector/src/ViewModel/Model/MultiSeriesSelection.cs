/*
 * Holds outdoor-unit series selection state for four module positions: the full list of candidate
 * series, a second list that the selection UI fills, the series recorded for each module, and a
 * permitted basic-unit collection per module. The constructor gives every member a non-null empty
 * or default instance. GetOduSeriesFromID looks series up by ID in the full list only, never in
 * the selected list.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class MultiSeriesSelection : BaseViewModel
    {
        #region Variable

        /// <summary>
        /// Backing fields of ModuleSeries1 to ModuleSeries4; each starts as a new OduSeries, not
        /// null.
        /// </summary>
        private OduSeries _moduleSeries1;
        private OduSeries _moduleSeries2;
        private OduSeries _moduleSeries3;
        private OduSeries _moduleSeries4;
        /// <summary>
        /// Backing field of MultiSeriesBasicUnit, set by the constructor to a new OutdoorBasicUnit.
        /// </summary>
        private Model.OutdoorModel.OutdoorBasicUnit _multiSeriesBasicUnit;//new
        private ObservableCollection<OduSeries> _SeriesListSelected;
        #endregion

        public MultiSeriesSelection()
        {
            _multiSeriesBasicUnit = new Model.OutdoorModel.OutdoorBasicUnit();//new
            // SeriesList is a plain auto-property that does not go through UpdateProperty, unlike
            // SeriesListSelected and the ModuleSeries properties.
            SeriesList = new ObservableCollection<OduSeries>();
            _SeriesListSelected = new ObservableCollection<OduSeries>();
            _moduleSeries1 = new OduSeries();
            _moduleSeries2 = new OduSeries();
            _moduleSeries3 = new OduSeries();
            _moduleSeries4 = new OduSeries();
            // One permitted basic-unit collection per module, numbered to match ModuleSeries1 to
            // ModuleSeries4; all start empty.
            AllowBasicUnitCollection1 = new ObservableCollection<VRFModel.OutdoorUnit.BasicUnit>();
            AllowBasicUnitCollection2 = new ObservableCollection<VRFModel.OutdoorUnit.BasicUnit>();
            AllowBasicUnitCollection3 = new ObservableCollection<VRFModel.OutdoorUnit.BasicUnit>();
            AllowBasicUnitCollection4 = new ObservableCollection<VRFModel.OutdoorUnit.BasicUnit>();

        }

        /// <summary>
        /// 输入的系列集合
        /// </summary>
        public ObservableCollection<OduSeries> SeriesList
        {
            get;
            set;
        }

        /// <summary>
        /// 根据选型条件UI查询出来的系列集合
        /// </summary>
        public ObservableCollection<OduSeries> SeriesListSelected
        {
            get
            {
                return _SeriesListSelected;
            }
            set
            {
                // Replaces the whole collection; items added to or removed from the current
                // collection do not pass through this setter.
                UpdateProperty(ref _SeriesListSelected, value, "SeriesListSelected");
            }
        }
        /// <summary>
        /// 选型实际记录的系列
        /// </summary>
        public OduSeries ModuleSeries1
        {
            get
            {
                return _moduleSeries1;
            }
            set { UpdateProperty(ref _moduleSeries1, value, "ModuleSeries1"); }
        }

        /// <summary>
        /// 选型实际记录的系列
        /// </summary>
        public OduSeries ModuleSeries2
        {
            get
            {
                return _moduleSeries2;
            }
            set { UpdateProperty(ref _moduleSeries2, value, "ModuleSeries2"); }
        }

        /// <summary>
        /// 选型实际记录的系列
        /// </summary>
        public OduSeries ModuleSeries3
        {
            get
            {
                return _moduleSeries3;
            }
            set { UpdateProperty(ref _moduleSeries3, value, "ModuleSeries3"); }
        }

        /// <summary>
        /// 选型实际记录的系列
        /// </summary>
        public OduSeries ModuleSeries4
        {
            get
            {
                return _moduleSeries4;
            }
            set { UpdateProperty(ref _moduleSeries4, value, "ModuleSeries4"); }
        }
        /// <summary>
        /// 保存箱体1 的指定箱体集合
        /// </summary>
        public ObservableCollection<VRFModel.OutdoorUnit.BasicUnit> AllowBasicUnitCollection1 { get; set; }

        /// <summary>
        /// 保存箱体2 的指定箱体集合
        /// </summary>
        public ObservableCollection<VRFModel.OutdoorUnit.BasicUnit> AllowBasicUnitCollection2 { get; set; }

        /// <summary>
        /// 保存箱体3 的指定箱体集合
        /// </summary>
        public ObservableCollection<VRFModel.OutdoorUnit.BasicUnit> AllowBasicUnitCollection3 { get; set; }

        /// <summary>
        /// 保存箱体4 的指定箱体集合
        /// </summary>
        public ObservableCollection<VRFModel.OutdoorUnit.BasicUnit> AllowBasicUnitCollection4 { get; set; }

        public Model.OutdoorModel.OutdoorBasicUnit MultiSeriesBasicUnit
        {
            get { return _multiSeriesBasicUnit; }
            set { UpdateProperty(ref _multiSeriesBasicUnit, value, "MultiSeriesBasicUnit"); }
        }

        /// <summary>
        /// 根据系列id获取系列信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public OduSeries GetOduSeriesFromID(int id)
        {
            // Searches SeriesList from the start and returns the first entry whose SeriesID equals
            // id, so a later duplicate ID is never returned. When nothing matches it returns the
            // type's default, which is null for a reference type. If SeriesList has been set to
            // null, FirstOrDefault throws ArgumentNullException.
            return SeriesList.FirstOrDefault(item => item.SeriesID == id);
        }

    }
}
