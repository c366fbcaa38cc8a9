/*
 * Checks the building and system trees behind the canvas: a building's floors and rooms, a room's
 * indoor-unit ids, and a system's floors. The undeployed floor a system is created with receives
 * the devices of any floor deleted from that system.
 */
using System;
using System.Linq;
using VRFModel.Canvas;
using VRFSelectionCanvas.Model;
using Xunit;

namespace VRFModel.Tests
{
    public class TreeTests
    {
        [Fact]
        public void BuildingTreeAddsAndDeletesFloorsAndRooms()
        {
            var build = new Build("B1");
            // InitFloor makes one floor holding the one named room and a canvas with two layers
            // named by the last two arguments. The first layer's LayerGuid is empty, and the
            // second layer's BuildGuid is the building's.
            build.InitFloor("F1", "R1", "default", "tool");
            BuildFloor floor = Assert.Single(build.FloorList);
            Assert.Equal("R1", Assert.Single(floor.RoomList).m_RoomName);
            Assert.Equal(new[] { "default", "tool" }, floor.m_Canvas.m_Layers.Select(l => l.LayerName));
            Assert.Equal(Guid.Empty, floor.m_Canvas.m_Layers[0].LayerGuid);
            Assert.Equal(build.BuildGuid, floor.m_Canvas.m_Layers[1].BuildGuid);

            // Adding the floor already in the list does not duplicate it: with floor2 added there
            // are two floors, not three.
            build.AddFloor(floor);
            var floor2 = new BuildFloor(build.BuildGuid, "F2", "default", "tool");
            build.AddFloor(floor2);
            Assert.Equal(2, build.FloorList.Count);
            build.DeleteFloor(floor);
            Assert.Same(floor2, Assert.Single(build.FloorList));

            var room = new Room(build.BuildGuid, floor2.FloorGuid, "R2");
            floor2.AddRoom(room);
            // A repeated AddRoom of the same room is ignored.
            floor2.AddRoom(room);
            Assert.Single(floor2.RoomList);
            Guid idu = Guid.NewGuid();
            room.AddIDU(idu);
            Assert.True(room.IsContainsIDU(idu));
            room.RemoveIDU(idu);
            Assert.False(room.IsContainsIDU(idu));
            floor2.DelRoom(room);
            Assert.Empty(floor2.RoomList);
        }

        [Fact]
        public void DeletingASystemFloorMovesItsDevicesToTheUndeployedFloor()
        {
            var system = new VRFModel.Canvas.System(Guid.NewGuid(), "S1", "Undeployed");
            SystemFloor undeployed = Assert.Single(system.FloorList);
            // The undeployed floor made by the constructor has an empty floor guid, which is how
            // DeleteSystemFloor(Guid.Empty) refers to it in the last test.
            Assert.Equal(Guid.Empty, undeployed.FloorGuid);

            var buildFloor = new BuildFloor(Guid.NewGuid(), "F1", "default", "tool");
            var floor = new SystemFloor(system.SystemGuid, buildFloor.FloorGuid, buildFloor, VRFModel.Enum.TreeNodeType.SystemFloor);
            system.AddFloor(floor);
            // The repeated AddFloor is ignored, so deleting this floor later leaves only the
            // undeployed one.
            system.AddFloor(floor);
            var device = new DeviceData { m_DeviceGuid = Guid.NewGuid(), m_SysGuid = Guid.NewGuid() };
            floor.AddDevice(device);
            // AddDevice overwrites the device's system guid with the system guid of the floor.
            Assert.Equal(system.SystemGuid, device.m_SysGuid);

            system.DeleteSystemFloor(floor.FloorGuid);
            Assert.Same(undeployed, Assert.Single(system.FloorList));
            // DeleteDevice returns the removed device, which is the same instance moved over from
            // the deleted floor.
            Assert.Same(device, undeployed.DeleteDevice(device.m_DeviceGuid));
            Assert.Empty(undeployed.DeviceList);
        }

        [Fact]
        public void DeletingTheUndeployedFloorThatHoldsDevicesDoesNotThrow()
        {
            var system = new VRFModel.Canvas.System(Guid.NewGuid(), "S1", "Undeployed");
            system.FloorList[0].AddDevice(new DeviceData { m_DeviceGuid = Guid.NewGuid() });
            // Deleting the undeployed floor while it holds a device is only checked not to throw;
            // what becomes of the floor is not asserted.
            Assert.Null(Record.Exception(() => system.DeleteSystemFloor(Guid.Empty)));
        }
    }
}
