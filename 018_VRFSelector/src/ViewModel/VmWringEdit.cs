/*
 * Edits wired-controller assignments for a VRF project and writes them back into the project's
 * systems and its building-level m_WringControl. It builds controller and safety-alarm catalogs
 * from the database for the indoor units' controller plans, and keeps a list of multi-unit
 * controller groups in WringGroupList. It also keeps per-unit editing lists: IDUs, IDUController
 * and IDUSafetyAlarms. The constructor mode decides what is loaded first. Methods share the
 * current-selection fields: currentControllerWring, currentidu, currentIDU and currentSys are set
 * by one call and read by later ones. Changes to a unit's controllers go through SortIDUController
 * and vmController.SetItControllers, and the wiring length is adjusted by 3 for each net counted
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;
using VRFDataBase;
using VRFProject.Project;
using VRFSelector.Common;
using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFModel.Common;
using VRFProject.BMS;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 线控器编辑
    /// </summary>
    public class VmWringEdit : BaseViewModel
    {
        /// <summary>
        /// The current project, fetched once by the constructor; every system and unit lookup in
        /// this class goes through its m_ProjectSystem.
        /// </summary>
        Project project;
        /// <summary>
        /// The parent view model that owned this editor; it supplies the OutdoorSystemWring view
        /// for a ProjectSystem and the outdoor system shown at construction.
        /// </summary>
        private VmWring vmWring;
        /// <summary>
        /// Database singletons for controller plans and safety-alarm plans, fetched in the
        /// constructor.
        /// </summary>
        private DBControllerHelper controllerHelper;
        private DBSafetyAlarmsHelper safetyAlarmsHelper;

        /// <summary>
        /// Group controller being edited, set by InitWiringGroup. InitIDUs(true), IsIDUChecked and
        /// IsLoad dereference it without a null check, so it must be set before they run.
        /// </summary>
        public ControllerWring currentControllerWring;
        /// <summary>
        /// Taken from the parent at construction; its Id is matched against
        /// ProjectSystem.m_GuidSelf in InitIDUs(false) and InitWringIUDs.
        /// </summary>
        public OutdoorSystemWring currentSystem; //当前操作系统
        /// <summary>
        /// Unit view object passed to the constructor, later replaced by LoadIDUController or
        /// LoadIDUSafetyAlarms; null disables InitWringSafetyAlarmsList and InitWringIUDs.
        /// </summary>
        public IndoorUnits currentIDU; //当前操作室内机
        /// <summary>
        /// Row selected from IDUs. Mode 1 sets it to the first row, and SaveIDUController,
        /// SetSysControllerName, RemoveIDUController and the group checks read its Guids.
        /// </summary>
        public WringIDUInfo currentidu;
        /// <summary>
        /// ProjectSystem of currentidu, reassigned by LoadIDUController, SaveIDUController,
        /// SetSysControllerName and the two Check*SelectResult methods.
        /// </summary>
        public ProjectSystem currentSys; //当前操作的系统

        #region Properties
        /// <summary>
        /// 系统配置所有控制器
        /// </summary>
        public ObservableCollection<ControllerWring> WringControllerList { get; set; }
        /// <summary>
        /// 系统配置所有标准控制器
        /// </summary>
        public ObservableCollection<ControllerWring> WringControllerListShow { get; set; }
        /// <summary>
        /// 系统配置所有报警设置
        /// </summary>
        public ObservableCollection<SafetyAlarmsWring> WringSafetyAlarmsList { get; set; }
        /// <summary>
        /// 系统配置所有标准报警设置
        /// </summary>
        public ObservableCollection<SafetyAlarmsWring> WringSafetyAlarmsListShow { get; set; }
        /// <summary>
        /// 系统配置所有群组控制器
        /// </summary>
        public ObservableCollection<ControllerWring> WringGroupList { get; set; }
        /// <summary>
        /// 所有室内机系列线控器方案
        /// </summary>
        public ObservableCollection<string> AllIUDsControlPlan { get; set; }
        /// <summary>
        /// 当前系统室内机列表
        /// </summary>
        public ObservableCollection<WringIDUInfo> IDUs { get; set; }
        /// <summary>
        /// 所选室内机线控器列表
        /// </summary>
        public ObservableCollection<ControllerWring> IDUController { get; set; }
        /// <summary>
        /// 所选室内机报警设置列表
        /// </summary>
        public ObservableCollection<SafetyAlarmsWring> IDUSafetyAlarms { get; set; } 
        /// <summary>
        /// 线控器类型
        /// </summary>
        public ObservableCollection<string> ListControllerType { get; set; } 
        #endregion

        #region 构造函数

        /// <summary>
        /// type selects the loading mode: 0 and 2 prepare the building-wide group editor, and 1
        /// prepares the per-unit editor for the parent's current outdoor system. Other values only
        /// initialise the empty collections and the type list.
        /// </summary>
        public VmWringEdit(VmWring VmWring, IndoorUnits IDU = null, int type = 0)
        {
            //集合初始化
            WringControllerList = new ObservableCollection<ControllerWring>();
            WringControllerListShow = new ObservableCollection<ControllerWring>();
            WringSafetyAlarmsList = new ObservableCollection<SafetyAlarmsWring>();
            WringSafetyAlarmsListShow = new ObservableCollection<SafetyAlarmsWring>();
            WringGroupList = new ObservableCollection<ControllerWring>();
            IDUs = new ObservableCollection<WringIDUInfo>();
            IDUController = new ObservableCollection<ControllerWring>();
            IDUSafetyAlarms = new ObservableCollection<SafetyAlarmsWring>();
            ListControllerType = new ObservableCollection<string>();
            AllIUDsControlPlan = new ObservableCollection<string>();
            // The project is captured here once; later lookups on this field see the same object
            // the rest of the class mutates.
            project = ProjectHelper.GetCurrProject();
            controllerHelper = DBControllerHelper.GetInstance();
            safetyAlarmsHelper = DBSafetyAlarmsHelper.GetInstance();
            vmWring = VmWring;
            currentSystem = VmWring.CurrentOutdoorShow;
            currentIDU = IDU;
            // The two controller-type captions come from the language table, so the list holds two
            // localized strings in this order.
            ListControllerType.Add(LanguageHelper.GetControlLanguage("W12241"));
            ListControllerType.Add(LanguageHelper.GetControlLanguage("W12242"));

            // Modes 0 and 2 share one path.
            switch (type)
            {
                case 0:
                case 2:
                    //获取所有系统室内机线控器方案
                    GetAllIUDsControlPlan();
                    // Reads AllIUDsControlPlan, so GetAllIUDsControlPlan must run first; false
                    // leaves group controllers out of the catalog.
                    InitControllerList(false); //初始化控制器列表
                    InitWringGroupList(); //初始化线控器列表
                    // Pushes the groups just loaded into every system's unit controllers, then
                    // rewrites the building-level group list from WringGroupList, so opening the
                    // editor in these modes already modifies the project.
                    UpdateSystem();
                    SaveBuildingWringControl();
                    break;
                case 1:
                    // Fills IDUs and replaces AllIUDsControlPlan with only this system's plans,
                    // which the next call reads with groups included.
                    InitIDUs(false); //初始化室内机信息
                    InitControllerList(true);//初始化控制器列表
                    InitWringGroupList(); //初始化线控器列表
                    // Requires at least one unit in the current system; with an empty IDUs the
                    // indexer throws ArgumentOutOfRangeException.
                    currentidu = IDUs[0];
                    break;
            }
        }
        #endregion

        #region 系统配置使用方法
        /// <summary>
        /// Rebuilds the show list from WringControllerList by exact type match. Both lists hold the
        /// same ControllerWring objects, so edits made through one are visible in the other.
        /// </summary>
        public void InitWringControllerListShow(ControllerType controllerType)
        {
            WringControllerListShow.Clear();
            foreach (var item in WringControllerList)
            {
                if (item.m_ControllerType == controllerType)
                {
                    WringControllerListShow.Add(item);
                }
            }
        }

        /// <summary>
        /// Rebuilds the alarm catalog for the current unit's SafetyAlarmsGroup. When currentIDU is
        /// null the previous contents are kept, not cleared.
        /// </summary>
        public void InitWringSafetyAlarmsList()
        {
            if (currentIDU != null)
            {
                WringSafetyAlarmsList.Clear();
                foreach (var item in safetyAlarmsHelper.GetSafetyAlarmsPlan(currentIDU?.SafetyAlarmsGroup))
                {
                    SafetyAlarmsWring sw = new SafetyAlarmsWring();
                    sw.m_ID = item.m_ID.ToString();
                    sw.m_IsStandardSensors = item.m_IsStandardSensors;
                    sw.m_Name = item.m_Name;
                    // Each catalog row gets a fresh Guid, so two rows built from the same database
                    // entry are still distinct for the Guid-based duplicate and removal checks.
                    sw.Guid = Guid.NewGuid();
                    sw.m_Model = item.m_Model;
                    sw.m_Image = item.m_Image;
                    sw.m_LineModel = item.m_LineModel;
                    sw.m_ModelCustomer = item.m_ModelCustomer;
                    WringSafetyAlarmsList.Add(sw);
                }
            }

        }
        /// <summary>
        /// Keeps only the catalog alarms whose standard flag equals the argument, clearing the show
        /// list first so repeated calls do not accumulate.
        /// </summary>
        public void InitWringSafetyAlarmsListShow( bool IsStandardSensors)
        {
            WringSafetyAlarmsListShow.Clear();
            foreach (var item in WringSafetyAlarmsList)
            {
                if (item.m_IsStandardSensors == IsStandardSensors)
                {
                    WringSafetyAlarmsListShow.Add(item);
                }
            }
        }

        /// <summary>
        /// 获取所有系统室内机线控器方案
        /// </summary>
        private void GetAllIUDsControlPlan()
        {
            // Collects each distinct controller plan used by any unit of any system, in first-seen
            // order, so the catalog covers every series in the project.
            AllIUDsControlPlan.Clear();
            var areaCode = ProjectHelper.GetCurrArea();
            foreach (ProjectSystem sys in project.m_ProjectSystem)
            {
                foreach (var IDU in sys.m_SysIDU)
                {
                    if (!AllIUDsControlPlan.Contains(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup))
                    {
                        AllIUDsControlPlan.Add(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化控制器列表
        /// </summary>
        private void InitControllerList(bool IsLoadGroup)
        {
            // Replaces the catalog with the database controllers for the plans in
            // AllIUDsControlPlan; IsLoadGroup is passed through to GetControllerPlan.
            WringControllerList.Clear();
            ObservableCollection<Controller> controllerData = controllerHelper.GetControllerPlan(AllIUDsControlPlan, IsLoadGroup);
            foreach (var item in controllerData)
            {
                ControllerWring cw = new ControllerWring();
                cw.m_ID = item.m_ID;
                // new Guid() is Guid.Empty, so unlike the alarm rows every catalog row carries the
                // same Guid value.
                cw.Guid = new Guid();
                cw.m_IsStandard = item.m_IsStandard;
                cw.m_Model = item.m_Model;
                cw.m_Image = item.m_Image;
                cw.m_ControllerType = item.m_ControllerType;
                // The line model shown is the description text of the controller type enum, not a
                // database column.
                cw.m_LineModel = item.m_ControllerType.ToDescription();
                cw.m_ModelCustomer = item.m_ModelCustomer;
                WringControllerList.Add(cw);
            }
        }
        /// <summary>
        /// 获取系统冷媒类型
        /// </summary>
        public RefrigerantType GetSystemRefrigerant()
        {
            // Finds the system containing the unit whose Guid matches currentidu and returns that
            // system's outdoor refrigerant. The enum default comes back when currentidu is null or
            // no system contains it.
            if (currentidu != null)
            {
                foreach (var sys in project.m_ProjectSystem)
                {
                    SystemIDU IDU = sys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSelf);
                    if (IDU != null)
                    {
                        return sys.m_ODUInfo.m_ODUType.m_RefrigerantType;
                    }
                }
            }
            return default(RefrigerantType);
        }

        /// <summary>
        /// 室内机系列改变重新加载室内机线控器
        /// </summary>
        public void ReloadIDUController()
        {
            // Narrows AllIUDsControlPlan to the plan of the unit matching currentidu and reloads
            // the catalog with groups included; currentidu must be non-null because it is
            // dereferenced in the loop.
            AllIUDsControlPlan.Clear();
            var areaCode = ProjectHelper.GetCurrArea();
            foreach (ProjectSystem sys in project.m_ProjectSystem)
            {
                foreach (var IDU in sys.m_SysIDU)
                {
                    if (IDU.m_GuidSelf == currentidu.m_GuidSelf)
                    {

                        if (!AllIUDsControlPlan.Contains(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup))
                        {
                            AllIUDsControlPlan.Add(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup);
                        }
                    }
                }
            }
            // Passing true keeps group controllers in the per-unit catalog, matching constructor
            // mode 1.
            InitControllerList(true);
        }
        /// <summary>
        /// 初始化线控器列表
        /// </summary>
        private void InitWringGroupList()
        {
            // Brings the building config in line with the current systems before reading it.
            // Entries are appended without clearing WringGroupList, so a second call would
            // duplicate every group.
            project.m_WringControl.UpdateSystem(project.m_ProjectSystem);
            foreach (var item in project.m_WringControl.m_obWringGroups)
            {
                ControllerWring cw = new ControllerWring();
                cw.m_Name = item.m_GroupName;
                // A group's identity is its controller's Guid_New; UpdateSystem and
                // UpdateAllIDUController match unit controllers against this value.
                cw.Guid = item.m_WringController.Guid_New;
                cw.m_ID = item.m_WringController.m_ID;
                cw.Guid_IDU = item.m_Standard_IDU;
                cw.m_IsStandard = item.m_WringController.m_IsStandard;
                cw.m_Model = item.m_WringController.m_Model;
                cw.m_Image = item.m_WringController.m_Image;
                cw.m_ControllerType = item.m_WringController.m_ControllerType;
                cw.m_LineModel = item.m_WringController.m_ControllerType.ToDescription();
                cw.m_ModelCustomer = item.m_WringController.m_ModelCustomer;
                cw.m_IsMultiControl = item.m_WringController.m_IsMultiControl;
                // Member units are refreshed from the project first, and members whose system or
                // unit no longer exists are dropped.
                cw.InitWringIDUs(UpdateGroupIDUsInfo(item.m_IDUs, cw.m_ID));
                WringGroupList.Add(cw);
            }
        }

        /// <summary>
        /// 初始化室内机列表
        /// </summary>
        public void InitIDUs(bool isInitAllIDU)
        {
            // true lists every unit in the project that may join currentControllerWring, and false
            // lists the units of the parent's current system. Both branches clear IDUs first.
            IDUs.Clear();
            if (isInitAllIDU)
            {
                foreach (var sys in project.m_ProjectSystem)
                {
                    foreach (var IDU in sys.m_SysIDU)
                    {
                        // A unit is offered only if its plan allows the group's controller and
                        // IsLoad allows it. IsLoad accepts current members, and otherwise rejects
                        // units with a group controller or with two or more counted controllers.
                        if (IsIncloudeControl(IDU))
                        {
                            if (!IsLoad(IDU)) continue;
                            WringIDUInfo item = new WringIDUInfo();
                            item.m_GuidSelf = IDU.m_GuidSelf;
                            item.m_GuidSys = IDU.m_Guid_Sys;
                            item.m_IDUName = IDU.m_IDUName;
                            item.m_image = IDU.m_IDUInfo.m_strImgName;
                            item.m_Model = IDU.m_IDUInfo.m_strModel;
                            item.m_ModelCustomer = IDU.m_IDUInfo.m_strModelCustomer;
                            item.m_SysName = sys.m_ODUName;
                            item.m_controllerGroup = IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
                            // Checked when the unit is already a member of the group being edited.
                            item.m_ischecked = IsIDUChecked(IDU.m_GuidSelf);
                            item.m_SelectorType = IDU.m_SelectorType;
                            // When IsIncludeIDU reports false for the row, it is marked checked
                            // whatever IsIDUChecked returned.
                            if (!currentControllerWring.IsIncludeIDU(item))
                            {
                                item.m_ischecked = true;
                            }
                            IDUs.Add(item);
                        }
                    }
                }
            }
            else
            {
                //获取所有系统室内机线控器方案
                AllIUDsControlPlan.Clear();
                var areaCode = ProjectHelper.GetCurrArea();

                // Only units that also have an entry in the parent's IduCollection for this system
                // are listed. The collected plans replace AllIUDsControlPlan for the following
                // InitControllerList call.
                ProjectSystem sys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentSystem.Id);
                if (sys != null)
                {
                    var outDoorUnitWring = vmWring.GetOutdoorSystemWring(sys);
                    foreach (var IDU in sys.m_SysIDU)
                    {
                        var l = outDoorUnitWring.IduCollection.FirstOrDefault(item => item.ID == IDU.m_GuidSelf);
                        if (l == null) continue;
                        WringIDUInfo item = new WringIDUInfo();
                        item.m_GuidSelf = IDU.m_GuidSelf;
                        item.m_GuidSys = IDU.m_Guid_Sys;
                        item.m_IDUName = IDU.m_IDUName;
                        item.m_image = IDU.m_IDUInfo.m_strImgName;
                        item.m_Model = IDU.m_IDUInfo.m_strModel;
                        item.m_ModelCustomer = IDU.m_IDUInfo.m_strModelCustomer;
                        item.m_SysName = sys.m_ODUName;
                        item.m_controllerGroup = IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
                        item.m_SelectorType = IDU.m_SelectorType;
                        if (!AllIUDsControlPlan.Contains(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup))
                        {
                            AllIUDsControlPlan.Add(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup);
                        }
                        IDUs.Add(item);
                    }
                }

            }
        }

        /// <summary>
        /// 判断线控器中对应的室内机方案是否包含传过来的室内机线控器方案
        /// </summary>
        public bool IsController(ObservableCollection<WringIDUInfo> m_WringIUDs, ControllerWring wring,Mes mes)
        {
            foreach (var item in m_WringIUDs)
            {
                if (!controllerHelper.GetControllerIDFromPlan(item.m_controllerGroup).Contains(wring.m_ID))
                {
                    mes.Add(MesType.Error,"ErrorMessage016",wring.m_ModelCustomer,item.m_IDUName);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 是否包含室内机线控器
        /// </summary>
        private bool IsIncloudeControl(SystemIDU idu)
        {
            // Without a group controller or with an empty ID nothing can be included.
            if (currentControllerWring == null) return false;
            if (currentControllerWring.m_ID == null || currentControllerWring.m_ID == "") return false;
            ObservableCollection<string> AllIUDsControlPlanItem = new ObservableCollection<string>();
            AllIUDsControlPlanItem.Add(idu.m_IDUInfo.m_IDUSeriesType.m_controllerGroup);
            // The catalog is queried for this unit's single plan without groups, and only an ID
            // match is considered.
            ObservableCollection<Controller> controllerData = controllerHelper.GetControllerPlan(AllIUDsControlPlanItem, false);
            foreach (var item in controllerData)
            {
                if (item.m_ID == currentControllerWring.m_ID)
                {
                    // A group with no members yet accepts any unit whose plan allows the
                    // controller; otherwise the decision is left to GetWiringGroupSysGuid for the
                    // unit's system.
                    if (currentControllerWring.m_WringIUDs.Count == 0) return true;
                    if (currentControllerWring.GetWiringGroupSysGuid(idu.m_Guid_Sys))   return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 增加线控器群组
        /// </summary>
        public int AddWringGroup(bool IsExist)
        {
            // Appends a new multi-control group and returns its index, e.g. 2 when two groups
            // existed. A fresh Guid is assigned here only when IsExist is false.
            ControllerWring wring = new ControllerWring();
            if (!IsExist)
            {
                wring.Guid = Guid.NewGuid();
            }
            wring.m_IsMultiControl = true;
            // The default name is computed before the Add, so with 3 existing groups the suffix is
            // 4.
            wring.m_Name = SetSysControllerName(true);
            WringGroupList.Add(wring);
            return WringGroupList.Count - 1;
        }

        /// <summary>
        /// 指定线控器组进入线控器组编辑界面
        /// </summary>
        public void InitWiringGroup(ControllerWring wring)
        {
            // Copies the given group's fields onto the last entry of WringGroupList, so it must
            // follow AddWringGroup, which appended that entry. The name set by AddWringGroup is
            // kept because m_Name is not copied.
            currentControllerWring = WringGroupList.Last();
            currentControllerWring.Guid = wring.Guid;
            currentControllerWring.Guid_IDU = wring.Guid_IDU;
            currentControllerWring.m_ControllerType = wring.m_ControllerType;
            currentControllerWring.m_Count = wring.m_Count;
            currentControllerWring.m_ID = wring.m_ID;
            currentControllerWring.m_IsStandard = wring.m_IsStandard;
            currentControllerWring.m_LineModel = wring.m_LineModel;
            currentControllerWring.m_Model = wring.m_Model;
            currentControllerWring.m_Image = wring.m_Image;
            currentControllerWring.m_ModelCustomer = wring.m_ModelCustomer;
            currentControllerWring.m_ViewModelCustomer = wring.m_ViewModelCustomer;
            currentControllerWring.m_IsFirstIDUControl = wring.m_IsFirstIDUControl;
            // Runs after Guid is copied because InitWringIUDs stamps currentControllerWring.Guid
            // onto the unit's matching controllers.
            currentControllerWring.m_WringIUDs = InitWringIUDs(wring);
        }

        /// <summary>
        /// 自定义线控器列表初始化
        /// </summary>
        private ObservableCollection<WringIDUInfo> InitWringIUDs(ControllerWring wring)
        {
            // Builds a one-member list holding currentIDU's unit, checked, and retags that unit's
            // controllers named like the group with the group Guid. Returns an empty list when
            // currentIDU is null or the current system is not found.
            ObservableCollection<WringIDUInfo> result = new ObservableCollection<WringIDUInfo>();
            if (currentIDU != null)
            {
                ProjectSystem sys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentSystem.Id);
                if (sys != null)
                {
                    // The unit must exist in the current system; a null result here is
                    // dereferenced on the next lines.
                    SystemIDU IDU = sys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == currentIDU.ID);
                    WringIDUInfo item = new WringIDUInfo();
                    item.m_GuidSelf = IDU.m_GuidSelf;
                    item.m_GuidSys = IDU.m_Guid_Sys;
                    item.m_IDUName = IDU.m_IDUName;
                    item.m_image = IDU.m_IDUInfo.m_strImgName;
                    item.m_Model = IDU.m_IDUInfo.m_strModel;
                    item.m_ModelCustomer = IDU.m_IDUInfo.m_strModelCustomer;
                    item.m_SysName = sys.m_ODUName;
                    item.m_controllerGroup = IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
                    item.m_ischecked = true;
                    item.m_SelectorType = IDU.m_SelectorType;
                    result.Add(item);
                    // Matching is by controller name, so every controller on this unit whose
                    // m_name equals wring.m_Name takes the group Guid.
                    foreach (Controller controllItem in IDU.m_obController)
                    {
                        if (controllItem.m_name == wring.m_Name)
                        {
                            controllItem.Guid_New = currentControllerWring.Guid;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 更新系统配置中的线控器配置
        /// </summary>
        public void UpdateSystem()
        {
            // Writes every group into its member units' controller lists. Each system's m_WringSys
            // group list is cleared first, so the lists rebuilt below reflect only WringGroupList.
            // The loop variable named project shadows the field; later lines reach the field
            // through this.project.
            foreach (var project in project.m_ProjectSystem)
            {
                if (project.m_WringSys == null) continue;
                project.m_WringSys.m_obWringGroups.Clear();
            }
            foreach (var wiring in WringGroupList)
            {
                // Starts at Guid.Empty for each group, so the first member processed is flagged as
                // the first unit of its system.
                Guid sysGuid = new System.Guid();
                foreach (var IDU in wiring.m_WringIUDs)
                {
                    Controller controller = new Controller();
                    controller.m_ControllerType = wiring.m_ControllerType;
                    controller.Guid_New = wiring.Guid;
                    controller.m_ID = wiring.m_ID;
                    controller.m_name = wiring.m_Name;
                    // Only the group's standard unit takes the group's standard flag; other
                    // members keep the Controller default.
                    if (wiring.Guid_IDU == IDU.m_GuidSelf)
                        controller.m_IsStandard = wiring.m_IsStandard;
                    controller.m_Model = wiring.m_Model;
                    controller.m_Image = wiring.m_Image;
                    controller.m_ModelCustomer = wiring.m_ModelCustomer;
                    controller.m_IsMultiControl = wiring.m_IsMultiControl;
                    // Working list holding the unit's current controllers. Entries already
                    // carrying this group's Guid are refreshed in place before being kept.
                    List<Controller> controllers = new List<Controller>();
                    ProjectSystem project = this.project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSys);
                    if (project == null) continue;
                    // The member unit's Guid is recorded in its system's group list.
                    project.m_WringSys.m_obWringGroups.Add(IDU.m_GuidSelf);
                    SystemIDU curIDU = project.m_SysIDU.FirstOrDefault(it => it.m_GuidSelf == IDU.m_GuidSelf);
                    if (curIDU == null)
                        continue;
                    foreach (var item in curIDU.m_obController)
                    {
                        if (item.Guid_New == wiring.Guid)
                        {
                            item.Guid_New = wiring.Guid;
                            item.m_ID = wiring.m_ID;
                            item.m_name = wiring.m_Name;

                            item.m_Model = wiring.m_Model;

                            item.m_Image = wiring.m_Image;

                            item.m_ModelCustomer = wiring.m_ModelCustomer;
                            item.m_IsMultiControl = wiring.m_IsMultiControl;
                        }
                        controllers.Add(item);
                    }
                    // If the unit does not yet have this group's controller, the new one is
                    // appended; otherwise the existing entry's first-unit flag is updated.
                    Controller Control = controllers.FirstOrDefault(item => item.Guid_New == controller.Guid_New);
                    if (Control == null)
                    {
                        controllers.Add(controller);
                        // The flag is set whenever the member's system differs from the previous
                        // member's. For members A1, A2, B1 this gives true, false, true. For the
                        // order A1, B1, A2 all three are true.
                        if (sysGuid != IDU.m_GuidSys)
                        {
                            controller.m_IsFirstIDUControl = true;
                            sysGuid = IDU.m_GuidSys;
                        }
                        else
                        {
                            controller.m_IsFirstIDUControl = false;
                        }
                    }
                    else
                    {
                        if (sysGuid != IDU.m_GuidSys)
                        {
                            Control.m_IsFirstIDUControl = true;
                            sysGuid = IDU.m_GuidSys;
                        }
                        else
                        {
                            Control.m_IsFirstIDUControl = false;
                        }
                    }
                    IndoorUnits iDU1 = new IndoorUnits();
                    iDU1 = vmWring.GetOutdoorSystemWring(project).IduCollection.FirstOrDefault(item => item.ID == curIDU.m_GuidSelf);
                    // A unit with no view entry in the parent is updated through the static
                    // SetItControllers on its raw data, skipping the sort and the length
                    // adjustment.
                    if (iDU1 == null)
                    {
                        VRFSelector.ViewModel.Model.vmController.SetItControllers( controllers, IDU);
                        continue;
                    }
                    vmController vmController = new vmController(vmWring.GetOutdoorSystemWring(project), iDU1);
                    SortIDUController(controllers, vmController);
                    int countBefore = vmController.CurrentIDUControllerCount(iDU1);
                    vmController.SetItControllers(controllers, IDU.m_GuidSys, wiring);
                    int countAfter = vmController.CurrentIDUControllerCount(iDU1);
                    // Each net added counted controller adds 3 to the system's wiring length. For
                    // example, 1 before and 2 after adds 3, and 2 before and 1 after subtracts 3.
                    vmController.currentSystem.WringTotallLength += 3 * (countAfter - countBefore);
                }
            }
        }

        /// <summary>
        /// 将线控器群组中的室内机信息全部转换为项目使用的室内机数据信息
        /// </summary>
        private ObservableCollection<WG_IDU> UpdateGroupIDUsInfo(ObservableCollection<WG_IDU> IDUs, string wiringID)
        {
            // Refreshes the passed WG_IDU objects in place with the unit's current name, image,
            // models and plan, returning the same objects. Members whose system or unit is missing
            // are left out of the result.
            ObservableCollection<WG_IDU> result = new ObservableCollection<WG_IDU>();
            foreach (var iduinfo in IDUs)
            {
                ProjectSystem sys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == iduinfo.m_GuidSys);
                if (sys == null) continue;
                SystemIDU IDU = sys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == iduinfo.m_GuidSelf);
                if (IDU == null) continue;
                ObservableCollection<string> controllerType = new ObservableCollection<string>();
                controllerType.Add(IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup);
                var controller = controllerHelper.GetControllerPlan(controllerType, false);
                iduinfo.m_controllerGroup = IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
                iduinfo.m_IDUName = IDU.m_IDUName;
                iduinfo.m_image = IDU.m_IDUInfo.m_strImgName;
                iduinfo.m_Model = IDU.m_IDUInfo.m_strModel;
                iduinfo.m_ModelCustomer = IDU.m_IDUInfo.m_strModelCustomer;
                result.Add(iduinfo);
            }
            return result;
        }

        /// <summary>
        /// 保存线控器配置
        /// </summary>
        public void SaveBuildingWringControl()
        {
            //删除历史配置数据
            project.m_WringControl.m_obWringGroups.Clear();
            // Each group with a chosen controller model becomes one WringGroup keyed by the group
            // Guid. Groups whose m_Model is null, such as freshly added ones, are not saved.
            foreach (var wiring in WringGroupList)
            {
                if (wiring.m_Model == null) continue;
                Controller controller = new Controller();
                controller.m_ControllerType = wiring.m_ControllerType;
                controller.Guid_New = wiring.Guid;
                controller.m_ID = wiring.m_ID;
                controller.m_IsStandard = wiring.m_IsStandard;
                controller.m_Model = wiring.m_Model;
                controller.m_Image = wiring.m_Image;
                controller.m_ModelCustomer = wiring.m_ModelCustomer;
                controller.m_IsMultiControl = wiring.m_IsMultiControl;
                controller.m_name = wiring.m_Name;
                WringGroup group = new WringGroup();
                group.m_GuidSelf = wiring.Guid;
                group.m_GroupName = wiring.m_Name;
                group.m_WringController = controller;
                // Members are stored through WringIDUInfo.Copy, so the building entry holds
                // objects produced by Copy, not the editor's rows.
                group.m_IDUs = SetWringIDUsInfo(wiring.m_WringIUDs);
                group.m_Standard_IDU = wiring.Guid_IDU;
                project.m_WringControl.m_obWringGroups.Add(group);
            }


        }

        /// <summary>
        /// 全部室内机更新线控器配置
        /// </summary>
        public void UpdateAllIDUController(bool isDel, ControllerWring wiring = null)
        {
            foreach (var sys in project.m_ProjectSystem)
            {
                foreach (var IDU in sys.m_SysIDU)
                {
                    // Working copy of the unit's controllers, so removals do not change
                    // m_obController while other lookups still read it.
                    List<Controller> controllers = new List<Controller>();
                    foreach (var controller in IDU.m_obController)
                    {
                        controllers.Add(controller);
                    }
                    IndoorUnits curIDU = new IndoorUnits();
                    // Units with a parent view entry go through vmController; the others are
                    // changed directly with ChangeController at the end.
                    curIDU = vmWring.GetOutdoorSystemWring(sys).IduCollection.FirstOrDefault(item => item.ID == IDU.m_GuidSelf);
                    if (curIDU != null)
                    {
                        vmController vmController = new vmController(vmWring.GetOutdoorSystemWring(sys), curIDU);
                        if (isDel)
                        {
                            if (controllers.FirstOrDefault(item => item.Guid_New == wiring.Guid) != null)
                            {
                                if (wiring.Guid_IDU == IDU.m_GuidSelf)
                                {
                                    Controller itemValue = IDU.m_obController.FirstOrDefault(item => item.Guid_New == wiring.Guid);
                                    // SetSysControllerName uses currentidu when it is set, so the
                                    // name is built from IDU only when no unit is selected.
                                    itemValue.m_name = SetSysControllerName(false, IDU);
                                    itemValue.m_IsFirstIDUControl = false;
                                    itemValue.m_IsMultiControl = false;
                                }
                                else
                                {
                                    controllers.Remove(IDU.m_obController.First(item => item.Guid_New == wiring.Guid));
                                }
                            }
                            // The vmController selection list is handled the same way: the
                            // standard unit's entry loses its group flags, and other units lose
                            // the entry and the matching controller.
                            if (vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == wiring.Guid) != null)
                            {
                                ControllerWring itemValue = vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == wiring.Guid);
                                if (wiring.Guid_IDU == IDU.m_GuidSelf)
                                {
                                    itemValue.m_IsFirstIDUControl = false;
                                    itemValue.m_IsMultiControl = false;
                                }
                                else
                                {
                                    vmController.SelectControllerCollection.Remove(itemValue);
                                    controllers.Remove(IDU.m_obController.First(item => item.Guid_New == wiring.Guid));

                                }
                            }
                        }
                        else
                        {
                            if (currentControllerWring == null) continue;
                            // Guid.Empty as Guid_IDU means the group has no standard unit; units
                            // outside the member list then lose the group controller from both
                            // lists.
                            if (currentControllerWring.Guid_IDU == new Guid())
                            {
                                if (currentControllerWring.m_WringIUDs.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf) == null)
                                {
                                    if (controllers.FirstOrDefault(item => item.Guid_New == currentControllerWring.Guid) != null)
                                    {
                                        controllers.Remove(IDU.m_obController.First(item => item.Guid_New == currentControllerWring.Guid));
                                    }
                                    if (vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == currentControllerWring.Guid) != null)
                                    {
                                        vmController.SelectControllerCollection.Remove(vmController.SelectControllerCollection.First(item => item.Guid == currentControllerWring.Guid));
                                    }
                                }
                            }
                            else
                            {
                                if (curIDU.ID == currentControllerWring.Guid_IDU)
                                {
                                    if (vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == currentControllerWring.Guid) != null)
                                    {
                                        vmController.SelectControllerCollection.Add(currentControllerWring);
                                    }
                                }
                            }
                            // Any unit that is not a member loses the group controller from the
                            // working list, whichever branch ran above.
                            Controller CW = controllers.FirstOrDefault(item => item.Guid_New == currentControllerWring.Guid);
                            if (CW != null && currentControllerWring.m_WringIUDs.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf) == null)
                            {
                                controllers.Remove(CW);
                            }
                        }
                        // Sorting first keeps the counted controllers ahead of the group and
                        // remote entries before SetItControllers stores the list.
                        SortIDUController(controllers, vmController);

                        int p1 = vmController.CurrentIDUControllerCount(curIDU);
                        vmController.SetItControllers(controllers, IDU.m_Guid_Sys);
                        int p2 = vmController.CurrentIDUControllerCount(curIDU);
                        // Same length rule as in UpdateSystem, 3 per net counted controller, using
                        // the counts before and after SetItControllers.
                        vmController.currentSystem.WringTotallLength += 3 * (p2 - p1);

                    }
                    else
                    {
                        // For units without a view entry, both modes use the same test. The
                        // standard unit keeps the controller, renamed and demoted to a single
                        // controller. Any other unit holding it loses it.
                        if (isDel)
                        {
                            if (controllers.FirstOrDefault(item => item.Guid_New == wiring.Guid) != null)
                            {
                                if (wiring.Guid_IDU == IDU.m_GuidSelf)
                                {
                                    Controller itemValue = IDU.m_obController.FirstOrDefault(item => item.Guid_New == wiring.Guid);
                                    itemValue.m_name = SetSysControllerName(false, IDU);
                                    itemValue.m_IsFirstIDUControl = false;
                                    itemValue.m_IsMultiControl = false;
                                }
                                else
                                {
                                    controllers.Remove(IDU.m_obController.First(item => item.Guid_New == wiring.Guid));
                                }
                            }
                        }
                        else
                        {
                            if (currentControllerWring == null) continue;
                            if (controllers.FirstOrDefault(item => item.Guid_New == currentControllerWring.Guid) != null)
                            {
                                if (currentControllerWring.Guid_IDU == IDU.m_GuidSelf)
                                {
                                    Controller itemValue = IDU.m_obController.FirstOrDefault(item => item.Guid_New == currentControllerWring.Guid);
                                    itemValue.m_name = SetSysControllerName(false, IDU);
                                    itemValue.m_IsFirstIDUControl = false;
                                    itemValue.m_IsMultiControl = false;
                                }
                                else
                                {
                                    controllers.Remove(IDU.m_obController.First(item => item.Guid_New == currentControllerWring.Guid));
                                }
                            }
                        }
                        // Writes the adjusted list straight to the project unit.
                        IDU.ChangeController(controllers);
                    }
                }
            }
        }
        /// <summary>
        /// 将自定义控制器室内机列表信息转换为线控器组室内机信息列表
        /// </summary>
        ObservableCollection<WG_IDU> SetWringIDUsInfo(ObservableCollection<WringIDUInfo> IDUs)
        {
            // Converts each editor row through its Copy method, keeping the input order.
            ObservableCollection<WG_IDU> result = new ObservableCollection<WG_IDU>();
            foreach (var item in IDUs)
            {
                result.Add(item.Copy());
            }
            return result;
        }

        /// <summary>
        /// 判断指定室内机勾选状态
        /// </summary>
        bool IsIDUChecked(Guid IDUSelf)
        {
            // True when the unit's Guid is among currentControllerWring's members.
            if (currentControllerWring.m_WringIUDs.FirstOrDefault(item => item.m_GuidSelf == IDUSelf) != null) return true;
            return false;
        }

        /// <summary>
        /// 是否显示超载信息
        /// </summary>
        public bool IsLoad(SystemIDU IDU)
        {
            // Decides if a unit may be offered for the group being edited. Current members pass. A
            // unit already holding any group controller is refused. Otherwise the unit passes only
            // with fewer than 2 counted controllers. For example, one XK passes and XK plus LC
            // does not.
            bool IsLoadItem = false;
            bool isIDUWringM = false;
            if (IDUControllerCount(IDU) < 2)
            {
                IsLoadItem = true;
            }
            if (currentControllerWring.m_WringIUDs.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf) != null)
            {
                isIDUWringM = true;
            }
            if (isIDUWringM) return true;
            if (IDU.m_obController.FirstOrDefault(item => item.m_IsMultiControl) != null) return false;
            if (!isIDUWringM & IsLoadItem) return true;
            return false;
        }

        /// <summary>
        /// Counts the unit's XK, DB and LC controllers plus one for each editor group listing the
        /// unit whose controller is not yet on it. For example, one DB and one such pending group
        /// give 2.
        /// </summary>
        private int IDUControllerCount(SystemIDU IDU)
        {
            int count = SumIDUController(IDU.m_obController);
            foreach (var wring in WringGroupList)
            {
                Controller item = IDU.m_obController.FirstOrDefault(itemValue => itemValue.Guid_New == wring.Guid);
                if (item == null)
                {
                    foreach (var item3 in wring.m_WringIUDs)
                    {
                        if (item3.m_GuidSelf == IDU.m_GuidSelf) count++;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// 统计已添加生控器数量
        /// </summary>
        private int SumIDUController(ObservableCollection<Controller> m_obController)
        {
            // Only XK, DB and LC types count toward a unit's limit; YK and any other type add
            // nothing.
            int result = 0;
            foreach (var controller in m_obController)
            {
                switch (controller.m_ControllerType)
                {
                    case ControllerType.XK:
                    case ControllerType.DB:
                    case ControllerType.LC:
                        result = result + 1;
                        break;
                    case ControllerType.YK:
                        break;
                    default:
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// 指定室内机加载线控器
        /// </summary>
        public void LoadIDUController(WringIDUInfo IDU)
        {
            // Resolves the selected row to its system and view unit, then fills IDUController with
            // CloneObject results of that unit's controllers. If either lookup fails,
            // IDUController keeps its previous contents.
            currentSys= project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSys);
            if (currentSys!=null)
            {
                this.currentIDU = vmWring.GetOutdoorSystemWring(currentSys).IduCollection.FirstOrDefault(item => item.ID == IDU.m_GuidSelf);
                if (currentIDU != null)
                {
                    IDUController.Clear();
                    foreach (var controller in currentIDU.ControllerCollection)
                    {
                        IDUController.Add(controller.CloneObject());
                    }
                }
            }
        }
        /// <summary>
        /// Alarm counterpart of LoadIDUController; it sets currentIDU but leaves currentSys
        /// unchanged.
        /// </summary>
        public void LoadIDUSafetyAlarms(WringIDUInfo IDU)
        {
            ProjectSystem sys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSys);
            if (sys != null)
            {
                this.currentIDU = vmWring.GetOutdoorSystemWring(sys).IduCollection.FirstOrDefault(item => item.ID == IDU.m_GuidSelf);
                if (currentIDU != null)
                {
                    IDUSafetyAlarms.Clear();
                    foreach (var safetyAlarm in currentIDU.SafetyAlarmsCollection)
                    {
                        IDUSafetyAlarms.Add(safetyAlarm.CloneObject());
                    }
                }
            }
        }

        /// <summary>
        /// Needs currentSys from a previous load; with it null nothing is checked.
        /// </summary>
        public void CheckControllerRemoveResult()
        {
            if (currentSys != null)
            {
                vmController vmController = new vmController(vmWring.GetOutdoorSystemWring(currentSys), currentIDU);
                vmController.CheckControllerRemoveResult(IDUController);
            }
        }

        /// <summary>
        /// 室内机移除线控器
        /// </summary>
        public void RemoveIDUController(ControllerWring wring,vmController vmController)
        {
            ControllerWring itemValue = IDUController.FirstOrDefault(item => item.Guid == wring.Guid);
            if (itemValue != null)
            {
                IDUController.Remove(itemValue);
            }
            if (vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == wring.Guid) != null)
            {
                vmController.SelectControllerCollection.Remove(vmController.SelectControllerCollection.FirstOrDefault(item => item.Guid == wring.Guid));
            }
            if (currentIDU.ControllerCollection.FirstOrDefault(item => item.Guid == wring.Guid) != null)
            {
                currentIDU.ControllerCollection.Remove(currentIDU.ControllerCollection.FirstOrDefault(item => item.Guid == wring.Guid));
             }
            if (wring.m_IsMultiControl)
            {
                foreach (var wringGroup in project.m_WringControl.m_obWringGroups)
                {
                    WG_IDU wg_IDU = wringGroup.m_IDUs.FirstOrDefault(it=>it.m_GuidSelf==currentidu.m_GuidSelf);
                    if (wg_IDU != null)
                    {
                        // If the removed member was a group's standard unit, the group is left
                        // with Guid.Empty as its standard unit.
                        if (wg_IDU.m_GuidSelf == wringGroup.m_Standard_IDU)
                            wringGroup.m_Standard_IDU = new Guid();
                        wringGroup.m_IDUs.Remove(wg_IDU);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Removes an alarm by Guid from the editing list, the vmController selection and the
        /// unit's view collection; alarms have no group step.
        /// </summary>
        public void RemoveIDUSafetyAlarms(SafetyAlarmsWring wring, vmController vmController)
        {
            SafetyAlarmsWring itemValue = IDUSafetyAlarms.FirstOrDefault(item => item.Guid == wring.Guid);
            if (itemValue != null)
            {
                IDUSafetyAlarms.Remove(itemValue);
            }
            if (vmController.SelectsafetyAlarmsCollection.FirstOrDefault(item => item.Guid == wring.Guid) != null)
            {
                vmController.SelectsafetyAlarmsCollection.Remove(vmController.SelectsafetyAlarmsCollection.FirstOrDefault(item => item.Guid == wring.Guid));
            }
            if (currentIDU.SafetyAlarmsCollection.FirstOrDefault(item => item.Guid == wring.Guid) != null)
            {
                currentIDU.SafetyAlarmsCollection.Remove(currentIDU.SafetyAlarmsCollection.FirstOrDefault(item => item.Guid == wring.Guid));

            }
        }

        /// <summary>
        /// 检查已选择线控器合法性
        /// </summary>
        public bool CheckControllerSelectResult(ControllerType ControllerType, ref Mes mes)
        {
            // Returns false when no unit is selected. currentSys is resolved here through
            // ProjectHelper.GetCurrProject(), not the captured project field.
            if (currentidu != null)
            {
                currentSys = ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSys);

                vmController vmController = new vmController(vmWring.GetOutdoorSystemWring(currentSys), currentIDU);
                return vmController.CheckControllerSelectResult(ControllerType, IDUController, ref mes);
            }
            return false;
        }

        /// <summary>
        /// Same resolution as CheckControllerSelectResult, validating IDUSafetyAlarms instead;
        /// false when no unit is selected.
        /// </summary>
        public bool ChecksafetyAlarmSelectResult (ref Mes mes)
        {
            if (currentidu != null)
            {
                currentSys = ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSys);

                vmController vmController = new vmController(vmWring.GetOutdoorSystemWring(currentSys), currentIDU);
                return vmController.CheckSafetyAlarmSelectResult(IDUSafetyAlarms, ref mes);
            }
            return false;
        }


        /// <summary>
        /// 保存指定室内机的线控器列表
        /// </summary>
        public void SaveIDUController(vmController vmController)
        {
            if (currentidu != null)
            {
                currentSys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSys);
                List<Controller> controllers = new List<Controller>();
                List<Guid> lstControllers = new List<Guid>();
                foreach (var item in IDUController)
                {
                    Controller controller = new Controller();
                    controller.m_IsStandard = item.m_IsStandard;
                    controller.m_Model = item.m_Model;
                    controller.m_Image = item.m_Image;
                    controller.m_ModelCustomer = item.m_ModelCustomer;
                    controller.m_ControllerType = item.m_ControllerType;
                    controller.m_IsMultiControl = item.m_IsMultiControl;
                    // An unnamed item gets the default single-controller name, which is also
                    // written back to the editor item.
                    if (item.m_Name == null) item.m_Name = SetSysControllerName(false);
                    controller.m_name = item.m_Name;
                    controller.Guid_New = item.Guid;
                    controller.m_ID = item.m_ID;
                    // Guids of the counted types, XK, DB and LC, decide which building groups keep
                    // this unit as a member.
                    switch (controller.m_ControllerType)
                    {
                        case ControllerType.XK:
                        case ControllerType.DB:
                        case ControllerType.LC:
                            lstControllers.Add(controller.Guid_New);
                            break;
                        case ControllerType.YK:
                            break;
                        default:
                            break;
                    }
                    controllers.Add(controller);
                }

                // Group membership is updated before CheckIDUController, which reads the group
                // member lists to set the first-unit flags.
                CheckWiringGroupIDUs(lstControllers);
                CheckIDUController(controllers);
                SortIDUController(controllers, vmController);
                // Unit view used only for the before and after counts.
                var curIDU = vmWring.GetOutdoorSystemWring(currentSys).IduCollection.FirstOrDefault(item => item.ID == currentidu.m_GuidSelf);
                int countBefore = vmController.CurrentIDUControllerCount(curIDU);
                vmController.SetItControllers( controllers, currentidu.m_GuidSys);
                int countAfter = vmController.CurrentIDUControllerCount(curIDU);
                // Length delta uses 3 per counted controller, as elsewhere. curIDU is looked up by
                // the unit's own Guid, and the counts are read from that unit.
                vmController.currentSystem.WringTotallLength += 3 * (countAfter - countBefore);

                #region
                List<SafetyAlarms> lstSafetyAlarms = new List<SafetyAlarms>();
                foreach (var item in IDUSafetyAlarms)
                {
                    // Each alarm is reloaded from the database by its ID; m_ID is a string, and
                    // Convert.ToInt32 throws FormatException on non-numeric text.
                    lstSafetyAlarms.Add(safetyAlarmsHelper.GetSafetyAlarmsByID(Convert.ToInt32(item.m_ID)));
                }
                vmController.SetItSafetyAlarms(lstSafetyAlarms, currentidu.m_GuidSys);
                #endregion
            }
        }

        /// <summary>
        /// Needs currentSys and currentidu from an earlier load or save; hands the edited
        /// controller list to the parent view model.
        /// </summary>
        public void UpdateSysIduCollection()
        {
            vmWring.UpdateOutdoorSystemWringIduCollection(currentSys, currentidu.m_GuidSelf, IDUController);
        }

        /// <summary>
        /// 设置系统线控器默认名称 室内机名称_线控器xx
        /// </summary>
        public string SetSysControllerName(bool isGroupName, SystemIDU IDU = null)
        {
            int n = 0;
            if (isGroupName)
            {
                return LanguageHelper.GetControlLanguage("M40015")+ "_" + (WringGroupList.Count + 1).ToString();
            }
            else
            {
                if (currentidu != null)
                {
                    // This also reassigns currentSys as a side effect.
                    currentSys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSys);
                    SystemIDU curIDU = currentSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSelf);
                    return currentidu.m_IDUName + "_" + LanguageHelper.GetControlLanguage("W17013") + (curIDU.m_obController.Count(item => item.m_IsMultiControl == false) + 1).ToString();
                }
                else if (IDU != null)
                {
                    return IDU.m_IDUName + "_" + LanguageHelper.GetControlLanguage("W17013") + (IDU.m_obController.Count(item => item.m_IsMultiControl == false) + 1).ToString();
                }
                else

                    return "";
            }
        }

        /// <summary>
        /// 检查线控器组和室内机绑定关系
        /// </summary>
        private void CheckWiringGroupIDUs(List<Guid> wringGuids)
        {
            foreach (var wringGroup in project.m_WringControl.m_obWringGroups)
            {
                if (wringGuids.Contains(wringGroup.m_GuidSelf))
                {
                    if (wringGroup.m_IDUs.FirstOrDefault(item => item.m_GuidSelf == currentidu.m_GuidSelf) == null)
                    {
                        wringGroup.m_IDUs.Add(currentidu.Copy());
                    }
                }
                else
                {
                    WG_IDU item = wringGroup.m_IDUs.FirstOrDefault(i => i.m_GuidSelf == currentidu.m_GuidSelf);
                    if (item != null)
                    {
                        wringGroup.m_IDUs.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// 检查指定室内机的线控器,是否为线控器组的第一个线控器
        /// </summary>
        public void CheckIDUController(List<Controller> controllers)
        {
            foreach (var item in controllers)
            {
                if (!item.m_IsMultiControl) continue;
                foreach (var wringGroup in project.m_WringControl.m_obWringGroups)
                {
                    if (wringGroup.m_GuidSelf == item.Guid_New)
                    {
                        WG_IDU iDU = wringGroup.m_IDUs.FirstOrDefault(wi => wi.m_GuidSys == currentidu.m_GuidSys);
                        if (iDU != null)
                            if (iDU.m_GuidSelf == currentidu.m_GuidSelf) item.m_IsFirstIDUControl = true;
                    }
                }
            }
        }
        /// <summary>
        /// 判断线控器列表里是否含有相同线控器
        /// </summary>
        public bool CheckIsAddTheSameController(ControllerWring controller,ref Mes mes)
        {
            foreach (var item in IDUController)
            {
                if (item.Guid == controller.Guid && controller.m_WringIUDs.Count != 0)
                {
                    mes.Add(MesType.Error, "ErrorMessage018");
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// Any alarm already in the editing list with the same Guid is rejected with
        /// ErrorMessage018.
        /// </summary>
        public bool CheckIsAddTheSafetyAlarms(SafetyAlarmsWring alarmsWring, ref Mes mes)
        {
            foreach (var item in IDUSafetyAlarms)
            {
                if (item.Guid == alarmsWring.Guid)
                {
                    mes.Add(MesType.Error, "ErrorMessage018");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断线控器是否可加入室内机
        /// </summary>
        public bool CheckIsControllerCanJion(ControllerWring controller,ref Mes mes)
        {
            if (currentidu != null)
            {
                ObservableCollection<string> AllIUDsControlPlanItem = new ObservableCollection<string>();
                AllIUDsControlPlanItem.Add(currentidu.m_controllerGroup);
                ObservableCollection<Controller> controllerData = controllerHelper.GetControllerPlan(AllIUDsControlPlanItem, true);
                foreach (var item in controllerData)
                {
                    if (item.m_ID == controller.m_ID)
                        return true;
                }
            }
            // When currentidu is null, control reaches this line and no unit model is given.
            mes.Add(MesType.Error,"ErrorMessage016",controller.m_ModelCustomer,currentidu?.m_ModelCustomer);
            return false;
        }

        /// <summary>
        /// 检查室内机控器是否合法
        /// </summary>
        public bool CheckIsIDUWiringGroupCountless1(ref Mes mes)
        {
            int n = 0;
            foreach (var controller in IDUController)
            {
                if (controller.m_IsMultiControl)
                {
                    mes.Add(MesType.Error, "ErrorMessage020", controller.m_Name);
                    return false;
                }
                if (controller.m_ControllerType != ControllerType.YK)
                    n++;
            }
            if (n >= 2)
            {
                mes.Add(MesType.Error, "W17012");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Index of the row for currentIDU in IDUs, or 0 when there is no current unit or no
        /// matching row.
        /// </summary>
        public int SetLbIDUSelectedIndex()
        {
            if (currentIDU != null)
            {
                WringIDUInfo wringIDUInfo = IDUs.FirstOrDefault(item => item.m_GuidSelf == currentIDU.ID);
                if (wringIDUInfo != null)
                {
                    return IDUs.IndexOf(wringIDUInfo);
                }
            }
            return 0;
        }

        /// <summary>
        /// Index of the group with the given Guid, or -1 when the list is empty or no group
        /// matches.
        /// </summary>
        public int SetLbWringSelectedIndex(ControllerWring wiring)
        {
            if (WringGroupList.Count != 0)
            {
                ControllerWring wring = WringGroupList.FirstOrDefault(item => item.Guid == wiring.Guid);
                if (wring != null)
                {
                    return WringGroupList.IndexOf(wring);
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定室内机过滤线控器组
        /// </summary>
        public void InitWiringGroupSelect(WringIDUInfo wringIDUInfo)
        {
            WringGroupList.Clear();
            foreach (var wring in project.m_WringControl.m_obWringGroups)
            {
                if (!controllerHelper.GetControllerIDFromPlan(wringIDUInfo.m_controllerGroup).Contains(wring.m_WringController.m_ID)||wring.m_IDUs.Count>= 16) continue;
                    ControllerWring cw = new ControllerWring();
                    cw.m_Name = wring.m_GroupName;
                    cw.Guid = wring.m_WringController.Guid_New;
                    cw.m_ID = wring.m_WringController.m_ID;
                    cw.m_Image = wring.m_WringController.m_Image;
                    cw.m_IsStandard = wring.m_WringController.m_IsStandard;
                    cw.m_Model = wring.m_WringController.m_Model;
                    cw.m_ControllerType = wring.m_WringController.m_ControllerType;
                    cw.m_LineModel = wring.m_WringController.m_ControllerType.ToDescription();
                    cw.m_ModelCustomer = wring.m_WringController.m_ModelCustomer;
                    cw.m_IsMultiControl = wring.m_WringController.m_IsMultiControl;


                    cw.InitWringIDUs(wring.m_IDUs);
                    if (cw.GetWiringGroupSysGuid(wringIDUInfo.m_GuidSys))
                        WringGroupList.Add(cw);
            }
        }

        /// <summary>
        /// 对线控器绝对位置进行排序
        /// </summary>
        public void SortIDUController(List<Controller> ltControllers,vmController vmController)
        {
            //线控器从上往下排列
            List<Controller> ltControllerTemp = new List<Controller>();
            for (int i = 0; i < ltControllers.Count; )
            {
                if ((ltControllers[i].m_ControllerType != ControllerType.YK && !ltControllers[i].m_IsMultiControl))
                {
                    ltControllerTemp.Add(ltControllers[i]);
                    // RemoveAt shifts later items down, so i is advanced only when nothing was
                    // removed.
                    ltControllers.RemoveAt(i);
                }
                else
                    i++;
            }
            Controller wiringtemp = ltControllers.FirstOrDefault(item => item.m_IsMultiControl == true);
            if (wiringtemp != null)
            {
                ltControllerTemp.Add(wiringtemp);
            }
            ltControllerTemp.AddRange(ltControllers.FindAll(item=>item.m_ControllerType == ControllerType.YK));
            ltControllers.Clear();
            ltControllers.AddRange(ltControllerTemp);



            // The vmController selection list is reordered by the same rule, so it lines up with
            // the stored controllers.
            List<ControllerWring> ltSelectItems = new List<ControllerWring>();
            for (int i = 0; i < vmController.SelectControllerCollection.Count; )
            {
                if ((vmController.SelectControllerCollection[i].m_ControllerType != ControllerType.YK && !vmController.SelectControllerCollection[i].m_IsMultiControl))
                {
                    ltSelectItems.Add(vmController.SelectControllerCollection[i]);
                    vmController.SelectControllerCollection.RemoveAt(i);
                }
                else
                    i++;
            }
            ControllerWring wiringtemp1 = vmController.SelectControllerCollection.FirstOrDefault(item => item.m_IsMultiControl == true);
            if (wiringtemp1 != null)
            {
                ltSelectItems.Add(wiringtemp1);
            }
            ltSelectItems.AddRange(vmController.SelectControllerCollection.Where(item => item.m_ControllerType == ControllerType.YK));
            vmController.SelectControllerCollection.Clear();
            foreach (var item in ltSelectItems)
            {
                vmController.SelectControllerCollection.Add(item);
            }

        }

        /// <summary>
        /// 刷新iductrollerCollection
        /// </summary>
        public void FlishIduCollection(OutdoorSystemWring sys,Guid sysGuid)
        {
            foreach (var item in sys.IduCollection)
            {
                int i = 1;
                foreach (var controller in item.ControllerCollection)
                {
                    if (controller.m_IsMultiControl)
                    {
                        ControllerWring wiring = WringGroupList.FirstOrDefault(it => it.Guid == controller.Guid);
                        if (wiring != null)
                        {
                            controller.m_IsFirstIDUControl = wiring.GetCurrentSysFirstIDU(sysGuid, item.ID);
                        }
                    }
                    else
                    {
                        controller.m_Name = item.Name + "_" + LanguageHelper.GetControlLanguage("W17013") + i.ToString();
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// 是否存在符合类型的线控器
        /// </summary>
        public bool IsControllerExist(ControllerType type)
        {
            if (WringControllerList.FirstOrDefault(item => item.m_ControllerType == type) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }


}
