/*
 * Builds and checks the controller and safety-alarm selections for one indoor unit, a batch of
 * indoor units, or a generator unit within an outdoor system. A constructor loads the optional
 * catalogue from the database helpers and converts it into ControllerWring or SafetyAlarmsWring
 * items through the GetControllerCollection overloads. It also copies the unit's current
 * selections as clones into the Select… collections, so edits do not reach the unit until they are
 * committed. The Check… methods apply rules that depend on the system's selector type (Umatch,
 * RoofTop or VRF) before an item is added or after one is removed. SetIt… and
 * BatchSetItControllers then write the chosen items to the matching SystemIDU in the current
 * project, found by system and unit GUIDs, and refill the unit's own list with clones. The
 * instance methods depend on ProjectInfo and currentSystem, which a constructor sets.
 */
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Linq; 
using System.Windows;
using VRFSelector.Common;
using VRFProject.OutdoorUnit;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.WringModel;
using VRFModel;
using VRFModel.Common;
using VRFProject.IndoorUnit;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// View model for a single indoor unit, a batch of indoor units, or a generator unit; the
    /// constructor that is used decides which of currentIDU and currentGen is set, and that in turn
    /// decides which branch the SetIt methods take.
    /// </summary>
    [Serializable]
    public class vmController : BaseViewModel
    {
        /// <summary>
        /// Full list of optional controllers for the unit, with types whose description contains
        /// "XK" first; InitWringControllerListShow filters it by type into
        /// ControllerCollectionShow.
        /// </summary>
        public ObservableCollection<ControllerWring> ControllerCollection { get; set; }
        /// <summary>
        /// One-type subset of ControllerCollection that InitWringControllerListShow rebuilds in
        /// place; of the constructors, only the batch one creates this collection.
        /// </summary>
        public ObservableCollection<ControllerWring> ControllerCollectionShow { get; set; }
        /// <summary>
        /// 已选控制器
        /// </summary>
        public ObservableCollection<ControllerWring> SelectControllerCollection { get; set; }

        /// <summary>
        /// 可选择安全报警器
        /// </summary>
        public List<SafetyAlarmsWring> SafetyAlarmsCollection { get; set; }

        /// <summary>
        /// 已选安全报警器
        /// </summary>
        public ObservableCollection<SafetyAlarmsWring> SelectsafetyAlarmsCollection { get; set; }

        /// <summary>
        /// 当前系统选配信息
        /// </summary>
       public OutdoorSystemWring currentSystem;

        /// <summary>
        /// Current project captured at construction; the SetIt methods and
        /// CurrentIDUControllerCount find the ProjectSystem and SystemIDU inside it by GUID.
        /// </summary>
        private VRFProject.Project.Project ProjectInfo;

        /// <summary>
        ///当前显示的室内机
        /// </summary>
        private IndoorUnits currentIDU;

        /// <summary>
        /// Database singleton that supplies the optional controllers for an area, group or model.
        /// </summary>
        private VRFDataBase.DBControllerHelper  controllerHelper;

        /// <summary>
        /// Database singleton for safety-alarm plans; of the constructors, only the single-unit one
        /// assigns it.
        /// </summary>
        private VRFDataBase.DBSafetyAlarmsHelper safetyAlarmsHelper;

        /// <summary>
        /// Generator being edited; the generator constructor sets it and leaves currentIDU null, so
        /// the indoor-unit branch of SetItControllers is skipped.
        /// </summary>
        private GeneratorUnits currentGen;

        /// <summary>
        /// Single indoor unit: loads both the controller and the safety-alarm catalogues and clones
        /// both of the unit's existing selections.
        /// </summary>
        public vmController(OutdoorSystemWring CurrentSystem, IndoorUnits idu)
        {
            // The area here comes from the project container helper, whereas the generator
            // constructor reads it from PageConst.UserInfoModel.Area.
            VRFProject.Project.iProjectContainerHelpr helper = VRFProject.ProjectContainerHelpr.GetInstance(); ;
            VRFModel.Enum.Area CurrArea = helper.GetCurrArea();

            bool isfreshairControl = false;
            // Every IDU type other than NormalIDU is treated as fresh-air, which switches the
            // database query to fresh-air controller options.
            switch (idu.IDUType)
            {
                case VRFModel.Enum.IDUType.NormalIDU:
                    isfreshairControl = false;
                    break;
                default:
                    isfreshairControl = true;
                    break;
            }
            
            this.ProjectInfo = PageConst.ProjectHelper.GetCurrProject();
            controllerHelper = VRFDataBase.DBControllerHelper.GetInstance();
            safetyAlarmsHelper = VRFDataBase.DBSafetyAlarmsHelper.GetInstance();
            currentSystem = CurrentSystem;
            currentIDU = idu;
            // The catalogue is filtered by area (as its integer value), by the unit's controller
            // group and by the fresh-air flag.
            ControllerCollection = GetControllerCollection(controllerHelper.GetOptionalController((int)CurrArea,idu.ControllerGroup, isfreshairControl));
            SelectControllerCollection = new ObservableCollection<ControllerWring>();
            // Clones are stored so that adding or removing items in the dialog leaves the unit's
            // own list unchanged until SetItControllers copies the selection back.
            foreach (ControllerWring item in idu.ControllerCollection)
            {
                SelectControllerCollection.Add(item.CloneObject());
            }
            // Overload resolution on the argument type selects the safety-alarm version of
            // GetControllerCollection, which returns a List rather than an ObservableCollection.
            SafetyAlarmsCollection = GetControllerCollection(safetyAlarmsHelper.GetSafetyAlarmsPlan(idu.SafetyAlarmsGroup));
            SelectsafetyAlarmsCollection = new ObservableCollection<SafetyAlarmsWring>();
            foreach (SafetyAlarmsWring item in idu.SafetyAlarmsCollection)
            {
                SelectsafetyAlarmsCollection.Add(item.CloneObject());
            }
        }

        /// <summary>
        /// Clears and refills ControllerCollectionShow in place instead of replacing it, so
        /// anything bound to that instance sees the change; items are shared with
        /// ControllerCollection, not cloned.
        /// </summary>
        public void InitWringControllerListShow(VRFModel.Enum.ControllerType controllerType)
        {
            ControllerCollectionShow.Clear();
            foreach (ControllerWring item in ControllerCollection)
            {
                if (item.m_ControllerType == controllerType)
                    ControllerCollectionShow.Add(item);
            }
        }
        /// <summary>
        /// Generator unit: the catalogue is queried by the generator's model rather than by a
        /// controller group and a fresh-air flag, and the safety-alarm collections and helper are
        /// left unset.
        /// </summary>
        public vmController(OutdoorSystemWring CurrentSystem, GeneratorUnits gen)
        {
            this.ProjectInfo = PageConst.ProjectHelper.GetCurrProject();
            controllerHelper = VRFDataBase.DBControllerHelper.GetInstance();
            currentSystem = CurrentSystem;
            currentGen = gen;
            // The two-argument GetOptionalController overload is used here, with the area taken
            // from the user info model.
            ControllerCollection = GetControllerCollection(controllerHelper.GetOptionalController(PageConst.UserInfoModel.Area, gen.Model));
            SelectControllerCollection = new ObservableCollection<ControllerWring>();
            foreach (ControllerWring item in currentGen.ControllerCollection)
            {
                SelectControllerCollection.Add(item.CloneObject());
            }
        }

        /// <summary>
        /// 批量设置IDU控制面板构造函数
        /// </summary>
        /// <param name="CurrentSystem"></param>
        /// <param name="IDUs"></param>
        public vmController(OutdoorSystemWring CurrentSystem, List<IndoorUnits> IDUs)
        {
            // Batch constructor: the first unit in IDUs stands in for the whole batch, supplying
            // its type, controller group and existing selection, so the list needs at least one
            // element.
            VRFProject.Project.iProjectContainerHelpr helper = VRFProject.ProjectContainerHelpr.GetInstance(); ;
            VRFModel.Enum.Area CurrArea = helper.GetCurrArea();

            bool isFreshAirController = false;
            // As in the single-unit constructor, any type other than NormalIDU selects the
            // fresh-air controller options.
            switch (IDUs[0].IDUType)
            {
                case VRFModel.Enum.IDUType.NormalIDU:
                    isFreshAirController = false;
                    break;
                default:
                    isFreshAirController = true;
                    break;
            }
            this.ProjectInfo = PageConst.ProjectHelper.GetCurrProject();
            controllerHelper = VRFDataBase.DBControllerHelper.GetInstance();
            currentSystem = CurrentSystem;
            // currentIDU points at the first unit, so the instance SetItControllers and
            // CurrentIDUControllerCount act on that unit unless another unit is passed in.
            currentIDU = IDUs[0];
            ControllerCollection = GetControllerCollection(controllerHelper.GetOptionalController((int)CurrArea,currentIDU.ControllerGroup, isFreshAirController));
            // Created here so that InitWringControllerListShow can fill it for the batch dialog.
            ControllerCollectionShow = new ObservableCollection<ControllerWring>();
            SelectControllerCollection = new ObservableCollection<ControllerWring>();
            // The starting selection is copied from the first unit only; the other units' existing
            // controllers are not merged in.
            foreach (ControllerWring item in currentIDU.ControllerCollection)
            {
                SelectControllerCollection.Add(item.CloneObject());
            }
        }

        /// <summary>
        /// Wraps each database Controller in a ControllerWring, copying its ID, name, model, image,
        /// type and customer model, and orders the result by whether the type description contains
        /// "XK".
        /// </summary>
        public ObservableCollection<ControllerWring> GetControllerCollection(List<VRFModel.BMS.Controller> controllers)
        {
            ObservableCollection<ControllerWring> result = new ObservableCollection<ControllerWring>();
            ObservableCollection<ControllerWring> nonXkControllers = new ObservableCollection<ControllerWring>();

            foreach (VRFModel.BMS.Controller item in controllers)
            {
                ControllerWring model = new ControllerWring();
                model.m_ID = item.m_ID;
                model.m_Name = item.m_name;
                // The GUID is written back onto the source Controller when it is empty, so calling
                // this again on the same objects gives the wrappers the same GUIDs;
                // SetItControllers matches items by this GUID.
                if (item.Guid_New == Guid.Empty)
                {
                    item.Guid_New = Guid.NewGuid();
                }
                model.Guid = item.Guid_New;
                model.m_IsStandard = item.m_IsStandard;
                model.m_Model = item.m_Model;
                model.m_Image = item.m_Image;
                model.m_ControllerType = item.m_ControllerType;
                // m_LineModel holds the enum's description text rather than a value from the
                // database, and that text decides the ordering below.
                model.m_LineModel = item.m_ControllerType.ToDescription();
                model.m_ModelCustomer = item.m_ModelCustomer;
                // The description of the controller type decides the order. Types whose
                // description contains "XK" are added to result first, and all others go to
                // nonXkControllers, which is appended afterwards. Within each group the database
                // order is kept. For example, types A(XK), B, C(XK) come out as A, C, B.
                if (model.m_LineModel.Contains("XK"))
                {
                    result.Add(model);
                }
                else
                {
                    nonXkControllers.Add(model);
                }
            }
            // Non-XK items are appended only after every XK item has been added, so each group
            // keeps its relative order.
            foreach (var item in nonXkControllers)
            {
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Wraps each database SafetyAlarms in a SafetyAlarmsWring; the numeric ID becomes a string
        /// and no reordering takes place.
        /// </summary>
        public List<SafetyAlarmsWring> GetControllerCollection(List<VRFModel.BMS.SafetyAlarms> safetyAlarms)
        {
            List<SafetyAlarmsWring> result = new List<SafetyAlarmsWring>();
            foreach (VRFModel.BMS.SafetyAlarms item in safetyAlarms)
            {
                SafetyAlarmsWring model = new SafetyAlarmsWring();
                model.m_ID = item.m_ID.ToString();
                model.m_IsStandardSensors = item.m_IsStandardSensors;
                model.m_Name = item.m_Name;
                // Unlike the controller overload, each call assigns a new GUID, so wrappers built
                // by two separate calls never share a GUID.
                model.Guid = Guid.NewGuid();
                model.m_Model = item.m_Model;
                model.m_Image = item.m_Image;
                model.m_LineModel = item.m_LineModel;
                model.m_ModelCustomer = item.m_ModelCustomer;
                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// 当前选择的室内机已经选择的控制器个数
        /// </summary>
        /// <param name="idu"></param>
        /// <returns></returns>
        public int CurrentIDUControllerCount(IndoorUnits idu = null)
        {
            // With no argument the count is taken for currentIDU.
            if(idu == null)
            {
                idu = currentIDU;
            }
            int n = 0;
            // The count comes from the stored project data, not from SelectControllerCollection,
            // so it reflects only what a SetIt call has already written; it is 0 when the system
            // or the unit cannot be found.
            ProjectSystem CurrentSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentSystem.Id);
            if (CurrentSystem != null)
            {
                if (idu != null)
                {
                    SystemIDU CurrentIDU = CurrentSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu.ID);
                    if(CurrentIDU != null)
                    {
                        // YK controllers are left out of the count; only XK, LC, VA, DB and GC are
                        // counted.
                        n = CurrentIDU.m_obController.Count(p => p.m_ControllerType == VRFModel.Enum.ControllerType.XK
                        || p.m_ControllerType == VRFModel.Enum.ControllerType.LC
                        || p.m_ControllerType == VRFModel.Enum.ControllerType.VA
                        || p.m_ControllerType == VRFModel.Enum.ControllerType.DB
                        || p.m_ControllerType == VRFModel.Enum.ControllerType.GC
                        );
                    }
                }
            }
            return n;
        }
        /// <summary>
        /// 事实设置控制器
        /// </summary>
        /// <param name="controllers"></param>
        public void SetItControllers(List<VRFModel.BMS.Controller> controllers,Guid sysId, ControllerWring wring = null)
        {
            // The system is found through the sysId argument rather than currentSystem.Id, so a
            // caller can direct the write to another system.
            ProjectSystem CurrentSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysId);
            if (CurrentSystem != null)
            {
                if (currentIDU != null)
                {
                    SystemIDU idu = CurrentSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == currentIDU.ID);
                    if (idu != null)
                    {
                        // The project's SystemIDU is updated first, then the unit's list is
                        // rebuilt from clones of the current selection; if the SystemIDU is not
                        // found, neither step takes place.
                        idu.ChangeController(controllers);
                        currentIDU.ControllerCollection.Clear();         
                        foreach (ControllerWring item in SelectControllerCollection)
                        {
                            currentIDU.ControllerCollection.Add(item.CloneObject());
                        }
                    }
                    // This block runs whenever wring is set, even if no SystemIDU was found. It
                    // replaces the entry that has the same Guid and inserts a clone at an index
                    // equal to the number of non-YK items. Example: XK(a), DB(b), YK(c) with
                    // wring's Guid equal to b becomes XK, YK after the removal; one non-YK item
                    // gives index 1, so the result is XK, b', YK.
                    if(wring != null)
                    {
                        ControllerWring oldWring = currentIDU.ControllerCollection.FirstOrDefault(item => item.Guid == wring.Guid);
                        if (oldWring != null)
                        {
                            currentIDU.ControllerCollection.Remove(oldWring);
                        }
                        currentIDU.ControllerCollection.Insert(currentIDU.ControllerCollection.Count(item => item.m_ControllerType != ControllerType.YK), wring.CloneObject());
                    }
                    
                }
                else if (currentGen != null)
                {

                }

            }
        }

        /// <summary>
        /// 事实设置安全报警器
        /// </summary>
        /// <param name="safetyAlarms"></param>
        public void SetItSafetyAlarms(List<VRFModel.BMS.SafetyAlarms> safetyAlarms, Guid sysId)
        {
            // Same pattern as SetItControllers: the SystemIDU's safety alarms are replaced, then
            // the unit's list is rebuilt from clones of SelectsafetyAlarmsCollection.
            ProjectSystem CurrentSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == sysId);
            if (CurrentSystem != null)
            {
                if (currentIDU != null)
                {
                    SystemIDU idu = CurrentSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == currentIDU.ID);
                    if (idu != null)
                    {
                        idu.ChangeSafetyAlarms(safetyAlarms);
                        currentIDU.SafetyAlarmsCollection.Clear();
                        foreach (SafetyAlarmsWring item in SelectsafetyAlarmsCollection)
                        {
                            currentIDU.SafetyAlarmsCollection.Add(item.CloneObject());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static variant that needs no instance: it reads the current project itself, finds the
        /// system and unit through the GUIDs on WringIDUInfo, and updates only the project data,
        /// not any wrapper list.
        /// </summary>
        public static void SetItControllers(List<VRFModel.BMS.Controller> controllers, WringIDUInfo IDU)
        {
            VRFProject.Project.Project ProjectInfo = PageConst.ProjectHelper.GetCurrProject();
            
            ProjectSystem CurrentSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSys);
            if(CurrentSystem != null)
            {
                SystemIDU idu = CurrentSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf);
                if(idu != null)
                {
                    idu.ChangeController(controllers);
                }
            }

        }

        //批量设置选配单元控制器
        public void BatchSetItControllers(List<VRFModel.BMS.Controller> controllers, IndoorUnits IDU)
        {
            // The system comes from currentSystem.Id, while the unit is passed in, so one instance
            // can apply the same selection to each unit of a batch in turn.
            ProjectSystem CurrentSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == currentSystem.Id);
            if (CurrentSystem != null)
            {
                if (IDU != null)
                {
                    SystemIDU idu = CurrentSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == IDU.ID);
                    if (idu != null)
                    {
                        // Project data is replaced first; the unit's list is then rebuilt from
                        // SelectControllerCollection, renamed and numbered for this unit.
                        idu.ChangeController(controllers);
                        IDU.ControllerCollection.Clear();
                        int controllerNo = 0;
                        foreach (ControllerWring item in SelectControllerCollection)
                        {
                            // The counter is incremented before use, so numbering starts at 1.
                            // Example: for unit "IDU1" and two selected items, the names are IDU1_
                            // followed by the W17013 text and then 1, and the same with 2.
                            controllerNo++;
                            // Guid_IDU and the name are set on the shared selection items
                            // themselves before cloning, so after a batch run the selection
                            // carries the values of the last unit processed.
                            item.Guid_IDU = IDU.ID;
                            item.m_Name = IDU.Name+"_"+LanguageHelper.GetControlLanguage("W17013")+controllerNo.ToString();
                            IDU.ControllerCollection.Add(item.CloneObject());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查控制器选择结果是否满足条件
        /// </summary>
        /// <param name="m_ControllerType"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckControllerSelectResult(VRFModel.Enum.ControllerType m_ControllerType, ref string mes )
        {
            // Called before an item of m_ControllerType is added; the counts describe the
            // selection without the new item. It returns false and sets mes to localized text for
            // the first rule that fails.
            bool result = true;
            mes = "";
            int n = SelectControllerCollection.Count;//室内机已选的控制器数               
            int dbCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.DB);
            int ykCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.YK);
            int xkCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.XK);
            int gcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.GC);
            int vaCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.VA);
            int lcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.LC);
            VRFCommon.SelectorType currentType = currentSystem.m_SelectorType;
            switch(currentType)
            {
                case VRFCommon.SelectorType.Umatch:
                    // In Umatch, GC cannot be combined with anything: GC cannot be added to a
                    // non-empty selection, and nothing else can be added once a GC is present.
                    if ((m_ControllerType == ControllerType.GC && n > 0) || 
                        (m_ControllerType != ControllerType.GC && gcCount > 0))
                    {
                        ControllerWring wring = ControllerCollection.FirstOrDefault(item => item.m_ControllerType == ControllerType.GC);
                        // The message is filled with the customer model of the first GC in the
                        // catalogue.
                        mes = string.Format(LanguageHelper.GetControlLanguage("W17011"), wring.m_ModelCustomer);
                        result = false;
                        break;
                    }
                    // GC is also refused when the system already has a local gateway or a
                    // non-empty global controller name.
                    if(m_ControllerType == ControllerType.GC && (currentSystem.LocalGateway != null || !string.IsNullOrEmpty(currentSystem.GlobalController)))
                    {
                        ControllerWring wring = ControllerCollection.FirstOrDefault(item => item.m_ControllerType == ControllerType.GC);
                        mes = string.Format(LanguageHelper.GetControlLanguage("W17011"), wring.m_ModelCustomer);
                        result = false;
                        break;
                    }
                    // YK and LC each require a DB controller to be selected already. Example: with
                    // an empty selection, adding YK is refused with W17010.
                    if ((m_ControllerType == ControllerType.YK || m_ControllerType == ControllerType.LC) && (dbCount == 0))
                    {
                        mes = LanguageHelper.GetControlLanguage("W17010");
                        result = false;
                        break;
                    }
                    // Entire items do not count toward the limit. Once two other controllers are
                    // selected, only Entire can still be added. For example, with n = 3 and
                    // ykCount = 1, the difference is 2, so the addition is rejected.
                    if (m_ControllerType != ControllerType.YK && (n - ykCount >= 2))
                    {
                        mes = LanguageHelper.GetControlLanguage("W17012");
                        result = false;
                        break;
                    }
                    break;
                // In RoofTop, DB, XK and VA together are capped at two and cannot be combined with
                // GC, GC may appear once and only without DB, XK or VA, and LC and YK are not
                // checked.
                case VRFCommon.SelectorType.RoofTop:
                    switch(m_ControllerType)
                    {
                        case ControllerType.DB:
                        case ControllerType.XK:
                        case ControllerType.VA:
                            if(gcCount > 0)
                            {
                                mes = LanguageHelper.GetControlLanguage("W17014");
                                result = false;
                                // This break leaves only the inner switch, so once the GC check
                                // fails the count check is skipped and mes keeps the first
                                // message.
                                break;
                            }
                            // Example: with DB and XK selected the sum is 2, so adding VA is
                            // refused with W17012, while adding LC passes.
                            if (dbCount + xkCount + vaCount >= 2)
                            {
                                mes = LanguageHelper.GetControlLanguage("W17012");
                                result = false;
                                break;
                            }
                            break;
                        case ControllerType.GC:
                            if (gcCount > 0)
                            {
                                mes = LanguageHelper.GetControlLanguage("W17016");
                                result = false;
                                break;
                            }
                            else if (dbCount + xkCount + vaCount > 0)
                            {
                                mes = LanguageHelper.GetControlLanguage("W17014");
                                result = false;
                                break;
                            }
                            break;
                        case ControllerType.LC:
                            break;
                    }
                    break;
                // For VRF and any other selector type, only the cap of two non-YK controllers
                // applies. Example: with XK and LC selected, adding DB is refused, but YK is
                // always accepted.
                case VRFCommon.SelectorType.VRF:
                default:
                    if (m_ControllerType != ControllerType.YK && (n - ykCount >= 2))
                    {
                        mes = LanguageHelper.GetControlLanguage("W17012");
                        result = false;
                        break;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// 检查控制器选择结果是否满足条件
        /// </summary>
        /// <param name="m_ControllerType"></param>
        /// <param name="SelectControllerCollection"></param>
        /// <returns></returns>
        public bool CheckControllerSelectResult(VRFModel.Enum.ControllerType m_ControllerType, ObservableCollection<ControllerWring> SelectControllerCollection, ref VRFModel.Common.Mes mes)
        {
            // Applies the same rules as the string overload to a list passed in, which hides the
            // property of the same name; failures are appended to mes as error codes instead of
            // overwriting a string. currentSystem and ControllerCollection are still read from the
            // instance.
            bool result = true;
            int n = SelectControllerCollection.Count;//室内机已选的控制器数               
            int dbCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.DB);
            int ykCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.YK);
            int xkCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.XK);
            int gcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.GC);
            int vaCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.VA);
            int lcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.LC);
              
            VRFCommon.SelectorType currentType = this.currentSystem.m_SelectorType;
            switch (currentType)
            {
                case VRFCommon.SelectorType.Umatch:
                    if ((m_ControllerType == ControllerType.GC && n > 0) ||
                        (m_ControllerType != ControllerType.GC && gcCount > 0))
                    {
                        ControllerWring wring = ControllerCollection.FirstOrDefault(item => item.m_ControllerType == ControllerType.GC);
                        // The code and its argument are stored unformatted; the Mes object
                        // receives the GC customer model separately.
                        mes.Add(MesType.Error, "W17011", wring.m_ModelCustomer);
                        result = false;
                        break;
                    }
                    if (m_ControllerType == ControllerType.GC && (this.currentSystem.LocalGateway != null || !string.IsNullOrEmpty(this.currentSystem.GlobalController)))
                    {
                        ControllerWring wring = ControllerCollection.FirstOrDefault(item => item.m_ControllerType == ControllerType.GC);
                        mes.Add(MesType.Error, "W17011", wring.m_ModelCustomer);
                        result = false;
                        break;
                    }
                    if ((m_ControllerType == ControllerType.YK || m_ControllerType == ControllerType.LC) && (dbCount == 0))
                    {
                        mes.Add(MesType.Error, "W17010");
                        result = false;
                        break;
                    }
                    if (m_ControllerType != ControllerType.YK && (n - ykCount >= 2))
                    {
                        mes.Add(MesType.Error, "W17012");
                        result = false;
                        break;
                    }
                    break;
                // RoofTop rules as in the string overload: DB, XK and VA share a cap of two and
                // exclude GC, and GC is allowed once.
                case VRFCommon.SelectorType.RoofTop:
                    switch (m_ControllerType)
                    {
                        case ControllerType.DB:
                        case ControllerType.XK:
                        case ControllerType.VA:
                            if (gcCount > 0)
                            {
                                mes.Add(MesType.Error, "W17014");
                                result = false;
                                break;
                            }
                            if (dbCount + xkCount + vaCount >= 2)
                            {
                                mes.Add(MesType.Error, "W17012");
                                result = false;
                                break;
                            }
                            break;
                        case ControllerType.GC:
                            if (gcCount > 0)
                            {
                                mes.Add(MesType.Error, "W17016");
                                result = false;
                                break;
                            }
                            else if (dbCount + xkCount + vaCount > 0)
                            {
                                mes.Add(MesType.Error, "W17014");
                                result = false;
                                break;
                            }
                            break;
                        case ControllerType.LC:
                            break;
                    }
                    break;
                // VRF and any unlisted selector type: non-YK items are capped at two.
                case VRFCommon.SelectorType.VRF:
                default:
                    if (m_ControllerType != ControllerType.YK && (n - ykCount >= 2))
                    {
                        mes.Add(MesType.Error, "W17012");
                        result = false;
                        break;
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// 检查安全报警器选择结果是否满足条件
        /// </summary>
        /// <param name="SelectSafetyAlarmCollection"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckSafetyAlarmSelectResult(ObservableCollection<SafetyAlarmsWring> SelectSafetyAlarmCollection, ref VRFModel.Common.Mes mes)
        {
            // The count excludes the item being added, so five or more already selected blocks
            // another. Example: with four selected the addition passes and brings the total to
            // five; with five it fails with W17015.
            bool result = true;
            if (SelectSafetyAlarmCollection.Count >= 5)
            {
                mes.Add(MesType.Error, "W17015");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 检查控制器删除结果规则
        /// </summary>
        public void CheckControllerRemoveResult()
        {
           // Run after a removal. In Umatch, if items remain but none is a DB, the whole selection
           // is cleared, including items that do not need a DB. Example: removing DB from DB and
           // YK leaves YK alone, so n is 1 and dbCount is 0, and the list is emptied. RoofTop and
           // VRF leave the list unchanged.
           int n = SelectControllerCollection.Count;//室内机已选的控制器数               
           int dbCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.DB);
           int ykCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.YK);
           int xkCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.XK);
           int gcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.GC);
           int vaCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.VA);
           int lcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.LC);
          
          switch(currentSystem.m_SelectorType)
          {
                case VRFCommon.SelectorType.Umatch:
                    if(n > 0 && dbCount == 0)
                    {
                        SelectControllerCollection.Clear();
                    }
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    break;
                case VRFCommon.SelectorType.VRF:
                    break;
          }
        }

        /// <summary>
        /// 检查控制器删除结果规则
        /// </summary>
        public void CheckControllerRemoveResult(ObservableCollection<ControllerWring> SelectControllerCollection)
        {
            // Same rule as the parameterless overload, applied to the collection passed in; it is
            // cleared in place, so the caller's own list changes.
            int n = SelectControllerCollection.Count;//室内机已选的控制器数               
            int dbCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.DB);
            int ykCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.YK);
            int xkCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.XK);
            int gcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.GC);
            int vaCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.VA);
            int lcCount = SelectControllerCollection.Count(item => item.m_ControllerType == ControllerType.LC);
          
          switch(currentSystem.m_SelectorType)
          {
                case VRFCommon.SelectorType.Umatch:
                    if(n > 0 && dbCount == 0)
                    {
                        SelectControllerCollection.Clear();
                    }
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    break;
                case VRFCommon.SelectorType.VRF:
                    break;
          }
        }
    }
}
