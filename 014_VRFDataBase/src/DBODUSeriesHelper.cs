/*
 * Loads outdoor-unit series and unit specifications from the database for an area and frequency,
 * caches them, and assembles BaseODUInfo and UmatchODU objects from lists of basic modules.
 * GetInstance hands out one shared instance and clears its series, Umatch, basic-unit and image
 * caches when the area or frequency changes. Public lookups call InitSeriesForArea lazily when a
 * cache is empty. That call reads OutdoorSeries, GetAllODUInfo reads each series' units, and
 * GetBasicODUInfo fills _dicBasicUnit with module data along the way, so the module cache is only
 * filled through unit loading. SetBaseODUInfo then either sums chosen modules for free-combination
 * series or copies a matching catalogue unit, with help from GetCombinedUnitModel,
 * GetODUMaxIDUCount and GetImageName.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.OEMConfigManager;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase.Interface;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFModel.Report;
using VRFSelectionCanvas;

namespace VRFDataBase
{
    /// <summary>
    /// Keeps one set of lookup caches for the current area and frequency and answers series,
    /// module, unit, size, power and image questions from them. Most caches start empty and are
    /// filled by the first lookup that needs them. Every SQL statement is built with string.Format:
    /// numbers and enum values are inserted directly, and strings go through EscapeSql. The reader
    /// callbacks passed to the executor map one row each, and several of them fill caches as a side
    /// effect instead of only returning a value.
    /// </summary>
    public class DBODUSeriesHelper : IDBODUSeriesHelper
    {
        /// <summary>
        /// Shared instance returned by GetInstance. It is created once and then reconfigured in
        /// place, not replaced, when a caller asks for a different area or frequency, so every
        /// holder of the reference sees the new settings and the cleared caches.
        /// </summary>
        private static DBODUSeriesHelper _DBODUSeriesHelper;
        /// <summary>
        /// Runs every query of this class. Query returns one mapped item per row, and QuerySingle
        /// returns one mapped value. Only the DI constructor sets it, so an instance built any
        /// other way has no executor.
        /// </summary>
        private readonly IDbExecutor _dbExecutor;

        /// <summary>
        /// Area used only by InitSeriesForArea. It is cast to int and matched as text against the
        /// AreaID column of OutdoorSeries.
        /// </summary>
        private Area _AreaID;
        /// <summary>
        /// Frequency that is cast to int and written into the Freq filter of every specification
        /// query, and into the Frequence1/Frequence2 filter of the series query. GetInstance
        /// changes it together with the area.
        /// </summary>
        private FrequenceType _Freq;
        private string ODUModelSort;

        /// <summary>
        /// 选型类型
        /// </summary>
        private SelectorType _SelectorType;
        public SelectorType m_SelectorType
        {
            get { return _SelectorType; }
            private set { _SelectorType = value; }
        }

        /// <summary>
        /// 区域
        /// </summary>
        public Area m_AreaID
        {
            get { return _AreaID; }
            private set { _AreaID = value; }
        }

        /// <summary>
        /// 频率
        /// </summary>
        public FrequenceType m_Freq
        {
            get { return _Freq; }
            private set { _Freq = value; }
        }

        public string m_ODUModelSort
        {
            get { return ODUModelSort; }
            set { ODUModelSort = value; }
        }

        #region clear on new projects

        /// <summary>
        /// VRF外机系列列表<系列标识，系列集合>
        /// </summary>
        private Dictionary<string, List<ODUSeries>> _dicODUSeries = new Dictionary<string, List<ODUSeries>>();
        /// <summary>
        /// Series grouped by SeriesFlag. Within each list a series ID appears only once, and the
        /// list follows ascending DisplayOrder of the query that added it. Most lookups treat Count
        /// == 0 as "not loaded yet" and then call InitSeriesForArea, so once any entry exists, the
        /// area is not loaded again until GetInstance clears the dictionary.
        /// </summary>
        public Dictionary<string, List<ODUSeries>> m_dicODUSeries
        {
            get { return _dicODUSeries; }
            private set { _dicODUSeries = value; }
        }

        /// <summary>
        /// 工作环境条件列表<工作环境ID,工作环境>
        /// </summary>
        private Dictionary<int, WorkingCondtion> _dicWorkingCondtion = new Dictionary<int, WorkingCondtion>();

        /// <summary>
        /// 缓存基础机组列表<机组系列ID, 基础机组列表集合>
        /// </summary>
        private Dictionary<int, List<BasicUnit>> _dicBasicUnit = new Dictionary<int, List<BasicUnit>>();

        /// <summary>
        /// 机组系列ID+容量对应机组可连接数查询结果：
        /// Key：机组系列ID+容量;
        /// Value：机组可连接数
        /// </summary>
        private Dictionary<MaxIDUCountInfo, int> _dicMaxIDUCount = new Dictionary<MaxIDUCountInfo, int>();

        /// <summary>
        /// VRF外机图片名称 Key：外机图片名，Value：图片
        /// </summary>
        private Dictionary<OutdoorSeriesImg, string> _dicOutdoorSeriesImg = new Dictionary<OutdoorSeriesImg, string>();

        /// <summary>
        /// 机组上视图
        /// </summary>
        private Dictionary<string, OutdoorTopView> _dicOutdoorTopView = new Dictionary<string, OutdoorTopView>();

        #endregion clear on new projects

        #region Umatch数据
        /// <summary>
        /// Umatch外机匹配备选外机信息
        /// </summary>
        private Dictionary<string, List<UmatchODU>> _UmatchOutInfo = new Dictionary<string, List<UmatchODU>>();
        /// <summary>
        /// Umatch outdoor units keyed by the indoor model they pair with. The Umatch branch of
        /// GetAllODUInfo fills it and GetUmatchOutInfo reads it. GetInstance clears it when the
        /// area or frequency changes.
        /// </summary>
        public Dictionary<string, List<UmatchODU>> m_UmatchOutInfo
        {
            get { return _UmatchOutInfo; }
            private set { _UmatchOutInfo = value; }
        }
        #endregion

        #region DI constructor — use DI container to create instances
        /// <summary>
        /// The only constructor that completes. The container supplies the executor, and area and
        /// frequency keep their default values until GetInstance assigns them.
        /// </summary>
        public DBODUSeriesHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
        }
        /// <summary>
        /// Throws InvalidOperationException. GetInstance reaches this constructor when
        /// AppServices.Provider is null, so the provider has to be set up before the first
        /// GetInstance call; otherwise that call throws instead of returning an instance.
        /// </summary>
        private DBODUSeriesHelper() { throw new InvalidOperationException("DBODUSeriesHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance()."); }
        private DBODUSeriesHelper(Area AreaID, FrequenceType Freq) { throw new InvalidOperationException("DBODUSeriesHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance()."); }

        /// <summary>
        /// Returns the shared instance set to the given area and frequency. The first call resolves
        /// it from the container and stores both values. A later call with the same pair returns it
        /// untouched. A different pair overwrites both values and clears the series, Umatch,
        /// basic-unit and image caches, so the next lookup reloads them. Working conditions, max
        /// indoor counts and top views are kept. Example: GetInstance(a, f) then GetInstance(b, f)
        /// empties m_dicODUSeries, and the next GetODUSeries call runs InitSeriesForArea for b.
        /// </summary>
        public static DBODUSeriesHelper GetInstance(Area AreaID, FrequenceType Freq)
        {
            if (_DBODUSeriesHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    // GetRequiredService builds the instance through the public constructor, so
                    // the executor comes from the same container.
                    _DBODUSeriesHelper = AppServices.Provider.GetRequiredService<DBODUSeriesHelper>();
                }
                else
                {
                    _DBODUSeriesHelper = new DBODUSeriesHelper();
                }
                _DBODUSeriesHelper.m_AreaID = AreaID;
                _DBODUSeriesHelper.m_Freq = Freq;
            }
            else if (_DBODUSeriesHelper.m_AreaID != AreaID || _DBODUSeriesHelper.m_Freq != Freq)
            {
                _DBODUSeriesHelper.m_AreaID = AreaID;
                _DBODUSeriesHelper.m_Freq = Freq;
                // Only these four caches are emptied. Their loaders depend on area or frequency
                // through m_AreaID or m_Freq.
                _DBODUSeriesHelper.m_dicODUSeries.Clear();
                _DBODUSeriesHelper.m_UmatchOutInfo.Clear();
                _DBODUSeriesHelper._dicBasicUnit.Clear();
                _DBODUSeriesHelper._dicOutdoorSeriesImg.Clear();
            }
            return _DBODUSeriesHelper;
        }
        #endregion DI constructor

        /// <summary>
        /// Doubles each single quote so a value can stand inside a '...' literal of the SQL text;
        /// for example a'b becomes a''b. Null stays null, and string.Format then writes it as an
        /// empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 私有方法

        /// <summary>
        /// Loads every displayed, non-obsolete VRF series of the area and frequency into
        /// m_dicODUSeries. For each row it also fetches the working condition and the full unit
        /// list through GetAllODUInfo, which in turn fills _dicBasicUnit with modules. A series
        /// whose row throws while being mapped is logged and left out, and so is a series whose
        /// unit list comes back empty. The method only adds entries and never clears, so running it
        /// again keeps existing entries and skips series IDs already listed under their flag.
        /// </summary>
        private void InitSeriesForArea(Area area, FrequenceType Freq)
        {
            int iArea = (int)area;
            string strAreaQuery = "";

            // Only the pass with temp == 0 builds and runs a query; the second pass does no work.
            for (int temp = 0; temp < 2; temp++)
            {
                if (temp == 0)//input
                {
                    // The area number is matched as a substring of the AreaID text. The frequency
                    // may appear in either power-supply column. Names containing -u are excluded,
                    // and only rows with IsObSolete 0 and a non-zero IsDisplay are read.
                    strAreaQuery = string.Format("select * from OutdoorSeries where AreaID like '%{0}%' and (Frequence1={1} or Frequence2={1} ) and SeriesName not like '%-u%' and IsObSolete=0 and IsDisplay<>0",
                        iArea, (int)Freq);
                    var ltODUSeries = _dbExecutor.Query(strAreaQuery, reader =>
                        {
                            try
                            {
                                ODUSeries ODUSeriesItem = new ODUSeries();

                                ODUSeriesItem.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                ODUSeriesItem.m_strSeriesName = reader["SeriesName"].ToString();
                                ODUSeriesItem.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                                ODUSeriesItem.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                                ODUSeriesItem.m_MaxCombinaCapa = Convert.ToInt32(reader["MaxCombinaCapa"].ToString());
                                ODUSeriesItem.m_FreeCombination = reader["FreeCombination"].ToString().ToBooleanForDB();
                                ODUSeriesItem.m_CadGroup = reader["CadGroup"].ToString();
                                ODUSeriesItem.m_Priority = Convert.ToInt32(reader["Priority"].ToString());
                                ODUSeriesItem.m_ModuleCount = Convert.ToInt32(reader["ModuleCount"].ToString());
                                ODUSeriesItem.m_IsMultiSeriesSelection = reader["IsMultiSeriesSelection"].ToString().ToBooleanForDB();
                                // CombinationSeriesID holds series IDs separated by ';'. Pieces
                                // that do not parse as Int32 are skipped, so '12;15;' yields 12
                                // and 15 and the empty tail adds nothing.
                                if (ODUSeriesItem.m_IsMultiSeriesSelection)
                                {
                                    var szMultiSeriesList = reader["CombinationSeriesID"].ToString();
                                    var szMultiSeries = szMultiSeriesList.Split(';');

                                    foreach (var seriesID in szMultiSeries)
                                    {
                                        int iSeries = 0;
                                        if (Int32.TryParse(seriesID, out iSeries))
                                        {
                                            ODUSeriesItem.m_MultiSeriesList.Add(iSeries);
                                        }
                                    }
                                }
                                // Both power supplies of the series are read. Frequence and Phase
                                // must parse as integers, or the whole row falls into the catch
                                // below and the series is dropped.
                                ODUSeriesItem.m_ElectricSource1 = new ElectricSource
                                {
                                    Voltage = reader["Voltage1"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase1"].ToString())
                                };
                                ODUSeriesItem.m_ElectricSource2 = new ElectricSource
                                {
                                    Voltage = reader["Voltage2"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase2"].ToString())
                                };
                                ODUSeriesItem.m_Refrigerant = reader["Refrigerant"].ToString();
                                ODUSeriesItem.m_strPressureRange = reader["PressureRange"].ToString();

                                //机组系列信息（功能形式，室外单元送风方向，是否转换冷煤，制冷剂类型，是否有热水类）
                                ODUSeriesItem.m_ODUType = new ODUType()
                                {
                                    m_ValvafenGenerationNum = (ValvafenGenerationNum)(Convert.ToInt32(reader["ValvafenGenerationNum"].ToString())),
                                    m_FuncType = (FuncType)(Convert.ToInt32(reader["FuncType"].ToString())),
                                    m_SeriesType = (ODUSeriesType)(Convert.ToInt32(reader["SeriesType"].ToString())),
                                    m_OutWindOrentation = (OutWindOrentation)(Convert.ToInt32(reader["OutWindOrentation"].ToString())),
                                    IsTransRefrigerant = reader["IsTransRefrigerant"].ToString().ToBooleanForDB(),
                                    m_RefrigerantType = (RefrigerantType)(Convert.ToInt32(reader["RefrigerantType"].ToString())),
                                    m_IsHotWater = reader["IsHotWater"].ToString().ToBooleanForDB(),
                                    m_TCL = Convert.ToDouble(reader["TCL"].ToString()),
                                    m_IsSSVBulitIn = reader["IsStandardBlockValve"].ToString().ToBooleanForDB(),
                                    m_StandardSSV = String.IsNullOrEmpty(reader["StandardSSV"].ToString()) ? 0 : Convert.ToInt32(reader["StandardSSV"].ToString()),
                                    m_SSVGroup = reader["SSVGroup"].ToString(),
                                    m_SelectorType = SelectorType.VRF,
                                    m_MaxIDUConutType = (OduMaxIDUConutType)Convert.ToInt32(reader["OduMaxIDUConutType"].ToString()),
                                    m_IsMetric = !reader["IsImperial"].ToString().ToBooleanForDB(),
                                    m_IsSupportCanvas = reader["IsSupportCanvas"].ToString().ToBooleanForDB(),
                                    m_ImageGroup = Convert.ToInt32(reader["ImageGroup"].ToString()),
                                    m_IsFresh = reader["IsFreshAir"].ToString().ToBooleanForDB(),
                                    m_IsERV = reader["IsERV"].ToString().ToBooleanForDB(),
                                    m_IsXR = reader["IsXRZ"].ToString().ToBooleanForDB()
                                };
                                // All six date fields depend on m_IsFresh alone. When it is false
                                // each one is '-', and otherwise the raw column text is copied,
                                // including the ERV and XRZ columns.
                                ODUSeriesItem.FreshDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["FreshDate"].ToString();
                                ODUSeriesItem.ODU_FreshDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_FreshDate"].ToString();
                                ODUSeriesItem.ERVDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ERVDate"].ToString();
                                ODUSeriesItem.ODU_ERVDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_ERVDate"].ToString();
                                ODUSeriesItem.XRZDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["XRZDate"].ToString();
                                ODUSeriesItem.ODU_XRZDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_XRZDate"].ToString();

                                //工作环境范围的获取
                                int iWorkingConditionID = Convert.ToInt32(reader["WorkingConditionID"].ToString());
                                // Working conditions are cached by ID, so series that share an ID
                                // trigger one query between them.
                                ODUSeriesItem.m_WorkingCondtion = GetODUWorkingCondition(iWorkingConditionID);

                                ODUSeriesItem.m_PipingSysType = (PipingSysType)Convert.ToInt32(reader["PipingSysType"].ToString());
                                ODUSeriesItem.m_SeriesUnitModel = reader["UnitModel"].ToString();
                                ODUSeriesItem.m_SeriesUnitModelCustomer = reader["UnitModelCustomer"].ToString();
                                // The unit catalogue is read in the series' own unit system.
                                // m_ODUType must be set before this call because GetAllODUInfo
                                // reads the selector type, image group and max-indoor count type
                                // from it. This call runs further queries for each unit and module
                                // and fills _dicBasicUnit.
                                ODUSeriesItem.m_ltODU = GetAllODUInfo(ODUSeriesItem.m_ODUType.m_IsMetric, ODUSeriesItem);
                                ODUSeriesItem.m_UnableCombinedModules = reader["UnableCombinedModules"].ToString();

                                // A series with no displayable unit for the current frequency is
                                // dropped by returning null; the null is filtered out below.
                                if (ODUSeriesItem.m_ltODU.Count == 0)
                                {
                                    return null;
                                }
                                return ODUSeriesItem;
                            }
                            catch (Exception ex)
                            {
                                // A conversion failure anywhere in this row, for example a
                                // non-numeric DisplayOrder, logs the exception and drops only this
                                // series. The other rows are still mapped.
                                VRFHelper.Logger.Log(LogType.Error, ex);
                                return null;
                            }

                        });

                    var ltQuery = ltODUSeries.Where(s => s != null).ToList();

                    // Series are grouped by SeriesFlag in ascending DisplayOrder, so each flag's
                    // list keeps that order. A series whose ID is already in its flag's list is
                    // not added twice. That matters when entries were merged earlier by
                    // GetObsoletedSeries.
                    foreach (ODUSeries Series in ltQuery.OrderBy(p => p.m_iDisplayOrder).ToList())
                    {
                        if (!m_dicODUSeries.Keys.Contains(Series.m_strSeriesFlag))
                        {
                            m_dicODUSeries.Add(Series.m_strSeriesFlag, new List<ODUSeries>() { Series });
                        }
                        else
                        {
                            List<ODUSeries> existODUSeries = m_dicODUSeries[Series.m_strSeriesFlag];
                            bool bIsSeriesDisplay = existODUSeries.Any(item => item.m_iSeriesID == Series.m_iSeriesID);
                            if (!bIsSeriesDisplay)
                            {
                                existODUSeries.Add(Series);
                                m_dicODUSeries[Series.m_strSeriesFlag] = existODUSeries;
                            }
                        }
                    }
                }
            }
        }

        #endregion 私有方法

        /// <summary>
        /// Reads one series by ID. Area, frequency and IsDisplay are not filtered, but IsObSolete=0
        /// and the -u name rule still apply. The series is merged into m_dicODUSeries so later
        /// lookups by flag or ID find it. Unlike InitSeriesForArea, a series with an empty unit
        /// list is kept. Returns the first mapped series, or null when no row matched or mapping
        /// failed.
        /// </summary>
        public ODUSeries GetObsoletedSeries(int seriesId, SelectorType SelectorType)
        {
            List<ODUSeries> ltODUSeries = new List<ODUSeries>();
            string strAreaQuery = "";

            if (SelectorType == SelectorType.VRF)
            {
                strAreaQuery = string.Format(
                    "select * from OutdoorSeries where IsObSolete=0 and SeriesName not like '%-u%' and SeriesID = {0}", seriesId);
            }
            if (SelectorType == SelectorType.Umatch)
            {
                strAreaQuery = string.Format(
                                  "select * from OutdoorSeries_Umatch where SeriesID = {0}", seriesId);
            }

            var ltQuery = _dbExecutor.Query(strAreaQuery,
                reader =>
                {
                    #region 设置VRF外机的相关数据
                    if (SelectorType == SelectorType.VRF)
                    {
                        try
                        {
                            ODUSeries ODUSeriesItem = new ODUSeries();

                            ODUSeriesItem.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                            ODUSeriesItem.m_strSeriesName = reader["SeriesName"].ToString();
                            ODUSeriesItem.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                            ODUSeriesItem.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                            ODUSeriesItem.m_MaxCombinaCapa = Convert.ToInt32(reader["MaxCombinaCapa"].ToString());
                            ODUSeriesItem.m_FreeCombination = reader["FreeCombination"].ToString().ToBooleanForDB();
                            ODUSeriesItem.m_Priority = Convert.ToInt32(reader["Priority"].ToString());
                            ODUSeriesItem.m_ModuleCount = Convert.ToInt32(reader["ModuleCount"].ToString());
                            ODUSeriesItem.m_IsMultiSeriesSelection = reader["IsMultiSeriesSelection"].ToString().ToBooleanForDB();
                            if (ODUSeriesItem.m_IsMultiSeriesSelection)
                            {
                                var szMultiSeriesList = reader["CombinationSeriesID"].ToString();
                                var szMultiSeries = szMultiSeriesList.Split(';');

                                foreach (var seriesID in szMultiSeries)
                                {
                                    int iSeries = 0;
                                    if (Int32.TryParse(seriesID, out iSeries))
                                    {
                                        ODUSeriesItem.m_MultiSeriesList.Add(iSeries);
                                    }
                                }
                            }
                            ODUSeriesItem.m_ElectricSource1 = new ElectricSource
                            {
                                Voltage = reader["Voltage1"].ToString(),
                                Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                                Phase = Convert.ToInt32(reader["Phase1"].ToString())
                            };
                            ODUSeriesItem.m_ElectricSource2 = new ElectricSource
                            {
                                Voltage = reader["Voltage2"].ToString(),
                                Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                                Phase = Convert.ToInt32(reader["Phase2"].ToString())
                            };
                            ODUSeriesItem.m_Refrigerant = reader["Refrigerant"].ToString();
                            ODUSeriesItem.m_strPressureRange = reader["PressureRange"].ToString();

                            //机组系列信息（功能形式，室外单元送风方向，是否转换冷煤，制冷剂类型，是否有热水类）
                            ODUSeriesItem.m_ODUType = new ODUType()
                            {
                                m_ValvafenGenerationNum = (ValvafenGenerationNum)(Convert.ToInt32(reader["ValvafenGenerationNum"].ToString())),
                                m_FuncType = (FuncType)(Convert.ToInt32(reader["FuncType"].ToString())),
                                m_SeriesType = (ODUSeriesType)(Convert.ToInt32(reader["SeriesType"].ToString())),
                                m_OutWindOrentation = (OutWindOrentation)(Convert.ToInt32(reader["OutWindOrentation"].ToString())),
                                IsTransRefrigerant = reader["IsTransRefrigerant"].ToString().ToBooleanForDB(),
                                m_RefrigerantType = (RefrigerantType)(Convert.ToInt32(reader["RefrigerantType"].ToString())),
                                m_IsHotWater = reader["IsHotWater"].ToString().ToBooleanForDB(),
                                m_TCL = Convert.ToDouble(reader["TCL"].ToString()),
                                m_IsSSVBulitIn = reader["IsStandardBlockValve"].ToString().ToBooleanForDB(),
                                m_StandardSSV = String.IsNullOrEmpty(reader["StandardSSV"].ToString()) ? 0 : Convert.ToInt32(reader["StandardSSV"].ToString()),
                                m_SSVGroup = reader["SSVGroup"].ToString(),
                                m_SelectorType = SelectorType.VRF,
                                //判断室外侧机组可连接室内机的数量
                                m_MaxIDUConutType = (OduMaxIDUConutType)Convert.ToInt32(reader["OduMaxIDUConutType"].ToString()),
                                m_IsMetric = !reader["IsImperial"].ToString().ToBooleanForDB(),
                                m_IsSupportCanvas = reader["IsSupportCanvas"].ToString().ToBooleanForDB(),
                                m_ImageGroup = Convert.ToInt32(reader["ImageGroup"].ToString()),
                                m_IsFresh = reader["IsFreshAir"].ToString().ToBooleanForDB(),
                                m_IsERV = reader["IsERV"].ToString().ToBooleanForDB(),
                                m_IsXR = reader["IsXRZ"].ToString().ToBooleanForDB()
                            };

                            ODUSeriesItem.FreshDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["FreshDate"].ToString();
                            ODUSeriesItem.ODU_FreshDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_FreshDate"].ToString();
                            ODUSeriesItem.ERVDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ERVDate"].ToString();
                            ODUSeriesItem.ODU_ERVDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_ERVDate"].ToString();
                            ODUSeriesItem.XRZDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["XRZDate"].ToString();
                            ODUSeriesItem.ODU_XRZDate = ODUSeriesItem.m_ODUType.m_IsFresh == false ? "-" : reader["ODU_XRZDate"].ToString();
                            //工作环境范围的获取
                            int iWorkingConditionID = Convert.ToInt32(reader["WorkingConditionID"].ToString());
                            ODUSeriesItem.m_WorkingCondtion = GetODUWorkingCondition(iWorkingConditionID);

                            ODUSeriesItem.m_PipingSysType = (PipingSysType)Convert.ToInt32(reader["PipingSysType"].ToString());
                            ODUSeriesItem.m_SeriesUnitModel = reader["UnitModel"].ToString();
                            ODUSeriesItem.m_SeriesUnitModelCustomer = reader["UnitModelCustomer"].ToString();
                            ODUSeriesItem.m_ltODU = GetAllODUInfo(ODUSeriesItem.m_ODUType.m_IsMetric, ODUSeriesItem);
                            ODUSeriesItem.m_UnableCombinedModules = reader["UnableCombinedModules"].ToString();

                            return ODUSeriesItem;
                        }
                        catch (Exception ex)
                        {
                            VRFHelper.Logger.Log(LogType.Error, ex);
                            return null;
                        }

                    }
                    #endregion

                    // Rows read for any selector other than VRF map to null and are filtered out,
                    // so a Umatch request ends with a null result.
                    return null;
                });

            ltODUSeries = ltQuery.Where(s => s != null).ToList();

            // The area is loaded before the merge. If the merged series were inserted first, the
            // cache would no longer be empty and InitSeriesForArea would never run for the rest of
            // the area.
            if (m_dicODUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            foreach (var s in ltODUSeries.OrderBy(p => p.m_iDisplayOrder).ToList())
            {
                if (!m_dicODUSeries.Keys.Contains(s.m_strSeriesFlag))
                {
                    m_dicODUSeries.Add(s.m_strSeriesFlag, new List<ODUSeries>() { s });
                }
                // The series is appended to the flag's list unless its ID is already listed there.
                else if (!m_dicODUSeries[s.m_strSeriesFlag].Any(item => item.m_iSeriesID == s.m_iSeriesID))
                {
                    m_dicODUSeries[s.m_strSeriesFlag].Add(s);
                }
            }

            return ltODUSeries.Count > 0 ? ltODUSeries[0] : null;
        }

        /// <summary>
        /// 获取多联机机组可组合的基础机组
        /// </summary>
        /// <param name="MainSeriesID"></param>
        /// <param name="PrimarySeriesID"></param>
        /// <returns></returns>
        public List<CapaRange> GetMultiSeriesBasicUnits(int MainSeriesID, int PrimarySeriesID)
        {
            // Returns the capacity ranges (CapaMin to CapaMax) that ODUMultiSeriesCombine lists
            // for a main and primary series pair, one range per row. When nothing matches, the
            // caller gets an empty list, never null, and an error is logged naming both IDs.
            List<CapaRange> ltBasicUnit = new List<CapaRange>();

            string strAreaQuery = string.Format("select * from ODUMultiSeriesCombine where MainSeriesID={0} and PrimarySeriesID={1}", MainSeriesID, PrimarySeriesID);
            List<CapaRange> ltQuery = _dbExecutor.Query(strAreaQuery, reader =>
                new CapaRange
                {
                    low = Convert.ToDouble(reader["CapaMin"].ToString()),
                    high = Convert.ToDouble(reader["CapaMax"].ToString())
                });

            if (ltQuery.Count > 0)
            {
                ltBasicUnit.AddRange(ltQuery);
            }
            else
            {
                VRFHelper.Logger.Log(LogType.Error, "系列" + MainSeriesID + "+" + PrimarySeriesID + "找不到数值");
            }
            return ltBasicUnit;
        }

        /// <summary>
        /// 获取外机系列标识下所有系列的基础机组
        /// </summary>
        /// <param name="SeriesFlag"></param>
        /// <param name="bAll"></param>
        /// <returns></returns>
        public List<BasicUnit> GetBasicUnits(string SeriesFlag, bool bAll)
        {
            // Collects the modules of every series under the flag through the per-series overload,
            // then removes repeats with Distinct, which uses BasicUnit's equality. An unknown flag
            // logs a warning and returns an empty list. On an exception, whatever was collected so
            // far is returned after logging.
            List<BasicUnit> ltBasicUnit = new List<BasicUnit>();
            try
            {
                if (m_dicODUSeries.Count == 0)
                {
                    InitSeriesForArea(m_AreaID, m_Freq);
                }

                if (m_dicODUSeries.Keys.Contains(SeriesFlag))
                {
                    List<ODUSeries> ltODUSeries = m_dicODUSeries[SeriesFlag];
                    foreach (ODUSeries Series in ltODUSeries)
                    {
                        List<BasicUnit> ltSeriesUnit = GetBasicUnits(SeriesFlag, Series.m_iSeriesID, bAll);
                        ltBasicUnit.AddRange(ltSeriesUnit);
                    }
                    ltBasicUnit = ltBasicUnit.Distinct().ToList();
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Warn, "GetODUSeries(): 获取不到对应外机系列标识的外机系列集合");
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return ltBasicUnit;
        }

        /// <summary>
        /// 获取室内机型对应的Umatch外机
        /// </summary>
        /// <param name="oduList"></param>
        /// <param name="iduModel"></param>
        public void GetUmatchOutInfo(ObservableCollection<UmatchODU> oduList, string iduModel)
        {
            // Appends the cached Umatch units for the indoor model to oduList without clearing it
            // first. m_UmatchOutInfo is only filled while Umatch series units are loaded, so an
            // unknown model, or a cache never filled for it, adds nothing.
            if (m_dicODUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            if (m_UmatchOutInfo.Keys.Contains(iduModel))
            {
                foreach (UmatchODU odu in m_UmatchOutInfo[iduModel])
                {
                    oduList.Add(odu);
                }
            }
        }

        /// <summary>
        /// 获取外机系列列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<ODUSeries>> GetAllODUSeriesForCurrArea()
        {
            // Returns the cache dictionary itself. Changes a caller makes to it or to its lists
            // change what every other lookup sees.
            if (m_dicODUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            return m_dicODUSeries;
        }

        public List<ODUSeries> GetODUSeries(string SeriesFlag)
        {
            // Returns the cached list itself for the flag. A flag not loaded for the current area
            // logs a warning and returns null.
            if (m_dicODUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            if (m_dicODUSeries.Keys.Contains(SeriesFlag))
            {
                return m_dicODUSeries[SeriesFlag];
            }
            else
            {
                VRFHelper.Logger.Log(LogType.Warn, "GetODUSeries(): 获取不到对应外机系列标识的外机系列集合");
                return null;
            }
        }

        public string GetSeriesName(int id)
        {
            // Searches every flag's list for the first series with the ID; which flag is searched
            // first follows dictionary enumeration order. Returns string.Empty when no series
            // matches.
            if (m_dicODUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            foreach (string key in m_dicODUSeries.Keys)
            {
                ODUSeries item = m_dicODUSeries[key].FirstOrDefault(r => r.m_iSeriesID == id);
                if (item != null)
                {
                    return item.m_strSeriesName;
                }
            }
            return string.Empty;
        }

        public List<BasicUnit> GetBasicUnits(string SeriesFlag, int SeriesID, bool bAll)
        {
            List<BasicUnit> ltBasicUnit = new List<BasicUnit>();
            try
            {
                // _dicBasicUnit.Count serves as the "loaded" test because this cache is only
                // filled while series units are loaded.
                if (_dicBasicUnit.Count == 0)
                {
                    InitSeriesForArea(m_AreaID, m_Freq);
                }

                if (_dicBasicUnit.Keys.Contains(SeriesID))
                {
                    // The cached modules are copied into a new list, so callers can change the
                    // returned list without touching the cache; the BasicUnit objects themselves
                    // are shared.
                    ltBasicUnit.AddRange(_dicBasicUnit[SeriesID]);

                    if (!bAll)
                    {
                        ODUSeries Series = GetODUSeries(SeriesFlag, SeriesID);
                        var Limitations = Series.m_UnableCombinedModules.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }
                else
                {
                    // A series ID with no cached modules logs a warning and returns an empty list.
                    VRFHelper.Logger.Log(LogType.Warn, "GetODUSeries(): 获取不到对应外机系列标识的外机系列集合");
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);

            }
            return ltBasicUnit;
        }

        /// <summary>
        /// Resolves a series by flag and ID. If the flag has exactly one series, that series is
        /// returned whatever SeriesID was passed. With several series, the matching ID is used; a
        /// miss logs a warning and yields a blank ODUSeries. An unknown flag also yields a blank
        /// ODUSeries, so callers never get null and read default field values instead.
        /// </summary>
        public ODUSeries GetODUSeries(string SeriesFlag, int SeriesID)
        {
            ODUSeries Series = new ODUSeries();
            // The load check uses the module cache, as in the per-series GetBasicUnits.
            if (_dicBasicUnit.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            if (m_dicODUSeries.Keys.Contains(SeriesFlag))
            {
                List<ODUSeries> ltODUSeries = m_dicODUSeries[SeriesFlag];
                if (ltODUSeries.Count == 1)
                {
                    Series = ltODUSeries[0];
                }
                else
                {
                    Series = ltODUSeries.FirstOrDefault(item => item.m_iSeriesID == SeriesID);
                    if (Series == null)
                    {
                        Series = new ODUSeries();
                        string str = string.Format("GetODUSeries(): 获取不到对应外机系列标识{0}的外机系列", SeriesID);
                        VRFHelper.Logger.Log(LogType.Warn, str);
                    }
                }
            }
            return Series;
        }

        public ODUSeries GetODUSeries_BySeriesId(int seriesId)
        {
            try
            {
                // Scans all flags for the first series with the ID. The ok flag stops the outer
                // loop once a match is found. If nothing matches, the blank ODUSeries created here
                // is returned, so callers never get null.
                var Series = new ODUSeries();
                if (_dicBasicUnit.Count == 0)
                    InitSeriesForArea(m_AreaID, m_Freq);

                bool ok = false;
                foreach (var kv in m_dicODUSeries)
                {
                    if (ok) break;
                    foreach (var o in kv.Value)
                    {
                        if (o.m_iSeriesID == seriesId)
                        {
                            Series = o;
                            ok = true;
                            break;
                        }
                    }
                }
                return Series;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 利用系列标识和系列ID获取系列的PipingSysType
        /// </summary>
        /// <param name="SeriesFlag"></param>
        /// <param name="SeriesID"></param>
        /// <returns></returns>
        public PipingSysType GetODUSeriesPipingSysType(string SeriesFlag, int SeriesID)
        {
            // GetODUSeries returns a blank series on a miss, so an unknown flag or ID yields the
            // default PipingSysType rather than an exception.
            ODUSeries odu = GetODUSeries(SeriesFlag, SeriesID);
            return odu.m_PipingSysType;
        }

        /// <summary>
        /// 用已知的机型来查找其PipingSysType
        /// </summary>
        /// <param name="SeriesFlag"></param>
        /// <param name="SeriesID"></param>
        /// <param name="ODU"></param>
        /// <returns></returns>
        public PipingSysType GetODUSeriesPipingSysType(string SeriesFlag, int SeriesID, BaseODUInfo ODU)
        {
            ODUSeries odu = GetODUSeries(SeriesFlag, SeriesID);
            var type = odu.m_PipingSysType;
            // Only HP_C is refined further, using the concrete unit's series ID and model; every
            // other type is returned as stored on the series.
            if (type == PipingSysType.HP_C) return GetODU_C1_C2_PipingSysType(ODU);
            else return type;
        }

        /// <summary>
        /// D3判C1/C2
        /// </summary>
        /// <param name="ODU"></param>
        /// <returns></returns>
        public PipingSysType GetODU_C1_C2_PipingSysType(BaseODUInfo ODU)
        {
            // Chooses a sub-type from the unit's series ID and substrings of its factory model.
            // Example: series 21 with a model containing -121WL gives HP_C_1, series 84 with
            // -335WL gives HP_C_2, and series 85 with -160WL gives HP_C_3. Cases 21 and 74 share
            // one rule. Any other series, or a listed series whose model has none of its
            // substrings, falls through to HP_C.
            switch (ODU.m_iSeriesID)
            {
                case 3:
                    if (ODU.m_strModel.Contains("-80WL") || ODU.m_strModel.Contains("-100WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 8:
                    if (ODU.m_strModel.Contains("-24WL") || ODU.m_strModel.Contains("-28WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 21:
                case 74:
                    if (ODU.m_strModel.Contains("-80WL") || ODU.m_strModel.Contains("-100WL") || ODU.m_strModel.Contains("-121WL") || ODU.m_strModel.Contains("-141WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 34:
                    if (ODU.m_strModel.Contains("-80WL") || ODU.m_strModel.Contains("-100WL") || ODU.m_strModel.Contains("-121WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 10:
                    if (ODU.m_strModel.Contains("-80WL") || ODU.m_strModel.Contains("-100WL") || ODU.m_strModel.Contains("-120WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 53:
                    if (ODU.m_strModel.Contains("-80WL") || ODU.m_strModel.Contains("-100WL") || ODU.m_strModel.Contains("-120WL") || ODU.m_strModel.Contains("-140WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 70:
                    if (ODU.m_strModel.Contains("-120WL") || ODU.m_strModel.Contains("-140WL") || ODU.m_strModel.Contains("-160WL"))
                        return PipingSysType.HP_C_1;
                    break;
                case 84:
                    if (ODU.m_strModel.Contains("-280WL") || ODU.m_strModel.Contains("-335WL"))
                        return PipingSysType.HP_C_2;
                    break;
                case 85:
                    if (ODU.m_strModel.Contains("-160WL"))
                        return PipingSysType.HP_C_3;
                    break;
            }
            return PipingSysType.HP_C;
        }

        /// <summary>
        /// Builds the outdoor unit object for a chosen module list. The result is a UmatchODU when
        /// SelectorType is Umatch and a BaseODUInfo otherwise. isCanvas is stored on the result in
        /// both branches, including the placeholder case.
        /// </summary>
        public BaseODUInfo GetBaseODUInfoByBasicUnits(string SeriesFlag, int SeriesID,
            List<BasicUnit> ltBasicUnit, bool isCanvas, SelectorType SelectorType = SelectorType.VRF, string iduModel = "")
        {
            #region Umatch外机的拼接
            if (SelectorType == SelectorType.Umatch)
            {
                UmatchODU ODUInfo = new UmatchODU();
                ODUInfo.m_strSeriesFlag = SeriesFlag;
                ODUInfo.m_iSeriesID = SeriesID;

                // An empty module list gives a placeholder with '-' names and the FailedUnit
                // image. Otherwise SetBaseODUInfo copies the catalogue unit paired with iduModel.
                if (ltBasicUnit.Count == 0)
                {
                    ODUInfo.m_strModel = "-";
                    ODUInfo.m_strModelCustomer = "-";
                    ODUInfo.m_strComponents = "-";
                    ODUInfo.m_strComponentsCustomer = "-";
                    ODUInfo.m_strImgName = "FailedUnit";
                }
                else
                {
                    ODUSeries Series = GetODUSeries(SeriesFlag, SeriesID);
                    ODUInfo = SetBaseODUInfo(ODUInfo, Series, ltBasicUnit, iduModel);
                }
                ODUInfo.m_IsCanvas = isCanvas;
                return ODUInfo;
            }
            #endregion
            #region VRF外机的拼接
            else//VRF机型拼接
            {
                BaseODUInfo ODUInfo = new BaseODUInfo();
                ODUInfo.m_strSeriesFlag = SeriesFlag;
                ODUInfo.m_iSeriesID = SeriesID;
                // IsMetric is first taken from the series found by ID. For free-combination
                // series, SetBaseODUInfo later overwrites it from the modules.
                ODUInfo.IsMetric = GetODUSeries_BySeriesId(SeriesID).m_ODUType.m_IsMetric;

                // Same placeholder rule as the Umatch branch: no modules means '-' fields and the
                // FailedUnit image, with no series lookup.
                if (ltBasicUnit.Count == 0)
                {
                    ODUInfo.m_strModel = "-";
                    ODUInfo.m_strModelCustomer = "-";
                    ODUInfo.m_strComponents = "-";
                    ODUInfo.m_strComponentsCustomer = "-";
                    ODUInfo.m_strImgName = "FailedUnit";
                }
                else
                {
                    ODUSeries Series = GetODUSeries(SeriesFlag, SeriesID);
                    ODUInfo = SetBaseODUInfo(ODUInfo, Series, ltBasicUnit);
                }
                ODUInfo.m_IsCanvas = isCanvas;
                return ODUInfo;
            }
            #endregion
        }

        /// <summary>
        /// 通过自由组合型外机系列，获取外机的所有信息
        /// </summary>
        /// <param name="Series"></param>
        /// <param name="ODUInfo"></param>
        /// <param name="ltBasicUnit"></param>
        /// <returns></returns>
        private BaseODUInfo SetBaseODUInfo(BaseODUInfo ODUInfo, ODUSeries Series, List<BasicUnit> ltBasicUnit)
        {
            // Fills ODUInfo in place and returns the same object. ltBasicUnit must hold at least
            // one module, because the electric source is taken from the first module before either
            // branch runs.
            ODUInfo.m_strSeriesName = Series.m_strSeriesName;//外机系列名
            ODUInfo.m_ODUType = Series.m_ODUType;//ODUType类中包含了系列类型信息
            ODUInfo.m_ElectricSource = ltBasicUnit[0].m_ElectricSource;//获取外机的电源类

            // Free-combination series: the result is the sum of the chosen modules rather than a
            // catalogue row. Capacities and power inputs are added, factory and customer models
            // are joined with '+' in input order, and actual values and correction coefficients
            // are reset. Example: modules with capacities 28 and 33.5 give m_douUnitCapa 61.5 and
            // components 'M1+M2'.
            if (Series.m_FreeCombination)
            {
                //1获取该系列下的所有的外机
                List<BaseODUInfo> baseODUInfoAll = GetAllODUInfo(Series.m_ODUType.m_IsMetric, Series);
                bool isBasicUnits = true;
                //获取该系列下的所有的外机列表中是否存在基础机组列表里面的外机机组
                BaseODUInfo baseODU = IfBaseOduInfoContainsUnit(ltBasicUnit, baseODUInfoAll);

                // Existing modules are removed first so the result holds exactly ltBasicUnit. An
                // ODU passed in from ChangeBasicUnits loses its earlier modules here.
                ODUInfo.m_obBasicUnits.Clear();//清空子模块集合

                double doublePI_C = 0;//用于累加输入的基础机组列表的制冷功率的总和
                double doublePI_H = 0;//用于累加输入的基础机组列表的制热功率的总和
                double doubleUnitCapa = 0;//用于累加所有输入的基础机组列表的容量总和,没有除以10
                double doubleCapa_C = 0;//用于累加输入的基础机组列表的制冷量的总和
                double doubleCapa_H = 0;//用于累加输入的基础机组列表的制热量的总和
                string strFullModel = string.Empty;//用于组合机组厂内型号，采用容量拼接法
                string strFullModelKP = string.Empty;//用于组合机组客户型号，采用容量拼接法
                foreach (BasicUnit unit in ltBasicUnit)
                {
                    ODUInfo.m_obBasicUnits.Add(unit);//把基础机组存放到结果机组中
                    // IsMetric follows the modules; with mixed modules, the last one decides.
                    ODUInfo.IsMetric = unit.IsMetric;
                    doubleUnitCapa += unit.m_douUnitCapa.CalcValue;//获取总容量
                    doubleCapa_C += unit.m_douCapa_C.CalcValue;
                    doubleCapa_H += unit.m_douCapa_H.CalcValue;
                    doublePI_C += unit.m_douPI_C.CalcValue;
                    doublePI_H += unit.m_douPI_H.CalcValue;

                    // The first model starts the string, and every later model is appended after a
                    // '+'.
                    if (String.IsNullOrEmpty(strFullModel))
                    {
                        strFullModel += unit.m_strModel;
                        strFullModelKP += unit.m_strModelCustomer;
                    }
                    else
                    {
                        strFullModel = strFullModel + "+" + unit.m_strModel;
                        strFullModelKP = strFullModelKP + "+" + unit.m_strModelCustomer;
                    }
                }
                ODUInfo.m_strComponents = strFullModel;//厂内型号
                ODUInfo.m_strComponentsCustomer = strFullModelKP;//客户型号
                ODUInfo.m_douUnitCapa = new Energy() { CalcValue = doubleUnitCapa };
                ODUInfo.m_douCapa_C = new Energy() { CalcValue = doubleCapa_C };
                ODUInfo.m_douCapa_H = new Energy() { CalcValue = doubleCapa_H };
                ODUInfo.m_douPI_C = new Energy() { CalcValue = doublePI_C };
                ODUInfo.m_douPI_H = new Energy() { CalcValue = doublePI_H };
                // Size and weight of a combination are not summed; they are left as new, empty
                // objects.
                ODUInfo.m_Size = new Size();
                ODUInfo.m_NetWeight = new Weight();

                // Actual values are zeroed and every coefficient is set to 1.0, so any correction
                // stored earlier on this object is discarded.
                ODUInfo.m_douActualCapaRatio = 0.0;
                ODUInfo.m_douActualPI_C = new Energy();
                ODUInfo.m_douActualPI_H = new Energy();
                ODUInfo.m_douActual_C = new Energy();
                ODUInfo.m_douActual_H = new Energy();
                ODUInfo.m_douActual_S = new Energy();

                ODUInfo.m_douCoeff_a_C = 1.0;
                ODUInfo.m_douCoeff_b_C = 1.0;
                ODUInfo.m_douCoeff_a_H = 1.0;
                ODUInfo.m_douCoeff_b_H = 1.0;
                ODUInfo.m_douCoeff_c = 1.0;
                ODUInfo.m_douCoeff_n = 1.0;
                ODUInfo.m_douCoeff_PI_C = 1.0;
                ODUInfo.m_douCoeff_PI_H = 1.0;
                ODUInfo.m_douCoeff_d_C = 1.0;
                ODUInfo.m_douCoeff_d_H = 1.0;
                ODUInfo.m_douCoeff_d_PI_C = 1.0;
                ODUInfo.m_douCoeff_d_PI_H = 1.0;

                // The combined model names come from the series' model patterns with the summed
                // capacity digits. If no pattern fits, GetCombinedUnitModel returns '(Customize
                // Combination)'.
                ODUInfo.m_strModel = GetCombinedUnitModel(Series, ltBasicUnit, false);
                ODUInfo.m_strModelCustomer = GetCombinedUnitModel(Series, ltBasicUnit, true);

                // The capacity digits are read back from the combined factory model. When none can
                // be read, m_iMaxIDUCount is not set on this path.
                string strCapaci = VRFHelper.GetUnitCapiticy_str(ODUInfo.m_strModel);//能力//通过机组型号得到容量值，这里的容量值是公制的容量值（没有除以10）
                if (!String.IsNullOrEmpty(strCapaci))
                {
                    // Imperial: the summed capacity is converted to kBtu and rounded half away
                    // from zero, so 95.5 becomes '96'. Metric: CalcValue times 10 as text, so 61.5
                    // becomes '615', which GetODUMaxIDUCount divides back by 10.
                    if (!ODUInfo.IsMetric)
                    {
                        string strDouble = Math.Round(ODUInfo.m_douUnitCapa.GetValue(EnergyUnit.kBtu), MidpointRounding.AwayFromZero).ToString();
                        ODUInfo.m_iMaxIDUCount = GetODUMaxIDUCount(strDouble, ODUInfo.m_ODUType.m_MaxIDUConutType, false);
                    }
                    else
                    {
                        string strDouble = (ODUInfo.m_douUnitCapa.CalcValue * 10).ToString();
                        ODUInfo.m_iMaxIDUCount = GetODUMaxIDUCount(strDouble, ODUInfo.m_ODUType.m_MaxIDUConutType, true);
                    }
                }

                // Components containing '+' mark a combination, which makes GetImageName use
                // capacity key '0'; a single module uses its capacity digits.
                if (ODUInfo.m_strComponents.Contains('+')) isBasicUnits = true;
                else isBasicUnits = false;
                ODUInfo.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, strCapaci, isBasicUnits, ODUInfo.IsMetric);
                ODUInfo.m_IsManualComponented = true;
            }
            else
            {
                // Fixed series: only the first module matters. A catalogue unit of the series with
                // the same factory model is looked up and its data are copied.
                BasicUnit basic = ltBasicUnit[0];
                // When the module's flag is not among the loaded series, nothing beyond series
                // name, type and electric source is set.
                if (m_dicODUSeries.Keys.Contains(basic.m_strSeriesFlag))
                {
                    // FirstOrDefault returns null when the series has no model with that name, and
                    // a placeholder unit is then returned.
                    BaseODUInfo baodu = Series.m_ltODU.FirstOrDefault(item => item.m_strModel == basic.m_strModel);
                    if (baodu == null)
                    {
                        ODUInfo.m_strModel = "-";
                        ODUInfo.m_strModelCustomer = "-";
                        ODUInfo.m_strComponents = "-";
                        ODUInfo.m_strComponentsCustomer = "-";
                        ODUInfo.m_strImgName = "FailedUnit";
                        return ODUInfo;
                    }
                    ODUInfo.m_strModel = baodu.m_strModel;
                    ODUInfo.m_strModelCustomer = baodu.m_strModelCustomer;
                    // Components equal the factory model. The catalogue unit's module list is
                    // copied item by item, so later changes to ODUInfo.m_obBasicUnits leave the
                    // catalogue list alone, although the BasicUnit objects are shared.
                    ODUInfo.m_strComponents = baodu.m_strModel;
                    ODUInfo.m_strComponentsCustomer = baodu.m_strModelCustomer;
                    ODUInfo.m_obBasicUnits.Clear();
                    foreach (var s in baodu.m_obBasicUnits)
                    {
                        ODUInfo.m_obBasicUnits.Add(s);
                    }

                    ODUInfo.m_Size = baodu.m_Size;
                    ODUInfo.m_NetWeight = baodu.m_NetWeight;

                    ODUInfo.m_douActualCapaRatio = 0.0;
                    ODUInfo.m_DevElectric = baodu.m_DevElectric;
                    ODUInfo.m_iMaxIDUCount = baodu.m_iMaxIDUCount;
                    ODUInfo.m_strImgName = baodu.m_strImgName;

                    // Capacity and power values are copied into new Energy objects, so edits to
                    // this result do not change the cached catalogue unit. Size, weight and
                    // electric data are assigned directly.
                    ODUInfo.m_douUnitCapa = new Energy() { CalcValue = baodu.m_douUnitCapa.CalcValue };
                    ODUInfo.m_douCapa_C = new Energy() { CalcValue = baodu.m_douCapa_C.CalcValue };
                    ODUInfo.m_douCapa_H = new Energy() { CalcValue = baodu.m_douCapa_H.CalcValue };
                    ODUInfo.m_douPI_C = new Energy() { CalcValue = baodu.m_douPI_C.CalcValue };
                    ODUInfo.m_douPI_H = new Energy() { CalcValue = baodu.m_douPI_H.CalcValue };
                    ODUInfo.m_douActualPI_C = new Energy();
                    ODUInfo.m_douActualPI_H = new Energy();
                    ODUInfo.m_douActual_C = new Energy();
                    ODUInfo.m_douActual_H = new Energy();
                    ODUInfo.m_douActual_S = new Energy();

                    ODUInfo.m_douCoeff_a_C = 1.0;
                    ODUInfo.m_douCoeff_b_C = 1.0;
                    ODUInfo.m_douCoeff_a_H = 1.0;
                    ODUInfo.m_douCoeff_b_H = 1.0;
                    ODUInfo.m_douCoeff_c = 1.0;
                    ODUInfo.m_douCoeff_n = 1.0;
                    ODUInfo.m_douCoeff_PI_C = 1.0;
                    ODUInfo.m_douCoeff_PI_H = 1.0;
                    ODUInfo.m_douCoeff_d_C = 1.0;
                    ODUInfo.m_douCoeff_d_H = 1.0;
                    ODUInfo.m_douCoeff_d_PI_C = 1.0;
                    ODUInfo.m_douCoeff_d_PI_H = 1.0;
                }
            }
            return ODUInfo;
        }

        /// <summary>
        /// 获取室外机单元根据机组型号获取的信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetBaseODURatePower(bool IsMetric, BaseODUInfo ODU, string strModel)
        {
            // Reads the rated cooling and heating power of one model and returns them under the
            // keys PI_C and PI_H, set in kW and formatted through UIValue_Power. For a UmatchODU
            // the lookup uses the unit's own model and paired indoor model and ignores strModel;
            // for other units strModel is used. No row returns an empty dictionary.
            Dictionary<string, string> returnResult = new Dictionary<string, string>();
            string strAreaQuery = string.Empty;
            if (ODU is UmatchODU)
            {
                UmatchODU ODUInfo = ODU as UmatchODU;
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select RatedCoPower,RatedHtPower from ODUSpecification_UmatchMetric where UnitModel='{0}' and Freq='{1}' and IndoorUnitModel='{2}'",
                                   EscapeSql(ODUInfo.m_strModel), (int)m_Freq, EscapeSql(ODUInfo.m_UmatchIDUModel));
                }
                else
                {
                    strAreaQuery = string.Format("select RatedCoPower,RatedHtPower from ODUSpecification_UmatchImperial where UnitModel='{0}' and Freq='{1}' and IndoorUnitModel='{2}'",
                                   EscapeSql(ODUInfo.m_strModel), (int)m_Freq, EscapeSql(ODUInfo.m_UmatchIDUModel));
                }
                var queryResult = _dbExecutor.QuerySingle(strAreaQuery,
                    reader =>
                    {
                        Dictionary<string, string> returnResult1 = new Dictionary<string, string>();
                        double douValue = 0;//值变量
                        Energy energy;
                        Energy energy1;
                        energy1 = new Energy();
                        ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                        energy1.SetValue(douValue, EnergyUnit.kW);
                        returnResult1.Add("PI_C", Convert.ToString(energy1.UIValue_Power));

                        energy = new Energy();
                        ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                        energy.SetValue(douValue, EnergyUnit.kW);
                        returnResult1.Add("PI_H", Convert.ToString(energy.UIValue_Power));

                        return returnResult1;
                    });
                if (queryResult != null)
                    returnResult = queryResult;
            }
            else
            {

                if (IsMetric)
                {
                    strAreaQuery = string.Format("select RatedCoPower,RatedHtPower,Price from ODUSpecificationMetric where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(strModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select RatedCoPower,RatedHtPower,Price from ODUSpecificationImperial where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(strModel), (int)m_Freq);
                }
                var queryResult = _dbExecutor.QuerySingle(strAreaQuery,
                    reader =>
                    {
                        Dictionary<string, string> returnResult1 = new Dictionary<string, string>();
                        double douValue = 0;//值变量
                        Energy energy;
                        Energy energy1;
                        energy1 = new Energy();
                        ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                        energy1.SetValue(douValue, EnergyUnit.kW);
                        returnResult1.Add("PI_C", Convert.ToString(energy1.UIValue_Power));

                        energy = new Energy();
                        ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                        energy.SetValue(douValue, EnergyUnit.kW);
                        returnResult1.Add("PI_H", Convert.ToString(energy.UIValue_Power));

                        return returnResult1;
                    });
                if (queryResult != null)
                    returnResult = queryResult;
            }
            return returnResult;
        }

        /// <summary>
        /// 通过Umatch外机系列，获取外机的所有信息
        /// </summary>
        /// <param name="Series"></param>
        /// <param name="ODUInfo"></param>
        /// <param name="ltBasicUnit"></param>
        /// <returns></returns>
        private UmatchODU SetBaseODUInfo(UmatchODU ODUInfo, ODUSeries Series, List<BasicUnit> ltBasicUnit, string iduModel)
        {
            // Fills ODUInfo in place from the catalogue Umatch unit of the series whose paired
            // indoor model equals iduModel. ltBasicUnit must be non-empty because its first module
            // supplies the electric source and the flag check.
            ODUInfo.m_strSeriesName = Series.m_strSeriesName;//外机系列名
            ODUInfo.m_ODUType = Series.m_ODUType;//ODUType类中包含了系列类型信息
            ODUInfo.m_ElectricSource = ltBasicUnit[0].m_ElectricSource;//获取外机的电源类

            //从该系列下的外机中查找选中室内机型对应的外机
            BasicUnit basic = ltBasicUnit[0];
            if (m_dicODUSeries.Keys.Contains(basic.m_strSeriesFlag))
            {
                UmatchODU Umodel = new UmatchODU();
                foreach (BaseODUInfo o in Series.m_ltODU)
                {
                    UmatchODU u = o as UmatchODU;
                    // The first match in catalogue order wins. If none matches, Umodel stays a
                    // fresh UmatchODU and its default values are what gets copied.
                    if (u.m_UmatchIDUModel == iduModel)
                    {
                        Umodel = u;
                        break;
                    }
                }

                ODUInfo.m_strModel = Umodel.m_strModel;
                ODUInfo.m_strModelCustomer = Umodel.m_strModelCustomer;
                ODUInfo.m_strComponents = Umodel.m_strModel;
                ODUInfo.m_strComponentsCustomer = Umodel.m_strModelCustomer;
                ODUInfo.m_obBasicUnits.Clear();
                foreach (var s in Umodel.m_obBasicUnits)
                {
                    ODUInfo.m_obBasicUnits.Add(s);
                }
                ODUInfo.m_Size = Umodel.m_Size;
                ODUInfo.m_NetWeight = Umodel.m_NetWeight;
                ODUInfo.m_douActualCapaRatio = 0.0;
                ODUInfo.m_DevElectric = Umodel.m_DevElectric;
                ODUInfo.m_iMaxIDUCount = Umodel.m_iMaxIDUCount;
                ODUInfo.m_strImgName = Umodel.m_strImgName;

                ODUInfo.m_douUnitCapa = new Energy() { CalcValue = Umodel.m_douUnitCapa.CalcValue };
                ODUInfo.m_douCapa_C = new Energy() { CalcValue = Umodel.m_douCapa_C.CalcValue };
                ODUInfo.m_douCapa_H = new Energy() { CalcValue = Umodel.m_douCapa_H.CalcValue };
                ODUInfo.m_douPI_C = new Energy() { CalcValue = Umodel.m_douPI_C.CalcValue };
                ODUInfo.m_douPI_H = new Energy() { CalcValue = Umodel.m_douPI_H.CalcValue };
                ODUInfo.m_douActualPI_C = new Energy();
                ODUInfo.m_douActualPI_H = new Energy();
                ODUInfo.m_douActual_C = new Energy();
                ODUInfo.m_douActual_H = new Energy();
                ODUInfo.m_douActual_S = new Energy();

                ODUInfo.m_douCoeff_a_C = 1.0;
                ODUInfo.m_douCoeff_b_C = 1.0;
                ODUInfo.m_douCoeff_a_H = 1.0;
                ODUInfo.m_douCoeff_b_H = 1.0;
                ODUInfo.m_douCoeff_c = 1.0;
                ODUInfo.m_douCoeff_n = 1.0;
                ODUInfo.m_douCoeff_PI_C = 1.0;
                ODUInfo.m_douCoeff_PI_H = 1.0;
                ODUInfo.m_douCoeff_d_C = 1.0;
                ODUInfo.m_douCoeff_d_H = 1.0;
                ODUInfo.m_douCoeff_d_PI_C = 1.0;
                ODUInfo.m_douCoeff_d_PI_H = 1.0;
                ODUInfo.m_CapSwitch = Umodel.m_CapSwitch;
                //Umatch新属性
                ODUInfo.m_UmatchIDUModel = Umodel.m_UmatchIDUModel;
                ODUInfo.m_IndoorType = Umodel.m_IndoorType;
                // Umatch-specific coefficients are reset to 1.0 along with the shared ones. The
                // coefficient types, piping data and unit system come from the catalogue unit.
                ODUInfo.m_douCoeff_u_a_C = 1.0;
                ODUInfo.m_douCoeff_u_a_H = 1.0;
                ODUInfo.m_douCoeff_u_b = 1.0;
                ODUInfo.m_Coeff_A_Type = Umodel.m_Coeff_A_Type;
                ODUInfo.m_Coeff_B_Type = Umodel.m_Coeff_B_Type;

                ODUInfo.m_PipingDiaType = Umodel.m_PipingDiaType;
                ODUInfo.m_PipingLimitGroup = Umodel.m_PipingLimitGroup;
                ODUInfo.m_RefCalcType = Umodel.m_RefCalcType;
                ODUInfo.IsMetric = Umodel.IsMetric;
            }
            return ODUInfo;
        }

        /// <summary>
        /// 获取机组的全新信息，包括厂内型号，客户型号等
        /// </summary>
        /// <param name="ODU"></param>
        /// <param name="ltBasicUnit"></param>
        /// <returns></returns>
        public BaseODUInfo ChangeBasicUnits(BaseODUInfo ODU, List<BasicUnit> ltBasicUnit)
        {
            //1机组机包含的模块信息置空
            if (ltBasicUnit.Count == 0)
            {
                // An empty module list replaces the object with a new placeholder that keeps only
                // the series flag and ID. The caller's original object is not changed on this
                // path.
                BaseODUInfo oldODU = ODU;
                ODU = new BaseODUInfo();
                if (oldODU != null)
                {
                    ODU.m_strSeriesFlag = oldODU.m_strSeriesFlag;
                    ODU.m_iSeriesID = oldODU.m_iSeriesID;
                }
                ODU.m_strModel = "-";
                ODU.m_strModelCustomer = "-";
                ODU.m_strComponents = "-";
                ODU.m_strComponentsCustomer = "-";
                ODU.m_strImgName = "FailedUnit";
            }
            else if (String.IsNullOrEmpty(ODU.m_strSeriesFlag))//2
            {
                // An ODU without a flag takes the series flag and ID from the first module.
                // SetBaseODUInfo then updates and returns the same object.
                ODU.m_strSeriesFlag = ltBasicUnit[0].m_strSeriesFlag;
                ODU.m_iSeriesID = ltBasicUnit[0].m_iSeriesID;

                ODUSeries Series = GetODUSeries(ODU.m_strSeriesFlag, ODU.m_iSeriesID);
                ODU = SetBaseODUInfo(ODU, Series, ltBasicUnit);
            }
            else
            {
                // Otherwise the ODU keeps its existing series, even if the modules carry another
                // series ID.
                ODUSeries Series = GetODUSeries(ODU.m_strSeriesFlag, ODU.m_iSeriesID);
                ODU = SetBaseODUInfo(ODU, Series, ltBasicUnit);
            }
            return ODU;
        }

        /// <summary>
        /// Builds a combined model name from the series' model patterns. The patterns are separated
        /// by ';' or the full-width semicolon, and in each one '**' stands for the capacity digits.
        /// Each module is tried against the patterns in order, and the digits of the first match
        /// are added up. Example: pattern 'X-**W' with modules 'X-280W' and 'X-335W' gives
        /// 280+335=615 and the name 'X-615W'.
        /// </summary>
        private string GetCombinedUnitModel(ODUSeries Series, List<BasicUnit> ltBasicUnit, bool bCustomModel)
        {
            string szModel = string.Empty;

            double douModel = 0;
            string[] arrayModelType;
            if (bCustomModel)
            {
                arrayModelType = Series.m_SeriesUnitModelCustomer.Split(new char[] { ';', '；' });
            }
            else
            {
                arrayModelType = Series.m_SeriesUnitModel.Split(new char[] { ';', '；' });
            }
            try
            {
                string[] matchStringArray = new string[arrayModelType.Length];
                for (int i = 0; i < arrayModelType.Length; i++)
                {
                    //字符串转换匹配字符串
                    string matchString = arrayModelType[i].Replace("(", "\\(");
                    matchString = matchString.Replace(")", "\\)");
                    matchString = matchString.Replace("**", "(\\d{2,})").Trim();
                    matchStringArray[i] = matchString;
                }

                // Index of the pattern that matched the most recent module; it selects the output
                // pattern at the end.
                int iRegularIndex = 0;
                foreach (BasicUnit item in ltBasicUnit)
                {
                    for (int i = 0; i < matchStringArray.Length; i++)
                    {
                        // Match searches anywhere in the model text, so a pattern does not have to
                        // cover the whole model.
                        Regex regex = new Regex(matchStringArray[i]);
                        Match mc;
                        if (bCustomModel)
                        {
                            mc = regex.Match(item.m_strModelCustomer);
                        }
                        else
                        {
                            mc = regex.Match(item.m_strModel);
                        }
                        if (mc.Success)
                        {
                            String strCap = mc.Groups[1].Value;
                            douModel += Convert.ToDouble(strCap);
                            iRegularIndex = i;
                            break;
                        }
                        else
                        {
                            // For multi-series selection, a model that misses the current pattern
                            // contributes all of its digits joined together, taken from the
                            // factory model even for customer names; for example 'Y-280S' adds
                            // 280. This happens on the first pattern miss, before later patterns
                            // are tried.
                            if (Series.m_IsMultiSeriesSelection)
                            {
                                //如果不满足条件，则检测所有的数字
                                String strCap = Regex.Replace(item.m_strModel, @"[^0-9]+", "");
                                if (!strCap.Equals(""))
                                {
                                    douModel += Convert.ToDouble(strCap);
                                    iRegularIndex = i;
                                    break;
                                }
                                else
                                {
                                    // A DataException is thrown only after the last pattern has
                                    // failed. The catch below turns it into the '(Customize
                                    // Combination)' name.
                                    if ((i + 1) == matchStringArray.Length)
                                    {
                                        throw new DataException(string.Format("匹配字符串错误：机组：{0}，匹配字符串{1}", item.m_strModelCustomer, Series.m_SeriesUnitModelCustomer));
                                    }
                                }
                            }
                            else
                            {
                                if ((i + 1) == matchStringArray.Length)
                                {
                                    throw new DataException(string.Format("匹配字符串错误：机组：{0}，匹配字符串{1}", item.m_strModelCustomer, Series.m_SeriesUnitModelCustomer));
                                }
                            }
                        }
                    }
                }

                // The matched pattern is used when the pattern being built lists several.
                if (arrayModelType.Length > 1)
                {
                    szModel = arrayModelType[iRegularIndex].Replace("**", douModel.ToString());
                }
                else
                {
                    szModel = arrayModelType[0].Replace("**", douModel.ToString());
                }
            }
            catch (Exception ex)
            {
                szModel = "(Customize Combination)";
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return szModel;
        }

        /// <summary>
        /// 获取室外机组可连接室内机的最大数量
        /// </summary>
        /// <param name="strCapa"></param>
        /// <param name="conutType"></param>
        /// <param name="IsMetric"></param>
        /// <returns></returns>
        public int GetODUMaxIDUCount(string strCapa, OduMaxIDUConutType conutType, bool IsMetric)
        {
            // Looks up how many indoor units a capacity may connect. Metric capacity text is in
            // tenths and is divided by 10 before the range test: '280' becomes 28 and matches the
            // row with CapMin ≤ 28 ≤ CapMax. Imperial text is used as is. Results are cached per
            // capacity text, count type and unit system. A miss logs an error, returns 0 and is
            // not cached, so it is queried again next time.
            int iMaxIDUCount = 0;
            double douCapa = 0;
            OduMaxIDUConutType queryType = conutType;
            ConfigInfo config = ConfigInfo.GetInstance();
            // When the config value is '1', the query uses the Default count type in both unit
            // systems. The cache key is still built from conutType.
            if (config.getODUMaxIDUConnCountType() == "1")
            {
                if (IsMetric)
                {
                    queryType = OduMaxIDUConutType.Default;
                }
                else
                {
                    queryType = OduMaxIDUConutType.Default;
                }
            }

            if (IsMetric)
            {
                douCapa = Convert.ToDouble(strCapa) / 10;
            }
            else
            {
                douCapa = Convert.ToDouble(strCapa);
            }
            string strCapaForDB = douCapa.ToStringForDB();

            MaxIDUCountInfo countInfo = new MaxIDUCountInfo() { UnitCapa = strCapa, IDUConutType = conutType, IsMetric = IsMetric };
            if (_dicMaxIDUCount.Keys.Contains(countInfo))
            {
                iMaxIDUCount = _dicMaxIDUCount[countInfo];
            }
            else
            {
                // IsMetric is written into the SQL as the text True or False, and the capacity as
                // ToStringForDB text.
                string strQuery = string.Format("select IDUConnCount from ODUMaxIDUConnCount where IsMetric={0} and OduMaxIDUConutType = {1} and CapMin<={2} and CapMax>={2}",
                    IsMetric, (int)queryType, strCapaForDB);
                int? result = _dbExecutor.QuerySingle<int?>(strQuery,
                    reader => Convert.ToInt32(reader["IDUConnCount"].ToString()));
                if (result.HasValue)
                {
                    iMaxIDUCount = result.Value;
                    _dicMaxIDUCount.Add(countInfo, iMaxIDUCount);
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Error, "容量" + strCapa + "找不到数值");
                }
            }
            return iMaxIDUCount;
        }

        /// <summary>
        /// 根据机型获取外机是否为公制
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool GetODUMetricValue(string model)
        {
            // Builds a series pattern by replacing the first digit run of the model with '**', so
            // 'ABC-280W' becomes 'ABC-**W'. Returns the unit system of the first loaded series
            // whose UnitModel equals that pattern exactly. A model without digits, or with no
            // matching series, logs an error and returns false, meaning imperial.
            Match match = Regex.Match(model, "\\d+");
            if (match.Success)
            {
                string seriesUnitModel = model.Substring(0, match.Index) + "**" + model.Substring(match.Index + match.Length);
                if (m_dicODUSeries.Count == 0)
                {
                    InitSeriesForArea(m_AreaID, m_Freq);
                }
                foreach (KeyValuePair<string, List<ODUSeries>> keyValue in m_dicODUSeries)
                {
                    ODUSeries series = keyValue.Value.FirstOrDefault(it => it.m_SeriesUnitModel == seriesUnitModel);
                    if (series != null)
                    {
                        return series.m_ODUType.m_IsMetric;
                    }
                }
            }
            VRFHelper.Logger.Log(LogType.Error, new Exception("GetODUMetricValue接口获取外机公英制失败。"));
            return false;
        }

        /// <summary>
        /// Returns module data for one factory model of a series and reads it only once, caching it
        /// in _dicBasicUnit under the series ID. A cached module with the same trimmed model is
        /// returned at once. Otherwise the specification row fills a new BasicUnit. If no row
        /// exists, the object keeps only series name, flag, type and unit system, is not cached,
        /// and is still returned.
        /// </summary>
        private BasicUnit GetBasicODUInfo(bool IsMetric, ODUSeries Series, string UnitModel, string Freq, string IDUModel = null)
        {
            DBSeriersHelper tempSeriesHP = DBSeriersHelper.GetInstance();
            BasicUnit ODU = new BasicUnit();

            // Trimming is needed because cached modules are stored with trimmed models and
            // compared by exact equality.
            UnitModel = UnitModel.Trim();//去除字符串中空白字符

            //从当前机型查找机组信息
            if (_dicBasicUnit.Keys.Contains(Series.m_iSeriesID))
            {
                var ltBasicUnit = _dicBasicUnit[Series.m_iSeriesID];
                ODU = ltBasicUnit.FirstOrDefault(item => item.m_strModel == UnitModel);
                if (ODU != null)
                {
                    return ODU;
                }
                ODU = new BasicUnit();
            }

            ODU.m_strSeriesName = Series.m_strSeriesName;
            ODU.m_strSeriesFlag = Series.m_strSeriesFlag;
            ODU.m_ODUType = Series.m_ODUType;
            ODU.IsMetric = Series.m_ODUType.m_IsMetric;

            string strAreaQuery = string.Empty;

            if (Series.m_ODUType.m_SelectorType == SelectorType.VRF)
            {
                if (IsMetric)
                    strAreaQuery = string.Format("select SeriesID, MCA,MOP,UnitModel,UnitModelCustomer,CoolCap,HeatCap,RatedCoPower,RatedHtPower,Freq,Volt,Phases,PLineCount,PLineDia,Breaker,RefVol,Price from ODUSpecificationMetric where SeriesID={0} and UnitModel='{1}' and Freq='{2}'",
                          Series.m_iSeriesID, EscapeSql(UnitModel), (int)m_Freq);
                else
                    strAreaQuery = string.Format("select SeriesID, MCA,MOP,UnitModel,UnitModelCustomer,CoolCap,HeatCap,RatedCoPower,RatedHtPower,Freq,Volt,Phases,PLineCount,PLineDia,Breaker,RefVol,Price from ODUSpecificationImperial where SeriesID={0} and UnitModel='{1}' and Freq='{2}'",
                          Series.m_iSeriesID, EscapeSql(UnitModel), (int)m_Freq);

                // QuerySingle only serves to run the callback. Its result of 1 is discarded, and
                // the row's data reach ODU through the closure.
                _dbExecutor.QuerySingle(strAreaQuery,
                     reader =>
                     {
                         ODU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                         ODU.m_strModel = reader["UnitModel"].ToString().Trim();
                         ODU.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();

                         double douValue = 0;//值变量
                         Weight weight = new Weight();
                         if (IsMetric)
                         {
                             ValueExtensions.ToDoubleForDB(reader["RefVol"].ToString(), out douValue);
                             weight.SetValue(douValue, WeightUnit.kg);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(reader["RefVol"].ToString(), out douValue);
                             weight.SetValue(douValue, WeightUnit.Lbs);
                         }
                         ODU.m_RefCharge = weight;//制冷剂量

                         Energy energy = new Energy();
                         if (IsMetric)
                         {
                             ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                             energy.SetValue(douValue, EnergyUnit.kW);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                             energy.SetValue(douValue, EnergyUnit.kBtu);
                         }
                         ODU.m_douCapa_C = energy;//制冷量

                         Energy energy2 = new Energy();
                         if (IsMetric)
                         {
                             ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                             energy2.SetValue(douValue, EnergyUnit.kW);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                             energy2.SetValue(douValue, EnergyUnit.kBtu);
                         }
                         ODU.m_douCapa_H = energy2;//制热量

                         Energy energy3 = new Energy();
                         if (IsMetric)
                         {
                             // Power inputs are stored in kW in both unit systems; only capacities
                             // switch to kBtu for imperial.
                             ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                             energy3.SetValue(douValue, EnergyUnit.kW);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                             energy3.SetValue(douValue, EnergyUnit.kW);
                         }
                         ODU.m_douPI_C = energy3;//制冷功率

                         Energy energy4 = new Energy();
                         if (IsMetric)
                         {
                             ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                             energy4.SetValue(douValue, EnergyUnit.kW);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                             energy4.SetValue(douValue, EnergyUnit.kW);
                         }
                         ODU.m_douPI_H = energy4;//制热功率

                         Energy energy1 = new Energy();
                         // Nominal capacity comes from the digits in the model, not from CoolCap.
                         // Metric digits are tenths of kW, so '280' gives 28 kW, while imperial
                         // digits are taken as kBtu.
                         string strValue = VRFHelper.GetUnitCapiticy_str(ODU.m_strModel);
                         if (!IsMetric)
                         {
                             ValueExtensions.ToDoubleForDB(strValue, out douValue);
                             energy1.SetValue(douValue, EnergyUnit.kBtu);
                         }
                         else
                         {
                             ValueExtensions.ToDoubleForDB(strValue, out douValue);
                             douValue = douValue / 10;
                             energy1.SetValue(douValue, EnergyUnit.kW);
                         }
                         ODU.m_douUnitCapa = energy1;

                         // The image, top view and CAD block are derived from the capacity digits
                         // and the series' image and CAD groups. The dimensions are read next by a
                         // separate query.
                         ODU.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, strValue, false, IsMetric);
                         ODU.m_TopViewType = GetUnitTopView(ODU.m_strImgName);
                         ODU.m_BlockName = tempSeriesHP.GetBlockName(Series.m_CadGroup, ODU.m_douUnitCapa.CalcValue, !IsMetric, false);
                         ODU.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), Series.m_ODUType.m_SelectorType, reader["Breaker"].ToString(), reader["MCA"].ToString(), reader["MOP"].ToString());
                         ODU.m_ElectricSource = new ElectricSource
                         {
                             Voltage = reader["Volt"].ToString(),
                             Frequence = Convert.ToInt32(reader["Freq"].ToString()),
                             Phase = Convert.ToInt32(reader["Phases"].ToString())
                         };

                         //缓存机型的机组信息
                         GetBasicUnitSize(ODU);
                         // Only the first module with a given model is stored per series. A later
                         // one with the same model is not cached but is still returned to the
                         // caller.
                         if (_dicBasicUnit.Keys.Contains(Series.m_iSeriesID))
                         {
                             var ltBasicUnit = _dicBasicUnit[Series.m_iSeriesID];

                             if (!ltBasicUnit.Any(item => item.m_strModel == ODU.m_strModel))
                             {
                                 ltBasicUnit.Add(ODU);

                                 _dicBasicUnit[Series.m_iSeriesID] = ltBasicUnit;
                             }
                         }
                         else
                         {
                             _dicBasicUnit.Add(Series.m_iSeriesID, new List<BasicUnit>() { ODU });
                         }

                         return 1;
                     });
            }
            //Umatch外机单元
            else if (Series.m_ODUType.m_SelectorType == SelectorType.Umatch)
            {
                // The Umatch row is also keyed by indoor model. The refrigerant amount comes from
                // RefrigerantCharge, no size or CAD block is read, and breaker, MCA and MOP are
                // passed as null.
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select * from ODUSpecification_UmatchMetric where SeriesID={0} and UnitModel='{1}' and Freq='{2}' and IndoorUnitModel= '{3}'",
                                    Series.m_iSeriesID, EscapeSql(UnitModel), (int)m_Freq, EscapeSql(IDUModel));
                }
                else
                {
                    strAreaQuery = string.Format("select * from ODUSpecification_UmatchImperial where SeriesID={0} and UnitModel='{1}' and Freq='{2}' and IndoorUnitModel= '{3}'",
                                   Series.m_iSeriesID, EscapeSql(UnitModel), (int)m_Freq, EscapeSql(IDUModel));
                }

                _dbExecutor.QuerySingle(strAreaQuery,
                        reader =>
                        {
                            ODU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                            ODU.m_strModel = reader["UnitModel"].ToString().Trim();
                            ODU.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();

                            double douValue = 0;//值变量
                            Weight weight = new Weight();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["RefrigerantCharge"].ToString(), out douValue);
                                weight.SetValue(douValue, WeightUnit.kg);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["RefrigerantCharge"].ToString(), out douValue);
                                weight.SetValue(douValue, WeightUnit.Lbs);
                            }
                            ODU.m_RefCharge = weight;//制冷剂量

                            Energy energy1 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                energy1.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                energy1.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            ODU.m_douCapa_C = energy1;//制冷量
                            Energy energy = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                energy.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                energy.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            ODU.m_douCapa_H = energy;//制热量

                            Energy energy2 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                energy2.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                energy2.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODU.m_douPI_C = energy2;//制冷功率

                            Energy energy3 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                energy3.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                energy3.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODU.m_douPI_H = energy3;//制热功率

                            Energy energy4 = new Energy();
                            string strValue = VRFHelper.GetUnitCapiticy_str(ODU.m_strModel);
                            // Here the capacity follows the series' unit system through
                            // ODU.IsMetric rather than the IsMetric argument; metric digits are
                            // again divided by 10.
                            if (!ODU.IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(strValue, out douValue);
                                energy4.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(strValue, out douValue);
                                douValue = douValue / 10;
                                energy4.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODU.m_douUnitCapa = energy4;

                            ODU.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, strValue, false, IsMetric);
                            ODU.m_TopViewType = GetUnitTopView(ODU.m_strImgName);
                            ODU.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), Series.m_ODUType.m_SelectorType, null, null, null);
                            ODU.m_ElectricSource = new ElectricSource
                            {
                                Voltage = reader["Volt"].ToString(),
                                Frequence = Convert.ToInt32(reader["Freq"].ToString()),
                                Phase = Convert.ToInt32(reader["Phases"].ToString())
                            };


                            //缓存机型的机组信息
                            if (_dicBasicUnit.Keys.Contains(Series.m_iSeriesID))
                            {
                                var ltBasicUnit = _dicBasicUnit[Series.m_iSeriesID];

                                if (!ltBasicUnit.Any(item => item.m_strModel == ODU.m_strModel))
                                {
                                    ltBasicUnit.Add(ODU);

                                    _dicBasicUnit[Series.m_iSeriesID] = ltBasicUnit;
                                }
                            }
                            else
                            {
                                _dicBasicUnit.Add(Series.m_iSeriesID, new List<BasicUnit>() { ODU });
                            }

                            return 1;
                        });
            }

            return ODU;
        }

        /// <summary>
        /// 获取机组尺寸信息
        /// </summary>
        /// <param name="basicUnit"></param>
        private void GetBasicUnitSize(BasicUnit basicUnit)
        {
            #region 机组尺寸（长高宽）
            // Reads dimensions from the metric table whatever the unit's own system, matching by
            // series, model and current frequency, and divides each one by 10; a Length of 1340 is
            // stored as 134. A missing row leaves the dimensions unchanged.
            string strModelAreaQueryCapacityRefrigerant = string.Format("select Length,Height,Width from ODUSpecificationMetric where SeriesID={0} and UnitModel='{1}' and Freq='{2}'",
                            basicUnit.m_iSeriesID, EscapeSql(basicUnit.m_strModel), (int)m_Freq);
            _dbExecutor.QuerySingle(strModelAreaQueryCapacityRefrigerant,
                     reader =>
                     {
                         //机组尺寸（长高宽）,规格单位为(mm)
                         basicUnit.m_Length = Convert.ToDouble(reader["Length"].ToString()) / 10;
                         //机组尺寸（长高宽）,规格单位为(mm)
                         basicUnit.m_Width = Convert.ToDouble(reader["Width"].ToString()) / 10;
                         //机组尺寸（长高宽）,规格单位为(mm)
                         basicUnit.m_Height = Convert.ToDouble(reader["Height"].ToString()) / 10;
                         return 1;
                     });
            #endregion 机组尺寸（长高宽）
        }
        /// <summary>
        /// 获取室外机单元的冷媒充注量
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="Unit"></param>
        /// <returns></returns>
        public Weight GetBaseUnitRefVol(bool IsMetric, BasicUnit Unit)
        {
            // Reads the refrigerant charge of a module by model and current frequency, in kg for
            // metric and Lbs for imperial, stores it on the unit and returns it. If no row is
            // found, or the selector is neither VRF nor Umatch, an empty Weight replaces the
            // unit's previous charge.
            string strAreaQuery = string.Empty;//sql查询语句
            WeightUnit refUnit = WeightUnit.kg;
            Weight RefVol = new Weight();
            if (Unit.m_ODUType.m_SelectorType == SelectorType.VRF)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select RefVol,Price from ODUSpecificationMetric where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(Unit.m_strModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select RefVol,Price from ODUSpecificationImperial where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(Unit.m_strModel), (int)m_Freq);
                    refUnit = WeightUnit.Lbs;
                }
                double? value = _dbExecutor.QuerySingle<double?>(strAreaQuery,
                    reader =>
                    {
                        return ValueExtensions.ToDoubleForDB(reader["RefVol"].ToString());
                    });
                if (value != null)
                    RefVol.SetValue((double)value, refUnit);
            }
            else if (Unit.m_ODUType.m_SelectorType == SelectorType.Umatch)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select RefrigerantCharge from ODUSpecification_UmatchMetric where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(Unit.m_strModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select RefrigerantCharge from ODUSpecification_UmatchImperial where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(Unit.m_strModel), (int)m_Freq);
                    refUnit = WeightUnit.Lbs;
                }
                double? value = _dbExecutor.QuerySingle<double?>(strAreaQuery,
                    reader =>
                    {
                        return ValueExtensions.ToDoubleForDB(reader["RefrigerantCharge"].ToString());
                    });
                if (value != null)
                    RefVol.SetValue((double)value, refUnit);
            }
            Unit.m_RefCharge = RefVol;
            return Unit.m_RefCharge;
        }

        /// <summary>
        /// 获取了该类系列下的外机机组信息
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="Series"></param>
        /// <returns></returns>
        private List<BaseODUInfo> GetAllODUInfo_Umatch(bool IsMetric, ODUSeries Series)
        {
            List<BaseODUInfo> ltODU = new List<BaseODUInfo>();
            string strAreaQuery = string.Empty;//sql查询语句

            if (IsMetric)
            {
                strAreaQuery = string.Format("select * from ODUSpecification_UmatchMetric where SeriesID={0} and Freq='{1}'",
                                Series.m_iSeriesID, (int)m_Freq);
            }
            else
            {
                strAreaQuery = string.Format("select * from ODUSpecification_UmatchImperial where SeriesID={0} and Freq='{1}'",
                               Series.m_iSeriesID, (int)m_Freq);
            }

            ltODU = _dbExecutor.Query<BaseODUInfo>(strAreaQuery,
                reader =>
                {
                    try
                    {
                        BaseODUInfo ODUInfo = new BaseODUInfo();
                        return ODUInfo;
                    }
                    catch (Exception ex)
                    {
                        VRFHelper.Logger.Log(LogType.Error, ex);
                        return null;
                    }
                });

            return ltODU;
        }

        /// <summary>
        /// 获取了该类系列下的外机机组信息
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="Series"></param>
        /// <returns></returns>
        private List<BaseODUInfo> GetAllODUInfo(bool IsMetric, ODUSeries Series)
        {
            // Builds the units of one series for the current frequency. Rows that throw while
            // being mapped are logged and dropped. Each unit's modules are resolved through
            // GetBasicODUInfo, which also fills the module cache. For Umatch series, each unit is
            // also indexed in m_UmatchOutInfo.
            List<BaseODUInfo> ltODU = new List<BaseODUInfo>();
            string strAreaQuery = string.Empty;//sql查询语句


            #region VRF外机单元
            if (Series.m_ODUType.m_SelectorType == SelectorType.VRF)
            {
                if (IsMetric)
                {
                    // VRF units are limited to rows with a non-zero IsDisplay, and the table is
                    // chosen by unit system.
                    strAreaQuery = string.Format("select SeriesID, MCA, MOP, UnitModel, UnitModelCustomer, Components, CoolCap, HeatCap, RatedCoPower, RatedHtPower, Freq, Volt, Phases, Length, Height, Width, NetWeight, PLineCount, PLineDia, Breaker, ColRange, HtRange, Price from ODUSpecificationMetric where SeriesID={0} and Freq='{1}' and IsDisplay <> 0",
                                   Series.m_iSeriesID, (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select SeriesID, MCA, MOP, UnitModel, UnitModelCustomer, Components, CoolCap, HeatCap, RatedCoPower, RatedHtPower, Freq, Volt, Phases, Length, Height, Width, NetWeight, PLineCount, PLineDia, Breaker, ColRange, HtRange, Price from ODUSpecificationImperial where SeriesID={0} and Freq='{1}' and IsDisplay <> 0",
                                  Series.m_iSeriesID, (int)m_Freq);
                }

                ltODU = _dbExecutor.Query<BaseODUInfo>(strAreaQuery,
                     reader =>
                     {
                         try
                         {
                             BaseODUInfo ODUInfo = new BaseODUInfo();
                             ODUInfo.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                             ODUInfo.m_strSeriesName = Series.m_strSeriesName;
                             ODUInfo.m_strSeriesFlag = Series.m_strSeriesFlag;
                             ODUInfo.m_strModel = reader["UnitModel"].ToString().Trim();
                             ODUInfo.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                             ODUInfo.IsMetric = IsMetric;
                             ODUInfo.m_ODUType = Series.m_ODUType;

                             double douValue = 0;//值变量
                             Energy energy = new Energy();
                             if (IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                 energy.SetValue(douValue, EnergyUnit.kW);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                 energy.SetValue(douValue, EnergyUnit.kBtu);
                             }
                             ODUInfo.m_douCapa_C = energy;//制冷量

                             Energy energy1 = new Energy();
                             if (IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                 energy1.SetValue(douValue, EnergyUnit.kW);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                 energy1.SetValue(douValue, EnergyUnit.kBtu);
                             }
                             ODUInfo.m_douCapa_H = energy1;//制热量

                             Energy energy2 = new Energy();
                             if (IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                 energy2.SetValue(douValue, EnergyUnit.kW);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                 energy2.SetValue(douValue, EnergyUnit.kW);
                             }
                             ODUInfo.m_douPI_C = energy2;//制冷功率

                             Energy energy3 = new Energy();
                             if (IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                 energy3.SetValue(douValue, EnergyUnit.kW);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                 energy3.SetValue(douValue, EnergyUnit.kW);
                             }
                             ODUInfo.m_douPI_H = energy3;//制热功率

                             ODUInfo.m_ElectricSource = new ElectricSource
                             {
                                 Voltage = reader["Volt"].ToString(),
                                 Frequence = Convert.ToInt32(reader["Freq"].ToString()),
                                 Phase = Convert.ToInt32(reader["Phases"].ToString())
                             };

                             ODUInfo.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), Series.m_ODUType.m_SelectorType, reader["Breaker"].ToString(), reader["MCA"].ToString(), reader["MOP"].ToString());


                             #region 外机机组的尺寸，重量，容量

                             ODUInfo.m_Size = new Size()
                             {
                                 Length = reader["Length"].ToString(),
                                 Width = reader["Width"].ToString(),
                                 Height = reader["Height"].ToString()
                             };


                             Weight weight = new Weight();
                             if (IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out douValue);
                                 weight.SetValue(douValue, WeightUnit.kg);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out douValue);
                                 weight.SetValue(douValue, WeightUnit.Lbs);
                             }
                             ODUInfo.m_NetWeight = weight;

                             //容量比例
                             Energy energy4 = new Energy();
                             // Capacity text is taken from the model, as in GetBasicODUInfo. It
                             // also feeds the max indoor count and the image key.
                             string strValue = VRFHelper.GetUnitCapiticy_str(ODUInfo.m_strModel);
                             if (!IsMetric)
                             {
                                 ValueExtensions.ToDoubleForDB(strValue, out douValue);
                                 energy4.SetValue(douValue, EnergyUnit.kBtu);
                             }
                             else
                             {
                                 ValueExtensions.ToDoubleForDB(strValue, out douValue);
                                 douValue = douValue / 10;
                                 energy4.SetValue(douValue, EnergyUnit.kW);
                             }
                             ODUInfo.m_douUnitCapa = energy4;
                             #endregion 外机机组的尺寸，重量，容量

                             //判断室外侧机组可连接室内机的数量
                             ODUInfo.m_iMaxIDUCount = GetODUMaxIDUCount(strValue, ODUInfo.m_ODUType.m_MaxIDUConutType, IsMetric);
                             //外机构成
                             ODUInfo.m_strComponents = reader["Components"].ToString();

                             //外机单元的子模块
                             if (ODUInfo.m_strComponents.Contains('+'))
                             {
                                 // Multi-module unit: each '+'-separated model is resolved, the
                                 // customer component string is rebuilt from the modules' customer
                                 // models, and PI_C and PI_H are replaced by the sum of the
                                 // modules' power inputs. Example: 'A+B' with cooling inputs 7.5
                                 // and 9.0 gives PI_C 16.5.
                                 string[] Units = ODUInfo.m_strComponents.Split('+');
                                 if (Units.Length >= 2)
                                 {
                                     string strfullmodelKP = string.Empty;//用于拼接子模块客户型号
                                     energy2 = new Energy();
                                     energy3 = new Energy();
                                     foreach (string Unit in Units)
                                     {
                                         BasicUnit objUnits = GetBasicODUInfo(IsMetric, Series, Unit, ODUInfo.m_ElectricSource.Frequence.ToString());
                                         if (objUnits != null)
                                         {
                                             ODUInfo.m_obBasicUnits.Add(objUnits);
                                             strfullmodelKP = strfullmodelKP + objUnits.m_strModelCustomer.Trim() + "+";
                                             energy2.CalcValue += objUnits.m_douPI_C.CalcValue;
                                             energy3.CalcValue += objUnits.m_douPI_H.CalcValue;
                                         }
                                         else
                                         {
                                             VRFHelper.Logger.Log(LogType.Error, "找不到子模块：" + Unit);
                                         }
                                     }
                                     ODUInfo.m_strComponentsCustomer = strfullmodelKP.TrimEnd('+');
                                     ODUInfo.m_douPI_C = energy2;//更新机组的制冷功率
                                     ODUInfo.m_douPI_H = energy3;//更新机组的制热功率
                                 }
                                 // Multi-module units use the image capacity key '0', the same key
                                 // that free combinations use.
                                 ODUInfo.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, strValue, true, IsMetric);
                             }
                             //单元外机
                             else
                             {
                                 // Single-module unit: Components is trimmed at the end and
                                 // resolved as one module, and the customer component string is
                                 // that module's customer model.
                                 var strComponents = ODUInfo.m_strComponents.TrimEnd();//去除字符串中空白字符
                                 BasicUnit objUnits = GetBasicODUInfo(IsMetric, Series, strComponents, ODUInfo.m_ElectricSource.Frequence.ToString());
                                 if (objUnits != null)
                                 {
                                     ODUInfo.m_obBasicUnits.Add(objUnits);
                                 }
                                 else
                                 {
                                     VRFHelper.Logger.Log(LogType.Error, "找不到子模块：" + strComponents);
                                 }
                                 ODUInfo.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, strValue, false, IsMetric);
                                 ODUInfo.m_strComponentsCustomer = objUnits.m_strModelCustomer;
                             }
                             return ODUInfo;
                         }
                         catch (Exception ex)
                         {
                             VRFHelper.Logger.Log(LogType.Error, ex);
                             return null;
                         }
                     });
                ltODU = ltODU.Where(o => o != null).ToList();
            }
            #endregion
            #region Umatch外机单元
            else if (Series.m_ODUType.m_SelectorType == SelectorType.Umatch)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select * from ODUSpecification_UmatchMetric where SeriesID={0} and Freq='{1}'",
                            Series.m_iSeriesID, (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select * from ODUSpecification_UmatchImperial where SeriesID={0} and Freq='{1}'",
                                Series.m_iSeriesID, (int)m_Freq);
                }

                var ltQuery = _dbExecutor.Query<BaseODUInfo>(strAreaQuery,
                    reader =>
                    {
                        try
                        {
                            // Each Umatch row pairs an outdoor model with one indoor model. The
                            // row becomes a UmatchODU whose component is the model itself and
                            // which connects exactly one indoor unit.
                            UmatchODU ODUInfo = new UmatchODU();
                            ODUInfo.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                            ODUInfo.m_strSeriesName = Series.m_strSeriesName;
                            ODUInfo.m_strSeriesFlag = Series.m_strSeriesFlag;
                            ODUInfo.m_Coeff_A_Type = Series.m_Coeff_A_Type;
                            ODUInfo.m_Coeff_B_Type = Series.m_Coeff_B_Type;
                            ODUInfo.m_PipingDiaType = Series.m_PipingDiaType;
                            ODUInfo.m_PipingLimitGroup = Series.m_PipingLimitGroup;
                            ODUInfo.m_RefCalcType = Series.m_RefCalcType;

                            ODUInfo.m_UmatchIDUModel = reader["IndoorUnitModel"].ToString();
                            ODUInfo.m_strModel = reader["UnitModel"].ToString().Trim();
                            ODUInfo.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                            ODUInfo.m_ODUType = Series.m_ODUType;

                            string strIDUTpye = reader["IndoorUnitType"].ToString().Trim();
                            // The IndoorUnitType text maps to 11, 12 or 13, and both spellings of
                            // floor ceiling map to 13. Any other text leaves m_IndoorType at its
                            // default.
                            switch (strIDUTpye)
                            {
                                case "Cassette":
                                    ODUInfo.m_IndoorType = 11;
                                    break;
                                case "Duct":
                                    ODUInfo.m_IndoorType = 12;
                                    break;
                                case "Floor ceiling":
                                case "Floor Ceiling":
                                    ODUInfo.m_IndoorType = 13;
                                    break;
                                default:
                                    break;
                            }

                            ODUInfo.IsMetric = IsMetric;
                            double douValue = 0;//值变量
                            Energy energy1 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                energy1.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out douValue);
                                energy1.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            ODUInfo.m_douCapa_C = energy1;//制冷量

                            Energy energy = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                energy.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out douValue);
                                energy.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            ODUInfo.m_douCapa_H = energy;//制热量

                            Energy energy2 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                energy2.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out douValue);
                                energy2.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODUInfo.m_douPI_C = energy2;//制冷功率

                            Energy energy3 = new Energy();
                            if (IsMetric)
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                energy3.SetValue(douValue, EnergyUnit.kW);
                            }
                            else
                            {
                                ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out douValue);
                                energy3.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODUInfo.m_douPI_H = energy3;//制热功率

                            ODUInfo.m_ElectricSource = new ElectricSource
                            {
                                Voltage = reader["Volt"].ToString(),
                                Frequence = Convert.ToInt32(reader["Freq"].ToString()),
                                Phase = Convert.ToInt32(reader["Phases"].ToString())
                            };

                            ODUInfo.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), Series.m_ODUType.m_SelectorType, null, null, null);

                            #region 外机机组的尺寸，重量，容量
                            //Umatch只需要对接一台IDU,暂时不考虑Breaker
                            ODUInfo.m_Size = new Size()
                            {
                                Length = reader["Length"].ToString(),
                                Width = reader["Width"].ToString(),
                                Height = reader["Height"].ToString()
                            };
                            Weight weight = new Weight();
                            // Net weight is always stored in kg here, whatever the unit system.
                            ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out douValue);
                            weight.SetValue(douValue, WeightUnit.kg);
                            ODUInfo.m_NetWeight = weight;

                            //容量
                            Energy energy4 = new Energy();
                            // Capacity comes from CapSwitch, not from the model digits. Metric
                            // values are tenths, so 35 gives 3.5 kW. The raw value, truncated to
                            // int, is kept in m_CapSwitch and later used as the image capacity
                            // key.
                            ValueExtensions.ToDoubleForDB(reader["CapSwitch"].ToString(), out douValue);
                            ODUInfo.m_CapSwitch = (int)douValue;
                            if (!ODUInfo.IsMetric)
                            {
                                energy4.SetValue(douValue, EnergyUnit.kBtu);
                            }
                            else
                            {
                                douValue = douValue / 10;
                                energy4.SetValue(douValue, EnergyUnit.kW);
                            }
                            ODUInfo.m_douUnitCapa = energy4;
                            #endregion 外机机组的尺寸，重量，容量

                            //判断室外侧机组可连接室内机的数量
                            ODUInfo.m_iMaxIDUCount = 1;
                            //外机构成
                            ODUInfo.m_strComponents = ODUInfo.m_strModel;
                            ODUInfo.m_strComponentsCustomer = ODUInfo.m_strModelCustomer;
                            //缓存子模块的机组信息
                            string strComponents = ODUInfo.m_strComponents.TrimEnd();
                            BasicUnit objUnits = GetBasicODUInfo(IsMetric, Series, strComponents, ODUInfo.m_ElectricSource.Frequence.ToString(), ODUInfo.m_UmatchIDUModel);
                            if (objUnits != null)
                            {
                                ODUInfo.m_obBasicUnits.Add(objUnits);
                            }
                            else
                            {
                                VRFHelper.Logger.Log(LogType.Error, "找不到子模块：" + strComponents);
                            }

                            //获取外机机型图片
                            ODUInfo.m_strImgName = GetImageName(Series.m_ODUType.m_ImageGroup, ODUInfo.m_CapSwitch.ToString(), false, IsMetric);

                            //缓存IDU机型对应的对外机对象
                            if (m_UmatchOutInfo.Keys.Contains(ODUInfo.m_UmatchIDUModel))
                            {
                                m_UmatchOutInfo[ODUInfo.m_UmatchIDUModel].Add(ODUInfo);
                            }
                            else
                            {
                                m_UmatchOutInfo.Add(ODUInfo.m_UmatchIDUModel, new List<UmatchODU>() { ODUInfo });
                            }

                            return ODUInfo;
                        }
                        catch (Exception ex)
                        {
                            VRFHelper.Logger.Log(LogType.Error, ex);
                            return null;
                        }
                    });
                ltODU.AddRange(ltQuery.Where(o => o != null).ToList());
            }
            #endregion
            return ltODU;
        }

        /// <summary>
        /// Returns the operating temperature ranges for a working-condition ID: outdoor and indoor
        /// dry-bulb limits for cooling and heating, each set through CalcValue. Results are cached
        /// by ID. An unknown ID returns a blank WorkingCondtion that is not cached, so it is
        /// queried again next time.
        /// </summary>
        public WorkingCondtion GetODUWorkingCondition(int WorkingConditionID)
        {
            WorkingCondtion ltWorkingCondtion = new WorkingCondtion();
            if (!_dicWorkingCondtion.Keys.Contains(WorkingConditionID))
            {
                string strAreaQuery = string.Format("select * from ODUWorkingCondition where ID = {0}",
                                           WorkingConditionID);
                WorkingCondtion ltQuery = _dbExecutor.QuerySingle<WorkingCondtion>(strAreaQuery,
                     reader =>
                     {
                         WorkingCondtion ltWorkingCondtionTemp = new WorkingCondtion();
                         double low = 0;
                         double up = 0;
                         ValueExtensions.ToDoubleForDB(reader["MinOutDBT_C"].ToString(), out low);
                         ValueExtensions.ToDoubleForDB(reader["MaxOutDBT_C"].ToString(), out up);
                         Temperature tempLow = new Temperature { CalcValue = low };
                         Temperature tempUp = new Temperature { CalcValue = up };
                         ltWorkingCondtionTemp.m_OutOperationTemp_C = new OperationTemp { Low = tempLow, Up = tempUp };

                         ValueExtensions.ToDoubleForDB(reader["MinOutDBT_H"].ToString(), out low);
                         ValueExtensions.ToDoubleForDB(reader["MaxOutDBT_H"].ToString(), out up);
                         tempLow = new Temperature { CalcValue = low };
                         tempUp = new Temperature { CalcValue = up };
                         ltWorkingCondtionTemp.m_OutOperationTemp_H = new OperationTemp { Low = tempLow, Up = tempUp };

                         ValueExtensions.ToDoubleForDB(reader["MinInDBT_C"].ToString(), out low);
                         ValueExtensions.ToDoubleForDB(reader["MaxInDBT_C"].ToString(), out up);
                         tempLow = new Temperature { CalcValue = low };
                         tempUp = new Temperature { CalcValue = up };
                         ltWorkingCondtionTemp.m_InOperationTemp_C = new OperationTemp { Low = tempLow, Up = tempUp };

                         ValueExtensions.ToDoubleForDB(reader["MinInDBT_H"].ToString(), out low);
                         ValueExtensions.ToDoubleForDB(reader["MaxInDBT_H"].ToString(), out up);
                         tempLow = new Temperature { CalcValue = low };
                         tempUp = new Temperature { CalcValue = up };
                         ltWorkingCondtionTemp.m_InOperationTemp_H = new OperationTemp { Low = tempLow, Up = tempUp };
                         return ltWorkingCondtionTemp;
                     });

                if (ltQuery != null)
                {
                    ltWorkingCondtion = ltQuery;
                    _dicWorkingCondtion.Add(WorkingConditionID, ltWorkingCondtion);
                }
            }
            else
            {
                ltWorkingCondtion = _dicWorkingCondtion[WorkingConditionID];
            }

            return ltWorkingCondtion;
        }

        /// <summary>
        /// 获取外机设备图片信息
        /// </summary>
        private string GetImageName(int imgGroup, string Capa, bool isComponent, bool IsMetric)
        {
            // Finds the image name for an image group, capacity text and region. Combinations use
            // capacity '0', so one picture serves every combined size, and imperial units look up
            // rows flagged IsNorthAmerica. The whole OutdoorSeriesImg table is loaded into the
            // cache on first use, and a repeated key in that table makes Dictionary.Add throw. A
            // miss logs an error and returns an empty string.
            string strCapa = isComponent ? "0" : Capa;
            OutdoorSeriesImg objImage = new OutdoorSeriesImg
            {
                m_ImgGroup = imgGroup,
                m_Capacity = strCapa,
                m_IsNorthAmerica = !IsMetric
            };
            string strSqlFromOutdoorSeriesImg = string.Empty;
            if (_dicOutdoorSeriesImg.Count == 0)
            {
                strSqlFromOutdoorSeriesImg = "select ImageGroup,Capacity,Image,IsNorthAmerica from OutdoorSeriesImg";
                // The reader callback fills the cache and returns null, so the returned list is
                // not needed.
                var result = _dbExecutor.Query<object>(strSqlFromOutdoorSeriesImg,
                      reader =>
                      {
                          OutdoorSeriesImg objImage1 = new OutdoorSeriesImg();
                          objImage1.m_ImgGroup = Convert.ToInt32(reader["ImageGroup"].ToString());
                          objImage1.m_Capacity = reader["Capacity"].ToString();
                          objImage1.m_IsNorthAmerica = reader["IsNorthAmerica"].ToString().ToBooleanForDB();
                          string strImgName = reader["Image"].ToString();
                          _dicOutdoorSeriesImg.Add(objImage1, strImgName);
                          return null;
                      });
            }
            string strItem = string.Empty;

            if (_dicOutdoorSeriesImg.ContainsKey(objImage))
            {
                strItem = _dicOutdoorSeriesImg[objImage];
            }
            else
            {
                VRFHelper.Logger.Log(LogType.Error, "GetImageName()找不到图片");
            }

            return strItem;
        }

        private string GetUnitTopView(string oduImage)
        {
            // Returns the TopView key of the first entry whose UnitImage text contains the image
            // name as a substring; when several contain it, enumeration order decides. The table
            // is loaded once and GetInstance never clears it. No match logs an error and returns
            // an empty string.
            string strTopView = string.Empty;
            if (_dicOutdoorTopView.Count == 0)
            {
                string sql = "select * from OutdoorTopView";
                var result = _dbExecutor.Query<object>(sql,
                      reader =>
                      {
                          OutdoorTopView temp = new OutdoorTopView();
                          temp.m_TopView = reader["TopView"].ToString();
                          temp.m_OutdoorSeriesImgs = reader["UnitImage"].ToString();
                          _dicOutdoorTopView.Add(temp.m_TopView, temp);
                          return null;
                      });
            }
            foreach (var item in _dicOutdoorTopView)
            {
                if (item.Value.m_OutdoorSeriesImgs.Contains(oduImage))
                {
                    strTopView = item.Key;
                    break;
                }
            }
            if (strTopView == string.Empty)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetUnitTopView()找不到图片");
            }
            return strTopView;
        }

        /// <summary>
        /// 获取单品机组Series ID
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int GetVRFOduSeriesID(string model)
        {
            // Looks up a model's series ID among displayed rows of the metric table only, whatever
            // the unit system. Returns 0 when no row matches.
            int iSeriesID = 0;
            string strAreaQuery = string.Format("select SeriesID from ODUSpecificationMetric where UnitModel='{0}' and IsDisplay <> 0",
                            EscapeSql(model));

            int? result = _dbExecutor.QuerySingle<int?>(strAreaQuery,
                     reader =>
                     {
                         int iID = Convert.ToInt32(reader["SeriesID"].ToString());
                         return iID;
                     });
            if (result != null)
            {
                iSeriesID = (int)result;
            }
            return iSeriesID;
        }

        /// <summary>
        /// 获取Umatch外机噪声
        /// </summary>
        /// <param name="SeriesID"></param>
        /// <param name="Model"></param>
        /// <param name="IsMetric"></param>
        /// <returns></returns>
        public string GetUmatchNoise(int SeriesID, string Model, bool IsMetric)
        {
            // Returns the high, medium and low noise levels as 'H/M/L' text, for example
            // '52/49/46'. With no row, all three parts are empty and the result is '//'. The
            // lookup matches series and model only, not frequency.
            string H = string.Empty;
            string M = string.Empty;
            string L = string.Empty;

            string strAreaQuery = string.Empty;
            if (IsMetric)
            {
                strAreaQuery = string.Format("select Noise_H,Noise_M,Noise_L from ODUSpecification_UmatchMetric where SeriesID = {0} and UnitModel = '{1}'", SeriesID, EscapeSql(Model));
            }
            else
            {
                strAreaQuery = string.Format("select Noise_H,Noise_M,Noise_L from ODUSpecification_UmatchImperial where SeriesID = {0} and UnitModel = '{1}'", SeriesID, EscapeSql(Model));
            }

            String[] Noise = _dbExecutor.QuerySingle(strAreaQuery,
                     reader =>
                     {
                         return new string[] { reader["Noise_H"].ToString(), reader["Noise_M"].ToString(), reader["Noise_L"].ToString() };
                     });
            if (Noise != null)
            {
                H = Noise[0];
                M = Noise[1];
                L = Noise[2];
            }

            return string.Format("{0}/{1}/{2}", H, M, L);
        }

        /// <summary>
        /// 获取机组尺寸
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="UnitModel"></param>
        /// <param name="SelectorType"></param>
        /// <returns></returns>
        public string GetODUSize(bool IsMetric, string UnitModel, SelectorType SelectorType)
        {
            // Returns 'Width×Height×Length' from the specification table for the selector and unit
            // system; RoofTop units use their own tables. Each empty part is replaced by '-'.
            Size size;
            size = new Size();
            string strAreaQuery = string.Empty;//sql查询语句

            if (SelectorType == SelectorType.VRF)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select Length,Height,Width from ODUSpecificationMetric where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(UnitModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select Length,Height,Width from ODUSpecificationImperial where UnitModel='{0}' and Freq='{1}'",
                                   EscapeSql(UnitModel), (int)m_Freq);
                }
            }
            else if (SelectorType == SelectorType.Umatch)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select Length,Height,Width from ODUSpecification_UmatchMetric where UnitModel='{0}' and Freq='{1}'",
                                    EscapeSql(UnitModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select Length,Height,Width from ODUSpecification_UmatchImperial where UnitModel='{0}' and Freq='{1}'",
                                   EscapeSql(UnitModel), (int)m_Freq);
                }
            }
            else if (SelectorType == SelectorType.RoofTop)
            {
                if (IsMetric)
                {
                    strAreaQuery = string.Format("select Length,Height,Width from RoofTopSpecificationMetric where UnitModel='{0}' and Freq='{1}'",
                                                        EscapeSql(UnitModel), (int)m_Freq);
                }
                else
                {
                    strAreaQuery = string.Format("select Length,Height,Width from RoofTopSpecificationImperial where UnitModel='{0}' and Freq='{1}'",
                                                        EscapeSql(UnitModel), (int)m_Freq);
                }
            }

            Size queryResult = _dbExecutor.QuerySingle(strAreaQuery,
     reader =>
     {
         return new Size()
         {
             Length = reader["Length"].ToString(),
             Width = reader["Width"].ToString(),
             Height = reader["Height"].ToString()
         };
     });
            // A result equal to default(Size) means no row was read, so the fresh Size is kept.
            if (!queryResult.Equals(default(Size)))
                size = queryResult;
            string strWidth = String.IsNullOrEmpty(size.Width) ? "-" : size.Width;
            string strHeight = String.IsNullOrEmpty(size.Height) ? "-" : size.Height;
            string strLength = String.IsNullOrEmpty(size.Length) ? "-" : size.Length;
            return string.Format("{0}×{1}×{2}", strWidth, strHeight, strLength);
        }

        /// <summary>
        /// 获取机组ETAS能效信息
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public OdrETAS GetODUETAS(bool IsMetric, string UnitModel)
        {
            // Reads the efficiency figures for ducted and cassette pairings as raw text.
            // m_iSpacial is set only when EER_Duct is non-empty. No row returns a blank OdrETAS.
            OdrETAS ETAS = new OdrETAS();
            string strAreaQuery = string.Empty;//sql查询语句

            if (IsMetric)
            {
                strAreaQuery = string.Format("select EER_Duct,EER_Cassette,COP_Duct,COP_Cassette,Spower_Duct,Spower_Cassette,NS_Cooling_Duct,NS_Cooling_Cassette,NS_Heating_Duct,NS_Heating_Cassette,Price from ODUSpecificationMetric where UnitModel='{0}' and Freq='{1}'",
                                EscapeSql(UnitModel), (int)m_Freq);
            }
            else
            {
                strAreaQuery = string.Format("select EER_Duct,EER_Cassette,COP_Duct,COP_Cassette,Spower_Duct,Spower_Cassette,NS_Cooling_Duct,NS_Cooling_Cassette,NS_Heating_Duct,NS_Heating_Cassette,Price from ODUSpecificationImperial where UnitModel='{0}' and Freq='{1}'",
                               EscapeSql(UnitModel), (int)m_Freq);
            }

            OdrETAS queryResult = _dbExecutor.QuerySingle(strAreaQuery,
     reader =>
     {
         OdrETAS result = new OdrETAS();
         result.m_EERDucted = reader["EER_Duct"].ToString();
         result.m_EERCassette = reader["EER_Cassette"].ToString();
         result.m_COPDucted = reader["COP_Duct"].ToString();
         result.m_COPCassette = reader["COP_Cassette"].ToString();
         result.m_SPLDucted = reader["Spower_Duct"].ToString();
         result.m_SPLCassette = reader["Spower_Cassette"].ToString();
         result.m_NSCDucted = reader["NS_Cooling_Duct"].ToString();
         result.m_NSCCassette = reader["NS_Cooling_Cassette"].ToString();
         result.m_NSHDucted = reader["NS_Heating_Duct"].ToString();
         result.m_NSHCassette = reader["NS_Heating_Cassette"].ToString();
         if (result.m_EERDucted != "")
             result.m_iSpacial = true;
         return result;
     });
            if (queryResult != null)
                ETAS = queryResult;


            return ETAS;
        }

        /// <summary>
        /// 判断系列是否在当前区域显示
        /// </summary>
        /// <param name="id"></param>
        /// <param name="selectorType"></param>
        /// <returns></returns>
        public bool IsSericeDisplay(int id, SelectorType selectorType)
        {
            // True only when a series loaded for the current area has both the ID and the selector
            // type; the first call loads the area through GetAllODUSeriesForCurrArea. Series built
            // by InitSeriesForArea always carry SelectorType.VRF.
            foreach (KeyValuePair<string, List<ODUSeries>> keyValue in GetAllODUSeriesForCurrArea())
            {
                List<ODUSeries> ltODUSeries = keyValue.Value;

                foreach (ODUSeries item in ltODUSeries)
                {
                    if (item.m_iSeriesID == id && item.m_ODUType.m_SelectorType == selectorType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //如果该系列下的外机信息有与输入的BasicUnitList相同的对外机组合，那么返回该外机机信息
        private BaseODUInfo IfBaseOduInfoContainsUnit(List<BasicUnit> basicUnitList, List<BaseODUInfo> baseOduInfoAll)
        {
            // Returns the first catalogue unit whose '+'-separated components equal the module
            // list as a multiset, in any order. Units without '+', or with a different number of
            // components, are skipped. Returns null when no unit matches.
            try
            {
                BaseODUInfo baseOduInfoResult = null;
                // Each component slot gets its own single-entry dictionary, so repeated models
                // such as A+A keep separate true/false flags.
                List<Dictionary<string, bool>> ltUnitHelperDic = new List<Dictionary<string, bool>>();
                foreach (var item in baseOduInfoAll)
                {
                    if (item.m_strComponents.Contains('+'))
                    {
                        string[] strModelAll = item.m_strComponents.Split('+');
                        if (strModelAll.Count() == basicUnitList.Count)
                        {
                            foreach (var s in strModelAll)
                            {
                                Dictionary<string, bool> ltUnitHelper = new Dictionary<string, bool>();
                                ltUnitHelper.Add(s.Trim(), false);
                                ltUnitHelperDic.Add(ltUnitHelper);
                            }

                            // Each module marks the first still-unmarked slot whose model equals
                            // its trimmed model.
                            foreach (var unit in basicUnitList)
                            {
                                foreach (var ltUnitHelper in ltUnitHelperDic)
                                {
                                    if (ltUnitHelper.Keys.Contains(unit.m_strModel.Trim()) == true && ltUnitHelper[unit.m_strModel.Trim()] == false)
                                    {
                                        ltUnitHelper[unit.m_strModel.Trim()] = true;
                                        break;
                                    }
                                }
                            }
                            int i = 0;
                            foreach (var ds in ltUnitHelperDic)
                            {
                                foreach (var kp in ds)
                                {
                                    if (kp.Value == true)
                                    {
                                        i++;
                                    }
                                }
                            }
                            // The unit matches only when every slot was marked. Example:
                            // components A+A+B with modules B, A, A match; modules A, A, A mark
                            // only two slots, so the slots are cleared and the next unit is tried.
                            if (i == strModelAll.Count())
                            {
                                return item;
                            }
                            else
                            {
                                ltUnitHelperDic.Clear();
                            }
                        }
                    }
                }
                return baseOduInfoResult;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
