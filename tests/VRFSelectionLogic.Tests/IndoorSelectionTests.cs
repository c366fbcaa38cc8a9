using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFSelectionLogic.IndoorDesignContext;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// Indoor selection as SystemIDU.SelectUnit runs it: the series from the data layer, then
    /// IDUSelectHelper.SelectUnit with the project's CalcSetting and the room's design context.
    /// Seed series 1 is a four-way cassette of 2.2, 2.8, 3.6, 4.5, 5.6 and 7.1 kW.
    /// </summary>
    [Collection("Selection")]
    public class IndoorSelectionTests
    {
        private static List<IDUSeries> Cassettes()
        {
            return DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetIDUSeries(1, SelectorType.VRF);
        }

        private static NormalIDUDgnContext Room(double cooling)
        {
            return new NormalIDUDgnContext
            {
                m_douCoolingLoad = new Energy { CalcValue = cooling },
                m_douHeatingLoad = new Energy { CalcValue = cooling },
                m_douSensibleLoad = new Energy { CalcValue = cooling * 0.7 },
                m_douDgnPressure = new Pressure()
            };
        }

        [Theory]
        [InlineData(3.0, 0.0, "XC-D36Q4/A")]
        [InlineData(3.6, 0.0, "XC-D36Q4/A")]
        [InlineData(3.4, 0.1, "XC-D45Q4/A")] // 3.4 x 1.1 = 3.74 > 3.6
        public void PicksTheSmallestUnitThatCoversTheLoadWithItsSafetyFactor(double load, double safety, string model)
        {
            var setting = new CalcSetting { m_IdrSafeFactor_C = safety, m_IdrSafeFactor_H = safety, m_IdrSafeFactor_SH = safety };
            var mes = new Mes();

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(setting, Cassettes(), Room(load), mes, SelectorType.VRF);

            Assert.Equal(model, unit.m_strModel);
            Assert.NotEqual("FailedUnit", unit.m_strImgName);
            Assert.Empty(mes.m_Tips);
        }

        [Fact]
        public void NoUnitLargeEnoughGivesTheFailedImageAndError013()
        {
            var mes = new Mes();

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), Cassettes(), Room(20), mes, SelectorType.VRF);

            Assert.Equal("FailedUnit", unit.m_strImgName);
            Assert.Equal("", unit.m_strModel ?? "");
            Assert.Contains(mes.m_Tips, t => t.m_LangKey == "Error013" && t.m_MesType == MesType.Error);
        }

        [Fact]
        public void LengthCorrectionLowersTheCapacityOfVrfUnitsBeforeTheyAreCompared()
        {
            // 55 m of pipe at 22.4 kW lies halfway between the 10 m (1.0) and 100 m (0.928) rows:
            // b = 0.964, so the 3.6 kW cassette gives 3.47 kW and no longer covers 3.5 kW.
            var setting = new CalcSetting();
            setting.m_IdrModifyFactorOption.m_LengthFall_C = true;
            NormalIDUDgnContext room = Room(3.5);
            room.m_douHeatingLoad = new Energy { CalcValue = 1 };
            room.m_douSensibleLoad = new Energy { CalcValue = 1 };
            room.m_ODUType = DBODUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetODUSeries("VRF_HP")[0].m_ODUType;
            room.m_douLengthToODU = new Length { CalcValue = 55 };
            room.m_douODUCapacity = new Energy { CalcValue = 22.4 };

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(setting, Cassettes(), room, new Mes(), SelectorType.VRF);

            Assert.Equal("XC-D45Q4/A", unit.m_strModel);
            Assert.Equal(0.964, unit.m_douCoeff_b_C, 3);
            Assert.Equal(4.5 * 0.964, unit.m_douActual_C.CalcValue, 3);
        }
    }
}
