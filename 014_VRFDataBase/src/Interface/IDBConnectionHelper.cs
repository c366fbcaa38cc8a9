/*
 * Declares borrowing and returning IDbConnection objects tagged with a caller function name, plus
 * closing all of them at once.
 */
using System.Data;

namespace VRFDataBase.Interface
{
    public interface IDBConnectionHelper
    {
        IDbConnection GetDbConnection(string funcName);

        void GiveBackDbConnection(IDbConnection conn, string funcName);

        void CloseAll();
    }
}
