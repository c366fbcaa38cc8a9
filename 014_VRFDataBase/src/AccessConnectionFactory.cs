/*
 * Keeps fifteen open OleDb connections to the Access file and lends them out one at a time. A
 * SemaphoreSlim counts free permits and the ConcurrentQueue holds idle connections. GetConnection
 * takes a permit and then dequeues; ReturnConnection enqueues and then releases, so callers block
 * once all fifteen are out. CloseAll drains and disposes the queue and restores the permits to the
 * full count.
 */
using System.Collections.Concurrent;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using VRFCommon.Helper;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    /// <summary>
    /// Access 连接池工厂
    /// </summary>
    public class AccessConnectionFactory : IDbConnectionFactory
    {
        private readonly string _connectionString;
        private readonly ConcurrentQueue<IDbConnection> _pool = new ConcurrentQueue<IDbConnection>();
        private readonly SemaphoreSlim _semaphore;
        private const int PoolSize = 15;

        public AccessConnectionFactory()
        {
            _connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                               + AppDataPathHelper.GetDatabaseFilePath()
                               + ";Persist Security Info=False;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;OLE DB Services=-1;";

            // Semaphore 阻塞池
            _semaphore = new SemaphoreSlim(PoolSize, PoolSize);

            // All connections are opened up front, so a database file that cannot be opened makes
            // the constructor throw.
            for (int i = 0; i < PoolSize; i++)
            {
                var conn = new OleDbConnection(_connectionString);
                conn.Open();
                _pool.Enqueue(conn);
            }
        }

        public IDbConnection GetConnection()
        {
            // 阻塞等待直到获取到许可
            _semaphore.Wait();

            // A free semaphore slot is meant to imply a queued connection; once CloseAll has
            // emptied the queue, a new connection is opened in its place under the permit taken.
            _pool.TryDequeue(out var conn);
            if (conn == null)
            {
                conn = new OleDbConnection(_connectionString);
                try { conn.Open(); }
                catch { conn.Dispose(); _semaphore.Release(); throw; }
            }
            // A dequeued connection that is no longer open is reopened before use. If reopening
            // fails, the connection goes back to the queue and its permit is released before the
            // exception propagates.
            if (conn != null && conn.State != ConnectionState.Open)
            {
                try { conn.Close(); } catch { }
                try { conn.Open(); } catch { _pool.Enqueue(conn); _semaphore.Release(); throw; }
            }
            return conn;
        }

        public void ReturnConnection(IDbConnection conn)
        {
            if (conn == null) return;
            _pool.Enqueue(conn);
            // A release past the maximum of fifteen throws SemaphoreFullException, which is
            // swallowed. For example, a connection returned after CloseAll has already restored
            // every permit is still queued.
            try { _semaphore.Release(); }
            catch (SemaphoreFullException) { }
        }

        public void CloseAll()
        {
            while (_pool.TryDequeue(out var conn))
            {
                try { conn.Close(); } catch { }
                try { conn.Dispose(); } catch { }
            }
            // 释放缺失的 Semaphore 许可
            int missing = PoolSize - _semaphore.CurrentCount;
            if (missing > 0) _semaphore.Release(missing);
        }
    }
}
