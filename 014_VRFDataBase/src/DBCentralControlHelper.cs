/*
 * Loads the displayable centralized controllers from CentralControlNew into an in-memory list and
 * looks them up by model. The constructor fills the list through GetDBCentralControl.
 * GetCentralControlInfo searches only that list, so lookups change only after another call to
 * GetDBCentralControl. GetInstance caches one instance resolved from AppServices.Provider.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using VRFModel;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.BMS;
using VRFDataBase.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace VRFDataBase
{
    public class DBCentralControlHelper: IDBCentralControHelper
    {
        private readonly IDbExecutor _dbExecutor;

        /// <summary>
        /// 数据库对象
        /// </summary>
        static DBCentralControlHelper Instance;
        /// <summary>
        /// Holds the result of the last GetDBCentralControl call; each call replaces it as a whole
        /// instead of merging.
        /// </summary>
        private List<CentralizedController> CentralizedControllerList = new List<CentralizedController>();

        public DBCentralControlHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            GetDBCentralControl();
        }

        /// <summary>
        /// 私有构造函数,使外界不能创建该类实例
        /// </summary>
        private DBCentralControlHelper()
        {
            throw new InvalidOperationException("DBCentralControlHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 创建数据库对象
        /// </summary>
        public static DBCentralControlHelper GetInstance()
        {
            // The instance is resolved from the provider once and reused. Without a provider, the
            // private constructor runs and throws InvalidOperationException.
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBCentralControlHelper>();
                }
                else
                {
                    Instance = new DBCentralControlHelper();
                }
            }
            return Instance;
        }

        public List<CentralizedController> GetDBCentralControl()
        {
            // Only rows with a nonzero IsDisplay are read, and their DisplayOrder becomes the list
            // order.
            var strSql = string.Format(@"select * from CentralControlNew where IsDisplay <> 0 Order by DisplayOrder");
            CentralizedControllerList = _dbExecutor.Query<CentralizedController>(strSql, reader =>
            {
                var cic = new CentralizedController();
                cic.m_LangKey = reader["LangKey"].ToString();
                cic.m_strModel = reader["ControlModel"].ToString();
                cic.m_strModelCustomer = reader["ControlModelCustomer"].ToString();
                cic.m_PicName = reader["PicName"].ToString();
                // Convert.ToInt16 throws if MaxIdus or MaxSystems is not an integer or falls
                // outside -32768 to 32767.
                cic.m_MaxIDUCount = Convert.ToInt16(reader["MaxIdus"].ToString());
                cic.m_MaxODUCount = Convert.ToInt16(reader["MaxSystems"].ToString());
                cic.m_strIntroduction = reader["Introduction"].ToString();
                cic.IsVRF = reader["IsVRF"].ToString().ToBooleanForDB();
                cic.IsUMatch = reader["IsUMatch"].ToString().ToBooleanForDB();
                cic.IsRoofTop = reader["IsRoofTop"].ToString().ToBooleanForDB();

                var type = reader["Type"].ToString();
                // Type "0" maps to CC and "1" maps to NET; any other text leaves Type at its
                // default value.
                switch (type)
                {
                    case "0":
                        cic.Type = CentralizedControllerType.CC;
                        break;
                    case "1":
                        cic.Type = CentralizedControllerType.NET;
                        break;
                }
                cic.Port_1 = reader["Port_1"].ToString();
                cic.Port_2 = reader["Port_2"].ToString();
                var length = new VRFCommon.Units.Length();
                double lengthValue = 0;

                lengthValue = 0;
                reader["LCDSize"].ToString().ToDoubleForDB(out lengthValue);
                length.SetValue(lengthValue, LengthUnit.inch);
                cic.m_LCDSize = length;

                lengthValue = 0;
                reader["Thinckness"].ToString().ToDoubleForDB(out lengthValue);
                length.SetValue(lengthValue, LengthUnit.mm);
                cic.m_douThinckness = length;


                lengthValue = 0;
                reader["Size_Width"].ToString().ToDoubleForDB(out lengthValue);
                length.SetValue(lengthValue, LengthUnit.mm);
                cic.m_Width = length;

                lengthValue = 0;
                reader["Size_Height"].ToString().ToDoubleForDB(out lengthValue);
                length.SetValue(lengthValue, LengthUnit.mm);
                cic.m_Hight = length;

                return cic;
            });

            return CentralizedControllerList;
        }

        public CentralizedController GetCentralControlInfo(string model)
        {
            // Compares m_strModel by exact, case-sensitive string equality and returns the first
            // match in DisplayOrder, or null when no model matches.
            return CentralizedControllerList.FirstOrDefault(item => item.m_strModel == model);
        }
    }
}
