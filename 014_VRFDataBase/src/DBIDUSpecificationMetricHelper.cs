/*
 * Loads the metric-unit specification tables and the AHUKITAdjustableCapacity table into DataTable
 * properties when an instance is built. Instances come from the dependency injection container or
 * from GetInstance, which resolves one from AppServices.Provider on first use and caches it. Every
 * query goes through ExecuteSQL. ExecuteSQL builds each DataTable row by row from the reader
 * callback of IDbExecutor.Query, instead of asking the executor for a ready-made table.
 */
namespace VRFDataBase
{
    using System;
    using System.Data;
    using Microsoft.Extensions.DependencyInjection;
    using VRFDataBase.Interface;

    public class DBIDUSpecificationMetricHelper : IDBIDUSpecificationMetricHelper
    {
        #region -- 先外部使用建構子說明解釋為什麼 Instance 是靜態物件，並且在外部建構子知道這樣的方式來獲取 --



        /// <example>
        /// 
        /// var helper =  DBIDUSpecificationHelper.GetInstance();
        /// 
        /// 解釋為什麼可以這樣：
        /// 
        /// 儘管 Instance 是一個靜態成員，但是 由於 Intance 是 DBIDUSpecificationHelper 的實例 自己型態，因此必須在初始化是，將 Instance 初始化為自己型態
        /// 這樣才能在 GetInstance() 方法中返回這個單例實例。這個模式被稱為單例模式（Singleton Pattern），其主要目的是確保一個類別只有一個實例，
        /// 並且提供全局訪問點。
        /// 
        /// 在 C# 中，將類別構造函數設為 private 的主要原因是為了 控制類別的實例化，確保該類別只能通過特定的方法來創建實例。這通常用於 實現單例模式（Singleton Pattern） 或 防止外部直接創建這個類別的實例。
        /// 
        /// 為什麼要將構造函數（Constructor）設為 private：
        /// 1. 實現單例模式（Singleton Pattern）：
        ///   單例模式 的目的是確保某個類別只有一個實例，並且提供全局訪問點。通過將構造函數設為 private，可以防止外部直接創建多個實例，而是只允許通過一個靜態方法來創建或獲取實例。 
        /// 這是一般常見的單例模式實作：
        /// 
        /// </example>
        public DBIDUSpecificationMetricHelper(IDbExecutor dbExecutor)
        {
            // Set before Init, because every query in Init goes through this executor.
            _dbExecutor = dbExecutor;
            Init();
        }

        /// <summary>
        /// Only GetInstance calls this, when no provider is set, and it always throws, so Instance
        /// stays null.
        /// </summary>
        private DBIDUSpecificationMetricHelper()
        {
            throw new InvalidOperationException("DBIDUSpecificationMetricHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        #endregion

        private static DBIDUSpecificationMetricHelper Instance = null;
        private readonly IDbExecutor _dbExecutor;


        #region >> Properties: <<

        /// <summary>
        /// IDUSpecificationMetric_VRF.
        /// </summary> 
        public DataTable IDUSpecificationMetric_VRF { get; set; }

        /// <summary>
        /// IDUSpecificationMetric_Umatch.
        /// </summary> 
        public DataTable IDUSpecificationMetric_Umatch { get; set; }


        /// <summary>
        /// IDUSpecificationMetric_RoofTop.
        /// </summary> 
        public DataTable IDUSpecificationMetric_RoofTop { get; set; }


        /// <summary>
        /// AHUKITAdjustableCapacity.
        /// </summary> 
        public DataTable AHUKITAdjustableCapacity { get; set; }

        #endregion



        public static DBIDUSpecificationMetricHelper GetInstance()
        {
            if (Instance == null)
            {
                // The container-built object has already run Init in its public constructor. The
                // result is cached, so later calls skip the provider.
                if (AppServices.Provider != null)
                {
                    Instance =
                        AppServices.Provider.GetRequiredService<DBIDUSpecificationMetricHelper>();
                }
                else
                {
                    Instance = new DBIDUSpecificationMetricHelper();
                }
            }
            return Instance;

        }


        #region >> Init <<

        /// <summary>
        /// Init.
        /// </summary> 
        private void Init()
        {
            // The three specification tables load first, then AHUKITAdjustableCapacity. If an
            // earlier query throws, the later tables are never loaded.
            GetIDUSpecificationMetric();
            GetAHUKITAdjustableCapacity();
        }

        #endregion

        #region >> GetIDUSpecificationMetric <<

        /// <summary>
        /// GetIDUSpecificationMetric.
        /// </summary> 
        private void GetIDUSpecificationMetric()
        {
            string sql = string.Empty;

            // Each case runs exactly once in order 0, 1, 2, giving three sequential queries.
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        sql = "SELECT * from IDUSpecificationMetric";
                        IDUSpecificationMetric_VRF = ExecuteSQL(sql);
                        break;
                    case 1:
                        sql = "SELECT * from IDUSpecification_UmatchMetric";
                        IDUSpecificationMetric_Umatch = ExecuteSQL(sql);
                        break;
                    case 2:
                        sql = "SELECT * from RoofTopSpecificationMetric";
                        IDUSpecificationMetric_RoofTop = ExecuteSQL(sql);
                        break;
                }
            }
        }

        #endregion

        #region >> GetAHUKITAdjustableCapacity <<

        /// <summary>
        /// GetAHUKITAdjustableCapacity.
        /// </summary> 
        private void GetAHUKITAdjustableCapacity()
        {

            string sql = "SELECT * from AHUKITAdjustableCapacity";
            AHUKITAdjustableCapacity = ExecuteSQL(sql);

        }

        #endregion


        /// <summary>
        /// Copies the query result into a new DataTable through the per-row callback. If the
        /// callback is never invoked, the table comes back with no columns and no rows.
        /// </summary>
        private DataTable ExecuteSQL(string sql)
        {
            DataTable dt = new DataTable();
            bool schemaCreated = false;

            _dbExecutor.Query<int>(sql, reader =>
            {
                // Columns are taken from the reader on the first callback only. For example, a
                // reader with fields Model (string) and Capacity (double) yields two typed
                // columns, and later rows reuse them.
                if (!schemaCreated)
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    schemaCreated = true;
                }
                // GetValues fills the array by column ordinal, which matches the column order
                // added above, so each row's values line up with its columns.
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                dt.Rows.Add(values);
                // The int result is only a placeholder for Query's generic signature; the row has
                // already been stored in dt.
                return 0;
            });

            return dt;
        }


    }

}
