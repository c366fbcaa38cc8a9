/*
 * Checks the texts and lookups the model provides: electrical data as display strings with
 * placeholders, pipe diameters read from inch fractions, the message list's one-tip-per-key rule
 * and removal by key prefix, and enum descriptions.
 */
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using Xunit;

namespace VRFModel.Tests
{
    public class TextAndLookupTests
    {
        [Fact]
        public void ElectricalDataTextShowsSetValuesAndPlaceholders()
        {
            // The unit system is a static setting, so it is set to metric first to keep these
            // texts from depending on what another test left.
            UnitsSetting.CalcType = CalcType.Metric;
            var electric = new DeviceElectric { PLineCount = 3, Breaker = 20, MCA = 12.5, MOP = 0 };
            electric.PLineDia_1 = new WringDia { CalcValue = 2.5 };
            Assert.Equal("3", electric.GetPLineCount());
            Assert.Equal("2.5", electric.GetWringDia());
            Assert.Equal("20", electric.GetBreaker("M"));
            Assert.Equal(12.5.ToString(), electric.GetBreaker_MCA_MOP(MCA_MOP.MCA));
            // A MOP of 0 shows as a dash, while a unit with nothing set gives empty strings for
            // line count and diameter.
            Assert.Equal("-", electric.GetBreaker_MCA_MOP(MCA_MOP.MOP));
            Assert.Equal("", new DeviceElectric().GetPLineCount());
            Assert.Equal("", new DeviceElectric().GetWringDia());
        }

        [Fact]
        public void PipeSizesAreReadFromInchStrings()
        {
            var info = new PipeInfo { m_Liquid = "3/8", m_LiquidIncreas = "1/2", m_Gas_LowEsp = "5/8", m_Gas_HighEsp = "1-1/8" };
            // Fractions map to nominal millimetre sizes: 3/8 to 9.52, 1/2 to 12.7 and 5/8 to 15.9.
            // The true argument selects the increased liquid size.
            Assert.Equal(9.52, info.GetValue(DiaType.Liquid).GetCalcValue());
            Assert.Equal(12.7, info.GetValue(DiaType.Liquid, true).GetCalcValue());
            Assert.Equal(15.9, info.GetValue(DiaType.GasLow).GetCalcValue());
            // Read back in the Fraction unit, the high gas size returns its inch string unchanged.
            Assert.Equal("1-1/8", info.GetValue(DiaType.GasHigh).GetValue(PipeDimensionUnit.Fraction));
            Assert.Equal(22.2, PipeInfoUmatch.GetValue("7/8").GetCalcValue());
            // An empty string gives 0 rather than an error.
            Assert.Equal(0, PipeInfoUmatch.GetValue("").GetCalcValue());
        }

        [Fact]
        public void MessageListKeepsOneTipPerKeyAndRemovesByPrefix()
        {
            var mes = new Mes();
            mes.Add(MesType.Warn, "ODU_Capa");
            mes.Add(MesType.Error, "ODU_Capa", 1);
            mes.Add(MesType.Error, "ODU_Pipe", 2);
            mes.Add(MesType.Warn, "IDU_Noise");
            // The second ODU_Capa add makes no new tip, leaving three, and the first tip keeps
            // Warn, so the earlier entry wins for a repeated key. The ODU_Pipe tip keeps its
            // parameter 2.
            Assert.Equal(3, mes.m_Tips.Count);
            Assert.Equal(MesType.Warn, mes.m_Tips[0].m_MesType);
            Assert.Equal(new object[] { 2 }, mes.m_Tips[1].m_Paramters);
            // Every tip whose key starts with ODU_ is removed.
            mes.Remove("ODU_");
            Assert.Equal("IDU_Noise", Assert.Single(mes.m_Tips).m_LangKey);
        }

        [Fact]
        public void EnumDescriptionReadsTheAttributeOrFallsBackToTheName()
        {
            Assert.Equal("YK", ControllerType.YK.ToDescription());
            // GC's description differs from its name, while YK and Warn read as their names.
            Assert.Equal("XK", ControllerType.GC.ToDescription());
            Assert.Equal("Warn", MesType.Warn.ToDescription());
        }
    }
}
