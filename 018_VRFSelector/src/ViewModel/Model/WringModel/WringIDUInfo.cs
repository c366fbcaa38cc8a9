/*
 * Describes one indoor unit bound to a controller, with the ids that identify it and the names,
 * model, image and group shown in the wiring UI. Copy turns it into a WG_IDU. Both InitWringIDUs
 * overloads of ControllerWring build these entries and set m_ischecked to true.
 */
using System;

namespace VRFSelector.ViewModel.Model.WringModel
{
    /// <summary> 关联线控器的IDU信息</summary>
    public class WringIDUInfo : BaseViewModel
    {
        /// <summary>
        /// ControllerWring treats a unit as the same one only when both this and m_GuidSys match.
        /// </summary>
        private Guid _GuidSelf;
        /// <summary> IDU的sysId </summary>
        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            set { this.UpdateProperty(ref _GuidSelf, value, nameof(m_GuidSelf)); }
        }

        /// <summary>
        /// ControllerWring uses this to keep one system per controller and to group entries by
        /// system.
        /// </summary>
        private Guid _GuidSys;
        /// <summary> IDU的sysId </summary>
        public Guid m_GuidSys
        {
            get { return _GuidSys; }
            set { this.UpdateProperty(ref _GuidSys, value, nameof(m_GuidSys)); }
        }

        private string _SysName;
        /// <summary> 所属IDU的系统名字  </summary>
        public string m_SysName
        {
            get { return _SysName; }
            set { this.UpdateProperty(ref _SysName, value, nameof(m_SysName)); }
        }

        private string _IDUName;
        /// <summary> 内机名称  </summary>
        public string m_IDUName
        {
            get { return _IDUName; }
            set { this.UpdateProperty(ref _IDUName, value, nameof(m_IDUName)); }
        }

        private string _image;
        /// <summary> 图片名称  </summary>
        public string m_image
        {
            get { return _image; }
            set { this.UpdateProperty(ref _image, value, nameof(m_image)); }
        }

        private string _Model;
        /// <summary> 型号  </summary>
        public string m_Model
        {
            get { return _Model; }
            set { this.UpdateProperty(ref _Model, value, nameof(m_Model)); }
        }

        private string _ModelCustomer;
        /// <summary> 客户型号  </summary>
        public string m_ModelCustomer
        {
            get { return _ModelCustomer; }
            set { this.UpdateProperty(ref _ModelCustomer, value, nameof(m_ModelCustomer)); }
        }

        /// <summary>
        /// Filled from the IDU series type when built from a SystemIDU.
        /// </summary>
        private string _controllerGroup;
        /// <summary> 线控起组分类 CS/A  </summary>
        public string m_controllerGroup
        {
            get { return _controllerGroup; }
            set { this.UpdateProperty(ref _controllerGroup, value, nameof(m_controllerGroup)); }
        }

        private bool _isChecked;
        /// <summary> 是否被选中  </summary>
        public bool m_ischecked
        {
            get { return _isChecked; }
            set { this.UpdateProperty(ref _isChecked, value, nameof(m_ischecked)); }
        }

        private VRFCommon.SelectorType _SelectorType;
        /// <summary> 内机选型类型 </summary>
        public VRFCommon.SelectorType m_SelectorType
        {
            get { return _SelectorType; }
            set { UpdateProperty(ref _SelectorType, value, nameof(m_SelectorType)); }
        }

        /// <summary> 复制对象 </summary>
        public VRFProject.BMS.WG_IDU Copy()
        {
            VRFProject.BMS.WG_IDU controllerWring_new = new VRFProject.BMS.WG_IDU();
            controllerWring_new.m_GuidSelf = m_GuidSelf;
            controllerWring_new.m_GuidSys = m_GuidSys;
            controllerWring_new.m_IDUName = m_IDUName;
            controllerWring_new.m_image = m_image;
            controllerWring_new.m_ischecked = m_ischecked;
            controllerWring_new.m_Model = m_Model;
            controllerWring_new.m_ModelCustomer = m_ModelCustomer;
            controllerWring_new.m_SelectorType = m_SelectorType;
            controllerWring_new.m_SysName = m_SysName;
            controllerWring_new.m_controllerGroup = m_controllerGroup;

            return controllerWring_new;
        }
    }
}
