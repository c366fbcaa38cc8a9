/*
 * Hands out pooled connections through a lazily cached instance resolved from
 * AppServices.Provider, passing each call straight to IDbConnectionFactory. Every connection taken
 * with GetDbConnection must come back through GiveBackDbConnection; otherwise, with the Access
 * factory, its semaphore permit stays taken.
 */
using System;
using System.Data;
using Microsoft.Extensions.DependencyInjection;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    /// <summary>
    /// 数据库连接管理类 (Access)
    /// </summary>
    public class DBConnectionHelper : IDBConnectionHelper
    {
        private static DBConnectionHelper _DBConnectionHelper;
        private readonly IDbConnectionFactory _factory;

        /// <summary>
        /// 显式DI构造函数（由DI容器调用）
        /// </summary>
        public DBConnectionHelper(IDbConnectionFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// 构造函数（私有化，外部只能通过GetInstance获取实例）
        /// </summary>
        private DBConnectionHelper() => throw new InvalidOperationException(
                "DBConnectionHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        /// <summary>
        /// 获取数据库操作类的唯一实例
        /// </summary>
        public static DBConnectionHelper GetInstance()
        {
            if (_DBConnectionHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    _DBConnectionHelper = AppServices.Provider.GetRequiredService<DBConnectionHelper>();
                }
                else
                {
                    // The private constructor throws, so without a provider GetInstance fails and
                    // nothing is cached.
                    _DBConnectionHelper = new DBConnectionHelper();
                }
            }
            return _DBConnectionHelper;
        }

        /// <summary>
        /// 获取数据库连接对象
        /// </summary>
        public IDbConnection GetDbConnection(string funcName)
        {
            return _factory.GetConnection();
        }

        /// <summary>
        /// 归还数据库连接
        /// </summary>
        public void GiveBackDbConnection(IDbConnection conn, string funcName)
        {
            _factory.ReturnConnection(conn);
        }

        /// <summary>
        /// The interface version closes the pool but keeps the cached static instance.
        /// </summary>
        void IDBConnectionHelper.CloseAll() => _factory.CloseAll();

        public static void CloseAll()
        {
            if (_DBConnectionHelper == null)
                return;
            _DBConnectionHelper._factory.CloseAll();
            // Clearing the cache makes the next GetInstance resolve again from the provider. The
            // static version does nothing when no instance was ever resolved.
            _DBConnectionHelper = null;
        }
    }
}
