/*
 * Loads three imperial-unit specification tables into DataTable properties through the injected
 * IDbExecutor as soon as an instance is built. Callers get an instance from the dependency
 * injection container, or from GetInstance, which resolves one from AppServices.Provider on first
 * use and then returns that cached object. The tables are read once, at construction.
 */
namespace VRFDataBase
{
    using System;
    using System.Data;
    using Microsoft.Extensions.DependencyInjection;
    using VRFDataBase.Interface;
    public class DBIDUSpecificationImperialHelper : IDBIDUSpecificationImperialHelper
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
        public DBIDUSpecificationImperialHelper(IDbExecutor dbExecutor)
        {
            // The executor must be set before the load runs, because every query goes through it;
            // a query exception propagates out of this constructor and no instance is produced.
            _dbExecutor = dbExecutor;
            GetIDUSpecificationImperialData();
        }

        /// <summary>
        /// Reached only from GetInstance when no provider is set, and it always throws, so no
        /// instance without an executor can exist.
        /// </summary>
        private DBIDUSpecificationImperialHelper()
        {
            throw new InvalidOperationException("DBIDUSpecificationImperialHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        #endregion

        private static DBIDUSpecificationImperialHelper Instance = null;
        private readonly IDbExecutor _dbExecutor;

        #region >> Properties: <<

        /// <summary>
        /// IDUSpecificationImperial_VRF.
        /// </summary> 
        public DataTable IDUSpecificationImperial_VRF { get; set; }

        /// <summary>
        /// IDUSpecificationImperial_Umatch.
        /// </summary> 
        public DataTable IDUSpecificationImperial_Umatch { get; set; }


        /// <summary>
        /// IDUSpecificationImperial_RoofTop.
        /// </summary> 
        public DataTable IDUSpecificationImperial_RoofTop { get; set; }



        #endregion


        public static DBIDUSpecificationImperialHelper GetInstance()
        {
            if (Instance == null)
            {
                // With a provider, the container builds the object through the public constructor,
                // which already loads the tables, and GetRequiredService throws if the type is not
                // registered. Without one, the private constructor throws
                // InvalidOperationException, so Instance stays null and the next call tries again.
                if (AppServices.Provider != null)
                {
                    Instance =
                        AppServices.Provider.GetRequiredService<DBIDUSpecificationImperialHelper>();
                }
                else
                {
                    Instance = new DBIDUSpecificationImperialHelper();
                }
            }
            return Instance;

        }


        #region >> GetIDUSpecificationImperialData <<

        /// <summary>
        /// GetIDUSpecificationImperialData.
        /// </summary> 
        private void GetIDUSpecificationImperialData()
        {
            string sql = string.Empty;

            // Cases 0, 1 and 2 each run once in that order, which is the same as three sequential
            // queries (VRF, Umatch, RoofTop); if one fails, the tables after it stay null.
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        sql = "SELECT * from IDUSpecificationImperial";
                        IDUSpecificationImperial_VRF = _dbExecutor.QueryDataTable(sql);
                        break;
                    case 1:
                        sql = "SELECT * from IDUSpecification_UmatchImperial";
                        IDUSpecificationImperial_Umatch = _dbExecutor.QueryDataTable(sql);
                        break;
                    case 2:
                        sql = "SELECT * from RoofTopSpecificationImperial";
                        IDUSpecificationImperial_RoofTop = _dbExecutor.QueryDataTable(sql);
                        break;

                }
            }
        }


        #endregion
    }
}
