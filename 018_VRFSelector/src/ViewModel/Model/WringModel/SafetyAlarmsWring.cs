/*
 * Holds one wired device item as notifying properties: name, model, customer model, image, checked
 * state and the ids that link it to a cable and an IDU. CloneObject returns a new item with the
 * same data, except the checked state and the display text, which take their default values.
 */
using System;

namespace VRFSelector.ViewModel.Model.WringModel
{
    /// <summary> 抗菌抗病毒器线缆对象 </summary>
    [System.Serializable]
    public class SafetyAlarmsWring : BaseViewModel
    {
        private string _Name;
        /// <summary> 名称 </summary>
        public string m_Name
        {
            get { return _Name; }
            set { UpdateProperty(ref _Name, value, nameof(m_Name)); }
        }
        private string _Model;
        /// <summary> 型号 </summary>
        public string m_Model
        {
            get { return _Model; }
            set { UpdateProperty(ref _Model, value, nameof(m_Model)); }
        }
        private string _ViewModelCustomer;
        /// <summary> 客户型号 </summary>
        public string m_ViewModelCustomer
        {
            get { return _ViewModelCustomer; }
            set { UpdateProperty(ref _ViewModelCustomer, value, nameof(m_ViewModelCustomer)); }
        }
        private string _Image;
        /// <summary> 图片名称 </summary>
        public string m_Image
        {
            get { return _Image; }
            set { UpdateProperty(ref _Image, value, nameof(m_Image)); }
        }
        private bool _IsChecked;
        /// <summary> 是否选中 </summary>
        public bool m_IsChecked
        {
            get { return _IsChecked; }
            set { UpdateProperty(ref _IsChecked, value, nameof(m_IsChecked)); }
        }
        public SafetyAlarmsWring() { }

        private string _ModelCustomer;
        /// <summary> 客户型号/型号 </summary>
        public string m_ModelCustomer
        {
            get { return _ModelCustomer; }
            set { UpdateProperty(ref _ModelCustomer, value, nameof(m_ModelCustomer)); }
        }

        public bool m_IsStandard { get; set; }

        /// <summary> 线缆对象</summary>
        public Guid Guid { get; set; }
        /// <summary> 所属IDU的sysId </summary>
        public Guid Guid_IDU { get; set; }

        /// <summary> 机型线 </summary>
        public string m_LineModel { get; set; }

        /// <summary> 控制器类型 </summary>
        public VRFModel.Enum.ControllerType m_ControllerType { get; set; }

        /// <summary>
        /// Unlike m_IsStandard, which is a plain auto-property, this flag raises a change
        /// notification when set.
        /// </summary>
        private bool _IsStandardSensors;
        /// <summary> 是否为默认模块配置数据（非外部传入初始化数据） </summary>
        public bool m_IsStandardSensors
        {
            get { return _IsStandardSensors; }
            set { UpdateProperty(ref _IsStandardSensors, value, nameof(m_IsStandardSensors)); }
        }

        #region 数据传输对象
        /// <summary>  输送对象</summary>
        public string m_ID { get; set; }
        #endregion

        /// <summary> 复制对象 </summary>
        public SafetyAlarmsWring CloneObject()
        {
            SafetyAlarmsWring controllerWring_new = new SafetyAlarmsWring();
            controllerWring_new.m_ID = m_ID;
            controllerWring_new.Guid = Guid;
            controllerWring_new.m_IsStandardSensors = m_IsStandardSensors;
            controllerWring_new.Guid_IDU = Guid_IDU;
            controllerWring_new.m_IsStandard = m_IsStandard;
            controllerWring_new.m_LineModel = m_LineModel;
            controllerWring_new.m_Image = m_Image;
            controllerWring_new.m_ControllerType = m_ControllerType;
            controllerWring_new.m_Model = m_Model;
            controllerWring_new.m_ModelCustomer = m_ModelCustomer;
            controllerWring_new.m_Name = m_Name;

            return controllerWring_new;
        }
    }
}
