/*
 * Reads area records from the Area table and area IDs from the AreaID column of IndoorSeries, and
 * returns them as models, raw ID strings or display names. Every query goes through the injected
 * IDbExecutor. GetFirstArea builds on the model query. RdflishArea checks indoor-series area IDs
 * against the plain Area_ID list before mapping them to names. Init resolves the class from
 * AppServices.Provider on its first call and caches that instance.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using VRFModel;
using VRFCommon;
using VRFModel.Common;
using VRFModel.Enum;
using VRFDataBase.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace VRFDataBase
{
    public class DBAreaHelper : IDBAreaHelper
    {
        private readonly IDbExecutor _dbExecutor;

        public DBAreaHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
        }

        #region 静态初始化
        /// <summary>
        /// 数据库对象
        /// </summary>
        static DBAreaHelper db;

        /// <summary>
        /// 私有构造函数,使外界不能创建该类实例
        /// </summary>
        private DBAreaHelper()
        {
            throw new InvalidOperationException("DBAreaHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling Init().");
        }

        /// <summary>
        /// 创建数据库对象
        /// </summary>
        public static DBAreaHelper Init()
        {
            // The instance is created once, and later calls return it even if the provider
            // changes. When AppServices.Provider is null, the private constructor runs and throws
            // InvalidOperationException, so Init must be called after the provider is set up.
            if (db == null)
            {
                if (AppServices.Provider != null)
                {
                    db = AppServices.Provider.GetRequiredService<DBAreaHelper>();
                }
                else
                {
                    db = new DBAreaHelper();
                }
            }
            return db;
        }

        #endregion

        #region Area

        /// <summary>
        /// Maps each Area row to an AreaModel and reports the row count through areacount, which
        /// always equals the Count of the returned list.
        /// </summary>
        public List<AreaModel> GetArea(out int areacount)
        {
            var results = _dbExecutor.Query<AreaModel>(
                "select ID,Area_ID,AreaName,Remark from Area where 1=1",
                reader => new AreaModel(
                    Convert.ToInt32(reader["ID"]),
                    Convert.ToInt32(reader["Area_ID"]),
                    reader["AreaName"].ToString(),
                    reader["Remark"].ToString()));
            areacount = results.Count;
            return results;
        }

        /// <summary>
        /// 获取AreaList
        /// </summary>
        public List<string> GetArea()
        {
            // Area_ID values come back as text, so callers compare them as strings; RdflishArea
            // relies on this for its membership test.
            return _dbExecutor.Query<string>(
                "select Area_ID from Area",
                reader => reader["Area_ID"].ToString());
        }

        /// <summary>
        /// 获取第一个Area
        /// </summary>
        public int GetFirstArea()
        {
            try
            {
                var areacount = 0;
                var listarea = GetArea(out areacount);
                if (listarea.Count > 0)
                {
                    // The query has no ORDER BY, so "first" means whichever row the database
                    // returns first; an empty Area table yields 1 instead.
                    return listarea[0].Area_ID;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 读取区域
        /// </summary>
        public List<string> RdflishArea()
        {
            List<string> redStrs = new List<string>();
            List<int> areas = new List<int>();
            // Area IDs defined in the Area table, as strings, used to drop series areas that the
            // table does not list.
            List<string> curAreas = GetArea();

            string getsql = "select distinct AreaID from IndoorSeries where IsDisplay <> 0";
            List<string> listsstr = _dbExecutor.Query<string>(
                getsql,
                reader => reader["AreaID"].ToString());

            foreach (var sstr in listsstr)
            {
                // Each AreaID value may hold several IDs separated by ';'. For example, rows "1;3"
                // and "3;5", with Area holding "1" and "3", give areas [1, 3]: 3 is kept once and
                // 5 is dropped. Every segment goes through Convert.ToInt32 before the filter, so a
                // segment that is not an integer, such as an empty one, throws FormatException.
                var list = sstr.Split(';');
                foreach (var str in list)
                {
                    if (!areas.Contains(Convert.ToInt32(str)) && curAreas.Contains(str))
                    {
                        areas.Add(Convert.ToInt32(str));
                    }
                }
            }

            // Sorting by numeric ID fixes the output order whatever the row order was; an ID with
            // no case in the switch produces no name.
            areas.Sort();
            foreach (var i in areas)
            {
                switch (i)
                {
                    case (int)Area.Europe:
                        redStrs.Add("Europe");
                        break;
                    case (int)Area.Africa:
                        redStrs.Add("Africa");
                        break;
                    case (int)Area.Asia:
                        redStrs.Add("Asia");
                        break;
                    case (int)Area.Latin_American:
                        redStrs.Add("Latin American");
                        break;
                    case (int)Area.Middle_East:
                        redStrs.Add("Middle East");
                        break;
                    case (int)Area.North_American:
                        redStrs.Add("North American");
                        break;
                    case (int)Area.Taiwan:
                        redStrs.Add("Taiwan");
                        break;
                    case (int)Area.Australia:
                        redStrs.Add("Australia");
                        break;
                    default:
                        break;
                }
            }

            return redStrs;
        }
        #endregion
    }
}
