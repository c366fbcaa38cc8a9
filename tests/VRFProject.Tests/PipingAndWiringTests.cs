/*
 * Tests for heat-pump piping and wiring on systems built by ProjectFixture: three cassettes under
 * the smallest heat-pump outdoor unit, with every pipe 10 m long. The main test runs the checks in
 * the same order as the program: capacity ratio, connection and length limits, then diameter
 * selection and refrigerant charge, all on one piping object. Other tests cover length-check
 * messages, the wiring built from checked piping, nearest-branch lengths, copies of kit branches
 * and combined kits, and how a riser's Y branch is rewired when the outdoor unit moves below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Wring;
using VRFSelectionCanvas.Model;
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
            // NewProject runs first so each test starts from a fresh current project in the helper
            // singleton.
            ProjectFixture.NewProject();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());

            Assert.True(piping.CheckCapaRatio());
            Assert.True(piping.CheckPipingConnection());
            Assert.True(piping.CheckPipingLengthLimit());
            // The checks and the selection are called in the program's order. PipingSelect returns
            // true when diameters have been chosen.
            Assert.True(piping.PipingSelect());

            // 22.4 kW outdoor unit: main pipe 3/8" liquid, 7/8" gas in the seed catalogue.
            CuPipeAssert(piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe, "9.52", "22.2");
            // Every pipe gets a nonzero liquid size, and the computed refrigerant charge is
            // positive.
            Assert.All(piping.GetAllPipes(), p => Assert.NotEqual("0", p.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)));
            Assert.True(piping.CalcRefrigerant().CalcValue > 0);
        }

        /// <summary>
        /// Compares the liquid size and the low-pressure gas size as decimal text, for example 9.52
        /// and 22.2.
        /// </summary>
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
            // 400 m on the main pipe pushes the farthest-unit actual length over its limit, while
            // the total length check still passes.
            piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength = new Length { CalcValue = 400 };

            Assert.False(piping.CheckPipingLengthLimit());

            var failed = piping.m_CheckItems.Where(c => !c.m_IsSuccess).Select(c => c.m_CheckType).ToList();
            Assert.Contains(PipingCheckItemType.ODU_FarestIDU_Actual, failed);
            Assert.DoesNotContain(PipingCheckItemType.TotalActualLength, failed);
            // The failure also leaves the message key P10001 in the tip list.
            Assert.Contains(piping.m_Mes.m_Tips, t => t.m_LangKey == "P10001");
        }

        [Fact]
        public void LengthsNotEnteredStopTheCheck()
        {
            ProjectFixture.NewProject();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());
            // An empty Length counts as not entered. The check stops with a single P20001 tip
            // instead of reporting each limit.
            piping.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength = new Length();

            Assert.False(piping.CheckPipingLengthLimit());
            Assert.Equal("P20001", Assert.Single(piping.m_Mes.m_Tips).m_LangKey);
        }

        [Fact]
        public void WiringBuildsForTheSystem()
        {
            ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            // The length check runs before the wiring, as in the program. ResetWringSys is then
            // called directly, so there is no background task to wait for.
            Assert.True(ProjectFixture.HeatPumpPiping(system).CheckPipingLengthLimit());

            system.ResetWringSys();

            HeatPumpWringSys wiring = Assert.IsType<HeatPumpWringSys>(system.m_WringSys);
            Assert.Equal(WringSysType.HeatPump, wiring.m_WringSysType);
            // There is one wiring entry for each of the fixture system's three indoor units.
            Assert.Equal(3, wiring.m_WIDU.Count);
            Assert.True(wiring.m_WringLength > 0);
        }

        [Fact]
        public void NearestBranchActualLengthLeavesOutElbows()
        {
            ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(system);
            foreach (var pipe in piping.GetAllPipes())
            {
                // Two elbows on every pipe add equivalent length, but the actual length must not
                // include them.
                pipe.m_iElbows = 2;
            }

            // Every pipe is 10 m with two elbows: the actual length leaves the elbows out.
            SystemIDU idu = system.m_SysIDU[0];
            // The unit's own 10 m pipe is the whole actual length to its nearest branch. The
            // equivalent length is larger because of the elbows.
            Assert.Equal(10, piping.CalcIDUToNearestBranchActualLength(idu).CalcValue, 6);
            Assert.True(piping.CalcIDUToNearestBranchEquiveLength(idu).CalcValue > 10);
        }

        [Fact]
        public void CopiedKitBranchKeepsItsSymmetryPipes()
        {
            // Each symmetry pipe, including the inner branch's, gets a different length, so a
            // swapped or lost value shows up in the copy.
            BranchYCombinedKIT kitBranch = new BranchYCombinedKIT { BranchSymmetryWidth = 292 };
            kitBranch.m_Pipe1Symmetry.m_douLength = new Length { CalcValue = 3 };
            kitBranch.m_Pipe2Symmetry.m_douLength = new Length { CalcValue = 4 };
            kitBranch.m_branch.m_Pipe2Symmetry.m_douLength = new Length { CalcValue = 5 };
            var map = new Dictionary<Guid, BaseModel>();

            var copy = (BranchYCombinedKIT)kitBranch.Copy(ref map);

            Assert.Equal(3, copy.m_Pipe1Symmetry.m_douLength.CalcValue);
            Assert.Equal(4, copy.m_Pipe2Symmetry.m_douLength.CalcValue);
            Assert.Equal(5, copy.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue);
            Assert.Equal(292, copy.BranchSymmetryWidth);
        }

        [Fact]
        public void RiserBranchTakesTheUpperPipeWhenTheOutdoorUnitMovesBelow()
        {
            // The Y branch of a riser whose outdoor unit was above still holds the lower riser in
            // slot 1; with the outdoor unit now below, slot 1 must take the upper riser.
            CuPipe up = RiserPipe(), down = RiserPipe();
            // The lower pipe's PipeData is kept to check that rewiring moves the pipe without
            // replacing its data.
            PipeData downData = down.m_PipeData;
            BranchY branch = new BranchY();
            branch.m_Pipe1 = down;
            // Outlet 2 is left as a placeholder, so only slot 1 is in question.
            branch.m_Pipe2.m_NextDev = new XDev { m_UpstreamDev = branch };
            VerticalPipe riser = new VerticalPipe(null) { m_OutdoorDirection = OutdoorDirection.ToDown,
                m_PipeUp = up, m_PipeDown = down, m_PipeCurrent = RiserPipe(), m_BranchY = branch };

            riser.UpdateBranchYUpstreamPipe();

            Assert.Same(up, branch.m_Pipe1);
            Assert.Same(downData, down.m_PipeData);
        }

        private static CuPipe RiserPipe()
        {
            // Each riser pipe gets its own PipeData with a new Guid, so the pipes can be told
            // apart.
            return new CuPipe { m_NextDev = new XDev(), m_PipeData = new PipeData { m_DeviceGuid = Guid.NewGuid() } };
        }

        [Fact]
        public void KitChangesReachTheRightPipingNode()
        {
            ProjectFixture.NewProject();
            // A unit whose piping node has no listener becomes an AHU kit component.
            SystemIDU single = new SystemIDU();
            // The piping node is created but not kept. Changing the unit into an AHU component
            // must not throw even though nothing listens to the node's event.
            new P_IDU(single);
            single.m_IDUInfo = new AHUKIT { m_IDUType = IDUType.AHU, m_bIsComponent = true };

            // A copied combined kit reacts to its own unit, not the original one.
            SystemIDU unit = new SystemIDU { m_IDUInfo = Kit(true) };
            SystemIDU unitCopy = new SystemIDU { m_IDUInfo = Kit(true) };
            var original = new P_CombineKIT(unit);
            // The map ties the original unit's Guid to unitCopy, so the copied kit follows
            // unitCopy instead of the original unit.
            var map = new Dictionary<Guid, BaseModel> { { unit.m_GuidSelf, unitCopy } };
            var copy = (P_CombineKIT)original.Copy(ref map);
            SystemIDU raisedByCopy = null, raisedByOriginal = null;
            copy.CombineKITHaveChangedToSingleUnitEvent += u => raisedByCopy = u;
            original.CombineKITHaveChangedToSingleUnitEvent += u => raisedByOriginal = u;

            // Making the copy's kit a non-component raises the single-unit event on the copy only,
            // with unitCopy as its argument.
            unitCopy.m_IDUInfo = Kit(false);

            Assert.Same(unitCopy, raisedByCopy);
            Assert.Null(raisedByOriginal);
        }

        private static AHUKIT Kit(bool component)
        {
            // A combined kit of two models. The component flag is what the tests switch to raise
            // the single-unit event.
            return new AHUKIT { m_IDUType = IDUType.AHUKIT, m_bIsComponent = component, m_strModel = "XK-D112PH/A+XK-D56PH/A",
                m_strModelCustomer = "XK-D112PH/A+XK-D56PH/A", m_strCapaSwitch = "112+56" };
        }
    }
}
