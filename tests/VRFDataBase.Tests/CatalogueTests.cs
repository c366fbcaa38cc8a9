/*
 * Tests for the data layer, run against the seed database: area names, the indoor and outdoor
 * series of an area with their units, the series cache kept per area and frequency, coefficient
 * lookups, device price updates and imports, and the controller plan. Each helper is reached
 * through its static GetInstance or Init, as the program reaches it. Raw SQL through the
 * IDbExecutor picks test rows or sets prices directly. Several tests write to the database, and
 * the DataLayer collection keeps them apart from the other tests that use it.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFDataBase.Interface;
using VRFModel.Enum;
using Xunit;

namespace VRFDataBase.Tests
{
    /// <summary>
    /// One test per data-layer job, through the DB*Helper singletons as the program reaches them.
    /// </summary>
    [Collection("DataLayer")]
    public class CatalogueTests
    {
        /// <summary>
        /// Resolved from the application's service provider for each test, because xUnit builds a
        /// new class instance per test. Used for direct queries that skip the helpers.
        /// </summary>
        private readonly IDbExecutor _db = AppServices.Provider.GetRequiredService<IDbExecutor>();

        [Fact]
        public void AreasOfDisplayedSeriesByName()
        {
            var names = DBAreaHelper.Init().RdflishArea();

            // Assert.Equal compares the sequences element by element, so the test pins both the
            // names and the order the helper returns them in.
            Assert.Equal(new[] { "Europe", "North American", "Latin American", "Africa", "Asia", "Middle East", "Australia", "Taiwan" }, names);
        }

        [Fact]
        public void SeriesAndUnitsForTheCurrentArea()
        {
            Area area = (Area)DBAreaHelper.Init().GetFirstArea();

            // The helper returns series grouped in a dictionary. SelectMany flattens the groups so
            // every series can be checked for at least one unit.
            var iduSeries = DBIDUSeriesHelper.GetInstance(area, FrequenceType._50Hz).GetAllIDUSeriesForCurrArea().Values.SelectMany(l => l).ToList();
            Assert.NotEmpty(iduSeries);
            Assert.All(iduSeries, s => Assert.NotEmpty(s.m_ltIDU));
            Assert.Contains(iduSeries, s => s.m_ltIDU.Any(u => u.m_douUnitCapa.CalcValue > 0));
            // The drawing export inserts each unit by its block name.
            Assert.Contains(iduSeries, s => s.m_CadGroup == "IDU_CST" && s.m_ltIDU.All(u => u.m_BlockName == "IDU_Cassette"));

            var oduSeries = DBODUSeriesHelper.GetInstance(area, FrequenceType._50Hz).GetAllODUSeriesForCurrArea().Values.SelectMany(l => l).ToList();
            Assert.NotEmpty(oduSeries);
            Assert.All(oduSeries, s => Assert.NotEmpty(s.m_ltODU));
        }

        [Fact]
        public void SeriesReadByIdBeforeTheAreaListKeepsTheWholeList()
        {
            Area area = (Area)DBAreaHelper.Init().GetFirstArea();
            // The count is taken while the cache is filled the normal way. It is the reference for
            // the reload after the cache is emptied.
            int count = DBODUSeriesHelper.GetInstance(area, FrequenceType._50Hz).GetAllODUSeriesForCurrArea().Values.SelectMany(l => l).Count();
            // Switching the frequency away and back empties the cache, as a fresh start has it.
            DBODUSeriesHelper.GetInstance(area, FrequenceType._60Hz);
            var helper = DBODUSeriesHelper.GetInstance(area, FrequenceType._50Hz);

            // A read by series ID on the emptied cache must not leave only that series in it: the
            // area list read afterwards still has the full count.
            Assert.NotNull(helper.GetObsoletedSeries(1, SelectorType.VRF));
            Assert.Equal(count, helper.GetAllODUSeriesForCurrArea().Values.SelectMany(l => l).Count());
        }

        [Theory]
        [InlineData(101, SelectorType.Umatch)]
        [InlineData(201, SelectorType.RoofTop)]
        public void IndoorSeriesReadByIdComeWithTheirUnits(int id, SelectorType type)
        {
            // Switching the frequency away and back empties the cache, so only loads by ID fill
            // it. The U-Match series read first keeps the cache from being empty, so GetIDUSeries
            // does not reload the area's list, which would hide a series the load by ID dropped.
            DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._60Hz);
            var helper = DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz);
            try
            {
                helper.GetIndoorSeriesInfo(101, SelectorType.Umatch);
                // The second read adds the series under test. Single then requires that series to
                // appear exactly once, with its unit list loaded.
                helper.GetIndoorSeriesInfo(id, type);

                Assert.NotEmpty(helper.GetIDUSeries(id, type).Single(s => s.m_iSeriesID == id).m_ltIDU);
            }
            finally
            {
                // the partial cache is dropped for the tests after this one
                DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._60Hz);
            }
        }

        [Fact]
        public void CoefficientLookupBindsEveryParameter()
        {
            // The row picked has a factor other than 1, so a correct lookup cannot be confused
            // with the no-match result of 1.
            DataRow row = _db.QueryDataTable("select * from CoefficientFallLengthCooling where Coefficien <> 1").Rows[0];
            var helper = DBCofficientHelper.GetInstance();

            // Fall height, pipe length and capacity are passed as the row's own text, so the same
            // row is found only if each parameter is bound.
            double coeff = helper.GetCoeff_b_C(System.Convert.ToInt32(row["Type"]), row["FallHeight"].ToString(), row["PipeLength"].ToString(), row["Capacity"].ToString());

            Assert.Equal(System.Convert.ToDouble(row["Coefficien"]), coeff);
            // No matching row: the factor is 1.
            Assert.Equal(1, helper.GetCoeff_b_C(System.Convert.ToInt32(row["Type"]), "-999", row["PipeLength"].ToString(), row["Capacity"].ToString()));
        }

        [Fact]
        public void PriceUpdateIsReadBack()
        {
            var helper = DBDevicePriceHelper.GetInstance();
            DataTable table = helper.GetSpecification(DevicePriceType.Controller, SelectorType.VRF, true);
            DataRow row = table.Rows[0];
            string model = row["OptionalController"].ToString();
            // Adding 12.5 makes the new price differ from the stored one, so reading it back
            // proves the update was written.
            double price = helper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Controller, model) + 12.5;

            row["Price"] = price;
            helper.UpdateDevicePrice(table, DevicePriceType.Controller, SelectorType.VRF, null);

            Assert.Equal(price, helper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Controller, model));
            // The new price must also appear in the full price list, not only in the lookup for
            // one model.
            Assert.Contains(helper.GetListOfDevicePrice(true, DevicePriceType.Controller, SelectorType.VRF, Area.Europe, FrequenceType._50Hz),
                p => p.m_Model == model && System.Convert.ToDouble(p.m_Price) == price);
        }

        [Fact]
        public void PriceListReadUnderACommaCultureImportsBack()
        {
            var helper = DBDevicePriceHelper.GetInstance();
            // The price is set in SQL first, so the value expected after the import does not
            // depend on earlier tests.
            _db.Execute("update PipingVariable set Price = 15.25 where VarPipeModel = 'XVP-9.52-12.7'");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The list is read and imported under de-DE to check that the round trip does not
                // turn 15.25 into another number through the comma decimal.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var prices = helper.GetListOfDevicePrice(true, DevicePriceType.REPipe, SelectorType.VRF, Area.Europe, FrequenceType._50Hz);

                Assert.True(helper.ImportDevicePriceList(prices, true));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Checked after the culture is restored, so the readback itself runs under the default
            // culture.
            Assert.Equal(15.25, helper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.REPipe, "XVP-9.52-12.7"));
        }

        [Fact]
        public void ControllersListedOnce()
        {
            var helper = DBControllerHelper.GetInstance();
            // Every AreaID of a displayed controller is collected, so the same group can appear
            // more than once; the plan must still list each controller once.
            var groups = new ObservableCollection<string>(_db.Query("select AreaID from Controller_new where IsDisplay <> 0", r => r["AreaID"].ToString()));

            var plan = helper.GetControllerPlan(groups, true);

            Assert.NotEmpty(plan);
            // If the distinct ID count equals the full count, no controller ID appears twice.
            Assert.Equal(plan.Select(c => c.m_ID).Distinct().Count(), plan.Count);
            // The ID list for the first group must be as long as the plan built from all the
            // groups.
            Assert.Equal(plan.Count, helper.GetControllerIDFromPlan(groups[0]).Count);
        }
    }
}
