/*
 * Loads indoor-unit series and their unit models from the selection database, keeps them in a
 * cache keyed by series flag for one area and supply frequency, and answers lookups from that
 * cache or from direct queries. The one shared instance comes from GetInstance, which resolves it
 * from the dependency-injection container and, when area or frequency changes, empties the series
 * cache and the KIT part list so the next lookup reloads. Most lookups fill the cache on demand
 * through InitSeriesForArea, which maps each series row, builds its units through InitIDUInfo or
 * GetAllAHUKIT, and adds pressure, airflow or outdoor data with the per-type helpers.
 * GetIndoorSeriesInfo merges a single series by ID into the same cache under the same rules. The
 * remaining methods query specification tables directly for sizes, power, noise, images and
 * controller groups, passing model text through EscapeSql before it goes into quoted SQL.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using VRFCommon;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFSelectionCanvas.Enum;
using System.Security.Policy;

namespace VRFDataBase
{
    /// <summary>
    /// Every piece of cached state (series dictionary, KIT parts, EXV list, area and frequency)
    /// lives on the one instance handed out by GetInstance. No member takes a lock, so all callers
    /// read and change the same state, and a reload triggered by one caller is seen by the rest.
    /// </summary>
    public class DBIDUSeriesHelper : Interface.IDBIDUSeriesHelper
    {
        /// <summary>
        /// Set on the first GetInstance call and never reset; later calls only compare and update
        /// area and frequency on this same object.
        /// </summary>
        private static DBIDUSeriesHelper _DBIDUSeriesHelper;

        /// <summary>
        /// Runs each SQL string built in this class and hands the result rows to the callback given
        /// with it; the callbacks here mostly fill local variables or the cache and ignore what
        /// Query returns.
        /// </summary>
        private readonly VRFDataBase.Interface.IDbExecutor _dbExecutor;
        /// <summary>
        /// Outdoor-side lookups: the working condition object for rooftop series and the matched
        /// outdoor list for Umatch units.
        /// </summary>
        private readonly VRFDataBase.Interface.IDBODUSeriesHelper _oduSeriesHelper;

        /// <summary>
        /// Key is the series flag text, value is every series sharing that flag, in the order rows
        /// were merged. An empty dictionary means not loaded, which is the test each on-demand
        /// lookup makes before calling InitSeriesForArea; the getter returns the live dictionary
        /// itself.
        /// </summary>
        public Dictionary<string, List<IDUSeries>> m_dicIDUSeries
        {
            get { return _dicIDUSeries; }
            private set { _dicIDUSeries = value; }
        }

        /// <summary>
        /// Area used by InitSeriesForArea and GetIduControllerGroup; it changes only through
        /// GetInstance(Area, FrequenceType), which also empties the cache when the value differs.
        /// </summary>
        public Area m_AreaID
        {
            get { return _AreaID; }
            private set { _AreaID = value; }
        }
        /// <summary>
        /// Supply frequency; its integer value filters series rows and is compared as text with the
        /// Freq column of every specification query.
        /// </summary>
        public FrequenceType m_Freq
        {
            get { return _Freq; }
            private set { _Freq = value; }
        }
        /// <summary>
        /// AHU KIT parts read from the indoor specification table by InitKITUnitInfo and searched
        /// by GetAllAHUKIT by model and capacity switch; emptied together with the series cache on
        /// an area or frequency change.
        /// </summary>
        public List<AHUKIT> m_ltKITInfo
        {
            get { return ltKITInfo; }
            private set { ltKITInfo = value; }
        }

        /// <summary>
        /// Expansion valve bands read once by InitEXV. Their query has no area or frequency filter,
        /// and GetInstance does not empty this list when those change.
        /// </summary>
        public List<EXV> m_ltEXV
        {
            get { return ltEXV; }
            private set { ltEXV = value; }
        }
        private Dictionary<string, List<IDUSeries>> _dicIDUSeries = new Dictionary<string, List<IDUSeries>>();

        private List<AHUKIT> ltKITInfo = new List<AHUKIT>();

        private List<EXV> ltEXV = new List<EXV>();

        /// <summary>
        /// Both start at their enum defaults, which is what the queries use until GetInstance(Area,
        /// FrequenceType) assigns them.
        /// </summary>
        private Area _AreaID;

        private FrequenceType _Freq;

        /// <summary>
        /// Container constructor: the two dependencies are kept for all queries, and the caches
        /// start empty, so the first lookup triggers a load.
        /// </summary>
        public DBIDUSeriesHelper(VRFDataBase.Interface.IDbExecutor dbExecutor, VRFDataBase.Interface.IDBODUSeriesHelper oduSeriesHelper)
        {
            _dbExecutor = dbExecutor;
            _oduSeriesHelper = oduSeriesHelper;
        }

        /// <summary>
        /// Neither non-container constructor builds an object; both throw, so the fallback branches
        /// in GetInstance end in InvalidOperationException whenever AppServices.Provider is null,
        /// and the static field stays null for the next attempt.
        /// </summary>
        private DBIDUSeriesHelper(Area AreaID, FrequenceType Freq)
        {
            throw new InvalidOperationException(
                "DBIDUSeriesHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        public DBIDUSeriesHelper()
        {
            throw new InvalidOperationException(
                "DBIDUSeriesHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// Returns the shared instance without touching area or frequency. If this overload creates
        /// it, both stay at their defaults until the other overload runs, and any lookup made
        /// before that loads series for the default area and frequency.
        /// </summary>
        public static DBIDUSeriesHelper GetInstance()
        {
            if (_DBIDUSeriesHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    _DBIDUSeriesHelper = AppServices.Provider.GetRequiredService<DBIDUSeriesHelper>();
                }
                else
                {
                    _DBIDUSeriesHelper = new DBIDUSeriesHelper();
                }
            }

            return _DBIDUSeriesHelper;
        }

        /// <summary>
        /// Returns the shared instance set to the given area and frequency. On first creation both
        /// are simply assigned; afterwards a change in either one rewrites both and empties the
        /// series cache and KIT list, so the next lookup reloads under the new filter, while the
        /// EXV list is kept.
        /// </summary>
        public static DBIDUSeriesHelper GetInstance(Area AreaID, FrequenceType Freq)
        {
            if (_DBIDUSeriesHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    _DBIDUSeriesHelper = AppServices.Provider.GetRequiredService<DBIDUSeriesHelper>();
                }
                else
                {
                    _DBIDUSeriesHelper = new DBIDUSeriesHelper(AreaID, Freq);
                }
                _DBIDUSeriesHelper.m_AreaID = AreaID;
                _DBIDUSeriesHelper.m_Freq = Freq;
            }
            else
            {
                // Example: an instance on area A at 50 Hz called with area A at 60 Hz differs in
                // frequency, so the caches are emptied; calling again with A at 60 Hz matches and
                // keeps every cached series.
                if (_DBIDUSeriesHelper.m_AreaID != AreaID || _DBIDUSeriesHelper.m_Freq != Freq)
                {
                    _DBIDUSeriesHelper.m_AreaID = AreaID;
                    _DBIDUSeriesHelper.m_Freq = Freq;
                    // Only emptying here keeps the reload lazy: the next lookup finds Count 0 and
                    // runs InitSeriesForArea with the new values.
                    _DBIDUSeriesHelper.m_dicIDUSeries.Clear();
                    _DBIDUSeriesHelper.ltKITInfo.Clear();
                }
            }

            return _DBIDUSeriesHelper;
        }



        /// <summary>
        /// 获取当前区域下的所有内机系列列表 
        /// </summary>
        /// <returns>内机系列列表</returns>
        public Dictionary<string, List<IDUSeries>> GetAllIDUSeriesForCurrArea()
        {
            // One full load for the current area and frequency runs when nothing is cached. If
            // that load merges no series, the dictionary stays empty and the next call queries
            // again.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            // The caller gets the cache dictionary itself, so adding to or removing from it
            // changes what every later lookup sees.
            return m_dicIDUSeries;
        }



        #region 获取内机系列列表


        /// <summary>
        /// 获取当前区域下的所有内机系列列表 
        /// </summary>
        /// <param name="SeriesFlag">系列标识</param>
        /// <returns>内机系列列表</returns>
        public List<IDUSeries> GetIDUSeries(string SeriesFlag)
        {
            // The flag must equal a stored key exactly, under the dictionary's default
            // case-sensitive string comparison.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            if (m_dicIDUSeries.Keys.Contains(SeriesFlag))
                return m_dicIDUSeries[SeriesFlag];
            else
            {
                // An unknown flag is logged at fatal level and answered with null, so callers must
                // check the result.
                VRFHelper.Logger.Log(LogType.Fatal, "GetIDUSeries(): 获取不到对应系列标识的内机系列集合");
                return null;
            }
        }

        /// <summary>
        /// 通过内机系列ID获取内机系列名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetSeriesName(int id)
        {
            // The selector type is not considered: the first series with this ID found while
            // enumerating the flag lists gives its name, and an ID found in no list gives an empty
            // string.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            foreach (var s in m_dicIDUSeries.Keys)
            {
                var temp = m_dicIDUSeries[s].FirstOrDefault(item => item.m_iSeriesID == id);
                if (temp != null)
                    return temp.m_strSeriesName;
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据系列Id和选型类型获取当前内机系列的参数类型
        /// </summary>
        /// <param name="id"></param>
        /// <param name="selectorType"></param>
        /// <returns></returns>
        public ParameterType GetIDUParameterType(int id, SelectorType selectorType)
        {
            // The cache is searched twice for a series matching both ID and selector type; a
            // series with the same ID but another selector type never counts.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            foreach (var s in m_dicIDUSeries.Keys)
            {
                var temp = m_dicIDUSeries[s].FirstOrDefault(item => item.m_iSeriesID == id);
                if (temp != null && temp.m_SelectorType == selectorType)
                    return temp.m_ParameterType;
            }
            // When the series is not cached for this selector, it is loaded by ID and the cache is
            // searched again. The fallback is P0.
            GetIndoorSeriesInfo(id, selectorType);
            foreach (var s in m_dicIDUSeries.Keys)
            {
                var temp = m_dicIDUSeries[s].FirstOrDefault(item => item.m_iSeriesID == id);
                if (temp != null && temp.m_SelectorType == selectorType)
                    return temp.m_ParameterType;
            }
            return ParameterType.P0;
        }

        /// <summary>
        /// 根据系列ID获取当前区域下的系列集合
        /// </summary>
        /// <param name="SeriesID"></param>
        /// <returns></returns>
        public List<IDUSeries> GetIDUSeries(int SeriesID, SelectorType SelectorType)
        {
            // Returns the whole list stored under the flag of the first matching series, so the
            // caller receives every series sharing that flag, not just the one with this ID and
            // selector type.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            var ltIDUSeries = m_dicIDUSeries.FirstOrDefault(p => p.Value.FirstOrDefault(q => q.m_iSeriesID == SeriesID && q.m_SelectorType == SelectorType) != null).Value;
            if (ltIDUSeries != null)
                return m_dicIDUSeries[ltIDUSeries[0].m_strSeriesFlag];
            else
            {
                // With no match the failure is logged at fatal level and null is returned.
                VRFHelper.Logger.Log(LogType.Fatal, "GetIDUSeries(): 获取不到对应系列标识的内机系列集合");
                return null;
            }
        }

        #endregion 获取内机系列列表

        /// <summary>
        /// Reports which supply frequencies the area's indoor series use; it reads the database on
        /// every call and does not consult m_Freq or the cache.
        /// </summary>
        public int GetFreq(Area area)
        {
            return InitFreq(area);
        }

        private int InitFreq(Area area)
        {
            int areaId = (int)area;
            // The area value is matched as a substring of the stored AreaID text, so area 5
            // matches a stored '3,5' and also '15'.
            string sql = string.Format("select Frequence1,Frequence2 from IndoorSeries where AreaID like '%{0}%'", areaId);
            List<int> freqs = new List<int>();
            // The callback only collects numbers; its null return value is not used.
            _dbExecutor.Query<object>(sql, reader =>
            {
                int freq1, freq2;
                // A blank or non-numeric frequency cell is skipped by TryParse instead of failing
                // the whole query.
                if (int.TryParse(reader["Frequence1"].ToString(), out freq1))
                {
                    freqs.Add(freq1);
                }
                if (int.TryParse(reader["Frequence2"].ToString(), out freq2))
                {
                    freqs.Add(freq2);
                }
                return null;
            });
            // Example: rows (50, 60) and (50, blank) collect [50, 60, 50], which holds both
            // values, so the answer is 110; a single row (60, blank) gives 60.
            if (freqs.Contains(50) && freqs.Contains(60))
            {
                return 110;
            }
            else if (freqs.Contains(50) && !freqs.Contains(60))
            {
                return 50;
            }
            else if (!freqs.Contains(50) && freqs.Contains(60))
            {
                return 60;
            }
            else
            {
                // No 50 and no 60 at all, including an area with no rows, throws
                // ArgumentNullException, which this class does not catch.
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Fills the cache for one area and frequency: series rows are read in display order, each
        /// row becomes an IDUSeries with its unit list, and the series is merged into the
        /// dictionary by flag and ID. A row whose unit list comes out empty is dropped before the
        /// merge.
        /// </summary>
        private void InitSeriesForArea(Area area, FrequenceType Freq)
        {
            int areaId = (int)area;
            try
            {
                // Each indoor series turns its standard controller number into a controller object
                // through this helper.
                DBControllerHelper controllerHelper = DBControllerHelper.GetInstance();
                // The type codes match InitIDUInfo's Type parameter: 0 selects IndoorSeries, 1 the
                // Umatch series table, 2 RoofTopSeries. The check below skips 1, so this pass
                // reads only the indoor and rooftop tables.
                for (int type = 0; type < 3; type++)
                {
                    if (type == 1)
                    {
                        continue;
                    }
                    string sql = "";
                    switch (type)
                    {
                        // Indoor rows must list the area, use the frequency as either of their two
                        // supplies, be current (IsObSolete 0) and shown (IsDisplay not 0);
                        // ordering by DisplayOrder decides the order in which flags and series
                        // enter the cache.
                        case 0:
                            //室内机
                            sql = string.Format("select * from IndoorSeries where AreaID like '%{0}%' and (Frequence1={1} or Frequence2={1} ) and IsObSolete=0 and IsDisplay<>0 Order By DisplayOrder", areaId, (int)Freq);
                            break;
                        case 1:
                            //Umatch室内机
                            sql = string.Format(
                                 "select * from IndoorSeries_UMatch where AreaID like '%{0}%'   and (Frequence1={1} or Frequence2={1} ) and IsObSolete=0 and IsDisplay<>0 Order By DisplayOrder",
                                 (int)area, (int)Freq);
                            break;
                        // Rooftop rows use the same area, frequency and visibility filters as
                        // indoor rows.
                        case 2:
                            //屋顶机
                            sql = string.Format(
                                 "select * from RoofTopSeries where AreaID like '%{0}%'   and (Frequence1={1} or Frequence2={1} ) and IsObSolete=0 and IsDisplay<>0 Order By DisplayOrder",
                                 (int)area, (int)Freq);
                            break;
                    }
                    // The callback maps one row at a time and carries the type code through the
                    // closure; returning null before the merge at its end is how a row is kept out
                    // of the cache.
                    _dbExecutor.Query(sql, reader =>
                    {
                        var Series = new IDUSeries();

                        switch (type)
                        {
                            case 0:
                                // These Convert.ToInt32 calls sit outside the inner try, so a
                                // blank ID, order, parameter type or supply cell throws out of the
                                // callback instead of being logged as a unit failure.
                                Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                Series.m_strSeriesName = reader["SeriesName"].ToString();
                                Series.m_SelectorType = SelectorType.VRF;
                                Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                                Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                                Series.m_strImgName = reader["Image"].ToString();
                                Series.m_ParameterType = (ParameterType)Convert.ToInt32(reader["ParameterType"].ToString());
                                Series.m_CadGroup = reader["CadGroup"].ToString();
                                Series.m_ElectricSource1 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage1"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase1"].ToString())
                                };
                                Series.m_IsSupportCanvas = reader["IsSupportCanvas"].ToString().ToBooleanForDB();
                                Series.m_PipeConnectModel = (DeviceConnectMode)Convert.ToInt32(reader["PipeSide"].ToString());
                                Series.m_WindMode = (WindMode)Convert.ToInt32(reader["WindSide"].ToString());
                                Series.m_TopViewType = reader["TopViewType"].ToString();
                                Series.m_IsCassette = reader["IsCassette"].ToString().ToBooleanForDB();
                                Series.m_IsSupportEXV = reader["IsSupportEXV"].ToString().ToBooleanForDB();
                                int control = Convert.ToInt32(reader["StandardController"].ToString());
                                int sa = 0;
                                // A blank StandardSA keeps 0; any other text must parse as an
                                // integer.
                                if (reader["StandardSA"].ToString() != "")
                                {
                                    sa = Convert.ToInt32(reader["StandardSA"].ToString());
                                }
                                Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                                var IsUsingSeriesController = reader["IsUsingSeriesController"].ToString().ToBooleanForDB();
                                var refrigerant = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                                string controllerGroup = reader["ControllerGroup"].ToString();
                                // A series that does not use its own controller group gets one
                                // chosen from area, duct type and refrigerant, which replaces the
                                // ControllerGroup column value.
                                if (!IsUsingSeriesController)
                                {
                                    controllerGroup = GetIduControllerGroup((int)area, Series.m_IDUType, refrigerant);
                                }

                                // m_IsMetric is the inverse of IsImperial; it decides which
                                // specification table the units are read from and whether values
                                // are stored in kW, m3/h and kg or in kBtu, CFM and lbs.
                                Series.m_IDUSeriesType = new IDUSeriesType()
                                {
                                    m_StandardController = control,
                                    m_Controller = controllerHelper.GetController(control),
                                    m_IsRefSensorBuiltIn = reader["IsRefSensorBuiltIn"].ToString().ToBooleanForDB(),
                                    m_StandardSA = sa,
                                    m_SAGroup = reader["SAGroup"].ToString(),
                                    m_controllerGroup = controllerGroup,
                                    m_IsMetric = !(reader["IsImperial"].ToString().ToBooleanForDB()),
                                    m_IsTransRefrigerant = reader["IsTransRefrigerant"].ToString().ToBooleanForDB(),
                                    m_RefrigerantType = refrigerant,
                                    m_IsUsingSeriesController = IsUsingSeriesController
                                };

                                Series.m_ElectricSource2 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage2"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase2"].ToString())
                                };
                                // Unit loading has its own guard: an exception here is logged, and
                                // the series is still merged with whatever unit list it then
                                // holds.
                                try
                                {
                                    // Each indoor type chooses its unit class and extra data:
                                    // plain units need only their specifications, fresh-air D
                                    // units add airflow and pressure looked up by capacity,
                                    // fresh-air X and duct units add pressure looked up by model,
                                    // and KIT units are built from the KIT table. Any other
                                    // IDUType leaves m_ltIDU untouched.
                                    switch (Series.m_IDUType)
                                    {
                                        case IDUType.NormalIDU:
                                            Series.m_ltIDU = InitIDUInfo<BaseIDUInfo>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            break;
                                        case IDUType.FreshAir_D:
                                            List<FreshAir_D> ltIDU = InitIDUInfo<FreshAir_D>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            foreach (FreshAir_D iduInfo in ltIDU)
                                            {
                                                GetIDUPressureFresh_D_NewFromDB(iduInfo);//风机盘管从数据库获取风压数据
                                            }
                                            Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                            break;
                                        case IDUType.FreshAir_X:
                                            List<FreshAir_X> ltFreshAir_X = InitIDUInfo<FreshAir_X>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            foreach (FreshAir_X iduInfo in ltFreshAir_X)
                                            {
                                                GetIDUPressureFromDB(iduInfo.m_strModel, iduInfo);
                                            }
                                            Series.m_ltIDU = ltFreshAir_X.Cast<BaseIDUInfo>().ToList();
                                            break;
                                        case IDUType.AHUKIT:
                                            // KIT units do not pass through InitIDUInfo;
                                            // GetAllAHUKIT combines the KIT table with
                                            // specification parts.
                                            Series.m_ltIDU = GetAllAHUKIT(Series).Cast<BaseIDUInfo>().ToList();
                                            break;
                                        case IDUType.Duct:
                                            List<Duct> ltDuct = InitIDUInfo<Duct>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            foreach (Duct iduInfo in ltDuct)
                                            {
                                                GetIDUPressureFromDB(iduInfo.m_strModel, iduInfo);
                                            }
                                            // Ducts are re-sorted by unit capacity, replacing
                                            // InitIDUInfo's order by displayed cooling capacity.
                                            Series.m_ltIDU = ltDuct.Cast<BaseIDUInfo>().OrderBy(item => item.m_douUnitCapa.CalcValue).ToList();
                                            break;
                                        case IDUType.Umatch_Duct:
                                            // A Umatch duct series listed in IndoorSeries is read
                                            // as Duct from the indoor specification table with the
                                            // general pressure table, the same path as a normal
                                            // duct series.
                                            ltDuct = InitIDUInfo<Duct>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            foreach (Duct iduInfo in ltDuct)
                                            {
                                                GetIDUPressureFromDB(iduInfo.m_strModel, iduInfo);
                                            }
                                            Series.m_ltIDU = ltDuct.Cast<BaseIDUInfo>().OrderBy(item => item.m_douUnitCapa.CalcValue).ToList();
                                            break;
                                    }
                                    // A series with no displayed units is dropped: returning here
                                    // skips the merge below.
                                    if (Series.m_ltIDU.Count == 0)
                                        return null;
                                    // Each unit is given the series' IDUSeriesType so controller,
                                    // refrigerant and metric settings travel with the unit.
                                    foreach (BaseIDUInfo iduInfo in Series.m_ltIDU)
                                    {
                                        iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                                    }
                                }
                                catch (Exception err)
                                {
                                    VRFHelper.Logger.Log(LogType.Fatal, err);
                                }

                                break;
                            case 1:
                                Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                Series.m_SelectorType = SelectorType.Umatch;
                                Series.m_strSeriesName = reader["SeriesName"].ToString();
                                Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                                Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                                Series.m_strImgName = reader["Image"].ToString();
                                Series.m_ElectricSource1 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage1"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase1"].ToString())
                                };
                                Series.m_FuncType = (FuncType)Convert.ToInt32(reader["FuncType"].ToString());
                                Series.m_ElectricSource2 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage2"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase2"].ToString())
                                };
                                string UnitModel = reader["UnitModel"].ToString().Trim();
                                Series.m_IDUSeriesType = new IDUSeriesType()
                                {
                                    m_controllerGroup = reader["ControllerGroup"].ToString(),
                                    m_IsMetric = UnitModel.Trim().EndsWith(")") ? false : true
                                };
                                try
                                {
                                    Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                                    switch (Series.m_IDUType)
                                    {
                                        case IDUType.Umatch:
                                        case IDUType.Umatch_FC:
                                            List<UmatchIDU> ltIDU = InitIDUInfo<UmatchIDU>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                            break;
                                        case IDUType.Umatch_Duct:
                                            ltIDU = InitIDUInfo<UmatchIDU>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                            break;
                                    }

                                    foreach (var iduInfo in Series.m_ltIDU)
                                    {
                                        var iduItem = iduInfo;
                                        GetUmatchIDU(iduItem, Series.m_IDUSeriesType.m_IsMetric);
                                        iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                                    }
                                    var infoItem = Series.m_ltIDU.Cast<UmatchIDU>().FirstOrDefault(p => p.m_UmatchODUList.Count > 1);
                                    if (infoItem == null)
                                    {
                                        infoItem = Series.m_ltIDU[0] as UmatchIDU;
                                        if (infoItem.m_UmatchODUList.Count != 0)
                                        {
                                            Series.m_ODUPowerList.Add(infoItem.m_UmatchODUList[0].m_ElectricSource);
                                        }
                                    }
                                    else
                                    {
                                        foreach (UmatchODU odu in infoItem.m_UmatchODUList)
                                        {
                                            Series.m_ODUPowerList.Add(odu.m_ElectricSource);
                                        }
                                    }
                                    if (infoItem.m_UmatchODUList.Count != 0)
                                    {
                                        Series.m_ODUSeriesFlag = infoItem.m_UmatchODUList[0].m_strSeriesFlag;
                                    }
                                }
                                catch (Exception err)
                                {
                                    VRFHelper.Logger.Log(LogType.Fatal, err);
                                }

                                break;
                            // Rooftop series have no metric column; they are set to metric below,
                            // and their units also serve as their own outdoor units.
                            case 2:

                                Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                Series.m_SelectorType = SelectorType.RoofTop;
                                Series.m_strSeriesName = reader["SeriesName"].ToString();
                                Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                                Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                                Series.m_strImgName = reader["Image"].ToString();
                                Series.m_Coeff_A_Type = Convert.ToInt32(reader["Coeff_A_Type"].ToString());
                                Series.m_ElectricSource1 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage1"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase1"].ToString())
                                };
                                Series.m_FuncType = (FuncType)Convert.ToInt32(reader["FuncType"].ToString());
                                Series.m_ElectricSource2 = new ElectricSource()
                                {
                                    Voltage = reader["Voltage2"].ToString(),
                                    Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                                    Phase = Convert.ToInt32(reader["Phase2"].ToString())
                                };
                                Series.m_Refrigerant = reader["Refrigerant"].ToString();
                                Series.m_Priority = Convert.ToInt32(reader["Priority"].ToString());
                                int workingConditionId = Convert.ToInt32(reader["WorkingConditionID"].ToString());
                                // The stored number is an ID; the outdoor helper turns it into the
                                // working-condition value kept on the series.
                                Series.m_WorkingConditionID = _oduSeriesHelper.GetODUWorkingCondition(workingConditionId);
                                Series.m_IDUSeriesType = new IDUSeriesType()
                                {
                                    m_controllerGroup = reader["ControllerGroup"].ToString(),
                                    m_IsMetric = true
                                };
                                try
                                {
                                    Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                                    switch (Series.m_IDUType)
                                    {
                                        case IDUType.AHU:
                                            // Only an AHU-type rooftop series gets units; any
                                            // other IDUType leaves m_ltIDU untouched.
                                            List<RoofTop> ltIDU = InitIDUInfo<RoofTop>(Series.m_IDUSeriesType.m_IsMetric, Series, type);
                                            foreach (RoofTop iduInfo in ltIDU)
                                            {
                                                GetRoofTopPressuer(iduInfo);
                                                iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                                            }
                                            Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                            break;
                                    }

                                    // SetRoofTopOutInfo prepares each unit's outdoor entry, and
                                    // the series' coefficient type is copied onto every unit.
                                    foreach (BaseIDUInfo iduInfo in Series.m_ltIDU)
                                    {
                                        SetRoofTopOutInfo(iduInfo);
                                        RoofTop roofTop = iduInfo as RoofTop;
                                        roofTop.m_Coeff_A_Type = Series.m_Coeff_A_Type;
                                    }
                                    // The packaged unit is its own outdoor unit, so its outdoor
                                    // power is the series' own supply.
                                    Series.m_ODUPowerList.Add(Series.m_ElectricSource1);
                                    // An empty rooftop series is dropped here, after its power
                                    // entry was added, so none of it reaches the cache.
                                    if (Series.m_ltIDU.Count == 0)
                                        return null;
                                }
                                catch (Exception err)
                                {
                                    VRFHelper.Logger.Log(LogType.Fatal, err);
                                }
                                break;
                        }
                        // Merge rule: a new flag starts its own list; under an existing flag the
                        // series is added only when no series with the same ID is already there,
                        // so reading the same rows twice adds nothing new.
                        if (!m_dicIDUSeries.Keys.Contains(Series.m_strSeriesFlag))
                        {
                            m_dicIDUSeries.Add(Series.m_strSeriesFlag, new List<IDUSeries>() { Series });
                        }
                        else
                        {
                            List<IDUSeries> ltIDU = m_dicIDUSeries[Series.m_strSeriesFlag];
                            if (!ltIDU.Any(item => item.m_iSeriesID == Series.m_iSeriesID))
                            {
                                ltIDU.Add(Series);
                            }
                            // Fresh-air series sharing a flag are kept in order of their first
                            // unit's high airflow, which needs a non-empty unit list in every
                            // series of that flag. Example: first units at 800 and 500 m3/h put
                            // the 500 series first.
                            if (Series.m_IDUType == IDUType.FreshAir_X || Series.m_IDUType == IDUType.FreshAir_D)
                            {
                                ltIDU = ltIDU.Cast<IDUSeries>().OrderBy(item => item.m_ltIDU[0].m_WindVol_H.CalcValue).ToList();
                            }
                            // OrderBy builds a new list, so the result is stored back under the
                            // flag.
                            m_dicIDUSeries[Series.m_strSeriesFlag] = ltIDU;
                        }
                        return Series;
                    });
                }


            }
            catch (Exception err)
            {
                // An exception escaping the queries ends the load here and is only logged; series
                // merged before it stay cached, and because the dictionary is then non-empty,
                // later lookups do not retry the load.
                VRFHelper.Logger.Log(LogType.Fatal, err);
            }

        }

        /// <summary>
        /// Chooses a controller group code from area, duct or non-duct, and refrigerant. Example:
        /// Middle_East with R410A gives V19 for a duct and V20 otherwise; Middle_East with another
        /// refrigerant gives V21 or V22.
        /// </summary>
        private string GetIduControllerGroup(int AreaID, IDUType iDUType, RefrigerantType refrigerant)
        {
            var isDuct = iDUType == IDUType.Duct;
            // The raw area value 2 is tested before the named areas; under it R410A gives V25 or
            // V26 and any other refrigerant V23 or V24.
            if (AreaID == 2)
            {
                switch (refrigerant)
                {
                    case RefrigerantType.R410A:
                        if (isDuct)
                        {
                            return "V25";
                        }
                        else
                        {
                            return "V26";
                        }

                    default:
                        if (isDuct)
                        {
                            return "V23";
                        }
                        else
                        {
                            return "V24";
                        }
                }
            }
            else if (AreaID == (int)Area.Asia)
            {
                // Asia ignores the refrigerant: V17 for a duct, V18 otherwise.
                if (isDuct)
                {
                    return "V17";
                }
                else
                {
                    return "V18";
                }
            }
            else if (AreaID == (int)Area.Middle_East)
            {
                switch (refrigerant)
                {
                    case RefrigerantType.R410A:
                        if (isDuct)
                        {
                            return "V19";
                        }
                        else
                        {
                            return "V20";
                        }

                    default:
                        if (isDuct)
                        {
                            return "V21";
                        }
                        else
                        {
                            return "V22";
                        }
                }
            }
            // Every other area falls back to V19 or V20 whatever the refrigerant, the same codes
            // as Middle_East with R410A.
            if (isDuct)
            {
                return "V19";
            }
            else
            {
                return "V20";
            }
        }

        /// <summary>
        /// Finds the first valve band containing the capacity, lower bound exclusive and upper
        /// bound inclusive. Example: bands (0, 2.8] and (2.8, 5.6] give the first band for 2.8, the
        /// second for 2.81, and null for 0 or anything above 5.6.
        /// </summary>
        public VRFModel.IndoorUnit.EXV GetEXV(double Unitcapa)
        {
            // Loaded on first use and kept for the life of the instance, area changes included.
            if (ltEXV.Count == 0)
            {
                InitEXV();
            }
            return ltEXV.FirstOrDefault(item => item.m_CapaMin < Unitcapa && item.m_CapaMax >= Unitcapa);
        }

        private void InitEXV()
        {
            // Reads the whole table; an ID already in the list keeps its first row, so calling
            // this again adds no duplicates.
            string sql = string.Format("select * from EXV_Model");
            _dbExecutor.Query(sql, reader =>
            {
                EXV exv = new EXV();
                exv.ID = Convert.ToInt32(reader["ID"].ToString());
                exv.m_strModel = reader["UnitModel"].ToString();
                exv.m_strModelCustomer = reader["UnitModelCustomer"].ToString();
                exv.m_CapaMin = Convert.ToDouble(reader["Cap_Min"].ToString());
                exv.m_CapaMax = Convert.ToDouble(reader["Cap_Max"].ToString());
                exv.m_Image = reader["EXVImage"].ToString();
                if (ltEXV.FirstOrDefault(item => item.ID == exv.ID) == null)
                {
                    ltEXV.Add(exv);
                }
                return exv;
            });
        }

        #region Umatch机组信息获取

        /// <summary>
        /// 获取Umatch室内机组单机信息
        /// </summary>
        /// <param name="umatchIdu">Umatch室内机</param>
        /// <param name="IsMetric">切换公英制</param>
        public void GetUmatchIDU(BaseIDUInfo umatchIdu, bool IsMetric)
        {
            // The argument must be a UmatchIDU; for any other type the as-cast gives null and the
            // next line throws.
            UmatchIDU umatch = umatchIdu as UmatchIDU;
            // The outdoor helper fills this unit's list of matching outdoor units for its model.
            _oduSeriesHelper.GetUmatchOutInfo(umatch.m_UmatchODUList, umatch.m_strModel);
            if (umatch.m_UmatchODUList.Count != 0)
            {
                // Capacity switch, unit capacity and power input (the cooling one) come from the
                // first matched outdoor unit; with no match these fields keep their earlier
                // values.
                umatch.m_CapSwitch = umatch.m_UmatchODUList[0].m_CapSwitch;
                umatch.m_douUnitCapa = umatch.m_UmatchODUList[0].m_douUnitCapa;
                umatch.m_douPI = umatch.m_UmatchODUList[0].m_douPI_C;
            }

            // Only the duct variant reads external static pressure; plain and FC variants need
            // nothing more.
            switch (umatchIdu.m_IDUType)
            {
                case IDUType.Umatch:
                case IDUType.Umatch_FC:
                    break;
                case IDUType.Umatch_Duct:
                    GetUmatchDuctPressuer(umatch);
                    break;
            }
            return;
        }

        /// <summary>
        /// Reads the Umatch duct's pressure row by model: the optional-pressure text goes into both
        /// the optional and the allowed-range fields, and the default pressure is stored in Pa for
        /// a metric series or inWG otherwise. With several rows the last wins; with none the unit
        /// is unchanged. The unit's IDUSeriesType must be set beforehand because its metric flag is
        /// read.
        /// </summary>
        public void GetUmatchDuctPressuer(UmatchIDU iduDuctInfo)
        {
            string sql = string.Format("select * from IDUPressure_Umatch where UnitModel = '{0}'", EscapeSql(iduDuctInfo.m_strModel));
            _dbExecutor.Query<object>(sql, reader =>
            {
                iduDuctInfo.m_strOptionalPressure = reader["OptionalPressure"].ToString();
                Pressure pre = new Pressure();
                double value = 0.0;

                // The parsed number lands in value; the pressure unit follows the series' metric
                // flag rather than the table.
                VRFCommon.ValueExtensions.ToDoubleForDB(reader["DefualtPressure"].ToString(), out value);
                if (iduDuctInfo.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                iduDuctInfo.m_douDefualtPressure = pre;


                iduDuctInfo.m_strAllowPressureRange = reader["OptionalPressure"].ToString();
                pre = new Pressure();
                value = 0.0;
                return null;
            });
        }

        #endregion Umatch机组信息获取

        #region 屋顶机组信息获取

        #region 获取屋顶机组的外部静压

        #region 设置屋顶机组室外机信息

        /// <summary>
        /// 设置屋顶机组室外机信息
        /// </summary>
        /// <param name="roofTop">屋顶机组</param>
        public void SetRoofTopOutInfo(BaseIDUInfo roofTop)
        {
            // The argument must be a RoofTop. CopyData is called before the unit's
            // m_RoofTopODUInfo is appended to its own m_RoofTopList, so the list receives that
            // object as CopyData leaves it.
            RoofTop rt = roofTop as RoofTop;
            rt.CopyData();
            rt.m_RoofTopList.Add(rt.m_RoofTopODUInfo);
        }


        #endregion 设置屋顶机组室外机信息

        /// <summary>
        /// 获得屋顶机组的外部静压
        /// </summary>
        /// <param name="iduInfo">屋顶机组</param>
        public void GetRoofTopPressuer(RoofTop iduInfo)
        {
            // Same reading as the Umatch duct pressure, from the rooftop pressure table: optional
            // text into both the optional and allowed-range fields, default pressure in Pa or inWG
            // by the unit's series metric flag, the last row winning and no row leaving the unit
            // unchanged.
            string sql = string.Format("select * from IDUPressure_RoofTop where UnitModel = '{0}'",
               EscapeSql(iduInfo.m_strModel));
            _dbExecutor.Query<object>(sql, reader =>
            {
                iduInfo.m_strOptionalPressure = reader["OptionalPressure"].ToString();
                Pressure pre = new Pressure();
                double value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["DefualtPressure"].ToString(), out value);
                if (iduInfo.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                iduInfo.m_douDefualtPressure = pre;


                iduInfo.m_strAllowPressureRange = reader["OptionalPressure"].ToString();
                pre = new Pressure();
                value = 0.0;
                return null;

            });

        }

        #endregion 获取屋顶机组的外部静压

        /// <summary>
        /// 根据屋顶机组ID和适用机型获取屋顶机组
        /// </summary>
        /// <param name="SeriesFlag">系列标识</param>
        /// <param name="SeriesID">系列 ID</param>
        /// <returns>屋顶机组</returns>
        public IDUSeries GetIDUSeries(string SeriesFlag, int SeriesID)
        {
            // Never returns null: an unknown flag, or an ID not found in a multi-series list,
            // gives a fresh empty IDUSeries, so callers detect failure from its default fields.
            IDUSeries returnIDUSeries = new IDUSeries();
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }

            if (m_dicIDUSeries.Keys.Contains(SeriesFlag))
            {
                List<IDUSeries> ltIDUSeries = m_dicIDUSeries[SeriesFlag];
                // With one series under the flag the ID is not checked. Example: a flag holding
                // only series 7, asked for series 9, still returns series 7.
                if (ltIDUSeries.Count == 1)
                {
                    returnIDUSeries = ltIDUSeries[0];
                }
                else
                {
                    returnIDUSeries = ltIDUSeries.FirstOrDefault(item => item.m_iSeriesID == SeriesID);
                    if (returnIDUSeries == null)
                    {
                        returnIDUSeries = new IDUSeries();
                        // Only the multi-series miss is logged; an unknown flag returns the empty
                        // series silently.
                        VRFHelper.Logger.Log(LogType.Fatal, string.Format("GetIDUSeries(): 获取不到对应屋顶机系列标识{0}的外机系列", SeriesID));
                    }
                }
            }

            return returnIDUSeries;
        }

        #region 获取屋顶机组信息

        /// <summary>
        /// 获取屋顶机组的噪声
        /// </summary>
        /// <param name="SeriesID">屋顶机组机组的系列标识</param>
        /// <param name="Model">屋顶机组机组机型代码</param>
        /// <param name="IsMetric">是否公制</param>
        /// <returns>高/中/低噪声</returns>
        public string GetRoofTopNoise(int SeriesID, string Model, bool IsMetric)
        {
            // Reads high, medium and low noise for a rooftop model from the metric or imperial
            // table, chosen by IsMetric, and joins them with '/'. A stored '/' is shown as '-'
            // because '/' is the joining character. Example: 52, '/', 45 gives '52/-/45'; no row
            // gives '//'.
            string Noise_H = string.Empty;
            string Noise_M = string.Empty;
            string Noise_L = string.Empty;
            string sql = string.Empty;
            if (IsMetric)
            {
                sql = string.Format("select Noise_H,Noise_M,Noise_L from RoofTopSpecificationMetric where SeriesID = {0} and UnitModel = '{1}'", SeriesID, EscapeSql(Model));
            }
            else
            {
                sql = string.Format("select Noise_H,Noise_M,Noise_L from RoofTopSpecificationImperial where SeriesID = {0} and UnitModel = '{1}'", SeriesID, EscapeSql(Model));
            }
            // With several rows the last one read wins.
            _dbExecutor.Query<object>(sql, reader =>
            {
                Noise_H = reader["Noise_H"].ToString();
                Noise_M = reader["Noise_M"].ToString();
                Noise_L = reader["Noise_L"].ToString();
                return null;

            });
            if (Noise_H == "/")
            {
                Noise_H = "-";
            }
            if (Noise_M == "/")
            {
                Noise_M = "-";
            }
            if (Noise_L == "/")
            {
                Noise_L = "-";
            }
            return Noise_H + "/" + Noise_M + "/" + Noise_L;
        }

        #endregion 获取屋顶机组信息

        #endregion 屋顶机组信息获取

        #region 风机盘管机组和新风机组风压数据获取

        /// <summary>
        /// 获取风压数据
        /// </summary>
        /// <param name="UnitModel">机组机型</param>
        /// <param name="IDU">机组</param>
        public Duct GetIDUPressureFromDB(string UnitModel, Duct IDU)
        {
            // Reads the general pressure row by model and sets default pressure (Pa or inWG by the
            // unit's series metric flag) and optional pressure text on the given unit, which is
            // also returned. The last row wins; no row leaves the unit unchanged.
            string sql = string.Format(string.Format("select * from IDUPressure where UnitModel='{0}'", EscapeSql(UnitModel)));
            _dbExecutor.Query<object>(sql, reader =>
            {
                // The unit's IDUSeriesType must already be set; InitIDUInfo with Type 0 sets it,
                // which is how ducts loaded in this class arrive here.
                bool IsMetric = IDU.m_IDUSeriesType.m_IsMetric;
                Pressure pre = new Pressure();
                double value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["DefualtPressure"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douDefualtPressure = pre;
                pre = new Pressure();
                value = 0.0;

                IDU.m_strOptionalPressure = reader["OptionalPressure"].ToString();

                return null;
            });
            return IDU;
        }

        /// <summary>
        /// 从数据库中获取风压数据
        /// </summary>
        /// <param name="UnitModel"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        private BaseIDUInfo GetIDUPressureFromDB(string UnitModel, FreshAir_X IDU)
        {
            // Same reading as the Duct overload, plus the MatchODU text; the same object comes
            // back.
            string sql = string.Format(string.Format("select * from IDUPressure where UnitModel='{0}'", EscapeSql(UnitModel)));
            _dbExecutor.Query<object>(sql, reader =>
            {
                bool IsMetric = IDU.m_IDUSeriesType.m_IsMetric;
                Pressure pre = new Pressure();
                double value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["DefualtPressure"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douDefualtPressure = pre;
                pre = new Pressure();
                value = 0.0;

                IDU.m_strOptionalPressure = reader["OptionalPressure"].ToString();
                FreshAir_X fX = IDU;
                if (fX != null)
                {
                    fX.m_strMatchODU = reader["MatchODU"].ToString();
                    IDU = fX;
                }
                return null;
            });
            return IDU;
        }

        /// <summary>
        /// 获取风机盘管的余压
        /// </summary>
        /// <param name="UnitModel">型号</param>
        /// <param name="IDU">机组</param>
        /// <returns>机组</returns>
        private FreshAir_D GetIDUPressureFresh_DFromDB(string UnitModel, FreshAir_D IDU)
        {
            string sql = string.Format(string.Format("select * from IDUPressureFreshAir_D where UnitModel='{0}'", EscapeSql(UnitModel)));
            _dbExecutor.Query<object>(sql, reader =>
            {
                double value = 0.0;
                bool IsMetric = IDU.m_IDUSeriesType.m_IsMetric;
                WindVol wind = new WindVol();

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["AirHigh"].ToString(), out value);
                if (IsMetric)
                {
                    wind.SetValue(value, WindVolUnit.m3h);
                }
                else
                {
                    wind.SetValue(value, WindVolUnit.CFM);
                }
                IDU.m_douWindHigh = wind;
                wind = new WindVol();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["AirLow"].ToString(), out value);
                if (IsMetric)
                {
                    wind.SetValue(value, WindVolUnit.m3h);
                }
                else
                {
                    wind.SetValue(value, WindVolUnit.CFM);
                }
                IDU.m_douWindLow = wind;

                Pressure pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureLow_AH"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureLow_WH = pre;
                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureHigh_AH"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);

                }
                IDU.m_douPressureHigh_WH = pre;

                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureLow_AL"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureLow_WL = pre;
                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureHigh_AL"].ToString(), out value);
                if (IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureHigh_WL = pre;
                IDU.m_strMatchODU = reader["MatchODU"].ToString();
                return null;
            });
            return IDU;
        }

        /// <summary>
        /// 获取风机盘管的余压
        /// </summary>
        /// <param name="IDU">机组</param>
        /// <returns>机组</returns>
        private FreshAir_D GetIDUPressureFresh_D_NewFromDB(FreshAir_D IDU)
        {
            // Fresh-air D airflow and pressure are looked up by unit capacity and unit system
            // rather than by model: kW for a metric series, kBtu otherwise. Example: a metric unit
            // of 5.6 kW builds Capa=5.6 and IsMertric=True, because string.Format writes a bool as
            // True or False.
            double douCapa = 0.0;
            if (IDU.m_IDUSeriesType.m_IsMetric)
            {
                // m_douUnitCapa is derived from the model code by InitIDUInfo, which runs before
                // this on every path in this class.
                douCapa = IDU.m_douUnitCapa.GetValue(EnergyUnit.kW);
            }
            else
            {
                douCapa = IDU.m_douUnitCapa.GetValue(EnergyUnit.kBtu);
            }
            string sql = string.Format(string.Format("select * from IDUPressureFreshAir_D_New where Capa={0} and IsMertric={1}", douCapa, IDU.m_IDUSeriesType.m_IsMetric));
            _dbExecutor.Query<object>(sql, reader =>
            {
                double value = 0.0;
                WindVol wind = new WindVol();

                // High and low airflow are stored in m3/h or CFM by the series' metric flag.
                VRFCommon.ValueExtensions.ToDoubleForDB(reader["AirHigh"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    wind.SetValue(value, WindVolUnit.m3h);
                }
                else
                {
                    wind.SetValue(value, WindVolUnit.CFM);
                }
                IDU.m_douWindHigh = wind;
                wind = new WindVol();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["AirLow"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    wind.SetValue(value, WindVolUnit.m3h);
                }
                else
                {
                    wind.SetValue(value, WindVolUnit.CFM);
                }
                IDU.m_douWindLow = wind;
                Pressure pre = new Pressure();
                value = 0.0;

                // Four pressures follow in Pa or inWG: the low and high AH columns fill the WH
                // fields, the low and high AL columns fill the WL fields.
                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureLow_AH"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureLow_WH = pre;
                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureHigh_AH"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);

                }
                IDU.m_douPressureHigh_WH = pre;

                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureLow_AL"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureLow_WL = pre;
                pre = new Pressure();
                value = 0.0;

                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PressureHigh_AL"].ToString(), out value);
                if (IDU.m_IDUSeriesType.m_IsMetric)
                {
                    pre.SetValue(value, PressureUnit.Pa);
                }
                else
                {
                    pre.SetValue(value, PressureUnit.inWG);
                }
                IDU.m_douPressureHigh_WL = pre;
                // With several matching rows the last wins; with none the unit keeps its fields
                // unchanged.
                return null;
            });
            return IDU;
        }

        #endregion 风机盘管机组和新风机组风压数据获取

        #region AHUKIT机组数据获取

        /// <summary>
        /// 获取KIT单机数据
        /// </summary>
        /// <param name="IsMetric"></param>
        /// <param name="Series"></param>
        private void InitKITUnitInfo(bool IsMetric, IDUSeries Series)
        {
            // Appends every specification row of the series at the current frequency to the shared
            // KIT list, as AHUKIT parts that GetAllAHUKIT matches by model and capacity switch.
            // Each row is guarded on its own, so a bad row is logged and skipped while the others
            // still load. Entries are appended without a duplicate check.
            string sql = string.Empty;
            if (IsMetric)
            {
                // Freq is compared as quoted text of the frequency's integer value, the same way
                // as in the other specification queries.
                sql = string.Format(string.Format("select SeriesID,CapSwitch,MCA,MOP, UnitModel,UnitModelCustomer,CoolCap,HeatCap,Freq,Volt,Phases,Length,Height,Width,NetWeight,PLineCount,PLineDia,Breaker,Price,ReleasableCharge,ReleasableChargeHeating,ReleasableChargeCooling,ReleasableChargeShutdown from IDUSpecificationMetric where SeriesID={0}  and Freq='{1}'", Series.m_iSeriesID, (int)m_Freq));
            }
            else
            {
                sql = string.Format(string.Format("select SeriesID,CapSwitch, MCA,MOP,UnitModel,UnitModelCustomer,CoolCap,HeatCap,Freq,Volt,Phases,Length,Height,Width,NetWeight,PLineCount,PLineDia,Breaker,Price,ReleasableCharge,ReleasableChargeHeating,ReleasableChargeCooling,ReleasableChargeShutdown from IDUSpecificationImperial where SeriesID={0}  and Freq='{1}'", Series.m_iSeriesID, (int)m_Freq));
            }

            _dbExecutor.Query<object>(sql, reader =>
            {
                try
                {
                    // Parts take the series' name and flag but are always typed AHUKIT, whatever
                    // the series type.
                    AHUKIT unitInfo = new AHUKIT();
                    unitInfo.m_strSeriesName = Series.m_strSeriesName;
                    unitInfo.m_strSeriesFlag = Series.m_strSeriesFlag;
                    unitInfo.m_IDUType = IDUType.AHUKIT;
                    unitInfo.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                    unitInfo.m_strModel = reader["UnitModel"].ToString().Trim();
                    unitInfo.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                    unitInfo.m_strCapaSwitch = reader["CapSwitch"].ToString();
                    // Dimensions come from a separate query on the metric table using the series
                    // ID and model just set, so those two assignments must come first.
                    GetBaseIDUInfoSize(unitInfo);
                    double value = 0.0;
                    Energy energy = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                        energy.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                        energy.SetValue(value, EnergyUnit.kBtu);
                    }
                    unitInfo.m_douCapa_C = energy;
                    Energy energy1 = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                        energy1.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                        energy1.SetValue(value, EnergyUnit.kBtu);
                    }
                    unitInfo.m_douCapa_H = energy1;
                    // Freq and Phases go through Convert.ToInt32 here, so a blank cell throws and
                    // the catch below skips the whole part; InitIDUInfo uses TryParse and keeps 0
                    // instead.
                    unitInfo.m_ElectricSource = new ElectricSource()
                    {
                        Voltage = reader["Volt"].ToString(),
                        Frequence = Convert.ToInt32(reader["Freq"].ToString()),
                        Phase = Convert.ToInt32(reader["Phases"].ToString())
                    };
                    // Electrical data is built by DBValueHelper from line diameter, line count,
                    // breaker, MCA and MOP, all passed as text.
                    unitInfo.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), SelectorType.VRF, reader["Breaker"].ToString(), reader["MCA"].ToString(), reader["MOP"].ToString());
                    unitInfo.m_Size = new VRFModel.Common.Size()
                    {
                        Length = reader["Length"].ToString(),
                        Width = reader["Width"].ToString(),
                        Height = reader["Height"].ToString()
                    };
                    Weight weight = new Weight();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                        weight.SetValue(value, WeightUnit.kg);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                        weight.SetValue(value, WeightUnit.Lbs);
                    }
                    unitInfo.m_NetWeight = weight;
                    // Unit capacity depends on the series' unit system: imperial reuses the
                    // cooling capacity in kBtu, metric reads the capacity switch as tenths of a
                    // kW. Example: switch '56' gives 5.6 kW.
                    Energy energy2 = new Energy();
                    string capSwitch = unitInfo.m_strCapaSwitch;
                    if (!Series.m_IDUSeriesType.m_IsMetric)
                    {
                        value = unitInfo.m_douCapa_C.GetValue(EnergyUnit.kBtu);
                        energy2.SetValue(value, EnergyUnit.kBtu);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(capSwitch, out value);
                        value = value / 10.0;
                        energy2.SetValue(value, EnergyUnit.kW);
                    }
                    unitInfo.m_douUnitCapa = energy2;
                    // Four release weights are stored in kg whatever the unit system, each under a
                    // region and operating mode; a NaN parse result becomes 0 through IsDoubleNaN.
                    Weight refreleaseWeight1 = new Weight();
                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableCharge"].ToString(), out value);
                    refreleaseWeight1.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                    unitInfo.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.Europe, OperatingModeType.Cooling, refreleaseWeight1);
                    Weight refreleaseWeight2 = new Weight();
                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeHeating"].ToString(), out value);
                    refreleaseWeight2.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                    unitInfo.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Cooling, refreleaseWeight2);
                    Weight refreleaseWeight3 = new Weight();
                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeCooling"].ToString(), out value);
                    refreleaseWeight3.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                    unitInfo.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Heating, refreleaseWeight3);
                    Weight refreleaseWeight4 = new Weight();
                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeShutdown"].ToString(), out value);
                    refreleaseWeight4.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                    unitInfo.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Shutdown, refreleaseWeight4);
                    ltKITInfo.Add(unitInfo);

                }
                catch (Exception err)
                {
                    VRFHelper.Logger.Log(LogType.Fatal, err);
                }

                return null;
            });
        }

        /// <summary>
        /// 获取室内机组的基础参数：长，宽，高
        /// </summary>
        /// <param name="baseIDUInfo"></param>
        private void GetBaseIDUInfoSize(BaseIDUInfo baseIDUInfo)
        {
            // Reads length, height and width for the unit's model in its series at the current
            // frequency, always from the metric table, and stores each divided by 10. Example:
            // 840, 230 and 840 become 84, 23 and 84. The last row wins; no row leaves the fields
            // as they were.
            string sql = string.Format(string.Format("select Length,Height,Width from IDUSpecificationMetric where SeriesID={0} and UnitModel='{1}' and Freq='{2}'", baseIDUInfo.m_iSeriesID, EscapeSql(baseIDUInfo.m_strModel), (int)m_Freq));
            _dbExecutor.Query<object>(sql, reader =>
            {
                baseIDUInfo.m_Length = VRFCommon.ValueExtensions.ToDoubleForDB(reader["Length"].ToString()) / 10;
                baseIDUInfo.m_Width = VRFCommon.ValueExtensions.ToDoubleForDB(reader["Width"].ToString()) / 10;
                baseIDUInfo.m_Height = VRFCommon.ValueExtensions.ToDoubleForDB(reader["Height"].ToString()) / 10;
                return null;
            });
        }

        /// <summary>
        /// 获取AHUKIT机组的数据结构
        /// </summary>
        /// <param name="Series"></param>
        /// <returns></returns>
        private List<AHUKIT> GetAllAHUKIT(IDUSeries Series)
        {
            // Builds the series' KIT units from the KIT table. Each KIT row supplies capacities,
            // capacity ranges, airflow range and volume factors; customer model, power supply,
            // electrical data and weight come from matching parts that InitKITUnitInfo places in
            // the shared KIT list. A row whose parts cannot be matched is logged and left out.
            List<AHUKIT> ltIDU = new List<AHUKIT>();
            string sql = string.Format(string.Format("select * from KIT where SeriesID={0} ", Series.m_iSeriesID));

            _dbExecutor.Query(sql, reader =>
            {
                AHUKIT returnUnitInfo = null;
                try
                {
                    AHUKIT IDU = new AHUKIT();
                    IDU.m_strSeriesName = Series.m_strSeriesName;
                    IDU.m_strSeriesFlag = Series.m_strSeriesFlag;
                    // The unit shares the series' name, flag, type, image and settings, so its
                    // unit system follows the series.
                    IDU.m_IDUType = Series.m_IDUType;
                    IDU.m_strImgName = Series.m_strImgName;
                    IDU.m_IDUSeriesType = Series.m_IDUSeriesType;
                    IDU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                    IDU.m_strModel = reader["UnitModel"].ToString().Trim();
                    IDU.m_strCapaSwitch = reader["Cap_Switch"].ToString();
                    bool IsMetric = Series.m_IDUSeriesType.m_IsMetric;
                    double value = 0.0;
                    // IsComponent marks a model made of two or three parts joined with '+';
                    // OneByMore and OneByOne are copied as flags only.
                    IDU.m_bIsComponent = reader["IsComponent"].ToString().ToBooleanForDB();
                    IDU.m_bOneByMore = reader["OneByMore"].ToString().ToBooleanForDB();
                    IDU.m_bOneByOne = reader["OneByOne"].ToString().ToBooleanForDB();

                    // Capacity, cooling and heating values, and their minimum and maximum, use kW
                    // for a metric series and kBtu otherwise; airflow uses m3/h or CFM.
                    Energy energy = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["Capacity"].ToString(), out value);
                        energy.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["Capacity"].ToString(), out value);
                        energy.SetValue(value, EnergyUnit.kBtu);
                    }
                    IDU.m_douUnitCapa = energy;

                    Energy energy1 = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                        energy1.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                        energy1.SetValue(value, EnergyUnit.kBtu);
                    }
                    IDU.m_douCapa_C = energy1;
                    Energy energy2 = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                        energy2.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                        energy2.SetValue(value, EnergyUnit.kBtu);
                    }

                    IDU.m_douCapa_H = energy2;
                    //制冷最小制冷和制热最小制热
                    Energy energy4 = new Energy();
                    Energy energy3 = new Energy();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap_Min"].ToString(), out value);
                        energy4.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap_Min"].ToString(), out value);
                        energy4.SetValue(value, EnergyUnit.kBtu);
                    }

                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap_Max"].ToString(), out value);
                        energy3.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap_Max"].ToString(), out value);
                        energy3.SetValue(value, EnergyUnit.kBtu);
                    }

                    IDU.m_CoolCap_Min = energy4;
                    IDU.m_CoolCap_Max = energy3;



                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap_Min"].ToString(), out value);
                        energy4.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap_Min"].ToString(), out value);
                        energy4.SetValue(value, EnergyUnit.kBtu);
                    }

                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap_Max"].ToString(), out value);
                        energy3.SetValue(value, EnergyUnit.kW);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap_Max"].ToString(), out value);
                        energy3.SetValue(value, EnergyUnit.kBtu);
                    }

                    IDU.m_HeatCap_Min = energy4;
                    IDU.m_HeatCap_Max = energy3;

                    WindVol WindVol_Min = new WindVol();
                    WindVol WindVol_Max = new WindVol();
                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_Min"].ToString(), out value);
                        WindVol_Min.SetValue(value, WindVolUnit.m3h);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_Min"].ToString(), out value);
                        WindVol_Min.SetValue(value, WindVolUnit.CFM);
                    }

                    if (IsMetric)
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_Max"].ToString(), out value);
                        WindVol_Max.SetValue(value, WindVolUnit.m3h);
                    }
                    else
                    {
                        VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_Max"].ToString(), out value);
                        WindVol_Max.SetValue(value, WindVolUnit.CFM);
                    }

                    IDU.m_WindVol_Min = WindVol_Min;
                    IDU.m_WindVol_Max = WindVol_Max;
                    // The two volume factors are kept as plain numbers without a unit.
                    double douFactor = 0.0;

                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["Cubage_Min"].ToString(), out douFactor);
                    IDU.m_Cubage_Min = douFactor;

                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["Cubage_Max"].ToString(), out douFactor);
                    IDU.m_Cubage_Max = douFactor;
                    // The series' specification parts are read into the shared KIT list for each
                    // KIT row; the lookups below take the first entry whose model and switch both
                    // match.
                    InitKITUnitInfo(IsMetric, Series);

                    if (IDU.m_bIsComponent)
                    {
                        // A component model and its capacity switches are split on '+' and must
                        // give the same count, 2 or 3. Example: model 'A+B' with switch '28+28'
                        // looks up part A with switch 28 and part B with switch 28.
                        string[] Models = IDU.m_strModel.Split(new char[] { '+' });
                        string[] CapSwitchs = IDU.m_strCapaSwitch.Split(new char[] { '+' });
                        if (Models.Length == 2 && CapSwitchs.Length == 2)
                        {
                            // Each piece takes the first part whose model and switch both match;
                            // if any piece has none, the row is logged and yields no unit.
                            AHUKIT FristUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == Models[0] && item.m_strCapaSwitch == CapSwitchs[0]);
                            AHUKIT SecondUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == Models[1] && item.m_strCapaSwitch == CapSwitchs[1]);
                            if (FristUnit == null || SecondUnit == null)
                            {
                                VRFHelper.Logger.Log(LogType.Fatal, "AHUKIT机组缺失：参数表找不到" + IDU.m_strModel);
                            }
                            else
                            {
                                // The parts' customer models are joined with '+', while power
                                // supply, electrical data and weight come from the first part
                                // alone.
                                IDU.m_strModelCustomer = FristUnit.m_strModelCustomer + "+" + SecondUnit.m_strModelCustomer;
                                IDU.m_ElectricSource = FristUnit.m_ElectricSource;
                                IDU.m_DevElectric = FristUnit.m_DevElectric;
                                IDU.m_NetWeight = FristUnit.m_NetWeight;
                                ltIDU.Add(IDU);
                                returnUnitInfo = IDU;
                            }
                        }
                        else if (Models.Length == 3 && CapSwitchs.Length == 3)
                        {
                            AHUKIT FristUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == Models[0] && item.m_strCapaSwitch == CapSwitchs[0]);
                            AHUKIT SecondUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == Models[1] && item.m_strCapaSwitch == CapSwitchs[1]);
                            AHUKIT ThirdUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == Models[2] && item.m_strCapaSwitch == CapSwitchs[2]);
                            if (FristUnit == null || SecondUnit == null || ThirdUnit == null)
                            {
                                VRFHelper.Logger.Log(LogType.Fatal, "AHUKIT机组缺失：参数表找不到" + IDU.m_strModel);
                            }
                            else
                            {
                                IDU.m_strModelCustomer = FristUnit.m_strModelCustomer + "+" + SecondUnit.m_strModelCustomer + "+" + ThirdUnit.m_strModelCustomer;
                                IDU.m_ElectricSource = FristUnit.m_ElectricSource;
                                IDU.m_DevElectric = FristUnit.m_DevElectric;
                                IDU.m_NetWeight = FristUnit.m_NetWeight;
                                ltIDU.Add(IDU);
                                returnUnitInfo = IDU;
                            }
                        }
                        else
                        {
                            // Any other count, or unequal counts, is logged and the row yields no
                            // unit.
                            VRFHelper.Logger.Log(LogType.Fatal, "AHUKIT机组型号或拨码不正确：" + IDU.m_strModel);
                        }
                        // The component customer model is the first part's customer model with its
                        // capacity digits masked by GetPatternModel, then '**' replaced by the
                        // whole KIT capacity: kW times ten for metric, kBtu for imperial. Example:
                        // first part 'AB28C/D' and a 5.6 kW KIT give 'AB**C/D', then the text of
                        // 5.6 × 10 in place of '**'.
                        if (IDU.m_IDUSeriesType.m_IsMetric)
                        {
                            //算机型
                            IDU.m_strComponentModelCustomer = GetPatternModel(IDU.m_strModelCustomer.Split(new char[] { '+' })[0]).Replace("**", (IDU.m_douUnitCapa.GetValue(EnergyUnit.kW) * 10).ToStringForDB());
                        }
                        else
                        {
                            //算机型
                            IDU.m_strComponentModelCustomer = GetPatternModel(IDU.m_strModelCustomer.Split(new char[] { '+' })[0]).Replace("**", (IDU.m_douUnitCapa.GetValue(EnergyUnit.kBtu)).ToStringForDB());
                        }
                    }
                    else
                    {
                        // A single model needs one part with equal model and switch; customer
                        // model, power supply, electrical data, size and weight are all copied
                        // from it.
                        AHUKIT kitUnit = ltKITInfo.FirstOrDefault(item => item.m_strModel == IDU.m_strModel && item.m_strCapaSwitch == IDU.m_strCapaSwitch);
                        if (kitUnit == null)
                        {
                            VRFHelper.Logger.Log(LogType.Fatal, "AHUKIT机组缺失：参数表找不到" + IDU.m_strModel);
                        }
                        else
                        {
                            IDU.m_strComponentModelCustomer = kitUnit.m_strModelCustomer;
                            IDU.m_strModelCustomer = kitUnit.m_strModelCustomer;
                            IDU.m_ElectricSource = kitUnit.m_ElectricSource;
                            IDU.m_DevElectric = kitUnit.m_DevElectric;
                            IDU.m_Size = kitUnit.m_Size;
                            IDU.m_NetWeight = kitUnit.m_NetWeight;
                            ltIDU.Add(IDU);
                            returnUnitInfo = IDU;
                        }
                    }
                }
                catch (Exception err)
                {
                    // An exception skips only this row; its error is logged.
                    VRFHelper.Logger.Log(LogType.Fatal, err);
                    return null;
                }
                return returnUnitInfo;
            });
            // The result holds only the rows that matched their parts; the executor's own return
            // value is not used.
            return ltIDU;
        }

        #endregion AHUKIT机组数据获取

        #region 初始化系列下的机组信息：四种机型对应的参数可能不同

        /// <summary>
        /// 初始化系列下的机组信息：四种机型对应的参数可能不同
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="IsMetric"></param>
        /// <param name="Series"></param>
        /// <param name="Type">0-室内机；1-Umatch；2-屋顶机</param>
        /// <returns></returns>
        private List<T> InitIDUInfo<T>(bool IsMetric, IDUSeries Series, int Type = 0) where T : BaseIDUInfo, new()
        {
            // Reads one series' unit rows from the table chosen by Type and unit system at the
            // current frequency, maps each row to a unit, and returns them sorted by displayed
            // cooling capacity. Each row has its own guard, so a bad row is logged and skipped; an
            // error outside the rows is logged and the units read so far are still returned.
            DBSeriersHelper tempSeriesHP = DBSeriersHelper.GetInstance();
            List<T> ltIDU = new List<T>();
            try
            {
                string sql = string.Empty;
                switch (Type)
                {
                    case 0:
                        // Type 0 reads only displayed rows, ordered by ID, from the indoor metric
                        // or imperial specification table.
                        if (IsMetric)
                        {
                            sql = string.Format("select SeriesID,MCA,MOP, UnitModel,UnitModelCustomer,CoolCap,HeatCap,Freq,Volt,Phases,Length,Height,Width,NetWeight,PLineCount,PLineDia,Breaker,WindVol_H,WindVol_M,WindVol_L, Noise_H,Noise_M,Noise_L,PowerConsumption,Price,ReleasableCharge,ReleasableChargeHeating,ReleasableChargeCooling," +
                        "ReleasableChargeShutdown from IDUSpecificationMetric where SeriesID={0} and IsDisplay <> 0 and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }
                        else
                        {
                            sql = string.Format("select SeriesID,MCA,MOP, UnitModel,UnitModelCustomer,CoolCap,HeatCap,Freq,Volt,Phases,Length,Height,Width,NetWeight,PLineCount,PLineDia,Breaker,WindVol_H,WindVol_M,WindVol_L, Noise_H,Noise_M,Noise_L,PowerConsumption,Price,ReleasableCharge,ReleasableChargeHeating,ReleasableChargeCooling," +
                            "ReleasableChargeShutdown from IDUSpecificationImperial where SeriesID={0} and IsDisplay <> 0 and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }
                        _dbExecutor.Query(sql, reader =>
                        {

                            try
                            {
                                // Each unit takes name, flag, type, series settings and image from
                                // the series; everything else comes from the row.
                                T IDU = new T();
                                IDU.m_strSeriesName = Series.m_strSeriesName;
                                IDU.m_strSeriesFlag = Series.m_strSeriesFlag;
                                IDU.m_IDUType = Series.m_IDUType;
                                IDU.m_IDUSeriesType = Series.m_IDUSeriesType;
                                IDU.m_strImgName = Series.m_strImgName;
                                IDU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                IDU.m_strModel = reader["UnitModel"].ToString().Trim();
                                IDU.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                                // Numeric dimensions come from GetBaseIDUInfoSize, while the Size
                                // built below keeps the row's own text.
                                GetBaseIDUInfoSize(IDU);
                                Energy energy = new Energy();
                                double value = 0.0;
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_C = energy;

                                Energy energy1 = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_H = energy1;
                                // TryParse turns a blank Freq or Phases cell into 0 rather than
                                // throwing.
                                int freq = 0;
                                int phase = 0;
                                int.TryParse(reader["Freq"].ToString(), out freq);
                                int.TryParse(reader["Phases"].ToString(), out phase);
                                IDU.m_ElectricSource = new ElectricSource()
                                {
                                    Voltage = reader["Volt"].ToString(),
                                    Frequence = freq,
                                    Phase = phase
                                };
                                IDU.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), SelectorType.VRF, reader["Breaker"].ToString(), reader["MCA"].ToString(), reader["MOP"].ToString());
                                IDU.m_Size = new VRFModel.Common.Size()
                                {
                                    Length = reader["Length"].ToString(),
                                    Width = reader["Width"].ToString(),
                                    Height = reader["Height"].ToString()
                                };
                                // Airflow at high, medium and low fan speed is read in m3/h or CFM
                                // by IsMetric.
                                WindVol wind = new WindVol();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_H"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_H"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }

                                IDU.m_WindVol_H = wind;
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_M"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_M"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }

                                IDU.m_WindVol_M = wind;
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_L"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["WindVol_L"].ToString(), out value);
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }
                                IDU.m_WindVol_L = wind;

                                // Noise values are stored as plain numbers without a unit.
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_H"].ToString(), out value);
                                IDU.m_Noise_H = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_M"].ToString(), out value);
                                IDU.m_Noise_M = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_L"].ToString(), out value);
                                IDU.m_Noise_L = value;
                                Weight weight = new Weight();
                                //重量表和外观尺寸表中个数不一致，可能会出问题。
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                                    weight.SetValue(value, WeightUnit.kg);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                                    weight.SetValue(value, WeightUnit.Lbs);
                                }
                                IDU.m_NetWeight = weight;

                                Energy energy2 = new Energy();
                                string modelTemp = "";
                                // Unit capacity comes from the model code, not from a column. The
                                // three listed models with the marked prefix have set codes, and a
                                // model with that prefix outside the list keeps an empty code; any
                                // other model goes through VRFHelper.GetUnitCapiticy_str.
                                if (!string.IsNullOrEmpty(IDU.m_strModel) && IDU.m_strModel.Contains("VALVAFEN-VDR"))
                                {
                                    if (IDU.m_strModel == "VALVAFEN-VDR5PH/SA-S")
                                    {
                                        modelTemp = "36";
                                    }
                                    if (IDU.m_strModel == "VALVAFEN-VDR8PH/SA-S")
                                    {
                                        modelTemp = "63";
                                    }
                                    if (IDU.m_strModel == "VALVAFEN-VDR10PH/SA-S")
                                    {
                                        modelTemp = "80";
                                    }
                                }
                                else
                                {
                                    modelTemp = VRFHelper.GetUnitCapiticy_str(IDU.m_strModel);
                                }
                                // Imperial reads the code as kBtu, metric as tenths of a kW.
                                // Example: code '36' gives 36 kBtu or 3.6 kW.
                                if (!IDU.m_IDUSeriesType.m_IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(modelTemp, out value);
                                    energy2.SetValue(value, EnergyUnit.kBtu);
                                }
                                else
                                {
                                    //从型号中获得容量值
                                    VRFCommon.ValueExtensions.ToDoubleForDB(modelTemp, out value);
                                    value = value / 10.0;
                                    energy2.SetValue(value, EnergyUnit.kW);
                                }
                                IDU.m_douUnitCapa = energy2;
                                // The block name is looked up by CAD group and the unit capacity
                                // just set, with the imperial flag as the inverse of IsMetric.
                                IDU.m_BlockName = tempSeriesHP.GetBlockName(Series.m_CadGroup, IDU.m_douUnitCapa.CalcValue, !IsMetric, true);

                                // PowerConsumption is stored as the bare CalcValue of a new
                                // Energy; douFactor starts as NaN before parsing.
                                double douFactor = Double.NaN;

                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["PowerConsumption"].ToString(), out douFactor);
                                IDU.m_douPI = new Energy() { CalcValue = douFactor };

                                // The same four release weights as the KIT parts: kg in both unit
                                // systems, NaN turned into 0.
                                Weight refreleaseWeight1 = new Weight();
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableCharge"].ToString(), out value);
                                refreleaseWeight1.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                                IDU.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.Europe, OperatingModeType.Cooling, refreleaseWeight1);

                                Weight refreleaseWeight2 = new Weight();
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeHeating"].ToString(), out value);
                                refreleaseWeight2.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                                IDU.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Cooling, refreleaseWeight2);

                                Weight refreleaseWeight3 = new Weight();
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeCooling"].ToString(), out value);
                                refreleaseWeight3.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                                IDU.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Heating, refreleaseWeight3);

                                Weight refreleaseWeight4 = new Weight();
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["ReleasableChargeShutdown"].ToString(), out value);
                                refreleaseWeight4.SetValue(IsDoubleNaN(value), WeightUnit.kg);
                                IDU.m_RefReleaseWeight.AddRefreleaseWeight(ReleasableRefrigerantType.North_American, OperatingModeType.Shutdown, refreleaseWeight4);

                                ltIDU.Add(IDU);

                                // The returned unit goes only to the executor; the list filled
                                // above is what this method returns.
                                return IDU;
                            }
                            catch (Exception err)
                            {
                                VRFHelper.Logger.Log(LogType.Fatal, err);
                                return null;
                            }
                        });
                        break;
                    // Type 1 reads Umatch specifications with no display filter. Rows are added
                    // through 'as T', so T must be UmatchIDU or one of its base types; unlike Type
                    // 0 the series' IDUSeriesType is not attached here and callers set it
                    // afterwards.
                    case 1:
                        if (IsMetric)
                        {
                            sql = string.Format("select * from IDUSpecification_UmatchMetric where SeriesID={0}  and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }
                        else
                        {
                            sql = string.Format("select * from IDUSpecification_UmatchImperial where SeriesID={0} and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }

                        _dbExecutor.Query(sql, reader =>
                        {
                            try
                            {
                                UmatchIDU IDU = new UmatchIDU();
                                IDU.m_strSeriesName = Series.m_strSeriesName;
                                IDU.m_strSeriesFlag = Series.m_strSeriesFlag;
                                IDU.m_IDUType = Series.m_IDUType;
                                IDU.m_strImgName = Series.m_strImgName;
                                IDU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                IDU.m_strModel = reader["UnitModel"].ToString().Trim();
                                IDU.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                                double value = 0.0;

                                Energy energy = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_C = energy;
                                IDU.m_BlockName = tempSeriesHP.GetBlockName(Series.m_CadGroup, IDU.m_douUnitCapa.CalcValue, !IsMetric, true);
                                Energy energy1 = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_H = energy1;
                                int freq = 0;
                                int phase = 0;
                                int.TryParse(reader["Freq"].ToString(), out freq);
                                int.TryParse(reader["Phases"].ToString(), out phase);
                                IDU.m_ElectricSource = new ElectricSource()
                                {
                                    Voltage = reader["Volt"].ToString(),
                                    Frequence = freq,
                                    Phase = phase
                                };
                                // Umatch electrical data uses only line diameter and line count.
                                IDU.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["PLineCount"].ToString(), SelectorType.Umatch);
                                IDU.m_Size = new VRFModel.Common.Size()
                                {
                                    Length = reader["Length"].ToString(),
                                    Width = reader["Width"].ToString(),
                                    Height = reader["Height"].ToString()
                                };
                                WindVol wind = new WindVol();
                                // WindVol holds four values separated by '/', read in order into
                                // the SS, high, medium and low fields. Example: '500/450/400/350'
                                // has four parts and takes this branch; '500/450' has two and
                                // takes the zero branch.
                                string[] strArray = reader["WindVol"].ToString().Split(new char[] { '/' });
                                if (strArray != null && strArray.Length == 4)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(strArray[0], out value);
                                    if (IsMetric)
                                    {
                                        wind.SetValue(value, WindVolUnit.m3h);
                                    }
                                    else
                                    {
                                        wind.SetValue(value, WindVolUnit.CFM);
                                    }

                                    //将最小风量作为通用数据用来放在风量范围属性中
                                    IDU.m_WindVol_SS = wind;

                                    VRFCommon.ValueExtensions.ToDoubleForDB(strArray[1], out value);
                                    if (IsMetric)
                                    {
                                        wind.SetValue(value, WindVolUnit.m3h);
                                    }
                                    else
                                    {
                                        wind.SetValue(value, WindVolUnit.CFM);
                                    }
                                    IDU.m_WindVol_H = wind;

                                    VRFCommon.ValueExtensions.ToDoubleForDB(strArray[2], out value);
                                    if (IsMetric)
                                    {
                                        wind.SetValue(value, WindVolUnit.m3h);
                                    }
                                    else
                                    {
                                        wind.SetValue(value, WindVolUnit.CFM);
                                    }
                                    IDU.m_WindVol_M = wind;

                                    VRFCommon.ValueExtensions.ToDoubleForDB(strArray[3], out value);
                                    if (IsMetric)
                                    {
                                        wind.SetValue(value, WindVolUnit.m3h);
                                    }
                                    else
                                    {
                                        wind.SetValue(value, WindVolUnit.CFM);
                                    }
                                    IDU.m_WindVol_L = wind;
                                }
                                else
                                {
                                    if (IsMetric)
                                    {
                                        wind.SetValue(0, WindVolUnit.m3h);
                                    }
                                    else
                                    {
                                        wind.SetValue(0, WindVolUnit.CFM);
                                    }
                                    //将最小风量作为通用数据用来放在风量范围属性中
                                    IDU.m_WindVol_SS = wind;
                                    IDU.m_WindVol_H = wind;
                                    IDU.m_WindVol_M = wind;
                                    IDU.m_WindVol_L = wind;
                                }

                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_H"].ToString(), out value);
                                IDU.m_Noise_H = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_M"].ToString(), out value);
                                IDU.m_Noise_M = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_L"].ToString(), out value);
                                IDU.m_Noise_L = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_SS"].ToString(), out value);
                                IDU.m_Noise_SS = value;
                                Weight weight = new Weight();
                                // Weight is stored in kg whatever the unit system.
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                                weight.SetValue(value, WeightUnit.kg);
                                IDU.m_NetWeight = weight;

                                ltIDU.Add(IDU as T);
                                return IDU as T;
                            }
                            catch (Exception err)
                            {
                                VRFHelper.Logger.Log(LogType.Fatal, err);
                                return null;
                            }

                        });
                        break;
                    // Type 2 reads rooftop specifications with no display filter; T must be
                    // RoofTop or one of its base types for the same 'as T' reason, and
                    // IDUSeriesType is again left to the caller.
                    case 2:
                        if (IsMetric)
                        {
                            sql = string.Format("select * from RoofTopSpecificationMetric where SeriesID={0}  and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }
                        else
                        {
                            sql = string.Format("select * from RoofTopSpecificationImperial where SeriesID={0} and Freq='{1}' order by id", Series.m_iSeriesID, (int)m_Freq);
                        }
                        _dbExecutor.Query(sql, reader =>
                        {
                            try
                            {
                                RoofTop IDU = new RoofTop();
                               
                                IDU.m_strSeriesName = Series.m_strSeriesName;
                                IDU.m_strSeriesFlag = Series.m_strSeriesFlag;
                                IDU.m_IDUType = Series.m_IDUType;
                                IDU.m_strImgName = Series.m_strImgName;
                                IDU.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                                IDU.m_strModel = reader["UnitModel"].ToString().Trim();
                                IDU.m_strModelCustomer = reader["UnitModelCustomer"].ToString().Trim();
                                double value = 0.0;

                                Energy energy = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["CoolCap"].ToString(), out value);
                                    energy.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_C = energy;
                                // The cooling capacity doubles as the unit capacity, which the
                                // other types derive from the model code.
                                IDU.m_douUnitCapa = energy;

                                // Rated cooling power fills both the general and the cooling power
                                // input; rated cooling and heating power are kW in both unit
                                // systems, while the heating capacity below switches to kBtu for
                                // imperial.
                                Energy energy1 = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["RatedCoPower"].ToString(), out value);
                                    energy1.SetValue(value, EnergyUnit.kW);
                                }
                                IDU.m_douPI = energy1;
                                IDU.m_douPI_C = energy1;

                                Energy energy2 = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out value);
                                    energy2.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["RatedHtPower"].ToString(), out value);
                                    energy2.SetValue(value, EnergyUnit.kW);
                                }
                                IDU.m_douPI_H = energy2;

                                Energy energy3 = new Energy();
                                if (IsMetric)
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy3.SetValue(value, EnergyUnit.kW);
                                }
                                else
                                {
                                    VRFCommon.ValueExtensions.ToDoubleForDB(reader["HeatCap"].ToString(), out value);
                                    energy3.SetValue(value, EnergyUnit.kBtu);
                                }
                                IDU.m_douCapa_H = energy3;
                                int freq = 0;
                                int phase = 0;
                                int.TryParse(reader["Freq"].ToString(), out freq);
                                int.TryParse(reader["Phases"].ToString(), out phase);
                                IDU.m_ElectricSource = new ElectricSource()
                                {
                                    Voltage = reader["Volt"].ToString(),
                                    Frequence = freq,
                                    Phase = phase
                                };
                                // Rooftop electrical data passes the RPC column where other types
                                // pass a line count, plus the breaker value.
                                IDU.m_DevElectric = DBValueHelper.GetDevElectric(IsMetric, reader["PLineDia"].ToString(), reader["RPC"].ToString(), SelectorType.RoofTop, reader["Breaker"].ToString());
                                IDU.m_Size = new VRFModel.Common.Size()
                                {
                                    Length = reader["Length"].ToString(),
                                    Width = reader["Width"].ToString(),
                                    Height = reader["Height"].ToString()
                                };
                                WindVol wind = new WindVol();

                                string logStrH = string.Empty;
                                string logStrM = string.Empty;
                                string logStrL = string.Empty;
                                string LogStrPResure = string.Empty;
                                string LogStrElectroc = string.Empty;
                                //重量表和外观尺寸表中个数不一致，可能会出问题。
                                logStrH = reader["WindVol_H"].ToString();
                                VRFCommon.ValueExtensions.ToDoubleForDB(logStrH, out value);
                                if (IsMetric)
                                {
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }
                                IDU.m_WindVol_H = wind;
                                logStrM = reader["WindVol_M"].ToString();
                                VRFCommon.ValueExtensions.ToDoubleForDB(logStrM, out value);
                                if (IsMetric)
                                {
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }
                                IDU.m_WindVol_M = wind;
                                logStrL = reader["WindVol_L"].ToString();
                                VRFCommon.ValueExtensions.ToDoubleForDB(logStrL, out value);
                                if (IsMetric)
                                {
                                    wind.SetValue(value, WindVolUnit.m3h);
                                }
                                else
                                {
                                    wind.SetValue(value, WindVolUnit.CFM);
                                }
                                IDU.m_WindVol_L = wind;

                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_H"].ToString(), out value);
                                IDU.m_Noise_H = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_M"].ToString(), out value);
                                IDU.m_Noise_M = value;
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["Noise_L"].ToString(), out value);
                                IDU.m_Noise_L = value;

                                Weight weight = new Weight();
                                VRFCommon.ValueExtensions.ToDoubleForDB(reader["NetWeight"].ToString(), out value);
                                // Weight is stored in kg in both unit systems.
                                weight.SetValue(value, WeightUnit.kg);
                                IDU.m_NetWeight = weight;
                                ltIDU.Add(IDU as T);

                                return IDU as T;
                            }
                            catch (Exception err)
                            {
                                VRFHelper.Logger.Log(LogType.Fatal, err);
                                return null;
                            }
                        });
                        break;
                }
            }
            catch (Exception err)
            {
                VRFHelper.Logger.Log(LogType.Fatal, err);
            }
            // The sort applies to all three types; Duct callers later re-sort by unit capacity.
            return ltIDU.OrderBy(item => item.m_douCapa_C.UIValue_Capa).ToList();
        }
        #endregion 初始化系列下的机组信息：四种机型对应的参数可能不同

        #region 获取IDU配置表的功率和尺寸

        /// <summary>
        /// 判空
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private double IsDoubleNaN(double value)
        {
            // NaN becomes 0; every other value, infinities included, passes through.
            if (double.IsNaN(value))
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// 获取内机外形尺寸
        /// </summary>
        /// <param name="IsMetric">是否公制</param>
        /// <param name="UnitModel">型号</param>
        /// <param name="SelectorType"></param>
        /// <returns></returns>
        public VRFModel.Common.Size GetIDUSize(bool IsMetric, string UnitModel, SelectorType SelectorType)
        {
            // Looks up dimension text for a model at the current frequency in the table picked by
            // unit system and selector type, keeping the stored text rather than dividing it as
            // GetBaseIDUInfoSize does. The last row wins; with no row the returned Size keeps its
            // defaults.
            VRFModel.Common.Size IDUSize = new VRFModel.Common.Size();
            string sql = string.Empty;
            if (IsMetric)
            {
                if (SelectorType == SelectorType.Umatch)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from IDUSpecification_UmatchMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
                else if (SelectorType == SelectorType.VRF)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from IDUSpecificationMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
                else if (SelectorType == SelectorType.RoofTop)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from RoofTopSpecificationMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
            }
            else
            {
                if (SelectorType == SelectorType.Umatch)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from IDUSpecification_UmatchImperial where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
                else if (SelectorType == SelectorType.VRF)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from IDUSpecificationImperial where UnitModel='{0}' and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
                else if (SelectorType == SelectorType.RoofTop)
                {
                    sql = string.Format(string.Format("select Length,Height,Width from RoofTopSpecificationImperial where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
                }
            }
            _dbExecutor.Query<object>(sql, reader =>
            {
                try
                {
                    IDUSize.Length = reader["Length"].ToString();
                    IDUSize.Width = reader["Width"].ToString();
                    IDUSize.Height = reader["Height"].ToString();
                }
                catch (Exception err)
                {
                    VRFHelper.Logger.Log(LogType.Fatal, err);
                }
                return null;
            });
            return IDUSize;
        }

        /// <summary>
        /// Same lookup as GetIDUSize, returned as 'L×H×W' with '-' for any empty part. Example:
        /// length 840, height 230 and no width give '840×230×-'; no row gives '-×-×-'.
        /// </summary>
        public string GetIDUSize_String(bool IsMetric, string UnitModel, SelectorType Type)
        {
            VRFModel.Common.Size IDUSize = new VRFModel.Common.Size();
            string Width = string.Empty;
            string Height = string.Empty;
            string Length = string.Empty;
            string sql = string.Empty;
            if (IsMetric)
            {
                if (Type == SelectorType.Umatch)
                {
                    sql = string.Format("select Length,Height,Width from IDUSpecification_UmatchMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
                else if (Type == SelectorType.VRF)
                {
                    sql = string.Format("select Length,Height,Width from IDUSpecificationMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
                else if ( Type == SelectorType.RoofTop)
                {
                    sql = string.Format("select Length,Height,Width from RoofTopSpecificationMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
            }
            else
            {
                if (Type == SelectorType.Umatch)
                {
                    sql = string.Format("select Length,Height,Width from IDUSpecification_UmatchImperial where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
                else if (Type == SelectorType.VRF)
                {
                    sql = string.Format("select Length,Height,Width from IDUSpecificationImperial where UnitModel='{0}' and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
                else if ( Type == SelectorType.RoofTop)
                {
                    sql = string.Format("select Length,Height,Width from RoofTopSpecificationImperial where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq);
                }
            }
            _dbExecutor.Query<object>(sql, reader =>
            {
                try
                {
                    Length = reader["Length"].ToString();
                    Width = reader["Width"].ToString();
                    Height = reader["Height"].ToString();
                }
                catch (Exception err)
                {
                    VRFHelper.Logger.Log(LogType.Fatal, err);
                }
                return null;
            });
            var W = string.IsNullOrEmpty(Width) ? "-" : Width;
            var H = string.IsNullOrEmpty(Height) ? "-" : Height;
            var L = string.IsNullOrEmpty(Length) ? "-" : Length;
            return L + "×" + H + "×" + W;
        }

        /// <summary>
        /// 获取该室内机是公制还是英制的值
        /// </summary>
        /// <param name="SeriesID">室内机系列标识</param>
        /// <returns></returns>
        public bool GetIduIsMetricValue(int SeriesID)
        {
            // Scans the cache, filling it first if empty, for the first series with this ID
            // whatever its selector type, and returns its metric flag; an ID found nowhere gives
            // false, the imperial answer. If two selector types share the ID, the one enumerated
            // first decides.
            if (m_dicIDUSeries.Count == 0)
            {
                InitSeriesForArea(m_AreaID, m_Freq);
            }
            foreach (var kvp in m_dicIDUSeries)
            {
                var list = kvp.Value;
                foreach (IDUSeries en in list)
                {
                    if (en.m_iSeriesID == SeriesID)
                    {
                        return en.m_IDUSeriesType.m_IsMetric;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads one series by ID from the table for the selector type and merges it into the cache
        /// under the same flag and ID rules as InitSeriesForArea. The query filters only on ID and
        /// obsolete state, so a hidden series or one outside the current area can enter the cache.
        /// Run against an empty cache, it makes the cache non-empty, after which the other lookups
        /// no longer load the full set.
        /// </summary>
        public void GetIndoorSeriesInfo(int SeriesID, SelectorType SelectorType)
        {
            int areaId = (int)m_AreaID;
            string sql = "";


            if (SelectorType == SelectorType.VRF)
            {
                //室内机
                sql = string.Format(
                                    "select * from IndoorSeries where IsObSolete=0 and SeriesID = {0} Order By DisplayOrder",
                                     SeriesID);
            }
            else if (SelectorType == SelectorType.Umatch)
            {
                //Umatch室内机
                sql = string.Format(
                     "select * from IndoorSeries_UMatch where IsObSolete=0 and SeriesID = {0} Order By DisplayOrder",
                     SeriesID);
            }
            else if (SelectorType == SelectorType.RoofTop)
            {
                //屋顶机
                sql = string.Format(
                     "select * from RoofTopSeries where IsObSolete=0 and SeriesID = {0} Order By DisplayOrder",
                     SeriesID);
            }
            // The controller helper is used only by the indoor branch, to turn the standard
            // controller number into a controller object.
            DBControllerHelper controllerHelper = DBControllerHelper.GetInstance();
            _dbExecutor.Query(sql, reader =>
            {
                var Series = new IDUSeries();
                // A hidden series (IsDisplay 0) is marked as added while hidden.
                Series.m_isAddByObsoleted = !reader["IsDisplay"].ToString().ToBooleanForDB();
                // The indoor mapping follows InitSeriesForArea's type 0 branch, but no empty-list
                // check follows the unit loading, so an indoor series without units is still
                // merged.
                if (SelectorType == SelectorType.VRF)
                {
                    Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                    Series.m_strSeriesName = reader["SeriesName"].ToString();
                    Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                    Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                    Series.m_strImgName = reader["Image"].ToString();
                    Series.m_ParameterType = (ParameterType)Convert.ToInt32(reader["ParameterType"].ToString());
                    Series.m_ElectricSource1 = new ElectricSource()
                    {
                        Voltage = reader["Voltage1"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase1"].ToString())
                    };
                    Series.m_IsSupportCanvas = reader["IsSupportCanvas"].ToString().ToBooleanForDB();
                    Series.m_PipeConnectModel = (DeviceConnectMode)Convert.ToInt32(reader["PipeSide"].ToString());
                    Series.m_WindMode = (WindMode)Convert.ToInt32(reader["WindSide"].ToString());
                    Series.m_TopViewType = reader["TopViewType"].ToString();
                    Series.m_IsCassette = reader["IsCassette"].ToString().ToBooleanForDB();
                    Series.m_IsSupportEXV = reader["IsSupportEXV"].ToString().ToBooleanForDB();
                    int control = Convert.ToInt32(reader["StandardController"].ToString());
                    int sa = 0;
                    if (reader["StandardSA"].ToString() != "")
                    {
                        sa = Convert.ToInt32(reader["StandardSA"].ToString());
                    }
                    Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                    var IsUsingSeriesController = reader["IsUsingSeriesController"].ToString().ToBooleanForDB();
                    var refrigerant = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                    string controllerGroup = reader["ControllerGroup"].ToString();
                    if (!IsUsingSeriesController)
                    {
                        // The controller group fallback uses the instance's current area.
                        controllerGroup = GetIduControllerGroup((int)m_AreaID, Series.m_IDUType, refrigerant);
                    }

                    Series.m_IDUSeriesType = new IDUSeriesType()
                    {
                        m_StandardController = control,
                        m_Controller = controllerHelper.GetController(control),
                        m_IsRefSensorBuiltIn = reader["IsRefSensorBuiltIn"].ToString().ToBooleanForDB(),
                        m_StandardSA = sa,
                        m_SAGroup = reader["SAGroup"].ToString(),
                        m_controllerGroup = controllerGroup,
                        m_IsMetric = !(reader["IsImperial"].ToString().ToBooleanForDB()),
                        m_IsTransRefrigerant = reader["IsTransRefrigerant"].ToString().ToBooleanForDB(),
                        m_RefrigerantType = refrigerant,
                        m_IsUsingSeriesController = IsUsingSeriesController
                    };
                    Series.m_ElectricSource2 = new ElectricSource()
                    {
                        Voltage = reader["Voltage2"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase2"].ToString())
                    };
                    try
                    {
                        switch (Series.m_IDUType)
                        {
                            case IDUType.NormalIDU:
                                // Units are read with the default Type 0, the indoor specification
                                // table.
                                Series.m_ltIDU = InitIDUInfo<BaseIDUInfo>(Series.m_IDUSeriesType.m_IsMetric, Series);
                                break;
                            case IDUType.FreshAir_D:
                                List<FreshAir_D> ltIDU = InitIDUInfo<FreshAir_D>(Series.m_IDUSeriesType.m_IsMetric, Series);
                                foreach (FreshAir_D iduInfo in ltIDU)
                                {
                                    GetIDUPressureFresh_D_NewFromDB(iduInfo);//风机盘管从数据库获取风压数据
                                }
                                Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                break;
                            case IDUType.FreshAir_X:
                                List<FreshAir_X> ltFreshAir_X = InitIDUInfo<FreshAir_X>(Series.m_IDUSeriesType.m_IsMetric, Series);
                                foreach (FreshAir_X iduInfo in ltFreshAir_X)
                                {
                                    GetIDUPressureFromDB(iduInfo.m_strModel, iduInfo);
                                }
                                Series.m_ltIDU = ltFreshAir_X.Cast<BaseIDUInfo>().ToList();
                                break;
                            case IDUType.AHUKIT:
                                Series.m_ltIDU = GetAllAHUKIT(Series).Cast<BaseIDUInfo>().ToList();
                                break;
                            case IDUType.Duct:
                                List<Duct> ltDuct = InitIDUInfo<Duct>(Series.m_IDUSeriesType.m_IsMetric, Series);
                                foreach (Duct iduInfo in ltDuct)
                                {
                                    GetIDUPressureFromDB(iduInfo.m_strModel, iduInfo);
                                }
                                Series.m_ltIDU = ltDuct.Cast<BaseIDUInfo>().OrderBy(item => item.m_douUnitCapa.CalcValue).ToList();
                                break;
                            // Here a Umatch duct series is built as UmatchIDU units from the
                            // indoor specification table, with pressure from the Umatch pressure
                            // table; InitSeriesForArea builds such a series as Duct units with the
                            // general pressure table.
                            case IDUType.Umatch_Duct:
                                List<UmatchIDU> ltUmatchDuct = InitIDUInfo<UmatchIDU>(Series.m_IDUSeriesType.m_IsMetric, Series);
                                foreach (UmatchIDU iduInfo in ltUmatchDuct)
                                {
                                    GetUmatchDuctPressuer(iduInfo);
                                }
                                Series.m_ltIDU = ltUmatchDuct.Cast<BaseIDUInfo>().OrderBy(item => item.m_douUnitCapa.CalcValue).ToList();
                                break;
                        }
                        foreach (BaseIDUInfo iduInfo in Series.m_ltIDU)
                        {
                            iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                        }
                    }
                    catch (Exception err)
                    {
                        VRFHelper.Logger.Log(LogType.Fatal, err);
                    }

                }
                else if (SelectorType == SelectorType.Umatch)
                {
                    Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                    Series.m_SelectorType = SelectorType.Umatch;
                    Series.m_strSeriesName = reader["SeriesName"].ToString();
                    Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                    Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                    Series.m_strImgName = reader["Image"].ToString();
                    Series.m_ElectricSource1 = new ElectricSource()
                    {
                        Voltage = reader["Voltage1"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase1"].ToString())
                    };
                    Series.m_FuncType = (FuncType)Convert.ToInt32(reader["FuncType"].ToString());
                    Series.m_ElectricSource2 = new ElectricSource()
                    {
                        Voltage = reader["Voltage2"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase2"].ToString())
                    };
                    string UnitModel = reader["UnitModel"].ToString().Trim();
                    // A Umatch series counts as imperial when its UnitModel text ends with ')',
                    // and metric otherwise. Example: 'AB-24(C)' is imperial, 'AB-24C' metric.
                    Series.m_IDUSeriesType = new IDUSeriesType()
                    {
                        m_controllerGroup = reader["ControllerGroup"].ToString(),
                        m_IsMetric = UnitModel.Trim().EndsWith(")") ? false : true
                    };
                    try
                    {
                        Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                        switch (Series.m_IDUType)
                        {
                            case IDUType.Umatch:
                            case IDUType.Umatch_FC:
                                // Both Umatch variants read their units from the Umatch
                                // specification table (Type 1).
                                List<UmatchIDU> ltIDU = InitIDUInfo<UmatchIDU>(Series.m_IDUSeriesType.m_IsMetric, Series, 1);
                                Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                break;
                            case IDUType.Umatch_Duct:
                                List<UmatchIDU> ItUItltIDU = InitIDUInfo<UmatchIDU>(Series.m_IDUSeriesType.m_IsMetric, Series, 1);
                                Series.m_ltIDU = ItUItltIDU.Cast<BaseIDUInfo>().ToList();
                                break;
                        }

                        // Each unit's capacity switch, capacity and power input are completed from
                        // its outdoor match by GetUmatchIDU.
                        foreach (var iduInfo in Series.m_ltIDU)
                        {
                            var iduItem = iduInfo;
                            GetUmatchIDU(iduItem, Series.m_IDUSeriesType.m_IsMetric);
                            iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                        }
                    }
                    catch (Exception err)
                    {
                        VRFHelper.Logger.Log(LogType.Fatal, err);
                    }
                }
                else if (SelectorType == SelectorType.RoofTop)
                {

                    // Rooftop mapping follows InitSeriesForArea's type 2 branch, except that the
                    // series' supply is not added to m_ODUPowerList.
                    Series.m_iSeriesID = Convert.ToInt32(reader["SeriesID"].ToString());
                    Series.m_SelectorType = SelectorType.RoofTop;
                    Series.m_strSeriesName = reader["SeriesName"].ToString();
                    Series.m_strSeriesFlag = reader["SeriesFlag"].ToString();
                    Series.m_iDisplayOrder = Convert.ToInt32(reader["DisplayOrder"].ToString());
                    Series.m_strImgName = reader["Image"].ToString();
                    Series.m_Coeff_A_Type = Convert.ToInt32(reader["Coeff_A_Type"].ToString());
                    Series.m_ElectricSource1 = new ElectricSource()
                    {
                        Voltage = reader["Voltage1"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase1"].ToString())
                    };
                    Series.m_FuncType = (FuncType)Convert.ToInt32(reader["FuncType"].ToString());
                    Series.m_ElectricSource2 = new ElectricSource()
                    {
                        Voltage = reader["Voltage2"].ToString(),
                        Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                        Phase = Convert.ToInt32(reader["Phase2"].ToString())
                    };
                    Series.m_Refrigerant = reader["Refrigerant"].ToString();
                    Series.m_Priority = Convert.ToInt32(reader["Priority"].ToString());
                    int workingConditionId = Convert.ToInt32(reader["WorkingConditionID"].ToString());
                    Series.m_WorkingConditionID = _oduSeriesHelper.GetODUWorkingCondition(workingConditionId);
                    Series.m_IDUSeriesType = new IDUSeriesType()
                    {
                        m_controllerGroup = reader["ControllerGroup"].ToString(),
                        m_IsMetric = true
                    };
                    try
                    {
                        Series.m_IDUType = (IDUType)(Convert.ToInt32(reader["IDUType"].ToString()));
                        switch (Series.m_IDUType)
                        {
                            case IDUType.AHU:
                                List<RoofTop> ltIDU = InitIDUInfo<RoofTop>(Series.m_IDUSeriesType.m_IsMetric, Series, 2);
                                foreach (RoofTop iduInfo in ltIDU)
                                {
                                    GetRoofTopPressuer(iduInfo);
                                    iduInfo.m_IDUSeriesType = Series.m_IDUSeriesType;
                                }
                                Series.m_ltIDU = ltIDU.Cast<BaseIDUInfo>().ToList();
                                break;
                        }

                        foreach (BaseIDUInfo iduInfo in Series.m_ltIDU)
                        {
                            SetRoofTopOutInfo(iduInfo);
                            RoofTop roofTop = iduInfo as RoofTop;
                            roofTop.m_Coeff_A_Type = Series.m_Coeff_A_Type;
                        }
                        // An empty rooftop series is dropped before the merge.
                        if (Series.m_ltIDU.Count == 0)
                            return null;
                    }
                    catch (Exception err)
                    {
                        VRFHelper.Logger.Log(LogType.Fatal, err);
                    }
                }

                // Same merge as InitSeriesForArea: a series already cached under this flag with
                // the same ID is kept and the one read here is discarded.
                if (!m_dicIDUSeries.Keys.Contains(Series.m_strSeriesFlag))
                {
                    m_dicIDUSeries.Add(Series.m_strSeriesFlag, new List<IDUSeries>() { Series });
                }
                else
                {
                    List<IDUSeries> ltIDU = m_dicIDUSeries[Series.m_strSeriesFlag];
                    if (!ltIDU.Any(item => item.m_iSeriesID == Series.m_iSeriesID))
                    {
                        ltIDU.Add(Series);
                    }
                    if (Series.m_IDUType == IDUType.FreshAir_X || Series.m_IDUType == IDUType.FreshAir_D)
                    {
                        ltIDU = ltIDU.Cast<IDUSeries>().OrderBy(item => item.m_ltIDU[0].m_WindVol_H.CalcValue).ToList();
                    }
                    m_dicIDUSeries[Series.m_strSeriesFlag] = ltIDU;
                }
                return Series;
            });
        }

        #endregion 获取IDU配置表的功率和尺寸

        #region GetUpData
        /// <summary>
        /// 根据内机型号以及选型类型更新图片
        /// </summary>
        /// <param name="iduInfo"></param>
        /// <returns></returns>
        public string UpDataIduImg(BaseIDUInfo iduInfo)
        {
            // Reads the image name for the unit's series, choosing the series table through
            // ConfirmType. The last row's Image is returned, or null when no row matches.
            string strImgName = null;
            // The unit model is reduced to its pattern so it can be compared with the pattern of
            // each cached series' first unit.
            string Model = GetPatternModel(iduInfo.m_strModel);
            string sql = "";
            // ConfirmType is evaluated again for each test, scanning the cache each time; with no
            // cached match it answers VRF.
            if (ConfirmType(Model, iduInfo.m_iSeriesID) == SelectorType.VRF)
            {
                sql = string.Format("select Image from IndoorSeries where  SeriesID = {0}", iduInfo.m_iSeriesID);
            }
            else if(ConfirmType(Model, iduInfo.m_iSeriesID) == SelectorType.Umatch)
            {
                sql = string.Format("select Image from IndoorSeries_Umatch where  SeriesID = {0}", iduInfo.m_iSeriesID);
            }
            else if (ConfirmType(Model, iduInfo.m_iSeriesID) == SelectorType.RoofTop)
            {
                sql = string.Format("select Image from RoofTopSeries where  SeriesID = {0}", iduInfo.m_iSeriesID);
            }
            _dbExecutor.Query<object>(sql, reader =>
            {
                strImgName = reader["Image"].ToString();
                return null;
            });
            return strImgName;
        }

        /// <summary>
        /// 获得当前匹配机型代码
        /// </summary>
        /// <param name="model">型号</param>
        /// <returns>匹配机型代码</returns>
        private static string GetPatternModel(string model)
        {
            // Removes dots, trims, then replaces each digit run that is followed by word
            // characters and a '/' with '**'. Example: 'AB2.8C/D' becomes 'AB28C/D', then
            // 'AB**C/D'; 'A1B28C/D' becomes 'A**B**C/D'. In 'AB28/D' the run '28' backs off to '2'
            // so the lookahead can use '8', giving 'AB**8/D'.
            if (model.Contains("."))
            {
                model = model.Replace(".", "");
            }
            Regex rgx = new Regex("([0-9]+)(?=\\w+/)");
            return rgx.Replace(model.Trim(), "**");
        }

        /// <summary>
        /// 把拨码数组中的容量值相加
        /// </summary>
        /// <param name="CapSwitchs">“320,320”</param>
        /// <returns></returns>
        private static string GetCapacityNumber(string[] CapSwitchs)
        {
            double capacity = 0.0;
            foreach (string item in CapSwitchs)
            {
                capacity += item.ToDoubleForDB();
            }
            return capacity.ToStringForDB();
        }

        /// <summary>
        /// Answers VRF unless a cached series with this ID has a first unit whose model pattern
        /// equals Model; then that unit's selector type is used, the last match winning. The cache
        /// is read without being filled, so an empty cache always gives VRF.
        /// </summary>
        private SelectorType ConfirmType(string Model, int SeriesID)
        {
            SelectorType typeValue = SelectorType.VRF;
            foreach (KeyValuePair<string, List<IDUSeries>> kvp in m_dicIDUSeries)
            {
                List<IDUSeries> lt = kvp.Value.FindAll(its => its.m_iSeriesID == SeriesID);
                foreach (IDUSeries series in lt)
                {
                    if (GetPatternModel(series.m_ltIDU[0].m_strModel) == Model)
                    {
                        typeValue = series.m_ltIDU[0].m_SelectorType;
                    }
                }
            }
            return typeValue;
        }


        /// <summary>
        /// 根据内机系列和选型类型更新控制器控制类型
        /// </summary>
        /// <param name="SeriesId">内机系列</param>
        /// <param name="Type">选型类型</param>
        /// <returns></returns>
        public string UpDataControllerGroup(int SeriesId, SelectorType Type = SelectorType.VRF)
        {
            // Reads the stored ControllerGroup column for the series. The area-based replacement
            // that loading applies when IsUsingSeriesController is false does not happen here. The
            // last row wins; no row gives null.
            string controllerGroup = null;
            string sql = "";
            switch (Type)
            {
                case SelectorType.VRF:
                    sql = string.Format("select ControllerGroup from IndoorSeries where  SeriesID = {0}", SeriesId);
                    break;
                case SelectorType.Umatch:
                    sql = string.Format("select ControllerGroup from IndoorSeries_Umatch where  SeriesID = {0}", SeriesId);
                    break;
                case SelectorType.RoofTop:
                    sql = string.Format("select ControllerGroup from RoofTopSeries where  SeriesID = {0}", SeriesId);
                    break;
            }
            _dbExecutor.Query<object>(sql, reader =>
            {
                controllerGroup = reader["ControllerGroup"].ToString();
                return null;
            });
            return controllerGroup;
        }
        #endregion

        #region Get PI
        /// <summary>
        /// 获取室内机组的功率
        /// </summary>
        /// <param name="IsMetric">是否公制</param>
        /// <param name="UnitModel">型号</param>
        /// <returns>制冷功率|制热功率|最大功率|功率</returns>
        public string GetIDUPI(bool IsMetric, string UnitModel)
        {
            // Reads four power columns for a model from the indoor specification table at the
            // current frequency and returns 'PI_C|PI_H|Max_PI|PowerConsumption', with empty or '-'
            // cells shown as '/'. Example: 0.05, 0.06, '-' and an empty cell give '0.05|0.06|/|/';
            // no row gives '/|/|/|/'.
            string PowerConsumption = string.Empty;
            string PI_C = string.Empty;
            string PI_H = string.Empty;
            string Max_PI = string.Empty;
            string sql = string.Empty;

            if (IsMetric)
            {
                sql = string.Format(string.Format("select PowerConsumption,PI_C,PI_H,Max_PI from IDUSpecificationMetric where UnitModel='{0}'  and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));

            }
            else
            {
                sql = string.Format(string.Format("select PowerConsumption,PI_C,PI_H,Max_PI from IDUSpecificationImperial where UnitModel='{0}' and Freq='{1}' order by id", EscapeSql(UnitModel), (int)m_Freq));
            }
            _dbExecutor.Query<object>(sql, reader =>
            {
                try
                {
                    PowerConsumption = reader["PowerConsumption"].ToString();
                    PI_C = reader["PI_C"].ToString();
                    PI_H = reader["PI_H"].ToString();
                    Max_PI = reader["Max_PI"].ToString();
                }
                catch (Exception err)
                {
                    VRFHelper.Logger.Log(LogType.Fatal, err);
                }
                return null;
            });
            PowerConsumption = DealString(PowerConsumption);
            PI_C = DealString(PI_C);
            PI_H = DealString(PI_H);
            Max_PI = DealString(Max_PI);
            return PI_C + "|" + PI_H + "|" + Max_PI + "|" + PowerConsumption;
        }
        #endregion Get PI

        /// <summary>
        /// 判断系列是否下架
        /// </summary>
        /// <param name="id">系列Id</param>
        /// <returns></returns>
        public bool IsSericeDisplay(int id, SelectorType selectorType)
        {
            // True when the cache, filled on demand, holds a series with this ID and selector
            // type. Besides the shown, current series of the area and frequency, the cache holds
            // any series merged by GetIndoorSeriesInfo, which may be hidden.
            foreach (var item in GetAllIDUSeriesForCurrArea())
            {
                foreach (var p in item.Value)
                {
                    if(p.m_iSeriesID == id && p.m_SelectorType == selectorType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #region Other

        /// <summary>
        /// Empty text and '-' become '/'; anything else, null included, falls to the default branch
        /// and is returned as is.
        /// </summary>
        private String DealString(String date)
        {
            switch (date)
            {
                case "":
                case "-":
                    return "/";
                default:
                    return date;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value containing one stays inside its quoted SQL literal;
        /// null passes through, and string.Format then inserts nothing. Example: a'b becomes a''b.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion Other
    }
}
