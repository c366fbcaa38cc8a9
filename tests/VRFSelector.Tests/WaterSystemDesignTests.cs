using VRFModel.HotWater;
using VRFSelector.ViewModel.Model;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The water system design kept for an outdoor system and the copy that the outdoor edit page
    /// works on.
    /// </summary>
    public class WaterSystemDesignTests
    {
        [Fact]
        public void EditingAFloorHeatingRoomOfTheCopyLeavesTheKeptDesignAlone()
        {
            HeatingRoom room = new HeatingRoom();
            WaterSystemDesign kept = new WaterSystemDesign();
            kept.FloorHeatingModel.FloorHeatingCollection.Add(new HeatingRoomModel { HeatLoadIndex = 80, RoomArea = 20, Room = room });

            WaterSystemDesign copy = kept.CloneObject();
            copy.FloorHeatingModel.FloorHeatingCollection[0].HeatLoadIndex = 100;
            copy.FloorHeatingModel.FloorHeatingCollection[0].RoomArea = 30;

            Assert.Equal(80, kept.FloorHeatingModel.FloorHeatingCollection[0].HeatLoadIndex);
            Assert.Equal(20, kept.FloorHeatingModel.FloorHeatingCollection[0].RoomArea);
            Assert.Same(room, copy.FloorHeatingModel.FloorHeatingCollection[0].Room);
        }
    }
}
