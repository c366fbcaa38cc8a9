/*
 * Bindable record of one software version note, made of a version, a key and the note text.
 */
namespace VRFSelector.ViewModel.Model.SoftwareVersionInfoModel
{
    public class VersionInfo : BaseViewModel
    {
        private string _version;

        private string _infoKey;

        private string _info;

        /// <summary>
        /// Writes the backing fields directly and bypasses UpdateProperty, so construction does
        /// none of the work the setters do.
        /// </summary>
        public VersionInfo(string ver, string infoKey, string info)
        {
            _version = ver;
            _infoKey = infoKey;
            _info = info;
        }
        public string m_Version
        {
            get
            {
                return _version;
            }
            set
            {
                // The explicit name string must be kept in step with the property name if the
                // property is renamed.
                UpdateProperty(ref _version, value, "m_Version");
            }
        }

        public string m_InfoKey
        {
            get
            {
                return _infoKey;
            }
            set
            {
                UpdateProperty(ref _infoKey, value, "m_InfoKey");
            }
        }

        public string m_Info
        {
            get
            {
                return _info;
            }
            set
            {
                UpdateProperty(ref _info, value, "m_Info");
            }
        }

    }
}
