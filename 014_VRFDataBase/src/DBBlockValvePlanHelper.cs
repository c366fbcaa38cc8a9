/*
 * Caches block valve data read through the injected IDbExecutor: visible valve models from the
 * BlockValveModel table, and plans from the BlockValvePlan table that map a plan ID to a list of
 * those models. The public constructor loads both at once, and each lookup method reloads only
 * when its cache is empty. Models must be loaded before plans, because each plan entry is resolved
 * by matching its numeric ID against the model cache. One shared instance is handed out by
 * GetInstance, which resolves it from the DI container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using VRFCommon;
using VRFDataBase.Interface;
namespace VRFDataBase
{
    /// <summary>
    /// 制冷剂阻火电动阀
    /// </summary>
    public class DBBlockValvePlanHelper : IDBBlockValvePlanHelper
    {
        private readonly VRFDataBase.Interface.IDbExecutor _dbExecutor;

        public DBBlockValvePlanHelper(VRFDataBase.Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            InitBlockValvePlan();
        }

        /// <summary>
        /// Runs only as the fallback in GetInstance when no DI provider exists, and it always
        /// throws, so no instance is ever built without an executor.
        /// </summary>
        private DBBlockValvePlanHelper()
        {
            throw new InvalidOperationException("DBBlockValvePlanHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 制冷剂阻火电动阀
        /// </summary>
        private static DBBlockValvePlanHelper Instance;


        /// <summary>
        /// 阀门方案
        /// </summary>
        private Dictionary<string, ObservableCollection<PipingBlockValve>> ltBlockValvePlan = new Dictionary<string, ObservableCollection<PipingBlockValve>>();

        /// <summary>
        /// 阀门型号
        /// </summary>
        private ObservableCollection<PipingBlockValve> ltBlockValve = new ObservableCollection<PipingBlockValve>();

        /// <summary>
        /// The first successful call caches the instance resolved from AppServices.Provider, and
        /// GetRequiredService throws if the type is not registered. When the provider is null the
        /// private constructor throws, so Instance stays null and the next call tries again.
        /// </summary>
        public static DBBlockValvePlanHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBBlockValvePlanHelper>();
                }
                else
                {
                    Instance = new DBBlockValvePlanHelper();
                }
            }
            return Instance;
        }

        /// <summary>
        /// The query skips rows whose IsDisplay is 0. Each numeric column goes through ToString and
        /// Convert.ToInt32, so a non-numeric value throws FormatException and stops the load.
        /// </summary>
        public void InitBlockValveModels()
        {
            string strSql = "select * from BlockValveModel where IsDisplay <> 0";
            var bvms = _dbExecutor.Query(strSql, reader => new PipingBlockValve
            {
                m_ID = Convert.ToInt32(reader["ID"].ToString()),
                m_BlockValveModel = reader["Model"].ToString(),
                m_BlockValveModelCustomer = reader["CustomerModel"].ToString(),
                m_BlockValveType = (BlockValveType)Convert.ToInt32(reader["BlockValveType"].ToString()),
                m_SplitCount = Convert.ToInt32(reader["SplitCount"].ToString()),
                m_LangKey = reader["LangKey"].ToString(),
                m_ElectricSource1 = new ElectricSource
                {
                    Voltage = reader["Voltage1"].ToString(),
                    Frequence = Convert.ToInt32(reader["Frequence1"].ToString()),
                    Phase = Convert.ToInt32(reader["Phase1"].ToString()),
                },
                m_ElectricSource2 = new ElectricSource
                {
                    Voltage = reader["Voltage2"].ToString(),
                    Frequence = Convert.ToInt32(reader["Frequence2"].ToString()),
                    Phase = Convert.ToInt32(reader["Phase2"].ToString()),
                }
            });

            // Only models whose m_ID is not yet cached are appended, so a repeated load adds new
            // rows without duplicating old ones, and cached entries are never updated or removed.
            foreach (PipingBlockValve BlockValve in bvms)
            {
                if (ltBlockValve.FirstOrDefault(item => item.m_ID == BlockValve.m_ID) == null)
                {
                    ltBlockValve.Add(BlockValve);
                }
            }
        }

        /// <summary>
        /// Each BlockValvePlan row's BlockValve column is a comma-separated list of model IDs; for
        /// example "3,7" yields cached models 3 and 7, in that order.
        /// </summary>
        public void InitBlockValvePlan()
        {
            //获取阀门列表
            if (ltBlockValve.Count == 0)
            {
                InitBlockValveModels();
            }

            string strSql = "select * from BlockValvePlan";

            //获取计划列表
            var Plans = _dbExecutor.Query(strSql, reader => new
            {
                Plan = reader["ID"].ToString(),
                BlockValves = reader["BlockValve"].ToString().Split(',')
            });

            foreach (var p in Plans)
            {
                // A plan ID that is already present keeps its first list, so repeated calls or
                // duplicate IDs never overwrite it.
                if (!ltBlockValvePlan.ContainsKey(p.Plan))
                {
                    ObservableCollection<PipingBlockValve> ltBVs = new ObservableCollection<PipingBlockValve>();

                    foreach (var bv in p.BlockValves)
                    {
                        // Every token must parse as an integer; an empty token, such as the one
                        // after a trailing comma, makes Convert.ToInt32 throw.
                        int alarmID = Convert.ToInt32(bv);

                        var bvm = ltBlockValve.FirstOrDefault(item => item.m_ID == alarmID);
                        // An ID with no cached model, including a hidden model excluded by
                        // IsDisplay, is dropped silently, so a plan can end up empty.
                        if (bvm != null)
                        {
                            ltBVs.Add(bvm);
                        }
                    }

                    ltBlockValvePlan.Add(p.Plan, ltBVs);
                }
            }
        }

        /// <summary>
        /// Returns the cached collection itself, so a caller that edits it changes what later calls
        /// see. An unknown plan gets a new empty collection each time.
        /// </summary>
        public ObservableCollection<PipingBlockValve> GetBlockValvePlan(string plan)
        {
            if (ltBlockValvePlan.Count == 0)
            {
                InitBlockValvePlan();
            }

            if (ltBlockValvePlan.ContainsKey(plan))
            {
                return ltBlockValvePlan[plan];
            }
            else
            {
                return new ObservableCollection<PipingBlockValve>();
            }
        }

        public PipingBlockValve GetBlockValve(ODUType oDUType)
        {
            if (ltBlockValve.Count == 0)
            {
                InitBlockValveModels();
            }

            // Matches the valve model whose m_ID equals the unit type's m_StandardSSV and returns
            // that shared cached object, or null when no visible model has that ID.
            var bv = ltBlockValve.FirstOrDefault(item => item.m_ID == oDUType.m_StandardSSV);
            if (bv != null)
            {
                return bv;
            }

            return null;
        }
    }
}
