/*
 * Builds the unit list for a specifications report and writes the report out. When isParameter is
 * true, the constructor resolves the chosen systems of the current project, and GetUnits folds
 * their outdoor and indoor units into OutdoorUnits and IndoorUnits. Each collection holds one
 * ModelUnits row per distinct model key, with a running Counts. OutputReport takes the rows whose
 * IsCheck is true and passes them to CreateParameter. CreateParameter orders them with SortUnit,
 * gets data tables from ReportParametersLogic, and writes an .xls file, a .doc file or both,
 * depending on the flags given to the constructor. ModelUnits is the bindable row type that fills
 * both collections.
 */
namespace VRFSelector.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VRFProject.IndoorUnit;
    using VRFProject.OutdoorUnit;
    using VRFCommon;
    using System.Windows;    
    using VRFSelector.ViewModel.Logic;
    using static VRFSelector.Common.PageConst;
    using System.Collections.ObjectModel;
    using VRFSelector.Common;
    using VRFModel.Enum;
    using System.Data;
    using System.IO;
    using VRFModel.OutdoorUnit;
    using VRFModel.IndoorUnit;

    /// <summary>
    /// 报告参数类
    /// </summary>
    [Serializable]
    public class VmParameters : BaseViewModel
    {
        /// <summary>
        /// Current project; it is read in the constructor so GetSelectSystems can resolve GUIDs,
        /// and read again at the start of CreateParameter.
        /// </summary>
        private VRFProject.Project.Project project;//工程数据
        /// <summary>
        /// Systems resolved from the GUIDs passed to the constructor, in the same order; GetUnits
        /// walks this list.
        /// </summary>
        private ObservableCollection<ProjectSystem> Systems;//导出的系统
        /// <summary>
        /// IsWord and IsExcel choose the output formats in CreateParameter; both may be true, in
        /// which case two files are written.
        /// </summary>
        private bool IsWord;
        private bool IsExcel;
        /// <summary>
        /// ReportName and ReportPath are stored only when the constructor gets isParameter true;
        /// OutputReport hands them to CreateParameter as the file name base and parent folder.
        /// </summary>
        private string ReportName;//报告名称
        private string ReportPath;//报告路径

        /// <summary>
        /// 内机参数
        /// </summary>
        public ObservableCollection<ModelUnits> IndoorUnits
        {
            // Filled by GetUnits; VRF indoor rows are keyed by model and series only, so one model
            // used in several VRF systems shares a single row.
            get;
            set;
        }

        /// <summary>
        /// 外机参数
        /// </summary>
        public ObservableCollection<ModelUnits> OutdoorUnits
        {
            // Rows keyed by model, system name and series ID, so the same model in two systems
            // gives two rows; Umatch systems add no outdoor rows.
            get;
            set;
        }

        /// <summary>
        /// 导出用数据内机
        /// </summary>
        private Dictionary<string, List<DataTable>> ReportIDUData
        {
            // Set by CreateParameter from ParametersLogic and given to the first Excel and Word
            // writers; each string key maps to a list of tables.
            get;
            set;
        }

        /// <summary>
        /// 导出用数据外机
        /// </summary>
        private Dictionary<string, List<DataTable>> ReportODUData
        {
            get;
            set;
        }

        /// <summary>
        /// 名称列表
        /// </summary>
        public List<string> UniTypeList
        {
            // Set only when isParameter is true, by InitUniTypeList.
            get;
            set;
        }

        private ReportParametersLogic ParametersLogic
            {
            get;
            set;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="SystemGuid"></param>
        /// <param name="isWord"></param>
        /// <param name="isExcel"></param>
        /// <param name="reportName"></param>
        /// <param name="reportPath"></param>
        /// <param name="isParameter"></param>
        public VmParameters(List<Guid> SystemGuid, bool isWord, bool isExcel,
            string reportName, string reportPath, bool isParameter)
        {
            // Created first and in every case, because both GetUnits and CreateParameter call into
            // it.
            ParametersLogic = new ReportParametersLogic();
            // With isParameter false no units are gathered, and IndoorUnits, OutdoorUnits,
            // ReportName and ReportPath stay null; such an instance is only useful for calling
            // CreateParameter with explicit lists, name and path.
            if (isParameter)
            {
                // GetSelectSystems reads this field, so it must be set before that call.
                project = ProjectHelper.GetCurrProject();

                //获取导出的Model
                Systems = GetSelectSystems(SystemGuid);
                // Both collections must exist before GetUnits, which only adds to them.
                this.IndoorUnits = new ObservableCollection<ModelUnits>();
                this.OutdoorUnits = new ObservableCollection<ModelUnits>();
                GetUnits();
                ReportName = reportName;
                ReportPath = reportPath;
                InitUniTypeList();
            }
            // The format flags are stored in every case, since CreateParameter reads them even
            // when no units were gathered.
            this.IsWord = isWord;
            this.IsExcel = isExcel;
        }

        /// <summary>
        /// 获取指定的系统信息
        /// </summary>
        /// <param name="SystemGuid"></param>
        /// <returns></returns>
        private ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem> GetSelectSystems(List<Guid> SystemGuid)
        {
            // Returns one entry per GUID, in input order; duplicate GUIDs give duplicate entries.
            // A GUID that matches no system in m_ProjectSystem makes FirstOrDefault return null,
            // and that null is still added.
            ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem> Result = new ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem>();
            VRFProject.OutdoorUnit.ProjectSystem sys;
                foreach (Guid item in SystemGuid)
                {
                    sys = project.m_ProjectSystem.FirstOrDefault(delegate (VRFProject.OutdoorUnit.ProjectSystem itemDel)
                    {
                        if (itemDel.m_GuidSelf == item)
                        {
                            return true;
                        }
                        return false;
                    });
                    Result.Add(sys);
                }
            return Result;
        }

        /// <summary>
        /// 获取导入的内外机
        /// </summary>
        private void GetUnits()
        {
            // Systems whose selector type is not VRF, RoofTop or Umatch add nothing to either
            // collection.
            foreach (ProjectSystem system in Systems)
            {
                if (system.m_SelectorType == SelectorType.VRF)
                {
                    #region VRF
                    int exitModelCount = 0;
                    // Each basic outdoor unit of a VRF system is counted under the key of model,
                    // system name and series ID. Example: system S1 with two basic units of model
                    // M gives one row with Counts 2; the same M in system S2 gives a second row.
                    foreach (VRFModel.OutdoorUnit.BasicUnit odu in system.m_ODUInfo.m_obBasicUnits)
                    {
                        exitModelCount = OutdoorUnits.Count(item => (item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == odu.m_iSeriesID));
                        // When no row has this key, a new row is added with Counts 1. Its Num is
                        // the collection size plus one, taken before the Add, so rows are numbered
                        // 1, 2, 3 in order of first appearance.
                        if (exitModelCount > 0)
                        {
                            ModelUnits modelcaps = OutdoorUnits.First(item => (item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == odu.m_iSeriesID));
                            int value = modelcaps.Counts;
                            // Only the count grows; the row keeps the GUID, frequency and customer
                            // model of the first unit that created it.
                            modelcaps.Counts = value + 1;
                        }
                        else
                        {
                            // Only ODUs whose series type is VALVAFEN5M_W are flagged as water units.
                            OutdoorUnits.Add(new ModelUnits()
                            {
                                m_SelectorType = system.m_SelectorType,
                                Counts = 1,
                                Guid_sys = odu.m_GuidSelf,
                                IsCheck = false,
                                Model = odu.m_strModel,
                                ModelCustomer = odu.m_strModelCustomer,
                                Frequence = odu.m_ElectricSource.Frequence.ToString(),
                                SystemName = system.m_ODUName,
                                Num = OutdoorUnits.Count + 1,
                                SeriesID = odu.m_iSeriesID,
                                IsVALVAFENWater = odu.m_ODUType.m_SeriesType == ODUSeriesType.Water ? true : false
                            });
                        }
                    }

                    // VRF indoor rows leave out the system name from both the key and the row, so
                    // SystemName stays null on them.
                    foreach (SystemIDU idu in system.m_SysIDU)
                    {
                        //新风机
                        if (idu.m_IDUInfo.m_IDUType == IDUType.FreshAir_D)
                        {
                            // FreshAir_D indoor units are skipped and never reach the report
                            // lists.
                            continue;
                        }
                        //一拖二
                        else if (idu.m_IDUInfo.m_IDUType == IDUType.AHU && idu.m_IDUInfo.m_strModel.Contains("+"))
                        {
                            // An AHU whose model contains '+' is split, and each part is counted
                            // as its own model. Example: model "A+B" with customer model "a+b"
                            // adds or increments row A (customer a) and row B (customer b). The
                            // customer string must split into at least as many parts as the model
                            // string, since model[i] is read for each i.
                            string[] arr = idu.m_IDUInfo.m_strModel.Split('+');
                            string[] model = idu.m_IDUInfo.m_strModelCustomer.Split('+');
                            for (int i = 0; i < arr.Count(); i++)
                            {
                                // Count and First run immediately, so the lambdas see the current
                                // value of i.
                                exitModelCount = IndoorUnits.Count(item => (item.Model == arr[i] && item.SeriesID == idu.m_IDUInfo.m_iSeriesID));
                                if (exitModelCount > 0)
                                {
                                    ModelUnits modelcaps = IndoorUnits.First(item => (item.Model == arr[i] && item.SeriesID == idu.m_IDUInfo.m_iSeriesID));
                                    int value = modelcaps.Counts;
                                    modelcaps.Counts = value + 1;
                                }
                                else
                                {
                                    ModelUnits m = new ModelUnits()
                                    {
                                        m_SelectorType = system.m_SelectorType,
                                        Counts = 1,
                                        Guid_sys = idu.m_GuidSelf,
                                        IsCheck = false,
                                        Model = arr[i],
                                        ModelCustomer = model[i],
                                        Num = IndoorUnits.Count + 1,
                                        Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                        SeriesID = idu.m_IDUInfo.m_iSeriesID,
                                        m_ParameterType = ParametersLogic.GetIDUParameterType(idu.m_IDUInfo.m_iSeriesID,SelectorType.VRF),
                                        m_IsMetric = idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric
                                    };
                                    // Assigned after the initializer because it reads
                                    // m.m_ParameterType; the interface list depends on that type
                                    // and on whether the series is metric.
                                    m.m_interfaceTypes = ParametersLogic.GetParameterInterfaces(m.m_ParameterType, idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                                    IndoorUnits.Add(m);
                                }
                            }
                        }
                        else
                        {
                            // Every other indoor type is counted whole, under the same
                            // model-and-series key.
                            exitModelCount = IndoorUnits.Count(item => (item.Model == idu.m_IDUInfo.m_strModel && item.SeriesID == idu.m_IDUInfo.m_iSeriesID));
                            if (exitModelCount > 0)
                            {
                                ModelUnits modelcaps = IndoorUnits.First(item => (item.Model == idu.m_IDUInfo.m_strModel && item.SeriesID == idu.m_IDUInfo.m_iSeriesID));
                                int value = modelcaps.Counts;
                                modelcaps.Counts = value + 1;
                            }
                            else
                            {
                                ModelUnits m = new ModelUnits()
                                {
                                    m_SelectorType = system.m_SelectorType,
                                    Counts = 1,
                                    Guid_sys = idu.m_GuidSelf,
                                    IsCheck = false,
                                    Model = idu.m_IDUInfo.m_strModel,
                                    ModelCustomer = idu.m_IDUInfo.m_strModelCustomer,
                                    Num = IndoorUnits.Count + 1,
                                    Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                    SeriesID = idu.m_IDUInfo.m_iSeriesID,
                                    m_ParameterType = ParametersLogic.GetIDUParameterType(idu.m_IDUInfo.m_iSeriesID, SelectorType.VRF),
                                    m_IsMetric = idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric
                                };
                                m.m_interfaceTypes = ParametersLogic.GetParameterInterfaces(m.m_ParameterType, idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                                IndoorUnits.Add(m);
                            }
                        }
                    }
                    #endregion

                }
                else if (system.m_SelectorType == SelectorType.RoofTop)
                {
                    #region VRF附件(组队机)
                    // A RoofTop system contributes one outdoor row, taken from m_ODUInfo itself
                    // rather than from its basic units.
                    BaseODUInfo info = system.m_ODUInfo;
                    int exitModelCount = 0;
                    exitModelCount = OutdoorUnits.Count(item => (item.Model == info.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == info.m_iSeriesID));
                    if (exitModelCount > 0)
                    {
                        ModelUnits modelcaps = OutdoorUnits.First(item => (item.Model == info.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == info.m_iSeriesID));
                        int value = modelcaps.Counts;
                        modelcaps.Counts = value + 1;
                    }
                    else
                    {
                        // RelativeUnitModel on a new row comes from the system's first indoor
                        // unit, so m_SysIDU must hold at least one entry here.
                        ModelUnits modelcaps = new ModelUnits()
                        {
                            m_SelectorType = system.m_SelectorType,
                            Counts = 1,
                            Guid_sys = info.m_GuidSelf,
                            IsCheck = false,
                            Model = info.m_strModel,
                            ModelCustomer = info.m_strModelCustomer,
                            Frequence = info.m_ElectricSource.Frequence.ToString(),
                            SystemName = system.m_ODUName,
                            Num = OutdoorUnits.Count + 1,
                            SeriesID = info.m_iSeriesID,
                            RelativeUnitModel = system.m_SysIDU[0].m_IDUInfo.m_strModel,
                            RelativeUnitModelCustomer = system.m_SysIDU[0].m_IDUInfo.m_strModelCustomer,
                        };
                        OutdoorUnits.Add(modelcaps);
                    }

                    // RoofTop indoor rows include the system name in their key, unlike VRF indoor
                    // rows, and get no parameter type or interface list.
                    foreach (SystemIDU item in system.m_SysIDU)
                    {
                        // Each indoor unit of a RoofTop system must be a UmatchIDU, since info1 is
                        // read right away. The row's RelativeUnitModel comes from the paired
                        // outdoor info in m_UmatchODUInfo.
                        UmatchIDU info1 = item.m_IDUInfo as UmatchIDU;
                        exitModelCount = IndoorUnits.Count(item1 => (item1.Model == info1.m_strModel && item1.SystemName == system.m_ODUName && item1.SeriesID == info1.m_iSeriesID));
                        if (exitModelCount > 0)
                        {
                            ModelUnits modelcaps = IndoorUnits.First(item1 => (item1.Model == info1.m_strModel && item1.SystemName == system.m_ODUName && item1.SeriesID == info1.m_iSeriesID));
                            int value = modelcaps.Counts;
                            modelcaps.Counts = value + 1;
                        }
                        else
                        {
                            ModelUnits modelcaps = new ModelUnits()
                            {
                                m_SelectorType = system.m_SelectorType,
                                Counts = 1,
                                Guid_sys = info1.m_GuidSelf,
                                IsCheck = false,
                                Model = info1.m_strModel,
                                ModelCustomer = info1.m_strModelCustomer,
                                Num = IndoorUnits.Count + 1,
                                Frequence = info1.m_ElectricSource.Frequence.ToString(),
                                SystemName = system.m_ODUName,
                                SeriesID = info1.m_iSeriesID,
                                RelativeUnitModel = info1.m_UmatchODUInfo.m_strModel,
                                RelativeUnitModelCustomer = info1.m_UmatchODUInfo.m_strModelCustomer
                            };
                            IndoorUnits.Add(modelcaps);
                        }
                    }

                    #endregion
                }
                else if (system.m_SelectorType == SelectorType.Umatch)
                {
                    #region 型机空调
                    // Umatch systems add indoor rows only, keyed by model, system name and series
                    // ID, with no parameter type or interface list.
                    foreach (SystemIDU item in system.m_SysIDU)
                    {
                        int exitModelCount2 = IndoorUnits.Count(itemDel => itemDel.Model == item.m_IDUInfo.m_strModel && itemDel.SystemName == system.m_ODUName && itemDel.SeriesID == item.m_IDUInfo.m_iSeriesID);
                        if (exitModelCount2 > 0)
                        {
                            ModelUnits modelcaps = IndoorUnits.First(itemDel => (itemDel.Model == item.m_IDUInfo.m_strModel && itemDel.SystemName == system.m_ODUName && itemDel.SeriesID == item.m_IDUInfo.m_iSeriesID));
                            int value = modelcaps.Counts;
                            modelcaps.Counts = value + 1;
                        }
                        else
                        {
                            ModelUnits m = new ModelUnits()
                            {
                                m_SelectorType = system.m_SelectorType,
                                Counts = 1,
                                Guid_sys = item.m_GuidSelf,
                                IsCheck = false,
                                Model = item.m_IDUInfo.m_strModel,
                                ModelCustomer = item.m_IDUInfo.m_strModelCustomer,
                                Num = IndoorUnits.Count + 1,
                                Frequence = item.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                SystemName = system.m_ODUName,
                                SeriesID = item.m_IDUInfo.m_iSeriesID,
                            };
                            IndoorUnits.Add(m);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 导出报告
        /// </summary>
        public void OutputReport()
        {
            // Only ticked rows are exported. ToList makes new lists, so the RemoveAll calls inside
            // SortUnit leave IndoorUnits and OutdoorUnits untouched.
            List<ModelUnits> idusByChoose = IndoorUnits.Where(item => item.IsCheck).ToList();
            List<ModelUnits> odusByChoose = OutdoorUnits.Where(item => item.IsCheck).ToList();
            // IsParameter is passed as true, so a Word file also goes into the per-report folder;
            // the returned path is discarded.
            CreateParameter(odusByChoose, idusByChoose, ReportName, ReportPath, true);
        }

        /// <summary>
        /// 产生报告方法
        /// </summary>
        /// <param name="ODUs">ODUs</param>
        /// <param name="IDUs">IDUs</param>
        /// <param name="reportName">文件名称</param>
        /// <param name="reportPath">文件夹路径</param>
        /// <returns>返回word文件位置</returns>
        public string CreateParameter(List<ModelUnits> ODUs, List<ModelUnits> IDUs, 
            string reportName, string reportPath,bool IsParameter)
        {
            project = ProjectHelper.GetCurrProject();
            string path = string.Empty;
            // Indoor rows are sorted with Type 0 and outdoor rows with Type 1, so Umatch rows are
            // kept only in the indoor list. SortUnit removes grouped rows from the lists it is
            // given, so the caller's lists are changed.
            List<ModelUnits> IDUList = SortUnit(IDUs,0);
            List<ModelUnits> ODUList = SortUnit(ODUs,1);
            // The tables are built from the sorted lists and kept in fields for the writers below.
            ReportIDUData = ParametersLogic.GetIDUParametersData(IDUList);
            ReportODUData = ParametersLogic.GetODUParametersData(ODUList);
            if (IsExcel)
            {
                // Excel output always goes into a subfolder named after the report, created if
                // missing. Example: reportPath Out and reportName P1 give
                // Out\P1\P1_Specifications.xls. If that file already exists, the name becomes
                // P1_Specifications_ plus a yyyy-MM-dd-HH-mm-ss timestamp, so the earlier file is
                // not overwritten.
                path = reportPath + "\\" + reportName;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                if (File.Exists(path + "\\" + reportName + "_Specifications.xls"))
                {
                    path = path + "\\" + reportName + "_Specifications_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".xls";
                }
                else
                {
                    path = path + "\\" + reportName + "_Specifications.xls";
                }
                // Two writers run on the same path in turn: first the table-based helper with the
                // IsParameter flag, then the V1_0 helper. The V1_0 helper gets the sorted lists by
                // ref, so any list it assigns is what the Word branch receives.
                NPOIHelper.ExprotParameterTable(ReportIDUData, ReportODUData, path, IsParameter);

                Model.ReportModel.V1_0.NPOIHelper.ExprotParameterTable(ParametersLogic, ref IDUList, ref ODUList, path);
            }

            if (IsWord)
            {
                // With IsParameter true, the Word file follows the same folder and timestamp rule
                // as Excel, using .doc. With it false, the file goes straight into reportPath and
                // no existing file of that name is checked for.
                if (IsParameter)
                {
                    path = reportPath + "\\" + reportName;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    if (File.Exists(path + "\\" + reportName + "_Specifications.doc"))
                    {
                        path = path + "\\" + reportName + "_Specifications_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".doc";
                    }
                    else
                    {
                        path = path + "\\" + reportName + "_Specifications.doc";
                    }
                }
                else
                {
                    path = reportPath + "\\" + reportName + "_Specifications.doc";
                }
                // As with Excel, two writers target the same .doc path one after the other.
                ExportWord.OutputParametersWord(ReportIDUData, ReportODUData, path, IsParameter);

                Model.ReportModel.V1_0.ExportWord.ExprotParameterTable(ParametersLogic, IDUList, ODUList, path);
            }

            // Returns the last path set: the .doc path when both formats are on, the .xls path
            // when only Excel is on, and an empty string when neither is.
            return path;
        }

        /// <summary>
        /// 排列多个系统的机器(VRF,AHU,VRF附件)
        /// </summary>
        /// <param name="UnitsList">UnitsList</param>
        /// <returns></returns>
        public List<ModelUnits> SortUnit(List<ModelUnits> UnitsList,int Type)
        {
            // Builds a new list grouped by selector type: VRF first, then RoofTop, then Umatch for
            // Type 0 only. FindAll keeps the original order within each group, and each copied
            // group is removed from UnitsList. Example: [Umatch a, VRF b, RoofTop c, VRF d] with
            // Type 0 gives [b, d, c, a] and leaves the input empty; with Type 1 it gives [b, d, c]
            // and leaves [a].
            List<ModelUnits> ListOrder = new List<ModelUnits>();
            ListOrder.AddRange(UnitsList.FindAll(item => item.m_SelectorType == SelectorType.VRF));//VRF部分排序
            UnitsList.RemoveAll(item => item.m_SelectorType == SelectorType.VRF);
            ListOrder.AddRange(UnitsList.FindAll(item => item.m_SelectorType == SelectorType.RoofTop));//VRF附件
            UnitsList.RemoveAll(item => item.m_SelectorType == SelectorType.RoofTop);
            if (Type == 0)
            {
                ListOrder.AddRange(UnitsList.FindAll(item => item.m_SelectorType == SelectorType.Umatch));//AHU部分排序
                UnitsList.RemoveAll(item => item.m_SelectorType == SelectorType.Umatch);
            }
            return ListOrder;
        }

        private void InitUniTypeList()
        {
            // A new list is made on each call, holding these three labels in this order.
            UniTypeList = new List<string>();
            UniTypeList.Add("ALL");
            UniTypeList.Add("VRF");
            UniTypeList.Add("RoofTop");
        }

    }

    //Customize List
    public class ModelUnits : BaseViewModel
    {
        Guid guid_sys = new Guid();
        bool isCheck = false;
        int num = 0;
        string systemName;
        string model;
        string modelCustomer;
        string relativeUnitModel;
        string relativeUnitModelCustomer;
        /// <summary>
        /// Starts at 0, but GetUnits sets 1 when it creates a row and adds 1 for each further unit
        /// with the same key.
        /// </summary>
        int counts = 0;
        string frequence;
        int seriesID = 0;
        bool isVALVAFENWater = false;
        private SelectorType _SelectorType;
        private ParameterType _ParameterType;
        /// <summary>
        /// Set only on VRF indoor rows; it stays null on every other row.
        /// </summary>
        private List<ParameterInterfaceType> _interfaceTypes;
        bool IsMetric = false;

        /// <summary>
        /// Set only on VRF outdoor rows; it stays false elsewhere.
        /// </summary>
        public bool IsVALVAFENWater
        {
            get { return isVALVAFENWater; }
            set { UpdateProperty(ref isVALVAFENWater, value, "IsVALVAFENWater"); }
        }

        public int SeriesID
        {
            get { return seriesID; }
            set { UpdateProperty(ref seriesID, value, "SeriesID"); }
        }

        /// <summary>
        /// 系统ID
        /// </summary>
        public Guid Guid_sys
        {
            // Filled with the GUID of the unit that first created the row (a basic outdoor unit, a
            // system indoor unit, a UmatchIDU or the RoofTop outdoor info). Later units with the
            // same key do not change it.
            get { return guid_sys; }
            set { UpdateProperty(ref  guid_sys, value, "Guid_sys"); }
        }

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsCheck
        {
            // OutputReport exports only rows where this is true; GetUnits creates every row
            // unticked.
            get { return isCheck; }
            set { UpdateProperty(ref  isCheck, value, "IsCheck"); }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int Num
        {
            get { return num; }
            set { UpdateProperty(ref  num, value, "Num"); }
        }

        /// <summary>
        /// 系统名称
        /// </summary>
        public string SystemName
        {
            // Left null on VRF indoor rows.
            get { return systemName; }
            set { UpdateProperty(ref  systemName, value, "SystemName"); }
        }

        /// <summary>
        /// 型号
        /// </summary>
        public string Model
        {
            get { return model; }
            set { UpdateProperty(ref  model, value, "Model"); }
        }

        /// <summary>
        /// 客户型号
        /// </summary>
        public string ModelCustomer
        {
            get { return modelCustomer; }
            set { UpdateProperty(ref  modelCustomer, value, "ModelCustomer"); }
        }

        /// <summary>
        /// 有效内机名
        /// </summary>
        public string RelativeUnitModel
        {
            // Set only on RoofTop rows: for the outdoor row from the system's first indoor unit,
            // and for indoor rows from the paired outdoor info.
            get { return relativeUnitModel; }
            set { UpdateProperty(ref  relativeUnitModel, value, "RelativeUnitModel"); }
        }

        /// <summary>
        /// 有效内机型号-像机商型号
        /// </summary>
        public string RelativeUnitModelCustomer
        {
            get { return relativeUnitModelCustomer; }
            set { UpdateProperty(ref  relativeUnitModelCustomer, value, "RelativeUnitModelCustomer"); }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Counts
        {
            get { return counts; }
            set { UpdateProperty(ref  counts, value, "Counts"); }
        }
        public string Frequence
        {
            // Holds the electric source frequency converted with ToString.
            get { return frequence; }
            set { UpdateProperty(ref  frequence, value, "Frequence"); }
        }

        /// <summary>
        /// 系统类型
        /// </summary>
        public SelectorType m_SelectorType
        {
            // SortUnit groups rows by this value.
            get { return _SelectorType; }
            set { UpdateProperty(ref _SelectorType, value, "m_SelectorType"); }
        }
        /// <summary>
        /// 参数类型
        /// </summary>
        public ParameterType m_ParameterType
        {
            // Set only on VRF indoor rows, from the series ID.
            get { return _ParameterType; }
            set { UpdateProperty(ref _ParameterType, value, "m_ParameterType"); }
        }
        /// <summary>
        /// 接口类型
        /// </summary>
        public List<ParameterInterfaceType> m_interfaceTypes
        {
            get { return _interfaceTypes; }
            set { UpdateProperty(ref _interfaceTypes, value, "m_interfaceTypes"); }
        }

        public bool m_IsMetric
        {
            get { return IsMetric; }
            // Every setter here passes its property's own name to UpdateProperty; here that is
            // m_IsMetric, not the backing field name IsMetric, so a rename must update both.
            set { UpdateProperty(ref IsMetric, value, "m_IsMetric"); }
        }


    }
}
