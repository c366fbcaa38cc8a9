/*
 * Abstract base for block-valve devices that can be connected on a piping path. It holds a
 * PipingBlockValve, created with each instance, behind a setter routed through UpdateProper, and
 * leaves clearing released refrigerant to subclasses.
 */
using System;
using VRFModel.Common;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public abstract class BaseBlockValve : BaseConnDev
    {
        private PipingBlockValve _BlockValve = new PipingBlockValve();
        public abstract void ClearReleasedRefrigerant();

        public PipingBlockValve m_BlockValve
        {
            get { return _BlockValve; }
            set
            {
                UpdateProper<PipingBlockValve>(ref _BlockValve, value, "m_BlockValve");
            }
        }
    }
}
