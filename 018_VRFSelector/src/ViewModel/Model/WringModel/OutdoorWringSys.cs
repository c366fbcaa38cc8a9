/*
 * Wraps one ProjectSystem for the wiring screens, copying its id, outdoor unit name and actual
 * capacity ratio into notifying properties. It subscribes to the system's PropertyChanged to keep
 * those copies current, until a "ReleaseListening" notification makes it unsubscribe. The VmWring
 * is created lazily from the same ProjectSystem, and ReLoadVmWring rebuilds the outdoor view shown
 * in it.
 */
using System;
using System.ComponentModel;
using VRFProject.OutdoorUnit;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.WringModel
{
    /// <summary> 室外机线控器系统Info </summary>
    [Serializable]
    public class OutdoorWringSys : BaseViewModel
    {
        private Guid _SysId;
        /// <summary> 系统ID </summary>
        public Guid m_SysId
        {
            get { return _SysId; }
            set { UpdateProperty(ref _SysId, value, nameof(m_SysId)); }
        }

        private string _SystemName;
        /// <summary> 系统名称 </summary>
        public string m_SystemName
        {
            get { return _SystemName; }
            set { UpdateProperty(ref _SystemName, value, nameof(m_SystemName)); }
        }

        private double _ActualCapaRatio;
        /// <summary> 可以接的内机实际容量比(%) </summary>
        public double m_ActualCapaRatio
        {
            get { return _ActualCapaRatio; }
            set { UpdateProperty(ref _ActualCapaRatio, value, nameof(m_ActualCapaRatio)); }
        }

        #region 分歧前数据 为了防止数据改变引起分支变
        private VmWring _VmWring;
        public VmWring m_VmWring
        {
            get
            {
                // Created on first read from m_ProjectSystem, so callers never get null from this
                // getter.
                if (_VmWring == null)
                {
                    _VmWring = new VmWring(m_ProjectSystem);
                }
                return _VmWring;
            }
            set { UpdateProperty(ref _VmWring, value, nameof(m_VmWring)); }
        }
        #endregion

        #region Entity
        private ProjectSystem _ProjectSystem;
        /// <summary> 本界面分歧前的数据 </summary>
        public ProjectSystem m_ProjectSystem
        {
            get { return _ProjectSystem; }
            set { UpdateProperty(ref _ProjectSystem, value, nameof(m_ProjectSystem)); }
        }
        #endregion

        public OutdoorWringSys(ProjectSystem ProjSys)
        {
            m_ProjectSystem = ProjSys;
            m_SysId = m_ProjectSystem.m_GuidSelf;
            m_SystemName = m_ProjectSystem.m_ODUName;
            // For this one model, the ratio is recomputed as system indoor capacity divided by
            // unit capacity and written back to the ODU info. For example, 10 / 12 gives about
            // 0.833. Other models take the stored ratio as it is.
            if (m_ProjectSystem.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
            {
                m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio = m_ActualCapaRatio = m_ProjectSystem.m_ODUDgnContext.m_SysIDUCapa.CalcValue / m_ProjectSystem.m_ODUInfo.m_douUnitCapa.CalcValue;
            }
            else
            {
                m_ActualCapaRatio = m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio;
            }
            // This handler keeps the wrapper reachable from the ProjectSystem until
            // "ReleaseListening" is raised.
            m_ProjectSystem.PropertyChanged += ProjSys_PropertyChanged;
        }

        private void ProjSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_GuidSelf":
                    m_SysId = m_ProjectSystem.m_GuidSelf;
                    break;
                case "m_ODUName":
                    m_SystemName = m_ProjectSystem.m_ODUName;
                    break;
                case "m_ODUInfo":
                // Both a new ODU info object and a ratio change reread the stored ratio. The
                // model-specific recomputation done in the constructor is not repeated here.
                case "m_douActualCapaRatio": // 真实容量比例
                    m_ActualCapaRatio = m_ProjectSystem.m_ODUInfo.m_douActualCapaRatio;
                    break;
                // "ReleaseListening" is raised as a property name only to signal that this wrapper
                // should stop listening.
                case "ReleaseListening": //释放监听
                    m_ProjectSystem.PropertyChanged -= ProjSys_PropertyChanged;
                    break;
            }
        }

        /// <summary> 重新加载系方案分歧线信息把自定义线缆归类再加载 </summary>
        public void ReLoadVmWring()
        {
            if (m_VmWring == null)
            {
                m_VmWring = new VmWring(m_ProjectSystem);  
            }
            else
            {
                // The project system's wiring data is reset before InitSystem rebuilds the outdoor
                // view from it.
                m_ProjectSystem.ResetWringSys();
            }
            // The edit object wraps the current VmWring. It refreshes the indoor unit list only
            // after CurrentOutdoorShow has been rebuilt and put back into the show list, so that
            // order must be kept.
            var vmwringedit = new VmWringEdit(_VmWring, null, 0);
            m_VmWring.CurrentOutdoorShow = m_VmWring.InitSystem(m_ProjectSystem);
            m_VmWring.UpdateCurrentOutdoorInOutdoorShowList();
            vmwringedit.FlishIduCollection(m_VmWring.CurrentOutdoorShow, m_ProjectSystem.m_GuidSelf);
        }
    }
}
