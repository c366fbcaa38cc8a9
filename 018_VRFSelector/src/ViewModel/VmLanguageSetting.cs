/*
 * Prepares the language settings page. It picks the current language from the user's saved
 * language index and lists every language name known to LanguageHelper. It also copies the loaded
 * translation entries into two collections of LanguageSetting rows. The constructor does all of
 * this, so LanguageHelper's lists and the logged-in user's info must be loaded before the first
 * instance is made. GetInstance hands out one shared instance, but the public constructor can
 * still create others. Each property setter passes its own name to UpdateProperty, so bound views
 * are told of changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.LanguageModel;

namespace VRFSelector.ViewModel
{
    public class VmLanguageSetting : BaseViewModel
    {
        private string _CurrentLanguage;

        private ObservableCollection<string> _LanguageCollection;

        private string _NewLanguage;
        private ObservableCollection<LanguageSetting> _LanguageContentCollection;
        private ObservableCollection<LanguageSetting> _AllLanguageContentCollection;

        /// <summary>
        /// Shared instance, created on the first GetInstance call; nothing here resets it.
        /// </summary>
        private static VmLanguageSetting Instance;

        public static VmLanguageSetting GetInstance()
        {
            if (Instance == null)
                Instance = new VmLanguageSetting();

            return Instance;
        }


        public VmLanguageSetting()
        {
            // Picks the language by position: the user's Language number indexes the list of
            // languageList keys, so 0 gives the first key and 2 gives the third. A number outside
            // the key count throws ArgumentOutOfRangeException.
            this.m_CurrentLanguage = LanguageHelper.languageList.Keys.ToList()[PreferenceUnitsModel.vmLogin.userInfo.Language];
            this.m_NewLanguage = "";
            this.m_LanguageCollection = new ObservableCollection<string>(LanguageHelper.languageList.Keys.ToList());
            // Runs after the language fields are set and fills both content collections.
            this.InitLanguageContentCollection();

        }

        /// <summary>
        /// Replaces both collections with new instances instead of clearing them, so the property
        /// setters tell bound views about the new lists. Entries whose key or value is null or
        /// empty are left out of both lists.
        /// </summary>
        public void InitLanguageContentCollection()
        {
            this.m_LanguageContentCollection = new ObservableCollection<LanguageSetting>();
            this.m_AllLanguageContentCollection = new ObservableCollection<LanguageSetting>();

            // Each kept entry becomes two separate LanguageSetting objects, one per collection, so
            // editing a row in one list does not change the other list's row. The third
            // constructor argument is always an empty string.
            foreach (var lan in LanguageHelper.dicTempLanguage)
            {
                if (String.IsNullOrEmpty(lan.Value) || String.IsNullOrEmpty(lan.Key))
                {
                    continue;
                }
                else if (lan.Key == "W10006")
                {
                    m_AllLanguageContentCollection.Add(new LanguageSetting(lan.Key, lan.Value, ""));
                    m_LanguageContentCollection.Add(new LanguageSetting(lan.Key, lan.Value, ""));
                }
                else
                {
                    m_AllLanguageContentCollection.Add(new LanguageSetting(lan.Key, lan.Value, ""));
                    m_LanguageContentCollection.Add(new LanguageSetting(lan.Key, lan.Value, ""));
                }
            }
        }

        public string m_CurrentLanguage
        {
            get
            {
                return this._CurrentLanguage;
            }
            set
            {
                base.UpdateProperty<string>(ref this._CurrentLanguage, value, "m_CurrentLanguage");
            }
        }

        public ObservableCollection<string> m_LanguageCollection
        {
            get
            {
                return this._LanguageCollection;
            }
            set
            {
                base.UpdateProperty<ObservableCollection<string>>(ref this._LanguageCollection, value, "m_LanguageCollection");
            }
        }

        public string m_NewLanguage
        {
            get
            {
                return this._NewLanguage;
            }
            set
            {
                base.UpdateProperty<string>(ref this._NewLanguage, value, "m_NewLanguage");
            }
        }

        public ObservableCollection<LanguageSetting> m_LanguageContentCollection
        {
            get
            {
                return this._LanguageContentCollection;
            }
            set
            {
                base.UpdateProperty<ObservableCollection<LanguageSetting>>(ref this._LanguageContentCollection, value, "m_LanguageContentCollection");
            }
        }

        public ObservableCollection<LanguageSetting> m_AllLanguageContentCollection
        {
            get
            {
                return this._AllLanguageContentCollection;
            }
            set
            {
                base.UpdateProperty<ObservableCollection<LanguageSetting>>(ref this._AllLanguageContentCollection, value, "m_AllLanguageContentCollection");
            }
        }

        /// <summary>
        /// Column layout for the content grid. It is a plain auto-property, so replacing it raises
        /// no change notification.
        /// </summary>
        public ObservableCollection<DataGridColumnModel> DgLanguageContent { get; set; }

        private string _TemplatePath;
        public string m_TemplatePath
        {
            get { return _TemplatePath; }
            set { UpdateProperty(ref _TemplatePath, value, "m_TemplatePath"); }
        }
    }
}
