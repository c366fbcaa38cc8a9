/*
 * Minimal view model for a device mark: it only keeps the connected device handed to its
 * constructor, in a protected property that raises change notification.
 */
using System;
using VRFProject.Piping.PipingComponent;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable()]
    public class VmPipingBaseUnitMark : BaseViewModel
    {
        public VmPipingBaseUnitMark(BaseConnDev Dev)
        {
            m_Dev = Dev;
        }

        private BaseConnDev _Dev;
        protected BaseConnDev m_Dev
        {
            get { return _Dev; }
            set
            {
                UpdateProperty(ref _Dev, value);
            }
        }
    }
}
