/*
 * Tests for heat-recovery indoor piping with mode converters and hot-water generators, and for the
 * generator outdoor piping of a hot-water system. Most trees are wired by hand. Each pipe's
 * m_NextDev points down to a device whose m_UpstreamDev points back, and XDev nodes stand for
 * empty outlets. The deletion test checks that both directions of a link are kept consistent.
 * Layouts that need catalogue data are built through ProjectFixture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// The heat-recovery indoor piping (mode converters, hot-water generators) and the hot-water
    /// generator outdoor piping, on layouts built by hand or by InitConnection.
    /// </summary>
    [Collection("DataLayer")]
    public class HotWaterPipingTests
    {
        /// <summary>
        /// The outdoor model passed to every heat-recovery piping system built here.
        /// </summary>
        private const string ODUModel = "XR-280WM/A";

        /// <summary>
        /// Starts with an empty unit collection, so generators and hand-built devices are the only
        /// nodes in the tree.
        /// </summary>
        private static HWHR_IndoorPipingSys NewHwhr(HRHotWaterSystem hws)
        {
            return new HWHR_IndoorPipingSys(new ObservableCollection<SystemIDU>(), ODUModel, true, hws, true);
        }

        /// <summary>
        /// Shorthand for a length in metres, the calculation unit, so the layouts read as plain
        /// numbers.
        /// </summary>
        private static Length M(double value)
        {
            return new Length { CalcValue = value };
        }

        [Fact]
        public void LengthBehindASeriesConverterTakesTheLinkPipe()
        {
            HWHR_IndoorPipingSys sys = NewHwhr(new HRHotWaterSystem());
            // The same layout is run with a ModeCvert1 and with a ModeCvert4 as the first
            // converter. This shows the link pipe m_Pipe_Next is followed for either type.
            foreach (BaseModeCvert first in new BaseModeCvert[] { new ModeCvert1(), new ModeCvert4() })
            {
                // main pipe 30 m -> first converter -> link pipe 5 m -> second converter -> 3 m -> unit
                P_MainPipe main = new P_MainPipe();
                main.m_Pipe.m_douLength = M(30);
                main.m_Pipe.m_NextDev = first;
                first.m_UpstreamDev = main;
                // This 7 m outlet is off the path to the unit.
                if (first is ModeCvert1)
                {
                    (first as ModeCvert1).m_Pipe1.m_douLength = M(7);
                }
                ModeCvert1 second = new ModeCvert1();
                first.m_Pipe_Next.m_douLength = M(5);
                first.m_Pipe_Next.m_NextDev = second;
                second.m_UpstreamDev = first;
                P_IDU idu = new P_IDU(new SystemIDU());
                second.m_Pipe1.m_douLength = M(3);
                second.m_Pipe1.m_NextDev = idu;
                idu.m_UpstreamDev = second;

                // The expected 38 is 30 m of main pipe + 5 m of link pipe + 3 m of outlet to the
                // unit. The 7 m outlet of a first ModeCvert1 is not counted.
                Assert.Equal(38, sys.GetLengthFromIDUToOtherUnit(idu, false, true, false), 6);
            }
        }

        [Fact]
        public void GeneratorsWithoutIndoorUnitsAreConnected()
        {
            HRHotWaterSystem hws = new HRHotWaterSystem();
            // There is a generator with power but no indoor units, and InitConnection must still
            // build a root converter for it.
            hws.m_obGenerator.Add(new Generator { m_power = new Energy { CalcValue = 10 } });
            HWHR_IndoorPipingSys sys = NewHwhr(hws);

            // The root is a ModeCvert1, and its first outlet feeds the generator's piping node
            // held in the system's m_obGenerator.
            ModeCvert1 root = Assert.IsType<ModeCvert1>(sys.InitConnection(true));
            Assert.Same(sys.m_obGenerator[0], root.m_Pipe1.m_NextDev);
        }

        [Fact]
        public void DeletingKeepsTheTreeConsistent()
        {
            HWHR_IndoorPipingSys sys = NewHwhr(new HRHotWaterSystem());

            // A unit under a Y branch with no converter above it (the converter was deleted).
            BranchY branch = new BranchY();
            P_IDU idu = new P_IDU(new SystemIDU());
            branch.m_Pipe1.m_NextDev = idu;
            idu.m_UpstreamDev = branch;
            // Deleting the unit puts an XDev placeholder in its outlet and clears the unit's
            // upstream link, even with no converter above the branch.
            sys.DelDev(idu);
            Assert.IsType<XDev>(branch.m_Pipe1.m_NextDev);
            Assert.Null(idu.m_UpstreamDev);

            // A Y branch with one empty outlet.
            BranchY half = new BranchY();
            P_IDU idu2 = new P_IDU(new SystemIDU());
            half.m_Pipe1.m_NextDev = idu2;
            idu2.m_UpstreamDev = half;
            sys.m_obBranch.Add(half);
            // Deleting a branch with one empty outlet removes it from m_obBranch and detaches the
            // unit it fed.
            sys.DelDev(half);
            Assert.DoesNotContain(half, sys.m_obBranch);
            Assert.Null(idu2.m_UpstreamDev);
        }

        [Fact]
        public void HeatingRoomRunIsNotATankRun()
        {
            // Heat-recovery generator whose water pipe feeds a heating room only.
            HRHotWaterSystem hrws = new HRHotWaterSystem();
            hrws.m_obGenerator.Add(new Generator { m_power = new Energy { CalcValue = 10 } });
            HWHR_IndoorPipingSys hr = NewHwhr(hrws);
            P_HRGenerator hrGen = hr.m_obGenerator[0];
            // The 8 m water pipe reaches only a heating room and no tank, so the generator-to-tank
            // length is 0 and the pipe gets no error flag.
            hrGen.m_WaterPipe.m_douLength = M(8);
            hrGen.m_WaterPipe.m_NextDev = new P_HeatingRoom(new Energy { CalcValue = 5 });
            Assert.Equal(0, hr.GetLengthGenerator_WaterTank(new List<BasePipe>()));
            Assert.False(hrGen.m_WaterPipe.m_IsShowError);

            // Hot-water generator system: one generator, heating only.
            ProjectFixture.NewProject();
            // This part needs a selected outdoor unit, so the project and system come from the
            // fixture.
            ProjectSystem system = ProjectFixture.NewSystem();
            system.SelectUnit();
            HotWaterSystem hws = new HotWaterSystem { m_bHeating = true, m_douTotalHeatingReq = new Energy { CalcValue = 10 } };
            hws.m_obGenerator.Add(new Generator { m_power = new Energy { CalcValue = 10 } });
            HW_GeneratorOutdoorPipingSys odr = new HW_GeneratorOutdoorPipingSys(system.m_ODUInfo, hws);
            odr.m_obGenerator[0].m_WaterPipe.m_douLength = M(8);
            // The water pipe is 8 m and both generator branch pipes are 10 m. With heating only
            // and no tank, both generator lengths still come out as 0.
            odr.m_GeneratorBranch.m_ToGenerator1.m_douLength = M(10);
            odr.m_GeneratorBranch.m_ToGenerator2.m_douLength = M(10);
            Assert.Equal(0, odr.GetLengthGenerator_WaterTank(new List<BasePipe>()));
            Assert.Equal(0, odr.GetTotalLengthOfGenerator(new List<BasePipe>()));

            // With a tank as well the generator feeds a tee; laying out again keeps one tee.
            hws.m_bHotWater = true;
            hws.m_obWaterTanks.Add(new WaterTank());
            // Reset is called twice to show that a repeated layout keeps a single tee in m_SanTong
            // rather than adding another.
            odr.Reset();
            odr.Reset();
            Assert.Single(odr.m_SanTong);
        }

        [Fact]
        public void TranslatorFeedingOneUnitWithoutBranchIsSized()
        {
            ProjectFixture.NewProject();
            // One unit sits under a translator with no branch between them. Indoor selects the
            // unit from the seed catalogue, so a project is opened first.
            HP_IndoorPipingSys sys = new HP_IndoorPipingSys(new ObservableCollection<SystemIDU> { ProjectFixture.Indoor("A", 5) }, null, false);
            P_Translator translator = new P_Translator();
            P_IDU idu = sys.m_obIDU[0];
            translator.m_ToIndoor.m_NextDev = idu;
            idu.m_UpstreamDev = translator;

            // After sizing with R410A, the test expects the liquid size of the pipe to the unit to
            // read 0 in decimal form.
            HW_PipingSelectHelper.GetInstance().InoodrPipingSelect_Translator(sys, RefrigerantType.R410A);

            Assert.Equal("0", translator.m_ToIndoor.m_douLiquid.GetValue(PipeDimensionUnit.Decimal));
        }

        [Fact]
        public void CopyOfAHeatRecoverySystemDoesNotFeedTheSource()
        {
            // The source starts empty and the copy is bound to target, so units added to target
            // afterwards must show up only in the copy.
            HR_IndoorPipingSys source = new HR_IndoorPipingSys(new ObservableCollection<SystemIDU>(), ODUModel, true, false);
            ProjectSystem target = new ProjectSystem();
            Dictionary<Guid, BaseModel> map = new Dictionary<Guid, BaseModel>();
            HR_IndoorPipingSys copy = Assert.IsType<HR_IndoorPipingSys>(source.Copy(target, ref map));

            target.m_SysIDU.Add(new SystemIDU());

            // The source's unit list stays empty, so the copy does not share it.
            Assert.Empty(source.m_obIDU);
            Assert.Single(copy.m_obIDU);
        }

        [Fact]
        public void CombiningOnAnEightWayConverterKeepsTheUnitOnTheSecondOutlet()
        {
            // Outlet 1 is a placeholder, outlet 2 already feeds a unit: the combined branch takes
            // the next free pair, as on the four-way converter, and outlet 2 keeps its unit.
            foreach (Action<ModeCvert8, BranchCombined> combine in new Action<ModeCvert8, BranchCombined>[] {
                (c8, com) => HR_PipingSelectHelper.FindCombineBranch(c8, c8.m_Pipe1, c8.m_Pipe2, new P_IDU(new SystemIDU()), com),
                (c8, com) => HWHR_PipingSelectHelper.FindCombineBranch(c8, c8.m_Pipe1, c8.m_Pipe2, new P_IDU(new SystemIDU()), com),
                (c8, com) => HWHR_PipingSelectHelper.FindCombineBranch(c8, c8.m_Pipe1, c8.m_Pipe2, new P_HRGenerator(), com) })
            {
                // Each delegate gets a fresh eight-way converter. The three cases cover the
                // heat-recovery helper and the hot-water helper, once with a unit and once with a
                // generator as the device to combine.
                ModeCvert8 cvert = new ModeCvert8();
                // Every outlet except the second gets an XDev placeholder that points back to the
                // converter. Outlet 2 holds a real unit.
                foreach (CuPipe pipe in new[] { cvert.m_Pipe1, cvert.m_Pipe3, cvert.m_Pipe4, cvert.m_Pipe5, cvert.m_Pipe6, cvert.m_Pipe7, cvert.m_Pipe8 })
                {
                    pipe.m_NextDev = new XDev { m_UpstreamDev = cvert };
                }
                P_IDU fed = new P_IDU(new SystemIDU()) { m_UpstreamDev = cvert };
                cvert.m_Pipe2.m_NextDev = fed;
                BranchCombined combined = new BranchCombined();

                // Outlets 1 and 2 are passed as the pair. Outlet 2 is taken, so the combined
                // branch must land on outlets 3 and 4.
                combine(cvert, combined);

                Assert.Same(fed, cvert.m_Pipe2.m_NextDev);
                Assert.Same(combined, cvert.m_Pipe3.m_NextDev);
                Assert.Same(combined, cvert.m_Pipe4.m_NextDev);
            }
        }
    }
}
