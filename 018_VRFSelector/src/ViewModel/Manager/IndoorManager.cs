/*
 * Checks indoor units for a missing model or series and patches them, and filters the full indoor
 * list into a shown collection by series, selector and refrigerant. It also holds app-wide static
 * collections of indoor units. IndoorCollectionExcpetion reports faulty units by name, and
 * UpdateIndoorUnitCollection rebuilds the target collection on the WPF dispatcher thread.
 */
using System;
using System.Linq;
using VRFSelector.Model;
using System.Collections.ObjectModel;
using VRFSelector.Common;
using VRFModel.Enum;
using VRFSelector.ViewModel.Manager;
using VRFCommon;
using VRFSelector.ViewModel.Model;
using System.Windows;
using System.Windows.Threading;

namespace VRFSelector.ViewModel.Manager
{
    [Serializable]
    public class IndoorManager
    {

        /// <summary>
        /// Returns true when any unit lacks a model or series; the out message then starts with the
        /// localized text, followed by each faulty unit's name after a line break. Take units A
        /// (valid), B (null model) and C (null series): B and C get a copy of A's model, and the
        /// message ends with B and C on their own lines. With no faulty unit it returns false and
        /// an empty message.
        /// </summary>
        public static bool IndoorCollectionExcpetion(ObservableCollection<BaseIndoor> allIndoorCollection,out string IndoorExcpetion)
        {
            ObservableCollection<BaseIndoor> models = new ObservableCollection<BaseIndoor>();
            ObservableCollection<BaseIndoor> ExceptionModels = new ObservableCollection<BaseIndoor>();
            foreach (var item in allIndoorCollection)
            {
                if (item.IndoorModel==null || item.IndoorModel.IduSeries==null)
                {
                    ExceptionModels.Add(item);
                    // If no earlier unit has a model and series, the unit is left as it is and is
                    // only reported. Each clone is appended to
                    // models, so several faulty units in a row all copy the same earlier model.
                    var lastValid = models.LastOrDefault(p => p.IndoorModel != null && p.IndoorModel.IduSeries != null);
                    if (lastValid != null)
                    {
                        item.IndoorModel = lastValid.IndoorModel.CloneObject();
                    }
                    models.Add(item);
                }
                else
                {
                    models.Add(item);
                }
            }

            if (ExceptionModels.Count>0)
            {
                allIndoorCollection = models;
                IndoorExcpetion = LanguageHelper.GetControlLanguage("");
                foreach (var item in ExceptionModels)
                {
                    IndoorExcpetion = IndoorExcpetion + "\n" + item.Name;
                }
                return true;
            }
            IndoorExcpetion = "";
            return false;
        }

        /// <summary>
        /// Clears indoorCollection and refills it from allIndoorCollection. Dispatcher.Invoke runs
        /// this synchronously on the UI thread, which WPF needs when a bound ObservableCollection
        /// changes.
        /// </summary>
        public static void UpdateIndoorUnitCollection(ObservableCollection<BaseIndoor> allIndoorCollection, ObservableCollection<BaseIndoor> indoorCollection,
            IndoorSeriesTypeEnum indoorSeriesType, RefrigerantType RefType, SelectorType SelectorType)
        {
            Dispatcher dataControlDispatcher = Application.Current.Dispatcher;
            int indoorCount = allIndoorCollection.Count(p => p.IndoorModel.IduSeries == null);


            dataControlDispatcher.Invoke(
                delegate
                {
                    indoorCollection.Clear();
                    // Each unit needs a non-null IndoorModel and IduSeries here, and it is kept
                    // only if both its series type and selector type match.
                    var indoorCollectionList = from p in allIndoorCollection where p.IndoorModel.IduSeries.IndoorSeriesType == indoorSeriesType
                                               && p.IndoorModel.IduSeries.m_SelectorType == SelectorType select p;
                    foreach (var item in indoorCollectionList)
                    {
                        // R410A and R32 units must match RefType exactly. R401AorR32 units are
                        // kept when RefType is R32 or R410A, and units with any other refrigerant
                        // are dropped. With RefType R32, an R410A unit is dropped and an
                        // R401AorR32 unit is kept.
                        switch (item.IndoorModel.m_RefrigerantSelected)
                        {
                            case RefrigerantType.R410A:
                            case RefrigerantType.R32:
                                if (item.IndoorModel.m_RefrigerantSelected == RefType)
                                {
                                    indoorCollection.Add(item);
                                }
                                break;
                            case RefrigerantType.R401AorR32:
                                if (RefType == RefrigerantType.R32 || RefType == RefrigerantType.R410A)
                                {
                                    indoorCollection.Add(item);
                                }
                                break;
                        }
                    }
                });

        }

        #region 室内机集合

        /// <summary>
        /// 未连接的室内机集合
        /// </summary>
        public static readonly ObservableCollection<BaseIndoor> AllNoConnectionIndoorUnitCollection = new ObservableCollection<BaseIndoor>();

        /// <summary>
        /// 已连接的室内机集合
        /// </summary>
        public static readonly ObservableCollection<BaseIndoor> AllConnectIndoorUnitCollection = new ObservableCollection<BaseIndoor>();

        /// <summary>
        /// 所有室内机集合
        /// </summary>
        public static readonly ObservableCollection<BaseIndoor> AllIndoorUnitCollection = new ObservableCollection<BaseIndoor>();

        #endregion
    }
}
