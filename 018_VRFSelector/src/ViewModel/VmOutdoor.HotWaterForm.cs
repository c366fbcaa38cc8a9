/*
 * Copies hot-water and floor-heating design data between project system objects and the form
 * models of the outdoor unit editor, and adds or edits outdoor project systems. GetHRHotWater and
 * the two floor-heating builders read a system's tanks, generators and heating rooms into numbered
 * slots or row models. SetWaterCollection, SetFloorCollection and SetHRFloorCollection fill the
 * pick lists held by CurrentOutdoorDesign, then point each current choice at an entry of those
 * lists. The add and edit methods build a ProjectSystem through SetOutdoorValue, hand it to
 * project, and turn a failure's exception message into a localized message box. The edit methods
 * work on a deep copy of the listSystem entry whose id is CurrentSelectOutdoorId and give the
 * result that same id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.OutdoorUnit;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFCommon;
using VRFDataBase;
using VRFProject.Project;
namespace VRFSelector.ViewModel
{
    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// Builds a new HRHotWater form model from a heat-recovery hot-water system. Scalar totals
        /// are copied first. Then three switches spread the tanks, generators and heating rooms
        /// over six fixed numbered slots each. Slots past the list's count are set to null or 0, so
        /// the result never keeps values from an earlier system. A count of 0 or above 6 matches no
        /// case, and that group's slots keep whatever the new HRHotWater starts with.
        /// </summary>
        private HRHotWater GetHRHotWater(HRHotWaterSystem waterSys)
        {
            HRHotWater hotWater = new HRHotWater();
            // People count and the water figures are copied as UI values, which are the values in
            // the units the form shows.
            hotWater.PeopleNum = waterSys.m_iNumPeople;
            hotWater.AvgDailyWater = waterSys.m_douAvgWaterConsumption.UIValue;
            hotWater.TotalWaterConsum = waterSys.m_douTotalHotWaterReq.UIValue;
            hotWater.TotalWaterTankVolune = waterSys.m_douTotalWaterTankVol.UIValue;
            // The floor-heating total is read through UIValue_Capa, the capacity form of the
            // value, and not through UIValue.
            hotWater.TotalFloorHeatingConsum = waterSys.m_douTotalHeatingReq.UIValue_Capa;
            // Each tank case fills slot n from list index n-1 in list order. For example, with two
            // tanks, WaterTank1Model and WaterTank2Model hold items 0 and 1, DropForOdu1 and
            // DropForOdu2 hold their m_FallToODU values, and oWT1Value and oWT2Value hold their
            // m_WaterTankVol values. Slots 3 to 6 become null or 0.
            switch (waterSys.m_obWaterTanks.Count)
            {
                case 1:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = null;
                    hotWater.WaterTank3Model = null;
                    hotWater.WaterTank4Model = null;
                    hotWater.WaterTank5Model = null;
                    hotWater.WaterTank6Model = null;
                    // WaterTank1Model was just set to list item 0, so this reads the same tank's
                    // fall value as reading it through the list would.
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = 0;
                    hotWater.DropForOdu3 = 0;
                    hotWater.DropForOdu4 = 0;
                    hotWater.DropForOdu5 = 0;
                    hotWater.DropForOdu6 = 0;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = 0;
                    hotWater.oWT3Value = 0;
                    hotWater.oWT4Value = 0;
                    hotWater.oWT5Value = 0;
                    hotWater.oWT6Value = 0;
                    break;
                case 2:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = waterSys.m_obWaterTanks[1];
                    hotWater.WaterTank3Model = null;
                    hotWater.WaterTank4Model = null;
                    hotWater.WaterTank5Model = null;
                    hotWater.WaterTank6Model = null;
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = hotWater.WaterTank2Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu3 = 0;
                    hotWater.DropForOdu4 = 0;
                    hotWater.DropForOdu5 = 0;
                    hotWater.DropForOdu6 = 0;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = waterSys.m_obWaterTanks[1].m_WaterTankVol.UIValue;
                    hotWater.oWT3Value = 0;
                    hotWater.oWT4Value = 0;
                    hotWater.oWT5Value = 0;
                    hotWater.oWT6Value = 0;
                    break;
                case 3:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = waterSys.m_obWaterTanks[1];
                    hotWater.WaterTank3Model = waterSys.m_obWaterTanks[2];
                    hotWater.WaterTank4Model = null;
                    hotWater.WaterTank5Model = null;
                    hotWater.WaterTank6Model = null;
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = hotWater.WaterTank2Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu3 = hotWater.WaterTank3Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu4 = 0;
                    hotWater.DropForOdu5 = 0;
                    hotWater.DropForOdu6 = 0;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = waterSys.m_obWaterTanks[1].m_WaterTankVol.UIValue;
                    hotWater.oWT3Value = waterSys.m_obWaterTanks[2].m_WaterTankVol.UIValue;
                    hotWater.oWT4Value = 0;
                    hotWater.oWT5Value = 0;
                    hotWater.oWT6Value = 0;
                    break;
                case 4:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = waterSys.m_obWaterTanks[1];
                    hotWater.WaterTank3Model = waterSys.m_obWaterTanks[2];
                    hotWater.WaterTank4Model = waterSys.m_obWaterTanks[3];
                    hotWater.WaterTank5Model = null;
                    hotWater.WaterTank6Model = null;
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = hotWater.WaterTank2Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu3 = hotWater.WaterTank3Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu4 = hotWater.WaterTank4Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu5 = 0;
                    hotWater.DropForOdu6 = 0;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = waterSys.m_obWaterTanks[1].m_WaterTankVol.UIValue;
                    hotWater.oWT3Value = waterSys.m_obWaterTanks[2].m_WaterTankVol.UIValue;
                    hotWater.oWT4Value = waterSys.m_obWaterTanks[3].m_WaterTankVol.UIValue;
                    hotWater.oWT5Value = 0;
                    hotWater.oWT6Value = 0;
                    break;
                case 5:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = waterSys.m_obWaterTanks[1];
                    hotWater.WaterTank3Model = waterSys.m_obWaterTanks[2];
                    hotWater.WaterTank4Model = waterSys.m_obWaterTanks[3];
                    hotWater.WaterTank5Model = waterSys.m_obWaterTanks[4];
                    hotWater.WaterTank6Model = null;
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = hotWater.WaterTank2Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu3 = hotWater.WaterTank3Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu4 = hotWater.WaterTank4Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu5 = hotWater.WaterTank5Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu6 = 0;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = waterSys.m_obWaterTanks[1].m_WaterTankVol.UIValue;
                    hotWater.oWT3Value = waterSys.m_obWaterTanks[2].m_WaterTankVol.UIValue;
                    hotWater.oWT4Value = waterSys.m_obWaterTanks[3].m_WaterTankVol.UIValue;
                    hotWater.oWT5Value = waterSys.m_obWaterTanks[4].m_WaterTankVol.UIValue;
                    hotWater.oWT6Value = 0;
                    break;
                case 6:
                    hotWater.WaterTank1Model = waterSys.m_obWaterTanks[0];
                    hotWater.WaterTank2Model = waterSys.m_obWaterTanks[1];
                    hotWater.WaterTank3Model = waterSys.m_obWaterTanks[2];
                    hotWater.WaterTank4Model = waterSys.m_obWaterTanks[3];
                    hotWater.WaterTank5Model = waterSys.m_obWaterTanks[4];
                    hotWater.WaterTank6Model = waterSys.m_obWaterTanks[5];
                    hotWater.DropForOdu1 = hotWater.WaterTank1Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu2 = hotWater.WaterTank2Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu3 = hotWater.WaterTank3Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu4 = hotWater.WaterTank4Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu5 = hotWater.WaterTank5Model.m_FallToODU.UIValue;
                    hotWater.DropForOdu6 = hotWater.WaterTank6Model.m_FallToODU.UIValue;
                    hotWater.oWT1Value = waterSys.m_obWaterTanks[0].m_WaterTankVol.UIValue;
                    hotWater.oWT2Value = waterSys.m_obWaterTanks[1].m_WaterTankVol.UIValue;
                    hotWater.oWT3Value = waterSys.m_obWaterTanks[2].m_WaterTankVol.UIValue;
                    hotWater.oWT4Value = waterSys.m_obWaterTanks[3].m_WaterTankVol.UIValue;
                    hotWater.oWT5Value = waterSys.m_obWaterTanks[4].m_WaterTankVol.UIValue;
                    hotWater.oWT6Value = waterSys.m_obWaterTanks[5].m_WaterTankVol.UIValue;
                    break;
            }

            // Generators use the same slot pattern as tanks, filling a model slot and a
            // GDropForOdu slot. They have no volume slot. A generator count of 3, for example,
            // fills GeneratorModel1 to 3 and GDropForOdu1 to 3, and clears slots 4 to 6.
            switch (waterSys.m_obGenerator.Count)
            {
                case 1:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = null;
                    hotWater.GeneratorModel3 = null;
                    hotWater.GeneratorModel4 = null;
                    hotWater.GeneratorModel5 = null;
                    hotWater.GeneratorModel6 = null;

                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = 0;
                    hotWater.GDropForOdu3 = 0;
                    hotWater.GDropForOdu4 = 0;
                    hotWater.GDropForOdu5 = 0;
                    hotWater.GDropForOdu6 = 0;
                    break;
                case 2:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = waterSys.m_obGenerator[1];
                    hotWater.GeneratorModel3 = null;
                    hotWater.GeneratorModel4 = null;
                    hotWater.GeneratorModel5 = null;
                    hotWater.GeneratorModel6 = null;
                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                    hotWater.GDropForOdu3 = 0;
                    hotWater.GDropForOdu4 = 0;
                    hotWater.GDropForOdu5 = 0;
                    hotWater.GDropForOdu6 = 0;
                    break;
                case 3:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = waterSys.m_obGenerator[1];
                    hotWater.GeneratorModel3 = waterSys.m_obGenerator[2];
                    hotWater.GeneratorModel4 = null;
                    hotWater.GeneratorModel5 = null;
                    hotWater.GeneratorModel6 = null;
                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                    hotWater.GDropForOdu3 = waterSys.m_obGenerator[2].m_FallToODU.UIValue;
                    hotWater.GDropForOdu4 = 0;
                    hotWater.GDropForOdu5 = 0;
                    hotWater.GDropForOdu6 = 0;
                    break;
                case 4:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = waterSys.m_obGenerator[1];
                    hotWater.GeneratorModel3 = waterSys.m_obGenerator[2];
                    hotWater.GeneratorModel4 = waterSys.m_obGenerator[3];
                    hotWater.GeneratorModel5 = null;
                    hotWater.GeneratorModel6 = null;
                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                    hotWater.GDropForOdu3 = waterSys.m_obGenerator[2].m_FallToODU.UIValue;
                    hotWater.GDropForOdu4 = waterSys.m_obGenerator[3].m_FallToODU.UIValue;
                    hotWater.GDropForOdu5 = 0;
                    hotWater.GDropForOdu6 = 0;
                    break;
                case 5:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = waterSys.m_obGenerator[1];
                    hotWater.GeneratorModel3 = waterSys.m_obGenerator[2];
                    hotWater.GeneratorModel4 = waterSys.m_obGenerator[3];
                    hotWater.GeneratorModel5 = waterSys.m_obGenerator[4];
                    hotWater.GeneratorModel6 = null;
                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                    hotWater.GDropForOdu3 = waterSys.m_obGenerator[2].m_FallToODU.UIValue;
                    hotWater.GDropForOdu4 = waterSys.m_obGenerator[3].m_FallToODU.UIValue;
                    hotWater.GDropForOdu5 = waterSys.m_obGenerator[4].m_FallToODU.UIValue;
                    hotWater.GDropForOdu6 = 0;
                    break;
                case 6:
                    hotWater.GeneratorModel1 = waterSys.m_obGenerator[0];
                    hotWater.GeneratorModel2 = waterSys.m_obGenerator[1];
                    hotWater.GeneratorModel3 = waterSys.m_obGenerator[2];
                    hotWater.GeneratorModel4 = waterSys.m_obGenerator[3];
                    hotWater.GeneratorModel5 = waterSys.m_obGenerator[4];
                    hotWater.GeneratorModel6 = waterSys.m_obGenerator[5];
                    hotWater.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    hotWater.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                    hotWater.GDropForOdu3 = waterSys.m_obGenerator[2].m_FallToODU.UIValue;
                    hotWater.GDropForOdu4 = waterSys.m_obGenerator[3].m_FallToODU.UIValue;
                    hotWater.GDropForOdu5 = waterSys.m_obGenerator[4].m_FallToODU.UIValue;
                    hotWater.GDropForOdu6 = waterSys.m_obGenerator[5].m_FallToODU.UIValue;
                    break;
            }

            // Only each room's energy is kept, in oFL1Value to oFL6Value. Room objects and room
            // areas are not copied into this model.
            switch (waterSys.m_obHeatingRooms.Count)
            {
                case 1:
                    // The room energy is read in its capacity form, like TotalFloorHeatingConsum
                    // above.
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = 0;
                    hotWater.oFL3Value = 0;
                    hotWater.oFL4Value = 0;
                    hotWater.oFL5Value = 0;
                    hotWater.oFL6Value = 0;
                    break;
                case 2:
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = waterSys.m_obHeatingRooms[1].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL3Value = 0;
                    hotWater.oFL4Value = 0;
                    hotWater.oFL5Value = 0;
                    hotWater.oFL6Value = 0;
                    break;
                case 3:
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = waterSys.m_obHeatingRooms[1].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL3Value = waterSys.m_obHeatingRooms[2].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL4Value = 0;
                    hotWater.oFL5Value = 0;
                    hotWater.oFL6Value = 0;
                    break;
                case 4:
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = waterSys.m_obHeatingRooms[1].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL3Value = waterSys.m_obHeatingRooms[2].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL4Value = waterSys.m_obHeatingRooms[3].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL5Value = 0;
                    hotWater.oFL6Value = 0;
                    break;
                case 5:
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = waterSys.m_obHeatingRooms[1].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL3Value = waterSys.m_obHeatingRooms[2].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL4Value = waterSys.m_obHeatingRooms[3].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL5Value = waterSys.m_obHeatingRooms[4].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL6Value = 0;
                    break;
                case 6:
                    hotWater.oFL1Value = waterSys.m_obHeatingRooms[0].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL2Value = waterSys.m_obHeatingRooms[1].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL3Value = waterSys.m_obHeatingRooms[2].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL4Value = waterSys.m_obHeatingRooms[3].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL5Value = waterSys.m_obHeatingRooms[4].m_heatroomEnergy.UIValue_Capa;
                    hotWater.oFL6Value = waterSys.m_obHeatingRooms[5].m_heatroomEnergy.UIValue_Capa;
                    break;
            }
            return hotWater;
        }

        /// <summary>
        /// Builds a FloorHeating form model from a standard hot-water system. Each heating room
        /// becomes one HeatingRoomModel row, in list order, with no upper limit. An empty room list
        /// gives a model with only the total set and no rows.
        /// </summary>
        private FloorHeating GetFloorHeating(HotWaterSystem waterSys)
        {
            FloorHeating floorHeating = new FloorHeating();
            // This total comes from m_douTotalHeatingReq. GetHRFloorHeating reads
            // m_douTotalHeatingReqVol instead.
            floorHeating.TotalLoadOfHeating = waterSys.m_douTotalHeatingReq.UIValue_Capa;
            foreach (HeatingRoom heatingRoom in waterSys.m_obHeatingRooms)
            {
                HeatingRoomModel heatingRoomModel = new HeatingRoomModel();
                heatingRoomModel.HeatLoadIndex = heatingRoom.m_HeatLoadIndex.UIValue;
                // Room area is taken in its square-feet form, UIValue_ft2.
                heatingRoomModel.RoomArea = heatingRoom.m_RoomArea.UIValue_ft2;
                // The row keeps a reference to the system's own HeatingRoom. SetFloorCollection
                // later matches on that room's m_GuidSelft.
                heatingRoomModel.Room = heatingRoom;
                floorHeating.FloorHeatingCollection.Add(heatingRoomModel);
            }
            return floorHeating;
        }

        /// <summary>
        /// Builds a FloorHeating form model in the same way as GetFloorHeating, but for a
        /// heat-recovery system. The only difference is the source of the total heating load.
        /// </summary>
        private FloorHeating GetHRFloorHeating(HRHotWaterSystem waterSys)
        {
            FloorHeating floorHeating = new FloorHeating();
            floorHeating.TotalLoadOfHeating = waterSys.m_douTotalHeatingReqVol.UIValue_Capa;
            foreach (HeatingRoom heatingRoom in waterSys.m_obHeatingRooms)
            {
                HeatingRoomModel heatingRoomModel = new HeatingRoomModel();
                heatingRoomModel.HeatLoadIndex = heatingRoom.m_HeatLoadIndex.UIValue;
                heatingRoomModel.RoomArea = heatingRoom.m_RoomArea.UIValue_ft2;
                heatingRoomModel.Room = heatingRoom;
                floorHeating.FloorHeatingCollection.Add(heatingRoomModel);
            }
            return floorHeating;
        }

        /// <summary>
        /// Finds the outdoor series entry that fits a design context and an outdoor unit. It
        /// returns null when no listed series matches.
        /// </summary>
        private OduSeries GetOduSeries(VRFSelectionLogic.OutdoorDesignContext.BaseODUDgnContext context, BaseODUInfo oduinfo)
        {
            // The candidate list is narrowed by the context's function type and electric source,
            // given as strings, and by the unit type's selector type and refrigerant type.
            ObservableCollection<OduSeries> items = GetOutdoorSeries(context.m_FuncType.ToString(),
                   context.m_ElectricSource.ToString(),
                   oduinfo.m_ODUType.m_SelectorType,
                   oduinfo.m_ODUType.m_RefrigerantType);
            // The first item matching any one of three tests wins: same series ID, same series
            // flag as the first basic unit, or same series flag as the context. The tests are
            // checked in that order for each item. Because of the OR, list order can matter more
            // than which test is the closest match. m_obBasicUnits[0] is read only for items whose
            // ID does not match, and such a read needs at least one basic unit.
            var query = items.FirstOrDefault(p => p.SeriesID == oduinfo.m_iSeriesID
                                                                       || p.SeriesFlag == oduinfo.m_obBasicUnits[0].m_strSeriesFlag
                                                                       || p.SeriesFlag == context.m_strSeriesFlag);
            return query;
        }

        /// <summary>
        /// Adds a newly configured outdoor system to the project and makes it the current
        /// selection.
        /// </summary>
        public void AddOutdoor()
        {
            // SetOutdoorValue runs outside the try. A failure while building the system therefore
            // leaves this method, and only a failure in AddProjectSystem is shown as a message box
            // here.
            ProjectSystem ps = SetOutdoorValue(false, false);
            // For the one model string compared here, the actual capacity ratio of the added
            // system ends up as 1.
            if (ps.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
            {
                ps.m_ODUInfo.m_douActualCapaRatio = ps.m_ODUDgnContext.m_SysIDUCapa.CalcValue / ps.m_ODUInfo.m_douUnitCapa.CalcValue;
                ps.m_ODUInfo.m_douActualCapaRatio = 1;
            }
            // CurrentSelectOutdoorId changes only after AddProjectSystem returns without throwing.
            // A failed add leaves the previous selection in place.
            try
            {
                project.AddProjectSystem(ps);
                CurrentSelectOutdoorId = ps.m_GuidSelf;
            }
            catch (Exception vm)
            {
                // The exception message is used as a language key. The key "Dgn0011" is shown with
                // the text of "Dgn0013", and any other message is looked up as it stands.
                if (vm.Message == "Dgn0011")
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0013"));
                }
                else
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(vm.Message));
                }


            }
        }

        /// <summary>
        /// Replaces the selected outdoor system with an edited version. The try covers finding,
        /// copying, building and saving, so a failure in any of these steps ends in a message box.
        /// </summary>
        public void EditOutdoor()
        {
            try
            {
                // The system to edit is the first entry of listSystem whose id equals
                // CurrentSelectOutdoorId.
                ProjectSystem orginalSystem = listSystem.FirstOrDefault(item => item.m_GuidSelf == CurrentSelectOutdoorId);
                // The edit is done on a deep copy, so SetOutdoorValue does not change the listed
                // system while the edit is being built.
                ProjectSystem modifySystem = VRFHelper.DeepCopy<ProjectSystem>(orginalSystem);
                ProjectSystem ps = SetOutdoorValue(modifySystem, true, false);
                // The copy is given the selected id, so EditProjectSystem receives the same id as
                // the system it replaces.
                ps.m_GuidSelf = CurrentSelectOutdoorId;
                project.EditProjectSystem(ps);
            }
            catch (Exception vm)
            {
                if (vm.Message == "Dgn0011")
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0013"));
                }
                else
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(vm.Message));
                }


            }


        }

        /// <summary>
        /// Adds an outdoor system in the same way as AddOutdoor, but with SetOutdoorValue's second
        /// flag set to true.
        /// </summary>
        public void AddCanvasOutdoor()
        {
            try
            {
                // Unlike AddOutdoor, building the system happens inside the try, so a failure in
                // SetOutdoorValue is also shown as a message box.
                ProjectSystem ps = SetOutdoorValue(false, true);
                if (ps.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
                {
                    ps.m_ODUInfo.m_douActualCapaRatio = ps.m_ODUDgnContext.m_SysIDUCapa.CalcValue / ps.m_ODUInfo.m_douUnitCapa.CalcValue;
                    ps.m_ODUInfo.m_douActualCapaRatio = 1;
                }
                project.AddProjectSystem(ps);
                CurrentSelectOutdoorId = ps.m_GuidSelf;
            }
            catch (Exception vm)
            {
                // No "Dgn0011" remapping is done here. Every message, that one included, is looked
                // up as a language key as it stands.
                System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(vm.Message));
            }
        }

        /// <summary>
        /// Edits the selected system like EditOutdoor, but with both SetOutdoorValue flags set to
        /// true and with an extra true argument passed to EditProjectSystem.
        /// </summary>
        public void EditCanvasOutdoor()
        {
            try
            {
                ProjectSystem orginalSystem = listSystem.FirstOrDefault(item => item.m_GuidSelf == CurrentSelectOutdoorId);
                ProjectSystem modifySystem = VRFHelper.DeepCopy<ProjectSystem>(orginalSystem);
                // The deep copy keeps the listed system unchanged until EditProjectSystem takes
                // the result.
                ProjectSystem ps = SetOutdoorValue(modifySystem, true, true);
                ps.m_GuidSelf = CurrentSelectOutdoorId;
                project.EditProjectSystem(ps, true);
            }
            catch (Exception vm)
            {
                if (vm.Message == "Dgn0011")
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0013"));
                }
                else
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(vm.Message));
                }


            }
        }

        /// <summary>
        /// Edits the selected system like EditOutdoor, but both SetOutdoorValue flags after the
        /// system are false.
        /// </summary>
        public void EditRoofTopOutdoor()
        {
            try
            {
                ProjectSystem orginalSystem = listSystem.FirstOrDefault(item => item.m_GuidSelf == CurrentSelectOutdoorId);
                ProjectSystem modifySystem = VRFHelper.DeepCopy<ProjectSystem>(orginalSystem);
                // The first flag is false here, where EditOutdoor and EditCanvasOutdoor pass true.
                ProjectSystem ps = SetOutdoorValue(modifySystem, false, false);
                ps.m_GuidSelf = CurrentSelectOutdoorId;
                project.EditProjectSystem(ps);
            }
            catch (Exception vm)
            {
                if (vm.Message == "Dgn0011")
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0013"));
                }
                else
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(vm.Message));
                }


            }
        }

        /// <summary>
        /// Fills the water tank pick list of the current outdoor design, then points
        /// WaterTank1Model and WaterTank2Model at list entries that match the tanks already
        /// selected.
        /// </summary>
        public void SetWaterCollection()
        {
            WaterSystemDesign designModel = CurrentOutdoorDesign.WaterSystemDesignModel;

            // The solar connection flag and the floor-heating flag come from the design model and
            // limit which tanks the helper returns.
            bool isConnectedOutside = designModel.IsSolarPowerConnetion;
            bool isUsefloorHeating = designModel.IsSelectedFloorHeating;
            // The helper also gets the outdoor wind orientation and the basic units of the current
            // outdoor unit.
            List<WaterTank> waterTanks = waterHelper.GetWaterTank(CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation,isConnectedOutside, isUsefloorHeating,
                CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits);

            // The tanks are appended without clearing WaterTankCollection first, so items already
            // in it stay and come before the new ones.
            foreach (WaterTank waterTank in waterTanks)
            {
                designModel.HotWaterModel.WaterTankCollection.Add(waterTank);
            }


            // Exactly one selected tank sets only WaterTank1Model. WaterTank2Model is not touched
            // in that case.
            if (designModel.HotWaterModel.SelectedWaterTankCollection.Count > 0 && designModel.HotWaterModel.SelectedWaterTankCollection.Count < 2)
            {
                // The match is on m_UnitModel, so the slot gets the first list entry with the same
                // model, or null if none has it. The slot then holds an instance from
                // WaterTankCollection and not the selected object itself.
                var para = designModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == designModel.HotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                designModel.HotWaterModel.WaterTank1Model = para;
            }
            else if (designModel.HotWaterModel.SelectedWaterTankCollection.Count > 1)
            {
                // With two or more selected tanks, only the first two are mapped into slots 1 and
                // 2. Any further selections are not placed in a slot here.
                var para1 = designModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == designModel.HotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                var para2 = designModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == designModel.HotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                designModel.HotWaterModel.WaterTank1Model = para1;
                designModel.HotWaterModel.WaterTank2Model = para2;
            }
        }

        /// <summary>
        /// Gives each floor-heating row of the standard water design the full room pick list, then
        /// points the row's Room at the list entry with the same id.
        /// </summary>
        public void SetFloorCollection()
        {
            WaterSystemDesign designModel = CurrentOutdoorDesign.WaterSystemDesignModel;

            // The rooms are fetched once, and the same HeatingRoom instances are added to every
            // row's list.
            List<HeatingRoom> heatingRooms = waterHelper.GetHeatingRoom();
            // With zero rows the loop does nothing and the fetched rooms are not used.
            for (int i = 0; i < designModel.FloorHeatingModel.FloorHeatingCollection.Count; i++)
            {
                foreach (HeatingRoom heatingRoom in heatingRooms)
                {
                    // Room type text is replaced with its localized text before the room joins the
                    // list. Because the instances are shared, each pass of the row loop runs the
                    // lookup again on text an earlier pass already replaced.
                    heatingRoom.m_RoomType = LanguageHelper.GetControlLanguage(heatingRoom.m_RoomType);
                    designModel.FloorHeatingModel.FloorHeatingCollection[i].AllFloorHeatingCollection.Add(heatingRoom);
                }

                // Room is matched by m_GuidSelft among the entries just added. It becomes null if
                // no entry has the row's id, and the row's current Room must not be null for the
                // comparison to run.
                designModel.FloorHeatingModel.FloorHeatingCollection[i].Room =
                    designModel.FloorHeatingModel.FloorHeatingCollection[i].AllFloorHeatingCollection.FirstOrDefault(
                        p => p.m_GuidSelft == designModel.FloorHeatingModel.FloorHeatingCollection[i].Room.m_GuidSelft);
            }
        }

        /// <summary>
        /// Does the same as SetFloorCollection, but for the floor-heating rows of the heat-recovery
        /// water design.
        /// </summary>
        public void SetHRFloorCollection()
        {
            HRWaterSystemDesign designModel = CurrentOutdoorDesign.HRWaterSystemDesignModel;

            // As in SetFloorCollection, one fetched list of rooms is shared by all rows.
            List<HeatingRoom> heatingRooms = waterHelper.GetHeatingRoom();
            for (int i = 0; i < designModel.FloorHeatingModel.FloorHeatingCollection.Count; i++)
            {
                foreach (HeatingRoom heatingRoom in heatingRooms)
                {
                    // The room type is localized in place on the shared instances, once per row.
                    heatingRoom.m_RoomType = LanguageHelper.GetControlLanguage(heatingRoom.m_RoomType);
                    designModel.FloorHeatingModel.FloorHeatingCollection[i].AllFloorHeatingCollection.Add(heatingRoom);
                }

                // The row's Room is swapped for the list entry with the same m_GuidSelft, or for
                // null when none matches.
                designModel.FloorHeatingModel.FloorHeatingCollection[i].Room =
                    designModel.FloorHeatingModel.FloorHeatingCollection[i].AllFloorHeatingCollection.FirstOrDefault(
                        p => p.m_GuidSelft == designModel.FloorHeatingModel.FloorHeatingCollection[i].Room.m_GuidSelft);
            }
        }
    }
}
