/*
 * Checks the IDbExecutor resolved from the shared AppServices provider. Positional ? parameters
 * bind in argument order for every query shape, failures come back as empty or -1 results instead
 * of exceptions, and a transaction that hits a failing statement keeps none of its statements.
 */
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using VRFDataBase.Interface;
using Xunit;

namespace VRFDataBase.Tests
{
    [Collection("DataLayer")]
    public class SQLiteDbExecutorTests
    {
        private readonly IDbExecutor _db = AppServices.Provider.GetRequiredService<IDbExecutor>();

        [Fact]
        public void PositionalParametersBindInOrder()
        {
            Assert.Equal(new[] { "a-b-c" }, _db.Query("select ? || '-' || ? || '-' || ?", r => r.GetString(0), "a", "b", "c"));
            Assert.Equal("x|y", _db.QuerySingle("select ? || '|' || ?", r => r.GetString(0), "x", "y"));
            // SQLite returns integer arithmetic as a 64-bit value, hence 5L rather than 5.
            Assert.Equal(5L, _db.ExecuteScalar("select ? + ?", 2, 3));
            Assert.Equal(1, _db.QueryDataTable("select ? as A, ? as B", 1, 2).Rows.Count);
        }

        [Fact]
        public void FailuresAreLoggedNotThrown_AndTransactionRollsBackWhole()
        {
            Assert.Empty(_db.Query("select * from NoSuchTable", r => r.GetString(0)));
            Assert.Equal(-1, _db.Execute("insert into NoSuchTable values (?)", 1));

            _db.Execute("create table if not exists TxProbe (X integer)");
            // The table can survive from an earlier run, so it is emptied before counting.
            _db.Execute("delete from TxProbe");
            // The first insert would succeed and the second fails. The count of 0 below shows the
            // first was rolled back as well.
            _db.ExecuteInTransaction(new List<string> { "insert into TxProbe values (1)", "insert into NoSuchTable values (1)" });
            Assert.Equal(0L, _db.ExecuteScalar("select count(*) from TxProbe"));

            // The statement runs once per parameter array and returns 2 for the two rows. Their
            // sum, 1 + 2, is 3.
            Assert.Equal(2, _db.ExecuteMultiple("insert into TxProbe values (?)", new List<object[]> { new object[] { 1 }, new object[] { 2 } }));
            Assert.Equal(3L, _db.ExecuteScalar("select sum(X) from TxProbe"));
        }
    }
}
