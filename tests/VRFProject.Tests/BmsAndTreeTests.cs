/*
 * Checks two parts of the project. Central-control groups link outdoor-unit systems with
 * controllers, and a group's guid is kept in the system's wiring list of global control groups, so
 * adding and deleting a group must update both sides. In the system tree, a device is added to the
 * project, a system and its floor are bound, and the device is dragged from the undeployed floor
 * onto the system floor. Deleting the system afterwards returns the device to the undeployed list.
 */
using System;
using System.Linq;
using VRFModel.BMS;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// Central-control groups and the building/system trees the project keeps for the canvas.
    /// </summary>
    [Collection("DataLayer")]
    public class BmsAndTreeTests
    {
        [Fact]
        public void ControlGroupAddsAndRemovesASystem()
        {
            Project.Project project = ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            ProjectFixture.HeatPumpPiping(system);
            // This is called after HeatPumpPiping and before the system joins a group, whose guid
            // then appears in m_WringSys.
            system.ResetWringSys();
            ControlGroup group = new ControlGroup();

            group.AddOutdoorUnit(system);
            group.AddController(new CentralizedController());
            project.m_CentralizedControl.AddControlGroup(group);

            Assert.Same(system, Assert.Single(group.m_ODUs).m_ODUSys);
            // The group's ODU entry wraps this same system, and the group's guid is recorded on
            // the system's wiring.
            Assert.Contains(group.m_GuidSelf, system.m_WringSys.m_GlobalControlGroupIDList);

            project.m_CentralizedControl.DelControlGroup(group);

            Assert.Empty(project.m_CentralizedControl.m_obControlGroups);
            // Deleting the group removes it from the project and removes its guid from the
            // system's list.
            Assert.DoesNotContain(group.m_GuidSelf, system.m_WringSys.m_GlobalControlGroupIDList);
            // RemoveOutdoorUnit takes a newly built BMS_ODU for the system, and the group's list
            // is empty afterwards.
            group.RemoveOutdoorUnit(new BMS_ODU(system));
            Assert.Empty(group.m_ODUs);
        }

        [Fact]
        public void SystemTreeMovesDevicesAndReleasesThemWithTheSystem()
        {
            Project.Project project = ProjectFixture.NewProject();
            SystemIDU idu = ProjectFixture.Indoor("IDU 1", 5.6);
            project.AddIDU_ToProject(idu);
            Guid sysGuid = Guid.NewGuid();
            // The first floor of the new project's first building is what the system floor points
            // to.
            BuildFloor floor = project.m_BuildTree.BuildList[0].FloorList[0];
            var system = new VRFModel.Canvas.System(sysGuid, "ODU 1", "NotConnected");
            var systemFloor = new SystemFloor(sysGuid, floor.FloorGuid, floor, TreeNodeType.SystemFloor);

            project.AddDevice(idu.m_DeviceData);
            project.AddSystem(system);
            project.BindingSystemFloor(systemFloor);
            // UndeployedDevices[0] is where AddDevice put the device. Dragging moves it onto the
            // system floor and sets its system guid, as the checks below show.
            project.DragMoveDevice(project.m_SystemTree.UndeployedDevices[0], systemFloor, idu.m_GuidSelf);
            project.EditSystemFloorName(floor.FloorGuid, "Level 2");

            // The rename changes the building floor object itself, which GetFloor returns by its
            // guid.
            Assert.Same(floor, project.GetFloor(floor.FloorGuid));
            Assert.Equal("Level 2", floor.Name);
            Assert.Equal(sysGuid, Assert.Single(systemFloor.DeviceList).m_SysGuid);
            Assert.Empty(project.m_SystemTree.UndeployedDevices[0].DeviceList);

            // After DeleteDevice with false and then DeleteSystem, the system list is empty and
            // the device is back, once, on the undeployed floor.
            project.DeleteDevice(sysGuid, floor.FloorGuid, idu.m_GuidSelf, false);
            project.DeleteSystem(sysGuid);

            Assert.Empty(project.m_SystemTree.SystemList);
            Assert.Equal(idu.m_GuidSelf, Assert.Single(project.m_SystemTree.UndeployedDevices[0].DeviceList).m_DeviceGuid);
        }

        [Fact]
        public void EditingADeviceOnAnUnknownFloorKeepsIt()
        {
            Project.Project project = ProjectFixture.NewProject();
            SystemIDU idu = ProjectFixture.Indoor("IDU 1", 5.6);
            project.AddIDU_ToProject(idu);
            Guid sysGuid = Guid.NewGuid();
            BuildFloor floor = project.m_BuildTree.BuildList[0].FloorList[0];
            var systemFloor = new SystemFloor(sysGuid, floor.FloorGuid, floor, TreeNodeType.SystemFloor);
            project.AddDevice(idu.m_DeviceData);
            project.AddSystem(new VRFModel.Canvas.System(sysGuid, "ODU 1", "NotConnected"));
            project.BindingSystemFloor(systemFloor);
            project.DragMoveDevice(project.m_SystemTree.UndeployedDevices[0], systemFloor, idu.m_GuidSelf);

            // The device now names the system but a floor guid that no floor has. EditDevice
            // leaves it on the system floor it already sits on.
            idu.m_DeviceData.m_SysGuid = sysGuid;
            idu.m_DeviceData.m_FloorGuid = Guid.NewGuid();
            project.EditDevice(idu.m_DeviceData);

            Assert.Equal(idu.m_GuidSelf, Assert.Single(systemFloor.DeviceList).m_DeviceGuid);
        }
    }
}
