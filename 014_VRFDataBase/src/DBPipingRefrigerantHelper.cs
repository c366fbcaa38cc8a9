/*
 * Caches refrigerant reference data from several tables and answers lookups for charge values and
 * refrigerant mass per pipe metre. The constructor loads unit, special-unit and Umatch rows. It
 * then builds per-metre mass entries by pairing every pipe size from the injected thickness helper
 * with every density row, so that helper must already hold its table. Pipe rows are loaded lazily
 * on the first GetPipeCalcValue call, and the metric or imperial value column is chosen from
 * UnitsSetting.CalcType at that moment. Every lookup is a linear FirstOrDefault or FindAll scan of
 * a cached list, so the first match in database order wins.
 */
using System;
using VRFDataBase.Interface;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping;
using VRFModel.Enum;

namespace VRFDataBase
{
    public class DBPipingRefrigerantHelper : IDBPipingRefrigerantHelper
    {
        private static DBPipingRefrigerantHelper Instance;
        private readonly IDbExecutor _dbExecutor;
        private readonly VRFDataBase.Interface.IDBPipingThicknessHelper _thicknessHelper;

        /// <summary>
        /// Empty until Init_Pipe runs; GetPipeCalcValue treats an empty list as not yet loaded.
        /// </summary>
        List<RefrigerantPipe> ltPipes = new List<RefrigerantPipe>();
        List<RefrigerantUnit> ltUnits = new List<RefrigerantUnit>();
        List<RefrigerantSpecialUnit> ltSpecialUnit = new List<RefrigerantSpecialUnit>();
        List<RefrigerantUmatch> ltUmatchPipes = new List<RefrigerantUmatch>();
        /// <summary>
        /// Filled once by InitRefrigerantDensities and read only by InitRefrigerantMassUnits.
        /// </summary>
        private ObservableCollection<RefrigerantDensity> refrigerantDensities = new ObservableCollection<RefrigerantDensity>();
        /// <summary>
        /// Holds one entry per pair of thickness row and density row; InitRefrigerantMassUnits
        /// appends to it and GetRefMassUnitOfPipe searches it.
        /// </summary>
        private ObservableCollection<RefrigerantMassUnit> refrigerantMassUnits = new ObservableCollection<RefrigerantMassUnit>();

        /// <summary>
        /// InitRefrigerantMassUnits runs last because it reads from the injected thickness helper;
        /// the other three loads do not depend on each other. Any query or parse failure propagates
        /// out of the constructor.
        /// </summary>
        public DBPipingRefrigerantHelper(IDbExecutor dbExecutor, VRFDataBase.Interface.IDBPipingThicknessHelper thicknessHelper)
        {
            _dbExecutor = dbExecutor;
            _thicknessHelper = thicknessHelper;
            Init_Unit();
            Init_SpecialUnit();
            Init_UnitUmatch();
            InitRefrigerantMassUnits();
        }

        private DBPipingRefrigerantHelper()
        {
            throw new System.InvalidOperationException(
                "DBPipingRefrigerantHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// Backward-compatible static accessor. Returns the DI-managed singleton instance.
        /// WARNING: requires AppServices.Provider to be initialized.
        /// </summary>
        public static DBPipingRefrigerantHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBPipingRefrigerantHelper>();
                else
                    Instance = new DBPipingRefrigerantHelper();
            }
            return Instance;
        }

        /// <summary>
        /// Public so callers can reload pipe values. The metric or imperial choice is fixed when
        /// this runs, so a change of unit system only affects cached pipe values after it runs
        /// again.
        /// </summary>
        public void Init_Pipe()
        {
            ltPipes.Clear();
            bool IsMetric = UnitsSetting.CalcType == CalcType.Metric;
            ltPipes = _dbExecutor.Query("Select * From RefrigerantPipe", reader =>
            {
                RefrigerantPipe item = new RefrigerantPipe();
                PipeDimension dim = new PipeDimension();
                dim.SetValue(reader["PipeDimension"].ToString(), PipeDimensionUnit.Decimal);
                item.m_PipeDimension = dim;
                item.m_RefrigerantType = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                item.m_AddRefrigerantType = (AddRefrigerantType)Convert.ToInt32(reader["AddRefrigerantType"].ToString());
                // Only one of CalcValueMetric and CalcValueImperial is kept, so the cached weight
                // carries no record of which unit system it came from.
                item.m_CalcValue = IsMetric ? new Weight { CalcValue = reader["CalcValueMetric"].ToString().ToDoubleForDB() } :
                    new Weight { CalcValue = reader["CalcValueImperial"].ToString().ToDoubleForDB() };

                return item;
            });
        }

        private void Init_Unit()
        {
            ltUnits = _dbExecutor.Query("Select * From RefrigerantUnit", reader =>
            {
                RefrigerantUnit item = new RefrigerantUnit();
                Energy capa = new Energy() { CalcValue = Convert.ToDouble(reader["Capa"].ToString()) };
                item.m_Capa = capa;

                item.m_CapaRatioMin = Convert.ToDouble(reader["CapaRatioMin"].ToString());
                item.m_CapaRatioMax = Convert.ToDouble(reader["CapaRatioMax"].ToString());

                item.m_IDUMin = Convert.ToInt32(reader["IDUMin"].ToString());
                item.m_IDUMax = Convert.ToInt32(reader["IDUMax"].ToString());
                item.m_RefrigerantType = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                item.m_AddRefrigerantType = (AddRefrigerantType)Convert.ToInt32(reader["AddRefrigerantType"].ToString());
                Weight cacLV = new Weight() { CalcValue = reader["CalcValue"].ToString().ToDoubleForDB() };
                item.m_CalcValue = cacLV;
                return item;
            });
        }

        private void Init_SpecialUnit()
        {
            ltSpecialUnit = _dbExecutor.Query("Select * From RefrigerantSpecialUnit", reader =>
            {
                RefrigerantSpecialUnit item = new RefrigerantSpecialUnit();
                item.m_UnitModel = reader["UnitModel"].ToString();
                item.m_RefrigerantType = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                item.m_AddRefrigerantType = (AddRefrigerantType)Convert.ToInt32(reader["AddRefrigerantType"].ToString());
                return item;
            });
        }

        private void Init_UnitUmatch()
        {
            ltUmatchPipes = _dbExecutor.Query("Select * From RefrigerantUnit_Umatch", reader =>
            {
                RefrigerantUmatch item = new RefrigerantUmatch();
                // The RefGroup column is stored as m_RefCalcType. CapaMin and CapaMax must be
                // integer text, because Convert.ToInt32 rejects values such as "12.5".
                item.m_RefCalcType = Convert.ToInt32(reader["RefGroup"].ToString());
                item.m_CapaMax = Convert.ToInt32(reader["CapaMax"].ToString());
                item.m_CapaMin = Convert.ToInt32(reader["CapaMin"].ToString());
                item.m_ChargePipeL = Convert.ToDouble(reader["ChargePipeL"].ToString());
                // AddRefrigerant is scaled down by 1000 before it is stored: a stored 1500 becomes
                // a calc value of 1.5.
                Weight m_CalcValue = new Weight() { CalcValue = reader["AddRefrigerant"].ToString().ToDoubleForDB() / 1000 };
                item.m_CalcValue = m_CalcValue;

                return item;
            });
        }

        /// <summary>
        /// Returns null when no row matches the refrigerant type, the add type and the exact
        /// dimension value.
        /// </summary>
        public RefrigerantPipe GetPipeCalcValue(RefrigerantType refType, AddRefrigerantType addType, PipeDimension Dim)
        {
            // Loads pipe rows on first use.
            if (ltPipes.Count == 0)
            {
                Init_Pipe();
            }
            return ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType && item.m_AddRefrigerantType == addType && item.m_PipeDimension.Value == Dim.Value);
        }

        /// <summary>
        /// Finds the unit row for an exact capacity, a capacity ratio in the range (CapaRatioMin,
        /// CapaRatioMax] and an indoor-unit count in [IDUMin, IDUMax); returns null when none fits.
        /// </summary>
        public RefrigerantUnit GetUnitCalcValue(RefrigerantType refType, AddRefrigerantType addType, double Capa, double CapaRatio, int IDUCount)
        {
            //VRF电脑版打开查看结算部件信息的时候概率崩溃，原因是高精度计算为什么CapaRatio.


            CapaRatio = Math.Round(CapaRatio, 4);

            // Rounding to four decimals lets a ratio that lands just above a boundary through
            // floating-point error still match: with CapaRatioMax 1.3, an input of 1.30000000002
            // becomes 1.3 and passes CapaRatio <= 1.3. The lower bound is exclusive and the upper
            // inclusive, so a ratio equal to one row's max and the next row's min matches only the
            // first of those rows. An IDUCount equal to IDUMax is excluded.
            return ltUnits.FirstOrDefault(item => item.m_RefrigerantType == refType
              && item.m_AddRefrigerantType == addType && item.m_Capa.CalcValue == Capa
              && item.m_CapaRatioMin < CapaRatio && CapaRatio <= item.m_CapaRatioMax
              && item.m_IDUMin <= IDUCount && IDUCount < item.m_IDUMax);

        }

        public RefrigerantUmatch GetUnitUmatchCalcValue(int RefCalcType, int Capa)
        {
            // Both capacity bounds are inclusive, so when adjacent rows share an endpoint the
            // first row in table order wins; returns null when nothing fits.
            return ltUmatchPipes.FirstOrDefault(item => item.m_RefCalcType == RefCalcType && item.m_CapaMin <= Capa && Capa <= item.m_CapaMax);
        }

        public List<RefrigerantSpecialUnit> GetSpecialUnit(RefrigerantType refType, AddRefrigerantType addType)
        {
            // FindAll returns a new list, empty rather than null when nothing matches, so callers
            // can change it without touching the cache.
            return ltSpecialUnit.FindAll(item => item.m_RefrigerantType == refType && item.m_AddRefrigerantType == addType);
        }

        /// <summary>
        /// Builds the cross product: with 20 thickness rows and 6 density rows this appends 120
        /// entries. Entries are appended without clearing, so this relies on running once, from the
        /// constructor.
        /// </summary>
        private void InitRefrigerantMassUnits()
        {
            // Densities are loaded only when none are present yet, so a second pass cannot
            // duplicate them.
            if (refrigerantDensities.Count == 0)
            {
                InitRefrigerantDensities();
            }
            // Reads the thickness helper's live list. An empty thickness table, including one that
            // failed to load, yields no mass entries, and GetRefMassUnitOfPipe then returns only
            // empty weights.
            var pipingThicknesses = _thicknessHelper.GetPipingThicknesses();
            foreach (var item in pipingThicknesses)
            {
                foreach (var density in refrigerantDensities)
                {
                    RefrigerantMassUnit massUnit = new RefrigerantMassUnit();
                    PipeDimension pipeDimension = new PipeDimension();
                    pipeDimension.SetValue(item.PipingDim.ToString(), PipeDimensionUnit.Decimal);

                    massUnit.m_PipeDimension = pipeDimension;
                    massUnit.m_PipieType = density.m_PipieType;
                    massUnit.m_RefrigerantType = density.m_RefrigerantType;
                    massUnit.m_ReleasableRefrigerantType = density.m_ReleasableRefrigerantType;
                    massUnit.OperatingMode = density.OperatingMode;
                    massUnit.RefStatus = density.RefStatus;

                    Weight w = new Weight();
                    // Mass per metre is the density value times the pipe's per-metre area value: a
                    // density of 1000 kg with an area of 0.0001 m2 gives 0.1 kg.
                    w.SetValue(density.Density.GetValue(WeightUnit.kg) * item.m_Volume.GetValue(AreaUnit.m2), WeightUnit.kg);

                    massUnit.MassUnit = w;
                    refrigerantMassUnits.Add(massUnit);
                }
            }
        }

        private void InitRefrigerantDensities()
        {
            var list = _dbExecutor.Query("select * from RefrigerantDensity", reader =>
            {
                RefrigerantDensity refrigerantDensity = new RefrigerantDensity();
                // Enum columns are parsed as Int16 or Int32 and cast directly; a number with no
                // matching enum member still casts without error.
                refrigerantDensity.m_ReleasableRefrigerantType = (ReleasableRefrigerantType)Convert.ToInt16(reader["ReleasableRefrigerantType"].ToString());
                refrigerantDensity.m_RefrigerantType = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());
                refrigerantDensity.m_PipieType = (DiaType)Convert.ToInt16(reader["PipeType"].ToString());
                refrigerantDensity.OperatingMode = (OperatingModeType)Convert.ToInt16(reader["OperatingMode"].ToString());
                refrigerantDensity.RefStatus = reader["RefStatus"].ToString();
                Weight w = new Weight();
                w.SetValue(Convert.ToDouble(reader["Density"].ToString()), WeightUnit.kg);
                refrigerantDensity.Density = w;

                return refrigerantDensity;
            });

            // Rows are appended to the existing collection rather than replacing it.
            foreach (RefrigerantDensity density in list)
                refrigerantDensities.Add(density);
        }

        /// <summary>
        /// RefStatus is not part of the match, so when density rows differ only by RefStatus, the
        /// first one in density order decides the result.
        /// </summary>
        public Weight GetRefMassUnitOfPipe(RefrigerantType refType, ReleasableRefrigerantType releasableRefrigerantType, OperatingModeType operatingMode, DiaType pipeType, PipeDimension pipeDimension)
        {
            Weight weight = new Weight();
            RefrigerantMassUnit refMassUnit = refrigerantMassUnits.FirstOrDefault(item => item.m_RefrigerantType == refType
                    && item.m_ReleasableRefrigerantType == releasableRefrigerantType
                    && item.OperatingMode == operatingMode
                    && item.m_PipieType == pipeType
                    && item.m_PipeDimension.Value == pipeDimension.Value);

            // When no entry matches, the freshly constructed Weight is returned, so the result is
            // never null.
            if (refMassUnit != null)
            {
                weight = refMassUnit.MassUnit;
            }
            return weight;
        }

    }
}
