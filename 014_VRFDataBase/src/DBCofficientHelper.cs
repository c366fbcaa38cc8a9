using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    /// <summary>
    /// 数据库操作类 (Access)
    /// </summary>
    public class DBCofficientHelper : IDBCoefficientHelper
    {
        private readonly IDbExecutor _dbExecutor;
        /// <summary>
        /// Cache for GetInstance. Once set, it is reused even if AppServices.Provider changes
        /// later.
        /// </summary>
        private static DBCofficientHelper _DBCofficientHelper;

        /// <summary>
        /// 显式DI构造函数
        /// </summary>
        public DBCofficientHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
        }

        /// <summary>
        /// 构造函数（私有化，外部只能通过GetInstance获取实例）
        /// </summary>
        private DBCofficientHelper() => throw new InvalidOperationException(
                "DBCofficientHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        /// <summary>
        /// 获取数据库操作类的唯一实例 (如果已初始化DI则自动从DI解析)
        /// </summary>
        public static DBCofficientHelper GetInstance()
        {
            // The first successful call stores the resolved instance; later calls return it
            // without consulting the provider.
            if (_DBCofficientHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    // GetRequiredService throws when DBCofficientHelper is not registered, which
                    // leaves the cache null.
                    _DBCofficientHelper = AppServices.Provider.GetRequiredService<DBCofficientHelper>();
                }
                else
                {
                    // The private constructor always throws InvalidOperationException. Calling
                    // GetInstance before Provider is set therefore fails, and the cache stays null
                    // for a later call.
                    _DBCofficientHelper = new DBCofficientHelper();
                }
            }
            return _DBCofficientHelper;
        }

        private double QueryCoefficient(string sql, Func<IDataReader, double> map, params object[] parameters)
        {
            // DefaultIfEmpty(1).First() takes the first mapped row, or 1 when the list is empty.
            // Because Query returns an empty list after a logged failure, a failed query also
            // yields 1. Example: rows 0.95 and 0.9 give 0.95, and no rows give 1.
            return _dbExecutor.Query<double>(sql, map, parameters).DefaultIfEmpty(1).First();
        }

        #region 高度落差修正系数 b（制冷）

        public double GetCoeff_b_C(int iODUType, string FallHeight, string PipeLength, string Capacity)
        {
            string sql = "select Coefficien from CoefficientFallLengthCooling where Type=? and FallHeight=? and PipeLength=? and Capacity=?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)["Coefficien"].ToString().ToDoubleForDB(out i);
                return i;
            }, iODUType, FallHeight.ToDoubleForDB(), PipeLength.ToDoubleForDB(), Capacity.ToDoubleForDB().ToString());
        }

        #endregion

        #region 高度落差修正系数 b（制热）

        public double GetCoeff_b_H(int iODUType, string FallHeight, string PipeLength, string Capacity)
        {
            string sql = "select Coefficien from CoefficientFallLengthHeating where Type=? and FallHeight=? and PipeLength=? and Capacity=?";
            // Unlike the cooling lookup, Capacity is bound as the caller's string without
            // conversion.
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)["Coefficien"].ToString().ToDoubleForDB(out i);
                return i;
            }, iODUType, FallHeight.ToDoubleForDB(), PipeLength.ToDoubleForDB(), Capacity);
        }

        #endregion

        #region 结霜修正系数 c（制热）

        public double GetCoeff_c(string Odoor_DBT)
        {
            // Odoor_DBT is the only key and the test is exact equality, so a value between table
            // rows gives 1 rather than an interpolated coefficient.
            string sql = "select Coefficient from CoefficientFrosting where Odoor_DBT=?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)["Coefficient"].ToString().ToDoubleForDB(out i);
                return i;
            }, Odoor_DBT.ToDoubleForDB());
        }

        #endregion

        #region 显热比修正系数 n（制冷）

        public double GetCoeff_n(double douRelativeHumidityValue_C, double douOutDBT_C, double InDBT_C)
        {
            string inDBTName = "Sensible";
            // Values are written into the SQL text with ToStringForDB instead of being bound as
            // parameters, so their text must equal what the table stores for the equality tests to
            // match.
            string sql = string.Format(string.Format("select {0} from CoefficientSensible where I_RelHumid={1} and Odoor_DBT={2} and InDBT={3}",
                   inDBTName,
                   douRelativeHumidityValue_C.ToStringForDB(),
                   douOutDBT_C.ToStringForDB(),
                   InDBT_C.ToStringForDB()));
            // QuerySingle with default 1 returns 1 for no row or a logged failure, the same
            // fallback QueryCoefficient gives.
            return _dbExecutor.QuerySingle<double>(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)[inDBTName].ToString().ToDoubleForDB(out i);
                return i;
            }, 1);
        }

        #endregion

        #region 海拔修正系数 e（制冷）

        public double GetCoeff_e(double Altitude)
        {
            // Altitude is written with string.Format's default number formatting, and only a row
            // with exactly that Altitude matches; otherwise the result is 1.
            string sql = string.Format(string.Format("select Coefficient from CoefficientAltitude where Altitude={0}", Altitude));
            return _dbExecutor.QuerySingle<double>(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)["Coefficient"].ToString().ToDoubleForDB(out i);
                return i;
            }, 1);
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数（制冷）

        public double GetCoeff_a_C(string DistributionRate, string Odoor_DBT, string InDBT, string ODUCapa, int type, bool bPI = false)
        {
            string sql = string.Empty;
            // bPI picks the column that is selected and read back: PI when true, TC otherwise. The
            // mapper must read the same column, or the indexer throws and the lookup falls back to
            // 1.
            if (bPI)
            {
                // The capacity band is half-open, CapaMin < capacity <= CapaMax, so ODUCapa is
                // bound twice. Example: a row with CapaMin 10 and CapaMax 20 matches 20 but not
                // 10.
                sql = "select PI from CoefficientEnvironmentAndMatchCooling where DistributionRate=? and Odoor_DBT=? and InDBT=? and CapaMin < ? and CapaMax >= ? and Type = ?";
            }
            else
            {
                sql = "select TC from CoefficientEnvironmentAndMatchCooling where DistributionRate=? and Odoor_DBT=? and InDBT=? and CapaMin < ? and CapaMax >= ? and Type = ?";
            }
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, DistributionRate.ToDoubleForDB(), Odoor_DBT.ToDoubleForDB(), InDBT.ToDoubleForDB(), ODUCapa.ToDoubleForDB(), ODUCapa.ToDoubleForDB(), type);
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数（制热）

        public double GetCoeff_a_H(string DistributionRate, string Odoor_WBT, string InDBT, string ODUCapa, int type, bool bPI = false)
        {
            string sql = string.Empty;
            if (bPI)
            {
                // Heating keys on Odoor_WBT instead of Odoor_DBT, but keeps the same half-open
                // capacity band and PI/TC choice as the cooling lookup.
                sql = "select PI from CoefficientEnvironmentAndMatchHeating where DistributionRate=? and Odoor_WBT=? and InDBT=? and CapaMin < ? and CapaMax >= ? and Type = ?";
            }
            else
            {
                sql = "select TC from CoefficientEnvironmentAndMatchHeating where DistributionRate=? and Odoor_WBT=? and InDBT=? and CapaMin < ? and CapaMax >= ? and Type = ?";
            }
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, DistributionRate.ToDoubleForDB(), Odoor_WBT.ToDoubleForDB(), InDBT.ToDoubleForDB(), ODUCapa.ToDoubleForDB(), ODUCapa.ToDoubleForDB(), type);
        }

        #endregion

        #region 室内水管处温度修正系数（制冷）

        public double GetCoeff_d_C(string DistributionRate, string WaterTemp, string WaterVolume, string InWBT, bool bPI = false)
        {
            string sql = string.Empty;
            if (bPI)
            {
                // No capacity or type filter here: the row is picked by DistributionRate,
                // Inlet_water_temp, Water_volume and InDBT, bound in that order.
                sql = "select PI from CoefficientWaterCooling where DistributionRate=? and Inlet_water_temp=? and Water_volume=? and InDBT=?";
            }
            else
            {
                sql = "select TC from CoefficientWaterCooling where DistributionRate=? and Inlet_water_temp=? and Water_volume=? and InDBT=?";
            }
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, DistributionRate.ToDoubleForDB(), WaterTemp.ToDoubleForDB(), WaterVolume.ToDoubleForDB(), InWBT.ToDoubleForDB());
        }

        #endregion

        #region 室内水管处温度修正系数（制热）

        public double GetCoeff_d_H(string DistributionRate, string WaterTemp, string WaterVolume, string InDBT, bool bPI = false)
        {
            string sql = string.Empty;
            if (bPI)
            {
                // Same keys and PI/TC choice as the cooling water lookup, read from
                // CoefficientWaterHeating.
                sql = "select PI from CoefficientWaterHeating where DistributionRate=? and Inlet_water_temp=? and Water_volume=? and InDBT=?";
            }
            else
            {
                sql = "select TC from CoefficientWaterHeating where DistributionRate=? and Inlet_water_temp=? and Water_volume=? and InDBT=?";
            }
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, DistributionRate.ToDoubleForDB(), WaterTemp.ToDoubleForDB(), WaterVolume.ToDoubleForDB(), InDBT.ToDoubleForDB());
        }

        #endregion

        #region 显热环境修正系数（制冷）

        public double GetCoeff_m_C(double InHumidityValue_CValue, double OutDBT_H, double inDBT)
        {
            // The column is chosen from inDBT; for example, 27 selects column InDBT_27. A value
            // with no such column makes the query fail, which QuerySingle logs before returning 1.
            string inDBTName = "InDBT_" + inDBT;
            // I_RelHumid and Odoor_DBT are formatted into the text with ToStringForDB, as in
            // GetCoeff_n.
            string sql = string.Format(string.Format("select {0} from CoefficientEnvironmentCooling where I_RelHumid={1} and Odoor_DBT={2}",
                inDBTName,
                InHumidityValue_CValue.ToStringForDB(),
                OutDBT_H.ToStringForDB()));
            return _dbExecutor.QuerySingle<double>(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)[inDBTName].ToString().ToDoubleForDB(out i);
                return i;
            }, 1);
        }

        #endregion

        #region 显热环境修正系数（制热）

        public double GetCoeff_m_H(double InHumidityValue_CValue, double OutDBT_C, double inDBT)
        {
            string inDBTName = "InDBT_" + inDBT;
            // The heating table is filtered on O_RelHumid using the humidity argument and on
            // Odoor_DBT using OutDBT_C.
            string sql = string.Format(string.Format("select {0} from CoefficientEnvironmentHeating where O_RelHumid={1} and Odoor_DBT={2}",
                   inDBTName,
                   InHumidityValue_CValue.ToStringForDB(),
                   OutDBT_C.ToStringForDB()));
            return _dbExecutor.QuerySingle<double>(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)[inDBTName].ToString().ToDoubleForDB(out i);
                return i;
            }, 1);
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数u（制冷）

        public double GetCoeff_u_a_C(int Coeff_A_Group_C, int IndoorType, int CapSwitch, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false)
        {
            string sql = string.Empty;
            object[] parameters;
            // Groups 2, 5 and 6 also filter on CapSwitch and InDBT. Any other group matches only
            // on group, indoor type, Odoor_DBT and InWBT, so CapSwitch and InDBT are ignored
            // there.
            switch (Coeff_A_Group_C)
            {
                case 2:
                case 5:
                case 6:
                    // Rows with IndoorType=0 or CapSwitch=0 match any requested value. With no
                    // ORDER BY, when both a specific row and such a row match, whichever the
                    // database returns first is used.
                    sql = @"select PI,TC from CoefficientEnvironmentCooling_Umatch where Coeff_A_Group_CO=? and
                        (IndoorType=? or IndoorType=0) and (CapSwitch=? or CapSwitch=0) and Odoor_DBT=? and InDBT=? and InWBT=?";
                    // Each parameter array must keep the placeholder order of the SQL chosen in
                    // the same case.
                    parameters = new object[] { Coeff_A_Group_C, IndoorType, CapSwitch, Odoor_DBT.ToDoubleForDB(), InDBT.ToDoubleForDB(), InWBT.ToDoubleForDB() }; break;
                default:
                    sql = "select PI,TC from CoefficientEnvironmentCooling_Umatch where Coeff_A_Group_CO=? and (IndoorType=? or IndoorType=0) and Odoor_DBT=? and InWBT=?";
                    parameters = new object[] { Coeff_A_Group_C, IndoorType, Odoor_DBT.ToDoubleForDB(), InWBT.ToDoubleForDB() }; break;
            }
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);

                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, parameters);
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数u（制热）

        public double GetCoeff_u_a_H(int Coeff_A_Group_H, int IndoorType, string Odoor_WBT, string InDBT, bool bPI = false)
        {
            // Heating has no CapSwitch branch; rows with IndoorType=0 match every indoor type.
            string sql = "select PI,TC from CoefficientEnvironmentHeating_Umatch where Coeff_A_Group_H=? and (IndoorType=? or IndoorType=0) and Odoor_WBT=? and InDBT=?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, Coeff_A_Group_H, IndoorType, Odoor_WBT.ToDoubleForDB(), InDBT.ToDoubleForDB());
        }

        #endregion

        #region 高度落差和管长修正系数（主机侧和模块侧）

        public double GetCoeff_u_b(int coeType, int Capacity, string FallHeight, string PipeLength)
        {
            // Here the band is closed at both ends, CapaMin <= Capacity <= CapaMax, so Capacity 20
            // matches a row with CapaMin 20 and CapaMax 30.
            string sql = "select Coefficien from CoefficientFallLength_Umatch where Coeff_B_Group=? and FallHeight=? and PipeLength=? and CapaMin<=? and CapaMax >= ?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                ((IDataRecord)reader)["Coefficien"].ToString().ToDoubleForDB(out i);
                return i;
            }, coeType, FallHeight.ToDoubleForDB(), PipeLength.ToDoubleForDB(), Capacity, Capacity);
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数（屋顶机制冷）

        public double GetCoeff_RT_a_C(int Coeff_A_Group_C, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false)
        {
            // The rooftop tables have no indoor type or capacity filter, so group, Odoor_DBT,
            // InDBT and InWBT must all match exactly.
            string sql = @"select PI,TC from Coefficient_A_Cooling_RoofTop where Coeff_A_Group_CO=?  and Odoor_DBT=? and InDBT=? and InWBT=?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, Coeff_A_Group_C, Odoor_DBT.ToDoubleForDB(), InDBT.ToDoubleForDB(), InWBT.ToDoubleForDB());
        }

        #endregion

        #region 室内外干球温度（回风温度）修正系数（屋顶机制热）

        public double GetCoeff_RT_a_H(int Coeff_A_Group_H, string Odoor_WBT, string InDBT, bool bPI = false)
        {
            // The heating rooftop row is keyed only by group, Odoor_WBT and InDBT.
            string sql = "select PI,TC from Coefficient_A_Heating_RoofTop where Coeff_A_Group_H=? and Odoor_WBT=? and InDBT=?";
            return QueryCoefficient(sql, reader =>
            {
                double i = 1;
                if (bPI)
                {
                    ((IDataRecord)reader)["PI"].ToString().ToDoubleForDB(out i);
                }
                else
                {
                    ((IDataRecord)reader)["TC"].ToString().ToDoubleForDB(out i);
                }
                return i;
            }, Coeff_A_Group_H, Odoor_WBT.ToDoubleForDB(), InDBT.ToDoubleForDB());
        }

        #endregion
    }
}
