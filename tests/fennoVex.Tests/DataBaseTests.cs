/*
 * Queries the program's Access database through the database class: binding of parameters by
 * position, range lookups, capacity selection, number formatting under a comma culture, and
 * writing an edited room load and resetting it. The tests read and write the database file beside
 * the test binaries, so the working folder is moved there before each one.
 */
using System;
using System.Data;
using System.Linq;
using fennoVex.ADO;
using Xunit;

namespace fennoVex.Tests
{
    // database.cs opens "DataBase.mdb" relative to the working folder, as the program does from its own folder.
    public class DataBaseTests
    {
        public DataBaseTests()
        {
            // Runs before every test, because the database class opens its file by a relative
            // path.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void TwoQuestionMarksBindByPosition()
        {
            // The two string arguments fill two question-mark parameters in order; swapped, as
            // below, the same query matches no row.
            DataSet ds = new database().getAccessadjust(0, "35", "0.5");

            Assert.Single(ds.Tables[0].Rows);
            Assert.Equal(1.0, double.Parse((string)ds.Tables[0].Rows[0]["InDBT_27"]), 3);
            Assert.Empty(new database().getAccessadjust(0, "0.5", "35").Tables[0].Rows);
        }

        [Fact]
        public void RangeLookupMatchesMinExclusiveMaxInclusive()
        {
            var con = database.getOleDbConnection();

            // 12000 lies on a range's upper bound and is taken by that range, while 12500 falls
            // into the next one, whose two rows both carry a 12.7 gas pipe.
            DataTable upTo12 = database.getStaticAccess(con, 11, "12000").Tables[0];
            DataTable above12 = database.getStaticAccess(con, 11, "12500").Tables[0];

            Assert.All(upTo12.Rows.Cast<DataRow>(), r => Assert.Equal("6.35", r["液管管径毫米"]));
            Assert.All(above12.Rows.Cast<DataRow>(), r => Assert.Equal("12.7", r["气管管径毫米"]));
            Assert.Equal(2, above12.Rows.Count);
        }

        [Fact]
        public void ModelByTypeAndCapacityPicksUnitsAtOrAboveTheLoad()
        {
            // Wall-mounted units of capacity 12 and above come back in ascending order, starting
            // with the 12 unit itself.
            DataTable t = database.getmodelRongliang(4, "Wall-mounted", 12).Tables[0];

            Assert.Equal(new[] { "VWM12A", "VWM18A", "VWM24A" }, t.Rows.Cast<DataRow>().Select(r => (string)r["内机型号"]).ToArray());
            Assert.Equal(12.0, (double)t.Rows[0]["制冷量英制"]);
        }

        [Fact]
        public void FractionalValuesReachTheSqlWithAPointUnderACommaCulture()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE, a double formatted with the current culture reads "2,5"; the queries
            // below must still match on 2.5 and 0.9375, and the old culture is restored in
            // finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // Indoor units above 2.5 kW, and the module charge of a 96 unit at a 0.9375 capacity ratio.
                DataTable above = new database().getAccessxu(11, 2.5).Tables[0];
                Assert.NotEmpty(above.Rows);
                Assert.All(above.Rows.Cast<DataRow>(), r => Assert.True((double)r["制冷量国际制"] > 2.5));
                DataTable charge = database.getCoolanBOfHeatRecovery(database.getOleDbConnection(), 96, 0.9375, 8).Tables[0];
                Assert.Equal(1.5, (double)charge.Rows.Cast<DataRow>().Single()["Refrigerant_Charging_B_Kg"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EditedRoomLoadIsWrittenAndResetFromTheDefault()
        {
            // Writes 175 as the edited cooling load of the office room found by its English name,
            // then reads it back through a second lookup.
            database.getcoolLoad("175", "Research or Office", "冷负荷指标编辑");
            Assert.Equal("175", new database().getAccess(2, "科研、办公").Tables[0].Rows[0]["冷负荷指标编辑"]);

            DataRow room = database.getuser(1).Tables[0].Select("建筑类型及房间名称英语 = 'Research or Office'")[0];
            // Resetting takes the room's default load from getuser(1) and writes it over the
            // edited value; for this room the default is 120.
            database.getcoolLoad(room["冷负荷指标"].ToString(), room["建筑类型及房间名称英语"].ToString(), "冷负荷指标编辑");
            Assert.Equal("120", new database().getAccess(9, "Research or Office").Tables[0].Rows[0]["冷负荷指标编辑"]);
        }
    }
}
