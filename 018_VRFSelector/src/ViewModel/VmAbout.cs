/*
 * Loads the software version entries from XmlHelper.GetSoftwareVersion once, at construction, and
 * exposes them as an observable collection for the About view.
 */
using System.Collections.ObjectModel;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.ViewModel
{
    public class VmAbout
    {
        public ObservableCollection<VRFSelector.ViewModel.Model.SoftwareVersionInfoModel.VersionInfo> VersionInfos { get; set; }

        public VmAbout()
        {
            // This empty collection is replaced in Init, and the class raises no change
            // notification, so a view should bind after construction.
            VersionInfos = new ObservableCollection<VRFSelector.ViewModel.Model.SoftwareVersionInfoModel.VersionInfo>();
            Init();
        }

        private void Init()
        {
            VersionInfos = XmlHelper.GetSoftwareVersion();
        }
    }
}
