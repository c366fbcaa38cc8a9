/*
 * Builds and edits the outdoor-unit systems of the current project from the view model's design
 * state. Two methods load the heat-recovery hot-water tank and generator catalogues into the
 * design model and point its numbered tank and generator slots at the catalogue entries whose unit
 * model matches the saved selections. The delete, add and copy methods look systems up by GUID in
 * listSystem and pass the changes to the shared project. The copy method then refreshes
 * listSystemIdu from the project. SetOutdoorValue assembles a new ProjectSystem from
 * CurrentOutdoorDesign, listSystemIdu and listXRZtemp and returns it without adding it to the
 * project.
 */
using FileUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFDataBase;
using VRFModel;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFSelectionLogic;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using System.Collections.Concurrent;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.View;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室外机ViewModel，和前台绑定
    /// </summary>
    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// Fills WaterTankCollection with the database tanks for the current wind orientation and
        /// solar and floor-heating flags, plus one "other" entry, then binds WaterTank1Model to
        /// WaterTank6Model to the selected tanks. Selections are matched to catalogue entries by
        /// m_UnitModel only.
        /// </summary>
        public void SetHRWaterCollection()
        {
            // The solar-connection and floor-heating flags read here are passed to the query, so
            // they narrow which tanks are offered.
            HRWaterSystemDesign hrWaterDesign = this.CurrentOutdoorDesign.HRWaterSystemDesignModel;
            bool isSolarPowerConnetion = hrWaterDesign.IsSolarPowerConnetion;
            bool isSelectedFloorHeating = hrWaterDesign.IsSelectedFloorHeating;
            //从数据库里读取正常的水箱
            List<WaterTank> waterTanks = this.waterHelper.HRGetWaterTank(this.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation, isSolarPowerConnetion, isSelectedFloorHeating);
            //创建一个不存在的水箱专门保存手动模式下输入不存在的型号
            WaterTank waterTank1 = new WaterTank();
            // This entry matches a saved selection whose model is "other", so a manually typed
            // model can still bind to a slot even though it is absent from the database list.
            waterTank1.m_strImgName = "WaterTank_In";
            waterTank1.m_UnitModel = "other";
            waterTank1.m_UnitModelCustomer = "other";
            // Entries are appended, not substituted. If the collection already holds items from an
            // earlier call, FirstOrDefault below returns the oldest match for each model.
            foreach (WaterTank tank in waterTanks)
            {
                hrWaterDesign.HRHotWaterModel.WaterTankCollection.Add(tank);
            }
            // The "other" placeholder is added after the database tanks. A real tank whose model
            // is also "other" would therefore win the lookup.
            hrWaterDesign.HRHotWaterModel.WaterTankCollection.Add(waterTank1);
            // The selection count decides how many slots are set. With a count of 0, or more than
            // 6, no slot is touched. Slots above the count keep whatever they held before; this
            // differs from the generator method, which nulls them.
            switch (hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection.Count)
            {
                // Example: one selected tank with model "X" sets WaterTank1Model to the first
                // catalogue tank whose m_UnitModel is "X". If no entry matches, the slot is set to
                // null.
                case 1:
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    break;
                case 2:
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank2Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                    break;
                case 3:
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank2Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank3Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[2].m_UnitModel);
                    break;
                case 4:
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank2Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank3Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank4Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[3].m_UnitModel);
                    break;
                case 5:
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank2Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank3Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank4Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[3].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank5Model = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[4].m_UnitModel);
                    break;
                case 6:
                    // All six lookups finish before any slot is assigned, so each search runs
                    // against the collection as it was before the slot setters fire.
                    var tank1 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[0].m_UnitModel);
                    var tank2 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[1].m_UnitModel);
                    var tank3 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[2].m_UnitModel);
                    var tank4 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[3].m_UnitModel);
                    var tank5 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[4].m_UnitModel);
                    var tank6 = hrWaterDesign.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedWaterTankCollection[5].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.WaterTank1Model = tank1;
                    hrWaterDesign.HRHotWaterModel.WaterTank2Model = tank2;
                    hrWaterDesign.HRHotWaterModel.WaterTank3Model = tank3;
                    hrWaterDesign.HRHotWaterModel.WaterTank4Model = tank4;
                    hrWaterDesign.HRHotWaterModel.WaterTank5Model = tank5;
                    hrWaterDesign.HRHotWaterModel.WaterTank6Model = tank6;
                    break;
            }
        }

        /// <summary>
        /// Appends the database generator list to generatorCollection and binds GeneratorModel1 to
        /// GeneratorModel6 to the saved generator selections, matched by m_UnitModel. The solar and
        /// floor-heating flags are read but not passed to HRGetGenerator, so the list does not
        /// depend on them.
        /// </summary>
        public void SetHRGeneratorCollection()
        {
            HRWaterSystemDesign hrWaterDesign = this.CurrentOutdoorDesign.HRWaterSystemDesignModel;
            bool isSolarPowerConnetion = hrWaterDesign.IsSolarPowerConnetion;
            bool isSelectedFloorHeating = hrWaterDesign.IsSelectedFloorHeating;
            //从数据库里读取发生器
            List<Generator> generators = this.waterHelper.HRGetGenerator();
            // As with the tanks, repeated calls add duplicate entries, and FirstOrDefault then
            // picks the earliest matching one.
            foreach (Generator tank in generators)
            {
                hrWaterDesign.HRHotWaterModel.generatorCollection.Add(tank);
            }
            // For counts 0 to 6, the first count slots are bound and every higher slot is set to
            // null. Example: a count of 2 fills slots 1 and 2 and clears slots 3 to 6. A count
            // above 6 leaves all six slots unchanged.
            switch (hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection.Count)
            {
                // No selection clears all six slots, so no generator from an earlier design
                // remains bound.
                case 0:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 1:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 2:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 3:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 4:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[3].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = null;
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 5:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[3].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[4].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = null;
                    break;
                case 6:
                    hrWaterDesign.HRHotWaterModel.GeneratorModel1 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[0].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel2 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[1].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel3 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[2].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel4 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[3].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel5 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[4].m_UnitModel);
                    hrWaterDesign.HRHotWaterModel.GeneratorModel6 = hrWaterDesign.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_UnitModel == hrWaterDesign.HRHotWaterModel.SelectedGeneratorCollection[5].m_UnitModel);
                    break;
            }
        }

        /// <summary>
        /// 删除室外机
        /// </summary>
        /// <param name="id"></param>
        public void DeleteOutdoor(Guid id)
        {
            // An id that is not in listSystem makes the method do nothing.
            ProjectSystem system = this.listSystem.FirstOrDefault(p => p.m_GuidSelf == id);
            if (system != null)
            {
                // The system's control group is removed from the wiring control first, keyed by
                // the system GUID. The system itself is removed after that, while the system
                // object is still known.
                project.m_WringControl.DelControlGroup(system.m_GuidSelf);
                project.DelProjectSystem(system);
            }
        }

        /// <summary>
        /// 删除室外机下的室内机
        /// </summary>
        /// <param name="sys">室外机id</param>
        /// <param name="idu">室内机id</param>
        public void DeleteSystemIDU(Guid sys, Guid idu)
        {
            // The project resolves both GUIDs itself. This view model keeps no list of its own for
            // this change.
            project.DelProjectSystemIDU(sys, idu);
        }

        /// <summary>
        /// 向指定室外机添加室内机
        /// </summary>
        /// <param name="sys">室外机id</param>
        /// <param name="idu">室内机id</param>
        public void AddSystemIDU(Guid sys, Guid idu)
        {
            // Adding goes through the project by GUID in the same way as deleting. listSystemIdu
            // is not refreshed here, whereas CopyOutdoor does refresh it.
            this.project.AddProjectSystemIDU(sys, idu);
        }

        /// <summary>
        /// 复制室外机
        /// </summary>
        /// <param name="count">复制份数</param>
        /// <param name="sysid">指定的室外机</param>
        public void CopyOutdoor(int count, Guid sysid)
        {
            // sysid must be present in listSystem. Otherwise system is null and the Copy call on
            // the next line throws a NullReferenceException.
            ProjectSystem system = this.listSystem.FirstOrDefault(p => p.m_GuidSelf == sysid);
            // count is handed to ProjectSystem.Copy. The result is handled below as a single
            // system.
            ProjectSystem copy_sys = system.Copy(count);

            //如果是按系统连接方式的话连接管要重新选择一下
            if (PageConst.ProjectDesignMode == SelectionDesignMode.Process)
            {
                // In the Process design mode, the connecting pipes of the copy are chosen again
                // rather than kept from the source system.
                copy_sys.ResetPipingSys();
            }

            // The copy is registered with the project first. Wiring control and indoor units are
            // then attached to a system the project already holds.
            project.AddSystemIntoProject(copy_sys);
            // The wiring control groups are copied under the new system's name, using its GUID
            // list and multi-control list.
            project.m_WringControl.Copy(copy_sys.m_ODUName, copy_sys.ListOfGuid, copy_sys.ListofMultiControl);
            // Each copied indoor unit is first added to the project-level list and then moved from
            // the project into the copied system.
            foreach (SystemIDU sysidu in copy_sys.m_SysIDU)
            {
                project.AddIDU_ToProject(sysidu);
                project.MoveCopyIDU_ProjectToSystem(sysidu);
            }
            // listSystemIdu is rebuilt from the project so that later lookups, such as those in
            // SetOutdoorValue, can find the copied indoor units.
            this.listSystemIdu = this.project.GetTotalProjectIDU();
        }

        /// <summary>
        /// 获取室外机对应的ProjectSystem信息
        /// </summary>
        /// <param name="isEdit">是不是管理界面的编辑按钮点的</param>
        /// <param name="isCanvas">是不是AutoCAD设计组成系统时修改的</param>
        /// <returns></returns>
        private ProjectSystem SetOutdoorValue(bool isEdit, bool isCanvas)
        {
            // Every value placed on the new system comes from CurrentOutdoorDesign and the view
            // model's cached lists. No existing ProjectSystem is changed here.
            OutdoorBaseInfo outdoorSelection = this.CurrentOutdoorDesign.OutdoorBaseInfoModel;
            ProjectSystem system = new ProjectSystem();

            system.m_SelectorType = outdoorSelection.OutdoorSeries.m_ODUType.m_SelectorType;

            system.m_ODUName = outdoorSelection.Name;

            // isEdit and isCanvas are forwarded to GetContext. The returned context's m_FuncType
            // decides the hot-water branch below.
            BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            system.m_ODUDgnContext = context;


            #region 热水系统
            // Both hot-water checks apply only to VRF selector types. They are independent, so one
            // system can receive both m_HotWaterSystem and m_HRHotWaterSystem.
            if (outdoorSelection.OutdoorSeries.m_ODUType.m_SelectorType == SelectorType.VRF)
            {
                if (context.m_FuncType == FuncType.HeatWater)
                {
                    HotWaterSystem hotWater = this.SetWaterSystem(this.CurrentOutdoorDesign.WaterSystemDesignModel);
                    system.m_HotWaterSystem = hotWater;
                    // The selection runs after m_HotWaterSystem is set. It uses the chosen
                    // generator heights and the outdoor series id.
                    system.HotWaterSystemSelection(this.CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.SelectedGeneratorHeightCollection, this.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID);
                }

                // This branch depends on the series ODU type flag, not on the context's function
                // type.
                if (outdoorSelection.OutdoorSeries.m_ODUType.m_IsHotWater == true)
                {
                    HRHotWaterSystem hrHotWater = this.HRSetWaterSystem(this.CurrentOutdoorDesign.HRWaterSystemDesignModel);
                    system.m_HRHotWaterSystem = hrHotWater;
                }
            }
            #endregion

            // Each connected indoor unit is resolved by Id against listSystemIdu. If an id is not
            // in that list, FirstOrDefault yields null and null is passed to AddIDU.
            foreach (BaseIndoor item in this.CurrentOutdoorDesign.ConnectionIndoorCollection)
            {
                SystemIDU indoor = this.listSystemIdu.FirstOrDefault(p => p.m_GuidSelf == item.Id);
                system.AddIDU(indoor);
            }

            system.is_Access_XRZ = this.CurrentOutdoorDesign.Is_Access_XRZ;

            //新风机连接
            foreach (BaseIndoor item in this.CurrentOutdoorDesign.ConnectionXRZCollection)
            {
                // Fresh-air units are resolved against listXRZtemp instead of listSystemIdu, with
                // the same null result for an unknown id.
                SystemIDU indoor = this.listXRZtemp.FirstOrDefault(p => p.m_GuidSelf == item.Id);
                system.AddXRZ(indoor);
            }

            // Short-circuit evaluation means m_BasicUnits[0] is read only when IsManualSelected is
            // false. In that case at least one basic unit must exist. The "u" test is
            // case-sensitive. When neither condition holds, m_ODUInfo is left as a new
            // ProjectSystem sets it.
            if (outdoorSelection.IsManualSelected == true || outdoorSelection.m_BasicUnits[0].m_strSeriesName.Contains("u"))
            {
                BaseODUInfo info = new BaseODUInfo();
                if (outdoorSelection.OutdoorSeries.m_ODUType.m_SelectorType == SelectorType.RoofTop)
                {
                    // A rooftop system needs at least one connected indoor unit, and the first
                    // one's m_IDUInfo must be a RoofTop. Otherwise the as cast gives null and the
                    // next line throws. The outdoor info then comes from that unit with a capacity
                    // ratio of 1.0.
                    RoofTop indoorRoofTop = system.m_SysIDU[0].m_IDUInfo as RoofTop;
                    info = indoorRoofTop.m_RoofTopODUInfo;
                    info.m_obBasicUnits = indoorRoofTop.m_RoofTopODUInfo.m_obBasicUnits;
                    info.m_douActualCapaRatio = 1.0;
                }
                else
                {
                    // When indoor units are connected, the first unit's model is passed to the
                    // lookup. With no indoor units, an empty model string is passed.
                    if (system.m_SysIDU.Count != 0)
                    {
                        info =
                              this.oduSeriesHelper.GetBaseODUInfoByBasicUnits(outdoorSelection.OutdoorSeries.SeriesFlag, outdoorSelection.OutdoorSeries.SeriesID, outdoorSelection.m_BasicUnits
                               , isCanvas, system.m_SelectorType, system.m_SysIDU[0].m_IDUInfo.m_strModel);
                    }
                    else
                    {
                        info =
                            this.oduSeriesHelper.GetBaseODUInfoByBasicUnits(outdoorSelection.OutdoorSeries.SeriesFlag, outdoorSelection.OutdoorSeries.SeriesID, outdoorSelection.m_BasicUnits
                             , isCanvas, system.m_SelectorType, "");
                    }
                    // Precent is parsed with the current culture after the "%" is removed.
                    // Example: " 85% " becomes "85", which gives 85.0 and then a ratio of 0.85.
                    // Text that is not numeric throws a FormatException.
                    info.m_douActualCapaRatio = Convert.ToDouble(outdoorSelection.Precent.Replace("%", "").Trim()) / 100.0;
                }
                system.m_ODUInfo = info;
                // The gateway flag is set on a local copy of the ODU type and then written back.
                // The change therefore lands on m_ODUInfo whether ODUType is a value type or a
                // reference type.
                ODUType type = info.m_ODUType;
                //赋值是否集成网关
                type.m_IsincludeGateWay = m_IsIncludeGateWay;
                system.m_ODUInfo.m_ODUType = type;     
            }

            // The project's current design mode is stored on the system, so later steps can tell
            // which mode built it.
            system.m_SelectionDesignMode = PageConst.ProjectDesignMode;

            // The caller is responsible for adding the returned system to the project.
            return system;
        }

    }
}
