/*
 * Checks indoor unit selection through IDUSelectHelper.SelectUnit against seeded series, a room
 * design context and a CalcSetting. Cassettes loads seed series 1 for Europe at 50 Hz. Room builds
 * a context whose heating load equals its cooling load, with a sensible load of 70 % of cooling.
 * The tests cover the safety factor, the failure result with Error013, pipe-length correction,
 * code-built Umatch units, a roof-top series, and AHUs imported from a file into a new project.
 * The DataLayer collection keeps these tests from running in parallel with the other tests that
 * share the seeded database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AHUSelectorPlatform.Model;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.Project;
using VRFSelectionLogic.IndoorDesignContext;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// Indoor selection as SystemIDU.SelectUnit runs it: the series from the data layer, then
    /// IDUSelectHelper.SelectUnit with the project's CalcSetting and the room's design context.
    /// Seed series 1 is a four-way cassette of 2.2, 2.8, 3.6, 4.5, 5.6 and 7.1 kW.
    /// </summary>
    [Collection("DataLayer")]
    public class IndoorSelectionTests
    {
        /// <summary>
        /// Europe, 50 Hz, series id 1, selector VRF: the six cassettes from 2.2 to 7.1 kW.
        /// </summary>
        private static List<IDUSeries> Cassettes()
        {
            return DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetIDUSeries(1, SelectorType.VRF);
        }

        /// <summary>
        /// For example, Room(3.0) gives 3.0 kW cooling and heating and 2.1 kW sensible load. The
        /// pressure is left at its default.
        /// </summary>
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

        /// <summary>
        /// 3.0 and 3.6 kW both land on the 3.6 kW unit, so a load equal to the capacity still
        /// counts as covered.
        /// </summary>
        [Theory]
        [InlineData(3.0, 0.0, "XC-D36Q4/A")]
        [InlineData(3.6, 0.0, "XC-D36Q4/A")]
        [InlineData(3.4, 0.1, "XC-D45Q4/A")] // 3.4 x 1.1 = 3.74 > 3.6
        public void PicksTheSmallestUnitThatCoversTheLoadWithItsSafetyFactor(double load, double safety, string model)
        {
            // One factor is applied alike to the cooling, heating and sensible loads.
            var setting = new CalcSetting { m_IdrSafeFactor_C = safety, m_IdrSafeFactor_H = safety, m_IdrSafeFactor_SH = safety };
            var mes = new Mes();

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(setting, Cassettes(), Room(load), mes, SelectorType.VRF);

            Assert.Equal(model, unit.m_strModel);
            // A successful pick keeps a real image name and adds no message.
            Assert.NotEqual("FailedUnit", unit.m_strImgName);
            Assert.Empty(mes.m_Tips);
        }

        [Fact]
        public void NoUnitLargeEnoughGivesTheFailedImageAndError013()
        {
            var mes = new Mes();

            // 20 kW exceeds the largest cassette (7.1 kW) even with the default CalcSetting.
            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), Cassettes(), Room(20), mes, SelectorType.VRF);

            Assert.Equal("FailedUnit", unit.m_strImgName);
            // A failed unit may carry a null or empty model, so both are accepted.
            Assert.Equal("", unit.m_strModel ?? "");
            Assert.Contains(mes.m_Tips, t => t.m_LangKey == "Error013" && t.m_MesType == MesType.Error);
        }

        [Fact]
        public void LengthCorrectionLowersTheCapacityOfVrfUnitsBeforeTheyAreCompared()
        {
            // 55 m of pipe at 22.4 kW lies halfway between the 10 m (1.0) and 100 m (0.928) rows:
            // b = 0.964, so the 3.6 kW cassette gives 3.47 kW and no longer covers 3.5 kW.
            var setting = new CalcSetting();
            // Only the cooling length and height correction is switched on.
            setting.m_IdrModifyFactorOption.m_LengthFall_C = true;
            NormalIDUDgnContext room = Room(3.5);
            // Heating and sensible loads of 1 kW let the corrected cooling capacity decide alone.
            room.m_douHeatingLoad = new Energy { CalcValue = 1 };
            room.m_douSensibleLoad = new Energy { CalcValue = 1 };
            // The outdoor type selects which coefficient table the correction reads.
            room.m_ODUType = DBODUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetODUSeries("VRF_HP")[0].m_ODUType;
            room.m_douLengthToODU = new Length { CalcValue = 55 };
            room.m_douODUCapacity = new Energy { CalcValue = 22.4 };

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(setting, Cassettes(), room, new Mes(), SelectorType.VRF);

            // The 4.5 kW unit gives 4.5 × 0.964 = 4.338 kW, which covers 3.5 kW.
            Assert.Equal("XC-D45Q4/A", unit.m_strModel);
            Assert.Equal(0.964, unit.m_douCoeff_b_C, 3);
            Assert.Equal(4.5 * 0.964, unit.m_douActual_C.CalcValue, 3);
        }

        [Fact]
        public void UmatchUnitsMeetTheSensibleLoadWithTheirCoolingCapacity()
        {
            // Cooling-only Umatch cassettes of 5.2 and 7.1 kW, each with its matched outdoor unit
            // (no area of the seed offers a Umatch series), for a room with no heating load.
            var series = new IDUSeries { m_IDUType = IDUType.Umatch, m_SelectorType = SelectorType.Umatch, m_ltIDU = new List<BaseIDUInfo>() };
            // Each Umatch unit carries its own outdoor unit, which has one basic unit, with
            // cooling equal to the unit capacity and no heating capacity.
            foreach (double capacity in new[] { 5.2, 7.1 })
            {
                var odu = new UmatchODU { m_douUnitCapa = new Energy { CalcValue = capacity }, m_douCapa_C = new Energy { CalcValue = capacity }, m_douCapa_H = new Energy() };
                odu.m_obBasicUnits.Add(new BasicUnit());
                // The model name comes from the capacity times ten: 5.2 gives "XU-D52C/A".
                series.m_ltIDU.Add(new UmatchIDU { m_strModel = "XU-D" + capacity * 10 + "C/A", m_IDUType = IDUType.Umatch, m_UmatchODUInfo = odu });
            }
            NormalIDUDgnContext room = Room(5.0);
            // The heating load is zeroed, leaving 5.0 kW cooling and 3.5 kW sensible load.
            room.m_douHeatingLoad = new Energy();

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), new List<IDUSeries> { series }, room, new Mes(), SelectorType.Umatch);

            // 5.2 kW is the smaller of the two units and already covers 5.0 kW.
            Assert.Equal("XU-D52C/A", unit.m_strModel);
            Assert.NotEqual("FailedUnit", unit.m_strImgName);
        }

        [Fact]
        public void RoofTopUnitIsSelectedForItsLoadAndOffersItsSupply()
        {
            // Seed Roof Top series 201: 16, 25 and 35 kW packaged units on 380-415 V.
            List<IDUSeries> roofTop = DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetIDUSeries(201, SelectorType.RoofTop);
            var mes = new Mes();

            // 10 kW puts the smallest roof-top unit, 16 kW, first in line.
            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), roofTop, Room(10), mes, SelectorType.RoofTop);

            Assert.Equal("XT-R160PH/A", unit.m_strModel);
            Assert.Empty(mes.m_Tips);
            // The series offers exactly one outdoor power supply; its ToString gives the text
            // shown.
            Assert.Equal("380-415V,3Ph,50Hz", Assert.Single(roofTop[0].m_ODUPowerList).ToString());
        }

        [Fact]
        public void AhusReadFromAnAhuDataFileJoinTheProjectAsAhuKits()
        {
            // As the main window's import: the .ahudata file read by 021, each AHU selected from
            // the AHU KIT series on its cooling and heating capacity, then added to the project.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ahudata");
            // Two AHUs are serialized to a temporary .ahudata file, which ReadAhuDataFile then
            // reads back.
            FileUtility.SerializeHelper.SerializeObjectToFile(path, new List<ExportParameter>
            {
                new ExportParameter { UnitName = "AHU-1", IsAHUKit = 1, CoolingCapacity = 8, HeatingCapacity = 9 },
                new ExportParameter { UnitName = "AHU-2", IsAHUKit = 1, CoolingCapacity = 18, HeatingCapacity = 20 },
            });
            // A fresh Europe 50 Hz project is made current, so its CalcSetting and
            // AddIDU_ToProject are used below.
            ProjectContext context = new ProjectContext { m_ProjectInfo = new ProjectInfo(), m_Area = Area.Europe, m_Freq = FrequenceType._50Hz };
            VRFProject.ProjectContainerHelpr.GetInstance().NewProject(context);
            Project project = VRFProject.ProjectContainerHelpr.GetInstance().GetCurrProject();
            // The kit series come from the area's series dictionary under the "AHUKIT" key.
            List<IDUSeries> kits = DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetAllIDUSeriesForCurrArea()["AHUKIT"];

            foreach (ExportParameter ahu in AHUSelectorPlatform.AHUFileParameterHelper.GetInstance().ReadAhuDataFile(path))
            {
                NormalIDUDgnContext room = Room(ahu.CoolingCapacity);
                room.m_douHeatingLoad = new Energy { CalcValue = ahu.HeatingCapacity };
                // No sensible load, as the import builds it, so only cooling and heating choose
                // the kit.
                room.m_douSensibleLoad = new Energy();
                // The AHU set on the room reaches the selected AHUKIT unit, as the last assertion
                // checks.
                room.m_AHU = new AHU { UnitName = ahu.UnitName, IsImport = true };
                var mes = new Mes();
                BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(project.m_ProjectContext.m_CalcSetting, kits, room, mes, SelectorType.VRF);
                project.AddIDU_ToProject(new SystemIDU { m_IDUName = ahu.UnitName, m_SelectorType = SelectorType.VRF, m_IDUInfo = unit, m_IDUDgnContext = room, m_Mes = mes });
            }

            // 8 kW cooling and 9 kW heating pick the 11.2/12.5 kW kit; 18 and 20 kW pick the
            // 22.4/25 kW kit. They are listed in the order added.
            Assert.Equal(new[] { "AHU-1 XK-D112PH/A 11.2 12.5", "AHU-2 XK-D224PH/A 22.4 25" },
                project.GetTotalProjectIDU().Select(i => i.m_IDUName + " " + i.m_IDUInfo.m_strModel + " " + i.m_IDUInfo.m_douCapa_C.CalcValue + " " + i.m_IDUInfo.m_douCapa_H.CalcValue));
            Assert.All(project.GetTotalProjectIDU(), i => Assert.Equal(i.m_IDUName, ((AHUKIT)i.m_IDUInfo).m_AHU.UnitName));
        }

        [Fact]
        public void AnImportedAhuLargerThanEveryKitIsRefusedWithError013()
        {
            // As the import builds it: cooling and heating from the file, no sensible load. The
            // largest seed kit is 22.4 kW.
            NormalIDUDgnContext room = Room(60);
            // Cooling and heating stay at 60 kW, well above every kit.
            room.m_douSensibleLoad = new Energy();
            room.m_AHU = new AHU { UnitName = "AHU-3", IsImport = true };
            List<IDUSeries> kits = DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetAllIDUSeriesForCurrArea()["AHUKIT"];
            var mes = new Mes();

            BaseIDUInfo unit = IDUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), kits, room, mes, SelectorType.VRF);

            Assert.Equal("", unit.m_strModel ?? "");
            Assert.Contains(mes.m_Tips, t => t.m_LangKey == "Error013");
        }
    }
}
