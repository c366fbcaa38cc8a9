/*
 * Checks that the drawing page's system tree, built by CanvasLogic from the project's tree, stays
 * in step with the project when devices are moved onto a floor and deleted. Each test gets a fresh
 * project from the constructor: two indoor units added as devices, which start undeployed, and one
 * system bound to the first floor of the first building. In the deletion test, every tree change
 * is paired with the same project call made first, and the final assertions compare the two trees
 * node for node.
 */
using System;
using System.Linq;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.Tests;
using VRFSelector.Model;
using VRFSelector.ViewModel.Logic;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The drawing page's system tree: built from the project's tree by CanvasLogic as VmDrawing
    /// builds it, then moved and deleted in step with the project as VmDrawing does (VmDrawing
    /// itself starts from Application.Current and PageConst, which need WPF).
    /// </summary>
    [Collection("DataLayer")]
    public class SystemTreeTests
    {
        /// <summary>
        /// Field initializers run before the constructor, so the project and both units exist by
        /// the time the constructor reads the building tree.
        /// </summary>
        private readonly VRFProject.Project.Project project = ProjectFixture.NewProject();
        private readonly Guid sysGuid = Guid.NewGuid();
        private readonly BuildFloor floor;
        /// <summary>
        /// Both units have the same capacity; only their names and GUIDs tell them apart.
        /// </summary>
        private readonly SystemIDU[] idus = { ProjectFixture.Indoor("IDU 1", 5.6), ProjectFixture.Indoor("IDU 2", 5.6) };

        public SystemTreeTests()
        {
            floor = project.m_BuildTree.BuildList[0].FloorList[0];
            foreach (SystemIDU idu in idus)
            {
                project.AddIDU_ToProject(idu);
                project.AddDevice(idu.m_DeviceData);
            }
            // The system's GUID is the one every lookup below uses; binding it to the floor gives
            // the tree a system-floor node to move devices into.
            project.AddSystem(new VRFModel.Canvas.System(sysGuid, "ODU 1", "NotConnected"));
            project.BindingSystemFloor(new SystemFloor(sysGuid, floor.FloorGuid, floor, TreeNodeType.SystemFloor));
        }

        /// <summary>
        /// A new tree is built from the project's current system tree on each call, so it reflects
        /// whatever the project holds at that moment.
        /// </summary>
        private SystemTree Tree()
        {
            // the building tree's floor nodes read PageConst (WPF-typed statics): the nodes are made
            // without them, as for floors the building tree does not hold
            return new CanvasLogic().GetSystemTree(project.m_SystemTree, new BuildTree());
        }

        [Fact]
        public void DragMoveDeviceMovesTheNodeIntoTheSystemFloor()
        {
            SystemTree tree = Tree();
            SystemFloorNode target = tree.GetSystemFloorNode(sysGuid, floor.FloorGuid);

            // Only the tree is moved here, yet the test expects the device data's floor GUID in
            // the project to be set to the floor as well.
            tree.DragMoveDevice(tree.GetUndeployedDevices(), target, idus[0].m_GuidSelf);

            Assert.Equal(idus[0].m_GuidSelf, Assert.Single(target.DeviceList).DeviceGuid);
            Assert.Equal(floor.FloorGuid, idus[0].m_DeviceData.m_FloorGuid);
            Assert.Equal(idus[1].m_GuidSelf, Assert.Single(tree.GetUndeployedDevices().DeviceList).DeviceGuid);
            Assert.Equal(floor.FloorGuid, tree.GetDeviceNodeFloor(sysGuid, idus[0].m_GuidSelf));
        }

        [Fact]
        public void DeletedDeviceStaysInTheSystemOnlyWhenKept()
        {
            SystemTree tree = Tree();
            SystemFloorNode source = tree.GetUndeployedDevices();
            SystemFloorNode target = tree.GetSystemFloorNode(sysGuid, floor.FloorGuid);
            foreach (SystemIDU idu in idus)
            {
                idu.m_DeviceData.m_SysGuid = sysGuid;
                // The project is moved first and the tree after; the system GUID is set beforehand
                // so each device belongs to the system being filled.
                project.DragMoveDevice(source.m_SystemFloor, target.m_SystemFloor, idu.m_GuidSelf);
                tree.DragMoveDevice(source, target, idu.m_GuidSelf);
            }

            // The last argument decides what a deletion keeps: with true the unit leaves the floor
            // but stays under the system, with false it goes back to the undeployed devices.
            project.DeleteDevice(sysGuid, floor.FloorGuid, idus[0].m_GuidSelf, true);
            tree.DeleteSysDevice(sysGuid, floor.FloorGuid, idus[0].m_GuidSelf, true);
            project.DeleteDevice(sysGuid, floor.FloorGuid, idus[1].m_GuidSelf, false);
            tree.DeleteSysDevice(sysGuid, floor.FloorGuid, idus[1].m_GuidSelf, false);

            Assert.Empty(target.DeviceList);
            SystemNode system = tree.GetSystemNode(sysGuid);
            Assert.Equal(idus[0].m_GuidSelf, Assert.Single(system.FloorList[0].DeviceList).DeviceGuid);
            Assert.Equal(idus[1].m_GuidSelf, Assert.Single(source.DeviceList).DeviceGuid);
            // the tree stays as the project's
            Assert.Equal(project.m_SystemTree.SystemList[0].FloorList[0].DeviceList.Select(d => d.m_DeviceGuid), system.FloorList[0].DeviceList.Select(d => d.DeviceGuid));
            Assert.Equal(project.m_SystemTree.UndeployedDevices[0].DeviceList.Select(d => d.m_DeviceGuid), source.DeviceList.Select(d => d.DeviceGuid));
        }
    }
}
