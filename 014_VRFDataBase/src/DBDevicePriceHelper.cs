/*
 * Reads, lists, imports and writes back equipment prices kept in many per-device tables, and runs
 * every statement through the injected IDbExecutor. Each public entry point switches on
 * DevicePriceType to pick a table and key column. For outdoor and indoor units it also switches on
 * SelectorType and a metric flag. It then builds SQL text by formatting, quoting text through
 * EscapeSql and numbers through FormatSqlNumber. Imports write each outdoor and indoor price to
 * both the metric and the imperial table. GetSpecification and UpdateDevicePrice share CreateSQL,
 * so the query that exports a table also names the table its edited rows go back to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase.Interface;
using VRFModel.DevicePrice;
using VRFModel.Enum;
using Microsoft.Extensions.DependencyInjection;

namespace VRFDataBase
{
    /// <summary>
    /// Its only instance field is the executor, so apart from the static Instance cache one object
    /// can serve any number of price calls.
    /// </summary>
    public class DBDevicePriceHelper : IDBDevicePriceHelper
    {
        /// <summary>
        /// Every lookup, list, export and update in the class goes through this executor. It is set
        /// once in the constructor and never replaced.
        /// </summary>
        private readonly IDbExecutor _dbExecutor;

        /// <summary>
        /// The container supplies the executor here. GetInstance resolves the class from that same
        /// container, which builds it through this public constructor.
        /// </summary>
        public DBDevicePriceHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
        }

        #region 获取单例
        /// <summary>
        /// Filled by the first GetInstance call that succeeds and never cleared. Later calls get
        /// that same object even if AppServices.Provider is replaced afterwards.
        /// </summary>
        private static DBDevicePriceHelper Instance;
        //一般使用DI容器，GetInstance退化为懒加载访问点
        private DBDevicePriceHelper() // 无法从外部访问该构造函数
        {
            // Every call here throws. A GetInstance call made before AppServices.Provider is set
            // fails with InvalidOperationException and leaves Instance null, so a later call can
            // still succeed once the provider exists.
            throw new System.InvalidOperationException(
                "DBDevicePriceHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }
        /// <summary>
        /// Access point for code that cannot take the helper by injection. Once one call has stored
        /// an instance, every later call returns it without touching the container.
        /// </summary>
        public static DBDevicePriceHelper GetInstance()
        {
            if (Instance == null)
            {
                // GetRequiredService throws when DBDevicePriceHelper is not registered, so a
                // provider without that registration also leaves Instance null.
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBDevicePriceHelper>();
                else
                    Instance = new DBDevicePriceHelper();
            }
            return Instance;
        }
        #endregion

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubling each quote keeps a value placed between the quotes of the SQL text as one
            // literal: a model "AB'C" becomes 'AB''C' in the statement. A null passes through
            // unchanged, and string.Format renders it as empty text, so the condition becomes =
            // ''.
            return value == null ? null : value.Replace("'", "''");
        }

        //将数值格式化为SQL数值字面量
        private static string FormatSqlNumber(object value)
        {
            string text = value as string;
            // Strings are parsed with the machine's culture, in which the price lists show and
            // take prices ("1234,5" on a comma-decimal machine). A blank, null or non-numeric
            // string throws.
            double number = text != null
                ? double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture)
                : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // The round-trip "R" format with the invariant culture always writes a point as the
            // decimal separator, so the literal means the same to the database on any machine. For
            // example, "1234,5" typed on a comma-decimal machine parses to 1234.5 and is written
            // as 1234.5.
            return number.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取设备价格
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="Model"></param>
        /// <returns></returns>
        #region GetPriceOfDevice

        //获取Device价格
        public double GetPriceOfDevice(SelectorType stype, DevicePriceType dtype, String Model)
        {
            // Stays 0 when dtype matches no case below, or when an outdoor-unit price is asked for
            // with the RoofTop selector.
            double price = 0;
            switch (dtype)
            {
                case DevicePriceType.ODU:
                    // There is no rooftop outdoor table here. Rooftop units are priced through the
                    // IDU branch, which maps RoofTop to RoofTopSpecificationMetric.
                    if (stype != SelectorType.RoofTop)
                        price = GetPriceOfDevice_ODU(stype, Model);
                    break;
                case DevicePriceType.IDU:
                    price = GetPriceOfDevice_IDU(stype, Model);
                    break;
                case DevicePriceType.MEU:
                    // MEU prices come from the PipingModeConverter table, matched on its
                    // ModeCvertModel column.
                    price = GetPriceOfDevice_PipingModeConverter(Model);
                    break;
                case DevicePriceType.HBG:
                    price = GetPriceOfDevice_HW_Generator(Model);
                    break;
                case DevicePriceType.HBWT:
                    price = GetPriceOfDevice_HW_WaterTank(Model);
                    break;
                // Controller and CentralController read different tables: ControllerModel matched
                // on OptionalController, and CentralControlNew matched on ControlModel.
                case DevicePriceType.Controller:
                    price = GetPriceOfDevice_ControllerModel(Model);
                    break;
                case DevicePriceType.CentralController:
                    price = GetPriceOfDevice_CentralControlNew(Model);
                    break;
                case DevicePriceType.Branch:
                    price = GetPriceOfDevice_PipingBranch(Model);
                    break;
                // REPipe reads PipingVariable. Pipe reads PipingThickness, where the model
                // argument is the raw pipe dimension text.
                case DevicePriceType.REPipe:
                    price = GetPriceOfDevice_PipingVariable(Model);
                    break;
                case DevicePriceType.Pipe:
                    price = GetPriceOfDevice_PipingThickness(Model);
                    break;
                case DevicePriceType.EXV:
                    price = GetPriceOfDevice_EXV(Model);
                    break;
                case DevicePriceType.SSV:
                    price = GetPriceOfDevice_SSV(Model);
                    break;
                case DevicePriceType.SA:
                    price = GetPriceOfDevice_SA(Model);
                    break;
                // These five types have no table of their own. They share DevicePrice and are told
                // apart by the integer value of the type in its DeviceType column.
                case DevicePriceType.HBST:
                case DevicePriceType.HBWP:
                case DevicePriceType.Refrigerant:
                case DevicePriceType.PowerCord:
                case DevicePriceType.CommunicationWire:
                    price = GetPriceOfDevice_DevicePrice(dtype, Model);
                    break;
            }
            return price;
        }

        //获取ODU单价
        private double GetPriceOfDevice_ODU(SelectorType sType, string Model)
        {

            // Only VRF and Umatch are handled, so any other selector leaves this empty text as the
            // query. Only the metric tables are read; imports keep the imperial tables at the same
            // price per model.
            string sqlstring = "";
            switch (sType)
            {
                case SelectorType.VRF:
                    sqlstring = string.Format("select * from ODUSpecificationMetric where UnitModel = '{0}'", EscapeSql(Model));
                    break;
                case SelectorType.Umatch:
                    sqlstring = string.Format("select * from ODUSpecification_UmatchMetric where UnitModel = '{0}'", EscapeSql(Model));
                    break;
            }

            // QuerySingle receives the row mapper and a trailing 0, which equals what the mapper
            // itself returns for an empty Price.
            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取IDU单价
        private double GetPriceOfDevice_IDU(SelectorType sType, string Model)
        {
            // Unlike the outdoor lookup, this one handles RoofTop. Any selector outside the three
            // cases leaves the query empty.
            string sqlstring = "";
            switch (sType)
            {
                case SelectorType.VRF:
                    sqlstring = string.Format("select * from IDUSpecificationMetric where UnitModel = '{0}'", EscapeSql(Model));
                    break;
                case SelectorType.Umatch:
                    sqlstring = string.Format("select * from IDUSpecification_UmatchMetric where UnitModel = '{0}'", EscapeSql(Model));
                    break;
                case SelectorType.RoofTop:
                    sqlstring = string.Format("select * from RoofTopSpecificationMetric where UnitModel = '{0}'", EscapeSql(Model));
                    break;
            }

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取TABLE DevicePrice单价
        private double GetPriceOfDevice_DevicePrice(DevicePriceType DeviceType, string Model)
        {

            // The enum goes in as its integer, unquoted, to match the numeric DeviceType column.
            // Only the model is quoted and escaped.
            string sqlstring = string.Format("select Price from DevicePrice where DeviceType = {0} and Model = '{1}'", (int)DeviceType, EscapeSql(Model));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }


        //获取EXV价格
        private double GetPriceOfDevice_EXV(string Model)
        {

            // EXV_Model is matched on UnitModel, like the unit tables, while the valve and alarm
            // tables below match on a column named Model.
            string sqlstring = string.Format("select Price from EXV_Model where UnitModel = '{0}'", EscapeSql(Model));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取SSV价格
        private double GetPriceOfDevice_SSV(string Model)
        {

            // BlockValveModel holds the SSV prices. Its list reads the customer text from
            // CustomerModel rather than from a ...ModelCustomer column.
            string sqlstring = string.Format("select Price from BlockValveModel where Model = '{0}'", EscapeSql(Model));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取SA价格
        private double GetPriceOfDevice_SA(string Model)
        {

            // SafetyAlarmsModel serves SA and has the same Model and CustomerModel columns as the
            // valve table.
            string sqlstring = string.Format("select Price from SafetyAlarmsModel where Model = '{0}'", EscapeSql(Model));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取CentralControl价格
        private double GetPriceOfDevice_CentralControlNew(string ControlModel)
        {

            // ControlModel is the key here, and it is also what the central controller list
            // exposes as m_Model, so a listed model can be priced directly.
            string sqlstring = string.Format("select Price from CentralControlNew where ControlModel = '{0}'", EscapeSql(ControlModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //获取Controller Model
        private double GetPriceOfDevice_ControllerModel(string OptionalController)
        {

            // The controller key column is OptionalController; the controller list shows
            // CustomerController as its customer text.
            string sqlstring = string.Format("select Price from ControllerModel where OptionalController = '{0}'", EscapeSql(OptionalController));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //hotwater 热源机
        private double GetPriceOfDevice_HW_Generator(string UnitModel)
        {

            // HW_Generator is matched on UnitModel. The HBG list and the HBG import use the same
            // column.
            string sqlstring = string.Format("select Price from HW_Generator where UnitModel = '{0}'", EscapeSql(UnitModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //hotwater 储水箱
        private double GetPriceOfDevice_HW_WaterTank(string UnitModel)
        {

            // HW_WaterTank is matched on UnitModel, the same column that the HBWT list and import
            // use.
            string sqlstring = string.Format("select Price from HW_WaterTank where UnitModel = '{0}'", EscapeSql(UnitModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //分歧管
        private double GetPriceOfDevice_PipingBranch(string BranchModel)
        {
            // PipingBranch is matched on BranchModel, which is the value the branch list places in
            // m_Model.
            string sqlstring = string.Format("select Price from PipingBranch where BranchModel = '{0}'", EscapeSql(BranchModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //切换阀
        private double GetPriceOfDevice_PipingModeConverter(string ModeCvertModel)
        {


            // PipingModeConverter is matched on ModeCvertModel, which is the value the MEU list
            // places in m_Model.
            string sqlstring = string.Format("select Price from PipingModeConverter where ModeCvertModel = '{0}'", EscapeSql(ModeCvertModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //铜管厚度
        private double GetPriceOfDevice_PipingThickness(string PipingDim)
        {

            // PipingDim holds the raw dimension text that the Pipe list keeps in m_Model. Only
            // that raw text finds a row here, not the converted text shown for imperial lists.
            string sqlstring = string.Format("select Price from PipingThickness where PipingDim = '{0}'", EscapeSql(PipingDim));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }

        //管径（可变）
        private double GetPriceOfDevice_PipingVariable(string VarPipeModel)
        {
            // PipingVariable is matched on VarPipeModel, which is the value the REPipe list places
            // in m_Model.
            string sqlstring = string.Format("select Price from PipingVariable where VarPipeModel = '{0}'", EscapeSql(VarPipeModel));

            return _dbExecutor.QuerySingle(sqlstring, reader =>
            {
                double ret;
                if ((reader)["Price"].ToString() == "")
                    ret = 0;
                else
                    ret = Convert.ToDouble((reader)["Price"].ToString());
                return ret;
            }, 0);
        }
        #endregion

        /// <summary>
        /// 获取设备价格表清单
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="stype"></param>
        /// <param name="area"></param>
        /// <param name="freq"></param>
        /// <returns></returns>
        #region GetListOfDevicePrice

        public ObservableCollection<DevicePrice> GetListOfDevicePrice(bool isMetric, DevicePriceType dtype, SelectorType stype, Area area, FrequenceType freq)
        {
            // Returned unchanged for unmatched types and for RoofTop outdoor units, so callers get
            // an empty collection rather than null.
            ObservableCollection<DevicePrice> ret = new ObservableCollection<DevicePrice>();

            switch (dtype)
            {
                case DevicePriceType.ODU:
                    if (stype != SelectorType.RoofTop)
                    {
                        // isMetric, area and freq shape only the outdoor and indoor lists; they
                        // decide the table and the series display check.
                        ret = GetAllList_PriceOfDevice_ODUList(isMetric, stype, area, freq);
                    }
                    break;
                case DevicePriceType.IDU:
                    ret = GetAllList_PriceOfDevice_IDUList(isMetric, stype, area, freq);
                    break;
                case DevicePriceType.MEU:
                    ret = GetAllList_PriceOfDevice_PipingModeConverter();
                    break;
                case DevicePriceType.HBG:
                    ret = GetAllList_PriceOfDevice_HW_Generator();
                    break;
                case DevicePriceType.HBWT:
                    ret = GetAllList_PriceOfDevice_HW_WaterTank();
                    break;
                case DevicePriceType.Controller:
                    ret = GetAllList_PriceOfDevice_ControllerModel();
                    break;
                case DevicePriceType.CentralController:
                    ret = GetAllList_PriceOfDevice_CentralControlNew();
                    break;
                case DevicePriceType.Branch:
                    ret = GetAllList_PriceOfDevice_PipingBranch();
                    break;
                case DevicePriceType.REPipe:
                    ret = GetAllList_PriceOfDevice_PipingVariable();
                    break;
                case DevicePriceType.Pipe:
                    // Pipe is the only other list that takes isMetric, and it uses it only for the
                    // customer-facing dimension text.
                    ret = GetAllList_PriceOfDevice_PipingThickness(isMetric);
                    break;
                case DevicePriceType.EXV:
                    ret = GetAllList_PriceOfDevice_EXV();
                    break;
                case DevicePriceType.HBST:
                case DevicePriceType.HBWP:
                case DevicePriceType.Refrigerant:
                case DevicePriceType.PowerCord:
                case DevicePriceType.CommunicationWire:
                    // All five types read the shared DevicePrice table, filtered by the type's
                    // integer value.
                    ret = GetAllList_PriceOfDevice_DevicePrice(dtype);
                    break;
                case DevicePriceType.SSV:
                    ret = GetAllList_PriceOfDevice_SSV();
                    break;
                case DevicePriceType.SA:
                    ret = GetAllList_PriceOfDevice_SA();
                    break;
            }

            return ret;
        }

        //所有ODU单价
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_ODUList(bool isMetric, SelectorType sType, Area area, FrequenceType freq)
        {
            // The metric or imperial table is chosen here, so the m_ID values in the result come
            // from whichever table isMetric selects.
            string sqlstring = "";

            if (isMetric)
            {
                switch (sType)
                {
                    case SelectorType.VRF:
                        // The VRF tables drop hidden rows in SQL. The Umatch tables have no such
                        // filter and rely only on the series check below.
                        sqlstring = string.Format("select * from ODUSpecificationMetric where IsDisplay<>0");
                        break;
                    case SelectorType.Umatch:
                        sqlstring = string.Format("select * from ODUSpecification_UmatchMetric");
                        break;
                }
            }
            else
            {
                switch (sType)
                {
                    case SelectorType.VRF:
                        sqlstring = string.Format("select * from ODUSpecificationImperial where IsDisplay<>0");
                        break;
                    case SelectorType.Umatch:
                        sqlstring = string.Format("select * from ODUSpecification_UmatchImperial");
                        break;
                }
            }
            // Fetched once before the query for this area and frequency, then reused for every
            // row's display check.
            DBODUSeriesHelper Deries = DBODUSeriesHelper.GetInstance(area, freq);

            // Each row becomes a device plus its series verdict and name. Filtering and
            // de-duplication happen afterwards, over the full result.
            var tmp = _dbExecutor.Query(sqlstring, reader =>
            {
                var device = new DevicePrice
                {
                    m_SelectorType = sType,
                    m_DevicePriceType = DevicePriceType.ODU,
                    m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                    m_Model = (reader)["UnitModel"].ToString(),
                    m_ModelCustomer = (reader)["UnitModelCustomer"].ToString(),
                    m_Price = (reader)["Price"].ToString()
                };
                // SeriesID must hold an integer; an empty value makes Convert.ToInt32 throw and
                // ends the whole listing.
                int seriseId = Convert.ToInt32((reader)["SeriesID"].ToString());
                // A row is kept only if its series is displayed for this selector, even when the
                // row itself passed the IsDisplay filter.
                bool isDisplay = Deries.IsSericeDisplay(seriseId, sType);
                // The series name is looked up only for displayed rows, since hidden ones are
                // dropped below.
                string seriesName = isDisplay ? GetODUSeriesName(seriseId, area, freq) : "";
                return new { device = device, isDisplay = isDisplay, seriesName = seriesName };
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();
            foreach (var item in tmp)
            {
                // Keeps the first displayed row per model name. Hidden rows never reach outs, so
                // they cannot block a later displayed row with the same model. For example, rows A
                // (hidden series), A (shown), A (shown) keep only the second.
                if (item.isDisplay && outs.FirstOrDefault(x => x.m_Model == item.device.m_Model) == null)
                {
                    // The series name is attached only to devices that survive the filter.
                    item.device.m_SeriesName = item.seriesName;
                    outs.Add(item.device);
                }
            }
            return outs;
        }

        /// <summary>
        /// Resolves the outdoor series helper for the given area and frequency on each call and
        /// returns the name it gives for that series ID.
        /// </summary>
        private string GetODUSeriesName(int ID, Area area, FrequenceType freq)
        {
            return DBODUSeriesHelper.GetInstance(area, freq).GetSeriesName(ID);
        }

        /// <summary>
        /// Indoor counterpart, asking DBIDUSeriesHelper instead of the outdoor series helper.
        /// </summary>
        private string GetIDUSeriesName(int ID, Area area, FrequenceType freq)
        {
            return DBIDUSeriesHelper.GetInstance(area, freq).GetSeriesName(ID);
        }
        //所有IDU单价
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_IDUList(bool isMetric, SelectorType sType, Area area, FrequenceType freq)
        {
            // Built like the outdoor list, except that the RoofTop selector also has metric and
            // imperial tables here.
            string sqlstring = "";

            if (isMetric)
            {
                switch (sType)
                {
                    case SelectorType.VRF:
                        sqlstring = string.Format("select * from IDUSpecificationMetric where IsDisplay<>0");
                        break;
                    case SelectorType.Umatch:
                        sqlstring = string.Format("select * from IDUSpecification_UmatchMetric");
                        break;
                    case SelectorType.RoofTop:
                        // The rooftop tables filter hidden rows in SQL, as the VRF tables do; only
                        // Umatch skips that filter.
                        sqlstring = string.Format("select * from RoofTopSpecificationMetric where IsDisplay<>0");
                        break;
                }
            }
            else
            {
                switch (sType)
                {
                    case SelectorType.VRF:
                        sqlstring = string.Format("select * from IDUSpecificationImperial where IsDisplay<>0");
                        break;
                    case SelectorType.Umatch:
                        sqlstring = string.Format("select * from IDUSpecification_UmatchImperial");
                        break;
                    case SelectorType.RoofTop:
                        sqlstring = string.Format("select * from RoofTopSpecificationImperial where IsDisplay<>0");
                        break;
                }
            }
            // Indoor series helper, so the display check and names come from indoor series IDs,
            // not outdoor ones.
            DBIDUSeriesHelper Series = DBIDUSeriesHelper.GetInstance(area, freq);

            var tmp = _dbExecutor.Query(sqlstring, reader =>
            {
                var device = new DevicePrice
                {
                    m_SelectorType = sType,
                    m_DevicePriceType = DevicePriceType.IDU,
                    m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                    m_Model = (reader)["UnitModel"].ToString(),
                    m_ModelCustomer = (reader)["UnitModelCustomer"].ToString(),
                    m_Price = (reader)["Price"].ToString()
                };
                int seriseId = Convert.ToInt32((reader)["SeriesID"].ToString());
                bool isDisplay = Series.IsSericeDisplay(seriseId, sType);
                string seriesName = isDisplay ? GetIDUSeriesName(seriseId, area, freq) : "";
                return new { device = device, isDisplay = isDisplay, seriesName = seriesName };
            }
            );
            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();
            foreach (var item in tmp)
            {
                // Same rule as the outdoor list: the first displayed row for each model wins, and
                // later duplicates are dropped.
                if (item.isDisplay && outs.FirstOrDefault(x => x.m_Model == item.device.m_Model) == null)
                {
                    item.device.m_SeriesName = item.seriesName;
                    outs.Add(item.device);
                }
            }
            return outs;
        }

        //获取DevicePrice列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_DevicePrice(DevicePriceType devicePriceType)
        {
            string sqlstring = string.Format("select * from DevicePrice where DeviceType = {0}", (int)devicePriceType);

            // m_DevicePriceType is read back from each row's DeviceType column, which the where
            // clause makes equal to the argument. Every list outside outdoor and indoor units
            // fixes m_SelectorType to VRF; only outdoor and indoor imports read the selector.
            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = (DevicePriceType)Convert.ToInt32((reader)["DeviceType"].ToString()),
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["Model"].ToString(),
                m_ModelCustomer = (reader)["ModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                // The first row per model is kept and later rows with the same model are dropped,
                // even at another price. The import matches on model, so a new price for a listed
                // model reaches every row sharing it.
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取EXV列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_EXV()
        {
            // EXV rows are listed without any display filter, unlike the SSV and SA lists below.
            string sqlstring = string.Format("select * from EXV_Model");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.EXV,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["UnitModel"].ToString(),
                m_ModelCustomer = (reader)["UnitModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取SSV列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_SSV()
        {
            // IsDisplay<>0 leaves hidden valves out of the list; CreateSQL applies the same filter
            // for export.
            string sqlstring = string.Format("select * from BlockValveModel where IsDisplay<>0");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.SSV,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["Model"].ToString(),
                m_ModelCustomer = (reader)["CustomerModel"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取SA列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_SA()
        {
            // IsDisplay<>0 leaves hidden alarm models out; CreateSQL applies the same filter for
            // export.
            string sqlstring = string.Format("select * from SafetyAlarmsModel where IsDisplay<>0");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.SA,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["Model"].ToString(),
                m_ModelCustomer = (reader)["CustomerModel"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取CentralControl列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_CentralControlNew()
        {
            // Hidden central controllers are left out here and in the matching export query.
            string sqlstring = string.Format("select * from CentralControlNew where IsDisplay<>0");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.CentralController,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["ControlModel"].ToString(),
                m_ModelCustomer = (reader)["ControlModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取Controller Model 列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_ControllerModel()
        {
            // Hidden controllers are left out here and in the matching export query.
            string sqlstring = string.Format("select * from ControllerModel where IsDisplay<>0");
            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.Controller,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["OptionalController"].ToString(),
                m_ModelCustomer = (reader)["CustomerController"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取HW_Generator价格列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_HW_Generator()
        {
            // Every generator row is listed; the table has no display filter in this code.
            string sqlstring = string.Format("select * from HW_Generator");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.HBG,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["UnitModel"].ToString(),
                m_ModelCustomer = (reader)["UnitModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //获取HW_WaterTank价格列表
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_HW_WaterTank()
        {
            // Every water tank row is listed, with no display filter.
            string sqlstring = string.Format("select * from HW_WaterTank");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.HBWT,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["UnitModel"].ToString(),
                m_ModelCustomer = (reader)["UnitModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //分歧管
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_PipingBranch()
        {
            // Every branch row is listed, with no display filter.
            string sqlstring = string.Format("select * from PipingBranch");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.Branch,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["BranchModel"].ToString(),
                m_ModelCustomer = (reader)["BranchModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //切换阀
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_PipingModeConverter()
        {
            // Every mode converter row is listed, with no display filter.
            string sqlstring = string.Format("select * from PipingModeConverter");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.MEU,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["ModeCvertModel"].ToString(),
                m_ModelCustomer = (reader)["ModeCvertModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //铜管厚度
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_PipingThickness(bool isMertic)
        {
            // The pipe list builds m_ModelCustomer from PipingDim instead of reading a customer
            // column.
            string sqlstring = string.Format("select * from PipingThickness");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader =>
            {
                var device = new DevicePrice
                {
                    m_SelectorType = SelectorType.VRF,
                    m_DevicePriceType = DevicePriceType.Pipe,
                    m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                    m_Model = (reader)["PipingDim"].ToString()
                };
                // Metric lists show the dimension as stored. Imperial lists convert it with
                // PipeDimensionCvrt to the Decimal unit. m_Model keeps the raw text either way, so
                // imports still match on PipingDim.
                if (isMertic)
                {
                    device.m_ModelCustomer = device.m_Model;
                }
                else
                {
                    device.m_ModelCustomer = PipeDimensionCvrt.Cvert(device.m_Model, PipeDimensionUnit.Decimal);
                }
                device.m_Price = (reader)["Price"].ToString();
                return device;
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }

        //管径（可变）
        private ObservableCollection<DevicePrice> GetAllList_PriceOfDevice_PipingVariable()
        {
            // Every variable pipe row is listed, with m_Model taken from VarPipeModel.
            string sqlstring = string.Format("select * from PipingVariable");

            List<DevicePrice> devicePrices = _dbExecutor.Query(sqlstring, reader => new DevicePrice
            {
                m_SelectorType = SelectorType.VRF,
                m_DevicePriceType = DevicePriceType.REPipe,
                m_ID = Convert.ToInt32((reader)["ID"].ToString()),
                m_Model = (reader)["VarPipeModel"].ToString(),
                m_ModelCustomer = (reader)["VarPipeModelCustomer"].ToString(),
                m_Price = (reader)["Price"].ToString()
            });

            ObservableCollection<DevicePrice> outs = new ObservableCollection<DevicePrice>();

            foreach (DevicePrice device in devicePrices)
            {
                if (outs.FirstOrDefault(item => item.m_Model == device.m_Model) == null)
                {
                    outs.Add(device);
                }
            }

            return outs;
        }
        #endregion

        /// <summary>
        /// 设备价格
        /// </summary>
        #region 导入设备价格

        //导入设备价格
        public bool ImportDevicePriceList(ObservableCollection<DevicePrice> devicePrices, bool isMetric)
        {
            // An empty batch returns true without any database call; every branch below reads
            // devicePrices[0].
            if (devicePrices.Count == 0)
            {
                return true;
            }

            try
            {
                // The whole batch goes to the table chosen for the first item's type, so callers
                // pass one type per call. Outdoor and indoor imports write both unit systems.
                switch (devicePrices[0].m_DevicePriceType)
                {
                    case DevicePriceType.ODU:
                        Import_PriceOfDevice_ODUList(devicePrices);
                        break;
                    case DevicePriceType.IDU:
                        Import_PriceOfDevice_IDUList(devicePrices);
                        break;
                    case DevicePriceType.MEU:
                        Import_PriceOfDevice_PipingModeConverter(devicePrices);
                        break;
                    case DevicePriceType.HBG:
                        Import_PriceOfDevice_HW_Generator(devicePrices);
                        break;
                    case DevicePriceType.HBWT:
                        Import_PriceOfDevice_HW_WaterTank(devicePrices);
                        break;
                    case DevicePriceType.Controller:
                        Import_PriceOfDevice_ControllerModel(devicePrices);
                        break;
                    case DevicePriceType.CentralController:
                        Import_PriceOfDevice_CentralControlNew(devicePrices);
                        break;
                    case DevicePriceType.Branch:
                        Import_PriceOfDevice_PipingBranch(devicePrices);
                        break;
                    case DevicePriceType.REPipe:
                        Import_PriceOfDevice_PipingVariable(devicePrices);
                        break;
                    case DevicePriceType.Pipe:
                        Import_PriceOfDevice_PipingThickness(devicePrices);
                        break;
                    case DevicePriceType.EXV:
                        Import_PriceOfDevice_EXV(devicePrices);
                        break;
                    case DevicePriceType.HBST:
                    case DevicePriceType.HBWP:
                    case DevicePriceType.Refrigerant:
                    case DevicePriceType.PowerCord:
                    case DevicePriceType.CommunicationWire:
                        Import_PriceOfDevice_DevicePrice(devicePrices);
                        break;
                    case DevicePriceType.SSV:
                        Import_PriceOfDevice_SSV(devicePrices);
                        break;
                    case DevicePriceType.SA:
                        Import_PriceOfDevice_SA(devicePrices);
                        break;
                }

            }
            catch (Exception e)
            {
                // Any failure reaches the caller, including a price FormatSqlNumber cannot parse.
                // Statements already run for earlier items are not undone here.
                throw e;
            }

            // Reached whenever no exception was thrown; the helpers' own return values are not
            // read.
            return true;
        }

        //导入设备价格 TABLE DevicePrice
        private bool Import_PriceOfDevice_DevicePrice(ObservableCollection<DevicePrice> devicePrices)
        {
            // Template for the shared table. For example, model X priced "1234,5" on a
            // comma-decimal machine becomes: update DevicePrice set Price = 1234.5 where
            // DeviceType = the type's integer and Model = 'X'.
            string sqlstring = "update DevicePrice set Price = {0} where DeviceType = {1} and Model = '{2}'";
            foreach (DevicePrice item in devicePrices)
            {
                // Each item's own type goes into the where clause, so a batch mixing these five
                // types still lands on the right rows.
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), (int)item.m_DevicePriceType, EscapeSql(item.m_Model));
                // One Execute call per item. A model with no matching row makes the update match
                // zero rows rather than insert one.
                _dbExecutor.Execute(str);
            }
            return true;
        }


        //导入设备价格 SSV
        private bool Import_PriceOfDevice_SSV(ObservableCollection<DevicePrice> devicePrices)
        {
            // Valves are matched on Model, the column the SSV list reads into m_Model.
            string sqlstring = "update BlockValveModel set Price = {0} where Model = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 SA
        private bool Import_PriceOfDevice_SA(ObservableCollection<DevicePrice> devicePrices)
        {
            string sqlstring = "update SafetyAlarmsModel set Price = {0} where Model = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 EXV
        private bool Import_PriceOfDevice_EXV(ObservableCollection<DevicePrice> devicePrices)
        {
            // EXV rows are matched on UnitModel, the column the EXV list reads into m_Model.
            string sqlstring = "update EXV_Model set Price = {0} where UnitModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 铜管厚度
        private bool Import_PriceOfDevice_PipingThickness(ObservableCollection<DevicePrice> devicePrices)
        {
            // Matches on the raw PipingDim in m_Model, never on the converted imperial display
            // text.
            string sqlstring = "update PipingThickness set Price = {0} where PipingDim = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 管径（可变）
        private bool Import_PriceOfDevice_PipingVariable(ObservableCollection<DevicePrice> devicePrices)
        {
            // Variable pipes are matched on VarPipeModel, as listed.
            string sqlstring = "update PipingVariable set Price = {0} where VarPipeModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 分歧管
        private bool Import_PriceOfDevice_PipingBranch(ObservableCollection<DevicePrice> devicePrices)
        {
            // Branches are matched on BranchModel, as listed.
            string sqlstring = "update PipingBranch set Price = {0} where BranchModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 CentralControlNew
        private bool Import_PriceOfDevice_CentralControlNew(ObservableCollection<DevicePrice> devicePrices)
        {
            // Central controllers are matched on ControlModel, as listed.
            string sqlstring = "update CentralControlNew set Price = {0} where ControlModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 ControllerModel
        private bool Import_PriceOfDevice_ControllerModel(ObservableCollection<DevicePrice> devicePrices)
        {
            // Controllers are matched on OptionalController, as listed.
            string sqlstring = "update ControllerModel set Price = {0} where OptionalController = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 HW_WaterTank
        private bool Import_PriceOfDevice_HW_WaterTank(ObservableCollection<DevicePrice> devicePrices)
        {
            // Water tanks are matched on UnitModel, as listed.
            string sqlstring = "update HW_WaterTank set Price = {0} where UnitModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 HW_Generator
        private bool Import_PriceOfDevice_HW_Generator(ObservableCollection<DevicePrice> devicePrices)
        {
            // Generators are matched on UnitModel, as listed.
            string sqlstring = "update HW_Generator set Price = {0} where UnitModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 冷媒切换阀
        private bool Import_PriceOfDevice_PipingModeConverter(ObservableCollection<DevicePrice> devicePrices)
        {
            // Mode converters are matched on ModeCvertModel, as listed.
            string sqlstring = "update PipingModeConverter set Price = {0} where ModeCvertModel = '{1}'";
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }
            return true;
        }

        //导入设备价格 室外机
        private bool Import_PriceOfDevice_ODUList(ObservableCollection<DevicePrice> devicePrices)
        {

            // The metric table is chosen from the first item's selector, and then the same prices
            // are written to the imperial table, so both unit systems hold one price per model.
            string sqlstring = "";

            //公制
            switch (devicePrices[0].m_SelectorType)
            {
                // Only VRF and Umatch have outdoor tables. GetListOfDevicePrice returns no outdoor
                // rows for RoofTop.
                case SelectorType.VRF:
                    sqlstring = "update ODUSpecificationMetric set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.Umatch:
                    sqlstring = "update ODUSpecification_UmatchMetric set Price = {0} where UnitModel = '{1}'";
                    break;
            }
            // Every item is written to the table chosen from the first item's selector.
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }

            //英制
            switch (devicePrices[0].m_SelectorType)
            {
                // The template now points at the imperial table. Rows are matched by UnitModel
                // rather than ID, so the IDs from the metric list are not needed there.
                case SelectorType.VRF:
                    sqlstring = "update ODUSpecificationImperial set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.Umatch:
                    sqlstring = "update ODUSpecification_UmatchImperial set Price = {0} where UnitModel = '{1}'";
                    break;
            }
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }

            return true;
        }

        //导入设备价格 室内机
        private bool Import_PriceOfDevice_IDUList(ObservableCollection<DevicePrice> devicePrices)
        {
            // Same two-pass write as for outdoor units, with RoofTop included in both the metric
            // and the imperial table choice.
            string sqlstring = "";

            switch (devicePrices[0].m_SelectorType)
            {
                case SelectorType.VRF:
                    sqlstring = "update IDUSpecificationMetric set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.Umatch:
                    sqlstring = "update IDUSpecification_UmatchMetric set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.RoofTop:
                    sqlstring = "update RoofTopSpecificationMetric set Price = {0} where UnitModel = '{1}'";
                    break;
            }

            //公制
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }

            // The second switch points the template at the imperial table for the same selector,
            // so the loop below repeats every item there.
            switch (devicePrices[0].m_SelectorType)
            {
                case SelectorType.VRF:
                    sqlstring = "update IDUSpecificationImperial set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.Umatch:
                    sqlstring = "update IDUSpecification_UmatchImperial set Price = {0} where UnitModel = '{1}'";
                    break;
                case SelectorType.RoofTop:
                    sqlstring = "update RoofTopSpecificationImperial set Price = {0} where UnitModel = '{1}'";
                    break;
            }

            //英制
            foreach (DevicePrice item in devicePrices)
            {
                string str = string.Format(sqlstring, FormatSqlNumber(item.m_Price), EscapeSql(item.m_Model));
                _dbExecutor.Execute(str);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// 更新
        /// </summary>
        #region 更新
        public void UpdateDevicePrice(System.Data.DataTable dataTable, DevicePriceType dtype, SelectorType selectorType, System.Data.DataTable dataTable1)
        {
            // For outdoor and indoor units the edits arrive in two tables: dataTable for metric
            // and dataTable1 for imperial. Rows are written back by ID to the table their select
            // came from, so each must be the table GetSpecification returned for that unit system.
            switch (dtype)
            {
                case DevicePriceType.ODU:
                case DevicePriceType.IDU:
                    UpDataDevicePrice(dataTable, CreateSQL(dtype, selectorType, true));
                    UpDataDevicePrice(dataTable1, CreateSQL(dtype, selectorType, false));
                    break;
                case DevicePriceType.HBG:
                case DevicePriceType.HBWT:
                case DevicePriceType.MEU:
                case DevicePriceType.Controller:
                case DevicePriceType.CentralController:
                case DevicePriceType.Branch:
                case DevicePriceType.REPipe:
                case DevicePriceType.Pipe:
                case DevicePriceType.EXV:
                case DevicePriceType.SSV:
                case DevicePriceType.SA:
                case DevicePriceType.HBST:
                case DevicePriceType.HBWP:
                case DevicePriceType.Refrigerant:
                case DevicePriceType.PowerCord:
                case DevicePriceType.CommunicationWire:
                // The listed types and any other value share this path, writing only dataTable. An
                // unknown type makes CreateSQL return null, so nothing is written.
                default:
                    UpDataDevicePrice(dataTable, CreateSQL(dtype, selectorType, false));
                    break;
            }
        }

        #endregion
        /// <summary>
        /// 导出设备价格
        /// </summary>
        /// <param name="devicePriceType"></param>
        /// <param name="selectorType"></param>
        /// <param name="isMetric"></param>
        /// <returns></returns>
        #region 导出
        public System.Data.DataTable GetSpecification(DevicePriceType devicePriceType, SelectorType selectorType, bool isMetric)
        {
            // Loads the whole selected table for export. The same query text later tells
            // UpDataDevicePrice which table the edits go back to.
            return _dbExecutor.QueryDataTable(CreateSQL(devicePriceType, selectorType, isMetric));
        }

        /// <summary>
        /// 创建查询字符串
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="selectorType"></param>
        /// <param name="isMetric"></param>
        /// <returns></returns>
        private string CreateSQL(DevicePriceType dtype, SelectorType selectorType, bool isMetric = false)
        {
            // Returns "" for outdoor selectors other than VRF and Umatch, and null for a type not
            // listed. UpDataDevicePrice stops on either value.
            switch (dtype)
            {
                case DevicePriceType.ODU:
                    if (isMetric)
                    {
                        //室外机
                        if (selectorType == SelectorType.VRF)
                        {
                            return string.Format("select * from ODUSpecificationMetric where IsDisplay<>0");
                        }
                        if (selectorType == SelectorType.Umatch)
                        {
                            return string.Format("select * from ODUSpecification_UmatchMetric");
                        }
                        // An outdoor unit with RoofTop or any other selector has no table, so the
                        // text is empty.
                        return "";
                    }
                    else
                    {
                        //室外机
                        if (selectorType == SelectorType.VRF)
                        {
                            return string.Format("select * from ODUSpecificationImperial where IsDisplay<>0");

                        }

                        if (selectorType == SelectorType.Umatch)
                        {
                            return string.Format("select * from ODUSpecification_UmatchImperial");
                        }
                        return "";
                    }

                case DevicePriceType.IDU:
                    // For indoor units, any selector other than VRF and Umatch falls through to
                    // the rooftop table, RoofTop included.
                    if (isMetric)
                    {
                        //室内机
                        if (selectorType == SelectorType.VRF)
                        {
                            return string.Format("select * from IDUSpecificationMetric where IsDisplay<>0");
                        }
                        if (selectorType == SelectorType.Umatch)
                        {
                            return string.Format("select * from IDUSpecification_UmatchMetric");
                        }
                        //查新风机

                        return string.Format("select * from RoofTopSpecificationMetric where IsDisplay<>0");

                    }
                    else
                    {
                        //室内机
                        if (selectorType == SelectorType.VRF)
                        {
                            return string.Format("select * from IDUSpecificationImperial where IsDisplay<>0");

                        }

                        if (selectorType == SelectorType.Umatch)
                        {
                            return string.Format("select * from IDUSpecification_UmatchImperial");
                        }

                        // The imperial branch makes the same fall-through to the rooftop table.
                        return string.Format("select * from RoofTopSpecificationImperial where IsDisplay<>0");

                    }
                case DevicePriceType.HBG:
                    return string.Format("select * from HW_Generator");
                case DevicePriceType.HBWT:
                    return string.Format("select * from HW_WaterTank");
                case DevicePriceType.MEU:
                    return string.Format("select * from PipingModeConverter");
                case DevicePriceType.Controller:
                    return string.Format("select * from ControllerModel where IsDisplay<>0");
                case DevicePriceType.CentralController:
                    return string.Format("select * from CentralControlNew where IsDisplay<>0");
                case DevicePriceType.Branch:
                    return string.Format("select * from PipingBranch");
                case DevicePriceType.REPipe:
                    return string.Format("select * from PipingVariable");
                case DevicePriceType.Pipe:
                    return string.Format("select * from PipingThickness");
                case DevicePriceType.EXV:
                    return string.Format("select * from EXV_Model");
                case DevicePriceType.SSV:
                    return string.Format("select * from BlockValveModel where IsDisplay<>0");
                case DevicePriceType.SA:
                    return string.Format("select * from SafetyAlarmsModel where IsDisplay<>0");
                case DevicePriceType.HBST:
                case DevicePriceType.HBWP:
                case DevicePriceType.Refrigerant:
                case DevicePriceType.PowerCord:
                case DevicePriceType.CommunicationWire:
                    // Filtered by the integer value of the type, matching the single-price lookup
                    // and the import for these types.
                    return string.Format("select * from DevicePrice where DeviceType = {0}", (int)dtype);

            }
            // Reached only for types missing from the cases above.
            return null;
        }

        /// <summary>
        /// Writes the edited prices of a DataTable loaded earlier with selectSql back to the table
        /// that query names.
        /// </summary>
        private void UpDataDevicePrice(System.Data.DataTable dataTable, string selectSql)
        {
            // A missing or empty table means nothing can have changed, so no statement is built.
            if (dataTable == null || dataTable.Rows.Count == 0) return;
            if (string.IsNullOrEmpty(selectSql)) return;

            // 从 selectSql 中提取表名
            string tableName = "";
            // Searches case-insensitively for "from " with its trailing space. For "select * from
            // IDUSpecificationMetric where IsDisplay<>0", the text after it is
            // "IDUSpecificationMetric where IsDisplay<>0"; its first space is at index 22, giving
            // "IDUSpecificationMetric".
            int fromIndex = selectSql.IndexOf("from ", System.StringComparison.OrdinalIgnoreCase);
            if (fromIndex >= 0)
            {
                // Adding 5 skips the "from " keyword and its space.
                string afterFrom = selectSql.Substring(fromIndex + 5).Trim();
                int spaceIdx = afterFrom.IndexOf(' ');
                // With no space after the name, the rest is the name: "select * from HW_Generator"
                // gives HW_Generator.
                tableName = spaceIdx >= 0 ? afterFrom.Substring(0, spaceIdx) : afterFrom;
            }
            // A query without a from clause gives no table name, so nothing is written.
            if (string.IsNullOrEmpty(tableName)) return;

            // 收集已修改的行，生成 UPDATE SQL
            var changedRows = dataTable.GetChanges(System.Data.DataRowState.Modified);
            // GetChanges with Modified returns null when no row is modified. Added or deleted rows
            // are never written, and only Price is written, whatever other columns changed.
            if (changedRows == null) return;

            var sqlList = new List<string>();
            foreach (System.Data.DataRow row in changedRows.Rows)
            {
                // ID is converted with the invariant culture. A price cell holding a string is
                // parsed culturally and a numeric cell is converted directly. A cleared cell
                // holding DBNull makes the conversion throw before any statement runs.
                string sqlstring = string.Format("update {0} set Price = {1} where ID = {2}",
                    tableName, FormatSqlNumber(row["Price"]), Convert.ToInt64(row["ID"], CultureInfo.InvariantCulture));
                sqlList.Add(sqlstring);
            }

            // All UPDATE statements are handed over together in one ExecuteInTransaction call.
            _dbExecutor.ExecuteInTransaction(sqlList);
            // Reached only after the batch call returns. If it throws, the rows stay Modified, so
            // sending the same table again repeats them.
            dataTable.AcceptChanges();
        }
        #endregion
    }
}
