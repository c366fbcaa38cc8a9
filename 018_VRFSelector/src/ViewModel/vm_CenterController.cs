/*
 * Keeps a project's centralized-control groups in step with the view objects an editing screen
 * binds to, and draws a wiring diagram of one group or of all groups on a WPF canvas. The
 * constructor loads the database controllers, builds one view group per project control group and
 * one entry per wired system, trims each system's per-group IDU lists, and then relabels each
 * group's entries; each step reads what an earlier one built. The public Vm_ methods change
 * project control groups, found by the Guid each shares with its view group, and several also
 * adjust view entries and totals. InitMyDesignerCanvas lays out controls, IDU panels and polyline
 * connectors at fixed offsets.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel.BMS;
using VRFModel.Enum;
using System.Windows.Media;
using VRFSelector.Common;
using VRFProject.Project;
using VRFProject.BMS;
using VRFProject.OutdoorUnit;
using VRFDataBase;
using VRFSelector.ViewModel.Model;
using VRFCommon;
using VRFProject.IndoorUnit;
using VRFSelector.View.UserControls;
using DiagramDesigner;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// Every edit lands directly on the project objects taken at construction.
    /// CenterCtrlGroupCollection is rebuilt by GetCenterCtrlGroupInfo. The other view collections
    /// are filled only by the constructor and are then adjusted in place.
    /// </summary>
    [Serializable]
    public class vm_CenterController : BaseViewModel
    {
        /// <summary>
        /// Every drawing helper adds its elements to this field. InitMyDesignerCanvas points it at
        /// the caller's canvas before drawing, so the instance created here is replaced on the
        /// first draw.
        /// </summary>
        private Canvas Canvas = new Canvas();

        private Project project;

        /// <summary>
        /// Set to the project's system collection by GetOutdoorCenCtrlInfo during construction.
        /// Vm_AddOutdoorSystem looks systems up here, so it depends on the constructor having run
        /// that method.
        /// </summary>
        private ObservableCollection<ProjectSystem> listSystem;

        /// <summary>
        /// Holds the project's control-group collection as last read by GetCenterCtrlGroupInfo.
        /// </summary>
        private ObservableCollection<ControlGroup> obControlGroups;

        public string errorMsg;

        /// <summary>
        /// Holds the geometry of the most recent connector built by GetConnector. Each call
        /// overwrites it, and the Connector is constructed from it straight after.
        /// </summary>
        private PathGeometry PathConnection { get; set; }

        /// <summary>
        /// Has one entry per project system that has a wiring system, built by GetSystem with
        /// whole-system IDU counts.
        /// </summary>
        public ObservableCollection<OutdoorCenCtrl> OutdoorCenCtrlCollection { get; set; }

        /// <summary>
        /// Holds the same entry objects as OutdoorCenCtrlCollection, plus each group's own entry
        /// for every system that group contains, added by GetGroupOutdoorInfo. Example: a system in
        /// two groups appears here three times.
        /// </summary>
        public ObservableCollection<OutdoorCenCtrl> OutdoorCenCtrlDeal { get; set; }

        /// <summary>
        /// Has one view group per project control group, matched by m_GuidSelf. The drawing code
        /// and most group lookups in the Vm_ methods read from here.
        /// </summary>
        public ObservableCollection<CenterCtrlGroup> CenterCtrlGroupCollection { get; set; }

        /// <summary>
        /// Rows for a selection list, refilled by GetUnitList. It holds either one row per project
        /// system or one row per IDU of a single system.
        /// </summary>
        public ObservableCollection<Unit> UnitList { get; set; }

        public ObservableCollection<Guid> State { get; set; }

        /// <summary>
        /// Database controllers of type CC, filled by GetCenterCtlList. They serve the CE53-24
        /// substitution when groups load, and the rebuilding of a local controller from an image
        /// name.
        /// </summary>
        public List<CentralizedCtrlModel> CenterCtrlList { get; set; }

        /// <summary>
        /// Database controllers of type NET. InitSystemLocalGateway and CheckGatewayName_ME50 look
        /// up the ME50 gateway model here.
        /// </summary>
        public List<CentralizedCtrlModel> GatewayList { get; set; }

        /// <summary>
        /// Number of systems per diagram row before the layout wraps to a new row.
        /// InitMyDesignerCanvas raises 0 to 1 before using it as a modulus divisor.
        /// </summary>
        public int LimitOfRow
        {
            get { return limitOfRow; }
            set { UpdateProperty(ref limitOfRow, value, "LimitOfRow"); }
        }

        private int limitOfRow = 5;


        /// <summary>
        /// The order of these calls matters. The database lists come first because group loading
        /// picks a CE53-24 model from CenterCtrlList. Groups are built before the IDU trimming,
        /// which walks CenterCtrlGroupCollection. GetGroupOutdoorInfo runs last, so each group
        /// entry takes its IDU list from the dictionary after trimming has replaced it.
        /// </summary>
        public vm_CenterController()
        {
            // The project is fetched once here and never re-read, so every method acts on the
            // project that was current at construction.
            project = PageConst.ProjectHelper.GetCurrProject();

            OutdoorCenCtrlCollection = new ObservableCollection<OutdoorCenCtrl>();
            CenterCtrlGroupCollection = new ObservableCollection<CenterCtrlGroup>();

            OutdoorCenCtrlDeal = new ObservableCollection<OutdoorCenCtrl>();
            UnitList = new ObservableCollection<Unit>();
            State = new ObservableCollection<Guid>();

            GetCenterCtlList();
            GetCenterCtrlGroupInfo();
            GetOutdoorCenCtrlInfo();
            ReFlishCtrlGroupIDUInfo();

            GetGroupOutdoorInfo();
        }

        /// <summary>
        /// 初始化OutdoorCenCtrlCollection打包在一个组中可使用
        /// </summary>
        private void ReFlishCtrlGroupIDUInfo()
        {
            // For each group key that a system's dictionary holds, the stored list is replaced by
            // only the IDUs the system still owns, using IsIDUIncludeSys. Systems without the key
            // are left alone. Lists that group entries picked up earlier still point at the old
            // lists until GetGroupOutdoorInfo reassigns them.
            foreach (CenterCtrlGroup centerCtrlGroup in CenterCtrlGroupCollection)
            {
                foreach (ProjectSystem system in project.m_ProjectSystem)
                {
                    if (system.m_CtrlGroupIDUInfo.Keys.Contains(centerCtrlGroup.m_GuidSelf))
                    {
                        system.m_CtrlGroupIDUInfo[centerCtrlGroup.m_GuidSelf] = IsIDUIncludeSys(system.m_CtrlGroupIDUInfo[centerCtrlGroup.m_GuidSelf], system);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns a new collection holding only the ODUs whose system still exists in the project,
        /// matched by system Guid. It copies that project system's image name onto each kept ODU's
        /// system info. Example: three ODUs, one of whose systems was deleted from the project,
        /// give a collection of two; the input collection itself is not changed.
        /// </summary>
        private ObservableCollection<BMS_ODU> RdFilshGroupBMS_ODU(ObservableCollection<BMS_ODU> ODUs) 
        {
            ObservableCollection<BMS_ODU> bMS_ODUs = new ObservableCollection<BMS_ODU>();
            foreach (BMS_ODU odu in ODUs)
            {
                ProjectSystem projectSystem = project.m_ProjectSystem.FirstOrDefault(item=>item.m_GuidSelf == odu.m_ODUSys.m_GuidSelf);
                if (projectSystem != null)
                {
                    odu.m_ODUSys.m_ODUInfo.m_strImgName = projectSystem.m_ODUInfo.m_strImgName;

                    bMS_ODUs.Add(odu);
                }
            }
            return bMS_ODUs;
        }

        /// <summary>
        /// The filtered list follows the order of the system's IDUs, not the order of IDUList.
        /// Entries with an unknown IDU Guid are dropped, and repeated entries are all kept.
        /// Example: IDUList [A, X, B] with system IDUs [B, A] gives [B, A]. A system with no IDUs
        /// gives an empty list.
        /// </summary>
        private List<IDUInfo> IsIDUIncludeSys(List<IDUInfo> IDUList,ProjectSystem system)
        { 
            List<IDUInfo> iDUInfos = new List<IDUInfo>();
            foreach (SystemIDU IDU in system.m_SysIDU)
            {
                iDUInfos.AddRange(IDUList.FindAll(item=>item.m_iduGuid==IDU.m_GuidSelf));
            }
            return iDUInfos;
        }

        /// <summary>
        /// 获取系统中的中控
        /// </summary>
        private void GetOutdoorCenCtrlInfo()
        {
            // Only systems with a wiring system get an entry. The same object goes into both
            // collections, so a label change made through one is visible through the other.
            listSystem = project.m_ProjectSystem;
            foreach (ProjectSystem system in listSystem)
            {
                if (system.m_WringSys != null)
                {
                    OutdoorCenCtrl outdoorCenCtrl = GetSystem(system);
                    OutdoorCenCtrlCollection.Add(outdoorCenCtrl);
                    OutdoorCenCtrlDeal.Add(outdoorCenCtrl);
                }
            }
        }

        /// <summary>
        /// 获取系统中对应的集控
        /// </summary>
        private void GetGroupOutdoorInfo()
        {
            // Runs after the trimming. For each wired system and each group that contains it, the
            // group's existing entry is updated in place with its dictionary IDU list, the
            // system's full IDU count and a controller label. That entry is then also appended to
            // OutdoorCenCtrlDeal.
            listSystem = project.m_ProjectSystem;
            foreach (ProjectSystem system in listSystem)
            {
                if (system.m_WringSys != null)
                {
                    foreach (var group in CenterCtrlGroupCollection)
                    {
                        OutdoorCenCtrl outdoorCenCtrl = group.OutdoorSystem.FirstOrDefault(item => item.Sys_Guid == system.m_GuidSelf);
                        if (outdoorCenCtrl != null)
                        {
                            // A system whose first IDU carries a GC controller is locked
                            // (IsUnClick) and shows that controller. Only the first IDU is read.
                            // For VRF the switch below overwrites this label, so it survives only
                            // for the other selector types.
                            if((system.m_SysIDU[0].m_obController.Count>0) && (system.m_SysIDU[0].m_obController[0].m_ControllerType == ControllerType.GC))
                            {
                                outdoorCenCtrl.IsUnClick = true;
                                outdoorCenCtrl.Sys_Guid = system.m_GuidSelf;
                                outdoorCenCtrl.CtrlName = system.m_SysIDU[0].m_obController[0].m_ModelCustomer;
                                outdoorCenCtrl.CtrlImage = system.m_SysIDU[0].m_obController[0].m_Model;
                            }
                            // The indexer requires the system's dictionary to hold this group's
                            // key. GetOutdoorSystemInfo read the same key when the entry was first
                            // built.
                            outdoorCenCtrl.m_CtrlGroupIDUList = system.m_CtrlGroupIDUInfo[group.m_GuidSelf];
                            outdoorCenCtrl.TotalOfIduCounts = system.m_SysIDU.Count;
                            switch (system.m_SelectorType)
                            {
                                case SelectorType.VRF:
                                    // A VRF system with a local gateway on its wiring shows that
                                    // gateway. Otherwise it shows the indoor image and an "IDU:"
                                    // label built from the entry's IduCounts.
                                    if (system.m_WringSys.m_LocalGateway != null)
                                    {
                                        outdoorCenCtrl.CtrlImage = system.m_WringSys.m_LocalGateway.m_PicName;
                                        outdoorCenCtrl.CtrlName = system.m_WringSys.m_LocalGateway.m_strModelCustomer;
                                    }
                                    else
                                    {
                                        outdoorCenCtrl.CtrlImage = "indoor";
                                        outdoorCenCtrl.CtrlName = "IDU:" + outdoorCenCtrl.IduCounts.ToString();
                                    }
                                    break;
                                case SelectorType.Umatch:
                                    break;
                                case SelectorType.RoofTop:
                                    break;
                            }
                            OutdoorCenCtrlDeal.Add(outdoorCenCtrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取系统信息
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private OutdoorCenCtrl GetSystem(ProjectSystem system)
        {
            // Creates a whole-system entry: both IDU counts are the system's full IDU count, and
            // Ctrl_Guid is set to the system Guid. The controller label depends on selector type.
            // VRF shows the indoor image with no name. Umatch with a built-in gateway is locked
            // and shows the XK image with localized text. Every other case gets the Blank image.
            OutdoorCenCtrl MCtrlGroupScadaID = new OutdoorCenCtrl();

            MCtrlGroupScadaID.m_SelectorType = system.m_SelectorType;
            MCtrlGroupScadaID.Sys_Guid = system.m_GuidSelf;
            MCtrlGroupScadaID.SystemName = system.m_ODUName;
            MCtrlGroupScadaID.IduCounts = system.m_SysIDU.Count();
            MCtrlGroupScadaID.TotalOfIduCounts = system.m_SysIDU.Count();
            MCtrlGroupScadaID.SystemImage = system.m_ODUInfo.m_strImgName;
            MCtrlGroupScadaID.Ctrl_Guid = system.m_GuidSelf;
            switch (system.m_SelectorType)
            {
                case SelectorType.VRF:
                    MCtrlGroupScadaID.CtrlImage = "indoor";
                    MCtrlGroupScadaID.CtrlName = null;
                    break;
                case SelectorType.Umatch:
                    if (system.m_ODUInfo.m_ODUType.m_IsincludeGateWay)
                    {
                        MCtrlGroupScadaID.IsUnClick = true;
                        MCtrlGroupScadaID.CtrlImage = "XK";
                        MCtrlGroupScadaID.CtrlName = LanguageHelper.GetControlLanguage("W40012");
                    }
                    else 
                    {
                        MCtrlGroupScadaID.CtrlImage = "Blank";
                        MCtrlGroupScadaID.CtrlName = null;
                    }
                    break;
                case SelectorType.RoofTop:
                default:
                    MCtrlGroupScadaID.CtrlImage = "Blank";
                    MCtrlGroupScadaID.CtrlName = null;
                    break;
            }
            return MCtrlGroupScadaID;
        }

        /// <summary>
        /// 获取集控分组
        /// </summary>
        public void GetCenterCtrlGroupInfo()
        {
            // Rebuilds CenterCtrlGroupCollection from the project. The region below also changes
            // the project while loading. For each Umatch ODU, a system with a built-in gateway has
            // the ODU's own controller removed. An ODU without a local gateway removes the whole
            // group's controller. VRF and RoofTop ODUs are not touched.
            CenterCtrlGroupCollection.Clear();
            obControlGroups = project.m_CentralizedControl.m_obControlGroups;
            foreach (ControlGroup controlGroup in obControlGroups)
            {
                #region 增加集控器信息对应(由project到CrtlGroupSystem中)

                foreach (BMS_ODU bMS_ODU in controlGroup.m_ODUs)
                {
                    switch (bMS_ODU.m_ODUSys.m_SelectorType)
                    {
                        case SelectorType.Umatch:
                            if (IsUmatchIncludeGateway(bMS_ODU.m_ODUSys.m_GuidSelf))
                            {
                                bMS_ODU.DelController();
                            }
                            else if(bMS_ODU.m_LocalGateway == null)
                            {
                                controlGroup.DelController();
                            }
                            break;
                        case SelectorType.VRF:
                            break;
                        case SelectorType.RoofTop:
                            break;
                    }
                }
                #endregion

                CenterCtrlGroup Ctrl = new CenterCtrlGroup();
                // Uses the two-argument overload, so a stored CE53-24 controller is replaced by
                // the database entry from CenterCtrlList; CenterCtrlList must already be filled.
                Ctrl.CentralizedCtrlModel = GetCentralizedCtrlModel(controlGroup.m_GlobalController, CenterCtrlList);

                Ctrl.Ctrl_GroupName = controlGroup.m_GroupName;
                Ctrl.m_GuidSelf = controlGroup.m_GuidSelf;

                // Writes the filtered ODU collection back to the project group, so ODUs of deleted
                // systems are dropped there too. The entries below are built only from systems
                // that still exist.
                controlGroup.m_ODUs = RdFilshGroupBMS_ODU(controlGroup.m_ODUs);

                Ctrl.OutdoorSystem = GetOutdoorSystemInfo(controlGroup.m_ODUs, controlGroup.m_GuidSelf);
                // Both totals come from the built entries. SystemCount is the number of ODUs kept,
                // and IduCount sums each entry's IduCounts. Example: two systems with IduCounts 4
                // and 6 give SystemCount 2 and IduCount 10.
                Ctrl.SystemCount = Ctrl.OutdoorSystem.Count();
                Ctrl.IduCount = Ctrl.OutdoorSystem.Sum<OutdoorCenCtrl>(item => item.IduCounts);

                CenterCtrlGroupCollection.Add(Ctrl);
            }
        }
        /// <summary>
        /// 获取选中机组地址 
        /// True 左侧 false:右侧
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public void GetUnitList(bool type, CenterCtrlGroup Group, Guid systemGuid)
        {
            // When type is true, the list gets one row per project system, numbered from 1,
            // checked when Group already holds that system. When type is false, it gets one row
            // per IDU of the system whose Guid is systemGuid, checked when Group's entry for that
            // system lists the IDU. An unknown systemGuid leaves the list empty. Group must not be
            // null in either case.
            UnitList.Clear();
            if (type)
            {
                int i = 1;

                foreach (ProjectSystem system in project.m_ProjectSystem)
                {
                    Unit unit = new Unit();
                    unit.m_num = i;
                    unit.m_SystemName = system.m_ODUName;
                    unit.m_IsCheck = IsSysChecked(Group.OutdoorSystem, system);
                    unit.m_Counts = system.m_SysIDU.Count;
                    unit.m_Guid = system.m_GuidSelf;
                    unit.m_SelectorType = system.m_SelectorType;
                    UnitList.Add(unit);
                    i++;
                }
            }
            else
            {
                foreach (ProjectSystem system in project.m_ProjectSystem)
                {
                    if (system.m_GuidSelf == systemGuid)
                    {
                        int i = 1;
                        foreach (var idu in system.m_SysIDU)
                        {
                            Unit unit = new Unit();
                            unit.m_num = i;
                            unit.m_SystemName = system.m_ODUName;
                            unit.m_IduPic = idu.m_IDUInfo.m_strImgName;
                            unit.m_iduName = idu.m_IDUName;
                            unit.m_iduModel = idu.m_IDUInfo.m_strModelCustomer;
                            unit.m_iduType = idu.m_IDUInfo.m_IDUType;
                            unit.m_IsCheck = IsIDUChecked(Group.OutdoorSystem, idu);
                            unit.m_Guid = system.m_GuidSelf;
                            unit.m_iduGuid = idu.m_GuidSelf;
                            unit.m_SelectorType = system.m_SelectorType;
                            UnitList.Add(unit);
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 系统是否选中
        /// </summary>
        /// <param name="OutdoorSystem"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        private bool IsSysChecked(ObservableCollection<OutdoorCenCtrl> OutdoorSystem, ProjectSystem system)
        {
            // Membership is decided by system Guid only; the IDU selection is not considered.
            foreach (var outdoorSystem in OutdoorSystem)
            {
                if (outdoorSystem.Sys_Guid == system.m_GuidSelf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when any entry of the group belongs to the IDU's system and that entry's
        /// group IDU list holds the IDU's Guid. An entry with an empty IDU list never matches.
        /// </summary>
        private bool IsIDUChecked(ObservableCollection<OutdoorCenCtrl> OutdoorSystem, SystemIDU SystemIDU)
        {
            foreach (OutdoorCenCtrl outdoorCenCtrl in OutdoorSystem)
            {
                foreach (IDUInfo iDUInfo in outdoorCenCtrl.m_CtrlGroupIDUList)
                {
                    if (outdoorCenCtrl.Sys_Guid == SystemIDU.m_Guid_Sys && iDUInfo.m_iduGuid == SystemIDU.m_GuidSelf)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取中控模型
        /// </summary>
        /// <param name="centralizedController"></param>
        /// <returns></returns>
        private CentralizedCtrlModel GetCentralizedCtrlModel(CentralizedController centralizedController)
        {
            // Maps a database controller to a view model. A null input gives a newly constructed
            // model with nothing copied; its Model stays unset, and the drawing code reads an
            // unset Model as having no controller.
            CentralizedCtrlModel controller = new CentralizedCtrlModel();
            if (centralizedController != null)
            {
                controller.Introduction = LanguageHelper.GetControlLanguage(centralizedController.m_strIntroduction);
                controller.LcdSize = centralizedController.m_LCDSize.UIValue_Size;
                controller.MaxIdu = centralizedController.m_MaxIDUCount;
                controller.MaxSystem = centralizedController.m_MaxODUCount;
                controller.Model = centralizedController.m_strModel;

                controller.Name = centralizedController.m_strModelCustomer;
                // Any "obsoleted" substring in the customer model name is replaced with the
                // localized text for key L0021. This runs for each database controller loaded by
                // GetCenterCtlList.
                controller.Name = controller.Name.Replace("obsoleted", LanguageHelper.GetControlLanguage("L0021"));

                controller.Width = centralizedController.m_Width.UIValue_Size;
                controller.Hight = centralizedController.m_Hight.UIValue_Size;
                controller.Thinckness = centralizedController.m_douThinckness.UIValue_Size;
                controller.PicName = centralizedController.m_PicName;
                controller.LangKey = centralizedController.m_LangKey;

                // TextSys and TextIDU hold localized captions (keys M40010 and M40009), not
                // controller data, so every model carries its own copy of the label text.
                controller.TextSys = LanguageHelper.GetControlLanguage("M40010");
                controller.TextIDU = LanguageHelper.GetControlLanguage("M40009");
                controller.Type = centralizedController.Type;

                controller.Port_1 = centralizedController.Port_1;
                controller.Port_2 = centralizedController.Port_2;

                controller.IsVRF = centralizedController.IsVRF;
                controller.IsUMatch = centralizedController.IsUMatch;
                controller.IsRoofTop = centralizedController.IsRoofTop;
            }
            return controller;
        }

        /// <summary>
        /// 获取中控模型
        /// </summary>
        /// <param name="centralizedController"></param>
        /// <param name="DbCentralControl"></param>
        /// <returns></returns>
        private CentralizedCtrlModel GetCentralizedCtrlModel(CentralizedController centralizedController, List<CentralizedCtrlModel> DbCentralControl)
        {
            // Used when project groups are loaded. A stored controller whose model contains
            // CE53-24 is not rebuilt from its own fields; the first CenterCtrlList entry whose
            // model contains CE53-24 is used instead. Any other controller is copied field by
            // field, without the "obsoleted" replacement.
            CentralizedCtrlModel controller = new CentralizedCtrlModel();
            if (centralizedController != null)
            {
                //针对于多语言的参数模型的替换，首先创建了CE53-24(集团版)替换了原始的CE53-24参数模型
                if (centralizedController.m_strModel != null && centralizedController.m_strModel.Contains("CE53-24"))
                {
                    // List.Find returns the stored object itself. The group's model and the
                    // CenterCtrlList entry are therefore one instance, and the name replacement
                    // below changes the list entry as well.
                    controller = DbCentralControl.Find(item => item.Model.Contains("CE53-24"));
                    controller.Name = controller.Name.Replace("obsoleted", LanguageHelper.GetControlLanguage("L0021"));
                }
                else
                {
                    controller.Introduction = LanguageHelper.GetControlLanguage(centralizedController.m_strIntroduction);
                    controller.LcdSize = centralizedController.m_LCDSize.UIValue_Size;
                    controller.MaxIdu = centralizedController.m_MaxIDUCount;
                    controller.MaxSystem = centralizedController.m_MaxODUCount;
                    controller.Model = centralizedController.m_strModel;
                    controller.Name = centralizedController.m_strModelCustomer;
                    controller.Width = centralizedController.m_Width.UIValue_Size;
                    controller.Hight = centralizedController.m_Hight.UIValue_Size;
                    controller.Thinckness = centralizedController.m_douThinckness.UIValue_Size;
                    controller.PicName = centralizedController.m_PicName;
                    controller.LangKey = centralizedController.m_LangKey;

                    controller.TextSys = LanguageHelper.GetControlLanguage("M40010");
                    controller.TextIDU = LanguageHelper.GetControlLanguage("M40009");
                    controller.Type = centralizedController.Type;

                    controller.Port_1 = centralizedController.Port_1;
                    controller.Port_2 = centralizedController.Port_2;

                    controller.IsVRF = centralizedController.IsVRF;
                    controller.IsUMatch = centralizedController.IsUMatch;
                    controller.IsRoofTop = centralizedController.IsRoofTop;
                }
            }
            return controller;
        }

        /// <summary>
        /// 获取室外机的组信息
        /// </summary>
        /// <param name="bms_ODU"></param>
        /// <returns></returns>
        private ObservableCollection<OutdoorCenCtrl> GetOutdoorSystemInfo(ObservableCollection<BMS_ODU> bms_ODU, Guid groupGuid)
        {
            // Builds one entry per ODU for a group. Each ODU's system must hold groupGuid in its
            // group IDU dictionary. A null collection gives an empty result. Ctrl_GroupGuid ties
            // each entry back to its group.
            ObservableCollection<OutdoorCenCtrl> ODUInfos = new ObservableCollection<OutdoorCenCtrl>();
            if (bms_ODU != null)
            {
                foreach (BMS_ODU odU in bms_ODU)
                {
                    OutdoorCenCtrl ODUInfo = new OutdoorCenCtrl();

                    //取得当前系统的选型器来源
                    ODUInfo.m_SelectorType = odU.m_ODUSys.m_SelectorType;
                    ODUInfo.m_CtrlGroupIDUList = odU.m_ODUSys.m_CtrlGroupIDUInfo[groupGuid];

                    switch (ODUInfo.m_SelectorType)
                    {
                        case SelectorType.VRF:
                            // For VRF, the ODU's local controller supplies the image and name when
                            // there is one.
                            if (odU.m_LoaclController != null)
                            {
                                ODUInfo.CtrlImage = odU.m_LoaclController.m_PicName;
                                ODUInfo.CtrlName = odU.m_LoaclController.m_strModelCustomer;
                            }
                            else
                            {
                                ODUInfo.CtrlImage = "indoor";
                                // IduCounts was set from m_CtrlGroupIDUList above, so the label
                                // counts this group's IDUs.
                                ODUInfo.CtrlName = "IDU:" + ODUInfo.IduCounts.ToString();
                            }

                            break;
                        case SelectorType.Umatch:
                        case SelectorType.RoofTop:
                            // Umatch and RoofTop share this branch, but only Umatch systems with a
                            // built-in gateway are locked with the XK image. Any other system
                            // shows the ODU's local gateway, or Blank when it has none.
                            if (ODUInfo.m_SelectorType == SelectorType.Umatch && IsUmatchIncludeGateway(odU.m_ODUSys.m_GuidSelf))
                            {
                                ODUInfo.IsUnClick = true;
                                ODUInfo.CtrlImage = "XK";
                                ODUInfo.CtrlName = LanguageHelper.GetControlLanguage("W40012");
                            }
                            else
                            {
                                if (odU.m_LocalGateway != null)
                                {
                                    ODUInfo.CtrlImage = odU.m_LocalGateway.m_PicName;
                                    ODUInfo.CtrlName = odU.m_LocalGateway.m_strModelCustomer;
                                }
                                else
                                {
                                    ODUInfo.CtrlImage = "Blank";
                                    ODUInfo.CtrlName = null;
                                }
                            }
                            break;
                    }

                    // TotalOfIduCounts is the system's full IDU count, whatever number of IDUs
                    // this group has selected.
                    ODUInfo.TotalOfIduCounts = odU.m_ODUSys.m_SysIDU.Count;
                    ODUInfo.Sys_Guid = odU.m_ODUSys.m_GuidSelf;
                    ODUInfo.SystemImage = odU.m_ODUSys.m_ODUInfo.m_strImgName;
                    ODUInfo.SystemName = odU.m_ODUSys.m_ODUName;
                    ODUInfo.Ctrl_GroupGuid = groupGuid;
                    ODUInfos.Add(ODUInfo);
                }
            }
            return ODUInfos;
        }

        /// <summary>
        /// 从数据库中获取一体集控可使用的集控器
        /// </summary>
        private void GetCenterCtlList()
        {
            // Sorts every database controller by Type: CC goes to CenterCtrlList and NET to
            // GatewayList, and any other type is dropped. Both properties get new lists rather
            // than being cleared, so earlier references keep the old contents.
            List<CentralizedCtrlModel> DbCenterControl =new List<CentralizedCtrlModel>();
            List<CentralizedCtrlModel> DbGatewayControl = new List<CentralizedCtrlModel>();
            List<CentralizedController> DBCentralControl = DBCentralControlHelper.GetInstance().GetDBCentralControl();
           
            foreach (var centralController in DBCentralControl)
            {
                var temp = GetCentralizedCtrlModel(centralController);
                switch (centralController.Type)
                {
                    case CentralizedControllerType.CC:
                        DbCenterControl.Add(temp);
                        break;
                    case CentralizedControllerType.NET:
                        DbGatewayControl.Add(temp);
                        break;
                }
            }
            CenterCtrlList = DbCenterControl;
            GatewayList = DbGatewayControl;
        }

        /// <summary>
        /// 增加组
        /// </summary>
        public void Vm_AddControlGroup()
        {
            // The view group is added before the project group exists, and then takes the new
            // ControlGroup's m_GuidSelf. Every later lookup between the two sides relies on that
            // shared Guid. The name comes from CreateGroupName, so it is numbered past the highest
            // number already in use.
            CenterCtrlGroup ctrlGroupScadaID = new CenterCtrlGroup();
            ctrlGroupScadaID.Ctrl_GroupName = CreateGroupName();
            CenterCtrlGroupCollection.Add(ctrlGroupScadaID);

            ControlGroup controlGroup = new ControlGroup();
            ctrlGroupScadaID.m_GuidSelf = controlGroup.m_GuidSelf;
            controlGroup.m_GroupName = ctrlGroupScadaID.Ctrl_GroupName;
            project.m_CentralizedControl.AddControlGroup(controlGroup);
        }

        #region 一体集控器向控制组、集控中插入系统

        /// <summary>
        /// Adds a system to a group, and returns at once if the group already has an entry with the
        /// system's Guid. An entry that is in no view group yet gets a fresh IDU list holding every
        /// IDU of the system. An entry already in another group is added here as the same object,
        /// and its IDU list is not rebuilt. In both cases capacity is checked against the group's
        /// controller before the add.
        /// </summary>
        public void Vm_AddOutdoorSystem(CenterCtrlGroup group, OutdoorCenCtrl outdoor)
        {
            ProjectSystem system = listSystem.FirstOrDefault(item => item.m_GuidSelf == outdoor.Sys_Guid);
            if (group.OutdoorSystem.Any(item => item.Sys_Guid == outdoor.Sys_Guid))
            {
                return;
            }

            // A RoofTop system whose first IDU carries a GC controller is bound 1:1 to it. The
            // entry is locked and shows the model and name of that IDU's first controller.
            if (outdoor.m_SelectorType == SelectorType.RoofTop && system.m_SysIDU[0].m_obController.Count(item => item.m_ControllerType == ControllerType.GC) > 0)
            {
                VRFModel.BMS.Controller roofTopController = system.m_SysIDU[0].m_obController[0];

                //屋顶机，1:1
                outdoor.IsUnClick = true;
                outdoor.Sys_Guid = system.m_GuidSelf;
                outdoor.CtrlImage = roofTopController.m_Model;
                outdoor.CtrlName = roofTopController.m_ModelCustomer;
            }
            
            if(system.m_SelectorType==SelectorType.VRF)
            {
                outdoor.CtrlImage = "indoor";
                outdoor.CtrlName = "";
            }

            // Set before the capacity checks, so an entry that is then rejected still carries this
            // group's Guid.
            outdoor.Ctrl_GroupGuid = group.m_GuidSelf;

            // Finds which group, if any, already holds an entry equal to this one. That decides
            // between a first add and an add into a second group.
            CenterCtrlGroup target = CenterCtrlGroupCollection.Where(item => item.OutdoorSystem.Contains(outdoor)).ToList().FirstOrDefault();
            if (target == null)
            {
                // Assigned before the capacity checks, so a rejected entry still carries the full
                // IDU list.
                outdoor.m_CtrlGroupIDUList = InitCtrlGroupIDU(system, outdoor, group.m_GuidSelf);

                //检查是否超出一体集控器IDU最大数目设置
                if (group.CentralizedCtrlModel.Model != null)
                {
                    // The checks apply only when the group has a controller model. Example: MaxIdu
                    // 64, with 60 IDUs in the group and 8 in the entry, gives 64 < 68, so the add
                    // is refused with the M40000 message. MaxSystem 8 with 8 systems already
                    // present gives 8 < 9 and the M40001 message.
                    if (group.CentralizedCtrlModel.MaxIdu < group.IduCount + outdoor.IduCounts)
                    {
                        PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40000"),
                        group.CentralizedCtrlModel.Name, group.CentralizedCtrlModel.MaxIdu.ToString()));
                        return;
                    }
                    else if (group.CentralizedCtrlModel.MaxSystem < group.OutdoorSystem.Count() + 1)
                    {
                        PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40001"),
                        group.CentralizedCtrlModel.Name, group.CentralizedCtrlModel.MaxSystem.ToString()));
                        return;
                    }
                }

                // The lookup returns group itself, because group is in the collection. The totals
                // are kept up to date here by increments rather than recomputed.
                CenterCtrlGroup ctrlGroupScadaID = CenterCtrlGroupCollection.FirstOrDefault(item => item == group);
                ctrlGroupScadaID.OutdoorSystem.Add(outdoor);
                ctrlGroupScadaID.IduCount += outdoor.IduCounts;
                ctrlGroupScadaID.SystemCount++;

                // Mirrors the add into the project. The system's dictionary gets this group's IDU
                // list, and the project group gets the system.
                Vm_AddOutdoorCenCtrl(group.m_GuidSelf, outdoor);
                switch (outdoor.m_SelectorType)
                {
                    case SelectorType.VRF:
                        // The VRF label is rebuilt after the add from the entry's IduCounts,
                        // replacing the empty name set above.
                        outdoor.CtrlName = "IDU:" + outdoor.IduCounts;
                        break;
                    case SelectorType.Umatch:
                    case SelectorType.RoofTop:
                        //集控器中转
                        if (group.CentralizedCtrlModel.Model != null && IsUmatchIncludeGateway(outdoor.Sys_Guid) == false)
                        {
                            // Adding a Umatch or RoofTop system without a built-in gateway drops
                            // the group's controller from both the view model and the project
                            // group. Systems with a built-in gateway leave it in place.
                            group.CentralizedCtrlModel = new CentralizedCtrlModel();
                            Vm_RemoveAllController(group.m_GuidSelf);
                        }
                        break;
                }
            }
            else
            {
                // Nothing happens when the entry already belongs to this group. A different group
                // gets the same limit checks and is synced to the project, but no label change
                // follows.
                if (target != group)
                {
                    //检查是否超出一体集控器IDU最大数目设置
                    if (group.CentralizedCtrlModel.Model != null)
                    {
                        if (group.CentralizedCtrlModel.MaxIdu < group.IduCount + outdoor.IduCounts)
                        {
                            PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40000"),
                            group.CentralizedCtrlModel.Name, group.CentralizedCtrlModel.MaxIdu.ToString()));
                            return;
                        }
                        else if (group.CentralizedCtrlModel.MaxSystem < group.OutdoorSystem.Count() + 1)
                        {
                            PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40001"),
                            group.CentralizedCtrlModel.Name, group.CentralizedCtrlModel.MaxSystem.ToString()));
                            return;
                        }
                    }

                    CenterCtrlGroup ctrlGroupScadaID = CenterCtrlGroupCollection.FirstOrDefault(item => item == group);
                    ctrlGroupScadaID.OutdoorSystem.Add(outdoor);
                    ctrlGroupScadaID.IduCount += outdoor.IduCounts;
                    ctrlGroupScadaID.SystemCount++;
                    Vm_AddOutdoorCenCtrl(ctrlGroupScadaID.m_GuidSelf, outdoor);
                }
            }
        }

        private List<IDUInfo> InitCtrlGroupIDU(ProjectSystem system, OutdoorCenCtrl outdoor, Guid groupGuid)
        {
            // Lists every IDU of the system with its Guid, name, image and selector type. The
            // result becomes the default selection when a system first joins a group.
            List<IDUInfo> iDUInfos = new List<IDUInfo>();
            foreach (SystemIDU iDU in system.m_SysIDU)
            {
                
                IDUInfo iDUInfo = new IDUInfo();
                iDUInfo.m_iduGuid = iDU.m_GuidSelf;
                iDUInfo.m_IduName = iDU.m_IDUName;
                iDUInfo.m_IduPic = iDU.m_IDUInfo.m_strImgName;
                iDUInfo.m_SelectorType = iDU.m_SelectorType;
                iDUInfos.Add(iDUInfo);
            }
            return iDUInfos;
        }
        #endregion

        /// <summary>
        /// 修改模组参数
        /// </summary>
        /// <param name="centerCtrlGroup"></param>
        public void Vm_EditControGroup(CenterCtrlGroup centerCtrlGroup)
        {
            // Overwrites the project group's name, controller and ODU list from the view group,
            // then passes it to EditControlGroup. SetControlGroup returns null when no project
            // group has the view group's Guid.
            ControlGroup controlGroup = SetControlGroup(centerCtrlGroup);

            project.m_CentralizedControl.EditControlGroup(controlGroup);
        }

        #region 向集控中添加一体集控器

        /// <summary>
        /// 组中控整组添加
        /// </summary>
        /// <param name="Group_Guid"></param>
        /// <param name="centralizedCtrlModel"></param>
        public void Vm_AddAllController(Guid Group_Guid, CentralizedCtrlModel centralizedCtrlModel)
        {
            // Assigns a controller to a whole group. The compatibility check runs first and then
            // the limits; a failure in either leaves both sides unchanged. Nothing happens when
            // the project has no group with this Guid.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            CenterCtrlGroup Ctrl = CenterCtrlGroupCollection.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            if (controlGroup != null)
            {
                if (!CheckCentralController(centralizedCtrlModel, controlGroup.m_ODUs))
                    return;
                // A group exactly at the limit is accepted here. Example: MaxIdu 64 accepts a
                // group of 64 IDUs and refuses 65. The IDU limit is reported before the
                // system-count limit.
                if (Ctrl.IduCount > centralizedCtrlModel.MaxIdu)
                {
                    PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40000"),
                        centralizedCtrlModel.Name, centralizedCtrlModel.MaxIdu));
                    return;
                }
                else if (Ctrl.OutdoorSystem.Count() > centralizedCtrlModel.MaxSystem)
                {
                    PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40001"),
                        centralizedCtrlModel.Name, centralizedCtrlModel.MaxSystem));
                    return;
                }
                else
                {
                    // The view keeps the model object that was passed in, while the project gets a
                    // new CentralizedController built from it.
                    Ctrl.CentralizedCtrlModel = centralizedCtrlModel;
                    CentralizedController controller = GetCentralizedController(centralizedCtrlModel);

                    controlGroup.AddController(controller);
                }
            }
        }

        /// <summary>
        /// Validates a group controller against every ODU in the group, stopping at the first
        /// failure. A null controller passes without checks, and an empty ODU list fails with
        /// M40022. VRF needs IsVRF. Umatch needs a model other than the ME50 code, IsUMatch, and an
        /// ME50 local gateway unless the system has a built-in gateway. RoofTop needs the same
        /// model rule, IsRoofTop, no GC controller on its first IDU, and the ME50 gateway.
        /// </summary>
        public bool CheckCentralController(CentralizedCtrlModel controller, ObservableCollection<BMS_ODU> m_ODUs)
        {
            bool Allow = true;
            if (controller != null)
            {
                if (m_ODUs.Count == 0)
                {
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("M40022"));
                    return false;
                }
                foreach (BMS_ODU bMS_ODU in m_ODUs)
                {
                    switch (bMS_ODU.m_ODUSys.m_SelectorType)
                    {
                        case SelectorType.VRF:
                            if (controller.IsVRF == false)
                            {
                                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40017"),
                                    controller.Name, bMS_ODU.m_ODUSys.m_SelectorType.ToString(), bMS_ODU.m_ODUSys.m_ODUName));
                                return false;
                            }
                            break;
                        case SelectorType.Umatch:
                            // The ME50 model code is refused as a group controller for Umatch and
                            // RoofTop, and no message is shown for this case.
                            if (!CheckCentralControllerModel(controller))
                                return false;
                            if (controller.IsUMatch == false)
                            {
                                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40017"),
                                    controller.Name, bMS_ODU.m_ODUSys.m_SelectorType.ToString(), bMS_ODU.m_ODUSys.m_ODUName));
                                return false;
                            }
                            if (!IsUmatchIncludeGateway(bMS_ODU.m_ODUSys.m_GuidSelf) && !CheckGatewayName_ME50(bMS_ODU.m_ODUSys.m_ODUName, bMS_ODU.m_LocalGateway))
                                return false;
                            break;
                        case SelectorType.RoofTop:
                            if (!CheckCentralControllerModel(controller))
                                return false;
                            if (controller.IsRoofTop == false)
                            {
                                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40017"),
                                    controller.Name, bMS_ODU.m_ODUSys.m_SelectorType.ToString(), bMS_ODU.m_ODUSys.m_ODUName));
                                return false;
                            }
                            // Indexes the first IDU without checking the count, so a RoofTop
                            // system with no IDU throws here; a first IDU with no controller
                            // passes. A system already bound to a RoofTop controller cannot also
                            // take a group controller.
                            if (bMS_ODU.m_ODUSys.m_SysIDU[0].m_obController.Count > 0 && bMS_ODU.m_ODUSys.m_SysIDU[0].m_obController[0].m_ControllerType == ControllerType.GC)
                            {
                                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("W17011"),
                                    bMS_ODU.m_ODUSys.m_ODUName + ":" + bMS_ODU.m_ODUSys.m_SysIDU[0].m_obController[0].m_ModelCustomer));
                                return false;
                            }
                            if (!CheckGatewayName_ME50(bMS_ODU.m_ODUSys.m_ODUName, bMS_ODU.m_LocalGateway))
                                return false;
                            break;
                    }
                }
            }
            return Allow;
        }

        private bool CheckCentralControllerModel(CentralizedCtrlModel controller)
        {
            // Uses an exact, case-sensitive comparison. A model that is null, or that differs in
            // any character, passes.
            bool Allow = true;
            string modelCode = "ME50-00/EG(M)";
            if(modelCode.Equals(controller.Model))
            {
                Allow = false;
            }

            return Allow;
        }

        public bool CheckGatewayController(OutdoorCenCtrl system, object controller)
        {
            // Checks a single entry. A system with a built-in gateway is refused with no message.
            // Any other system needs a controller carrying the ME50 code, and a message is shown
            // when it does not.
            bool Check = true;
            if (IsUmatchIncludeGateway(system.Sys_Guid))
            {
                Check = false;
            }
            else if (!CheckGatewayName_ME50(system.SystemName, controller))
            {
                Check = false;
            }
            return Check;
        }

        private bool CheckGatewayName_ME50(string system, object controller)
        {
            // Accepts either a CentralizedCtrlModel or a CentralizedController. Any other object,
            // including null, leaves the model empty and so fails the comparison. On failure the
            // message names the system and the gateway's display name from GatewayList, or the raw
            // model code when GatewayList has no such entry.
            bool Allow = true;
            string modelCode = "ME50-00/EG(M)";
            string controllerModel = "";
            if (controller is CentralizedCtrlModel)
            {
                CentralizedCtrlModel c = controller as CentralizedCtrlModel;
                controllerModel = c.Model;
            }
            else if(controller is CentralizedController)
            {
                CentralizedController c = controller as CentralizedController;
                controllerModel = c.m_strModel;
            }
            if (!modelCode.Equals(controllerModel))
            {
                Allow = false;
                string gateway = modelCode;
                if(GatewayList.FirstOrDefault(p=>p.Model == modelCode) != null)
                {
                    gateway = GatewayList.FirstOrDefault(p => p.Model == modelCode).Name;
                }
                PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("M40016"),
                    system, gateway));                
            }
            return Allow;
        }
        /// <summary>
        /// 组中控整组删除
        /// </summary>
        /// <param name="Group_Guid"></param>
        public void Vm_RemoveAllController(Guid Group_Guid)
        {
            // Removes the controller from the project group only. Callers reset the view group's
            // CentralizedCtrlModel themselves, as Vm_AddOutdoorSystem and Vm_EditSingleController
            // do. The group must exist in the project.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            controlGroup.DelController();
        }

        #endregion

       #region 向集控中添加一体集控器系统

        /// <summary>
        /// 组中控单个添加
        /// </summary>
        /// <param name="Group_Guid"></param>
        /// <param name="outdoorSys"></param>
        public void Vm_AddOutdoorCenCtrl(Guid Group_Guid, OutdoorCenCtrl outdoorSys)
        {
            // Requires a project system with the entry's Sys_Guid. The system's dictionary gets
            // the entry's IDU list for this group before the system is added to the project group.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            if (controlGroup != null)
            {
                ProjectSystem system = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == outdoorSys.Sys_Guid);

                system.m_CtrlGroupIDUInfo = ReloadDic(system.m_CtrlGroupIDUInfo,outdoorSys.m_CtrlGroupIDUList,Group_Guid);
                
                controlGroup.AddOutdoorUnit(system);
            }
        }

        /// <summary>
        /// Inserts or replaces the list under Group_Guid and returns the same dictionary instance.
        /// The list is stored by reference, so later edits to the entry's m_CtrlGroupIDUList are
        /// also seen through the dictionary.
        /// </summary>
        private Dictionary<Guid, List<IDUInfo>> ReloadDic(Dictionary<Guid, List<IDUInfo>> Unit, List<IDUInfo> Ctrl, Guid Group_Guid)
        {
            if (Unit.Keys.Contains(Group_Guid))
            {
                Unit[Group_Guid] = Ctrl;
            }
            else
            {
                Unit.Add(Group_Guid, Ctrl);
            }
            return Unit;
        }

        /// <summary>
        /// 组中控单个删除
        /// </summary>
        /// <param name="Group_Guid"></param>
        /// <param name="outdoorSys"></param>
        public void Vm_RemoveOutdoorCenCtrl(Guid Group_Guid, OutdoorCenCtrl outdoorSys)
        {
            // Removes a system from one project group. If the system's wiring has a local gateway
            // or a local central controller, its view label is also reset to Blank.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            if (controlGroup != null)
            {
                ProjectSystem system = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == outdoorSys.Sys_Guid);

                BMS_ODU _oDU = new BMS_ODU(system);
                if (system != null)
                {
                    if (system.m_WringSys.m_LocalGateway != null
                        ||
                        (system.m_WringSys.m_LocalCentralController != null))
                    {
                        outdoorSys.CtrlName = null;
                        outdoorSys.CtrlImage = "Blank";
                    }
                }
                // The second argument tells the project group whether any other group still
                // contains this system, and is evaluated before the ODU is removed.
                controlGroup.ClearSystemGroupInfo(_oDU, IsAnyGroupIncludeSys(_oDU.m_ODUSys.m_GuidSelf, controlGroup.m_GuidSelf));
                controlGroup.RemoveOutdoorUnit(_oDU);
            }
        }
        /// <summary>
        /// 返回值表示是否有任何集控分组包括有该系统
        /// </summary>
        /// <param name="Sys_Guid"></param>
        /// <param name="group_Guid"></param>
        /// <returns></returns>
        private bool IsAnyGroupIncludeSys(Guid Sys_Guid, Guid group_Guid)
        {
            // Searches every project group except group_Guid. Example: for a system in groups A
            // and B, asking with A gives true; for the same system in A only, the answer is false.
            foreach (ControlGroup group in project.m_CentralizedControl.m_obControlGroups)
            {
                foreach (BMS_ODU odu in group.m_ODUs)
                {
                    if (odu.m_ODUSys.m_GuidSelf == Sys_Guid && group.m_GuidSelf != group_Guid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region 向集控中编辑一体集控系统

        /// <summary>
        /// Sets one system's own gateway within a group; VRF systems are ignored. For Umatch and
        /// RoofTop, an existing local gateway is overwritten field by field from the model and
        /// added again, and otherwise a new controller is built from the model. The ODU must belong
        /// to the group and its dictionary must hold the group's key.
        /// </summary>
        public void Vm_EditSingleController(Guid Group_Guid, Guid outdoorSsy_Guid, CentralizedCtrlModel singleController)
        {
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            if (controlGroup != null)
            {
                BMS_ODU oDU = controlGroup.m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == outdoorSsy_Guid &&
                item.m_ODUSys.m_CtrlGroupIDUInfo.Keys.Contains(Group_Guid));
                if (oDU != null)
                {
                    switch (oDU.m_ODUSys.m_SelectorType)
                    {
                        case SelectorType.VRF:
                            break;
                        case SelectorType.Umatch:
                        case SelectorType.RoofTop:
                            if (oDU.m_LocalGateway != null)
                            {
                                // Length is created with default(...) and then mutated, so it is a
                                // value type. Each assignment stores a copy, which lets one
                                // variable carry all four sizes, each in millimetres.
                                VRFCommon.Units.Length length = default(VRFCommon.Units.Length);
                                length.SetValue(singleController.Thinckness, VRFCommon.Units.Enum.LengthUnit.mm);
                                oDU.m_LocalGateway.m_douThinckness = length;
                                length.SetValue(singleController.LcdSize, VRFCommon.Units.Enum.LengthUnit.mm);
                                oDU.m_LocalGateway.m_LCDSize = length;
                                oDU.m_LocalGateway.m_MaxIDUCount = singleController.MaxIdu;
                                oDU.m_LocalGateway.m_MaxODUCount = singleController.MaxSystem;
                                length.SetValue(singleController.Width, VRFCommon.Units.Enum.LengthUnit.mm);
                                oDU.m_LocalGateway.m_Width = length;
                                length.SetValue(singleController.Hight, VRFCommon.Units.Enum.LengthUnit.mm);
                                oDU.m_LocalGateway.m_Hight = length;

                                oDU.m_LocalGateway.m_strIntroduction = singleController.Introduction;
                                oDU.m_LocalGateway.m_strModel = singleController.Model;
                                oDU.m_LocalGateway.m_strModelCustomer = singleController.Name;
                                oDU.m_LocalGateway.m_PicName = singleController.PicName;
                                oDU.m_LocalGateway.m_LangKey = singleController.LangKey;

                                oDU.AddController(oDU.m_LocalGateway);
                            }
                            else
                            {
                                CentralizedController Gateway = new CentralizedController();
                                Gateway = GetCentralizedController(singleController);

                                oDU.AddController(Gateway);
                            }

                            // A gateway whose model is not the ME50 code does not stay alongside a
                            // group controller. When the group has a named controller, it is
                            // cleared in both the view and the project.
                            if (oDU.m_LocalGateway.m_strModel != "ME50-00/EG(M)")
                            {
                                CenterCtrlGroup CtrlGroup = CenterCtrlGroupCollection.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
                                if (CtrlGroup != null && CtrlGroup.CentralizedCtrlModel.Name != null)
                                {
                                    CtrlGroup.CentralizedCtrlModel = new CentralizedCtrlModel();
                                    Vm_RemoveAllController(Group_Guid);
                                }

                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 修改中控控制的IDU列表
        /// </summary>
        /// <param name="group"></param>
        /// <param name="outdoorSy_Guid"></param>
        public void Vm_EditSystemIDUSelectInGroup(CenterCtrlGroup group,Guid outdoorSy_Guid)
        {
            // Copies the view entry's IDU selection for this system into the project system's
            // dictionary, under the group's Guid. The ODU is found only when its dictionary
            // already holds that key, and the view group must have an entry for the system.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == group.m_GuidSelf);
            if (controlGroup != null)
            {
                BMS_ODU oDU = controlGroup.m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == outdoorSy_Guid && 
                item.m_ODUSys.m_CtrlGroupIDUInfo.Keys.Contains(group.m_GuidSelf));
                if (oDU.m_ODUSys.m_CtrlGroupIDUInfo.Keys.Contains(group.m_GuidSelf))
                {
                    oDU.m_ODUSys.m_CtrlGroupIDUInfo[group.m_GuidSelf] = group.OutdoorSystem.FirstOrDefault(item => item.Sys_Guid == outdoorSy_Guid).m_CtrlGroupIDUList;
                }
                else
                {
                    oDU.m_ODUSys.m_CtrlGroupIDUInfo.Add(group.m_GuidSelf, group.OutdoorSystem.FirstOrDefault(item => item.Sys_Guid == outdoorSy_Guid).m_CtrlGroupIDUList);
                }
            }   
        }
        #endregion

        #region 删除集控中一体集控器单个系统的接口

        /// <summary>
        /// Removes one system's own controller through its ODU; the group controller and the view
        /// labels are not changed. An unknown group or system does nothing.
        /// </summary>
        public void Vm_DeleSingleController(Guid Group_Guid, Guid outdoorSsy_Guid)
        {
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group_Guid);
            if (controlGroup != null)
            {
                BMS_ODU oDU = controlGroup.m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == outdoorSsy_Guid);
                if (oDU != null)
                {
                    oDU.DelController();
                }
            }
        }

        #endregion

        /// <summary>
        /// 删除组
        /// </summary>
        /// <param name="centerCtrlGroup"></param>
        public void Vm_DeleteControuGroup(CenterCtrlGroup centerCtrlGroup)
        {
            // SetControlGroup runs first, so the project group's ODU list matches the view before
            // any system is removed from it.
            ControlGroup controlGroup = SetControlGroup(centerCtrlGroup);

            foreach (var item in centerCtrlGroup.OutdoorSystem)
            {
                // Every entry loses its controller Guid and label in this first pass. The second
                // pass then removes each system from the project group, before the view and
                // project groups are deleted.
                item.Ctrl_Guid = default(Guid);
                item.CtrlImage = "Blank";
                item.CtrlName = null;
            }

            foreach (var item in centerCtrlGroup.OutdoorSystem)
            {
                Vm_RemoveOutdoorCenCtrl(controlGroup.m_GuidSelf, item);
            }

            CenterCtrlGroupCollection.Remove(centerCtrlGroup);
            project.m_CentralizedControl.DelControlGroup(controlGroup);
        }

        /// <summary>
        /// 判断系统是否自带网关
        /// </summary>
        public bool IsUmatchIncludeGateway(Guid sysGuid)
        {
            // Reads the built-in gateway flag of the system's ODU type, whatever the selector
            // type. An unknown system Guid gives false.
            ProjectSystem system = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysGuid);
            if (system != null)
            {
                return system.m_ODUInfo.m_ODUType.m_IsincludeGateWay;
            }
            return false;
        }

        /// <summary>
        /// 将界面分组信息写回工程中的控制组
        /// </summary>
        /// <param name="centerCtrlGroup"></param>
        /// <returns></returns>
        private ControlGroup SetControlGroup(CenterCtrlGroup centerCtrlGroup)
        {
            // Writes the view's name, controller and ODU list into the matching project group and
            // returns it, or returns null when none matches. Each ODU in the list is a new
            // BMS_ODU, whose local controller is rebuilt from the entry's image name.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == centerCtrlGroup.m_GuidSelf);
            if (controlGroup != null)
            {
                controlGroup.m_GroupName = centerCtrlGroup.Ctrl_GroupName;
                controlGroup.m_GlobalController = GetCentralizedController(centerCtrlGroup.CentralizedCtrlModel);
                controlGroup.m_ODUs = GetBMS_ODUCollection(centerCtrlGroup.OutdoorSystem);
            }
            return controlGroup;
        }

        /// <summary>
        /// 由中控模型生成中控器
        /// </summary>
        /// <param name="v_centerModel"></param>
        /// <returns></returns>
        private CentralizedController GetCentralizedController(CentralizedCtrlModel v_centerModel)
        {
            // Copies a view model into a new project controller, with thickness, LCD size, height
            // and width set as lengths in millimetres; the other fields are copied one to one. The
            // model must not be null.
            CentralizedController controller = new CentralizedController();
            VRFCommon.Units.Length length = default(VRFCommon.Units.Length);
            length.SetValue(v_centerModel.Thinckness, VRFCommon.Units.Enum.LengthUnit.mm);
            controller.m_douThinckness = length;
            length.SetValue(v_centerModel.LcdSize, VRFCommon.Units.Enum.LengthUnit.mm);
            controller.m_LCDSize = length;
            controller.m_MaxIDUCount = v_centerModel.MaxIdu;
            controller.m_MaxODUCount = v_centerModel.MaxSystem;
            length.SetValue(v_centerModel.Hight, VRFCommon.Units.Enum.LengthUnit.mm);
            controller.m_Hight = length;
            length.SetValue(v_centerModel.Width, VRFCommon.Units.Enum.LengthUnit.mm);
            controller.m_Width = length;
            controller.m_strIntroduction = v_centerModel.Introduction;
            controller.m_strModel = v_centerModel.Model;
            controller.m_strModelCustomer = v_centerModel.Name;
            controller.m_PicName = v_centerModel.PicName;
            controller.m_LangKey = v_centerModel.LangKey;
            controller.Type = v_centerModel.Type;
            controller.m_SelectorType = v_centerModel.m_SelectorType;
            controller.Port_1 = v_centerModel.Port_1;
            controller.Port_2 = v_centerModel.Port_2;
            controller.IsRoofTop = v_centerModel.IsRoofTop;
            controller.IsUMatch = v_centerModel.IsUMatch;
            controller.IsVRF = v_centerModel.IsVRF;
            return controller;
        }

        /// <summary>
        /// 由分组中的系统生成室外机集合
        /// </summary>
        /// <param name="outdoorCenCtrl"></param>
        /// <returns></returns>
        private ObservableCollection<BMS_ODU> GetBMS_ODUCollection(ObservableCollection<OutdoorCenCtrl> outdoorCenCtrl)
        {
            // Each entry becomes a new BMS_ODU for its project system, with a local controller
            // recovered from the entry's image name by GetLocalController.
            ObservableCollection<BMS_ODU> bMS_ODUs = new ObservableCollection<BMS_ODU>();
            foreach (OutdoorCenCtrl outdoor in outdoorCenCtrl)
            {
                ProjectSystem system = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == outdoor.Sys_Guid);
                BMS_ODU oDU = new BMS_ODU(system);
                oDU.m_LoaclController = GetLocalController(outdoor.CtrlImage);
                bMS_ODUs.Add(oDU);
            }
            return bMS_ODUs;
        }

        private CentralizedController GetLocalController(string ctrlImg)
        {
            // Matches by picture name against CenterCtrlList only, and takes the first hit. An
            // image with no match gives an empty controller rather than null.
            CentralizedCtrlModel model = CenterCtrlList.FirstOrDefault(item => item.PicName == ctrlImg);
            CentralizedController controller = new CentralizedController();
            if (model != null)
            {
                controller = GetCentralizedController(model);
            }
            return controller;
        }

        /// <summary>
        /// 生成新的分组名称
        /// </summary>
        /// <returns></returns>
        public string CreateGroupName()
        {
            // Builds the localized prefix (key M40015) followed by a number. With no groups the
            // number is 1; otherwise it is one more than MaxGroupNum. Example: groups named
            // <prefix>1 and <prefix>3 give <prefix>4, and groups with other names only give
            // <prefix>2.
            if (CenterCtrlGroupCollection.Count == 0)
                return LanguageHelper.GetControlLanguage("M40015") + "1";
            else
                return LanguageHelper.GetControlLanguage("M40015") + Convert.ToString(MaxGroupNum() + 1);
        }

        private int MaxGroupNum()
        {
            // The starting value 1 is the lowest the result can be, so once any group exists a new
            // group is numbered 2 or higher.
            int maxNum = 1;
            maxNum = GetMaxIndNum(CenterCtrlGroupCollection, maxNum);
            return maxNum;
        }

        private int GetMaxIndNum(ObservableCollection<CenterCtrlGroup> centerCtrlGroupCollection, int result)
        {
            int num = 0;
            foreach (CenterCtrlGroup group in centerCtrlGroupCollection)
            {
                // Only names containing the group prefix of the current language (M40015) count
                // towards the numbering. Names in any other wording are ignored.
                if (group.Ctrl_GroupName.Contains(LanguageHelper.GetControlLanguage("M40015")))
                {
                    string digits = null;
                    string groupName = group.Ctrl_GroupName;
                    // Collects the last run of digits in the name, because any non-digit resets
                    // the run. Example: "G12x3" ends with the run "3". A name ending in a
                    // non-digit leaves null, and Convert.ToInt32(null) gives 0, so that name never
                    // raises the maximum. A run beyond the int range makes Convert.ToInt32 throw.
                    for (int i = 0; i < groupName.Length; i++)
                    {
                        char c = groupName[i];
                        if (c >= '0' && c <= '9')
                            digits += c.ToString();
                        else
                            digits = null;
                    }
                    num = Convert.ToInt32(digits);
                    if (result < num)
                        result = num;
                }
            }
            return result;
        }

        #region 初始化画板

        /// <summary>
        /// 初始化画板
        /// </summary>
        /// <param name="canvas"></param>
        public string InitMyDesignerCanvas(Canvas canvas,Guid guid = default(Guid))
        {
            // Draws groups onto canvas and returns the name of the last group drawn, or an empty
            // string when none is drawn. A default guid draws every group; any other guid draws
            // only the group with that Guid. Positions are running doubles: X1 and Y1 place
            // controls, Y is the bus height and Y4 the resistor's base. They carry over from group
            // to group, so each group is drawn below the one before.
            GC.Collect();
            // LimitOfRow is used as a modulus divisor below, and 0 would throw
            // DivideByZeroException.
            if (LimitOfRow == 0)
            {
                LimitOfRow = 1;
            }
            string myString = string.Empty;
            Canvas = canvas;

            // Starting layout in canvas units. The group name is at left 40, top 30. The
            // controller's reference point is (240, 100), and its control is drawn 50 further
            // left. The matching resistor's base top is 90. Y_Top keeps the first bus height for
            // the link to the second section.
            double Y2 = 40.0;
            double Y3 = 30.0;
            double Y4 = 90.0;
            double X1 = 240.0;//一体集控器的left
            double Y1 = 100.0;//一体集控器的top
            double _Y1 = 135.0;//一体集控器的下一部分
            double Y = 100.0;
            double Y_Top = Y;
            double Y_Y = 100.0;

            foreach (CenterCtrlGroup ctrlGroupScadaID in CenterCtrlGroupCollection)
            {
                if (guid != default(Guid))
                {
                    if (ctrlGroupScadaID.m_GuidSelf != guid)
                    {
                        continue;
                    }
                }
                myString = ctrlGroupScadaID.Ctrl_GroupName;

                // A group counts as having a controller only when its model has a model code. VRF
                // and non-VRF systems are drawn as two separate sections, VRF first.
                bool includeController = ctrlGroupScadaID.CentralizedCtrlModel.Model == null ? false : true;
                List<OutdoorCenCtrl> vrfSystems = ctrlGroupScadaID.OutdoorSystem.Where(item => item.m_SelectorType == SelectorType.VRF).ToList();
                List<OutdoorCenCtrl> nonVrfSystems = ctrlGroupScadaID.OutdoorSystem.Where(item => item.m_SelectorType != SelectorType.VRF).ToList();
                //初始化组名
                Y3 = InitGroupName(Y2, Y3, ctrlGroupScadaID.Ctrl_GroupName);

                if (includeController)
                {
                    //初始化中控器
                    InitCentralizedController(X1, Y1, ctrlGroupScadaID.CentralizedCtrlModel);

                    // Trace with a controller and VRF systems. The control sits at left 190, top
                    // 100, and the resistor at left 170, top 390. The first bus goes from
                    // (230,100) up to (254,76), across to (476,76) and down to (500,100), which is
                    // 40 right of the first system at X1 460.
                    if (vrfSystems.Count > 0)
                    {
                        //只要有vrf系统就需要绘制Matching连接模块
                        //初始化匹配电阻
                        InitMatchingRe(X1 + 20.0, Y4, true);
                        //初始化IDU中控器到匹配电阻的连接线
                        InitCentralizedToMatchingRe(X1, Y, true);
                        //初始化第一个竖线的控制连接线
                        InitCentralizedToFirstModule(Y, true);
                    }
                    else
                    {
                        //初始化第一个竖线的控制连接线
                        InitCentralizedToFirstModule(Y, false);
                    }

                    // Trace for the non-VRF part. The resistor sits at left 170, top 335, and its
                    // line runs from (180,342) round to (280,100), where the bus to the non-VRF
                    // section starts. Without VRF systems, the first bus runs from (280,100) to
                    // (550,100), 90 right of the first system at 460.
                    if (nonVrfSystems.Count > 0)
                    {
                        //只要有umatch系统就需要绘制Matching连接模块
                        //初始化匹配电阻
                        InitMatchingRe(X1 + 20.0, Y4, false);
                        //初始化IDU中控器到匹配电阻的连接线
                        InitCentralizedToMatchingRe(X1, Y, false);
                    }
                }
                if (vrfSystems.Count > 0)
                {
                    // With a controller, systems start one column further right, at X1 460,
                    // leaving the 240 column to the controller.
                    if (includeController)
                    {
                        X1 += 220.0;
                        _Y1 += 220.0;
                    }
                    double temp_X1 = X1;
                    int num = 0;
                    //此步骤中进行室内外机同一行的判断，当同一行中有多个机组时候进行树形的连接线的绘制
                    foreach (OutdoorCenCtrl ODUInfo in vrfSystems)
                    {
                        num++;
                        //初始化室外机
                        InitOutdoorSystem(X1, Y1, ODUInfo);

                        //将多台机组折叠起来,只保留第一个和最后一个IDU列表
                        if (ODUInfo.m_CtrlGroupIDUList.Count>3)
                        {
                            // More than three IDUs are drawn as three panels at 200, 400 and 600
                            // below the system: the first IDU, a skip panel for the whole list,
                            // and the last IDU. Each panel gets its own vertical line, so the
                            // column never grows beyond 600.
                            InitSystemIDUList(X1, Y1 + 200.0, ODUInfo.m_CtrlGroupIDUList[0]);
                            //初始化室外机到到连接线
                            InitOutdoorSystemLine(X1, Y + 200.0);
                            InitSystemIDUList(X1, Y1 + 400.0, null, ODUInfo.m_CtrlGroupIDUList);
                            //初始化室外机到到连接线
                            InitOutdoorSystemLine(X1, Y + 400.0);
                            InitSystemIDUList(X1, Y1 + 600.0, ODUInfo.m_CtrlGroupIDUList[ODUInfo.m_CtrlGroupIDUList.Count - 1]);
                            //初始化室外机到到连接线
                            InitOutdoorSystemLine(X1, Y + 600.0);
                        }
                        else
                        {
                            // id starts at 1, so IDU n is drawn at Y1 + 200·n. With three or fewer
                            // IDUs that is at most 600. An empty list draws only the system.
                            int id = 1;
                            foreach (var item in ODUInfo.m_CtrlGroupIDUList)
                            {
                                InitSystemIDUList(X1, Y1 + 200*id, ODUInfo.m_CtrlGroupIDUList[id-1]);
                                //初始化室外机到到连接线
                                InitOutdoorSystemLine(X1, Y + 200 * id);
                                id++;
                            }
                        }
                        
                        // Each system takes a 220-wide column. Example: the first VRF system at
                        // 460 moves X1 to 680.
                        X1 += 220.0;

                        // The wrap fires after every LimitOfRow-th system except the last. Example
                        // with LimitOfRow 5 and 7 systems: after the 5th, the wrap line is drawn,
                        // X1 returns to the section start and the rows move down 900. Systems 6
                        // and 7 follow, and no link is drawn after the 7th.
                        if (num % LimitOfRow == 0 && num !=vrfSystems.Count)
                        {
                            //双循环表示是否结束，外循环表示折叠换行，内循环表示折叠连接
                            InitCentralGroupLine(X1, Y, includeController,true , temp_X1, 500);
                            X1 = temp_X1;
                            Y1 += 600.0;
                            Y += 600.0;
                            Y3 += 600.0;
                            Y4 += 600.0;
                            Y1 += 300.0;
                            Y += 300.0;
                            Y3 += 300.0;
                            Y4 += 300.0;
                        }
                        else if (num != vrfSystems.Count)
                        {
                            // Between systems on one row, the link ends 40 right of the next
                            // system. Example: after the first system, X1 680 gives a link from
                            // (500,100) to (720,100).
                            InitCentralGroupLine(X1, Y, includeController,false);
                        }

                    }
                    // After the VRF section, controls and bus move down 900 and X1 returns to 240,
                    // while Y3 moves only 600 here.
                    Y1 += 600.0;
                    Y += 600.0;
                    Y3 += 600.0;
                    Y4 += 600.0;
                    X1 = 240.0;
                    Y1 += 300.0;
                    Y += 300.0;
                    Y4 += 300.0;
                }
                // With both sections and a controller, a second bus runs from (280, Y_Top) along y
                // 88 to x 392. It then goes down to the non-VRF bus height and across to 90 right
                // of the first non-VRF system. After one VRF row it ends at (550,1000).
                if (vrfSystems.Count > 0 && nonVrfSystems.Count > 0)
                {
                    if (includeController)
                    {
                        //绘制中控器到第一个umatch系统的连接线
                        Y_Y = Y;
                        InitCentralizedToSecondModule(Y_Top, Y_Y);
                    }
                    Y3 += 300;
                }
                if (nonVrfSystems.Count > 0)
                {
                    if (includeController)
                    {
                        // X1 was reset to 240 above, so with a controller the non-VRF section also
                        // starts at 460.
                        X1 += 220.0;
                        _Y1 += 220.0;
                    }
                    double temp_X1 = X1;
                    int num = 0;

                    //此步骤进行umatch机组的树形控制线的绘制
                    foreach (OutdoorCenCtrl ODUInfo in nonVrfSystems)
                    {
                        // Each non-VRF system draws its gateway control, a vertical line, and one
                        // panel for only the first IDU of its group list, so that list must not be
                        // empty. Rows here are 200 tall plus a 300 gap. The bus drops sit 90 right
                        // of each system, hence the X1+50 passed to InitCentralGroupLine.
                        num++;
                        //初始化室外机
                        InitSystemLocalGateway(X1, Y1, ODUInfo);
                        //初始化室外机到到连接线
                        InitOutdoorSystemLine(X1, Y + 200);
                        //初始化室内机列表
                        InitSystemIDUList(X1, Y1 + 200, ODUInfo.m_CtrlGroupIDUList[0]);
                        X1 += 220.0;

                        if (num % LimitOfRow == 0 && num != nonVrfSystems.Count)
                        {
                            // Wrap trace with start 460 and LimitOfRow 5. Passing 1610 and 510
                            // makes the line drop at x 1536 from y 100 to 500, run left to 470,
                            // and end at (549,600), next to the next row's drop at 550.
                            InitCentralGroupLine(X1+50, Y, includeController, true,temp_X1+50,100);
                            X1 = temp_X1;

                            Y1 += 200.0;
                            Y += 200.0;
                            Y3 += 200.0;
                            Y4 += 200.0;
                            Y1 += 300.0;
                            Y += 300.0;
                            Y3 += 300.0;
                            Y4 += 300.0;
                        }
                        else if (num != nonVrfSystems.Count)
                        {
                            InitCentralGroupLine(X1+50, Y, includeController, false);
                        }

                    }
                    // Leaves the next group 500 lower, with X1 back at 240.
                    Y1 += 200.0;
                    Y += 200.0;
                    Y3 += 200.0;
                    Y4 += 200.0;
                    X1 = 240.0;
                    Y1 += 300.0;
                    Y += 300.0;
                    Y4 += 300.0;
                }
            }
            canvas = Canvas;
            GC.Collect();
            return myString;
        }

        #region 初始化控制组名称
        /// <summary>
        /// 初始化控制组名称
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Content"></param>
        /// <returns></returns>
        private double InitGroupName(double X, double Y, string Content)
        {
            // Places the text with X as its left and Y as its top, at font size 16, and returns Y
            // + 300. The caller passes Y2 (40) as the left.
            TextBlock textBlock = new TextBlock();
            textBlock.Text = Content;
            textBlock.FontSize = 16.0;
            textBlock.SetValue(Canvas.LeftProperty, X);
            textBlock.SetValue(Canvas.TopProperty, Y);

            Canvas.Children.Add(textBlock);

            return Y + 300.0;
        }
        #endregion

        /// <summary>
        /// VRF进户的匹配电阻绘制
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private void InitMatchingRe(double X, double Y, bool IsVrf)
        {
            // Both variants sit 90 left of X, and the VRF one is 55 lower. With X 260 and Y 90,
            // the VRF resistor is at (170, 390) and the other at (170, 335).
            UCMatchingResistance MR = new UCMatchingResistance();
            MR.m_IsShowLeft = true;
            if (IsVrf)
            {
                MR.SetValue(Canvas.LeftProperty, (X - 90.0));
                MR.SetValue(Canvas.TopProperty, Y + 300.0);
            }
            else
            {
                MR.SetValue(Canvas.LeftProperty, (X - 90.0));
                MR.SetValue(Canvas.TopProperty, Y + 245.0);
            }
            MR.Width = 120.0;
            MR.Height = 50.0;
            Canvas.Children.Add(MR);
        }

        /// <summary>
        /// 中控器绘制
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="centralizedController"></param>
        private void InitCentralizedController(double X, double Y, CentralizedCtrlModel centralizedController)
        {
            // Shifts the control 50 left of the reference X, so 240 places it at 190.
            UCAllCentralizedController ucAllCentralized = new UCAllCentralizedController(centralizedController, false);
            X -= 50.0;
            ucAllCentralized.SetValue(Canvas.LeftProperty, X);
            ucAllCentralized.SetValue(Canvas.TopProperty, Y);

            Canvas.Children.Add(ucAllCentralized);
        }
        /// <summary>
        /// 中控器到匹配电阻绘制
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private void InitCentralizedToMatchingRe(double X, double Y,bool IsVrf)
        {
            // X is set to 180 whatever value is passed in. With Y 100, the VRF path is (180,397),
            // (106,397), (106,76), (206,76), (230,100). The other path is (180,342), (126,342),
            // (126,88), (268,88), (280,100), ending where the non-VRF bus starts.
            List<Point> linePoints = new List<Point>();
            //不管中控器形状如何变化，vrf系统始终在下方左侧
            if (IsVrf)
            {
                X = 180;
                Point point = new Point(X, (Y + 297));
                Point item = new Point((X - 50.0 - 24.0), (Y + 297));
                Point item2 = new Point((X - 50.0 - 24.0), (Y - 24.0));
                Point item3 = new Point((X + 50.0 - 24.0), (Y - 24.0));
                Point item4 = new Point((X + 50.0), Y);
                linePoints.Add(point);
                linePoints.Add(item);
                linePoints.Add(item2);
                linePoints.Add(item3);
                linePoints.Add(item4);
            }
            else
            {
                X = 180;
                Point point = new Point(X, (Y + 242));
                Point item = new Point((X - 30.0 - 24.0), (Y + 242));
                Point item2 = new Point((X - 30.0 - 24.0), (Y - 12.0));
                Point item3 = new Point((X + 100.0 - 12.0), (Y - 12.0));
                Point item4 = new Point((X + 100.0), Y);
                linePoints.Add(point);
                linePoints.Add(item);
                linePoints.Add(item2);
                linePoints.Add(item3);
                linePoints.Add(item4);
            }


            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// 中控器到第一个竖线的连接
        /// </summary>
        /// <param name="Y"></param>
        private void InitCentralizedToFirstModule(double Y, bool IsHaveVRF = true)
        {
            // Starts at x 230, or 280 without VRF, rises 24, runs right, and drops 24 at 270 past
            // the start. That gives (230,Y) to (500,Y) with VRF and (280,Y) to (550,Y) without,
            // which are 40 and 90 right of the first system at 460.
            List<Point> linePoints = new List<Point>();

            double X3 = 218;
            if (!IsHaveVRF)
            {
                X3 += 50;
            }
            X3 += 12.0;
            Point item = new Point(X3, Y);
            X3 += 24.0;
            Point item2 = new Point(X3, (Y - 24.0));
            linePoints.Add(item);
            linePoints.Add(item2);
            X3 += 50.0;
            X3 += 172.0;
            Point item3 = new Point(X3, (Y - 24.0));
            X3 += 24.0;
            Point item4 = new Point(X3, Y);
            linePoints.Add(item3);
            linePoints.Add(item4);


            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// 中控器到另外系列的竖线连接
        /// </summary>
        /// <param name="Y1"></param>
        /// <param name="Y2"></param>
        private void InitCentralizedToSecondModule(double Y1,double Y2)
        {
            // Y1 is the first bus height and Y2 the non-VRF bus height. The points are (280,Y1),
            // (292,Y1-12), (392,Y1-12), (392,Y2-24), (526,Y2-24), (550,Y2).
            List<Point> linePoints = new List<Point>();
            double X3 = 280;
            Point item = new Point(X3, Y1);
            X3 += 12.0;
            Point item2 = new Point(X3, (Y1 - 12.0));
            linePoints.Add(item);
            linePoints.Add(item2);
            X3 += 100.0;
            Point item3 = new Point(X3, (Y1 - 12.0));
            linePoints.Add(item3);
            Point item4 = new Point(X3, Y2 - 24.0);
            linePoints.Add(item4);
            X3 -= 50;
            X3 += 184.0;
            Point point = new Point(X3, (Y2 - 24.0));
            X3 += 24.0;
            Point point2 = new Point(X3, Y2);
            linePoints.Add(point);
            linePoints.Add(point2);


            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// 机组室内机列表
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="list"></param>
        private void InitSystemIDUList(double X, double Y, IDUInfo IDUInfo, List<IDUInfo> list = null)
        {
            // A null IDUInfo draws the skip panel built from the whole list. Otherwise a
            // single-IDU panel is drawn and list is ignored.
            if (IDUInfo == null)
            {
                UCIduListSkip uCIduListPanel = new UCIduListSkip(list);
                uCIduListPanel.SetValue(Canvas.LeftProperty, (object)X);
                uCIduListPanel.SetValue(Canvas.TopProperty, (object)Y);
                Canvas.Children.Add(uCIduListPanel);
            }
            else
            {
                UCIduListPanel uCIduListPanel = new UCIduListPanel(IDUInfo);
                uCIduListPanel.SetValue(Canvas.LeftProperty, (object)X);
                uCIduListPanel.SetValue(Canvas.TopProperty, (object)Y);
                Canvas.Children.Add(uCIduListPanel);
            }
        }

        /// <summary>
        /// 绘制另一边连接到2个系统的控制线，包含另个系统之间的连接线
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private void InitCentralGroupLine(double X, double Y, bool IsCenterController, bool IsWrap, double X2 = 0, double Y2 = 0)
        {
            //有组长时候才绘制集控器到group的连接线
            if (!IsCenterController)
            {
                return;
            }
            // Without wrap, one link starts at X-180, rises 24, runs 172 and drops 24, ending at
            // X+40. With wrap, the descent is at X - X2 + 436 (1536 for a full row of five). It
            // falls 300 + Y2, runs left to X2 - 40, falls 76, runs right 55 and falls 24 more. The
            // total fall of 400 + Y2 equals the row step of 900 or 500 that the caller applies.
            List<Point> linePoints = new List<Point>();
            linePoints.Clear();
            X -= 180;
            if (IsWrap)
            {
                Point item = new Point(X, (Y));
                X += 24.0;
                Point item2 = new Point(X, (Y - 24.0));
                X += (616-X2 - 48.0);
                Point item3 = new Point(X, (Y - 24.0));
                X += 24.0;
                Point item4 = new Point(X, Y);
                Y += 300+Y2;
                Point item5 = new Point(X, Y);
                X2 -= 40;
                Point item6 = new Point(X2, Y);
                Y += 76;
                Point item7 = new Point(X2, Y);
                X2 += 55.0;
                Point item8 = new Point(X2, Y);
                X2 += 24.0;
                Y += 24.0;
                Point item9 = new Point(X2, Y);


                linePoints.Add(item);
                linePoints.Add(item2);
                linePoints.Add(item3);
                linePoints.Add(item4);
                linePoints.Add(item5);
                linePoints.Add(item6);
                linePoints.Add(item7);
                linePoints.Add(item8);
                linePoints.Add(item9);
            }
            else
            {
                Point item = new Point(X, (Y));
                X += 24.0;
                Point item2 = new Point(X, (Y - 24.0));
                X += 172.0;
                Point item3 = new Point(X, (Y - 24.0));
                X += 24.0;
                Point item4 = new Point(X, Y);

                linePoints.Add(item);
                linePoints.Add(item2);
                linePoints.Add(item3);
                linePoints.Add(item4);
            }
            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// Draws a vertical line beside a column, from Y+40 up to Y-160, set 12 to the left with
        /// 12-unit bevels. Example: X 460 and Y 300 give (460,340), (448,328), (448,152),
        /// (460,140).
        /// </summary>
        private void InitOutdoorSystemLine(double X, double Y)
        {
            List<Point> linePoints = new List<Point>();
            linePoints.Clear();
            Y += 40.0;
            Point item = new Point(X, (Y));
            Point item2 = new Point((X - 12.0), (Y - 12.0));
            Y -= 200.0;
            Point item3 = new Point((X - 12.0), (Y + 12.0));
            Point item4 = new Point(X, (Y));


            linePoints.Add(item);
            linePoints.Add(item2);
            linePoints.Add(item3);
            linePoints.Add(item4);
            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// uMatch系统中控网关绘制
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="outdoorCenCtrl"></param>
        private double InitSystemLocalGateway(double X, double Y, OutdoorCenCtrl outdoorCenCtrl)
        {
            // Requires a GatewayList entry whose model contains the ME50 code. The matching IsVRF,
            // IsUMatch or IsRoofTop flag is set on that shared entry and never cleared, so the
            // flags add up across draws. A locked entry shows its own label and image; any other
            // entry shows the gateway's name and picture.
            CentralizedCtrlModel system = GatewayList.FirstOrDefault(item => item.Model.Contains("ME50-00/EG(M)"));

            switch (outdoorCenCtrl.m_SelectorType)
            {
                case SelectorType.VRF:
                    system.IsVRF = true;
                    break;
                case SelectorType.Umatch:
                    system.IsUMatch = true;
                    break;
                case SelectorType.RoofTop:
                    system.IsRoofTop = true;
                    break;

            }

            CentralizedCtrlModel system1 = new CentralizedCtrlModel();
            system1.Ctrl_Guid = outdoorCenCtrl.Ctrl_Guid;
            system1.m_SelectorType = outdoorCenCtrl.m_SelectorType;
            system1.Port_1 = system.Port_1;
            system1.Port_2 = system.Port_2;
            if (outdoorCenCtrl.IsUnClick)
            {
                system1.Name = outdoorCenCtrl.CtrlName;
                system1.PicName = outdoorCenCtrl.CtrlImage;
            }
            else
            {
                system1.Name = system.Name;
                system1.PicName = system.PicName;
            }
            UCAllCentralizedController uCGatewayCtrl = new UCAllCentralizedController(system1,true);
            uCGatewayCtrl.SetValue(Canvas.LeftProperty, X);
            uCGatewayCtrl.SetValue(Canvas.TopProperty, Y);
            Canvas.Children.Add(uCGatewayCtrl);

            return X + 220;
        }

        /// <summary>
        /// 绘制机组
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="outdoorCenCtrl"></param>
        private double InitOutdoorSystem(double X, double Y, OutdoorCenCtrl outdoorCenCtrl)
        {
            // Sets the entry as DataContext, so the control reads the entry's own properties.
            UCOduController uCOduCtrl = new UCOduController();

            uCOduCtrl.DataContext = outdoorCenCtrl;

            uCOduCtrl.SetValue(Canvas.LeftProperty, X);
            uCOduCtrl.SetValue(Canvas.TopProperty, Y);
            Canvas.Children.Add(uCOduCtrl);
            return X + 220; ;
        }
        /// <summary>
        /// 绘制横线需要的相关信息
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="IsCenterController"></param>
        /// <param name="OduCounts"></param>
        private void InitConnectLine(double Y, bool IsCenterController, int OduCounts)
        {
            // With no ODUs and a controller, a single link is drawn: (260,Y), (272,Y-12),
            // (502,Y-12), (514,Y). With no ODUs and no controller, nothing is drawn.
            if (OduCounts == 0 && !IsCenterController)
                return;
            List<Point> linePoints = new List<Point>();
            double X = 0.0;
            if (OduCounts == 0)
            {
                X = 260;
                linePoints.Add(new Point(X, Y));


                Y -= 12.0;
                X += 12.0;
                linePoints.Add(new Point(X, Y));
                X += 230.0;
                linePoints.Add(new Point(X, Y));
                X += 12.0;
                Y += 12.0;
                linePoints.Add(new Point(X, Y));
            }
            else
            {
                if (IsCenterController || OduCounts > 1)
                {
                    X = 248;

                    X += 12.0;
                    X += 12.0;
                    // The first ODU gets a rising step at (480,Y)-(492,Y-12), each middle ODU a
                    // 12-deep dip, and the last a falling step, all spaced 220 apart. Example with
                    // 2 ODUs: (480,Y), (492,Y-12), (688,Y-12), (700,Y).
                    for (int i = 0; i < OduCounts; i++)
                    {
                        if (i == 0)
                        {
                            X += 196.0;
                            X += 12.0;
                            Point item = new Point(X, Y);
                            X += 12.0;
                            Point item2 = new Point(X, (Y - 12.0));
                            linePoints.Add(item);
                            linePoints.Add(item2);
                        }
                        else if (i == OduCounts - 1)
                        {
                            X += 196.0;
                            Point item3 = new Point(X, (Y - 12.0));
                            X += 12.0;
                            Point item4 = new Point(X, Y);
                            linePoints.Add(item3);
                            linePoints.Add(item4);
                        }
                        else
                        {
                            X += 196.0;
                            Point item5 = new Point(X, (Y - 12.0));
                            X += 12.0;
                            Point item6 = new Point(X, Y);
                            X += 12.0;
                            Point item7 = new Point(X, (Y - 12.0));
                            linePoints.Add(item5);
                            linePoints.Add(item6);
                            linePoints.Add(item7);
                        }
                    }
                }
            }

            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// 绘制折线连接线
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private void InitWrapConnectLine(double X, double Y)
        {
            // Draws a falling step at X+196 to X+208, then jumps to (260, Y) and (272, Y-12), so
            // the polyline includes the straight run between them.
            List<Point> linePoints = new List<Point>();
            X += 196.0;
            Point item = new Point(X, (Y - 12.0));
            X += 12.0;
            Point item2 = new Point(X, Y);
            linePoints.Add(item);
            linePoints.Add(item2);


            X = 248;
            X += 12.0;
            Point item3 = new Point(X, Y);
            X += 12.0;
            Point item4 = new Point(X, (Y - 12.0));
            linePoints.Add(item3);
            linePoints.Add(item4);

            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
        }
        /// <summary>
        /// 绘制竖线
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private double InitLine(double X, double Y, bool IsCenterController, int OduCounts)
        {
            // num is only compared with 4. One or more ODUs give 4 + 3(n-1) points, or 7 + 3(n-1)
            // with a controller. So the value 4 comes from either no ODUs with a controller or a
            // single ODU without one. With no ODUs and no controller, nothing is drawn and Y + 300
            // is returned.
            List<Point> linePoints = new List<Point>();
            int num = 0;
            if (OduCounts >= 1)
            {
                num = ((!IsCenterController) ? (4 + (OduCounts - 1) * 3) : (7 + (OduCounts - 1) * 3));
            }
            else
            {
                if (!IsCenterController)
                {
                    return Y + 300.0;
                }
                num = 4;
            }
            linePoints.Add(new Point(X, Y));
            X += 12.0;
            linePoints.Add(new Point(X, (Y - 12.0)));
            if (num == 4)
            {
                if (IsCenterController)
                {
                    X = 468;
                    linePoints.Add(new Point(X, (Y - 12.0)));
                    X += 12.0;
                    linePoints.Add(new Point(X, Y));
                }
                else
                {
                    X = 688;
                    linePoints.Add(new Point(X, (Y - 12.0)));
                    X += 12.0;
                    linePoints.Add(new Point(X, Y));
                }
            }
            else if (IsCenterController)
            {
                // With a controller and n ODUs, n + 1 dips are drawn every 220 from x 468, and the
                // last one ends at ground level. Example with n 2: dips at 468 and 688, then the
                // final step (908,Y-12) to (920,Y).
                X = 468;
                for (int j = 0; j < OduCounts + 1; j++)
                {
                    if (j != OduCounts)
                    {
                        Point item = new Point(X, (Y - 12.0));
                        X += 12.0;
                        Point item2 = new Point(X, Y);
                        X += 12.0;
                        Point item3 = new Point(X, (Y - 12.0));
                        linePoints.Add(item);
                        linePoints.Add(item2);
                        linePoints.Add(item3);
                        X += 196.0;
                    }
                    else
                    {
                        Point item4 = new Point(X, (Y - 12.0));
                        X += 12.0;
                        Point item5 = new Point(X, Y);
                        X += 12.0;
                        linePoints.Add(item4);
                        linePoints.Add(item5);
                    }
                }
            }
            else
            {
                // Without a controller, the dips start at 248, one per ODU, and the last one has
                // no rising edge.
                X = 248;
                for (int i = 0; i < OduCounts; i++)
                {
                    if (i != OduCounts - 1)
                    {
                        Point item6 = new Point(X, (Y - 12.0));
                        X += 12.0;
                        Point item7 = new Point(X, Y);
                        X += 12.0;
                        Point item8 = new Point(X, (Y - 12.0));
                        linePoints.Add(item6);
                        linePoints.Add(item7);
                        linePoints.Add(item8);
                        X += 196.0;
                    }
                    else
                    {
                        Point item9 = new Point(X, (Y - 12.0));
                        X += 12.0;
                        Point item10 = new Point(X, Y);
                        X += 12.0;
                        linePoints.Add(item9);
                        linePoints.Add(item10);
                    }
                }
            }

            Connector connector = GetConnector(linePoints, Brushes.Blue, new Point(), null);
            Canvas.SetLeft(connector, 0.0);
            Canvas.SetTop(connector, 0.0);
            Canvas.Children.Add(connector);
            return Y + 300.0;
        }

        /// <summary>
        /// 绘制连接线的points
        /// </summary>
        /// <param name="linePoints"></param>
        /// <param name="colour"></param>
        /// <param name="txtPoint"></param>
        /// <param name="txtContent"></param>
        /// <returns></returns>
        private Connector GetConnector(List<Point> linePoints, SolidColorBrush colour, Point txtPoint, string txtContent)
        {
            // Builds one open polyline figure that starts at the first point, so linePoints needs
            // at least one point. The geometry is stored in PathConnection before the Connector is
            // built from it. The text overload is used only when txtContent is not null, and every
            // caller in this class passes null.
            PathGeometry PA = new PathGeometry();
            PathFigure pathFigures = new PathFigure();
            pathFigures.StartPoint = linePoints[0];
            pathFigures.Segments.Add(new PolyLineSegment(linePoints, true));
            PA.Figures.Add(pathFigures);

            PathConnection = PA;
            Connector connector;
            if (txtContent == null)
            {
                connector = new Connector(this.PathConnection);
            }
            else
            {
                connector = new Connector(this.PathConnection, txtPoint, txtContent);
            }
            connector.PathColor = colour;

            return connector;
        }


        /// <summary>
        /// 更改集控分组名称
        /// </summary>
        /// <param name="group"></param>
        public void UpdateControlGroupName(CenterCtrlGroup group)
        {
            // Copies only the name into the project group. A group that is not in the project is
            // ignored.
            ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == group.m_GuidSelf);
            if (controlGroup == null)
                return;
            controlGroup.m_GroupName = group.Ctrl_GroupName;
            project.m_CentralizedControl.EditControlGroup(controlGroup);
        }
        #endregion
    }
}
