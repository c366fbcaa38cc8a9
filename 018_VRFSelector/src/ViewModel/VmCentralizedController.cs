/*
 * Holds the current project and creates an empty outdoor design collection and an empty list of
 * controller view models. The constructor fetches the project first, then creates each collection
 * and calls its matching method: GetSystemList after the outdoor collection, and GetCtrlCollection
 * after the controller list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFOutdoorView = VRFSelector.ViewModel.Model.OutdoorModel;
using VRFProject.Project;
using VRFProject.OutdoorUnit;
using Constants = VRFSelector.Common.PageConst;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmCentralizedController : BaseViewModel
    {
        private Project project;
        public ObservableCollection<VRFOutdoorView.OutdoorDesign> OutdoorDesignCollection { get; set; }
        public List<VmCentralizedController> ControllerCollection { get; set; }
        public ObservableCollection<VmCentralizedController> ControllerCollection44 { get; set; }

        public VmCentralizedController()
        {
            // The project is read once, at construction, so a project made current later is not
            // seen by this instance.
            project = Constants.ProjectHelper.GetCurrProject();
            OutdoorDesignCollection = new ObservableCollection<VRFOutdoorView.OutdoorDesign>();
            GetSystemList();
            ControllerCollection = new List<VmCentralizedController>();
            GetCtrlCollection();
        }

        private void GetSystemList()
        {
        }

        private VRFOutdoorView.OutdoorDesign GetSystem(ProjectSystem system)
        {
            VRFOutdoorView.OutdoorDesign systemView = new VRFOutdoorView.OutdoorDesign();
            return systemView;
        }

        private List<VmCentralizedController> GetCtrlCollection()
        {
            // Each call builds and returns a new list, separate from the ControllerCollection
            // instance made in the constructor.
            List<VmCentralizedController> ctrlCollection = new List<VmCentralizedController>();
            return ctrlCollection;
        }
    }
}
