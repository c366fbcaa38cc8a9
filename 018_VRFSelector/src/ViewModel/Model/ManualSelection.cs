/*
 * Backs the manual selection page. It holds the outdoor basic units shown for picking, the allowed
 * outdoor modules, and a lower and upper bound with a list of bound choices. The constructor
 * creates all three collections, so they start empty rather than null.
 */
using System;
using System.Collections.ObjectModel;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.View.ValidationClass;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 手选页用模型
    /// </summary>
    [Serializable]
    public class ManualSelection : BaseViewModel
    {
        public ManualSelection()
        {
            ManualSelectionBasicUnitCollection = new ObservableCollection<OutdoorBasicUnit>();
            AllowOutdoorModulesList = new ObservableCollection<OutdoorModules>();
            BoundList = new ObservableCollection<string>();
        }
        private string lowerBound;
        public string LowerBound
        {
            get { return lowerBound; }
            set
            {
                this.UpdateProperty(ref lowerBound, value, "LowerBound");
            }
        }

        private string upperBound;
        public string UpperBound
        {
            get { return upperBound; }
            set
            {
                this.UpdateProperty(ref upperBound, value, "UpperBound");
            }
        }
        public ObservableCollection<string> BoundList { get; set; }

        public ObservableCollection<OutdoorModules> AllowOutdoorModulesList { get; set; }

        /// <summary>
        /// 手选界面绑定的室外机列表模块
        /// </summary>
        public ObservableCollection<OutdoorBasicUnit> ManualSelectionBasicUnitCollection
        {
            get;
            set;
        }

        private string unitModel_Lang;
        public string UnitModel_Lang
        {
            // Reloads the label text on every read and writes it into the field. Any value given
            // to the setter is replaced the next time the getter runs.
            get { return unitModel_Lang = LanguageHelper.GetControlLanguage("unitModel_Lang"); }
            set
            {
                this.UpdateProperty(ref unitModel_Lang, value, "UnitModel_Lang");
            }
        }
    }
}
