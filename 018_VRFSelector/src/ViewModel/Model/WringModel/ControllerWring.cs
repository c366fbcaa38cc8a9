/*
 * Keeps the wiring data for one controller and the indoor units (IDUs) bound to it, with display
 * text for the UI. Each entry in m_WringIUDs is a WringIDUInfo, built by the two InitWringIDUs
 * overloads from a SystemIDU or from WG_IDU records, or passed in whole to AddWringIDUs.
 * AddWringIDUs allows at most 16 entries and only IDUs of the system the first entry belongs to.
 * The add, init and remove paths rewrite m_Count as a localized "label: n/16" string. Property
 * setters go through UpdateProperty so bound views see changes.
 */
using System.Collections.Generic;
using System;
using VRFSelector.Common;
using System.Linq;
using System.Collections.ObjectModel;
using VRFProject.IndoorUnit;
using VRFProject.BMS;

namespace VRFSelector.ViewModel.Model.WringModel
{
    /// <summary> 控制器线缆对象 </summary>
    [System.Serializable]
    public class ControllerWring : BaseViewModel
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

        private string _Count;
        /// <summary> 单个控制器可添加的IDU数量 默认为16 </summary>
        public string m_Count
        {
            get { return _Count; }
            set { UpdateProperty(ref _Count, value, nameof(m_Count)); }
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

        private bool _IsMultiControl;
        /// <summary> 是否是多机共控 </summary>
        public bool m_IsMultiControl
        {
            get { return _IsMultiControl; }
            set { UpdateProperty(ref _IsMultiControl, value, nameof(m_IsMultiControl)); }
        }

        private bool _IsFirstIDUControl;
        public bool m_IsFirstIDUControl
        {
            get { return _IsFirstIDUControl; }
            set { UpdateProperty(ref _IsFirstIDUControl, value, nameof(m_IsFirstIDUControl)); }
        }

        private bool _IsChecked;
        /// <summary> 是否选中 </summary>
        public bool m_IsChecked
        {
            get { return _IsChecked; }
            set { UpdateProperty(ref _IsChecked, value, nameof(m_IsChecked)); }
        }
        /// <summary>
        /// Creating the list here lets Contains, Add and Count be used on a new controller without
        /// a null check.
        /// </summary>
        public ControllerWring()
        {
            _WringIUDs = new ObservableCollection<WringIDUInfo>();
        }

        /// <summary> 控制器下关联的内机 </summary>
        private ObservableCollection<WringIDUInfo> _WringIUDs;
        /// <summary> 控制器下关联的内机 </summary>
        public ObservableCollection<WringIDUInfo> m_WringIUDs
        {
            get { return _WringIUDs; }
            set { UpdateProperty(ref _WringIUDs, value, nameof(m_WringIUDs)); }
        }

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

        #region 数据传输对象
        /// <summary>  输送对象</summary>
        public string m_ID { get; set; }
        #endregion

        /// <summary> 复制对象 </summary>
        public ControllerWring CloneObject()
        {
            // m_WringIUDs gets a list of its own (holding the same IDU entries), so adding or
            // removing IDUs on the clone leaves the source's list alone. m_IsChecked and
            // m_ViewModelCustomer are not copied.
            ControllerWring controllerWring_new = new ControllerWring();
            controllerWring_new.m_ID = m_ID;
            controllerWring_new.Guid = Guid;
            controllerWring_new.Guid_IDU = Guid_IDU;
            controllerWring_new.m_IsStandard = m_IsStandard;
            controllerWring_new.m_LineModel = m_LineModel;
            controllerWring_new.m_Image = m_Image;
            controllerWring_new.m_ControllerType = m_ControllerType;
            controllerWring_new.m_Model = m_Model;
            controllerWring_new.m_ModelCustomer = m_ModelCustomer;
            controllerWring_new.m_Name = m_Name;
            controllerWring_new.m_Count = m_Count;
            controllerWring_new.m_WringIUDs = new ObservableCollection<WringIDUInfo>(m_WringIUDs);
            controllerWring_new.m_IsFirstIDUControl = m_IsFirstIDUControl;
            controllerWring_new.m_IsMultiControl = m_IsMultiControl;

            return controllerWring_new;
        }

        /// <summary> 初始化控制器下绑定的IDU </summary>
        public void InitWringIDUs(SystemIDU IDU, string sysName)
        {
            // The new entry is always marked checked, and m_SysName comes from the caller rather
            // than from the IDU.
            WringIDUInfo wringIDUInfo = new WringIDUInfo();
            wringIDUInfo.m_GuidSelf = IDU.m_GuidSelf;
            wringIDUInfo.m_GuidSys = IDU.m_Guid_Sys;
            wringIDUInfo.m_IDUName = IDU.m_IDUName;
            wringIDUInfo.m_image = IDU.m_IDUInfo.m_strImgName;
            wringIDUInfo.m_Model = IDU.m_IDUInfo.m_strModel;
            wringIDUInfo.m_ModelCustomer = IDU.m_IDUInfo.m_strModelCustomer;
            wringIDUInfo.m_SysName = sysName;
            wringIDUInfo.m_controllerGroup = IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
            wringIDUInfo.m_ischecked = true;
            wringIDUInfo.m_SelectorType = IDU.m_SelectorType;

            // A match leaves the list, m_Count and m_ViewModelCustomer unchanged.
            if (m_WringIUDs.Contains(wringIDUInfo))
            {
                return;
            }
            m_WringIUDs.Add(wringIDUInfo);
            // With three entries the count text reads "<label>: 3/16"; the 16 matches the cap
            // checked in AddWringIDUs.
            m_Count = LanguageHelper.GetControlLanguage("W12226") + ": " + m_WringIUDs.Count.ToString() + "/" + 16.ToString();
            // Reads m_ModelCustomer, so that property must be set before this call for the text to
            // show the right model.
            m_ViewModelCustomer = LanguageHelper.GetControlLanguage("W13005") + ": " + m_ModelCustomer;
        }

        /// <summary>
        /// Copies each WG_IDU into a WringIDUInfo with the same fields, forcing m_ischecked to
        /// true.
        /// </summary>
        public void InitWringIDUs(ObservableCollection<WG_IDU> IDUs)
        {
            foreach (var IDU in IDUs)
            {
                WringIDUInfo wringIDUInfo = new WringIDUInfo();
                wringIDUInfo.m_GuidSelf = IDU.m_GuidSelf;
                wringIDUInfo.m_GuidSys = IDU.m_GuidSys;
                wringIDUInfo.m_IDUName = IDU.m_IDUName;
                wringIDUInfo.m_image = IDU.m_image;
                wringIDUInfo.m_Model = IDU.m_Model;
                wringIDUInfo.m_ModelCustomer = IDU.m_ModelCustomer;
                wringIDUInfo.m_SysName = IDU.m_SysName;
                wringIDUInfo.m_controllerGroup = IDU.m_controllerGroup;
                wringIDUInfo.m_ischecked = true;
                wringIDUInfo.m_SelectorType = IDU.m_SelectorType;

                // A match ends the whole method at once: IDUs after it are not added, and neither
                // display string is refreshed.
                if (m_WringIUDs.Contains(wringIDUInfo))
                {
                    return;
                }
                m_WringIUDs.Add(wringIDUInfo);
            }

            m_Count = LanguageHelper.GetControlLanguage("W12226") + ": " + m_WringIUDs.Count.ToString() + "/" + 16.ToString();
            m_ViewModelCustomer = LanguageHelper.GetControlLanguage("W13005") + ": " + m_ModelCustomer;
        }

        /// <summary>
        /// Builds the same text as InitWringIDUs but from the given model instead of
        /// m_ModelCustomer.
        /// </summary>
        public void SetViewModelCustomer(string model)
        {
            m_ViewModelCustomer = LanguageHelper.GetControlLanguage("W13005") + ": " + model;
        }

        /// <summary> 绑定IDU对象 </summary>
        public bool AddWringIDUs(WringIDUInfo IDU, ref string mes)
        {
            if (m_WringIUDs.Count >= 16)
            {
                mes = "ErrorMessage017";
                return false;
            }
            if (!GetWiringGroupSysGuid(IDU.m_GuidSys))
            {
                mes = "ErrorMessage022";
                return false;
            }
            m_WringIUDs.Add(IDU);
            m_Count = LanguageHelper.GetControlLanguage("W12226") + ": " + m_WringIUDs.Count.ToString() + "/" + 16.ToString();
            return true;
        }

        /// <summary> 删除绑定的IDU对象 </summary>
        public void RemoveWringIDUs(WringIDUInfo IDU)
        {
            // Entries match on both m_GuidSelf and m_GuidSys, so the same unit under another
            // system is kept.
            for (int i = 0; i < m_WringIUDs.Count; i++)
            {
                if (m_WringIUDs[i].m_GuidSelf == IDU.m_GuidSelf && m_WringIUDs[i].m_GuidSys == IDU.m_GuidSys)
                {
                    m_WringIUDs.Remove(m_WringIUDs[i]);
                }
            }

            m_Count = LanguageHelper.GetControlLanguage("W12226") + ": " + m_WringIUDs.Count.ToString() + "/" + 16.ToString();

            // Once no IDU is left, the controller's IDU link is cleared to Guid.Empty.
            if (m_WringIUDs.Count == 0)
                Guid_IDU = Guid.Empty;
        }

        /// <summary>
        /// Reorders entries so those sharing m_GuidSys sit together, in the order each system first
        /// appears. For example, [A1, B1, A2] becomes [A1, A2, B1]. Each pass takes out every entry
        /// of the first entry's system, so the loop ends. The result is assigned through the setter
        /// as a new collection rather than refilling the old one.
        /// </summary>
        public void UpdateWringIDUs()
        {
            List<WringIDUInfo> updatelstWringIDUs = new List<WringIDUInfo>();
            while (m_WringIUDs.Count > 0)
            {
                Guid sysGuid = m_WringIUDs[0].m_GuidSys;
                var itemList = m_WringIUDs.Where(item => item.m_GuidSys == m_WringIUDs[0].m_GuidSys).ToList();
                foreach (var item in itemList)
                {
                    updatelstWringIDUs.Add(item);
                    m_WringIUDs.Remove(item);
                }
            }
            m_WringIUDs = new ObservableCollection<WringIDUInfo>(updatelstWringIDUs);
        }

        /// <summary> 判断是否已经添加此IDU </summary>
        public bool IsIncludeIDU(WringIDUInfo idu)
        {
            foreach (WringIDUInfo wg_IDU in m_WringIUDs)
            {
                if (wg_IDU.m_GuidSelf == idu.m_GuidSelf && wg_IDU.m_GuidSys == idu.m_GuidSys)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary> 判断内机线控器的SysId与当前选择的是否相同 </summary>
        public bool GetWiringGroupSysGuid(Guid sysGuid)
        {
            // An empty controller accepts any system.
            if (m_WringIUDs.Count == 0)
                return true;
            // Only the first entry is compared; AddWringIDUs relies on this to keep one system per
            // controller.
            return m_WringIUDs[0].m_GuidSys == sysGuid;
        }

        ///<summary>判断绑定的IDU是否是线控器所在系统的第一台IDU</summary>
        public bool GetCurrentSysFirstIDU(Guid sysGuid, Guid IDUGuid)
        {
            // Takes the earliest entry of the given system in list order. The result is true only
            // when that entry is the given IDU; it is false when the system has no entry.
            WringIDUInfo wringIDUInfo = m_WringIUDs.FirstOrDefault(item => item.m_GuidSys == sysGuid);
            if(wringIDUInfo != null)
            {
                if (wringIDUInfo.m_GuidSelf == IDUGuid)
                    return true;
            }
            return false;
        }
    }
}
