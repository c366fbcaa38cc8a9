/*
 * Runs SQL against the pooled Access connections and turns any failure into a logged error plus a
 * fallback value. Every method takes a connection from the factory, casts it to OleDbConnection,
 * runs one command or a batch, and hands the connection back in finally, so the factory must
 * supply OleDb connections. Parameters are bound by position with the '?' marker, so values must
 * follow the order of the placeholders in the SQL. Fallbacks are an empty list, default(T) or a
 * caller-given value, -1, null, or an empty DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VRFCommon;
using VRFDataBase;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    /// <summary>
    /// Access 数据库执行器 (底层兼容 OleDb 语法)
    /// </summary>
    public class AccessDbExecutor : IDbExecutor
    {
        /// <summary>
        /// Source of connections; each method pairs one GetConnection with one ReturnConnection.
        /// </summary>
        private readonly IDbConnectionFactory _factory;

        public AccessDbExecutor(IDbConnectionFactory factory)
        {
            _factory = factory;
        }

        // ==================== 查询 ====================

        public List<T> Query<T>(string sql, Func<IDataReader, T> map)
        {
            var result = new List<T>();
            // GetConnection sits before the try, so a failure to obtain a connection reaches the
            // caller unlogged, and nothing is handed back to the pool.
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(map(reader));
                }
            }
            catch (Exception ex)
            {
                // Rows mapped before a failure stay in result, so a query that fails midway
                // returns a partial list rather than an empty one.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
            return result;
        }

        public List<T> Query<T>(string sql, Func<IDataReader, T> map, params object[] parameters)
        {
            var result = new List<T>();
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    // OleDb ignores the parameter name and binds by position, so each value fills
                    // the next '?' in the SQL.
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue("?", p);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            result.Add(map(reader));
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
            return result;
        }

        public T QuerySingle<T>(string sql, Func<IDataReader, T> map, T defaultValue)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                using (var reader = cmd.ExecuteReader())
                {
                    // Only the first row is mapped and any further rows are ignored. No row gives
                    // defaultValue, which is the same value returned when the query throws.
                    if (reader.Read())
                        return map(reader);
                    return defaultValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return defaultValue;
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        public T QuerySingle<T>(string sql, Func<IDataReader, T> map)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                        return map(reader);
                    // With no row, or on failure, the result is default(T): for example 0 for
                    // double and null for reference types.
                    return default(T);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return default(T);
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Parameterized form of the single-row read; it too returns default(T) when nothing
        /// matches or the query fails.
        /// </summary>
        public T QuerySingle<T>(string sql, Func<IDataReader, T> map, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue("?", p);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            return map(reader);
                        return default(T);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return default(T);
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        // ==================== 执行 ====================

        public int Execute(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // -1 marks a logged failure; on success the row count from ExecuteNonQuery is
                // returned.
                return -1;
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        public int Execute(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue("?", p);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return -1;
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        public object ExecuteScalar(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    // ExecuteScalar yields the first column of the first row; null here also
                    // stands for a logged failure.
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return null;
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        public object ExecuteScalar(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue("?", p);
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return null;
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Loads the whole result set into a DataTable whose columns come from the query.
        /// </summary>
        public DataTable QueryDataTable(string sql)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                using (var adapter = new OleDbDataAdapter(cmd))
                {
                    var dt = new DataTable();
                    // Fill does not open or close the connection itself because the command's
                    // connection is already open, so the connection stays open for return to the
                    // pool.
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return new DataTable();
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
        }

        public DataTable QueryDataTable(string sql, params object[] parameters)
        {
            var conn = _factory.GetConnection();
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue("?", p);
                    using (var adapter = new OleDbDataAdapter(cmd))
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
            {
                _factory.ReturnConnection(conn);
            }
        }

        // ==================== 批量 ====================

        public int ExecuteMultiple(string sql, List<object[]> parameterSets)
        {
            var conn = _factory.GetConnection();
            int total = 0;
            try
            {
                using (var cmd = new OleDbCommand(sql, (OleDbConnection)conn))
                {
                    foreach (var set in parameterSets)
                    {
                        // One command is reused for every set, so the previous set's parameters
                        // are cleared before the next set is bound.
                        cmd.Parameters.Clear();
                        foreach (var p in set)
                            cmd.Parameters.AddWithValue("?", p);
                        // Sets run without a transaction. If the third of three sets fails after
                        // the first two affected one row each, those two stay applied and 2 is
                        // returned.
                        total += cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                _factory.ReturnConnection(conn);
            }
            return total;
        }

        // ==================== 事务 ====================

        public int ExecuteInTransaction(List<string> sqls)
        {
            // A null or empty list returns 0 without touching the pool.
            if (sqls == null || sqls.Count == 0) return 0;
            var conn = _factory.GetConnection();
            int totalAffected = 0;
            IDbTransaction transaction = null;
            try
            {
                // If BeginTransaction throws, transaction stays null, and the rollback and dispose
                // below are skipped.
                transaction = conn.BeginTransaction();
                foreach (var sql in sqls)
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // OleDb requires a command on a connection with a pending transaction to
                        // carry that transaction, so each command is bound to it.
                        cmd.Transaction = transaction;
                        cmd.CommandText = sql;
                        // Counts add up across statements; for example, 2 and then 3 affected rows
                        // give 5 once Commit succeeds.
                        totalAffected += cmd.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // After a rollback, -1 is returned, since nothing was committed.
                totalAffected = -1;
                transaction?.Rollback();
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                // The transaction object is disposed before its connection goes back to the pool
                // for the next caller.
                transaction?.Dispose();
                _factory.ReturnConnection(conn);
            }
            return totalAffected;
        }
    }
}
