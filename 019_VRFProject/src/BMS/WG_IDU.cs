/*
 * Represents one indoor-unit entry inside a wired control group. It is a snapshot of the unit's
 * GUID, its system's GUID and name, and its display name, image, model strings and selection
 * state, with every property set through UpdateProper. Copy builds the matching entry for a
 * duplicated system from a map of old GUIDs to new objects.
 */
using System;
using VRFModel.Common;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFCommon;
using System.Windows;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using System.Collections.Generic;
using VRFModel.BMS;

namespace VRFProject.BMS
{
    /// <summary>
    /// 多联机空调机组里设备组成结构
    /// </summary>
    [Serializable]
    public class WG_IDU : BaseModel
    {
        private Guid _GuidSelf;
        private Guid _GuidSys;
        
        /// <summary>
        /// Holds a cached copy of the owning system's name. It does not follow renames by itself:
        /// BuildingWringControl.UpdateSystem refreshes it, and Copy sets it from its argument.
        /// </summary>
        private string _SysName;
        private string _IDUName;
        private string _image;
        private string _Model;
        private string _ModelCustomer;
        
        private string _controllerGroup;
        private bool _isChecked;
        private SelectorType _SelectorType;

        /// <summary>
        /// Holds the GUID of the SystemIDU this entry stands for, not an identity of its own. Group
        /// lookups compare it with SystemIDU.m_GuidSelf, and Copy uses it as the key into
        /// ListOfGuid.
        /// </summary>
        public Guid m_GuidSelf { get { return _GuidSelf; } set { UpdateProper(ref _GuidSelf, value); } }

        /// <summary>
        /// 所在机组的GUID
        /// </summary>
        public Guid m_GuidSys { get { return _GuidSys; } set { UpdateProper(ref _GuidSys, value); } }


        /// <summary>
        ///  所在机组的名称
        /// </summary>
        public string m_SysName { get { return _SysName; } set { UpdateProper(ref _SysName, value); } }

        /// <summary>
        /// 室内机名称
        /// </summary>
        public string m_IDUName { get { return _IDUName; } set { UpdateProper(ref _IDUName, value); } }
        
        public string m_image { get { return _image; } set { UpdateProper(ref _image, value); } }
        public string m_Model { get { return _Model; } set { UpdateProper(ref _Model, value); } }
        public string m_ModelCustomer { get { return _ModelCustomer; } set { UpdateProper(ref _ModelCustomer, value); } }
     
        /// <summary>
        /// 名称
        /// </summary>
        public string m_controllerGroup { get { return _controllerGroup; } set { UpdateProper(ref _controllerGroup, value); } }
        public bool m_ischecked { get { return _isChecked; } set { UpdateProper(ref _isChecked, value); } }
        public SelectorType m_SelectorType { get { return _SelectorType; } set { UpdateProper(ref _SelectorType, value); } }

        /// <summary>
        /// The map indexer throws KeyNotFoundException when this entry's GUID is absent. The new
        /// GUID and system GUID come from the mapped SystemIDU, the system name comes from sysName,
        /// and every other field is copied unchanged. Example: entry G1 in system S1, with the map
        /// giving G1 to an IDU (G2, S2), yields an entry G2/S2 named sysName.
        /// </summary>
        public WG_IDU Copy(string sysName, Dictionary<Guid, BaseModel> ListOfGuid)
        {
            SystemIDU iduTemp = ListOfGuid[m_GuidSelf] as SystemIDU;
            WG_IDU newIDU = new WG_IDU();
            newIDU.m_controllerGroup = m_controllerGroup;
            newIDU.m_GuidSelf = iduTemp.m_GuidSelf;
            newIDU.m_GuidSys = iduTemp.m_Guid_Sys;
            newIDU.m_IDUName = m_IDUName;
            newIDU.m_image = m_image;
            newIDU.m_ischecked = m_ischecked;
            newIDU.m_Model = m_Model;
            newIDU.m_ModelCustomer = m_ModelCustomer;
            newIDU.m_SelectorType = m_SelectorType;
            newIDU.m_SysName = sysName;
            return newIDU;
        }
    }
}
