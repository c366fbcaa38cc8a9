/*
 * Keeps one shared instance that tracks the container's current project and turns its property
 * changes into a view-model update notice. The constructor gets the container and its current
 * project and subscribes to both. When the container reports any change, the handler moves the
 * project subscription to whichever project is now current. Only the m_ProjectSystem property of
 * that project leads to a call to UpdateVmHandlerEvent, with "VmOutdoor"; other property names are
 * ignored.
 */
using System;

namespace VRFSelector.ViewModel.Manager
{
    using VRFModel.Common;
    using VRFSelector.ViewModel.Model.DrawingModel;
    using VRFProject;
    using VRFProject.Project;
    using VRFModel.Enum;
    using System.ComponentModel;

    public class VmManager
    {
        private static VmManager Instance
        { get; set; }

        private VRFProject.ProjectContainerHelpr ProjContainer
        { get; set; }
        private VRFProject.Project.Project CurrProject
        { get; set; }

        public  event UpdateVmHandler UpdateVmHandlerEvent;

        private VmManager()
        {
            ProjContainer = VRFProject.ProjectContainerHelpr.GetInstance();
            CurrProject = ProjContainer.GetCurrProject();

            ProjContainer.PropertyChanged += new PropertyChangedEventHandler(ProjContainer_PropertyChanged);
            CurrProject.PropertyChanged += new PropertyChangedEventHandler(CurrProject_PropertyChanged);
        }

        public void ProjContainer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrProject != null)
            {
                // A new delegate over the same method and instance compares equal to the one added
                // earlier, so this removes that subscription. Without it, the old project would
                // keep raising updates.
                CurrProject.PropertyChanged -= new PropertyChangedEventHandler(CurrProject_PropertyChanged);
            }

            CurrProject = ProjContainer.GetCurrProject();

            if (CurrProject != null)
            {
                CurrProject.PropertyChanged += new PropertyChangedEventHandler(CurrProject_PropertyChanged);
            }
        }

        public static VmManager GetInstance()
        {
            if (Instance == null)
            {
                Instance = new VmManager();
            }
            return Instance;
        }

        public void CurrProject_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {

            switch (e.PropertyName)
            {
                // Any other property name falls through the switch without notifying.
                case "m_ProjectSystem":
                    // The event is raised only when something has subscribed to it.
                    UpdateVmHandler handler = this.UpdateVmHandlerEvent;
                    if (handler != null)
                    {
                        handler("VmOutdoor");
                    }
                    break;
            }
        }
    }
}
