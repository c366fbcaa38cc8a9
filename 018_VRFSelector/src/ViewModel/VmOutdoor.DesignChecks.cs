/*
 * Validates the hot-water, floor-heating and heat-recovery generator settings of the current
 * outdoor design, and keeps the view model's outdoor-design and unconnected-indoor collections in
 * step with the project's collections. Most Check methods take an optional Mes, create one when
 * none is passed, add coded errors to it and return false. Most read CurrentOutdoorDesign and pass
 * the heavier rules to hotWaterSelectHelper or pipingCheckHelper. The collection handlers make
 * their edits inside CurrDispatcher.Invoke and rebuild items with GetSystem or
 * indoorLogic.GetBaseIndoor. The Update...Info methods refresh the system indoor list and the
 * design context, and copy humidity into the design conditions; only when isOperation is set do
 * they apply the paired outdoor info and run its confirm check.
 */
#region using

using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VRFCommon;
using VRFModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.Piping;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFCommon.Units;
using VRFProject;
using VRFDataBase;
using VRFSelectionLogic;
using VRFSelector;
using System.Windows.Threading;
using VRFModel.OutdoorUnit;

#endregion using

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室外机选型依赖层（用于处理任何整体数据信息 例如材料表统计等）
    /// </summary>
    public partial class VmOutdoor : BaseViewModel
    {
        #region 属性通知

        /// <summary>
        /// 检测地暖设计是否符合
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckHRFloorHeatingSatifyDesign(Mes mes=null)
        {
            // With no Mes passed, the errors go into a local instance the caller never sees, so
            // only the returned bool is usable.
            if (mes == null) mes = new Mes();
            // When floor heating is not selected, none of the rules below runs and true is
            // returned.
            bool result = true;
            //检测
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating)
            {
                // A zero heating load ends the check before the one-floor-heating, helper and
                // generator steps run. A negative load passes this test and is only compared with
                // consumption at the end.
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating == 0)
                {
                    //地暖负荷不能为0
                    mes.Add(MesType.Error, "Error024");
                    result = false;
                    return result;
                }
                // checkOneFloorHeating runs before the helper, and its false skips every later
                // rule; whatever it added to mes stays there.
                if (checkOneFloorHeating(mes) == false) return false;
                // The helper's verdict is stored, not returned. Later steps only ever set result
                // to false, so a false from the helper reaches the final return even when every
                // rule below passes.
                result = hotWaterSelectHelper.CheckHeatingSelection(CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName, CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalFloorHeatingConsum, mes);
              // Generator slots 1 to 6 are checked in order, each only when present: its UI
              // capacity must be at least the slot's oFL value. E.g. capacity 10 with oFL1Value 12
              // gives Error092 and returns; equal values pass. Codes run down from Error092 for
              // slot 1 to Error087 for slot 6, and the first failing slot stops the scan.
              if(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1!=null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value)
                    {
                       mes.Add(MesType.Error, "Error092");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
              if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 != null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value)
                    {
                       mes.Add(MesType.Error, "Error091");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
              if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 != null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value)
                    {
                       mes.Add(MesType.Error, "Error090");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
              if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 != null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value)
                    {
                       mes.Add(MesType.Error, "Error089");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
              if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 != null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value)
                    {
                       mes.Add(MesType.Error, "Error088");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
              if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 != null)
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6.m_capacity.UIValue_Capa < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value)
                    {
                       mes.Add(MesType.Error, "Error087");//地暖所需出水温度超出热水器能力范围
                       result = false;
                       return result;
                    }
                //检查地暖负荷
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating < CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalFloorHeatingConsum)
                {
                    //地暖负荷小于热水地暖负荷
                    mes.Add(MesType.Error, "Error033");
                    // The floor-heating load must be at least the hot-water model's floor-heating
                    // consumption. E.g. a load of 8 against a consumption of 10 gives Error033;
                    // equal values pass.
                    result = false;
                    return result;
                }
            }
            // Returns true when floor heating is off; otherwise it returns the helper's verdict
            // once all the rules above have passed.
            return result;
        }
        
        //氟：检查热回收生成器选型与超值冲突检查
        public bool CheckHRGeneratorDesignByOutdoor(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // Runs whatever the hot-water and floor-heating selections are. The selected
            // generators are checked against the basic units and the outdoor name in one helper
            // call, whose result is returned unchanged.
            result = hotWaterSelectHelper.CheckGeneratorSelectionByOutdoor(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.SelectedGeneratorCollection, CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits, CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName, mes);
            return result;
        }

        /// <summary>
        /// 检测生成器设计是否符合规则
        /// </summary>
        /// <returns></returns>
        public bool CheckHRGeneratorDesign(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // The generator and tank combination is checked only when hot water is on. A false
            // from this helper is kept, since the slot rules below can only return false early.
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                result = hotWaterSelectHelper.CheckGeneratorSelection(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.SelectedGeneratorCollection, CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection, mes);
            }
            // The slot rules apply when hot water or floor heating is on. A present generator
            // needs a positive oFL or oWT value, and an empty slot must have both at zero or
            // below. E.g. GeneratorModel2 set with oFL2Value 0 and oWT2Value 0 gives Error097, and
            // so does no generator in slot 2 with oWT2Value 45.
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater || CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating)
            {
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value <= 0)
                    {
                        //热水制热或制冷功能开启后出1号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error098");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    // The empty-slot branch reports the same code as the branch above, so the code
                    // alone does not tell which way a slot failed.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择1号热水出水温度
                        mes.Add(MesType.Error, "Error098");
                        result = false;
                        return result;
                    }
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value <= 0)
                    {
                        //热水制热或制冷功能开启后出2号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error097");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择2号热水出水温度
                        mes.Add(MesType.Error, "Error097");
                        result = false;
                        return result;
                    }
                }

                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value <= 0)
                    {
                        //热水制热或制冷功能开启后出3号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error096");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择3号热水出水温度
                        mes.Add(MesType.Error, "Error096");
                        result = false;
                        return result;
                    }
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value <= 0)
                    {
                        //热水制热或制冷功能开启后出4号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error095");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择4号热水出水温度
                        mes.Add(MesType.Error, "Error095");
                        result = false;
                        return result;
                    }
                }

                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value <= 0)
                    {
                        //热水制热或制冷功能开启后出5号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error094");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择5号热水出水温度
                        mes.Add(MesType.Error, "Error094");
                        result = false;
                        return result;
                    }
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 != null)
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value <= 0 && CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value <= 0)
                    {
                        //热水制热或制冷功能开启后出6号热水出水温度必须大于0
                        mes.Add(MesType.Error, "Error093");
                        result = false;
                        return result;
                    }
                }
                else
                {
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value > 0)
                    {
                        //热水制热或制冷功能未开启不能选择6号热水出水温度
                        mes.Add(MesType.Error, "Error093");
                        result = false;
                        return result;
                    }
                }
            }
            // Returns the helper's verdict, or true when hot water is off and no slot rule failed.
            return result;
            }

        /// <summary>
        /// 检测生成器落差是否符合
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckHRGeneratorFallDesign(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // The limit is the GeneratorTOWaterTankFall entry of the HW_S2_Generator piping check
            // table. It is looked up before the hot-water test, so the lookup also runs when hot
            // water is off.
            PipingCheckType type = PipingCheckType.HW_S2_Generator;;
            PipingCheckItem item = pipingCheckHelper.getPipingCheckItem(type, PipingCheckItemType.GeneratorTOWaterTankFall);
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                // The drops of all six slots are collected, including slots with no generator. A
                // slot holding zero can never exceed a limit of zero or more.
                List<double> list = new List<double>();
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu1);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu2);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu3);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu4);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu5);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.DropForOdu6);

                // The largest absolute drop is compared with the limit, so a drop below counts the
                // same as one above. E.g. drops {3, -12, 0, 0, 0, 0} give 12, which fails against
                // a limit of 10 and reports Error080 with the limit and the unit. The limit is
                // read with two decimals.
                if (list.Max(p => Math.Abs(p)) > item.m_LimitValue.GetValue(UnitsSetting.LengthUnit, 2))
                {
                    //您所选的热水器落差已超出系统最大值[0]m
                    mes.Add(MesType.Error, "Error080", item.m_LimitValue.GetValue(UnitsSetting.LengthUnit, 2), UnitsSetting.LengthUnit);
                    result = false;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// 检测热回收生成器与室外机最大落差
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns>
        public  bool CheckHRGeneratorFallOutdoorDesign(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            PipingCheckType type =PipingCheckType.HW_S2_Generator;
            // Works like the generator-to-tank check but uses the GeneratorFallOutdoor entry and
            // the GDropForOdu values, and reports Error079.
            PipingCheckItem item = pipingCheckHelper.getPipingCheckItem(type, PipingCheckItemType.GeneratorFallOutdoor);
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                List<double> list = new List<double>();
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu1);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu2);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu3);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu4);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu5);
                list.Add(CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GDropForOdu6);
                // Like the drop check above, this one compares against the limit in the user's
                // length unit and reports that value.
                if (list.Max(p => Math.Abs(p)) > item.m_LimitValue.GetValue(UnitsSetting.LengthUnit, 2))
                {
                    //您所选的热水器落差已超出系统最大值[0]m
                    mes.Add(MesType.Error, "Error079", item.m_LimitValue.GetValue(UnitsSetting.LengthUnit, 2), UnitsSetting.LengthUnit);
                    result = false;
                    return result;
                }
            }
            // Returns true whenever hot water is off, whatever the GDropForOdu values hold.
            return result;
        }
        /// <summary>
        /// 检测面板数据满足设计要求
        /// </summary>
        /// <param name="HtRoom"></param>
        /// <returns></returns>
        public bool CheckHeatLoadSatifyDesign(HeatingRoomModel HtRoom)
        {

            // Unlike the other checks, this one creates its own Mes and shows it at once through
            // PageCommon.ShowEditOutdoorMsg. The helper checks HtRoom.RoomClone, and callers get
            // only the bool.
            Mes mes = new Mes();
            bool result = hotWaterSelectHelper.CheckHeatLoad(HtRoom.RoomClone, mes);
            PageCommon.ShowEditOutdoorMsg(mes);
            return result;
        }
        /// <summary>
        /// 检测制冷机组中制热负荷是否符合要求
        /// </summary>
        /// <param name="ODU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckCoolingOnlyHeatLoad(BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // Compares CalcValue on both sides: the system's required indoor heating must not
            // exceed the unit's actual heating. E.g. 30 against 28 gives Error038; equal values
            // pass. No early return is needed, as this is the only rule.
            if (ODUDgnContext.m_SysIDUReq_H.CalcValue > ODU.m_douActual_H.CalcValue)
            {
                mes.Add(MesType.Error, "Error038");
                result = false;
            }
            return result;
        }
        /// <summary>
        ///检查GMV X系统冷暖切换机组
        /// </summary>
        /// <param name="ODU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckGMVXCoolingOnlyCombination(BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // Fails only when the basic units mix at least one unit of capacity 68 or less with at
            // least one of 73 or more. E.g. {56, 80} gives Error046, while {56, 68} or {73, 80}
            // pass. A unit of 70 counts toward neither side, so {70, 80} passes.
            if (ODU.m_obBasicUnits.Count(item => item.m_douUnitCapa.CalcValue <= 68) > 0 && ODU.m_obBasicUnits.Count(item => item.m_douUnitCapa.CalcValue >= 73) > 0)
            {
                mes.Add(MesType.Error, "Error046");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 检查XRZ机组与场景中室内机的系统关系
        /// </summary>
        /// <param name="ODU"></param>
        /// <param name="num"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckXRZ_ODU(BaseODUInfo ODU, int num, Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            // 18 times num must lie within 90% to 150% of the unit's capacity, and both bounds are
            // inclusive. E.g. capacity 40 allows 36 to 60, so num 2 (36) and num 3 (54) pass,
            // while num 1 (18) and num 4 (72) give Error039.
            if (18 * num < ODU.m_douUnitCapa.CalcValue * 0.9 || 18 * num > ODU.m_douUnitCapa.CalcValue * 1.5)
            {
                result = false;
                mes.Add(MesType.Error, "Error039");
            }

            return result;
        }

        /// <summary>
        /// 检查室内机类不能存在XRZ和AHUKIT室内机
        /// </summary>
        /// <param name="iCountAHUKIT"></param>
        /// <param name="iCountFreshAir"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckIDU_Exist_XRZAndAHUKIT(int iCountAHUKIT, int iCountFreshAir, Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            // Any count above zero of either kind fails with Error040; zero or negative counts
            // pass.
            if (iCountAHUKIT > 0 || iCountFreshAir > 0)
            {
                mes.Add(MesType.Error, "Error040");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检测热水器是否符合设计要求
        /// </summary>
        /// <returns></returns>
        public bool CheckHotWaterSatifyDesign(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            if (CurrentOutdoorDesign.WaterSystemDesignModel.IsSelectedHotWater)
            {

                // A zero consumption or a missing first tank fails before the helper is called, so
                // the helper is reached only with a consumption other than zero and a first tank
                // set.
                if (CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.TotalWaterConsum == 0 ||
                 CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank1Model == null)
                {
                    //热水负荷和热水箱型号不能为空
                    mes.Add(MesType.Error, "Error023");
                    result = false;
                    return result;
                }
                string model = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;
                double currentWater = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.TotalWaterConsum;
                double totalTank = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.TotalWaterTankVolune;
                // This variant passes the number of selected tanks to the helper, whereas the
                // heat-recovery variant below passes the summed outdoor capacity instead.
                int tankNum = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.SelectedWaterTankCollection.Count;
                result = hotWaterSelectHelper.CheckHotWaterSelection(model, totalTank, currentWater, tankNum, mes);
            }
            return result;
        }

        /// <summary>
        /// 检测热回收热水器设计是否符合要求
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns> 
        public bool CheckHRHotWaterSatifyDesign(Mes mes = null)
        {
            if (mes == null) mes = new Mes();
            bool result = true;
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalWaterConsum == 0 ||
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model == null)
                {
                    //热水负荷和热水箱不能为空
                    mes.Add(MesType.Error, "Error023");
                    result = false;
                    return result;
                }
                string model = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;
                double currentWater = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalWaterConsum;
                double totalTank = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalWaterTankVolune;
                // Outdoor capacity is the sum of CalcValue over the basic units, e.g. units of 28
                // and 33.5 give 61.5. With no units, the newly constructed Energy is passed as it
                // is.
                Energy outdoorCapacity = new Energy();
                foreach (var p in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    outdoorCapacity.CalcValue += p.m_douUnitCapa.CalcValue;
                }
                result = hotWaterSelectHelper.CheckHRHotWaterSelection(model, outdoorCapacity, totalTank, currentWater, mes);
            }
            #region 过滤热水箱数量和生成器数量
            // checkOneWaterTank runs whether or not hot water is selected, and even after the
            // helper failed. Its false takes precedence; otherwise the helper's verdict, or true,
            // is returned.
            if (!checkOneWaterTank(mes)) return false;
            #endregion
            return result;
        }
        #endregion 属性通知

        #region 工程事件
        /// <summary>
        /// Detaches the system and unconnected-indoor handlers from project, and does nothing when
        /// project is null.
        /// </summary>
        public void ReleaseEventListence()
        {
            if (project != null)
            {
                project.m_ProjectSystem.CollectionChanged -= m_ProjectSystem_CollectionChanged;
                project.m_ProjectIDUUnConnected.CollectionChanged -= m_ProjectIDUUnConnected_CollectionChanged;
            }
        }
        private void m_ProjectSystem_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // newItem is declared outside the dispatcher delegate so that the tip step after the
            // Invoke call can read the design the delegate built.
            OutdoorDesign newItem = new OutdoorDesign();

            CurrDispatcher.Invoke(new Action(() =>
            {



                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // The system is taken from project.m_ProjectSystem at NewStartingIndex and
                    // stored in the shared system field. The built design is then appended to the
                    // end of OutdoorDesignCollection, whatever index the system took.
                    system = project.m_ProjectSystem[e.NewStartingIndex];
                    newItem = GetSystem(system);
                    OutdoorDesignCollection.Add(newItem);

                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    // Replace reads the system from the current project returned by
                    // ProjectContainerHelpr rather than from the project field, and overwrites the
                    // design at the same index.
                    Project currProject = ProjectContainerHelpr.GetInstance().GetCurrProject();
                    system = currProject.m_ProjectSystem[e.NewStartingIndex];
                    newItem = GetSystem(system);
                    OutdoorDesignCollection[e.NewStartingIndex] = newItem;
                    //单室外机换成多室外机或者多室外机换成单室外机，Tip应计算
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)//删除
                {
                    // Remove matches designs by Id against each removed system's m_GuidSelf, so it
                    // does not depend on index positions.
                    foreach (object p in e.OldItems)
                    {
                        ProjectSystem NewItem = p as ProjectSystem;
                        OutdoorDesign item = OutdoorDesignCollection.FirstOrDefault(item1 => item1.Id == NewItem.m_GuidSelf);
                        OutdoorDesignCollection.Remove(item);
                    }
                }
            }));

            //出现提示错误信息
            if (system != null && (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace))
            {
                // Reached for Add or Replace while the shared system field is set. The text
                // computed from the new design is written back onto the project system as
                // ODU_Fresh_ERV_XRZ_Tip; Remove leaves tips as they are.
                string checkODUFreshAirERVXRZText = "";
                ShowODU_Fresh_ERV_XRZ_Date(newItem, out checkODUFreshAirERVXRZText);
                system.ODU_Fresh_ERV_XRZ_Tip = checkODUFreshAirERVXRZText;
            }
        }

        /// <summary>
        /// 更改(调整，修改，复制，粘贴)某个系统时OutdoorDesignCollection做相应变化
        /// </summary>
        public void UpdateOutdoorDesignCollection()
        {
            // Rebuilds the whole collection in the project's order, so afterwards each design's
            // index matches its system in m_ProjectSystem.
            Project currProject = ProjectContainerHelpr.GetInstance().GetCurrProject();
            OutdoorDesignCollection.Clear();
            foreach (ProjectSystem p in currProject.m_ProjectSystem)
            {
                OutdoorDesign outdoorDesign = GetSystem(p);
                OutdoorDesignCollection.Add(outdoorDesign);
            }
        }
        private void m_Tip_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are copied into m_Tip. Replace, Move and Reset fall through to
            // the default case, so a reset of the source leaves m_Tip as it was.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (Tip T in e.NewItems)
                        {
                            m_Tip.Add(T);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (Tip T in e.OldItems)
                        {
                            m_Tip.Remove(T);
                        }
                    }
                    break;

                default: break;
            }
        }


        #region 未搭接
        private void m_ProjectIDUUnConnected_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CurrDispatcher.Invoke(new Action(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Each added indoor is converted with indoorLogic.GetBaseIndoor and appended
                    // to the end of NotConnectionIndoorCollection.
                    foreach (SystemIDU item in e.NewItems)
                    {
                        SystemIDU newItem = item;
                        BaseIndoor baseIndoor = indoorLogic.GetBaseIndoor(newItem);
                        NotConnectionIndoorCollection.Add(baseIndoor);
                    }

                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)//删除
                {
                    foreach (SystemIDU item in e.OldItems)
                    {
                        SystemIDU RemovedItem = item;
                        // Removal finds the view item whose Id equals the removed indoor's
                        // m_GuidSelf, so it does not depend on index positions.
                        BaseIndoor indoor = NotConnectionIndoorCollection.FirstOrDefault(p => p.Id == RemovedItem.m_GuidSelf);
                        NotConnectionIndoorCollection.Remove(indoor);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    foreach (SystemIDU item in e.OldItems)
                    {
                        // The replacement is read from project.m_ProjectIDUUnConnected at
                        // NewStartingIndex and converted, then written over the entry at that same
                        // index.
                        SystemIDU oldItem = project.m_ProjectIDUUnConnected[e.NewStartingIndex];
                        BaseIndoor newItem = indoorLogic.GetBaseIndoor(oldItem);
                        NotConnectionIndoorCollection[e.NewStartingIndex] = newItem;
                    }
                }

            }));
        }
        #endregion 未搭接
        #endregion 工程事件

        #region EventHandle
        private void oduM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OutdoorModules oduM = sender as OutdoorModules;

            #region 设置附属模块
            // Only an IsChecked change refreshes the attached-module collection for the sending
            // OutdoorModules; other property names are ignored.
            switch (e.PropertyName)
            {
                case "IsChecked":
                    {
                        UpdateBaseUnitModuledCollection(oduM);
                    }
                    break;

                default:
                    break;
            }


            #endregion
        }
        #endregion EventHandle


        #region DeviceIDU
        /// <summary>
        /// 更新脱机
        /// </summary>
        public bool UpdateUmatchOutdoorInfo(Mes mes, BaseIDUInfo baseIDU, bool isEdit, bool isOperation)
        {
            // The system indoor list is refreshed before GetContext builds the context, so the
            // context reflects the current indoors.
            UpdateListSystemIDU();
            BaseODUDgnContext context = GetContext(isEdit, false);

            // The context humidities are multiplied by 100 before formatting, e.g. 0.55 is stored
            // as the text for 55. Cooling updates the indoor value and heating the outdoor value.
            CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_C.Indoor_Humidity * 100);
            CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_H.Outdoor_Humidity * 100);
            // The humidity updates happen even when isOperation is false; in that case nothing
            // else changes and true is returned.
            if (isOperation)
            {
                // baseIDU is taken as an UmatchIDU. The design is marked as manually selected, its
                // paired outdoor info is applied with the context, and CheckUmatchConfirm decides
                // the result.
                UmatchIDU umatchIdu = baseIDU as UmatchIDU;
                CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = true;
                BaseODUInfo oduInfo = umatchIdu.m_UmatchODUInfo;
                SetOudoorInfo(oduInfo, context);
                return CheckUmatchConfirm(mes, umatchIdu.m_UmatchODUInfo, isEdit);
            }
            else
            {

                return true;
            }
        }

        /// <summary>
        /// Works like UpdateUmatchOutdoorInfo but for a RoofTop: the paired m_RoofTopODUInfo is
        /// applied together with baseIDU rather than the context, and CheckRoofTopConfirm receives
        /// the RoofTop itself.
        /// </summary>
        public bool UpdateRoofTopInfo(Mes mes, BaseIDUInfo baseIDU, bool isEdit, bool isOperation)
        {
            UpdateListSystemIDU();
            BaseODUDgnContext context = GetContext(isEdit, false);

            CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_C.Indoor_Humidity * 100);
            CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_H.Outdoor_Humidity * 100);
            if (isOperation)
            {
                RoofTop roofTop = baseIDU as RoofTop;
                CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = true;
                BaseODUInfo oduInfo = roofTop.m_RoofTopODUInfo;
                SetRoofTopoutdoorInfo(oduInfo, baseIDU);
                // The design is marked as manually selected before the confirm check, so that flag
                // is set whatever the check returns.
                return CheckRoofTopConfirm(mes, roofTop, isEdit);
            }
            else
            {

                return true;
            }
        }
        #endregion
    }
}
