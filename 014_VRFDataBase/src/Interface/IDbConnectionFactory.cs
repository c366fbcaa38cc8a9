using System.Data;

namespace VRFDataBase.Interface;

/// <summary>
/// 连接工厂，管理 SQLite 连接的创建与归还
/// </summary>
public interface IDbConnectionFactory
{
    IDbConnection GetConnection();
    /// <summary>
    /// Every connection from GetConnection should be returned here so it can be reused.
    /// </summary>
    void ReturnConnection(IDbConnection conn);
    void CloseAll();
}
