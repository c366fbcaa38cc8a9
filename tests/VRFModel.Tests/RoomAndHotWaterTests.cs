/*
 * Checks a room's effective height and area, the allowed refrigerant release weight looked up by
 * region and operating mode, and hot-water sizing. For hot-water sizing, HotWaterSystem and
 * HRHotWaterSystem give the same results from the same inputs.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.HotWater;
using Xunit;

namespace VRFModel.Tests
{
    public class RoomAndHotWaterTests
    {
        private static Length m(double v) { return new Length { CalcValue = v }; }

        [Fact]
        public void EffectiveHeightAndAreaFollowTheSensorAndTheCaps()
        {
            var room = new Room(Guid.NewGuid(), Guid.NewGuid(), "R1") { m_Height = m(3.6), m_FalseCeiling = m(2.8), m_RoomArea = new Area2 { CalcValue = 320 } };
            var info = new RoomInfo(Guid.NewGuid(), room) { m_InstallHeight = m(2.5), m_DuctOutletHeight = m(0.4) };
            var external = new IDUSeriesType { m_IsRefSensorBuiltIn = false };
            var builtIn = new IDUSeriesType { m_IsRefSensorBuiltIn = true };

            // The sensor type selects the rule: the same room gives 0.6 with an external sensor
            // and 2.2 with a built-in one.
            Assert.Equal(0.6, info.GetEffectiveHeight(external).CalcValue, 4);
            Assert.Equal(2.2, info.GetEffectiveHeight(builtIn).CalcValue, 4);
            info.m_DuctOutletHeight = m(0);
            // Once the duct outlet height is 0, the external-sensor result becomes 2.8, the false
            // ceiling height.
            Assert.Equal(2.8, info.GetEffectiveHeight(external).CalcValue, 4);
            // The 320 room area is capped at 250, while an area of 180, under the cap, comes back
            // unchanged.
            Assert.Equal(250, info.GetEffectiveArea2().CalcValue, 4);
            room.m_RoomArea = new Area2 { CalcValue = 180 };
            Assert.Equal(180, info.GetEffectiveArea2().CalcValue, 4);
        }

        [Fact]
        public void AllowedReleaseWeightIsLookedUpByRegionAndOperatingMode()
        {
            var weights = new RefrigerantReleaseWeight();
            weights.AddRefreleaseWeight(ReleasableRefrigerantType.Europe, OperatingModeType.Cooling, new Weight { CalcValue = 1.5 });
            weights.AddRefreleaseWeight(ReleasableRefrigerantType.Europe, OperatingModeType.Heating, new Weight { CalcValue = 2.5 });
            Assert.Equal(2.5, weights.GetRefReleaseWeight(ReleasableRefrigerantType.Europe, OperatingModeType.Heating).CalcValue, 4);
            // A region with no entry gives a weight of 0 rather than throwing.
            Assert.Equal(0, weights.GetRefReleaseWeight(ReleasableRefrigerantType.Asia, OperatingModeType.Heating).CalcValue);
        }

        [Fact]
        public void HotWaterSizingGivesDemandTankVolumeAndHeatingLoad()
        {
            var tanks = new List<WaterTank> { new WaterTank { m_WaterTankVol = new Volume { CalcValue = 200 } }, new WaterTank { m_WaterTankVol = new Volume { CalcValue = 300 } } };
            var rooms = new List<HeatingRoom>
            {
                new HeatingRoom { m_RoomArea = new Area2 { CalcValue = 20 }, m_HeatLoadIndex = new HeatLoad { CalcValue = 100 } },
                new HeatingRoom { m_RoomArea = new Area2 { CalcValue = 15 }, m_HeatLoadIndex = new HeatLoad { CalcValue = 80 } },
            };

            // A count of 4 with 50 each gives 220 rather than 200, so the total is more than the
            // plain product.
            Assert.Equal(220, HotWaterSystem.CalcTotalHotWaterReq(4, new Volume { CalcValue = 50 }).CalcValue, 4);
            // Tank volumes are summed: 200 + 300 = 500.
            Assert.Equal(500, HotWaterSystem.CalcTotalWaterTankVol(tanks).CalcValue, 4);
            // Area times heat load index is summed as 20 × 100 + 15 × 80 = 3200. CalcValue reads
            // 3.2 here, and the same total read in W reads 3200, so CalcValue holds kW.
            Assert.Equal(3.2, HotWaterSystem.CalcTotalHeatingReq(rooms).CalcValue, 4);

            Assert.Equal(220, HRHotWaterSystem.CalcTotalHotWaterReq(4, new Volume { CalcValue = 50 }).CalcValue, 4);
            Assert.Equal(500, HRHotWaterSystem.CalcTotalWaterTankVol(tanks).CalcValue, 4);
            Assert.Equal(3200, HRHotWaterSystem.CalcTotalHeatingReq(rooms).GetValue(EnergyUnit.W), 4);
        }
    }
}
