/*
 * Loads every row of the PipingModeConverter table once, when the DI container builds the helper,
 * into an in-memory list of converter specs, and then answers lookups from that list without going
 * back to the database. Each row becomes a PipingModeConverter. The row's IsU flag decides whether
 * its indoor-unit capacity limits are stored in kBtu or kW, while generator capacities are always
 * kW. GetPipingModeConverter reduces an outdoor model name to a pattern and picks the first row
 * matching split count and pattern. It prefers rows whose model ends in "(U)" for imperial
 * requests and the other rows for metric ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Piping.PipeDevice;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    public class DBPipingModeConverterHelper : IDBPipingModeConverterHelper
    {
        private readonly IDbExecutor _dbExecutor;
        /// <summary>
        /// Cached result of GetInstance; it is set on the first call and reused afterwards, so
        /// later changes to AppServices.Provider have no effect on it.
        /// </summary>
        private static DBPipingModeConverterHelper Instance;

        /// <summary>
        /// Converter rows in the order the query returns them; the FirstOrDefault calls in
        /// GetPipingModeConverter depend on this order when several rows match.
        /// </summary>
        List<PipingModeConverter> ltPipingModeConverter = new List<PipingModeConverter>();

        /// <summary>
        /// The table is queried here, so IDbExecutor must be usable at construction time; a failing
        /// query or a bad column value propagates out of the constructor.
        /// </summary>
        public DBPipingModeConverterHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            Init();
        }

        /// <summary>
        /// Reached only from GetInstance when no provider exists, so in that case GetInstance ends
        /// with InvalidOperationException instead of returning a helper with no data.
        /// </summary>
        private DBPipingModeConverterHelper()
        {
            throw new System.InvalidOperationException(
                "DBPipingModeConverterHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// Backward-compatible static accessor. Returns the DI-managed singleton instance.
        /// WARNING: requires AppServices.Provider to be initialized.
        /// </summary>
        public static DBPipingModeConverterHelper GetInstance()
        {
            if (Instance == null)
            {
                // Resolves the concrete type rather than the interface, so the container must
                // register DBPipingModeConverterHelper itself; GetRequiredService throws if it is
                // not registered.
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBPipingModeConverterHelper>();
                else
                    Instance = new DBPipingModeConverterHelper();
            }
            return Instance;
        }

        private void Init()
        {
            ltPipingModeConverter = GetModeCvertFromDB();
        }


        /// <summary>
        /// Modecvert
        /// </summary>
        /// <returns></returns>
        private List<PipingModeConverter> GetModeCvertFromDB()
        {
            // Maps one reader row per call; Convert.ToInt32 throws FormatException on empty or
            // non-integer text in any count, frequency or phase column, which aborts the whole
            // load.
            return _dbExecutor.Query("Select * From PipingModeConverter", reader =>
            {
                PipingModeConverter pipingModeConverter = new PipingModeConverter();
                double result = 0.0;
                Energy eg = new Energy();
                Energy eg1 = new Energy();
                pipingModeConverter.m_ModeCvertModel = reader["ModeCvertModel"].ToString();
                pipingModeConverter.m_Describe = reader["LangKey"].ToString();
                pipingModeConverter.m_ModeCvertModelCustomer = reader["ModeCvertModelCustomer"].ToString();

                pipingModeConverter.m_MaxTotalIDUCount = Convert.ToInt32(reader["MaxTotalIDUCount"].ToString());
                pipingModeConverter.m_MaxIDUCountOfBranch = Convert.ToInt32(reader["MaxIDUCountOfBranch"].ToString());
                pipingModeConverter.m_MininumBranchUsed = Convert.ToInt32(reader["MininumBranchUsed"].ToString());

                // IsU is read before the capacity columns because it selects the unit for
                // MaxIDUCapaOfBranch and MaxTotalIDUCapa: a row with IsU true and
                // MaxIDUCapaOfBranch 45 is stored as 45 kBtu, otherwise as 45 kW.
                var isU = reader["IsU"].ToString().ToBooleanForDB();
                pipingModeConverter.m_SplitCount = Convert.ToInt32(reader["SplitCount"].ToString());
                pipingModeConverter.m_ODUModel = reader["ODUModel"].ToString();

                reader["MaxIDUCapaOfBranch"].ToString().ToDoubleForDB(out result);
                if (isU)
                {
                    eg.SetValue(result, EnergyUnit.kBtu);
                }
                else
                {
                    eg.SetValue(result, EnergyUnit.kW);
                }
                pipingModeConverter.m_MaxIDUCapaOfBranch = eg;

                // Generator capacities ignore IsU and are always interpreted as kW.
                reader["MaxGeneratorCapaOfBranch"].ToString().ToDoubleForDB(out result);
                eg1.SetValue(result, EnergyUnit.kW);
                pipingModeConverter.m_MaxGeneratorCapaOfBranch = eg1;

                pipingModeConverter.m_MaxGeneratorCount = Convert.ToInt32(reader["MaxGeneratorCount"].ToString());

                reader["MaxTotalGeneratorCapa"].ToString().ToDoubleForDB(out result);
                eg1.SetValue(result, EnergyUnit.kW);
                pipingModeConverter.m_MaxTotalGeneratorCapa = eg1;


                reader["MaxTotalIDUCapa"].ToString().ToDoubleForDB(out result);

                if (isU)
                {

                    eg.SetValue(result, EnergyUnit.kBtu);
                }
                else
                {
                    eg.SetValue(result, EnergyUnit.kW);
                }
                pipingModeConverter.m_MaxTotalIDUCapa = eg;

                // Two supply options are read from the numbered Voltage, Frequency and Phase
                // columns; voltage stays text, while frequency and phase must parse as integers.
                pipingModeConverter.m_ElectricSource1 = new ElectricSource()
                {
                    Voltage = reader["Voltage1"].ToString(),
                    Frequence = Convert.ToInt32(reader["Frequency1"].ToString()),
                    Phase = Convert.ToInt32(reader["Phase1"].ToString())
                };

                pipingModeConverter.m_ElectricSource2 = new ElectricSource()
                {
                    Voltage = reader["Voltage2"].ToString(),
                    Frequence = Convert.ToInt32(reader["Frequency2"].ToString()),
                    Phase = Convert.ToInt32(reader["Phase2"].ToString())
                };

                pipingModeConverter.m_DeviceElectric = DBValueHelper.GetDevElectric(true, reader["PLineDia"].ToString(),
                    reader["PLineCount"].ToString(), SelectorType.VRF, reader["Breaker"].ToString(), reader["MCA"].ToString(),
                    reader["MOP"].ToString());

                return pipingModeConverter;
            });
        }

        /// <summary>
        /// Returns the first stored converter whose split count equals SpiltCount and whose ODU
        /// model text contains the normalized ODUModel, or null when no row of either unit family
        /// matches.
        /// </summary>
        public PipingModeConverter GetPipingModeConverter(int SpiltCount, string ODUModel, bool IsMetric)
        {
            // The capacity part of the model name is swapped for "**" at every place it occurs, so
            // only stored model strings that contain this placeholder form can match in the
            // Contains tests below.
            string strODUCap = VRFHelper.GetUnitCapiticy_str(ODUModel);
            // An empty model skips the replacement; Contains("") is then true for every row, so
            // split count and the unit preference are the only filters left.
            if (ODUModel != "")
            {
                ODUModel = ODUModel.Replace(strODUCap, "**");
            }

            // Imperial requests, where IsMetric is false, are the U case.
            bool IsU = IsMetric ? false : true;
            PipingModeConverter pipingModeConverter = new PipingModeConverter();
            if (IsU)
            {
                // The first pass takes the family that matches the requested unit system. The null
                // check then falls back to the other family, so an imperial request can still get
                // a non-"(U)" row when no "(U)" row fits.
                pipingModeConverter = ltPipingModeConverter.FirstOrDefault(item => item.m_ModeCvertModel.Trim().EndsWith("(U)") && item.m_ODUModel.Contains(ODUModel) && item.m_SplitCount == SpiltCount);
                if (pipingModeConverter == null)
                {
                    pipingModeConverter = ltPipingModeConverter.FirstOrDefault(item => !item.m_ModeCvertModel.Trim().EndsWith("(U)") && item.m_ODUModel.Contains(ODUModel) && item.m_SplitCount == SpiltCount);
                }
            }
            else
            {
                // Metric mirror of the branch above: rows not ending in "(U)" are tried first,
                // then "(U)" rows.
                pipingModeConverter = ltPipingModeConverter.FirstOrDefault(item => !item.m_ModeCvertModel.Trim().EndsWith("(U)") && item.m_ODUModel.Contains(ODUModel) && item.m_SplitCount == SpiltCount);
                if (pipingModeConverter == null)
                {
                    pipingModeConverter = ltPipingModeConverter.FirstOrDefault(item => item.m_ModeCvertModel.Trim().EndsWith("(U)") && item.m_ODUModel.Contains(ODUModel) && item.m_SplitCount == SpiltCount);
                }
            }

            // The empty converter created before the search is always overwritten, so the result
            // is null when both passes find nothing and callers must handle that.
            return pipingModeConverter;
        }
    }
}
