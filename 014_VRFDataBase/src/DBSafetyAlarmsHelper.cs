/*
 * Caches safety alarm device data read through the injected IDbExecutor: visible alarm models from
 * SafetyAlarmsModel, and plans from SafetyAlarmsPlan that map a plan ID to a list of those models.
 * The public constructor loads models first and then plans, and each lookup reloads only when its
 * cache is empty. The cache holds SafetyAlarmsModel templates, and every public getter returns new
 * SafetyAlarms objects built by CreateSafetyAlarms, so callers never receive the cached entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFDataBase.Interface;
namespace VRFDataBase
{
    /// <summary>
    /// 制冷剂安全报警装置
    /// </summary>
    public class DBSafetyAlarmsHelper : IDBSafetyAlarmsHelper
    {
        private readonly VRFDataBase.Interface.IDbExecutor _dbExecutor;

        public DBSafetyAlarmsHelper(VRFDataBase.Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            InitSafetyAlarmsPlan();
        }

        /// <summary>
        /// Reached only from GetInstance when AppServices.Provider is null; it always throws,
        /// leaving _instance null so that a later call can retry.
        /// </summary>
        private DBSafetyAlarmsHelper()
        {
            throw new InvalidOperationException("DBSafetyAlarmsHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 制冷剂安全报警装置
        /// </summary>
        private static DBSafetyAlarmsHelper _instance;

        /// <summary>
        /// 报警器方案
        /// </summary>
        private Dictionary<string, List<SafetyAlarmsModel>> ltSafetyAlarmsPlan = new Dictionary<string, List<SafetyAlarmsModel>>();

        /// <summary>
        /// 报警器型号
        /// </summary>
        private List<SafetyAlarmsModel> ltSafetyAlarms = new List<SafetyAlarmsModel>();

        public static DBSafetyAlarmsHelper GetInstance()
        {
            if (_instance == null)
            {
                if (AppServices.Provider != null)
                {
                    _instance = AppServices.Provider.GetRequiredService<DBSafetyAlarmsHelper>();
                }
                else
                {
                    _instance = new DBSafetyAlarmsHelper();
                }
            }
            return _instance;
        }



        /// <summary>
        /// The query leaves out rows whose IsDisplay is 0. ID must parse as an integer or
        /// Convert.ToInt32 throws, IsStandardSensors goes through ToBooleanForDB, and every model
        /// gets the fixed line model "XK".
        /// </summary>
        public void InitSafetyAlarmsModels()
        {
            string strSql = "select * from SafetyAlarmsModel where IsDisplay <> 0";
            var sams = _dbExecutor.Query(strSql, reader => new SafetyAlarmsModel
            {
                m_ID = Convert.ToInt32(reader["ID"].ToString()),
                m_Model = reader["Model"].ToString(),
                m_ModelCustomer = reader["CustomerModel"].ToString(),
                m_IsStandardSensors = reader["IsStandardSensors"].ToString().ToBooleanForDB(),
                m_Image = reader["Image"].ToString(),
                m_Size = reader["Size"].ToString(),
                m_Voltage = reader["Voltage"].ToString(),
                m_Frequence = reader["Frequence"].ToString(),
                m_NetWeight = reader["NetWeight"].ToString(),
                m_CrossWeight = reader["CrossWeight"].ToString(),
                m_LineModel = "XK"
            });

            // Adds only IDs that are not already cached, so a repeated load keeps existing entries
            // and adds no duplicates.
            foreach (SafetyAlarmsModel alarms in sams)
            {
                if (ltSafetyAlarms.FirstOrDefault(item => item.m_ID == alarms.m_ID) == null)
                {
                    ltSafetyAlarms.Add(alarms);
                }
            }
        }

        public void InitSafetyAlarmsPlan()
        {
            //获取报警器列表
            if (ltSafetyAlarms.Count == 0)
            {
                InitSafetyAlarmsModels();
            }

            string strSql = "select * from SafetyAlarmsPlan";

            //获取计划列表
            var Plans = _dbExecutor.Query(strSql, reader => new {
                ID = reader["ID"].ToString(), 
                SafetyAlarmsID = reader["SafetyAlarmsID"].ToString().Split(';') 
            });

            foreach (var p in Plans)
            {
                string plan = p.ID;
                string[] alarmIDs = p.SafetyAlarmsID; 
                // The first list stored for a plan ID wins, and later rows or later calls with the
                // same ID are ignored.
                if (!ltSafetyAlarmsPlan.ContainsKey(plan))
                {
                    List<SafetyAlarmsModel> ltAlarms = new List<SafetyAlarmsModel>();

                    foreach (string alarmID in alarmIDs)
                    {
                        // Every token must be an integer, so an empty token from a trailing
                        // semicolon makes Convert.ToInt32 throw.
                        int alarmIntID = Convert.ToInt32(alarmID);

                        var alarmModel = ltSafetyAlarms.FirstOrDefault(item => item.m_ID == alarmIntID);
                        // An ID with no cached model, such as a hidden one, is skipped.
                        if (alarmModel != null)
                        {
                            ltAlarms.Add(alarmModel);
                        }
                    }

                    ltSafetyAlarmsPlan.Add(plan, ltAlarms);
                }
            }
        }

        /// <summary>
        /// Builds a new list holding a fresh copy of each model on every call, so callers may
        /// change the result freely. An unknown plan gives an empty list.
        /// </summary>
        public List<SafetyAlarms> GetSafetyAlarmsPlan(string plan)
        {
            List<SafetyAlarms> ltAlarms = new List<SafetyAlarms>();

            if (ltSafetyAlarmsPlan.Count == 0)
            {
                InitSafetyAlarmsPlan();
            }

            if (ltSafetyAlarmsPlan.ContainsKey(plan))
            {
                foreach (SafetyAlarmsModel alarmsModel in ltSafetyAlarmsPlan[plan])
                {
                    ltAlarms.Add(alarmsModel.CreateSafetyAlarms());
                }
            }

            return ltAlarms;
        }

        /// <summary>
        /// Uses the series type's m_StandardSA as the model ID and returns a new copy, or null when
        /// no visible model has that ID.
        /// </summary>
        public SafetyAlarms GetSafetyAlarms(IDUSeriesType seriesType)
        {
            //获取报警器列表
            if (ltSafetyAlarms.Count == 0)
            {
                InitSafetyAlarmsModels();
            }
            var sa = ltSafetyAlarms.FirstOrDefault(item => item.m_ID == seriesType.m_StandardSA);
            if (sa != null)
                return sa.CreateSafetyAlarms();
            return null;
        }

        /// <summary>
        /// Same lookup as GetSafetyAlarms, with the ID passed in directly.
        /// </summary>
        public SafetyAlarms GetSafetyAlarmsByID(int SafetyAlarmsID)
        {
            //获取报警器列表
            if (ltSafetyAlarms.Count == 0)
            {
                InitSafetyAlarmsModels();
            }
            var sa = ltSafetyAlarms.FirstOrDefault(item => item.m_ID == SafetyAlarmsID);
            if (sa != null)
                return sa.CreateSafetyAlarms();
            return null;
        }
    }

    /// <summary>
    /// Cached template for one alarm model; its string fields keep the database text as read,
    /// including size, voltage and weights.
    /// </summary>
    public class SafetyAlarmsModel
    {
        public Guid m_GuidSelf { get; set; }
        public int m_ID { get; set; }
        public string m_Model { get; set; }
        public string m_ModelCustomer { get; set; }
        public bool m_IsStandardSensors { get; set; }
        public string m_Image { get; set; }
        public string m_Size { get; set; }
        public string m_Voltage { get; set; }
        public string m_Frequence { get; set; }
        public string m_NetWeight { get; set; }
        public string m_LineModel { get; set; }
        public string m_CrossWeight { get; set; }

        /// <summary>
        /// Copies every field except m_GuidSelf and gives each new SafetyAlarms its own Guid, so
        /// two copies of the same model stay distinct.
        /// </summary>
        public SafetyAlarms CreateSafetyAlarms()
        {
            SafetyAlarms sams = new SafetyAlarms();

            sams.m_GuidSelf = System.Guid.NewGuid();
            sams.m_ID = m_ID;
            sams.m_Model = m_Model;
            sams.m_ModelCustomer = m_ModelCustomer;
            sams.m_IsStandardSensors = m_IsStandardSensors;
            sams.m_Image = m_Image;
            sams.m_Size = m_Size;
            sams.m_Voltage = m_Voltage;
            sams.m_Frequence = m_Frequence;
            sams.m_NetWeight = m_NetWeight;
            sams.m_CrossWeight = m_CrossWeight;
            sams.m_LineModel = m_LineModel;

            return sams;
        }
    }
}
