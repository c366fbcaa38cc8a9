/*
 * Declares a database executor that runs SQL text with optional positional parameters and maps
 * each row through a caller-supplied reader function.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VRFDataBase.Interface;

/// <summary>
/// 数据库执行器接口
/// </summary>
public interface IDbExecutor
{
    List<T> Query<T>(string sql, Func<IDataReader, T> map);
    List<T> Query<T>(string sql, Func<IDataReader, T> map, params object[] parameters);

    T QuerySingle<T>(string sql, Func<IDataReader, T> map);
    /// <summary>
    /// Takes a fallback value of the result type instead of parameters.
    /// </summary>
    T QuerySingle<T>(string sql, Func<IDataReader, T> map, T defaultValue);
    T QuerySingle<T>(string sql, Func<IDataReader, T> map, params object[] parameters);

    int Execute(string sql);
    int Execute(string sql, params object[] parameters);

    object ExecuteScalar(string sql);
    object ExecuteScalar(string sql, params object[] parameters);

    /// <summary>
    /// Returns rows as a DataTable rather than mapped objects.
    /// </summary>
    DataTable QueryDataTable(string sql);
    DataTable QueryDataTable(string sql, params object[] parameters);

    /// <summary>
    /// Takes one SQL text with a list of parameter arrays and returns an int.
    /// </summary>
    int ExecuteMultiple(string sql, List<object[]> parameterSets);
    /// <summary>
    /// Takes several SQL statements, none with parameters.
    /// </summary>
    int ExecuteInTransaction(List<string> sqls);
}
