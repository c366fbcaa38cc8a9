/*
 * Corrects rated outdoor unit capacities for actual operating conditions and sums indoor
 * capacities, through one lazily created instance. ModifyOutdoorUnitCapacity computes the ratio of
 * connected indoor capacity to outdoor capacity. Then, by selector type and the factor options
 * enabled in CalcSetting, it fills correction coefficients on each basic unit or on a Umatch unit
 * and has the unit recompute its actual capacity. The two list methods drop outdoor units whose
 * ratio falls outside the context's allowed range and run that correction on the rest, editing the
 * caller's list in place.
 */
using System;
using System.Collections.Generic;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelectionLogic.Coefficient;
using VRFModel;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon;
using VRFSelectionLogic.Enum;

namespace VRFSelectionLogic.Common
{
    [Serializable]
    public class ODUCalcHelper
    {
        #region ==========SingleTon==========

        private static ODUCalcHelper _Instance;

        private ODUCalcHelper()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterward.
        /// </summary>
        public static ODUCalcHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ODUCalcHelper();
            }
            return _Instance;
        }

        #endregion

        #region ==========Public Method==========

        #region ModifyOutdoorUnitCapacity： 室外机机型额定能力修正(室内工况、负荷率回风量计算) 常规产品

        /// <summary>
        /// ModifyOutdoorUnitCapacity：室外机机型额定能力修正 常规产品
        /// </summary>
        public BaseODUInfo ModifyOutdoorUnitCapacity(CalcSetting Setting, BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            // RoofTop units get ratio 1 and no coefficients, and are returned as they are.
            if (ODU.m_ODUType.m_SelectorType == SelectorType.RoofTop)
            {
                ODU.m_douActualCapaRatio = 1;
            }
            else
            {
                double douActualCapaRatio = 0;
                // The stored ratio is not clamped, but the coefficient lookups below use it raised
                // to at least 1. For example, 90 of indoor capacity on a 100 unit stores 0.9 and
                // looks up with 1, while 130 on 100 uses 1.3 for both.
                ODU.m_douActualCapaRatio = ODUDgnContext.m_SysIDUCapa.CalcValue / ODU.m_douUnitCapa.CalcValue;
                if (ODU.m_douActualCapaRatio < 1)
                {
                    douActualCapaRatio = 1;
                }
                else
                {
                    douActualCapaRatio = ODU.m_douActualCapaRatio;
                }
                // Selector types other than VRF and Umatch keep only the stored ratio and fall
                // through to the final return.
                if (ODU.m_ODUType.m_SelectorType == SelectorType.VRF)   // VRF系统
                {
                    // Coefficients are set per basic unit, so a multi-module outdoor unit is
                    // corrected module by module using each module's own type and capacity.
                    foreach (BasicUnit Unit in ODU.m_obBasicUnits)    //考虑到多机头，主机和从机的额定制冷能力一样，所以，分开修正
                    {
                        #region 根据修正公式修正室外机机型名义制冷、制热能力

                        //根据修正公式修正单机头名义制冷、制热能力
                        if (Setting.m_OdrModifyFactorOption.m_LengthFall_C == true)
                        {
                            // Each factor follows the same pattern: when its option in CalcSetting
                            // is off, the coefficient is set to 1 instead of looked up. The pipe
                            // factors use the context's maximum length and height difference.
                            Unit.m_douCoeff_b_C = CoefficientHelper.GetIDUCoeff_b_C(Unit.m_ODUType, ODUDgnContext.m_douMaxLength.CalcValue, ODUDgnContext.m_douMaxFail.CalcValue, Unit.m_douUnitCapa.CalcValue);
                        }
                        else
                        {
                            Unit.m_douCoeff_b_C = 1;
                        }
                        if (Setting.m_OdrModifyFactorOption.m_LengthFall_H == true)
                        {
                            Unit.m_douCoeff_b_H = CoefficientHelper.GetIDUCoeff_b_H(Unit.m_ODUType, ODUDgnContext.m_douMaxLength.CalcValue, ODUDgnContext.m_douMaxFail.CalcValue, Unit.m_douUnitCapa.CalcValue);
                        }
                        else
                        {
                            Unit.m_douCoeff_b_H = 1;
                        }
                        // Water-source units take water-temperature d coefficients from the
                        // cooling or heating condition together with the water condition. The last
                        // bool argument selects the PI variant, which is computed whatever the
                        // options say. The air-side coefficients are then set to 1.
                        if (Unit.m_ODUType.m_FuncType == FuncType.WaterHeatpump || Unit.m_ODUType.m_FuncType == FuncType.WaterHeatRecovery)
                        {
                            //d值(水温综合修正系数)
                            if (Setting.m_OdrModifyFactorOption.m_Water_C == true)
                            {
                                Unit.m_douCoeff_d_C = CoefficientHelper.GetCoeff_d_or_PI_C(ODUDgnContext.m_dgnCondition_C, ODUDgnContext.m_dgnCondition_W, douActualCapaRatio, false);
                            }
                            else
                            {
                                Unit.m_douCoeff_d_C = 1;
                            }
                            if (Setting.m_OdrModifyFactorOption.m_Water_H == true)
                            {
                                Unit.m_douCoeff_d_H = CoefficientHelper.GetCoeff_d_or_PI_H(ODUDgnContext.m_dgnCondition_H, ODUDgnContext.m_dgnCondition_W, douActualCapaRatio, false);
                            }
                            else
                            {
                                Unit.m_douCoeff_d_H = 1;
                            }
                            Unit.m_douCoeff_d_PI_C = CoefficientHelper.GetCoeff_d_or_PI_C(ODUDgnContext.m_dgnCondition_C, ODUDgnContext.m_dgnCondition_W, douActualCapaRatio, true);
                            Unit.m_douCoeff_d_PI_H = CoefficientHelper.GetCoeff_d_or_PI_H(ODUDgnContext.m_dgnCondition_H, ODUDgnContext.m_dgnCondition_W, douActualCapaRatio, true);
                            //室外风冷机型不考虑的处理
                            Unit.m_douCoeff_a_C = 1;
                            Unit.m_douCoeff_a_H = 1;
                            Unit.m_douCoeff_c = 1;
                            Unit.m_douCoeff_n = 1;
                            Unit.m_douCoeff_e = 1;
                            Unit.m_douCoeff_PI_C = 1;
                            Unit.m_douCoeff_PI_H = 1;
                        }
                        else
                        {
                            // The configured calculation type is replaced by 1 for the two listed
                            // multi-function series before any lookup uses it.
                            int iODUCalcType = Setting.m_OdrModifyFactorOption.m_ODUCalcType;
                            if (ODU.m_iSeriesID == (int)SeriesName_INT._V6_R_多功能一拖多 || ODU.m_iSeriesID == (int)SeriesName_INT._V6_Y_多功能一拖多)
                            {
                                iODUCalcType = 1;
                            }
                            //a值(制冷室内外温度综合系数)、b值(制热室内外温度综合系数)
                            if (Setting.m_OdrModifyFactorOption.m_Environment_C == true)
                            {
                                // The a lookups pass the module's capacity and the raised ratio.
                                // With true as the last argument, the same helper returns the PI
                                // value, computed below regardless of the options.
                                Unit.m_douCoeff_a_C = CoefficientHelper.GetCoeff_a_or_PI_C(ODUDgnContext.m_dgnCondition_C, douActualCapaRatio, Unit.m_douUnitCapa.CalcValue, iODUCalcType, false);
                            }
                            else
                            {
                                Unit.m_douCoeff_a_C = 1;
                            }
                            if (Setting.m_OdrModifyFactorOption.m_Environment_H == true)
                            {
                                Unit.m_douCoeff_a_H = CoefficientHelper.GetCoeff_a_or_PI_H(ODUDgnContext.m_dgnCondition_H, douActualCapaRatio, Unit.m_douUnitCapa.CalcValue, iODUCalcType, false);
                            }
                            else
                            {
                                Unit.m_douCoeff_a_H = 1;
                            }

                            //c值(制热结霜因子修正系数)
                            if (Setting.m_OdrModifyFactorOption.m_c == true)
                            {
                                // The frost factor c reads only the heating condition. Cooling
                                // altitude n reads the cooling condition and module capacity, and
                                // heating altitude e reads the context altitude.
                                Unit.m_douCoeff_c = CoefficientHelper.GetCoeff_c(ODUDgnContext.m_dgnCondition_H);
                            }
                            else
                            {
                                Unit.m_douCoeff_c = 1;
                            }


                            if (Setting.m_OdrModifyFactorOption.m_n == true)
                            {
                                //n值(制冷海拔修正系数) 
                                Unit.m_douCoeff_n = CoefficientHelper.GetIDUCoeff_n(ODUDgnContext.m_dgnCondition_C, "OutdoorUnit", Unit.m_douUnitCapa.CalcValue);
                            }
                            else
                            {
                                Unit.m_douCoeff_n = 1;
                            }
                            if (Setting.m_OdrModifyFactorOption.m_e == true)
                            {
                                //e值(制热海拔修正系数) 
                                Unit.m_douCoeff_e = CoefficientHelper.GetIDUCoeff_e(ODUDgnContext.m_douAltitude.CalcValue);
                            }
                            else
                            {
                                Unit.m_douCoeff_e = 1;
                            }
                            //PI值(制冷综合修正系数)、HI值(制热综合修正系数)
                            Unit.m_douCoeff_PI_C = CoefficientHelper.GetCoeff_a_or_PI_C(ODUDgnContext.m_dgnCondition_C, douActualCapaRatio, Unit.m_douUnitCapa.CalcValue, iODUCalcType, true);
                            Unit.m_douCoeff_PI_H = CoefficientHelper.GetCoeff_a_or_PI_H(ODUDgnContext.m_dgnCondition_H, douActualCapaRatio, Unit.m_douUnitCapa.CalcValue, iODUCalcType, true);
                            //室外风冷机型不考虑的处理
                            Unit.m_douCoeff_d_C = 1;
                            Unit.m_douCoeff_d_H = 1;
                            Unit.m_douCoeff_d_PI_C = 1;
                            Unit.m_douCoeff_d_PI_H = 1;
                        }

                        #endregion
                    }

                    // Called once after the loop, so every module carries its coefficients before
                    // the unit-level calculation runs.
                    ODU.CalcActualCapa(); //实际制冷、制热量、COP计算
                }
                else if (ODU.m_ODUType.m_SelectorType == SelectorType.Umatch)   // 多功能热泵系统
                {
                    // Umatch coefficients are stored on the outdoor unit itself rather than per
                    // module; the cast yields the same object as ODU.
                    UmatchODU UmatchODU = ODU as UmatchODU;
                    #region ① 修正系数及实际能力计算

                    if (Setting.m_OdrModifyFactorOption.m_Environment_C == true)
                    {
                        //制冷综合修正系数.
                        UmatchODU.m_douCoeff_u_a_C = CoefficientHelper.GetCoeff_u_a_or_PI_C(UmatchODU.m_Coeff_A_Type, UmatchODU.m_IndoorType, UmatchODU.m_CapSwitch, ODUDgnContext.m_dgnCondition_C, false);    
                    }
                    else
                    {
                        UmatchODU.m_douCoeff_u_a_C = 1;
                    }

                    if (Setting.m_OdrModifyFactorOption.m_Environment_H == true)
                    {
                        //制热综合修正系数.
                        UmatchODU.m_douCoeff_u_a_H = CoefficientHelper.GetCoeff_u_a_or_PI_H(UmatchODU.m_Coeff_A_Type, UmatchODU.m_IndoorType, ODUDgnContext.m_dgnCondition_H, false);      
                    }
                    else
                    {
                        UmatchODU.m_douCoeff_u_a_H = 1;
                    }

                    // A single pipe coefficient serves both modes and is looked up when either
                    // length option is on. The absolute height difference is passed, so a fall of
                    // -10 is treated like 10.
                    if (Setting.m_OdrModifyFactorOption.m_LengthFall_C == true || Setting.m_OdrModifyFactorOption.m_LengthFall_H == true)
                    {
                        //修正 信赖性1：综合系数制冷制热相等 修正过的额定制冷、制热量制冷制热相等 ☆
                        UmatchODU.m_douCoeff_u_b = CoefficientHelper.GetIDUCoeff_u_b(UmatchODU.m_Coeff_B_Type, UmatchODU.m_CapSwitch, ODUDgnContext.m_douMaxLength.CalcValue, Math.Abs(ODUDgnContext.m_douMaxFail.CalcValue));            
                    }
                    else
                    {
                        UmatchODU.m_douCoeff_u_b = 1;
                    }


                    // The PI variants are computed whatever the options say; only the heating
                    // lookup leaves out the capacity switch.
                    UmatchODU.m_douCoeff_u_a_PI_C = CoefficientHelper.GetCoeff_u_a_or_PI_C(UmatchODU.m_Coeff_A_Type, UmatchODU.m_IndoorType, UmatchODU.m_CapSwitch, ODUDgnContext.m_dgnCondition_C, true);          //制冷综合系数.    
                    UmatchODU.m_douCoeff_u_a_PI_H = CoefficientHelper.GetCoeff_u_a_or_PI_H(UmatchODU.m_Coeff_A_Type, UmatchODU.m_IndoorType, ODUDgnContext.m_dgnCondition_H, true);      //制热综合系数.    


                    //获取进行多功能热泵机组修正后的系统名义制冷、制热能力及COP
                    UmatchODU.CalcActualCapa();

                    #endregion

                    // Returns early, skipping the shared return below; the object is the one
                    // passed in.
                    return UmatchODU;
                }
            }
            return ODU;
        }

        #endregion

        #region ModifyAllUnitCapacity: 修正剩余所有机组容量

        /// <summary>
        /// ModifyAllUnitCapacity: 修正剩余所有机组容量
        /// </summary>
        /// <param name="ltODU">机组列表</param>
        public List<BaseODUInfo> ModifyAllUnitCapacity(CalcSetting Setting, List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            // Walks the list by index so removal can happen in place. After RemoveAt the index
            // steps back, so the element that moved into this slot is checked next.
            for (int i = 0; i < ltODU.Count; i++)
            {
                BaseODUInfo ODU = ltODU[i];
                ODU.m_douActualCapaRatio = ODUDgnContext.m_SysIDUCapa.CalcValue / ODU.m_douUnitCapa.CalcValue;
                // Keeps units with low <= ratio <= high. Example: a range of 0.5 to 1.3 with
                // indoor capacity 120 removes an 80 unit (ratio 1.5) and keeps a 100 unit (ratio
                // 1.2).
                if (ODUDgnContext.m_SysCapaRatioRange.low > ODU.m_douActualCapaRatio || ODU.m_douActualCapaRatio > ODUDgnContext.m_SysCapaRatioRange.high)
                {
                    ltODU.RemoveAt(i);
                    i--;
                    continue;
                }
                // In every branch the correction returns the same object it received, so this
                // assignment keeps the entry's identity.
                ltODU[i] = ModifyOutdoorUnitCapacity(Setting, ODU, ODUDgnContext, ltIDU);//室外机机型额定能力修正(室内工况、负荷率回风量计算)
            }
            return ltODU;
        }

        #endregion

        #region ModifyUmatchAllUnitCapacity: 只修正匹配段最大最小的机组容量

        /// <summary>
        /// ModifyUmatchAllUnitCapacity: 修正合适匹配段最大最小的机组容量
        /// </summary>
        /// <param name="ltODU">机组列表</param>
        public List<BaseODUInfo> ModifyUmatchAllUnitCapacity(CalcSetting Setting, List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            // Keeps and corrects the same units as ModifyAllUnitCapacity, with the range test
            // written as the keep condition. The list is edited in place and the index steps back
            // after each removal.
            for (int i = 0; i < ltODU.Count; i++)
            {
                BaseODUInfo ODU = ltODU[i];
                ODU.m_douActualCapaRatio = ODUDgnContext.m_SysIDUCapa.CalcValue / ODU.m_douUnitCapa.CalcValue;
                if (ODUDgnContext.m_SysCapaRatioRange.low <= ODU.m_douActualCapaRatio && ODU.m_douActualCapaRatio <= ODUDgnContext.m_SysCapaRatioRange.high)
                {
                    ltODU[i] = ModifyOutdoorUnitCapacity(Setting, ODU, ODUDgnContext, ltIDU);//室外机机型额定能力修正(室内工况、负荷率回风量计算)
                }
                else
                {
                    ltODU.RemoveAt(i);
                    i--;
                }

            }
            return ltODU;
        }

        #endregion

        #region (不同型号机组) 计算全新风机所有机组容量

        /// <summary>
        /// 计算全新风机所有机组容量
        /// </summary>
        public double CalcAllFreshAirCapacity(List<BaseIDUInfo> ltIDU)
        {
            // Returns 0 for an empty list or one with no matching units.
            double m_douCapacity = 0;
            // A unit qualifies by fresh-air IDU type or by an AHU type value of 1 or 2. One that
            // meets several conditions is still counted once, because FindAll selects each element
            // at most once.
            List<BaseIDUInfo> ltIDU_FreshAirUnit = ltIDU.FindAll(item => item.m_IDUType == IDUType.FreshAir_D || item.m_IDUType == IDUType.FreshAir_X || item.m_AhuType == 1 || item.m_AhuType == 2);//筛选整机型

            foreach (BaseIDUInfo item in ltIDU_FreshAirUnit)
            {
                m_douCapacity += item.m_douUnitCapa.CalcValue;
            }
            return m_douCapacity;
        }


        /// <summary>
        /// 计算新风KIT所有机组容量
        /// </summary>
        public double CalcAllAHUKITCapacity(List<BaseIDUInfo> ltIDU)
        {
            // Sums rated capacity over AHUKIT units only; returns 0 when there are none.
            double m_douCapacity = 0;
            List<BaseIDUInfo> ltIDU_AHUUnit = ltIDU.FindAll(item => item.m_IDUType == IDUType.AHUKIT);//筛选整机型

            foreach (BaseIDUInfo item in ltIDU_AHUUnit)
            {
                m_douCapacity += item.m_douUnitCapa.CalcValue;
            }
            return m_douCapacity;
        }
        #endregion 

        #endregion
    }
}
