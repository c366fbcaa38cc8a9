/*
 * Exposes the imperial outdoor-unit specification tables as two DataTable properties, which are
 * filled once when an instance is built from an injected executor. GetInstance keeps one shared
 * instance in a static field and takes it from AppServices.Provider on the first call. If no
 * provider is set, the private constructor runs instead and throws, so the provider must exist
 * before the first GetInstance call.
 */
using System;
using System.Data;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;

namespace VRFDataBase
{
    public partial class DBODUSpecificationImperialHelper : Interface.IDBODUSpecificationImperialHelper
    {
        /// <summary>
        /// GetInstance sets this field once. It stays null while the provider is missing, because
        /// the fallback constructor throws before anything is assigned.
        /// </summary>
        private static DBODUSpecificationImperialHelper Instance;
        private readonly Interface.IDbExecutor _dbExecutor;

        public DataTable ODUSpecificationImperical_VRF { get; set; }
        public DataTable ODUSpecificationImperical_Umatch { get; set; }

        public DBODUSpecificationImperialHelper(Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            // The executor is stored first because the table load queries through it. Both tables
            // are therefore ready before the instance can be used.
            GetODUSpecificationImperical();
        }

        // Backward compat: resolve via DI (AppServices.Provider must be set)
        private DBODUSpecificationImperialHelper()
        {
            throw new InvalidOperationException("DBODUSpecificationImperialHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        public static DBODUSpecificationImperialHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBODUSpecificationImperialHelper>();
                }
                else
                {
                    Instance = new DBODUSpecificationImperialHelper();
                }
            }
            return Instance;
        }
    }
}
