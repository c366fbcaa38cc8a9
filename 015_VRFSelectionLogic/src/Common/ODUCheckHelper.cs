/*
 * Validates an outdoor-unit selection against the indoor units connected to it and the design
 * conditions, before or after sizing. Each public check is independent and returns true to pass or
 * false to reject. Several also append an error code and its values to the Mes collection they are
 * given, so one run can gather messages from many checks. The only shared state is the single
 * instance handed out by GetInstance. Capacity-ratio checks call ODUCalcHelper to total fresh-air
 * or AHUKIT capacity, while the rest read only flags, types, series IDs and capacities from the
 * passed lists and context.
 */
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using System;
using System.Collections.Generic;
using System.Linq;
using VRFSelectionLogic.Enum;
using VRFSelectionLogic.OutdoorDesignContext;
using IDU_FreshAir = VRFModel.IndoorUnit.FreshAir_D;

namespace VRFSelectionLogic.Common
{
    /// <summary>
    /// Stateless rule holder reached through GetInstance; the private constructor stops callers
    /// from creating their own instances.
    /// </summary>
    [Serializable]
    public class ODUCheckHelper
    {
        /// <summary>
        /// Created on first request and then reused for the life of the process, since no code
        /// resets it.
        /// </summary>
        private static ODUCheckHelper _Instance;
        private ODUCheckHelper()
        {
        }
        /// <summary>
        /// Returns the cached instance, constructing it only when the field is still null.
        /// </summary>
        public static ODUCheckHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ODUCheckHelper();
            }

            return _Instance;
        }

        /// <summary>
        /// 检查运行工况
        /// </summary>
        public bool CheckSeries_SatifyOperatedTemperature(ODUSeries Series,BaseODUInfo ODU,BaseODUDgnContext ODUDgnContext,ref Mes _Mes)
        {
            var IsPass = true;
            // Limits come from the series' working condition; each is a Low/Up pair that is
            // compared with the matching value in the design context.
            var m_WorkingCondtion = Series.m_WorkingCondtion;

            //水冷系列检查
            //工况检查
            if (Series.m_ODUType.m_SeriesType == ODUSeriesType.Water)
            {
                // Water-cooled series check water flow first, using UIValue rather than CalcValue.
                // Series 80 is kept out of this branch and falls to the next one, which uses the
                // Low_id80/Up_id80 bounds. For example, with bounds 1.5 to 3.0 and a design flow
                // of 4.0, Error045 is added with 1.5 and 3.0, and the rest of the chain is
                // skipped.
                if ((m_WorkingCondtion.m_WaterFlow.Low.UIValue > ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue
                    || ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue > m_WorkingCondtion.m_WaterFlow.Up.UIValue) && Series.m_iSeriesID != 80)
                {
                    _Mes.Add(MesType.Error, "Error045",
                              m_WorkingCondtion.m_WaterFlow.Low.UIValue,
                              m_WorkingCondtion.m_WaterFlow.Up.UIValue);

                    IsPass = false;
                }
                else if ((m_WorkingCondtion.m_WaterFlow.Low_id80.UIValue > ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue
                    || ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue > m_WorkingCondtion.m_WaterFlow.Up_id80.UIValue) && Series.m_iSeriesID == 80)
                {
                    _Mes.Add(MesType.Error, "Error045",
                              m_WorkingCondtion.m_WaterFlow.Low_id80.UIValue,
                              m_WorkingCondtion.m_WaterFlow.Up_id80.UIValue);

                    IsPass = false;
                }
                else if (m_WorkingCondtion.m_OutOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_C.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error043",
                              m_WorkingCondtion.m_OutOperationTemp_C.Low.UIValue,
                              m_WorkingCondtion.m_OutOperationTemp_C.Up.UIValue);

                    IsPass = false;
                }
                else if (m_WorkingCondtion.m_OutOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_H.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error044",
                              m_WorkingCondtion.m_OutOperationTemp_H.Low.UIValue,
                              m_WorkingCondtion.m_OutOperationTemp_H.Up.UIValue);

                    IsPass = false;
                }
                else if (m_WorkingCondtion.m_InOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_C.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error007",
                              m_WorkingCondtion.m_InOperationTemp_C.Low.UIValue,
                              m_WorkingCondtion.m_InOperationTemp_C.Up.UIValue);

                    IsPass = false;
                }
                else if (m_WorkingCondtion.m_InOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_H.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error008",
                              m_WorkingCondtion.m_InOperationTemp_H.Low.UIValue,
                              m_WorkingCondtion.m_InOperationTemp_H.Up.UIValue);

                    IsPass = false;
                }
            }
            else
            {
                //风冷系列工况
                if (m_WorkingCondtion.m_OutOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_C.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error005",
                              m_WorkingCondtion.m_OutOperationTemp_C.Low.UIValue,
                              m_WorkingCondtion.m_OutOperationTemp_C.Up.UIValue);

                    IsPass = false;
                }
                else if (m_WorkingCondtion.m_InOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue
                    || ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_C.Up.CalcValue)
                {
                    _Mes.Add(MesType.Error, "Error007",
                              m_WorkingCondtion.m_InOperationTemp_C.Low.UIValue,
                              m_WorkingCondtion.m_InOperationTemp_C.Up.UIValue);

                    IsPass = false;
                }

                //非纯制冷系列、制热工况
                if (!(Series.m_ODUType.m_FuncType == FuncType.CoolingOnly))
                {
                    if (m_WorkingCondtion.m_OutOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue
                        || ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_H.Up.CalcValue)
                    {
                        _Mes.Add(MesType.Error, "Error006",
                                  m_WorkingCondtion.m_OutOperationTemp_H.Low.UIValue,
                                  m_WorkingCondtion.m_OutOperationTemp_H.Up.UIValue);

                        IsPass = false;
                    }
                    else if (m_WorkingCondtion.m_InOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue
                        || ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_H.Up.CalcValue)
                    {
                        _Mes.Add(MesType.Error, "Error008",
                                  m_WorkingCondtion.m_InOperationTemp_H.Low.UIValue,
                                  m_WorkingCondtion.m_InOperationTemp_H.Up.UIValue);

                        IsPass = false;
                    }
                }
            }

            return IsPass;
        }

        /// <summary>
        /// 检查运行工况
        /// </summary>
        public bool CheckSeries_SatifyOperatedTemperature(IDUSeries Series, RoofTop roofTop, BaseODUDgnContext ODUDgnContext, ref Mes _Mes)
        {
            // Rooftop variant: the limits come from the IDU series' m_WorkingConditionID, and
            // there is no water or cooling-only branching.
            var IsPass = true;
            var m_WorkingCondtion = Series.m_WorkingConditionID;


            //风冷系列工况
            if (m_WorkingCondtion.m_OutOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue
                || ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_C.Up.CalcValue)
            {
                _Mes.Add(MesType.Error, "Error005",
                          m_WorkingCondtion.m_OutOperationTemp_C.Low.UIValue,
                          m_WorkingCondtion.m_OutOperationTemp_C.Up.UIValue);

                IsPass = false;
            }
            else if (m_WorkingCondtion.m_InOperationTemp_C.Low.CalcValue > ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue
                || ODUDgnContext.m_dgnCondition_C.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_C.Up.CalcValue)
            {
                _Mes.Add(MesType.Error, "Error007",
                          m_WorkingCondtion.m_InOperationTemp_C.Low.UIValue,
                          m_WorkingCondtion.m_InOperationTemp_C.Up.UIValue);

                IsPass = false;
            }
            else if (m_WorkingCondtion.m_InOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue
                || ODUDgnContext.m_dgnCondition_H.Indoor_DB.CalcValue > m_WorkingCondtion.m_InOperationTemp_H.Up.CalcValue)
            {
                _Mes.Add(MesType.Error, "Error008",
                          m_WorkingCondtion.m_InOperationTemp_H.Low.UIValue,
                          m_WorkingCondtion.m_InOperationTemp_H.Up.UIValue);

                IsPass = false;
            }
            else if (m_WorkingCondtion.m_OutOperationTemp_H.Low.CalcValue > ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue
                || ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue > m_WorkingCondtion.m_OutOperationTemp_H.Up.CalcValue)
            {
                _Mes.Add(MesType.Error, "Error006",
                          m_WorkingCondtion.m_OutOperationTemp_H.Low.UIValue,
                          m_WorkingCondtion.m_OutOperationTemp_H.Up.UIValue);

                IsPass = false;
            }

            return IsPass;
        }

        /// <summary>
        /// 检查是否既有带AHUKIT的IDU也有带新风的IDU
        /// </summary>
        public bool CheckIDU_Exist_FreshAirAndAHUKIT(List<BaseIDUInfo> ltIDU)
        {
            // Both counts match substrings of m_strSeriesFlag, so any flag containing the text
            // counts; units with a null flag count toward neither.
            var AHUKITCount=ltIDU.Count(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT"));
            var FreshAirCount = ltIDU.Count(item => item.m_strSeriesFlag != null && (item.m_strSeriesFlag.Contains("FreshAir") || item.m_strSeriesFlag.Contains("ERV")));

            // Rejects only when both kinds are present. Only AHUKIT units, only fresh-air/ERV
            // units, or neither all pass.
            if (AHUKITCount > 0 && FreshAirCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查是否既有普通IDU也有系列10的IDU
        /// </summary>
        public bool CheckIDU_Exist_FreshAir_NX450P_AndNormal(List<BaseIDUInfo> ltIDU)
        {
            // Counts units with a flag whose IDU type is neither FreshAir_D nor FreshAir_X. The
            // next count finds units whose series ID is 10. Units with a null flag are ignored by
            // both.
            var AHUKITCount = ltIDU.Count(item => item.m_strSeriesFlag != null && item.m_IDUType != IDUType.FreshAir_D && item.m_IDUType != IDUType.FreshAir_X);
            var NX450P = ltIDU.Count(item => item.m_strSeriesFlag != null && item.m_iSeriesID == 10);

            // Fails when both counts are non-zero. An empty list or a list matching only one count
            // passes.
            if (AHUKITCount > 0 && NX450P > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 热水系统检查是否存在AHUKIT匹配类型
        /// </summary>
        public bool CheckIDU_ExistAHUKITForHotWaterSys(BaseODUDgnContext ODUDgnContext, ODUSelectionType SelectionType)
        {
            var Pass = true;

            // Outside HeatWater systems every selection type passes. Inside them, the four
            // AHUKIT-related selection types are rejected.
            if (ODUDgnContext.m_FuncType == FuncType.HeatWater)
            {
                switch (SelectionType)
                {
                    case ODUSelectionType.HaveAHUKIT:
                    case ODUSelectionType.HaveFreshAHUKIT:
                    case ODUSelectionType.OnlyAHUKIT:
                    case ODUSelectionType.OneSetAHUKIT:
                        Pass = false;
                        break;
                }
            }

            return Pass;
        }


        /// <summary>
        /// 检查转换冷媒的数据是否是匹配的
        /// </summary>
        internal bool CheckTransRefrigerant_IduOduMatchConfirm(List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, ODUSelectionType selectionType)
        {
            // Starts as true and is recomputed for each series and indoor-unit pair. The isPass
            // guards break out of both loops at the first pair that fails, so the result is the
            // AND of all pairs.
            var isPass = true;

            foreach (var series in ltSeries)
            {
                if (isPass)
                {
                    foreach (var idu in ltIDU)
                    {
                        if (isPass)
                        {
                            //也是转换冷媒才匹配，其他冷媒不能匹配
                            if (series.m_ODUType.IsTransRefrigerant && idu.m_IDUSeriesType.m_IsTransRefrigerant)
                            {
                                isPass = true;
                            }
                            else
                            {
                                // Otherwise the refrigerant chosen for the indoor unit decides.
                                // R410A and R32 need an exact match on the outdoor series.
                                // R401AorR32 accepts a series that is either R410A or R32. Any
                                // other selection hits default and leaves isPass true. For
                                // example, an indoor unit set to R32 with an R410A series gives
                                // false, and checking stops there.
                                switch (idu.m_RefrigerantSelected)
                                {
                                    case RefrigerantType.R410A:
                                        isPass = series.m_ODUType.m_RefrigerantType == idu.m_RefrigerantSelected;
                                        break;
                                    case RefrigerantType.R401AorR32:
                                        if (series.m_ODUType.m_RefrigerantType == RefrigerantType.R410A || series.m_ODUType.m_RefrigerantType == RefrigerantType.R32)
                                        {
                                            isPass = true;
                                        }
                                        else
                                        {
                                            isPass = false;
                                        }
                                        break;
                                    case RefrigerantType.R32:
                                        isPass = series.m_ODUType.m_RefrigerantType == idu.m_RefrigerantSelected;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            return isPass;
        }

        /// <summary>
        /// 检查Umatch是否搭配
        /// </summary>
        public bool CheckUmatchB_IduOduMatchConfirm(List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {
            // Returns true without reading its arguments.
            return true;
        }

        /// <summary>
        /// 是否是只能'一对一连接 AHUKIT'
        /// </summary>
        public bool CheckIDU_OnlyOneByOneAHUKIT(List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {
            // Applies only to HaveAHUKIT, OnlyAHUKIT and HaveFreshAHUKIT. The loop looks for any
            // AHUKIT that is one-by-one and not one-by-more.
            if (SelectionType == ODUSelectionType.HaveAHUKIT || SelectionType == ODUSelectionType.OnlyAHUKIT || SelectionType == ODUSelectionType.HaveFreshAHUKIT)
            {
                bool IsIDUIsCheck = false;
                var ltAHUKIT = ltIDU.FindAll(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT"));

                foreach (var item in ltAHUKIT)
                {
                    // Units whose flag contains "AHUKIT" but whose object is not of type AHUKIT
                    // come back null from the cast and are skipped.
                    var AHUKIT = item as AHUKIT;
                    if (AHUKIT != null)
                    {
                        if (AHUKIT.m_bOneByOne && !AHUKIT.m_bOneByMore)
                        {
                            IsIDUIsCheck = true;
                            break;
                        }
                    }
                }

                // If such a strictly one-by-one unit exists, the system may hold exactly one
                // indoor unit, for example a list of 1 passes and 2 fails. Without one, the check
                // passes.
                if (IsIDUIsCheck)
                {
                    if (ltIDU.Count == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 是否是只能 '1对多 或 一对一/1对多(<120kw)' AHUKIT
        /// </summary>
        public bool CheckIDU_OnlyOneByMoreAHUKIT(List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {            
            // Applies only to OneSetAHUKIT. It searches for an AHUKIT that is one-by-more and not
            // one-by-one.
            if (SelectionType == ODUSelectionType.OneSetAHUKIT)
            {
                bool IsIDUIsCheck = false;
                var ltAHUKIT = ltIDU.FindAll(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT"));

                foreach (var item in ltAHUKIT)
                {
                    var AHUKIT = item as AHUKIT;
                    if (AHUKIT != null)
                    {
                        if (!AHUKIT.m_bOneByOne && AHUKIT.m_bOneByMore)
                        {
                            IsIDUIsCheck = true;
                            break;
                        }
                    }
                }

                // If one is found, at least two indoor units are required, so a single-unit list
                // fails; otherwise the check passes.
                if (IsIDUIsCheck)
                {
                    if (ltIDU.Count > 1)
                    {
                        return true;
                    }
                    return false;
                }
            }
          
            return true;
        }

        /// <summary>
        /// 是否是 1对多 AHUKIT(排除 120kw以上的情况)
        /// </summary>
        public bool CheckIDU_OneByMoreAHUKIT(List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {
            // For HaveAHUKIT and HaveFreshAHUKIT, each real AHUKIT must allow one-by-more and must
            // be below 120 kW in cooling capacity. For example, a one-by-more unit of 125 kW
            // returns false, and 119 kW passes. The first offending unit ends the loop.
            if (SelectionType == ODUSelectionType.HaveAHUKIT || SelectionType == ODUSelectionType.HaveFreshAHUKIT)
            {
                var ltAHUKIT = ltIDU.FindAll(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT"));

                foreach (var item in ltAHUKIT)
                {
                    var AHUKIT = item as AHUKIT;
                    if (AHUKIT != null)
                    {
                        if (!AHUKIT.m_bOneByMore || (AHUKIT.m_bOneByMore && AHUKIT.m_douCapa_C.GetValue(VRFCommon.Units.Enum.EnergyUnit.kW) >= 120))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 选择的机组类型不能为仅AHUKIT
        /// </summary>
        public bool CheckIDU_HaveAHUKIT(List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {
            // Only OnlyAHUKIT is restricted, and the bounds are tested on every indoor unit in the
            // list, whatever its type. Capacities are converted to kW before comparing.
            if (SelectionType == ODUSelectionType.OnlyAHUKIT)
            {
                // Either count being non-zero fails, so the list is rejected when it holds any unit
                // under 72 kW or any unit over 144 kW.
                var CountNotSatifyAHUKITConditon=ltIDU.Count(item=>item.m_douCapa_C.GetValue(VRFCommon.Units.Enum.EnergyUnit.kW) < 72);
                var CountNotSatifyAHUKITConditon1=ltIDU.Count(item=>item.m_douCapa_C.GetValue(VRFCommon.Units.Enum.EnergyUnit.kW) > 144);

                if ((CountNotSatifyAHUKITConditon > 0) || (CountNotSatifyAHUKITConditon1 > 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否是只能'一对一连接 新风或ERV'
        /// </summary>
        public bool CheckIDU_FreshAirOnlyOneByOne(List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType)
        {
            // Applies to HaveFreshAir, OnlyFreshAir and HaveFreshAHUKIT. It finds flagged
            // fresh-air or ERV units and checks whether any of them allows only one-by-one
            // connection.
            if (SelectionType == ODUSelectionType.HaveFreshAir || SelectionType == ODUSelectionType.OnlyFreshAir || SelectionType == ODUSelectionType.HaveFreshAHUKIT)
            {
                bool IsIDUIsCheck = false;
                var ltIDUCheckFile = ltIDU.FindAll(item => item.m_strSeriesFlag != null && (item.m_strSeriesFlag.Contains("FreshAir") || item.m_strSeriesFlag.Contains("ERV")));
                
                foreach (var item in ltIDUCheckFile)
                {
                    // The type field chooses which class to cast to: FreshAir_D is read through
                    // the alias, and every other matched unit is read as FreshAir_X.
                    if (item.m_IDUType == IDUType.FreshAir_D)
                    {
                        var FreshAir_D = item as IDU_FreshAir;

                        if (FreshAir_D.m_bOnlyOneByOne)
                        {
                            IsIDUIsCheck = true;
                            break;
                        }
                    }
                    else
                    {
                        var FreshAir_X = item as FreshAir_X;

                        if (FreshAir_X.m_bOnlyOneByOne)
                        {
                            IsIDUIsCheck = true;
                            break;
                        }
                    }
                }

                // A one-by-one-only unit limits the system to a single indoor unit; without one,
                // the check passes.
                if (IsIDUIsCheck)
                {
                    if (ltIDU.Count == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 系列内的室内机类型是否可以外加新风接入
        /// </summary>
        public bool CheckSysCanContainFreshAirUnit(List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU)
        {
            //不能接入新风的机组
            var CannetContainFreshAir = true;

            //有新风
            if (ltIDU.Any(p => p.m_IDUType == IDUType.FreshAir_D || p.m_IDUType==IDUType.FreshAir_X))
            {
                // Only the first series' outdoor type is consulted, so the list must hold at least
                // one series whenever a fresh-air unit is present. Lists without fresh-air units
                // pass without touching ltSeries.
                if (!ltSeries[0].m_ODUType.m_IsFresh)
                {
                    CannetContainFreshAir = false;
                }
            }
            return CannetContainFreshAir;
        }

        /// <summary>
        /// 系列内的室内机类型是否可以ERV新风接入
        /// </summary>
        public bool CheckSysCanContainERVFreshAirUnit(List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU)
        {
            //不能接入新风的机组
            var CannetContainFreshAir = true;

            //有新风
            if (ltIDU.Any(p => p.m_iSeriesID == 73))
            {
                if (!ltSeries[0].m_ODUType.m_IsERV)
                {
                    CannetContainFreshAir = false;
                }
            }
            return CannetContainFreshAir;
        }

        /// <summary>
        /// 检查系统内的室内机是否可以连接XRZ
        /// </summary>
        public bool CheckSystemIsAllowConnectToXRZ(BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            var IsPass = true;
            
            //选择了皮带机或者控制柜
            if (ltIDU.FirstOrDefault(item => item.m_IDUType == IDUType.FreshAir_D || item.m_IDUType == IDUType.FreshAir_X || item.m_IDUType == IDUType.AHUKIT) != null)
            {
                if (ODUDgnContext.m_Is_Access_XRZ)
                {
                    IsPass = false;
                }
            }
           
            return IsPass;
        }

        /// <summary>
        /// 热回收系统中单台室内机容量不超过28.14
        /// </summary>
        public bool CheckHRSysIDUCapaOver28(BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            var IsPass = true;

            // Applies only to heat-recovery systems. Any unit whose m_douUnitCapa.CalcValue is
            // strictly greater than 28.14 fails, while a unit of exactly 28.14 passes.
            if (ODUDgnContext.m_FuncType == FuncType.HeatRecovery)
            {               
                if (ltIDU.Any(p => p.m_douUnitCapa.CalcValue > 28.14))
                {
                    IsPass = false;
                }
            }
              
            return IsPass;
        }
        
        /// <summary>
        /// 室内机总台数检查
        /// </summary>
        public bool CheckIDUCount(BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ref Mes _Mes)
        {
            var Num = ltIDU.Count;

            // A series name containing "-u" overwrites m_iMaxIDUCount on the passed ODU object
            // with 1. The change stays on that object after the call returns and is seen by later
            // code.
            if (ODU.m_strSeriesName.Contains("-u"))
            {
                ODU.m_iMaxIDUCount = 1;
            }
            // More indoor units than the limit fails and reports the limit. For example, a limit
            // of 1 with 2 units adds Error009 with value 1.
            if (ODU.m_iMaxIDUCount < Num)
            {
                _Mes.Add(MesType.Error, "Error009", ODU.m_iMaxIDUCount);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 室内机最小台数检查
        /// </summary>
        public bool CheckIsIDUCountSatifyMini(BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ref Mes _Mes)
        {
            //AHUKIT
            if (ltIDU.Any(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT")))
            {
                // Any flagged AHUKIT unit exempts the system from the minimum count.
                return true;
            }
            else
            {
                // Only these three model strings, matched exactly, require at least two indoor
                // units. The error carries the customer-facing model name. Every other model
                // passes.
                if (ODU.m_strModel == "VALVAFEN-36WL/A-T(U)" || ODU.m_strModel == "VALVAFEN-48WL/A-T(U)" || ODU.m_strModel == "VALVAFEN-60WL/A-T(U)")
                {
                    if (ltIDU.Count < 2)
                    {
                        _Mes.Add(MesType.Error, "Error010", ODU.m_strModelCustomer);
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// 新风容量限值检查
        /// </summary>
        public bool CheckIsAllFreshAirCapacityOverLimit(BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType, ref Mes _Mes)
        {
            //只有AHUkit或AHUKIT和新风时，要求新风总容量不能超出主机组容量的30%（编码40103）
            if (SelectionType == ODUSelectionType.HaveFreshAir || SelectionType == ODUSelectionType.HaveFreshAHUKIT 
                || SelectionType == ODUSelectionType.OnlyAHUKIT || SelectionType == ODUSelectionType.HaveAHUKIT)
            {
                // For the three AHUKIT-related types, a list made entirely of fresh-air units or
                // units with AhuType 1 or 2 passes before the ratio is computed. An empty list
                // also passes here, because 0 equals 0. HaveFreshAir always goes on to the ratio
                // test.
                if (SelectionType != ODUSelectionType.HaveFreshAir)
                {
                    if (ltIDU.Count == ltIDU.Count(item=>item.m_IDUType == IDUType.FreshAir_D || item.m_IDUType == IDUType.FreshAir_X || item.m_AhuType == 1 || item.m_AhuType == 2))
                    {
                        return true;
                    }
                }
                ODUCalcHelper ODUHelper = ODUCalcHelper.GetInstance();
                var FreshAirAllCapcity = ODUHelper.CalcAllFreshAirCapacity(ltIDU);

                var ODUCapacity = ODU.m_douUnitCapa.CalcValue;

                // The total fresh-air capacity must not exceed 30% of the outdoor unit's CalcValue
                // capacity. For example, 9 against 28 gives about 0.32 and adds Error011, while
                // exactly 0.3 passes.
                if (FreshAirAllCapcity / ODUCapacity > 0.3)
                {
                    _Mes.Add(MesType.Error, "Error011");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// AHUKIT容量限值检查
        /// </summary>
        public bool CheckIsAllAHUKITCapacityOverLimit(BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType, ref Mes _Mes)
        {
            //只有AHUkit或AHUKIT和新风时，要求AHUKIT总容量不能超出主机组容量的30%（编码40103）
            if (SelectionType == ODUSelectionType.HaveAHUKIT || SelectionType == ODUSelectionType.HaveFreshAHUKIT)
            {
                // Same ratio rule as the fresh-air check, but totalling AHUKIT capacity, and only
                // for HaveAHUKIT and HaveFreshAHUKIT. Exceeding 30% adds Error012.
                ODUCalcHelper ODUHelper = ODUCalcHelper.GetInstance();
                var FreshAirAllCapcity = ODUHelper.CalcAllAHUKITCapacity(ltIDU);

                var ODUCapacity = ODU.m_douUnitCapa.CalcValue;

                if (FreshAirAllCapcity / ODUCapacity > 0.3)
                {
                    _Mes.Add(MesType.Error, "Error012");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否可以组合检查
        /// </summary>
        public bool CheckIsCombineAbleCheckLimit(ODUSeries Series, BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType, ref Mes _Mes)
        {
            bool IsPass = true;
 
            // The series' list of modules that cannot be combined is split on both the ASCII and
            // the full-width semicolon, with empty entries dropped. The list is then matched
            // against module names exactly.
            var SplitString = Series.m_UnableCombinedModules.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            //检查组合机组是否是互相能组合

            if (ODU.m_obBasicUnits != null && ODU.m_obBasicUnits.Count > 1)
            {
                // Runs only for combinations of two or more basic units. Every listed module found
                // adds its own ErrorMessage011, so one call can add the same message more than
                // once.
                foreach (var item in ODU.m_obBasicUnits)
                {
                    if (SplitString.Contains(item.m_strModel))
                    {
                        _Mes.Add(MesType.Error, "ErrorMessage011");
                        IsPass = false;
                    }
                }
            }

            return IsPass;
        }

        /// <summary>
        /// 室外机选型结果检查
        /// </summary>
        public bool CheckODUSelection(int CapaRatioCount, int DgnLoadCount, Mes _Mes, bool IsSysEmpty = false)
        {
            bool Pass = true;

            // When the system is flagged empty, both checks are skipped and the result is true.
            // Otherwise a zero capacity-ratio count and a zero design-load count are tested
            // independently, so both errors can be added.
            if (!IsSysEmpty)
            {
                if (CapaRatioCount == 0)
                {
                    _Mes.Add(MesType.Error, "Error015");
                    Pass = false;
                }
                if (DgnLoadCount == 0)
                {
                    _Mes.Add(MesType.Error, "Error016");
                    Pass = false;
                }
            }

            return Pass;
        }

        /// <summary>
        /// 室外机选型结果检查(Umatch的场合)
        /// </summary>
        public bool CheckODUUmatchSelection(int CapaRatioCount, int DgnLoadCount, Mes _Mes)
        {
            bool Pass = true;

            // Same pair of zero-count tests as CheckODUSelection, without the empty-system bypass.
            // A zero capacity-ratio count reports Error027 instead of Error015.
            if (CapaRatioCount == 0)
            {
                _Mes.Add(MesType.Error, "Error027");
                Pass = false;
            }
            if (DgnLoadCount == 0)
            {
                _Mes.Add(MesType.Error, "Error016");
                Pass = false;
            }
            
            return Pass;
        }


        /// <summary>
        /// 检查Umatch系统机组选型
        /// </summary>
        public bool CheckUmatch_OduSelect(BaseODUInfo ODU, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType, ref Mes _Mes)
        {
            // Returns false without reading its arguments or adding a message.
            return false;
        }
    }
}
