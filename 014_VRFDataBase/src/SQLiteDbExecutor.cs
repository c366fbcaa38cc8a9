/*
 * Gives the database layer pooled access to one SQLite file. SQLiteConnectionFactory opens fifteen
 * connections in WAL mode up front and hands them out under a semaphore, so at most fifteen are
 * borrowed at once and further callers block until one is returned. SQLiteDbExecutor borrows one
 * connection per call, runs a query, command, scalar, table fill, batch or transaction on it, and
 * returns the connection in a finally block. Errors inside those try blocks are logged and turned
 * into a fallback value, but a failure while getting the connection reaches the caller.
 */
using VRFDataBase.Interface;
using VRFCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using VRFCommon.Helper;
namespace VRFDataBase
{
    public class SQLiteConnectionFactory : IDbConnectionFactory
    {
        private readonly string _connectionString;
        private const int PoolSize = 15;
        /// <summary>
        /// Holds only idle connections; a borrowed connection is absent from the queue until it is
        /// returned.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentQueue<IDbConnection> _pool
            = new System.Collections.Concurrent.ConcurrentQueue<IDbConnection>();
        /// <summary>
        /// The semaphore starts with one permit per pooled connection. Each GetConnection takes a
        /// permit and each ReturnConnection gives one back, so the free permits track how many
        /// connections are not out.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(PoolSize, PoolSize);

        public SQLiteConnectionFactory()
        {
            // The path comes from AppDataPathHelper, and every pooled connection and any
            // replacement opened later use this same string.
            _connectionString = $"Data Source={AppDataPathHelper.GetSqliteFilePath()};Version=3;";

            // All fifteen connections are opened and set to WAL here, so a file that cannot be
            // opened fails the constructor rather than the first query.
            for (int i = 0; i < PoolSize; i++)
            {
                var conn = new SQLiteConnection(_connectionString);
                conn.Open();
                // WAL: 읽기/쓰기 동시 가능
                using (var cmd = new SQLiteCommand("PRAGMA journal_mode=WAL;", conn))
                    cmd.ExecuteNonQuery();
                _pool.Enqueue(conn);
            }
        }

        public IDbConnection GetConnection()
        {
            // Blocks with no timeout while all fifteen permits are taken, until another caller
            // returns a connection.
            _semaphore.Wait();
            // Once CloseAll has emptied the queue, the dequeue finds nothing and a new connection
            // is opened in its place under the permit that was taken.
            _pool.TryDequeue(out var conn);
            if (conn == null)
            {
                conn = new SQLiteConnection(_connectionString);
                // If opening the replacement fails, the permit is released before rethrowing, so a
                // failed call does not reduce how many connections can be handed out.
                try { conn.Open(); }
                catch { conn.Dispose(); _semaphore.Release(); throw; }
            }
            // 연결 끊김 감지 → 재생성
            if (conn != null && conn.State != ConnectionState.Open)
            {
                try { conn.Close(); } catch { }
                // A failed reopen puts the connection back in the queue and releases the permit,
                // so the pool keeps its size and a later call tries that connection again.
                try { conn.Open(); }
                catch { _pool.Enqueue(conn); _semaphore.Release(); throw; }
            }
            return conn;
        }

        public void ReturnConnection(IDbConnection conn)
        {
            // A null is ignored and releases no permit.
            if (conn == null) return;
            _pool.Enqueue(conn);
            // A release past the maximum of fifteen throws SemaphoreFullException, which is
            // ignored. This happens when a connection borrowed before CloseAll is returned after
            // it, because CloseAll has already restored the full count.
            try { _semaphore.Release(); }
            catch (SemaphoreFullException) { }
        }

        public void CloseAll()
        {
            // Only idle connections are closed. Connections borrowed at this moment stay open and
            // rejoin the queue when they are returned.
            while (_pool.TryDequeue(out var conn))
            {
                try { conn.Close(); } catch { }
                try { conn.Dispose(); } catch { }
            }
            // 세마포어 초기화 (재시작 대비)
            int released = PoolSize - _semaphore.CurrentCount;
            if (released > 0) _semaphore.Release(released);
        }
    }
    public class SQLiteDbExecutor : IDbExecutor
    {
        private readonly IDbConnectionFactory _factory;

        /// <summary>
        /// Each method casts the borrowed connection to SQLiteConnection, so the factory must hand
        /// out that type. A failed cast falls into the method's catch and is logged.
        /// </summary>
        public SQLiteDbExecutor(IDbConnectionFactory factory)
        {
            _factory = factory;
        }

        #region 쿼리
        public List<T> Query<T>(string sql, Func<IDataReader, T> map)
        {
            var result = new List<T>();
            // GetConnection sits outside the try, so a failure here reaches the caller and no
            // ReturnConnection runs.
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) result.Add(map(reader));
            }
            catch (Exception ex)
            { VRFHelper.Logger.Log(LogType.Error, ex); }
            finally
            { _factory.ReturnConnection(conn); }
            // Rows are added as they are read, so an error partway through the read returns the
            // rows mapped before it rather than an empty list.
            return result;
        }

        /// <summary>
        /// 파라미터 순서대로 ? 에 바인딩됨
        /// </summary>
        public List<T> Query<T>(string sql, Func<IDataReader, T> map, params object[] parameters)
        {
            var result = new List<T>();
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(null, p);
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read()) result.Add(map(reader));
                }
            }
            catch (Exception ex)
            { VRFHelper.Logger.Log(LogType.Error, ex); }
            finally
            { _factory.ReturnConnection(conn); }
            // As with the overload without parameters, rows read before an error are still
            // returned.
            return result;
        }

        /// <summary>
        /// Only the first row is mapped, and any later rows are not read. defaultValue is returned
        /// both for an empty result and on error.
        /// </summary>
        public T QuerySingle<T>(string sql, Func<IDataReader, T> map, T defaultValue)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                using (var reader = cmd.ExecuteReader())
                    return reader.Read() ? map(reader) : defaultValue;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return defaultValue;
            }
            finally
            { _factory.ReturnConnection(conn); }
        }

        /// <summary>
        /// Returns default(T) when there is no row or when an error occurs.
        /// </summary>
        public T QuerySingle<T>(string sql, Func<IDataReader, T> map)
        => QuerySingle(sql, map, default(T));

        /// <summary>
        /// A call such as QuerySingle(sql, map, 5) with T as int binds to the defaultValue
        /// overload, because an argument of type T matches it exactly. To use a single value as a
        /// query parameter, pass it inside an object array.
        /// </summary>
        public T QuerySingle<T>(string sql, Func<IDataReader, T> map, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(null, p);
                    using (var reader = cmd.ExecuteReader())
                        return reader.Read() ? map(reader) : default(T);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // Unlike the overload with a defaultValue, this one has no caller-chosen fallback.
                return default(T);
            }
            finally
            { _factory.ReturnConnection(conn); }
        }
        #endregion
        #region 실행
        /// <summary>
        /// 단순 Execute
        /// </summary>
        public int Execute(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                    return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // The error is not rethrown, so callers learn of it only through this -1.
                return -1;
            }
            finally
            { _factory.ReturnConnection(conn); }
        }

        public int Execute(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(null, p);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return -1;
            }
            finally
            { _factory.ReturnConnection(conn); }
        }

        public object ExecuteScalar(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                    return cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // Because ExecuteScalar also yields null for an empty result set, a null here does
                // not by itself show that an error occurred.
                return null;
            }
            finally
            { _factory.ReturnConnection(conn); }
        }
        #endregion
        #region ExecuteScalar
        public object ExecuteScalar(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(null, p);
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return null;
            }
            finally
            { _factory.ReturnConnection(conn); }
        }
        #endregion
        #region DataTable
        public DataTable QueryDataTable(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                using (var adapter = new SQLiteDataAdapter(cmd))
                {
                    var dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // The fallback table has no columns, while a successful query with no rows still
                // carries its column schema from Fill.
                return new DataTable();
            }
            finally
            { _factory.ReturnConnection(conn); }
        }

        /// <summary>
        /// 파라미터 DataTable
        /// </summary>
        public DataTable QueryDataTable(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(null, p);
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        var dt = new DataTable();
                        adapter.Fill(dt);
                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return new DataTable();
            }
            finally
            { _factory.ReturnConnection(conn); }
        }
        #endregion
        #region 대량삽입
        /// <summary>
        /// 대량 INSERT — 연결 1개 공유
        /// </summary>
        public int ExecuteMultiple(string sql, List<object[]> parameterSets)
        {
            // Every set runs on one connection and one reused command.
            var conn = _factory.GetConnection();
            int total = 0;
            try
            {
                using (var cmd = new SQLiteCommand(sql, (SQLiteConnection)conn))
                {
                    foreach (var ps in parameterSets)
                    {
                        // Parameters are cleared before each set so that values from the previous
                        // set do not carry over.
                        cmd.Parameters.Clear();
                        foreach (var p in ps)
                            cmd.Parameters.AddWithValue(null, p);
                        // Each set runs as its own statement outside any transaction, so when one
                        // fails, rows written by earlier sets stay and the remaining sets are
                        // skipped.
                        total += cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            { _factory.ReturnConnection(conn); }
            // The total counts only sets that ran before an error; for example, three single-row
            // inserts with the third failing return 2.
            return total;
        }

        /// <summary>
        /// 트랜잭션 내 다중 SQL 실행. 중간 실패 시 전체 롤백.
        /// </summary>
        public int ExecuteInTransaction(List<string> sqls)
        {
            // A null or empty list returns 0 without borrowing a connection.
            if (sqls == null || sqls.Count == 0) return 0;
            var conn = _factory.GetConnection();
            int total = 0;
            IDbTransaction tx = null;
            try
            {
                // Every statement runs on the one borrowed connection under this transaction, so a
                // failure in any of them undoes those before it.
                tx = conn.BeginTransaction();
                foreach (var sql in sqls)
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tx;
                        cmd.CommandText = sql;
                        total += cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
            }
            catch (Exception ex)
            {
                // After a rollback, -1 is returned so the caller can tell that no rows were kept.
                tx?.Rollback();
                total = -1;
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                // Disposal and the return to the pool happen whether the commit succeeded or the
                // rollback ran.
                tx?.Dispose();
                _factory.ReturnConnection(conn);
            }
            return total;
        }
        #endregion
    }
}
