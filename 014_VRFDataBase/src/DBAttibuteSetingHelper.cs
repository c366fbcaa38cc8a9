/*
 * Loads unit-related settings. On construction it reads the whole AttibuteSetting table into
 * AttibuteSeting and groups ParameterInterfaceType rows into two lookups keyed by ParameterType,
 * one for metric and one for imperial. GetAttibuteList reads AttibuteSetting again and turns each
 * row into a PreferenceParameters item for binding. GetParameterInterfaces answers from the two
 * lookups and rebuilds them if either is empty. GetInstance hands out one cached instance resolved
 * from AppServices.Provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFModel;
using VRFCommon;
using VRFCommon.Enum;
using VRFModel.Report;
using VRFModel.Common;
using VRFModel.Enum;
using System.Data;
using VRFDataBase.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace VRFDataBase
{
    public class DBAttibuteSetingHelper: IDBAttributeSettingHelper
    {
        /// <summary>
        /// 数据库对象
        /// </summary>
        static DBAttibuteSetingHelper _instance;
        private readonly IDbExecutor _dbExecutor;

        /// <summary>
        /// A raw copy of every AttibuteSetting row and column, filled once in the constructor and
        /// never refreshed by the methods here.
        /// </summary>
        public DataTable AttibuteSeting { get; set; }

        /// <summary>
        /// ParameterInterface
        /// </summary>
        public Dictionary<ParameterType, List<ParameterInterfaceType>> ParameterInterface_Metric { get; set; } = new Dictionary<ParameterType, List<ParameterInterfaceType>>();
        
        /// <summary>
        /// ParameterInterface
        /// </summary>
        public Dictionary<ParameterType, List<ParameterInterfaceType>> ParameterInterface_Imperial { get; set; } = new Dictionary<ParameterType, List<ParameterInterfaceType>>();

        public DBAttibuteSetingHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor= dbExecutor;
            // Both loads run inside the constructor, so creating or resolving the instance needs a
            // working database, and a failing query surfaces from construction.
            AttibuteSeting = GetAttibuteSeting();
            InitParameterInterface();
        }

        /// <summary>
        /// 私有构造函数,使外界不能创建该类实例
        /// </summary>
        private DBAttibuteSetingHelper()
        {
            throw new InvalidOperationException("DBAttibuteSetingHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 创建数据库对象
        /// </summary>
        public static DBAttibuteSetingHelper GetInstance()
        {
            // The instance is created at most once and later calls return the same object. Without
            // a provider, the private constructor runs and throws InvalidOperationException.
            if (_instance == null)
            {
                if (AppServices.Provider != null)
                {
                    _instance = AppServices.Provider.GetRequiredService<DBAttibuteSetingHelper>();
                }
                else
                {
                    _instance = new DBAttibuteSetingHelper();
                }
            }
            return _instance;
        }

        private DataTable GetAttibuteSeting()
        {
            var strSql = "SELECT * from AttibuteSetting";
            return _dbExecutor.QueryDataTable(strSql);
        }

        private void InitParameterInterface()
        {
            var strSql = "SELECT * from ParameterInterfaceType";
            // Each row becomes (IsMetric, InterfaceType, ParameterType). The integer columns are
            // cast straight to the enums, so an integer with no named enum member still passes
            // through.
            var datas = _dbExecutor.Query<Tuple<bool,ParameterInterfaceType, ParameterType>>(strSql, reader =>
            {
                var IsMetric = reader["IsMetric"].ToString().ToBooleanForDB();
                var InterfaceType = (ParameterInterfaceType)(Convert.ToInt32(reader["InterfaceType"].ToString()));
                var ParameterType = (ParameterType)(Convert.ToInt32(reader["ParameterType"].ToString()));
                return Tuple.Create(IsMetric, InterfaceType, ParameterType);
            });

            foreach (var item in datas)
            {
                var IsMetric = item.Item1;
                var InterfaceType = item.Item2;
                var ParameterType = item.Item3;

                // Rows are split by IsMetric and grouped by ParameterType, and each interface type
                // is kept once in first-seen order. For example, metric rows (A, P), (B, P), (A,
                // P) give ParameterInterface_Metric[P] = [A, B]. The Contains check also stops a
                // rerun triggered by GetParameterInterfaces from adding duplicates.
                if (IsMetric)
                {
                    if (ParameterInterface_Metric.Keys.Contains(ParameterType))
                    {
                        if (!ParameterInterface_Metric[ParameterType].Contains(InterfaceType))
                        {
                            ParameterInterface_Metric[ParameterType].Add(InterfaceType);
                        }
                    }
                    else
                    {
                        ParameterInterface_Metric.Add(ParameterType, new List<ParameterInterfaceType> { InterfaceType });
                    }
                }
                else
                {
                    if (ParameterInterface_Imperial.Keys.Contains(ParameterType))
                    {
                        if (!ParameterInterface_Imperial[ParameterType].Contains(InterfaceType))
                        {
                            ParameterInterface_Imperial[ParameterType].Add(InterfaceType);
                        }
                    }
                    else
                    {
                        ParameterInterface_Imperial.Add(ParameterType, new List<ParameterInterfaceType> { InterfaceType });
                    }
                }
            }
        }

        public ObservableCollection<PreferenceParameters> GetAttibuteList()
        {
            var strSql = @"SELECT * from AttibuteSetting";
            var list = _dbExecutor.Query<PreferenceParameters>(strSql, reader =>
            {
                var item = new PreferenceParameters();
                item.m_id = Convert.ToInt32(reader["ID"]);
                item.m_AttributeName = reader["AttributeName"].ToString();
                item.m_AttributeLang = reader["AttributeLang"].ToString();
                item.m_IsMetric = reader["IsMetric"].ToString().ToBooleanForDB();
                item.m_ParametersType = (ParametersType)Convert.ToInt32(reader["Type"]);
                item.m_Unit = reader["Unit"].ToString();
                item.m_SortNumber = reader["SortNumber"].ToString();
                item.m_IsUnit = reader["IsUnit"].ToString().ToBooleanForDB();
                item.m_Remark = reader["Remark"].ToString();
                // m_IsShow is not read from the table; every item starts visible.
                item.m_IsShow = true;
                return item;
            });

            // Each call runs a fresh query and does not use the cached AttibuteSeting table.
            return new ObservableCollection<PreferenceParameters>(list);
        }

        public List<ParameterInterfaceType> GetParameterInterfaces(ParameterType parameterType, bool IsMetric)
        {
            // If either the metric or the imperial lookup is empty, both are reloaded. Because
            // InitParameterInterface skips pairs it already holds, the side that was already
            // filled keeps its entries unchanged.
            if (ParameterInterface_Metric.Count ==0 || ParameterInterface_Imperial.Count == 0)
            {
                InitParameterInterface();
            }


            // The indexer throws KeyNotFoundException when the ParameterType has no row for the
            // chosen system. The list returned is the one held in the lookup, so changes a caller
            // makes to it alter later results.
            if (IsMetric)
                return ParameterInterface_Metric[parameterType];
            else
                return ParameterInterface_Imperial[parameterType];
        }
    }
}
