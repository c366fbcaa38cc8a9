/*
 * Looks up a row of the FreshAirUnitOneByOne table by indoor unit model string; each row holds a
 * unit capacity, a capacity range and a metric flag. The table is read lazily on the first lookup
 * and kept in a list on the shared instance that GetInstance returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    public class DBFreshAirUnitOneByOneHelper : IDBFreshAirUnitHelper
    {
        /// <summary>
        /// DBFreshAirUnitOneByOneHelper实例
        /// </summary>
        private static DBFreshAirUnitOneByOneHelper db;

        private readonly VRFDataBase.Interface.IDbExecutor _dbExecutor;

        public DBFreshAirUnitOneByOneHelper(VRFDataBase.Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
        }

        private DBFreshAirUnitOneByOneHelper()
        {
            throw new InvalidOperationException("DBFreshAirUnitOneByOneHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 全热新风机关系数据表
        /// </summary>
        List<FreshAirUnitOneByOne> freshAirUnitOnes = new List<FreshAirUnitOneByOne>();

        /// <summary>
        /// 获取全热新风机帮助类实例
        /// </summary>
        /// <returns></returns>
        public static DBFreshAirUnitOneByOneHelper GetInstance()
        {
            if (db == null)
            {
                if (AppServices.Provider != null)
                {
                    db = AppServices.Provider.GetRequiredService<DBFreshAirUnitOneByOneHelper>();
                }
                else
                {
                    db = new DBFreshAirUnitOneByOneHelper();
                }
            }
            return db;
        }

        /// <summary>
        /// 根据室内机型号获取对应的全热新风机
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public FreshAirUnitOneByOne GetFreshAirUnitOneByOne(string model)
        {
            if (freshAirUnitOnes.Count == 0)
            {
                InitFreshAirUnitOneByOnes();
            }
            // A model without the letter U counts as metric, and the chosen row must match the
            // row's m_IsMertric flag as well as its capacity.
            bool IsMertric = !model.Contains("U");//公制的时候为true
            bool IsT25Layer = model.Contains("VDR");
            double unitRow = 0;
            VRFHelper.GetUnitCapiticy_str(model).ToDoubleForDB(out unitRow);
            // For a metric model without VDR, the parsed capacity is divided by 10, so a value of
            // 56 becomes 5.6 before matching. VDR and non-metric models keep the parsed number.
            if (!IsT25Layer && IsMertric)
            {
                unitRow = unitRow / 10;
            }
            // Uses exact double equality on m_UnitCapa, so the scaled value must equal the stored
            // one; returns null when nothing matches.
            return freshAirUnitOnes.FirstOrDefault(item => item.m_UnitCapa == unitRow && item.m_IsMertric == IsMertric);
        }

        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void InitFreshAirUnitOneByOnes()
        {
            // Replaces the whole list on each call. If the table is empty the list stays empty,
            // and every lookup queries the database again.
            freshAirUnitOnes = _dbExecutor.Query("select * from FreshAirUnitOneByOne", reader => new FreshAirUnitOneByOne
            {
                m_UnitCapa = Convert.ToDouble(reader["UnitCapa"].ToString()),
                m_CapaMin = Convert.ToDouble(reader["CapaQ1"].ToString()),
                m_CapaMax = Convert.ToDouble(reader["CapaQ2"].ToString()),
                m_IsMertric = reader["IsMertric"].ToString().ToBooleanForDB()

            });
        }

    }
}
