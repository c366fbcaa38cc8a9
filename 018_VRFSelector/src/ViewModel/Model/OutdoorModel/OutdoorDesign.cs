/*
 * Gathers everything designed for one outdoor system: the cooling, heating, water and altitude
 * conditions, the selection results, base info, water-system settings, manual and multi-series
 * selections, and the indoor units that are or are not connected to it. The constructor fills
 * every sub-model and collection, so none starts null. Read-only properties filter the connected
 * indoor units by series type. InitNotConnectionIndoorCollectionShow rebuilds the list of
 * candidate indoor units shown to the user from the unconnected ones, using refrigerant,
 * connection state and a search text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFSelector.Common;
using VRFSelector.Model;

namespace VRFSelector.ViewModel.Model.OutdoorModel
{
    [Serializable]
    public class OutdoorDesign : BaseViewModel
    {
        public OutdoorDesign()
        {
            this.CoolingDesignCondition = new OutdoorCoolingDesignCondition();
            this.HeatingDesignCondition = new OutdoorHeatingDesignCondition();
            this.WaterDesignCondition = new WaterOutdoorDesignCondition();
            this.AltitudeDesignCondition = new AltitudeOutdoorDesignCondition();
            this.OutdoorSelectionModel = new OutdoorSelection();
            this.OutdoorBaseInfoModel = new OutdoorBaseInfo();
            this.WaterSystemDesignModel = new WaterSystemDesign();
            this.HRWaterSystemDesignModel = new HRWaterSystemDesign();
            this.ConnectionIndoorCollection = new ObservableCollection<BaseIndoor>();
            this.NotConnectionIndoorCollection = new ObservableCollection<BaseIndoor>();
            this.NotConnectionIndoorCollectionShow = new ObservableCollection<BaseIndoor>();
            this.ManualSelectionBasicUnit = new ManualSelection();
            this.MultiSeriesSelectionBasicUnit = new MultiSeriesSelection();
            this.isAccessXRZ = false;
            this.ConnectionXRZCollection = new ObservableCollection<BaseIndoor>();
            // Units and Views are copied from the shared preference model when the object is
            // built, so PageConst.PreferenceUnitsModel.PreferenceInfo must already be set by then.
            // A later change to the preferences does not reach designs that already exist.
            this.Units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            this.Views = PageConst.PreferenceUnitsModel.PreferenceInfo.Views;
       } 

        public Guid Id { get; set; }
        public PreferenceUnits Units { get; set; }
        public PreferenceView Views { get; set; }
        public AltitudeOutdoorDesignCondition AltitudeDesignCondition {get; set;}
        public WaterOutdoorDesignCondition WaterDesignCondition { get; set; }
        public OutdoorCoolingDesignCondition CoolingDesignCondition { get; set; }
        public OutdoorHeatingDesignCondition HeatingDesignCondition { get; set; }
        public OutdoorSelection OutdoorSelectionModel { get; set; }
        public OutdoorBaseInfo OutdoorBaseInfoModel { get; set; }
        public WaterSystemDesign WaterSystemDesignModel { get; set; }
        public HRWaterSystemDesign HRWaterSystemDesignModel { get; set; }
        public ManualSelection ManualSelectionBasicUnit { get; set; }
        public MultiSeriesSelection MultiSeriesSelectionBasicUnit { get; set; }
        public ObservableCollection<BaseIndoor> ConnectionIndoorCollection { get; set; }
        public ObservableCollection<BaseIndoor> NotConnectionIndoorCollection { get; set; }
        public ObservableCollection<BaseIndoor> NotConnectionIndoorCollectionShow{ get; set; }
        public ObservableCollection<BaseIndoor> ConnectionXRZCollection { get; set; }

        private bool isAccessXRZ;
        /// <summary>
        /// The setter writes the field directly and raises no change notification, unlike the
        /// UpdateProperty-based properties elsewhere.
        /// </summary>
        public bool Is_Access_XRZ
        {
            get { return isAccessXRZ; }
            set { isAccessXRZ = value; }
        }

        public string SearchTextTips
        {
            // Looks up the localized text for the key on every read, so the text follows the
            // current language.
            get { return LanguageHelper.GetControlLanguage("W14113"); }
        }

        #region  获取不同室内机区域的室内机

        /// <summary>
        /// Each of these three properties builds a new list from ConnectionIndoorCollection on
        /// every read. They go through IndoorModel.IduSeries on each unit, so each connected unit
        /// needs both of these set.
        /// </summary>
        public List<BaseIndoor> NormalIndoorUnitCollection
        {
            get
            {
                return ConnectionIndoorCollection.Where(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.NormalIndoorUnit).ToList();
            }
        }

        public List<BaseIndoor> FreshAirIndoorUnitCollection
        {
            get
            {
                return ConnectionIndoorCollection.Where(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir).ToList();
            }
        }

        public List<BaseIndoor> AhuKitIndoorUnitCollection
        {
            get
            {
                return ConnectionIndoorCollection.Where(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit).ToList();
            }
        }

        #endregion

        #region 事件

        private void ConnectionIndoorCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        private void CoolingDesignCondition_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void HeatingDesignCondition_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Empties the shown list first and then refills it from NotConnectionIndoorCollection, so
        /// calling it again with new search text replaces the earlier result instead of adding to
        /// it.
        /// </summary>
        public void InitNotConnectionIndoorCollectionShow(String searchText = null)
        {
            NotConnectionIndoorCollectionShow.Clear();
            foreach (BaseIndoor item in NotConnectionIndoorCollection)
            {
                // Only units whose selected refrigerant equals the outdoor system's refrigerant
                // type are offered.
                if (item.IndoorModel.m_RefrigerantSelected == OutdoorBaseInfoModel.m_RefrigerantType)
                {
                    // A unit is skipped if one with the same Id is already shown, or if the same
                    // object is in ConnectionIndoorCollection. This prevents duplicates and keeps
                    // connected units out of the list.
                    if (NotConnectionIndoorCollectionShow.FirstOrDefault(It => It.Id == item.Id) == null && !ConnectionIndoorCollection.Contains(item))
                    {
                        if (searchText == null || searchText == "")
                        {
                            NotConnectionIndoorCollectionShow.Add(item);
                        }
                        else
                        {
                            // A null or empty search shows every unit that passes. Any other text
                            // is matched as a case-sensitive substring of Name or Model, so "FA"
                            // matches "FA-36" but not "fa-36".
                            if (item.Name.Contains(searchText) || item.Model.Contains(searchText))
                            {
                                NotConnectionIndoorCollectionShow.Add(item);
                            }
                        }
                     }
                }
            }
        }
    }
}
