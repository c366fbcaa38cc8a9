/*
 * Lazily loads controller model rows and per-area controller groups from the database into
 * in-memory lists. It answers lookups for indoor units and hot water generators from those lists.
 * GetAllControllerModel fills the model cache from displayed ControllerModel rows. Init then
 * resolves each Controller_new row's slash-separated IDs against that cache to build
 * ControllerSelect groups. Most public getters check whether the relevant list is empty and load
 * it first, so call order is not required of callers. When an ID is not among displayed models, a
 * few lookups fall back to direct queries of the whole ControllerModel table.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFModel;
using VRFModel.BMS;
using VRFCommon;
using Microsoft.Extensions.DependencyInjection;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    /// <summary>
    /// 数据库控制器辅助工具类
    /// </summary>
    public class DBControllerHelper : IDBControllerHelper
    {
        /// <summary>
        /// Database access used by every query in this class; supplied by the DI container through
        /// the public constructor.
        /// </summary>
        private readonly IDbExecutor _dbExecutor;
        /// <summary>
        /// Shared instance handed out by GetInstance; stays null until the first GetInstance call.
        /// </summary>
        private static DBControllerHelper Instance;

        /// <summary>
        /// Controller groups built by Init, one ControllerSelect per Controller_new row. Most
        /// public getters load it when it is empty, so a table that yields no rows is queried again
        /// on each call.
        /// </summary>
        private List<ControllerSelect> ltControllerSelect = new List<ControllerSelect>();

        /// <summary>
        /// Hot water groups appended by InitControllerGenerator; they are filled only when that
        /// method is called.
        /// </summary>
        private List<ControllerSelect> ltControllerGeneratorSelect = new List<ControllerSelect>();

        /// <summary>
        /// Cache of displayed ControllerModel rows (IsDisplay non-zero), appended by
        /// GetAllControllerModel and read by ID or OptionalModel.
        /// </summary>
        private List<ControllerModel> ltControllerModel = new List<ControllerModel>();

        /// <summary>
        /// Controller objects mapped one-to-one from the model cache on the first GetController
        /// call and kept for later lookups.
        /// </summary>
        private List<Controller> ltcontrollers = new List<Controller>();

        /// <summary>
        /// The constructor the DI container uses; GetInstance obtains this class by resolving
        /// DBControllerHelper from AppServices.Provider.
        /// </summary>
        public DBControllerHelper(IDbExecutor dbExecutor)
        {
            this._dbExecutor = dbExecutor;
        }

        /// <summary>
        /// Reached only when GetInstance runs without a service provider, so that path ends in
        /// InvalidOperationException rather than an instance without a database executor.
        /// </summary>
        private DBControllerHelper()
        {
            throw new InvalidOperationException("DBControllerHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// Resolves the instance from AppServices.Provider on first use and returns the stored
        /// instance afterwards; if the provider is null the private constructor throws and Instance
        /// stays null.
        /// </summary>
        public static DBControllerHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBControllerHelper>();
                }
                else
                {
                    Instance = new DBControllerHelper();
                }
            }

            return Instance;
        }

        /// <summary>
        /// Looks up a displayed model by its ID string, loading the model cache first when it is
        /// empty; returns null for hidden or unknown IDs.
        /// </summary>
        private ControllerModel GetControllerModel(string modelId)
        {
            if (this.ltControllerModel.Count == 0)
            {
                this.GetAllControllerModel();
            }

            return ltControllerModel.FirstOrDefault(p => p.ID == modelId);
        }

        /// <summary>
        /// Finds a controller by numeric ID, comparing the ID's string form (e.g. 7 becomes "7")
        /// with m_ID. Returns a copy marked as standard, or null when no displayed model has that
        /// ID.
        /// </summary>
        public VRFModel.BMS.Controller GetController(int id)
        {
            if (this.ltcontrollers.Count == 0)
            {
                // Loads the displayed models and maps each one's ID, OptionalModel,
                // CustomersModel, Type and Image onto a new Controller in the same order.
                this.GetAllControllerModel();
                foreach (ControllerModel item in this.ltControllerModel)
                {
                    VRFModel.BMS.Controller control = new VRFModel.BMS.Controller();
                    control.m_ID = item.ID;
                    control.m_Model = item.OptionalModel;
                    control.m_ModelCustomer = item.CustomersModel;
                    control.m_ControllerType = item.Type;
                    control.m_Image = item.Image;
                    this.ltcontrollers.Add(control);
                }
            }

            // The flag is set on the object Copy returns, not on the entry held in ltcontrollers.
            VRFModel.BMS.Controller temp = this.ltcontrollers.FirstOrDefault(item => item.m_ID == id.ToString());
            if (temp != null)
            {
                VRFModel.BMS.Controller copy = temp.Copy();
                copy.m_IsStandard = true;
                return copy;
            }

            return null;
        }

        /// <summary>
        /// Returns the ID for an OptionalModel name, searching displayed models first and then
        /// every row in the table.
        /// </summary>
        public string GetControllerID(string model)
        {
            if (this.ltControllerModel.Count == 0)
            {
                this.GetAllControllerModel();
            }

            // The first displayed model whose OptionalModel equals the name exactly wins.
            ControllerModel temp = ltControllerModel.FirstOrDefault(p => p.OptionalModel == model);
            if (temp != null)
            {
                return temp.ID;
            }
            else
            {
                // Hidden models (IsDisplay 0) are found only through this full-table query.
                return GetUnDisplayControllerModel(model).ID;
            }
        }

        /// <summary>
        /// Gathers the controllers of every group whose area is listed in plans, in the order the
        /// plans are given. Duplicate IDs are dropped, so plans ["A","B"] with A holding IDs 1,2
        /// and B holding 2,3 yields 1,2,3, with the 2 taken from A.
        /// </summary>
        public ObservableCollection<VRFModel.BMS.Controller> GetControllerPlan(ObservableCollection<string> plans, bool IsAll)
        {
            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            ObservableCollection<VRFModel.BMS.Controller> temp = new ObservableCollection<VRFModel.BMS.Controller>();

            foreach (string controllerGroup in plans)
            {
                foreach (ControllerSelect item in ltControllerSelect)
                {
                    if (item.m_Area == controllerGroup)
                    {
                        foreach (VRFModel.BMS.Controller control in item.m_Controllers)
                        {
                            // Linear scan of the result so far, keeping only the first controller
                            // seen for each m_ID.
                            if (temp.FirstOrDefault(it => it.m_ID == control.m_ID) == null)
                            {
                                if (IsAll)
                                {
                                    temp.Add(control);
                                }
                                else
                                {
                                    // With IsAll false only XK, DB and LC types are kept; GC is
                                    // dropped explicitly, and YK, VA or any other type matches no
                                    // case and is dropped as well.
                                    switch (control.m_ControllerType)
                                    {
                                        case ControllerType.XK:
                                        case ControllerType.DB:
                                        case ControllerType.LC:
                                            temp.Add(control);
                                            break;
                                        case ControllerType.GC:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return temp;
        }

        /// <summary>
        /// Returns the controller IDs of the first group whose area equals plans, or an empty list
        /// when no group matches.
        /// </summary>
        public List<string> GetControllerIDFromPlan(string plans)
        {
            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            List<string> temp = new List<string>();

            foreach (ControllerSelect item in ltControllerSelect)
            {
                if (item.m_Area == plans)
                {
                    foreach (VRFModel.BMS.Controller control in item.m_Controllers)
                    {
                        temp.Add(control.m_ID);
                    }
                    // Stops after the first matching group, so later groups with the same area add
                    // nothing.
                    break;
                }
            }

            return temp;
        }

        /// <summary>
        /// Reads the entire ControllerModel table with no IsDisplay filter and returns the first
        /// row whose OptionalController equals model, or null.
        /// </summary>
        private ControllerModel GetUnDisplayControllerModel(string model)
        {
            List<ControllerModel> controlerModeList = this._dbExecutor.Query(
                "Select * From ControllerModel",
                reader =>
                {
                    var cm = new ControllerModel();
                    cm.ID = reader["ID"].ToString();
                    cm.OptionalModel = reader["OptionalController"].ToString();
                    cm.CustomersModel = reader["CustomerController"].ToString();
                    // Type is stored as text "0" to "5", mapped to XK, YK, DB, VA, LC and GC in
                    // that order; any other value leaves Type at its default.
                    switch (reader["Type"].ToString())
                    {
                        case "0":
                            cm.Type = ControllerType.XK;
                            break;
                        case "1":
                            cm.Type = ControllerType.YK;
                            break;
                        case "2":
                            cm.Type = ControllerType.DB;
                            break;
                        case "3":
                            cm.Type = ControllerType.VA;
                            break;
                        case "4":
                            cm.Type = ControllerType.LC;
                            break;
                        case "5":
                            cm.Type = ControllerType.GC;
                            break;
                    }

                    cm.Image = reader["Image"].ToString();
                    return cm;
                });
            return controlerModeList.FirstOrDefault(item => item.OptionalModel == model);
        }

        /// <summary>
        /// Get All Controller
        /// </summary>
        private void GetAllControllerModel()
        {
            // Only rows with IsDisplay non-zero are read, so hidden models never enter the cache
            // that GetControllerModel, GetControllerImage and GetControllerID search first.
            List<ControllerModel> controlerModels = this._dbExecutor.Query(
                "Select * From ControllerModel where IsDisplay <> 0",
                reader =>
                {
                    var cm = new ControllerModel();
                    cm.ID = reader["ID"].ToString();
                    cm.OptionalModel = reader["OptionalController"].ToString();
                    cm.CustomersModel = reader["CustomerController"].ToString();
                    switch (reader["Type"].ToString())
                    {
                        case "0":
                            cm.Type = ControllerType.XK;
                            break;
                        case "1":
                            cm.Type = ControllerType.YK;
                            break;
                        case "2":
                            cm.Type = ControllerType.DB;
                            break;
                        case "3":
                            cm.Type = ControllerType.VA;
                            break;
                        case "4":
                            cm.Type = ControllerType.LC;
                            break;
                        case "5":
                            cm.Type = ControllerType.GC;
                            break;
                    }

                    cm.Image = reader["Image"].ToString();
                    return cm;
                });

            // Appends rather than replaces; callers guard with a Count == 0 check before calling.
            ltControllerModel.AddRange(controlerModels);
        }

        /// <summary>
        /// Fetches a single model by ID straight from the table, including hidden rows, for use
        /// when the cache has no match.
        /// </summary>
        private ControllerModel GetObsolateControllerModel(string ID)
        {
            long numericId;
            // An ID that parses as long goes into the SQL unquoted ("42" gives ID = 42). Anything
            // else is wrapped in single quotes with embedded quotes doubled ("A'1" gives 'A''1'),
            // and null becomes ''.
            string idLiteral = long.TryParse(ID, out numericId) ? ID : "'" + (ID ?? string.Empty).Replace("'", "''") + "'";
            List<ControllerModel> controlerModels = this._dbExecutor.Query(
                $"Select * From ControllerModel where ID = {idLiteral}",
                reader =>
                {
                    var cm = new ControllerModel();
                    cm.ID = reader["ID"].ToString();
                    cm.OptionalModel = reader["OptionalController"].ToString();
                    cm.CustomersModel = reader["CustomerController"].ToString();
                    switch (reader["Type"].ToString())
                    {
                        case "0":
                            cm.Type = ControllerType.XK;
                            break;
                        case "1":
                            cm.Type = ControllerType.YK;
                            break;
                        case "2":
                            cm.Type = ControllerType.DB;
                            break;
                        case "3":
                            cm.Type = ControllerType.VA;
                            break;
                        case "4":
                            cm.Type = ControllerType.LC;
                            break;
                        case "5":
                            cm.Type = ControllerType.GC;
                            break;
                    }

                    cm.Image = reader["Image"].ToString();
                    return cm;
                });

            // Only the first returned row is used; null when the query returns nothing.
            return controlerModels.Count != 0 ? controlerModels[0] : null;
        }

        /// <summary>
        /// 获得ControllerImage。
        /// </summary>
        public ControllerModel GetControllerImage(string id)
        {
            // The cache holds displayed models only, so the fallback below handles hidden IDs.
            if (ltControllerModel.Count == 0)
            {
                GetAllControllerModel();
            }

            ControllerModel temp = ltControllerModel.FirstOrDefault(item => item.ID == id);
            if (temp != null)
            {
                return temp;
            }
            else
            {
                // Cache miss: query the table directly so models with IsDisplay 0 still yield
                // their image and names.
                return GetObsolateControllerModel(id);
            }
        }

        /// <summary>
        /// 初始化机组使用控制器类。
        /// </summary>
        public void Init()
        {
            // Each displayed Controller_new row becomes one ControllerSelect. Its Controller
            // column lists model IDs separated by '/', and each ID is resolved through the
            // displayed-model cache.
            List<ControllerSelect> ltController = this._dbExecutor.Query(
                "Select * From Controller_new where IsDisplay <> 0",
                reader =>
                {
                    ControllerSelect controller = new ControllerSelect();
                    // AreaID is the key that the getters compare with plan names, IDU controller
                    // groups and generator controller groups.
                    controller.m_Area = reader["AreaID"].ToString();
                    controller.m_StandardController = reader["StandardController"].ToString();

                    // Checks whether the row's StandardController ID resolves to a displayed
                    // model; both branches then build the group's controller list the same way.
                    if (GetControllerModel(reader["StandardController"].ToString()) != null)
                    {
                        string temp = GetControllerModel(reader["StandardController"].ToString()).OptionalModel;
                        // For example "12/15/20" yields three IDs, each resolved separately.
                        string[] controllerMulti = reader["Controller"].ToString().Split('/');

                        foreach (string item in controllerMulti)
                        {
                            VRFModel.BMS.Controller control = new VRFModel.BMS.Controller();
                            ControllerModel controllerModel = new ControllerModel();
                            controllerModel = GetControllerModel(item);

                            // IDs that are unknown or not displayed are skipped, so a group can
                            // end up with fewer controllers than its column lists, or none.
                            if (controllerModel != null)
                            {
                                control.m_ID = item;
                                control.m_Model = controllerModel.OptionalModel;
                                control.m_ModelCustomer = controllerModel.CustomersModel;
                                control.m_ControllerType = controllerModel.Type;
                                control.m_Image = controllerModel.Image;
                                if (control.m_Model.Contains("："))
                                {
                                    control.m_Model = control.m_Model;
                                    control.m_ModelCustomer = control.m_ModelCustomer;
                                }

                                // A model whose OptionalModel is empty is left out of the group.
                                if (control.m_Model == string.Empty)
                                {
                                    continue;
                                }

                                controller.m_Controllers.Add(control);
                            }
                        }

                        ltControllerSelect.Add(controller);
                    }
                    else
                    {
                        string temp = null;
                        string[] controllerMulti = reader["Controller"].ToString().Split('/');

                        foreach (string item in controllerMulti)
                        {
                            VRFModel.BMS.Controller control = new VRFModel.BMS.Controller();
                            ControllerModel controllerModel = new ControllerModel();
                            controllerModel = GetControllerModel(item);

                            if (controllerModel != null)
                            {
                                control.m_ID = item;
                                control.m_Model = controllerModel.OptionalModel;
                                control.m_ModelCustomer = controllerModel.CustomersModel;
                                control.m_ControllerType = controllerModel.Type;
                                control.m_Image = controllerModel.Image;
                                if (control.m_Model.Contains("："))
                                {
                                    control.m_Model = control.m_Model;
                                    control.m_ModelCustomer = control.m_ModelCustomer;
                                }

                                if (control.m_Model == string.Empty)
                                {
                                    continue;
                                }

                                controller.m_Controllers.Add(control);
                            }
                        }

                        ltControllerSelect.Add(controller);
                    }

                    return controller;
                });

            ltControllerSelect.AddRange(ltController);
        }

        /// <summary>
        /// Initialize Controller for Hot Water Module
        /// </summary>
        public void InitControllerGenerator()
        {
            // Builds hot water generator groups from the Controller table rows flagged
            // ISGeneratorController. Controllers here carry model names but no ID.
            List<ControllerSelect> ltController = this._dbExecutor.Query(
                "Select * From Controller where ISGeneratorController <> 0",
                reader =>
                {
                    ControllerSelect controller = new ControllerSelect();
                    controller.m_Area = reader["AreaID"].ToString();
                    // IsDuct and ISGeneratorController are read as text and converted with
                    // ToBooleanForDB.
                    controller.m_IsDuct = reader["IsDuct"].ToString().ToBooleanForDB();
                    controller.m_IsGenerator = reader["ISGeneratorController"].ToString().ToBooleanForDB();
                    string temp = reader["StandardController"].ToString();
                    string[] controllerMulti = reader["OptionalControllerXK"].ToString().Split('/');
                    string[] controllerMultiCustomer = reader["ControllerCustomerXK"].ToString().Split('/');
                    // Model and customer lists pair by position, e.g. "A/B" with "C/D" gives (A,C)
                    // and (B,D). If the counts differ the group is kept but gets no controllers.
                    if (controllerMulti.Length == controllerMultiCustomer.Length)
                    {
                        for (int i = 0; i < controllerMulti.Length; i++)
                        {
                            VRFModel.BMS.Controller control = new VRFModel.BMS.Controller();

                            control.m_Model = controllerMulti[i];
                            control.m_ModelCustomer = controllerMultiCustomer[i];

                            control.m_ControllerType = ControllerType.XK;
                            controller.m_Controllers.Add(control);
                        }
                    }

                    return controller;
                });

            ltControllerGeneratorSelect.AddRange(ltController);
        }

        /// <summary>
        /// Returns a marked copy of the standard controller for the IDU's series controller group,
        /// or null when that group has no controller with the standard ID.
        /// </summary>
        public VRFModel.BMS.Controller GetStandardController(int AreadID, BaseIDUInfo IDU, bool IsDuct, string Flag)
        {
            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            // The group is chosen from IDU.m_IDUSeriesType.m_controllerGroup; the first group with
            // that area is used.
            ControllerSelect controller = ltControllerSelect.FirstOrDefault(item => item.m_Area == IDU.m_IDUSeriesType.m_controllerGroup);
            // The controller whose ID is the group's StandardController is returned as a marked
            // copy, so the cached entry that the optional lists return stays unmarked.
            VRFModel.BMS.Controller standard = controller.m_Controllers.FirstOrDefault(item => item.m_ID == controller.m_StandardController);
            if (standard == null)
            {
                return null;
            }
            standard = standard.Copy();
            standard.m_IsStandard = true;
            return standard;
        }

        /// <summary>
        /// Picks the standard controller for a hot water generator model from the groups built by
        /// Init.
        /// </summary>
        public VRFModel.BMS.Controller GetStandardController(int AreadID, GeneratorType m_GeneratorType, string str_Model)
        {
            // The generator model name is translated to a controller group (area) by
            // DBHotWaterHelper before the cache is consulted.
            string ControllerGroup = DBHotWaterHelper.GetInstance().GetGeneratorControllerGroup(str_Model);

            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            ControllerSelect controller = null;
            // The choice of group depends on substrings of the model name. Names matching none of
            // NRZ16G, NRQD16G or NRQR leave controller null, and null is returned.
            if (str_Model.Contains("NRZ16G") || str_Model.Contains("NRQD16G"))
            {
                // NhB-S variants take the first group in the area without checking model names.
                if (str_Model.Contains("NhB-S"))
                {
                    controller = ltControllerSelect.FirstOrDefault(item => item.m_Area == ControllerGroup);
                }
                else
                {
                    // Other NRZ16G/NRQD16G models need a group in the area with at least one
                    // controller whose model contains "XK".
                    controller = ltControllerSelect.FirstOrDefault(item => (item.m_Area == ControllerGroup) &&
                                                                           item.m_Controllers.Exists(it => it.m_Model.Contains("XK")));
                }
            }
            else if (str_Model.Contains("NRQR"))
            {
                // NRQR models need a group with at least one controller whose model contains "XE".
                controller = ltControllerSelect.FirstOrDefault(item => (item.m_Area == ControllerGroup) &&
                                                                       item.m_Controllers.Exists(it => it.m_Model.Contains("XE")));
            }

            for (int i = 0; controller != null && i < controller.m_Controllers.Count; i++)
            {
                controller.m_Controllers[i].m_Model = controller.m_Controllers[i].m_Model;
                controller.m_Controllers[i].m_ModelCustomer = controller.m_Controllers[i].m_ModelCustomer;
            }

            if (controller != null)
            {
                // Returns the group's first controller itself, not a copy, and m_IsStandard is not
                // set on it.
                return controller.m_Controllers[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Shorthand for the IDU overload with IsDuct false and Flag null.
        /// </summary>
        public VRFModel.BMS.Controller GetStandardController(int AreadID, BaseIDUInfo IDU)
        {
            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            return GetStandardController(AreadID, IDU, false, null);
        }

        /// <summary>
        /// 根据区域，室内机类型得到可选的Controller。
        /// </summary>
        public List<VRFModel.BMS.Controller> GetOptionalController(int AreadID, string controllerGroup, bool IsDuct)
        {
            // Loads the groups on first use, like the other getters.
            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            ControllerSelect controller = new ControllerSelect();

            // The first group whose area equals controllerGroup is used.
            controller = ltControllerSelect.FirstOrDefault(item => item.m_Area == controllerGroup);

            // The returned list is the group's own cached list, so a caller that edits it changes
            // what later calls return.
            return controller.m_Controllers;
        }

        /// <summary>
        /// 根据热水机型号得到可选的Controller。
        /// </summary>
        public List<VRFModel.BMS.Controller> GetOptionalController(int AreadID, string GeneratorModle)
        {
            // Same group selection as the generator overload of GetStandardController, except that
            // NhB-S models get no special case here.
            string ControllerGroup = DBHotWaterHelper.GetInstance().GetGeneratorControllerGroup(GeneratorModle);

            if (ltControllerSelect.Count == 0)
            {
                this.Init();
            }

            // For model names that match none of the branches below, this empty ControllerSelect
            // remains and an empty list is returned.
            ControllerSelect controller = new ControllerSelect();

            // NRZ16G/NRQD16G models use the area's group containing an "XK" model; NRQR models use
            // one containing an "XE" model.
            if (GeneratorModle.Contains("NRZ16G") || GeneratorModle.Contains("NRQD16G"))
            {
                controller = ltControllerSelect.FirstOrDefault(item => (item.m_Area == ControllerGroup) &&
                                                                       item.m_Controllers.Exists(it => it.m_Model.Contains("XK")));
            }
            else if (GeneratorModle.Contains("NRQR"))
            {
                controller = ltControllerSelect.FirstOrDefault(item => (item.m_Area == ControllerGroup) &&
                                                                       item.m_Controllers.Exists(it => it.m_Model.Contains("XE")));
            }

            // As with the group overload, this is the cached list itself, not a copy.
            return controller.m_Controllers;
        }

        /// <summary>
        /// Through controller Model to get the ID
        /// </summary>
        public string GetControllerIDByModel(string model)
        {
            // Queries the table directly on each call, without the cache or IsDisplay filter.
            // Quotes in model are doubled and null is treated as empty. string.Empty is passed to
            // QuerySingle as its last argument.
            return this._dbExecutor.QuerySingle(
                $"Select * From ControllerModel where OptionalController = '{(model ?? string.Empty).Replace("'", "''")}'",
                reader =>
                {
                    string id = reader["ID"].ToString();
                    return id;
                },
                string.Empty);
        }
    }

    /// <summary>
    /// One controller group: an area key, the ID of its standard controller and the controllers
    /// offered in it.
    /// </summary>
    public class ControllerSelect
    {
        public string m_Area { get; set; }

        public bool m_IsDuct { get; set; }

        public bool m_IsGenerator { get; set; }

        public string m_StandardController { get; set; }

        /// <summary>
        /// Wraps the public _Controllers field, so both names reach the same list.
        /// </summary>
        public List<VRFModel.BMS.Controller> m_Controllers
        {
            get
            {
                return this._Controllers;
            }

            set
            {
                this._Controllers = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so a new group can have controllers added without a null check.
        /// </summary>
        public List<VRFModel.BMS.Controller> _Controllers = new List<VRFModel.BMS.Controller>();
    }

    /// <summary>
    /// One ControllerModel row: ID, OptionalController name (OptionalModel), CustomerController
    /// name (CustomersModel), Image and mapped Type.
    /// </summary>
    public class ControllerModel
    {
        public string ID { get; set; }

        public string OptionalModel { get; set; }

        public string CustomersModel { get; set; }

        public string Image { get; set; }

        public ControllerType Type { get; set; }
    }
}
