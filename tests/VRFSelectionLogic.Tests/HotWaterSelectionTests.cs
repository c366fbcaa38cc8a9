/*
 * Checks hot-water selection against seed data. Demand builds a system for the seed outdoor unit
 * with a daily water demand in litres and no heating demand. SelectWaterTank returns tanks for
 * that demand and records any limit error as a tip in Mes. SelectGenerator reads the tanks already
 * stored in the system's m_obWaterTanks, so tanks must be added there before it is called.
 */
using System.Collections.Generic;
using System.Linq;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.HotWater;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// Hot-water selection as VmOutdoor.UpdateTotalWaterConsum and ProjectSystem.HotWaterSystemSelection
    /// run it: tanks for the daily demand under the outdoor unit's limits (seed XV-280WM/A: two
    /// tanks, 600 l), then one generator per tank or heating circuit.
    /// Seed tanks: XWT-200/A (200 l) and XWT-300/A (300 l, solar), both with an inside coil.
    /// </summary>
    [Collection("DataLayer")]
    public class HotWaterSelectionTests
    {
        /// <summary>
        /// The heating requirement is left empty, so only the water demand drives the selection.
        /// </summary>
        private static HotWaterSystem Demand(double litres)
        {
            return new HotWaterSystem
            {
                m_strODUUnitModel = "XV-280WM/A",
                m_OutWindOrentation = OutWindOrentation.Up,
                m_bHotWater = true,
                m_douTotalHotWaterReq = new Volume { CalcValue = litres },
                m_douTotalHeatingReq = new Energy()
            };
        }

        [Fact]
        public void PicksATankAndAGeneratorForTheDemand()
        {
            HotWaterSelectHelper helper = HotWaterSelectHelper.GetInstance();
            HotWaterSystem hws = Demand(150);
            var mes = new Mes();

            // 150 l fits the 200 l tank.
            List<WaterTank> tanks = helper.SelectWaterTank(hws, null, mes);
            tanks.ForEach(hws.m_obWaterTanks.Add);
            // Generators are chosen from the tanks on hws, which is why the line above copies the
            // selected tanks onto it first.
            List<Generator> generators = helper.SelectGenerator(hws, DBHotWaterHelper.GetInstance().GetGenerator(), 1);

            Assert.Equal(new[] { "XWT-200/A" }, tanks.Select(t => t.m_UnitModel));
            Assert.Equal(new[] { "XHW-140G/A" }, generators.Select(g => g.m_UnitModel));
            Assert.Empty(mes.m_Tips);
        }

        [Fact]
        public void ADemandAboveTheLargestTankTakesTwoTanks()
        {
            // 350 l exceeds the largest 300 l tank, so two tanks are needed; the test checks the
            // count and that their volume covers the demand.
            List<WaterTank> tanks = HotWaterSelectHelper.GetInstance().SelectWaterTank(Demand(350), null, new Mes());

            Assert.Equal(2, tanks.Count);
            Assert.True(tanks.Sum(t => t.m_WaterTankVol.CalcValue) >= 350);
        }

        [Fact]
        public void ADemandAboveTheOutdoorUnitLimitIsRefusedWithError018()
        {
            var mes = new Mes();

            // 700 l exceeds the outdoor unit's limit of 600 l, so no tanks are returned and
            // Error018 is added.
            List<WaterTank> tanks = HotWaterSelectHelper.GetInstance().SelectWaterTank(Demand(700), null, mes);

            Assert.Empty(tanks);
            Assert.Contains(mes.m_Tips, t => t.m_LangKey == "Error018");
        }

        [Fact]
        public void NoTankForASideOutletGivesNoTankInsteadOfAnError()
        {
            // No seed tank has a side outlet without a solar connection.
            HotWaterSystem hws = Demand(150);
            // With a side outlet, the result is only an empty list; no tip is checked.
            hws.m_OutWindOrentation = OutWindOrentation.Side;

            Assert.Empty(HotWaterSelectHelper.GetInstance().SelectWaterTank(hws, null, new Mes()));
        }

        [Fact]
        public void TanksWithoutAnInsideCoilGetTranslatorsOfTheSeries()
        {
            HotWaterSystem hws = Demand(150);
            // A tank without an inside coil leads to the series translator XHW-280T/A instead of a
            // generator.
            hws.m_obWaterTanks.Add(new WaterTank { m_IsInSideCoil = false });

            List<Generator> generators = HotWaterSelectHelper.GetInstance().SelectGenerator(hws, DBHotWaterHelper.GetInstance().GetGenerator(), 1);

            Assert.Equal(new[] { "XHW-280T/A" }, generators.Select(g => g.m_UnitModel));
        }
    }
}
