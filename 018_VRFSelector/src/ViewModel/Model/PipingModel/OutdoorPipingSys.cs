/*
 * Wraps one project system for the piping view. It mirrors the system's id, name and actual
 * capacity ratio as properties that raise notification. The constructor copies these values and
 * then subscribes to the system's PropertyChanged, so later renames, id changes and ratio changes
 * reach the view. The piping view model is made lazily by a factory delegate passed in at
 * construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using VRFModel.Common;
using VRFProject.OutdoorUnit;
using VRFSelector.View.PipingCompoent;
 
namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable]
    public class OutdoorPipingSys: BaseViewModel
    {
        public OutdoorPipingSys(ProjectSystem ProjSys, Func<BaseVmPiping> funcGetVmPiping)
        {
            m_ProjectSystem = ProjSys;
            m_SysId     = m_ProjectSystem.m_GuidSelf;
            m_SystemName    = m_ProjectSystem.m_ODUName;

            // For this one model string, the ratio is recalculated as system indoor capacity
            // divided by unit capacity and written back into the system's ODUInfo. For example, 24
            // over 12 gives 2.0. For any other model, the stored ratio is used as it is.
            if(m_ProjectSystem.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
            {
                double CapaRatio = m_ProjectSystem.m_ODUDgnContext.m_SysIDUCapa.CalcValue / (m_ProjectSystem.m_ODUInfo.m_douUnitCapa.CalcValue);
                m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio = CapaRatio;
                m_ActualCapaRatio = CapaRatio;
            }
            else
            {
                m_ActualCapaRatio   = m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio;
            }
            _FuncGetVmPiping    = funcGetVmPiping;
            // The subscription is made only here, on the system passed to the constructor.
            // Assigning m_ProjectSystem later does not move it.
            m_ProjectSystem.PropertyChanged += ProjSys_PropertyChanged;
        }
         
        private void ProjSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "m_GuidSelf":
                    {
                        m_SysId = m_ProjectSystem.m_GuidSelf;
                        break;
                    }
                case "m_ODUName":
                    {
                        m_SystemName = m_ProjectSystem.m_ODUName;
                        break;
                    }

                // All three property names lead to reading the stored m_douActualCapaRatio again.
                // This path never repeats the model-specific division done in the constructor.
                case "m_ODUInfo":
                case "m_douActualCapaRatio":
                case "m_WringSys":
                    {
                        m_ActualCapaRatio = m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio;
                        break;
                    }
            }
        }

        #region Property 
        private Guid _SysId;
        public Guid m_SysId
        {
            get { return _SysId; }
            set
            {
                this.UpdateProperty(ref _SysId, value);
            }
        }

        private string _SystemName;
        public string m_SystemName
        {
            get { return _SystemName; }
            set
            {
                this.UpdateProperty(ref _SystemName, value);
            }
        }

        private double _ActualCapaRatio;
        public double m_ActualCapaRatio
        {
            get { return _ActualCapaRatio; }
            set
            {
                this.UpdateProperty(ref _ActualCapaRatio, value);
            }
        }

        private BaseVmPiping _VmPiping;
        public BaseVmPiping m_VmPiping
        {
            get {
                // The factory runs on the first read that finds the field null, and its result is
                // then kept. Setting m_VmPiping to null makes the next read call the factory
                // again.
                if (_VmPiping == null)
                {
                    _VmPiping = _FuncGetVmPiping();
                }
                return _VmPiping; }
            set {
                this.UpdateProperty(ref _VmPiping, value);
            }
        }

        private ProjectSystem _ProjectSystem;
        public ProjectSystem m_ProjectSystem
        {
            get { return _ProjectSystem; }
            set
            {
                this.UpdateProperty(ref _ProjectSystem, value);
            }
        }

        private Func<BaseVmPiping> _FuncGetVmPiping;
        #endregion
    }
}
