/*
 * Loads the branch-joint, branch-diameter and variable-pipe tables into in-memory lists once, when
 * the constructor runs Init. After that, every lookup is answered from those lists without going
 * back to the database. GetBranchFromDB also reads the PipingBranchCC rows and folds their
 * averaged dimensions into each matching branch. Most lookups return the first matching entry in
 * list order, or a new empty object when nothing matches, while the split-count overloads return
 * null instead. GetInstance shares one static instance taken from AppServices.Provider and throws
 * through the private constructor when no provider is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping.PipeDevice;

namespace VRFDataBase
{
    public class DBPipingBranchHelper : Interface.IDBPipingBranchHelper
    {
        private readonly Interface.IDbExecutor _dbExecutor;

        #region Instance
        /// <summary>
        /// This is the shared instance handed out by GetInstance. It is filled only from the DI
        /// provider.
        /// </summary>
        private static DBPipingBranchHelper Instance;
        #endregion

        /// <summary>
        /// This list is the source for every GetPipingBranch overload and for GetBranchTMaxCapa.
        /// Its order follows the list the executor returns, and that order decides which entry
        /// FirstOrDefault picks when several rows match.
        /// </summary>
        private List<PipingBranch> ltPipingBranch = new List<PipingBranch>();
        private List<BranchDiameter> ltBranchDiameter = new List<BranchDiameter>();
        private List<VariablePipeDiameter> ltVariablePipeDiameter = new List<VariablePipeDiameter>();

        public DBPipingBranchHelper(Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            // All three tables are loaded before the constructor returns, so the lookups never see
            // an unfilled list from this path.
            Init();
        }

        // Backward compat: no-arg for static-to-instance bridge
        private DBPipingBranchHelper() { throw new InvalidOperationException("DBPipingBranchHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance()."); }

        public static DBPipingBranchHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBPipingBranchHelper>();
                }
                else
                {
                    Instance = new DBPipingBranchHelper();
                }
            }
            return Instance;
        }

        void Init()
        {
            // The three loads do not depend on each other, and each one replaces its list
            // outright.
            ltPipingBranch = GetBranchFromDB();
            ltBranchDiameter = GetBranchDiameterFromDB();
            ltVariablePipeDiameter = GetVariablePipeDiameterFromDB();
        }
        #region Query DB
        #region Piping Branch
        /// <summary>
        /// Builds one PipingBranch per PipingBranch row. It then attaches the average length and
        /// width taken from the PipingBranchCC rows that have the same BranchModel.
        /// </summary>
        List<PipingBranch> GetBranchFromDB()
        {
            var result = _dbExecutor.Query<PipingBranch>(
                "Select * From PipingBranch",
                reader =>
                {
                    PipingBranch refBranch = new PipingBranch();

                    double value = 0;
                    Energy Capa = new Energy();
                    refBranch.m_BranchModel = reader["BranchModel"].ToString();
                    refBranch.m_BranchModelCustomer = reader["BranchModelCustomer"].ToString();
                    refBranch.m_Type = Convert.ToInt32(reader["Type"].ToString());
                    // IsU sets the unit for both capacity columns: kW when true and kBtu when
                    // false.
                    bool IsU = reader["IsU"].ToString().ToBooleanForDB();
                    refBranch.m_IsU = IsU;
                    refBranch.m_SplitCount = Convert.ToInt32(reader["SplitCount"].ToString());
                    refBranch.m_OdusModels = reader["OdusModels"].ToString();
                    refBranch.m_describe = reader["LangKey"].ToString();
                    string strCapaMin = reader["CapaMin"].ToString();
                    // A dash or an empty cell means there is no lower limit, and m_CapaMin is left
                    // as a default Energy.
                    if (strCapaMin == "-" || string.IsNullOrEmpty(strCapaMin))
                    {
                        refBranch.m_CapaMin = new Energy() { };
                    }
                    else
                    {
                        // The parsed number is passed through value and then to SetValue with the
                        // unit chosen by IsU. For example, 22.4 on a row with IsU true is stored
                        // as 22.4 kW.
                        reader["CapaMin"].ToString().ToDoubleForDB(out value);
                        if (IsU)
                            Capa.SetValue(value, EnergyUnit.kW);
                        else
                            Capa.SetValue(value, EnergyUnit.kBtu);
                        refBranch.m_CapaMin = Capa;
                    }
                    string strCapaMax = reader["CapaMax"].ToString();
                    if (strCapaMax == "-" || string.IsNullOrEmpty(strCapaMax))
                    {
                        // A dash or an empty cell means there is no upper limit. Setting CalcValue
                        // to double.MaxValue makes every capacity pass the Capa <= CapaMax test in
                        // the lookups below.
                        refBranch.m_CapaMax = new Energy() { CalcValue = double.MaxValue };
                    }
                    else
                    {
                        reader["CapaMax"].ToString().ToDoubleForDB(out value);
                        if (IsU)
                            Capa.SetValue(value, EnergyUnit.kW);
                        else
                            Capa.SetValue(value, EnergyUnit.kBtu);
                        refBranch.m_CapaMax = Capa;
                    }

                    return refBranch;
                });

            var branchCCData = _dbExecutor.Query(
                "Select BranchModel, Length_T_1, Length_T_2, Width_1_2 From PipingBranchCC",
                reader => new
                {
                    BranchModel = reader["BranchModel"].ToString(),
                    Length_T_1 = Convert.ToDouble(reader["Length_T_1"].ToString()),
                    Length_T_2 = Convert.ToDouble(reader["Length_T_2"].ToString()),
                    Width_1_2 = Convert.ToDouble(reader["Width_1_2"].ToString())
                });

            // Group by BranchModel
            var groupedBranch = branchCCData
                .GroupBy(x => x.BranchModel)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Assign AverageLength and AverageWidth
            foreach (PipingBranch branch in result)
            {
                // A branch with no PipingBranchCC rows keeps the BranchAverageLength and
                // BranchAverageWidth that a new PipingBranch starts with.
                if (groupedBranch.TryGetValue(branch.m_BranchModel, out var items) && items.Count > 0)
                {
                    // Both T lengths of every row go into one sequence, so the average is taken
                    // over twice the row count.
                    var ListLength = items.SelectMany(s => new[] { s.Length_T_1, s.Length_T_2 });

                    // The cast applies to the average before the division, so the value is
                    // truncated and then divided as integers. For example, lengths 160, 165, 170
                    // and 175 average 167.5, which becomes 167 and then 16.
                    branch.BranchAverageLength = (int)ListLength.Average() / 10;
                    // The width is averaged over one Width_1_2 value per row and truncated the
                    // same way. For example, widths 95 and 100 average 97.5, which becomes 97 and
                    // then 9.
                    branch.BranchAverageWidth = (int)items.Average(p => p.Width_1_2) / 10;
                }
            }

            return result;
        }
        #endregion

        #region Piping Branch Diameter
        /// <summary>
        /// Builds one BranchDiameter per PipingBranchDiameter row. The nine columns fill the
        /// gas-low, gas-high and liquid size lists for each of the total, Z and W sides.
        /// </summary>
        List<BranchDiameter> GetBranchDiameterFromDB()
        {
            return _dbExecutor.Query<BranchDiameter>(
                "Select * From PipingBranchDiameter",
                reader =>
                {
                    BranchDiameter bbranchDia = new BranchDiameter();
                    bbranchDia.m_BranchModel = reader["BranchModel"].ToString();
                    // BranchType is cast straight to the enum. A number with no named member is
                    // still accepted as is.
                    bbranchDia.BranchDiaType = (VRFModel.Enum.BranchDiameterType)Convert.ToInt32(reader["BranchType"].ToString());
                    bbranchDia.BranchTotal.Gas_Low = GetDiameterList(reader["Gas_Low_Total"].ToString());
                    bbranchDia.Branch_Z.Gas_Low = GetDiameterList(reader["Gas_Low_Z"].ToString());
                    bbranchDia.Branch_W.Gas_Low = GetDiameterList(reader["Gas_Low_W"].ToString());
                    bbranchDia.BranchTotal.Gas_High = GetDiameterList(reader["Gas_High_Total"].ToString());
                    bbranchDia.Branch_Z.Gas_High = GetDiameterList(reader["Gas_High_Z"].ToString());
                    bbranchDia.Branch_W.Gas_High = GetDiameterList(reader["Gas_High_W"].ToString());
                    bbranchDia.BranchTotal.Liquid = GetDiameterList(reader["Liquid_Total"].ToString());
                    bbranchDia.Branch_Z.Liquid = GetDiameterList(reader["Liquid_Z"].ToString());
                    bbranchDia.Branch_W.Liquid = GetDiameterList(reader["Liquid_W"].ToString());

                    return bbranchDia;
                });
        }

        /// <summary>
        /// Splits a slash-separated cell into PipeDimension entries, keeping each piece as text.
        /// For example, "12.7/15.88" gives two entries, while a dash or null gives an empty list.
        /// An empty string is not caught here and yields one entry whose Value is empty.
        /// </summary>
        private List<PipeDimension> GetDiameterList(string DiaString)
        {
            List<PipeDimension> pipeSizes = new List<PipeDimension>();
            if (DiaString != "-" && DiaString != null)
            {
                foreach (string strSize in DiaString.Split(new char[] { '/' }))
                {
                    PipeDimension pipeSize = new PipeDimension();
                    pipeSize.Value = strSize;
                    pipeSizes.Add(pipeSize);
                }
                pipeSizes.OrderBy(item => Convert.ToDouble(item.Value));
            }
            return pipeSizes;
        }
        #endregion

        #region VariablePipeDiameter
        /// <summary>
        /// Builds one VariablePipeDiameter per PipingVariable row. It carries the model names, the
        /// branch-side and pipe-side sizes, and the outside and inside diameters, each read as
        /// text.
        /// </summary>
        List<VariablePipeDiameter> GetVariablePipeDiameterFromDB()
        {
            return _dbExecutor.Query<VariablePipeDiameter>(
                "Select * From PipingVariable",
                reader =>
                {
                    VariablePipeDiameter variableDia = new VariablePipeDiameter();
                    variableDia.m_Model = reader["VarPipeModel"].ToString();
                    variableDia.m_ModelCustomer = reader["VarPipeModelCustomer"].ToString();
                    PipeDimension size = new PipeDimension();
                    size.Value = reader["BranchSide"].ToString();
                    variableDia.BranchSide = size;
                    size.Value = reader["PipeSide"].ToString();
                    variableDia.PipeSide = size;
                    VarPipeDimension size1 = new VarPipeDimension();
                    size1.Value = reader["OutsideDiameter"].ToString();
                    variableDia.OutsideDiameter = size1;
                    size1.Value = reader["InsideDiameter"].ToString();
                    variableDia.InsideDiameter = size1;
                    // The LangKey column fills m_Describe, just as it fills m_describe for piping
                    // branches.
                    variableDia.m_Describe = reader["LangKey"].ToString();
                    return variableDia;
                });
        }
        #endregion
        #endregion

        #region Public Method
        /// <summary>
        /// Returns the first branch that matches the unit system and type and whose capacity range
        /// holds Capa, with both ends inclusive. For example, with CapaMin 16 and CapaMax 22.4, the
        /// values 16 and 22.4 both match. A miss returns a new PipingBranch, not null, so a null
        /// test cannot detect it.
        /// </summary>
        public PipingBranch GetPipingBranch(bool IsU, int type, Energy Capa)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_Type == type) &&
                        (item.m_CapaMin.CalcValue <= Capa.CalcValue) &&
                        (Capa.CalcValue <= item.m_CapaMax.CalcValue);
            });
            if (item == null)
            {
                item = new PipingBranch();
            }
            return item;
        }

        /// <summary>
        /// Capacity is ignored here, so the result is simply the first entry of that unit system
        /// and type in list order.
        /// </summary>
        public PipingBranch GetPipingBranch(bool IsU, int type)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_Type == type);
            });
            if (item == null)
            {
                item = new PipingBranch();
            }
            return item;
        }

        /// <summary>
        /// Only type is compared, so an entry from either unit system can be returned.
        /// </summary>
        public PipingBranch GetPipingBranch(int type)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_Type == type);
            });
            if (item == null)
            {
                item = new PipingBranch();
            }
            return item;
        }

        /// <summary>
        /// Adds the split count to the unit, type and capacity test. Unlike the overloads above,
        /// this one returns null when no entry matches.
        /// </summary>
        public PipingBranch GetPipingBranch(bool IsU, int type, Energy Capa, int SpiltCount)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_Type == type)
                        && (item.m_SplitCount == SpiltCount)
                        && (item.m_CapaMin.CalcValue <= Capa.CalcValue) && (Capa.CalcValue <= item.m_CapaMax.CalcValue);
            });

            return item;
        }

        /// <summary>
        /// Uses the same filter as the four-argument GetPipingBranch, with the lower bound written
        /// from Capa's side. It also returns null on a miss.
        /// </summary>
        public PipingBranch GetPipingBranchForCombinedKIT(bool IsU, int type, Energy Capa, int SpiltCount)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_Type == type)
                        && (item.m_SplitCount == SpiltCount)
                        && (Capa.CalcValue >= item.m_CapaMin.CalcValue) && (Capa.CalcValue <= item.m_CapaMax.CalcValue);
            });

            return item;
        }

        /// <summary>
        /// Matches when ODUModel appears anywhere inside m_OdusModels, as a plain case-sensitive
        /// substring. A short model name can therefore match inside a longer one, and a null
        /// ODUModel makes Contains throw.
        /// </summary>
        public PipingBranch GetPipingBranch(bool IsU, int type, string ODUModel)
        {
            PipingBranch item = ltPipingBranch.FirstOrDefault((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_Type == type) &&
                        (item.m_OdusModels.Contains(ODUModel));
            });
            if (item == null)
            {
                item = new PipingBranch();
            }
            return item;
        }

        /// <summary>
        /// Returns the largest m_CapaMax among entries of the given unit system and split count,
        /// ordered by Energy's default comparison. Type is not part of this filter. An open-ended
        /// entry carries a CalcValue of double.MaxValue.
        /// </summary>
        public Energy GetBranchTMaxCapa(bool IsU, int SpiltCount)
        {
            Energy item = ltPipingBranch.FindAll((item) =>
            {
                return (item.m_IsU == IsU) && (item.m_SplitCount == SpiltCount);
            }).Max(item => item.m_CapaMax);

            return item;
        }

        /// <summary>
        /// The model name must match exactly and with the same case. A miss returns a new, empty
        /// BranchDiameter.
        /// </summary>
        public BranchDiameter GetBranchDiameter(string model)
        {
            BranchDiameter item = ltBranchDiameter.FirstOrDefault((item) =>
            {
                return (item.m_BranchModel == model);
            });
            if (item == null)
            {
                item = new BranchDiameter();
            }
            return item;
        }

        /// <summary>
        /// Both sizes are compared as text, so "12.7" and "12.70" do not match each other. A miss
        /// returns a new, empty VariablePipeDiameter.
        /// </summary>
        public VariablePipeDiameter GetVariablePipe(string branch, string pipe)
        {
            VariablePipeDiameter item = ltVariablePipeDiameter.FirstOrDefault((item) =>
            {
                return (item.BranchSide.Value == branch) && (item.PipeSide.Value == pipe);
            });
            if (item == null)
            {
                item = new VariablePipeDiameter();
            }
            return item;
        }
        #endregion
    }
}
