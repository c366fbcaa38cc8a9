/*
 * Turns the outdoor-unit design currently being edited (CurrentOutdoorDesign) into project-level
 * objects. SetOutdoorValue is the main path: it names the system and attaches a freshly built
 * design context. It fills the hot-water and heat-recovery water systems, brings the indoor-unit
 * and XRZ lists in line with the design's connection collections, and, for manual selection,
 * resolves the outdoor unit model. SetOutdoorContext builds that context from the base info and
 * design conditions and finishes with a total indoor load calculation. The water-system helpers
 * copy UI design models into HotWaterSystem or HRHotWaterSystem objects, either fresh or by
 * updating an existing one in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using BaseIndoor = VRFSelector.Model.BaseIndoor;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室外机型号计算
    /// </summary>
    public partial class VmOutdoor
    {
        /// <summary>
        /// 获取室内机info
        /// </summary>
        /// <returns></returns>
        private List<BaseIDUInfo> GetTotalIDUInfo(ObservableCollection<SystemIDU> TotalSysIDU)
        {
            // Collects each system indoor unit's m_IDUInfo in collection order; an empty
            // collection yields an empty list.
            var iduInfos = new List<BaseIDUInfo>();
            foreach (var item in TotalSysIDU)
            {
                iduInfos.Add(item.m_IDUInfo);
            }

            return iduInfos;

        }

        /// <summary>
        /// 系统设置界面设置
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>

        private ProjectSystem SetOutdoorValue(ProjectSystem system, bool isEdit, bool isCanvas)
        {
            // Every value written to the system below comes from CurrentOutdoorDesign, so it must
            // already hold the user's edits. The system passed in is changed in place and also
            // returned.
            var curBaseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;

            system.m_ODUName = curBaseInfo.Name;
            var ocontext = GetContext(isEdit, isCanvas);
            system.m_ODUDgnContext = ocontext;

            // The context's function type, set while building it from OutdoorType.Name, decides
            // whether the plain hot-water system is refreshed; otherwise m_HotWaterSystem is left
            // as it was.
            if (ocontext.m_FuncType == FuncType.HeatWater)
            {
                var waterSystem = SetWaterSystem(CurrentOutdoorDesign.WaterSystemDesignModel, system.m_HotWaterSystem);
                system.m_HotWaterSystem = waterSystem;
                // Runs after the refreshed water system has been assigned, passing the selected
                // generator heights and the chosen series ID.
                system.HotWaterSystemSelection(CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.SelectedGeneratorHeightCollection, CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID);
            }

            // The heat-recovery water system follows the series' ODU type flag rather than the
            // function type; series without hot water get a new empty HRHotWaterSystem, dropping
            // any earlier one.
            if (curBaseInfo.OutdoorSeries.m_ODUType.m_IsHotWater)
            {
                var HRwaterSystem = HRSetWaterSystem(CurrentOutdoorDesign.HRWaterSystemDesignModel, system.m_HRHotWaterSystem);
                system.m_HRHotWaterSystem = HRwaterSystem;
            }
            else
            {
                system.m_HRHotWaterSystem = new HRHotWaterSystem();
            }
            // Both lists are materialised with ToList before the loops change system.m_SysIDU, so
            // adding or removing does not disturb the comparison. Matching is by GUID: design Id
            // against m_GuidSelf.
            var addidulist = CurrentOutdoorDesign.ConnectionIndoorCollection.Where(p => !system.m_SysIDU.Any(o => o.m_GuidSelf == p.Id)).ToList();
            var removeidulist = system.m_SysIDU.Where(p => !CurrentOutdoorDesign.ConnectionIndoorCollection.Any(o => o.Id == p.m_GuidSelf)).ToList();
            foreach (var item in addidulist)
            {

                // Newly connected indoor units are taken from the shared listSystemIdu pool by
                // GUID, not created here.
                var idu = listSystemIdu.FirstOrDefault(p => p.m_GuidSelf == item.Id);
                system.AddIDU(idu);
            }
            foreach (var item in removeidulist)
            {
                system.RemoveIDU(item);
                // The pool entry with the same GUID is swapped for the instance just removed from
                // the system, so the pool holds that exact object if it is reconnected later.
                listSystemIdu.Remove(listSystemIdu.FirstOrDefault(idu => idu.m_GuidSelf == item.m_GuidSelf));
                listSystemIdu.Add(item);
            }
            system.is_Access_XRZ = CurrentOutdoorDesign.Is_Access_XRZ;
            var addXRZlist = CurrentOutdoorDesign.ConnectionXRZCollection.Where(p => !system.m_SysXRZ.Any(o => o.m_GuidSelf == p.Id)).ToList();
            var removeXRZlist = system.m_SysXRZ.Where(p => !CurrentOutdoorDesign.ConnectionXRZCollection.Any(o => o.Id == p.m_GuidSelf)).ToList();
            foreach (var item in addXRZlist)
            {
                // XRZ candidates are looked up in listSystemXRZ under the current design's Id
                // string, then matched by GUID like the indoor units.
                var idu = listSystemXRZ[CurrentOutdoorDesign.Id.ToString()].FirstOrDefault(p => p.m_GuidSelf == item.Id);
                system.AddXRZ(idu);

            }
            foreach (var item in removeXRZlist)
            {
                system.RemoveXRZ(item);
            }

            // With automatic selection, m_ODUInfo is left as it was; only manual selection
            // resolves a model here.
            if (curBaseInfo.IsManualSelected)
            {
                if (system.m_SelectorType == SelectorType.RoofTop)
                {
                    // A RoofTop system takes its outdoor info from the first indoor unit, so it
                    // requires at least one connected unit whose info is a RoofTop.
                    var ac = system.m_SysIDU[0].m_IDUInfo as RoofTop;
                    system.m_ODUInfo = ac.m_RoofTopODUInfo;
                }
                else
                {
                    // With no indoor units an empty model string is passed to the lookup;
                    // otherwise the first unit's model is used.
                    if (system.m_SysIDU.Count == 0)
                    {

                        system.m_ODUInfo = oduSeriesHelper.GetBaseODUInfoByBasicUnits(curBaseInfo.OutdoorSeries.SeriesFlag, curBaseInfo.OutdoorSeries.SeriesID, curBaseInfo.m_BasicUnits, isCanvas, system.m_SelectorType, "");
                    }
                    else
                    {
                        system.m_ODUInfo = oduSeriesHelper.GetBaseODUInfoByBasicUnits(curBaseInfo.OutdoorSeries.SeriesFlag, curBaseInfo.OutdoorSeries.SeriesID, curBaseInfo.m_BasicUnits, isCanvas, system.m_SelectorType, system.m_SysIDU[0].m_IDUInfo.m_strModel);
                    }

                    system.m_ODUInfo.m_douActualCapaRatio = Convert.ToDouble(curBaseInfo.Precent.Replace("%", "").Trim()) / 100;
                }
            }

            // The result of CopyODUType replaces the ODU type on whichever outdoor info the system
            // now holds, manual or not.
            system.m_ODUInfo.m_ODUType = CopyODUType(system.m_ODUInfo.m_ODUType);
            return system;
        }

        /// <summary>
        /// 设置室外机角度参数、室外机选型参数
        /// </summary>
        /// <returns></returns>
        private BaseODUDgnContext SetOutdoorContext(OutdoorBaseInfo curBaseInfo)
        {
            // Builds a new context each call, unlike the overload that fills a context passed in.
            BaseODUDgnContext context = new BaseODUDgnContext();
            context.m_strSeriesFlag = curBaseInfo.OutdoorSeries.SeriesFlag;
            context.m_FuncType = EnumHelper.StringToEnum<FuncType>(curBaseInfo.OutdoorType.Name);

            // A missing maximum connection index is written back onto the base info as "135", so
            // the stored design also gets the default; it gives a design capacity ratio of 135 /
            // 100 = 1.35.
            if (curBaseInfo.MaxConnectionIndex == null)
            {
                curBaseInfo.MaxConnectionIndex = "135";
            }
            context.m_douDgnCapaRatio = Convert.ToDouble(curBaseInfo.MaxConnectionIndex) / 100;
            context.m_IsManualSelected = curBaseInfo.IsManualSelected;
            context.m_IsCanvas = curBaseInfo.IsCanvas;

            // These calls take the context and return nothing used here, so they act on it
            // directly. They run before the load calculation so the conditions are already on the
            // context.
            GetElectricSource(context);
            GetCoolDesignCondition(context);
            GetHeatDesignCondition(context);
            GetWaterODUDesignCondition(context);
            GetAltitudeODUDesignCondition(context);
            var systemIduListList = GetsystemIduListList(CurrentOutdoorDesign.ConnectionIndoorCollection);

            // The context returned by the load calculation replaces the local one and is what the
            // caller receives.
            context = Project.CalcAllIndoorUnitTotalLoadRequired(systemIduListList, context);
            return context;
        }


        /// <summary>
        /// 设置室外机角度参数、室外机选型参数
        /// </summary>
        /// <param name="curBaseInfo"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private BaseODUDgnContext SetOutdoorContext(OutdoorBaseInfo curBaseInfo, BaseODUDgnContext context)
        {
            context.m_strSeriesFlag = curBaseInfo.OutdoorSeries.SeriesFlag;
            context.m_FuncType = EnumHelper.StringToEnum<FuncType>(curBaseInfo.OutdoorType.Name);
            context.m_douDgnCapaRatio = Convert.ToDouble(curBaseInfo.MaxConnectionIndex) / 100;
            context.m_IsManualSelected = curBaseInfo.IsManualSelected;
            context.m_IsCanvas = curBaseInfo.IsCanvas;
            GetElectricSource(context);
            GetCoolDesignCondition(context);
            GetHeatDesignCondition(context);
            GetWaterODUDesignCondition(context);
            GetAltitudeODUDesignCondition(context);
            var systemIduListList = GetsystemIduListList(CurrentOutdoorDesign.ConnectionIndoorCollection);
            context = Project.CalcAllIndoorUnitTotalLoadRequired(systemIduListList, context);

            return context;
        }

        /// <summary>
        /// Builds a new heat-recovery water system from the UI design: hot-water demand and tanks,
        /// floor-heating loads split over six fixed floor slots, and the generators.
        /// </summary>
        private HRHotWaterSystem HRSetWaterSystem(HRWaterSystemDesign HRwaterSystem)
        {
            var hwc = new HRHotWaterSystem();
            hwc.m_bSolarConnected = HRwaterSystem.IsSolarPowerConnetion;

            hwc.m_strODUUnitModel = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;

            hwc.m_OutWindOrentation = CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation;

            // When hot water is not selected only the flag is cleared; the volume fields and tank
            // list stay at their defaults.
            if (HRwaterSystem.IsSelectedHotWater)
            {
                var hwm = HRwaterSystem.HRHotWaterModel;

                hwc.m_bHotWater = true;
                hwc.m_iNumPeople = hwm.PeopleNum;
                hwc.m_douTotalHotWaterReq = new Volume() { UIValue = hwm.TotalWaterConsum };
                hwc.m_douTotalWaterTankVol = new Volume() { UIValue = hwm.TotalWaterTankVolune };
                hwc.m_douAvgWaterConsumption = new Volume() { UIValue = hwm.AvgDailyWater };

                foreach (var item in hwm.SelectedWaterTankCollection)
                {
                    hwc.m_obWaterTanks.Add(item);
                }
            }
            else
            {
                hwc.m_bHotWater = false;
            }

            if (HRwaterSystem.IsSelectedFloorHeating)
            {

                hwc.m_bHeating = true;
                var fhm = HRwaterSystem.FloorHeatingModel;
                var hrm = HRwaterSystem.HRHotWaterModel;
                hwc.m_douTotalHeatingReq = new Energy { CalcValue = hrm.TotalFloorHeatingConsum };
                hwc.m_douTotalHeatingReq = new Energy { UIValue_Capa = hrm.TotalFloorHeatingConsum };
                // Writes the sum of the six floor loads back into the floor-heating design model,
                // so this method changes its input as well as building the output.
                fhm.TotalLoadOfHeating = hrm.oFL1Value + hrm.oFL2Value + hrm.oFL3Value + hrm.oFL4Value + hrm.oFL5Value + hrm.oFL6Value;
                hwc.m_douTotalHeatingReqVol = new Energy { CalcValue = hrm.oFL1Value + hrm.oFL2Value + hrm.oFL3Value + hrm.oFL4Value + hrm.oFL5Value + hrm.oFL6Value };
                hwc.m_douTotalHeatingReqVol = new Energy { UIValue_Capa = hrm.oFL1Value + hrm.oFL2Value + hrm.oFL3Value + hrm.oFL4Value + hrm.oFL5Value + hrm.oFL6Value };
                // Each of the six floor values always adds one HeatingRoom: a filled one when the
                // load is positive, an empty one otherwise. The list therefore always has six
                // entries whose positions match the floor numbers. For example, loads 3, 0, 2, 0,
                // 0, 0 give a total of 5 and six rooms, with rooms 1 and 3 filled.
                if (hrm.oFL1Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL1Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL1Value, UIValue_Capa = hrm.oFL1Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
                if (hrm.oFL2Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL2Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL2Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
                if (hrm.oFL3Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL3Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL3Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
                if (hrm.oFL4Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL4Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL4Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
                if (hrm.oFL5Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL5Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL5Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
                if (hrm.oFL6Value > 0)
                {
                    var hfm = new HeatingRoom()
                    {
                        m_HeatLoadIndex = new HeatLoad() { UIValue = hrm.oFL6Value },

                        m_heatroomEnergy = new Energy() { CalcValue = hrm.oFL6Value }
                    };

                    hwc.m_obHeatingRooms.Add(hfm);
                }
                else
                {
                    var hfm = new HeatingRoom();
                    hwc.m_obHeatingRooms.Add(hfm);
                }
            }
            else
            {
                hwc.m_bHeating = false;
            }

            // Generators are copied when either hot water or floor heating is selected; with
            // neither, m_obGenerator stays empty.
            if (HRwaterSystem.IsSelectedFloorHeating || HRwaterSystem.IsSelectedHotWater)
            {
                var hrm = HRwaterSystem.HRHotWaterModel;
                foreach (var item in hrm.SelectedGeneratorCollection)
                {
                    hwc.m_obGenerator.Add(item);
                }
            }

            return hwc;
        }
        /// <summary>
        /// Creates a new HotWaterSystem; because its lists start empty, nothing needs clearing
        /// before tanks and rooms are added.
        /// </summary>
        private HotWaterSystem SetWaterSystem(WaterSystemDesign waterSystem)
        {
            var hwc = new HotWaterSystem();

            hwc.m_bSolarConnected = waterSystem.IsSolarPowerConnetion;

            hwc.m_strODUUnitModel = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;

            hwc.m_OutWindOrentation = CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation;


            if (waterSystem.IsSelectedHotWater)
            {
                var hwm = waterSystem.HotWaterModel;

                hwc.m_bHotWater = true;
                hwc.m_iNumPeople = hwm.PeopleNum;
                hwc.m_douTotalHotWaterReq = new Volume() { UIValue = hwm.TotalWaterConsum };
                hwc.m_douTotalWaterTankVol = new Volume() { UIValue = hwm.TotalWaterTankVolune };
                hwc.m_douAvgWaterConsumption = new Volume() { UIValue = hwm.AvgDailyWater };

                foreach (var item in hwm.SelectedWaterTankCollection)
                {
                    hwc.m_obWaterTanks.Add(item);
                }
            }
            else
            {
                hwc.m_bHotWater = false;
            }

            if (waterSystem.IsSelectedFloorHeating)
            {

                hwc.m_bHeating = true;
                var fhm = waterSystem.FloorHeatingModel;

                hwc.m_douTotalHeatingReq = new Energy { UIValue_Capa = fhm.TotalLoadOfHeating };

                // Each floor-heating room is added through RoomClone, so the system's rooms are
                // separate from the design's own room objects.
                foreach (var item in fhm.FloorHeatingCollection)
                {
                    var hfm = item.RoomClone;
                    hwc.m_obHeatingRooms.Add(hfm);
                }
            }
            else
            {
                hwc.m_bHeating = false;
            }

            return hwc;
        }

        /// <summary>
        /// Updates an existing HotWaterSystem in place and returns the same instance, which
        /// SetOutdoorValue assigns back.
        /// </summary>
        private HotWaterSystem SetWaterSystem(WaterSystemDesign waterSystem, HotWaterSystem water)
        {
            water.m_bSolarConnected = waterSystem.IsSolarPowerConnetion;

            water.m_strODUUnitModel = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;

            water.m_OutWindOrentation = CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation;


            if (waterSystem.IsSelectedHotWater)
            {
                var hwm = waterSystem.HotWaterModel;

                water.m_bHotWater = true;
                water.m_iNumPeople = hwm.PeopleNum;
                water.m_douTotalHotWaterReq = new Volume() { UIValue = hwm.TotalWaterConsum };
                water.m_douTotalWaterTankVol = new Volume() { UIValue = hwm.TotalWaterTankVolune };
                water.m_douAvgWaterConsumption = new Volume() { UIValue = hwm.AvgDailyWater };
                // Clearing before refilling keeps repeated edits from piling up duplicate tanks.
                water.m_obWaterTanks.Clear();
                foreach (var item in hwm.SelectedWaterTankCollection)
                {
                    water.m_obWaterTanks.Add(item);
                }
            }
            else
            {
                // When hot water is deselected only the flag changes; earlier volumes and tanks
                // stay on the object.
                water.m_bHotWater = false;
            }

            if (waterSystem.IsSelectedFloorHeating)
            {

                water.m_bHeating = true;
                var fhm = waterSystem.FloorHeatingModel;

                water.m_douTotalHeatingReq = new Energy { UIValue_Capa = fhm.TotalLoadOfHeating };
                // Rooms are cleared and rebuilt from clones for the same reason as the tanks;
                // deselecting floor heating only clears m_bHeating and leaves the previous rooms
                // and total in place.
                water.m_obHeatingRooms.Clear();
                foreach (var item in fhm.FloorHeatingCollection)
                {
                    var hfm = item.RoomClone;
                    water.m_obHeatingRooms.Add(hfm);
                }
            }
            else
            {
                water.m_bHeating = false;
            }

            return water;
        }


    }
}
