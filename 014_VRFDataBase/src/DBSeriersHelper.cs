/*
 * Reads series lists and CAD block ranges through the injected IDbExecutor and keeps them in
 * static lists shared by every instance. The public constructor fills both lists: series come from
 * five ordered queries across the VRF, Umatch and RoofTop tables, and CAD blocks come from
 * DeviceCadBlock, with capacities scaled by one tenth. GetBlockName then picks a block by group,
 * region flag and capacity range, and falls back to a generic name when none fits. GetInstance
 * resolves the single instance from the DI container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFDataBase.Interface;
namespace VRFDataBase
{
    public class DBSeriersHelper : IDBSeriersHelper
    {
        private static DBSeriersHelper _DBSeriersHelper = null;
        /// <summary>
        /// Static, so it is shared across instances; the constructor overwrites it with a fresh
        /// load.
        /// </summary>
        private static List<OIDUSeries> series = new List<OIDUSeries>();
        /// <summary>
        /// Also static; GetDeviceCadBlock appends to it rather than replacing it.
        /// </summary>
        private static List<DeviceCadBlock> _DeviceCadBlockList = new List<DeviceCadBlock>();
        private readonly IDbExecutor _dbExecutor;

        public DBSeriersHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            series = GetSeriesSort();
            GetDeviceCadBlock();
        }

        private DBSeriersHelper()
        {
            throw new InvalidOperationException("DBSeriersHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// 机组系列
        /// </summary>
        /// <returns></returns>
        public static DBSeriersHelper GetInstance()
        {
            // Caches the DI-resolved instance. With no provider the private constructor throws,
            // and the field stays null.
            if (_DBSeriersHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    _DBSeriersHelper = AppServices.Provider.GetRequiredService<DBSeriersHelper>();
                }
                else
                {
                    _DBSeriersHelper = new DBSeriersHelper();
                }
            }
            return _DBSeriersHelper;
        }

        /// <summary>
        /// 机组系列
        /// </summary>
        /// <returns></returns>
        public List<OIDUSeries> GetSeriesData()
        {
            // Reloads only when the field is null; an empty list is returned as it is.
            if (series == null)
            {
                series = GetSeriesSort();
            }
            return series;
        }

        /// <summary>
        /// The result is grouped in this order: VRF outdoor, VRF indoor, Umatch outdoor, Umatch
        /// indoor, RoofTop; within each group, rows follow DisplayOrder. Outdoor tables tag their
        /// rows with type 1, and indoor and RoofTop tables tag theirs with type 2.
        /// </summary>
        private List<OIDUSeries> GetSeriesSort()
        {
            List<OIDUSeries> listSeries = new List<OIDUSeries>();
            for (int i = 0; i < 3; i++)
            {
                string strSql = string.Empty;
                switch (i)
                {
                    case 0:
                        strSql = "select SeriesID,DisplayOrder,SeriesFlag from OutdoorSeries Order by DisplayOrder";
                        listSeries.AddRange(ExecuteSql(strSql, 1, SelectorType.VRF));
                        strSql = "select SeriesID,DisplayOrder,SeriesFlag from IndoorSeries Order by DisplayOrder";
                        listSeries.AddRange(ExecuteSql(strSql, 2, SelectorType.VRF));
                        break;
                    case 1:
                        strSql = "select SeriesID,DisplayOrder,SeriesFlag from OutdoorSeries_Umatch Order by DisplayOrder";
                        listSeries.AddRange(ExecuteSql(strSql, 1, SelectorType.Umatch));
                        strSql = "select SeriesID,DisplayOrder,SeriesFlag from IndoorSeries_Umatch Order by DisplayOrder";
                        listSeries.AddRange(ExecuteSql(strSql, 2, SelectorType.Umatch));
                        break;
                    case 2:
                        strSql = "select SeriesID,DisplayOrder,SeriesFlag from RoofTopSeries Order by DisplayOrder";
                        listSeries.AddRange(ExecuteSql(strSql, 2, SelectorType.RoofTop));
                        break;
                    default:
                        break;
                }
            }
            return listSeries;
        }

        /// <summary>
        /// A row that fails to parse is logged and still returned. Fields set before the failure
        /// are kept and the rest stay at their defaults. Since type is set first, a bad SeriesID
        /// yields a series that has its type but a seriesID of 0 and the default selectorType.
        /// </summary>
        private List<OIDUSeries> ExecuteSql(string Sql, int type, SelectorType SelectorType)
        {
            return _dbExecutor.Query(Sql, reader =>
            {
                OIDUSeries oduSeries = new OIDUSeries();
                try
                {
                    oduSeries.type = type;
                    // Convert.ToInt16 limits SeriesID and DisplayOrder to -32768..32767; larger
                    // values throw OverflowException and fall into the catch.
                    oduSeries.seriesID = Convert.ToInt16(reader["SeriesID"].ToString());
                    oduSeries.DisplayOrder = Convert.ToInt16(reader["DisplayOrder"].ToString());
                    oduSeries.seriesInfo = reader["SeriesFlag"].ToString();
                    oduSeries.selectorType = SelectorType;
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Error, ex);
                }
                return oduSeries;
            });
        }

        /// <summary>
        /// Both capacity bounds are divided by 10 as they are read, so a stored 224 becomes 22.4,
        /// and each row is appended to the static list.
        /// </summary>
        private void GetDeviceCadBlock()
        {
            string strSql = "select * from DeviceCadBlock";
            var devices = _dbExecutor.Query(strSql, reader => new DeviceCadBlock
            {
                CadGroup = reader["CadGroup"].ToString(),
                BlockName = reader["BlockName"].ToString(),
                CapcityMin = Convert.ToDouble(reader["CapcityMin"].ToString()) / 10, //数据库中需要将kw换算为hp存储，这个转换的时候只需要一次，所以在这里进行转换
                CapcityMax = Convert.ToDouble(reader["CapcityMax"].ToString()) / 10,
                m_IsNA = reader["isNA"].ToString().ToBooleanForDB()
            });
            foreach (DeviceCadBlock tempDevice in devices)
            {
                _DeviceCadBlockList.Add(tempDevice);
            }
        }

        public string GetBlockName(string cadGroup, double capcity, bool isNA, bool isIDU)
        {
            // Loads lazily when the list is empty, for example after a load that found no rows.
            if (_DeviceCadBlockList.Count == 0)
                GetDeviceCadBlock();
            // Takes the first block in table order whose CadGroup and m_IsNA match and whose range
            // contains capcity at both ends, so with bounds 22.4 and 28.0 a capacity of 28.0
            // matches. With no match it returns XDEV_IDU or XDEV_ODU, depending on isIDU.
            var block = _DeviceCadBlockList.FirstOrDefault(item => item.CadGroup == cadGroup && item.m_IsNA == isNA && item.CapcityMin <= capcity && item.CapcityMax >= capcity);
            if (block == null)
            {
                if (isIDU)
                {
                    return "XDEV_IDU";
                }
                else
                {
                    return "XDEV_ODU";
                }
            }
            else
            {
                return block.BlockName;
            }
        }
    }

    /// <summary>
    /// type is 1 for outdoor series and 2 for indoor or RoofTop series, as set in GetSeriesSort.
    /// </summary>
    public class OIDUSeries
    {
        public int type { get; set; }
        public int seriesID { get; set; }
        public int DisplayOrder { get; set; }
        public string seriesInfo { get; set; }
        public SelectorType selectorType { get; set; }
    }

    /// <summary>
    /// The capacity bounds are already divided by 10 when loaded, and GetBlockName compares them
    /// inclusively.
    /// </summary>
    public class DeviceCadBlock
    {
        public string CadGroup { get; set; }
        public string BlockName { get; set; }
        public double CapcityMin { get; set; }
        public double CapcityMax { get; set; }
        public bool m_IsNA { get; set; }
    }

    /// <summary>
    /// Holds per-unit-model maxima; the water tank volume and the heating load appear both as a
    /// plain double and as a VRFCommon.Units value.
    /// </summary>
    internal class ODULimit
    {
        /// <summary>
        /// 机组型号
        /// </summary>
        public string UnitModel { get; set; }
        /// <summary>
        /// 最大水箱
        /// </summary>
        public int WaterTankMaxQty { get; set; }
        /// <summary>
        /// 最大水箱容量
        /// </summary>
        public double WaterTankMaxVolume { get; set; }
        /// <summary>
        /// 最大水箱容量
        /// </summary>
        public VRFCommon.Units.Volume WaterMaxVolume { get; set; }
        /// <summary>
        /// 最大发生炉功率
        /// </summary>
        public double GeneratorMaxPower { get; set; }
        /// <summary>
        /// 最大辅助电热
        /// </summary>
        public double HeatingMaxLoad { get; set; }
        /// <summary>
        /// 最大辅助电热
        /// </summary>
        public VRFCommon.Units.Energy HeatMaxLoad { get; set; }
    }
}
