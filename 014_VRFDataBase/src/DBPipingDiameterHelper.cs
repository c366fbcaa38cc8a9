/*
 * Reads pipe-diameter rows from PipingDiameter_new and PipingDiameter_Umatch into two in-memory
 * lists when the object is built, then answers lookups by refrigerant, pipe type and capacity
 * range against those lists. GetPipeFormDB_New turns each row into a PipeInfo and merges rows that
 * share refrigerant, type and capacity bounds, so the IsIncreas and plain diameter sets of one
 * range end up in a single object. Every lookup returns the first matching entry in load order, or
 * a new empty PipeInfo or PipeInfoUmatch when none match, never null. GetInstance follows the same
 * cached, container-resolved pattern as the other helpers.
 */
namespace VRFDataBase
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using Microsoft.Extensions.DependencyInjection;

    using VRFDataBase.Interface;

    using VRFCommon;
    using VRFCommon.Units;
    using VRFCommon.Units.Enum;

    using VRFModel.Enum;
    using VRFModel.Piping;
    using VRFModel.Piping.PipeDevice;

    /// <summary>
    /// 管件辅助类
    /// </summary>
    public class DBPipingDiameterHelper : IDBPipingDiameterHelper
    {
        /// <summary>
        /// Only used while Init loads the two lists in the constructor.
        /// </summary>
        private readonly IDbExecutor _dbExecutor;
        private static DBPipingDiameterHelper Instance = null;
        /// <summary>
        /// Filled once by Init; lookups scan it in load order, so when ranges overlap the earliest
        /// row wins.
        /// </summary>
        private List<PipeInfo> ltPipes = new List<PipeInfo>();
        private List<PipeInfoUmatch> ltPipesUmatch = new List<PipeInfoUmatch>();

        // DI 构造函数
        public DBPipingDiameterHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            // Runs both table queries at construction, so a database failure surfaces when this
            // service is first resolved.
            Init();
        }

        // 无参构造函数：若 Provider 未初始化则抛异常，避免循环依赖
        private DBPipingDiameterHelper()
        {
            // Reached only from GetInstance when AppServices.Provider is null.
            throw new InvalidOperationException(
                "DBPipingDiameterHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        public static DBPipingDiameterHelper GetInstance()
        {
            if (Instance == null)
            {
                // Returns the container singleton, shared with the interface registration through
                // the forwarding set up in AddVrfHelpers.
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBPipingDiameterHelper>();
                else
                    Instance = new DBPipingDiameterHelper();
            }
            return Instance;
        }
        private void Init()
        {
            //获取配管口径
            ltPipes.AddRange(this.GetPipeFormDB_New());

            //获取不匹配配管口径
            ltPipesUmatch.AddRange(this.GetUmatchPipeFormDB());
        }

        #region 数据库查询
        /// <summary>
        /// 从Piping表获取管口径信息
        /// </summary>
        /// <returns></returns>
        private List<PipeInfo> GetPipeFormDB_New()
        {
            List<PipeInfo> lst = _dbExecutor.Query("Select * From PipingDiameter_new", reader =>
            {
                PipeInfo pipe = new PipeInfo();
                double dou_Cap = 0;
                Energy item = new Energy();

                // Values pass through text before conversion; empty or non-numeric text makes
                // Convert.ToInt32 throw a FormatException.
                pipe.m_RefrigerantType = (RefrigerantType)Convert.ToInt32(reader["RefrigerantType"].ToString());

                pipe.m_PipeType = (PipeType)Convert.ToInt32(reader["PipeType"].ToString());
                // Pipe type values of 100 or more have capacities stored in W, lower values in kW;
                // for example, MinCapa 5.6 on a type below 100 is read as 5.6 kW.
                bool bFlag = (int)pipe.m_PipeType >= 100;

                reader["MinCapa"].ToString().ToDoubleForDB(out dou_Cap);
                if (bFlag)
                    item.SetValue(dou_Cap, EnergyUnit.W);
                else
                    item.SetValue(dou_Cap, EnergyUnit.kW);
                pipe.m_MinCapa = item;

                // Energy is a value type (GetOutdoor_HW uses new Energy() as a default parameter
                // value), so the assignment to m_MinCapa copied it and reusing item for MaxCapa
                // leaves m_MinCapa unchanged.
                reader["MaxCapa"].ToString().ToDoubleForDB(out dou_Cap);
                if (bFlag)
                    item.SetValue(dou_Cap, EnergyUnit.W);
                else
                    item.SetValue(dou_Cap, EnergyUnit.kW);
                pipe.m_MaxCapa = item;

                // One row fills either the Increas diameter fields or the plain ones, never both;
                // the other set keeps its default until the merge below supplies it.
                bool bIncreas = reader["IsIncreas"].ToString().ToBooleanForDB();
                if (bIncreas)
                {
                    pipe.m_LiquidIncreas = reader["Liquid"].ToString();
                    pipe.m_Gas_LowEspIncreas = reader["Gas_LowEsp"].ToString();
                    pipe.m_Gas_HighEspIncreas = reader["Gas_HighEsp"].ToString();
                }
                else
                {
                    pipe.m_Liquid = reader["Liquid"].ToString();
                    pipe.m_Gas_LowEsp = reader["Gas_LowEsp"].ToString();
                    pipe.m_Gas_HighEsp = reader["Gas_HighEsp"].ToString();
                }

                return pipe;
            });

            List<PipeInfo> lstReturn = new List<PipeInfo>();

            PipeInfo findPipe;
            foreach (var pipe in lst)
            {
                // The merge key compares CalcValue with exact equality, so bounds must match
                // exactly for two rows to fold together.
                findPipe = lstReturn
                      .FirstOrDefault(item => item.m_RefrigerantType == pipe.m_RefrigerantType
                                    && item.m_PipeType == pipe.m_PipeType
                                    && item.m_MinCapa.CalcValue == pipe.m_MinCapa.CalcValue
                                    && item.m_MaxCapa.CalcValue == pipe.m_MaxCapa.CalcValue);
                if (findPipe != null)
                {
                    // The branch is chosen by whether m_LiquidIncreas is non-empty, not by the
                    // IsIncreas flag. Example: two rows with the same key, one plain with Liquid
                    // "A" and one Increas with Liquid "B", give a single PipeInfo with m_Liquid
                    // "A" and m_LiquidIncreas "B"; a second row of the same kind overwrites the
                    // earlier values.
                    if (!string.IsNullOrEmpty(pipe.m_LiquidIncreas))
                    {
                        findPipe.m_LiquidIncreas = pipe.m_LiquidIncreas;
                        findPipe.m_Gas_LowEspIncreas = pipe.m_Gas_LowEspIncreas;
                        findPipe.m_Gas_HighEspIncreas = pipe.m_Gas_HighEspIncreas;
                    }
                    else
                    {
                        findPipe.m_Liquid = pipe.m_Liquid;
                        findPipe.m_Gas_LowEsp = pipe.m_Gas_LowEsp;
                        findPipe.m_Gas_HighEsp = pipe.m_Gas_HighEsp;
                    }

                    continue;
                }
                else
                {
                    // The first row seen for a key becomes the object later rows are merged into.
                    lstReturn.Add(pipe);
                }
            }

            return lstReturn;
        }

        /// <summary>
        /// 从不匹配管表获取管口径信息
        /// </summary>
        /// <returns></returns>
        private List<PipeInfoUmatch> GetUmatchPipeFormDB()
        {
            // These rows are not merged; each database row becomes its own entry.
            return _dbExecutor.Query("Select * From PipingDiameter_Umatch", reader =>
            {
                PipeInfoUmatch pipe = new PipeInfoUmatch();
                // Convert.ToInt16 throws an OverflowException for values outside -32768 to 32767
                // and a FormatException for non-numeric text.
                pipe.m_PipingDiaType = Convert.ToInt16(reader["PipingDiaType"].ToString());

                pipe.m_CapaMin = Convert.ToInt16(reader["CapaMin"].ToString());
                pipe.m_CapaMax = Convert.ToInt16(reader["CapaMax"].ToString());

                pipe.m_Liquid = Convert.ToDouble(reader["Liquid"].ToString());
                pipe.m_Gas = Convert.ToDouble(reader["Gas"].ToString());

                pipe.m_IsMetric = reader["IsMetric"].ToString().ToBooleanForDB();

                return pipe;
            });
        }
        #endregion


        /// <summary>
        /// 根据容量及类型获取配管口径
        /// </summary>
        /// <param name="Capa"></param>
        /// <param name="IsU"></param>
        /// <param name="refType"></param>
        /// <returns></returns>
        public PipeInfo GetPipeInfo(Energy Capa, Boolean IsU, RefrigerantType refType)
        {
            // The capacity range is open at the minimum and closed at the maximum (MinCapa < Capa
            // <= MaxCapa). With ranges (0, 2.8] and (2.8, 5.6], a Capa of 2.8 matches the first
            // range and 2.81 matches the second. IsU selects pipe type value 300; otherwise
            // PipeType.Pipe_M is used.
            PipeInfo find;
            if (IsU)
                find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                       (int)item.m_PipeType == 300 && //U型室内机连接管
                                                       (item.m_MinCapa.CalcValue < Capa.CalcValue && Capa.CalcValue <= item.m_MaxCapa.CalcValue));
            else
                find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                      item.m_PipeType == PipeType.Pipe_M && //通用型室内机连接管(7mm)
                                                      (item.m_MinCapa.CalcValue < Capa.CalcValue && Capa.CalcValue <= item.m_MaxCapa.CalcValue));

            // A miss returns a default PipeInfo, so callers must check its fields rather than test
            // for null.
            if (find == null)
                find = new PipeInfo();

            return find;
        }

        /// <summary>
        /// 根据容量及类型，获取U型室内机、R32U型室内机、5匹以下，新蒸发的配管管口情报
        /// </summary>
        /// <param name="PipingDiaType">口径类型</param>
        /// <param name="Capa">容量</param>
        /// <param name="IsMetric">是否公制</param>
        /// <returns></returns>
        public PipeInfoUmatch GetUmatchPipes(int PipingDiaType, int Capa, Boolean IsMetric)
        {
            // Unlike the PipeInfo lookups, both bounds are inclusive and IsMetric must match. With
            // ranges 0–28 and 28–56, a Capa of 28 returns whichever of them was loaded first.
            var find = ltPipesUmatch.FirstOrDefault(item => item.m_PipingDiaType == PipingDiaType &&
                                                            item.m_CapaMin <= Capa && Capa <= item.m_CapaMax &&
                                                            item.m_IsMetric == IsMetric);
            if (find == null)
                find = new PipeInfoUmatch();
            return find;
        }

        /// <summary>
        /// 获取室外机容许最大配管管径(室内机主配管)
        /// </summary>
        /// <param name="Capa"></param>
        /// <returns></returns>
        public PipeInfo GetIndoor_HW(Energy Capa, RefrigerantType refType)
        {
            // Same half-open range rule as GetPipeInfo, restricted to PipeType.Indoor_HW.
            var find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                        item.m_PipeType == PipeType.Indoor_HW &&
                                                        (item.m_MinCapa.CalcValue < Capa.CalcValue && Capa.CalcValue <= item.m_MaxCapa.CalcValue));
            if (find == null)
                find = new PipeInfo();

            return find;
        }

        /// <summary>
        /// 获取室外机容许最大配管管径(室内机主配管-新产品)
        /// </summary>
        /// <param name="Capa"></param>
        /// <returns></returns>
        public PipeInfo GetIndoor_Branch_To_Branch_HW(Energy Capa, RefrigerantType refType)
        {
            // Same half-open range rule, restricted to PipeType.Branch_Branch_HW.
            var find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                        item.m_PipeType == PipeType.Branch_Branch_HW &&
                                                        (item.m_MinCapa.CalcValue < Capa.CalcValue && Capa.CalcValue <= item.m_MaxCapa.CalcValue));
            if (find == null)
                find = new PipeInfo();

            return find;
        }

        /// <summary>
        /// 查找室外机容许最大配管管径
        /// </summary>
        /// <param name="type"></param>
        /// <param name="refType"></param>
        /// <returns></returns>
        public PipeInfo GetOutdoor_HW(PipeType type, RefrigerantType refType, Energy Capa = new Energy())
        {
            PipeInfo find;
            // A zero CalcValue, including the default when Capa is omitted, ignores capacity and
            // returns the first row of that type and refrigerant; any other value applies the
            // half-open range.
            if (Capa.CalcValue == 0)
                find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                            item.m_PipeType == type);
            else
                find = ltPipes.FirstOrDefault(item => item.m_RefrigerantType == refType &&
                                                            item.m_PipeType == type &&
                                                            (item.m_MinCapa.CalcValue < Capa.CalcValue && Capa.CalcValue <= item.m_MaxCapa.CalcValue));
            if (find == null)
                find = new PipeInfo();

            return find;
        }
    }
}
