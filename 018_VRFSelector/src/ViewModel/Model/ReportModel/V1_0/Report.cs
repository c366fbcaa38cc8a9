/*
 * Holds the data a proposal report is built from. Report gathers cover info, per-system ReportSys
 * entries, indoor and outdoor unit lists, and control and wiring groups. ProposalBasicInfo is the
 * line item stored in SysProposal's categorized lists: it turns null model and description values
 * into placeholders and keeps a total price equal to count times unit price. ReportControlGroup
 * and ReportWiringGroup fill their entries from project indoor unit objects through their add
 * methods. SysProposal starts every list empty and copies the water pipe length into its
 * WaterPipes object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VRFModel.Common;
using VRFProject;
using VRFCommon;
using System.Collections.ObjectModel;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    [Serializable]
    public class ProposalBasicInfo
    {
        /// <summary>
        /// Price is assigned before m_CountInt because the count setter computes the total from the
        /// current price. With Price 120 the total becomes 1 * 120 = 120. Setting the count first
        /// would compute against a price of 0 and leave the total at 0.
        /// </summary>
        public ProposalBasicInfo(string model, string desribe, ProposalType type, double Price, DevicePriceType deviceType)
        {
            this.m_Price = Price;
            this.m_CountInt = 1;
            this.m_CountStr = "";
            this.m_Model = model == null ? "-" : model;
            this.m_Describe = desribe == null ? "" : desribe;
            this.m_Remark = "";
            this.m_Type = type;
            this.m_deviceType = deviceType;
        }

        /// <summary>
        /// Keeps the same price-then-count order as the other constructors, and also records the
        /// series ID, models string, capacity and selector type.
        /// </summary>
        public ProposalBasicInfo(string model, string desribe, int seriesID, string models, double Capa, SelectorType selectorType, ProposalType type, double Price, DevicePriceType deviceType)
        {
            this.m_Price = Price;
            this.m_CountInt = 1;
            this.m_CountStr = "";
            this.m_Model = model == null ? "-" : model;
            this.m_Describe = desribe == null ? "" : desribe;
            this.m_Remark = "";
            this.m_seriesID = seriesID;
            this.m_models = models;
            this.Capa = Capa;
            this.m_SelectorType = selectorType;
            this.m_Type = type;
            this.m_deviceType = deviceType;
        }

        /// <summary>
        /// m_Remark is not assigned in this overload, so it stays null, while the other overloads
        /// set it to an empty string.
        /// </summary>
        public ProposalBasicInfo(Guid guid, string model, string desribe, ProposalType type, double Price, DevicePriceType deviceType)
        {
            this.m_Price = Price;
            this.m_Guid = guid;
            this.m_CountInt = 1;
            this.m_CountStr = "";
            this.m_Model = model == null ? "-" : model;
            this.m_Describe = desribe == null ? "" : desribe;
            this.m_Type = type;
            this.m_deviceType = deviceType;
        }

        /// <summary>
        /// A null remark is stored as an empty string, in the same way the model becomes "-" and
        /// the description becomes "".
        /// </summary>
        public ProposalBasicInfo(string model, string desribe, string remark, ProposalType type, double Price, DevicePriceType deviceType)
        {
            this.m_Price = Price;
            this.m_CountInt = 1;
            this.m_CountStr = "";
            this.m_Model = model == null ? "-" : model;
            this.m_Describe = desribe == null ? "" : desribe;
            this.m_Remark = remark == null ? "" : remark;
            this.m_Type = type;
            this.m_deviceType = deviceType;
        }
        public Guid m_Guid { get; set; }

        /// <summary>
        /// Backing field for the count. Writing it through m_CountInt is what keeps m_TotalPrice up
        /// to date.
        /// </summary>
        private int _CountInt;
        /// <summary>
        /// Each assignment recomputes m_TotalPrice, for example a count of 3 at a price of 50 gives
        /// 150. Changing m_Price afterwards does not update the total, so assign the count again
        /// after a price change.
        /// </summary>
        public int m_CountInt
        {
            get
            {
                return _CountInt;
            }
            set
            {
                _CountInt = value;
                m_TotalPrice = _CountInt * m_Price;
            }
        }
        public string m_CountStr { get; set; }
        public string m_Model { get; set; }
        public string m_Describe { get; set; }
        public ProposalType m_Type { get; set; }
        public double m_Price { get; set; }
        /// <summary>
        /// The public setter can overwrite this value, but the next assignment to m_CountInt
        /// replaces it with count times price.
        /// </summary>
        public double m_TotalPrice { get; set; }
        public string m_Remark { get; set; }

        public int m_seriesID { get; set; }
        public string m_models { get; set; }
        public double Capa { get; set; }
        public SelectorType m_SelectorType { get; set; }

        public DevicePriceType m_deviceType { get; set; }
    }

    [Serializable]
    public class Report
    {
        /// <summary>
        /// The abbreviation map and the two unit lists are created by field initializers, so they
        /// are non-null on a new Report. The collection properties below start as null and must be
        /// assigned before use.
        /// </summary>
        public Dictionary<string, string> m_Abbrevitions = new Dictionary<string, string>();

        public CoverInfo m_CoverInfo { get; set; }

        public ProjectProposal m_ProjectProposal { get; set; }

        /// <summary>
        /// Holds one entry per system in the report. It starts null until a caller assigns a list.
        /// </summary>
        public List<ReportSys> m_ReportSys { get; set; }

        public List<ModelUnits> m_IndoorUnits = new List<ModelUnits>();
        public List<ModelUnits> m_OutdoorUnits = new List<ModelUnits>();

        public string m_Disclaimer { get; set; }

        public string m_PicPath { get; set; }

        public Dictionary<string, string> m_ControlGroupFilePath { get; set; }

        public List<ReportControlGroup> m_ControlGroup { get; set; }

        public List<ReportWiringGroup> m_WiringGroup { get; set; }
    }

    public class ReportControlGroup
    {
        /// <summary>
        /// Keyed by a new Guid string on each SetGroupSysInfo call, so calling it twice for the
        /// same system name adds two separate entries.
        /// </summary>
        public Dictionary<string, GroupSysInfo> m_GroupSysInfo = new Dictionary<string, GroupSysInfo>();

        public Guid m_Guid { get; set; }

        public string m_GroupName { get; set; }

        public string m_ControlName { get; set; }

        /// <summary>
        /// Builds one GroupSysInfo per call. Each IDU in idus is matched to a SystemIDU by GUID,
        /// IDUs with no match are skipped, and each matched IDU stores its name and customer model.
        /// </summary>
        public void SetGroupSysInfo(string sysName, List<VRFProject.OutdoorUnit.IDUInfo> idus, 
                                        ObservableCollection<VRFProject.IndoorUnit.SystemIDU> SysIDU, SelectorType sysType)
        {
            GroupSysInfo groupSysInfo = new GroupSysInfo();
            groupSysInfo.m_SysName = sysName;
            groupSysInfo.m_sysType = sysType;

            foreach (var idu in idus)
            {
                // This is a linear search through SysIDU for every IDU, so the cost grows with the
                // product of the two counts.
                var systemIDU = SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu.m_iduGuid);

                if (systemIDU != null)
                {
                    List<string> strIDUInfo = new List<string>();
                    strIDUInfo.Add(systemIDU.m_IDUName);
                    strIDUInfo.Add(systemIDU.m_IDUInfo.m_strModelCustomer);

                    // Dictionary.Add throws ArgumentException if the same IDU GUID appears twice
                    // in idus.
                    groupSysInfo.m_SysIDU.Add(idu.m_iduGuid, strIDUInfo);
                }
            }

            m_GroupSysInfo.Add(Guid.NewGuid().ToString(), groupSysInfo);
        }
    }

    public class GroupSysInfo
    {
        public string m_SysName { get; set; }

        public SelectorType m_sysType { get; set; }

        /// <summary>
        /// For each IDU GUID, the list holds the IDU name at index 0 and the customer model at
        /// index 1, in the order SetGroupSysInfo adds them.
        /// </summary>
        public Dictionary<Guid, List<string>> m_SysIDU = new Dictionary<Guid, List<string>>();
    }
    /// <summary>
    /// Carries the outdoor, indoor, proposal, piping and wiring details for a single system.
    /// </summary>
    public class ReportSys
    {
        public Guid m_Id { get; set; }

        public string m_SystemName { get; set; }

        public OdrDetail m_OdrDetails { get; set; }
      
        public IdrDetail m_IdrDetails { get; set; }

        public SysProposal m_SysProposal { get; set; }

        public Pipings m_Pipings { get; set; }

        public Wirings m_Wirings { get; set; }

        public SelectorType m_SelectorType { get; set; }

        public bool m_IsincludeGateWay { get; set; }
    }

    public class ReportWiringGroup
    {
        /// <summary>
        /// Because this is an ObservableCollection, anything bound to it is notified when
        /// AddGroupIDUInfo appends an item.
        /// </summary>
        public ObservableCollection<WiringGroupSysIDUInfo> m_GroupSysInfo = new ObservableCollection<WiringGroupSysIDUInfo>();

        public Guid m_Guid { get; set; }

        public string m_ControllerName { get; set; }

        public string m_ControllerModel { get; set; }

        /// <summary>
        /// Copies the system and IDU identifiers, names and both model strings from the WG_IDU into
        /// a new row and appends it. Nothing checks for duplicates, so adding the same IDU twice
        /// creates two rows.
        /// </summary>
        public void AddGroupIDUInfo(VRFProject.BMS.WG_IDU IDU, string systemName)
        {
            WiringGroupSysIDUInfo wg = new WiringGroupSysIDUInfo();
            wg.m_SysGuid = IDU.m_GuidSys;
            wg.m_IDUGuid = IDU.m_GuidSelf;
            wg.m_SysName = IDU.m_SysName;
            wg.m_IDUName = IDU.m_IDUName;
            wg.m_IDUModel = IDU.m_Model;
            wg.m_IDUModelCustomer = IDU.m_ModelCustomer;

            m_GroupSysInfo.Add(wg);
        }
    }

    /// <summary>
    /// One row per IDU added to a ReportWiringGroup. The system GUID and name come from the IDU
    /// object itself.
    /// </summary>
    public class WiringGroupSysIDUInfo
    {
        public Guid m_SysGuid { get; set; }

        public Guid m_IDUGuid { get; set; }

        public string m_SysName { get; set; }

        public string m_IDUName { get; set; }

        public string m_IDUModel { get; set; }

        public string m_IDUModelCustomer { get; set; }
    }

    /// <summary>
    /// Every piping value, including total length and elbow count, is kept as a string, so it is
    /// stored as formatted text rather than as numbers.
    /// </summary>
    public class SysPiping
    {
        public string m_Location { get; set; }

        public string m_Liquid { get; set; }

        public string m_GasLow { get; set; }

        public string m_GasHigh { get; set; }

        public string m_TotalLength { get; set; }

        public string m_NELBOWS { get; set; }
    }

    /// <summary>
    /// Each list is backed by a field that starts empty, so the getters return a usable list on a
    /// new instance. The setters replace the whole list and accept null.
    /// </summary>
    public class SysProposal
    {
        private List<ProposalBasicInfo> _DictODAC = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_DictODAC
        {
            get
            {
                return _DictODAC;
            }
            set
            {
                _DictODAC = value;
            }
        }

        private List<ProposalBasicInfo> _DictBranch = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_DictBranch
        {
            get
            {
                return _DictBranch;
            }
            set
            {
                _DictBranch = value;
            }
        }

        private List<ProposalBasicInfo> _Dict_RE_Pipe = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_Dict_RE_Pipe
        {
            get
            {
                return _Dict_RE_Pipe;
            }
            set
            {
                _Dict_RE_Pipe = value;
            }
        }


        private List<ProposalBasicInfo> _Controller = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_Controller
        {
            get
            {
                return _Controller;
            }
            set
            {
                _Controller = value;
            }
        }


        private List<ProposalBasicInfo> _BlockValve = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_BlockValve
        {
            get
            {
                return _BlockValve;
            }
            set
            {
                _BlockValve = value;
            }
        }


        private List<ProposalBasicInfo> _SafetyAlarms = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_SafetyAlarms
        {
            get
            {
                return _SafetyAlarms;
            }
            set
            {
                _SafetyAlarms = value;
            }
        }

        private List<ProposalBasicInfo> _EXV = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_EXV
        {
            get
            {
                return _EXV;
            }
            set
            {
                _EXV = value;
            }
        }

        private List<ProposalBasicInfo> _Mode = new List<ProposalBasicInfo>();
        public List<ProposalBasicInfo> m_Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        private List<Pipes> _DictPipe = new List<Pipes>();
        public List<Pipes> m_DictPipe
        {
            get
            {
                return _DictPipe;
            }
            set
            {
                _DictPipe = value;
            }
        }

        private List<Accessories> _Accessories = new List<Accessories>();
        public List<Accessories> m_Accessories
        {
            get
            {
                return _Accessories;
            }
            set
            {
                _Accessories = value;
            }
        }

        /// <summary>
        /// Starts as a new WaterPipes instance so that the m_DictPipeWaterLength setter has an
        /// object to write into.
        /// </summary>
        private WaterPipes _DictPipeWater = new WaterPipes();
        public WaterPipes m_DictPipeWater
        {
            get
            {
                return _DictPipeWater;
            }
            set
            {
                _DictPipeWater = value;
            }
        }

        public string m_ODU_Fresh_ERV_XRZ_Tip { get; set; }

        /// <summary>
        /// Stored separately and also pushed into m_DictPipeWater.m_Length whenever the property is
        /// set.
        /// </summary>
        private double _DictPipeWaterLength;
        public double m_DictPipeWaterLength
        {
            get
            {
                return _DictPipeWaterLength;
            }
            // Assign m_DictPipeWater before this property. A WaterPipes object assigned later does
            // not get the length until this property is set again, and a null m_DictPipeWater
            // makes this setter throw NullReferenceException.
            set
            {
                _DictPipeWaterLength = value;
                m_DictPipeWater.m_Length = _DictPipeWaterLength;
            }
        }
    }
}
