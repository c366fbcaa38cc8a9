/*
 * Holds one app-wide static collection of outdoor unit designs; the field is readonly, but any
 * code that reaches it can add to or clear its contents.
 */
using System;
using System.Collections.ObjectModel;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Manager
{
    [Serializable]
    public class OutdoorManager
    {
        #region 室外机集合

        /// <summary>
        /// 所有室外机设计集合
        /// </summary>
        public static readonly ObservableCollection<OutdoorDesign> AllOutdoorDesignCollection = new ObservableCollection<OutdoorDesign>();
  
        #endregion


    }
}
