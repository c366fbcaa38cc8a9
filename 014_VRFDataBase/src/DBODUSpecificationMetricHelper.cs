/*
 * Loads two ODU specification tables into public DataTable properties when the object is built:
 * one from ODUSpecificationMetric and one from ODUSpecification_UmatchMetric, both through the
 * injected IDbExecutor. ExecuteSQL takes the column names and types from the first row the reader
 * callback sees, then appends every row's values in column order. GetInstance caches one static
 * instance, resolved from AppServices.Provider; when there is no provider, the private constructor
 * throws.
 */
namespace VRFDataBase
{
    using System;
    using System.Data;

    using Microsoft.Extensions.DependencyInjection;

    using VRFDataBase.Interface;

    /// <summary>
    /// 公制业务管理
    /// </summary>
    public class DBODUSpecificationMetricHelper : IDBODUSpecificationMetricHelper
    {
        /// <summary>
        /// Used by ExecuteSQL, which runs only from the constructor path.
        /// </summary>
        private readonly IDbExecutor _dbExecutor;
        #region 单例--重要
        /// <summary>
        /// Set on the first GetInstance call and returned unchanged afterwards.
        /// </summary>
        private static DBODUSpecificationMetricHelper Instance = null;
        #endregion

        //室外机规格属性数据表
        public DataTable ODUSpecificationMetric_VRF { get; set; }
        public DataTable ODUSpecificationMetric_Umatch { get; set; }

        // DI 构造函数
        public DBODUSpecificationMetricHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            // Both queries run here, so resolving this service from the container already reads
            // the database.
            GetODUSpecificationMetric();
        }

        // 无参构造函数：若 Provider 未初始化则抛异常，避免循环依赖
        private DBODUSpecificationMetricHelper()
        {
            // Reached only from GetInstance when AppServices.Provider is null, so calling
            // GetInstance before the provider exists fails instead of returning an empty helper.
            throw new InvalidOperationException(
                "DBODUSpecificationMetricHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        public static DBODUSpecificationMetricHelper GetInstance()
        {
            if (Instance == null)
            {
                // AddVrfHelpers registers the concrete type as a forward to the interface
                // singleton, so this is the same object the container hands out for
                // IDBODUSpecificationMetricHelper.
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBODUSpecificationMetricHelper>();
                else
                    Instance = new DBODUSpecificationMetricHelper();
            }
            return Instance;
        }

        private void GetODUSpecificationMetric()
        {
            string SQLStr = string.Empty;

            #region 数据查询
            // The loop runs for i = 0 and i = 1, one query each; the default branch is never
            // taken.
            int i = 0;
            do
            {
                switch (i)
                {
                    case 0:
                        SQLStr = "SELECT * from ODUSpecificationMetric";
                        ODUSpecificationMetric_VRF = ExecuteSQL(SQLStr);
                        break;
                    case 1:
                        SQLStr = "SELECT * from ODUSpecification_UmatchMetric";
                        ODUSpecificationMetric_Umatch = ExecuteSQL(SQLStr);
                        break;
                    default:
                        break;
                }
                i++;
            }
            while (i < 2);
            #endregion
        }

        /// <summary>
        /// 执行SQl
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private DataTable ExecuteSQL(string sql)
        {
            DataTable dt = new DataTable();
            // The schema is built lazily inside the callback, so a query that returns no rows
            // yields a DataTable with no columns at all, not just no rows.
            bool schemaCreated = false;
            _dbExecutor.Query(sql, reader =>
            {
                if (!schemaCreated)
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    schemaCreated = true;
                }
                // A fresh array per row, filled by GetValues in field order, which matches the
                // order the columns were added.
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                dt.Rows.Add(values);
                return 0; // dummy, not used
            });
            return dt;
        }
    }
}
