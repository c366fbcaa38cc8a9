using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Wring;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// The heat-pump piping calculation and the wiring it hands on to, step by step as
    /// PipingCommHandler and ResetWringSys run them.
    /// </summary>
    [Collection("DataLayer")]
    public class PipingAndWiringTests
    {
        [Fact]
        public void HeatPumpPipingGetsDiametersAndExtraCharge()
        {
            ProjectFixture.NewProject();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());

            Assert.True(piping.CheckCapaRatio());
            Assert.True(piping.CheckPipingConnection());
            Assert.True(piping.CheckPipingLengthLimit());
            Assert.True(piping.PipingSelect());

            // 22.4 kW outdoor unit: main pipe 3/8" liquid, 7/8" gas in the seed catalogue.
            CuPipeAssert(piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe, "9.52", "22.2");
            Assert.All(piping.GetAllPipes(), p => Assert.NotEqual("0", p.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)));
            Assert.True(piping.CalcRefrigerant().CalcValue > 0);
        }

        private static void CuPipeAssert(Piping.PipingComponent.CuPipe pipe, string liquid, string gas)
        {
            Assert.Equal(liquid, pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal));
            Assert.Equal(gas, pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal));
        }

        [Fact]
        public void LengthOverTheLimitGivesItsCheckMessage()
        {
            ProjectFixture.NewProject();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());
            piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength = new Length { CalcValue = 400 };

            Assert.False(piping.CheckPipingLengthLimit());

            var failed = piping.m_CheckItems.Where(c => !c.m_IsSuccess).Select(c => c.m_CheckType).ToList();
            Assert.Contains(PipingCheckItemType.ODU_FarestIDU_Actual, failed);
            Assert.DoesNotContain(PipingCheckItemType.TotalActualLength, failed);
            Assert.Contains(piping.m_Mes.m_Tips, t => t.m_LangKey == "P10001");
        }

        [Fact]
        public void LengthsNotEnteredStopTheCheck()
        {
            ProjectFixture.NewProject();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());
            piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength = new Length();

            Assert.False(piping.CheckPipingLengthLimit());
            Assert.Equal("P20001", Assert.Single(piping.m_Mes.m_Tips).m_LangKey);
        }

        [Fact]
        public void WiringBuildsForTheSystem()
        {
            ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            Assert.True(ProjectFixture.HeatPumpPiping(system).CheckPipingLengthLimit());

            system.ResetWringSys();

            HeatPumpWringSys wiring = Assert.IsType<HeatPumpWringSys>(system.m_WringSys);
            Assert.Equal(WringSysType.HeatPump, wiring.m_WringSysType);
            Assert.Equal(3, wiring.m_WIDU.Count);
            Assert.True(wiring.m_WringLength > 0);
        }
    }
}
