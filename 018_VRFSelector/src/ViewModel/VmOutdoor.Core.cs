/*
 * Turns the current outdoor design's UI values into a BaseODUDgnContext and writes recalculated
 * outdoor unit data back into manual selection rows and heat recovery water systems. GetContext
 * sets the canvas flag and, when editing a saved system, passes a copy of that system's context to
 * SetOutdoorContext as its base. The Get helpers each fill one part of a context: power supply,
 * cooling, heating, water and altitude conditions. They read shared state: CurrentOutdoorDesign,
 * listSystem, outdoorSeriesList and listSystemIdu. The indoor lookups need listSystemIdu to have
 * been loaded by UpdateListSystemIDU first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室外机选型上下文：由当前方案（CurrentOutdoorDesign）的界面值组成设计上下文
    /// </summary>
    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// 当前方案的设计上下文。编辑已有系统时以该系统保存的上下文为底（界面上没有的值，如最大配管长度、落差，保持不变），
        /// 其余按界面值重新设置。
        /// </summary>
        private BaseODUDgnContext GetContext(bool isEdit, bool isCanvas)
        {
            OutdoorBaseInfo curBaseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;
            // The flag is written onto the design's own base info object, so the UI model keeps it
            // after the context is built.
            curBaseInfo.IsCanvas = isCanvas;
            if (isEdit)
            {
                // A null listSystem or an unmatched id gives null, and the method then builds a
                // fresh context below.
                ProjectSystem system = listSystem == null ? null : listSystem.FirstOrDefault(item => item.m_GuidSelf == CurrentSelectOutdoorId);
                if (system != null && system.m_ODUDgnContext != null)
                {
                    // A missing max connection index is filled in on the UI model itself before
                    // the saved context is reused.
                    if (curBaseInfo.MaxConnectionIndex == null)
                    {
                        curBaseInfo.MaxConnectionIndex = "135";
                    }
                    // The saved context's Copy() is the base, so values the UI does not show are
                    // taken from the stored system.
                    return SetOutdoorContext(curBaseInfo, system.m_ODUDgnContext.Copy());
                }
            }
            // Used when not editing, or when the edited system has no stored context.
            return SetOutdoorContext(curBaseInfo);
        }

        /// <summary>
        /// 电源：当前系列中与界面所选电源（ElectricSource.ToString() 的形式，如 "380V,3Ph,50Hz"）相同的电源
        /// </summary>
        private void GetElectricSource(BaseODUDgnContext context)
        {
            string power = CurrentOutdoorDesign.OutdoorBaseInfoModel.Power;
            ElectricSource source = null;
            if (!string.IsNullOrEmpty(power) && outdoorSeriesList != null)
            {
                // Source 1 is checked before source 2 in each series, and the loop stops at the
                // first series with a match.
                foreach (ODUSeries series in outdoorSeriesList)
                {
                    if (series.m_ElectricSource1 != null && series.m_ElectricSource1.ToString() == power)
                        source = series.m_ElectricSource1;
                    else if (series.m_ElectricSource2 != null && series.m_ElectricSource2.ToString() == power)
                        source = series.m_ElectricSource2;
                    if (source != null)
                        break;
                }
            }
            // If the power string is empty, the series list is null or nothing matches, the
            // context gets a source parsed from the string instead.
            context.m_ElectricSource = source != null ? source.Copy() : ParseElectricSource(power);
        }

        /// <summary>
        /// "380V,3Ph,50Hz" → 电压 "380V"、3 相、50 Hz（ElectricSource.ToString 的逆过程）
        /// </summary>
        private static ElectricSource ParseElectricSource(string power)
        {
            ElectricSource source = new ElectricSource();
            // A null power becomes one empty part, so Voltage is empty and Phase and Frequence
            // keep their defaults.
            string[] parts = (power ?? string.Empty).Split(',');
            int value;
            source.Voltage = parts.Length > 0 ? parts[0] : string.Empty;
            // Trimming allows a space after the comma, as in " 3Ph". A part that does not parse
            // leaves its field at the default value.
            if (parts.Length > 1 && int.TryParse(parts[1].Replace("Ph", "").Trim(), out value))
                source.Phase = value;
            if (parts.Length > 2 && int.TryParse(parts[2].Replace("Hz", "").Trim(), out value))
                source.Frequence = value;
            return source;
        }

        /// <summary>
        /// 制冷工况（界面为显示单位）
        /// </summary>
        private void GetCoolDesignCondition(BaseODUDgnContext context)
        {
            OutdoorCoolingDesignCondition cool = CurrentOutdoorDesign.CoolingDesignCondition;
            // A new condition object replaces whatever cooling condition the context already held,
            // including one from a copied base.
            dgnCondition_C condition = new dgnCondition_C();
            condition.Indoor_WB = new Temperature { UIValue = cool.IndoorWebBulb };
            condition.Indoor_DB = new Temperature { UIValue = cool.IndoorDryBulb };
            condition.Outdoor_DB = new Temperature { UIValue = cool.OutdoorDryBulb };
            context.m_dgnCondition_C = condition;
        }

        /// <summary>
        /// 制热工况（界面为显示单位）
        /// </summary>
        private void GetHeatDesignCondition(BaseODUDgnContext context)
        {
            OutdoorHeatingDesignCondition heat = CurrentOutdoorDesign.HeatingDesignCondition;
            // Heating, like cooling, is replaced as a whole. Heating uses outdoor wet bulb where
            // cooling uses indoor wet bulb.
            dgnCondition_H condition = new dgnCondition_H();
            condition.Indoor_DB = new Temperature { UIValue = heat.IndoorDryBulb };
            condition.Outdoor_WB = new Temperature { UIValue = heat.OutdoorWebBulb };
            condition.Outdoor_DB = new Temperature { UIValue = heat.OutdoorDryBulb };
            context.m_dgnCondition_H = condition;
        }

        /// <summary>
        /// 水力工况（水流量）
        /// </summary>
        private void GetWaterODUDesignCondition(BaseODUDgnContext context)
        {
            // An empty water condition is still assigned when the design has none, with WaterFlow
            // left unset.
            dgnCondition_W condition = new dgnCondition_W();
            if (CurrentOutdoorDesign.WaterDesignCondition != null)
            {
                condition.WaterFlow = new WaterFlow { UIValue = CurrentOutdoorDesign.WaterDesignCondition.WaterFlow };
            }
            context.m_dgnCondition_W = condition;
        }

        /// <summary>
        /// 海拔
        /// </summary>
        private void GetAltitudeODUDesignCondition(BaseODUDgnContext context)
        {
            // With no altitude condition, the context keeps whatever altitude it already had.
            if (CurrentOutdoorDesign.AltitudeDesignCondition != null)
            {
                context.m_douAltitude = new Length { UIValue = CurrentOutdoorDesign.AltitudeDesignCondition.Altitude };
            }
        }

        /// <summary>
        /// 方案中连接的室内机对应的项目室内机（找不到的跳过）
        /// </summary>
        private ObservableCollection<SystemIDU> GetsystemIduListList(ObservableCollection<BaseIndoor> indoorCollection)
        {
            ObservableCollection<SystemIDU> result = new ObservableCollection<SystemIDU>();
            // Results keep the order of indoorCollection. An id that appears twice yields the same
            // SystemIDU twice, and each lookup is a linear scan of listSystemIdu.
            foreach (BaseIndoor item in indoorCollection)
            {
                SystemIDU idu = listSystemIdu.FirstOrDefault(p => p.m_GuidSelf == item.Id);
                if (idu != null)
                    result.Add(idu);
            }
            return result;
        }

        /// <summary>
        /// 方案中连接的室内机的机型信息
        /// </summary>
        private List<BaseIDUInfo> GetBaseIduInfoList(ObservableCollection<BaseIndoor> indoorCollection)
        {
            // One info entry per indoor unit that was found, in the same order.
            return GetsystemIduListList(indoorCollection).Select(item => item.m_IDUInfo).ToList();
        }

        /// <summary>
        /// 重新读入项目室内机
        /// </summary>
        private void UpdateListSystemIDU()
        {
            // The indoor list is reloaded from the project before UpdateListXZR runs.
            listSystemIdu = project.GetTotalProjectIDU();
            UpdateListXZR();
        }

        /// <summary>
        /// 基本单元组合改变后，把重新计算的室外机写回手动选型的一行
        /// </summary>
        private void SychornizeOutdoorUnit(OutdoorBasicUnit basicUnit, BaseODUInfo oduInfo)
        {
            // A null result leaves the row unchanged.
            if (oduInfo == null) return;
            // The row's id is first stamped onto the new info, so the Id assignment in
            // SetOutdoorBasicUnit keeps the row's identity.
            oduInfo.m_GuidSelf = basicUnit.Id;
            SetOutdoorBasicUnit(basicUnit, oduInfo);
        }

        /// <summary>
        /// 手动选型一行的显示值：型号、能力、实际能力、配比
        /// </summary>
        private void SetOutdoorBasicUnit(OutdoorBasicUnit basicUnit, BaseODUInfo oduInfo)
        {
            basicUnit.Id = oduInfo.m_GuidSelf;
            basicUnit.ModelName = oduInfo.m_strModelCustomer;
            basicUnit.CapaC = oduInfo.m_douCapa_C.UIValue_Capa;
            basicUnit.CapaH = oduInfo.m_douCapa_H.UIValue_Capa;
            basicUnit.Tc = oduInfo.m_douActual_C.UIValue_Capa;
            basicUnit.Hc = oduInfo.m_douActual_H.UIValue_Capa;
            basicUnit.Sc = oduInfo.m_douActual_S.UIValue_Capa;
            // The ratio is stored as a fraction and shown as a percentage, e.g. 1.05 becomes 105.
            basicUnit.Combination = Common.PageCommon.DoubleToString(oduInfo.m_douActualCapaRatio * 100);
            // Only the first four basic units are shown. Unused slots are set to null so that
            // values from an earlier combination are cleared.
            List<BasicUnit> units = oduInfo.m_obBasicUnits == null ? new List<BasicUnit>() : oduInfo.m_obBasicUnits.ToList();
            basicUnit.BasicUnit1 = units.Count > 0 ? units[0] : null;
            basicUnit.BasicUnit2 = units.Count > 1 ? units[1] : null;
            basicUnit.BasicUnit3 = units.Count > 2 ? units[2] : null;
            basicUnit.BasicUnit4 = units.Count > 3 ? units[3] : null;
        }

        /// <summary>
        /// 热回收热水系统：与 SetWaterSystem(waterSystem, water) 一样在已有对象上更新，
        /// 取消勾选只改标志，原有数据保留
        /// </summary>
        private HRHotWaterSystem HRSetWaterSystem(HRWaterSystemDesign HRwaterSystem, HRHotWaterSystem water)
        {
            // A complete new object is built from the design first; with no existing system it is
            // returned as is.
            HRHotWaterSystem hwc = HRSetWaterSystem(HRwaterSystem);
            if (water == null)
            {
                return hwc;
            }
            // These flags and settings are always overwritten.
            water.m_bSolarConnected = hwc.m_bSolarConnected;
            water.m_strODUUnitModel = hwc.m_strODUUnitModel;
            water.m_OutWindOrentation = hwc.m_OutWindOrentation;
            water.m_bHotWater = hwc.m_bHotWater;
            // Tank data is copied only when hot water is on. Otherwise the old values stay, so the
            // data comes back if the option is checked again.
            if (hwc.m_bHotWater)
            {
                water.m_iNumPeople = hwc.m_iNumPeople;
                water.m_douTotalHotWaterReq = hwc.m_douTotalHotWaterReq;
                water.m_douTotalWaterTankVol = hwc.m_douTotalWaterTankVol;
                water.m_douAvgWaterConsumption = hwc.m_douAvgWaterConsumption;
                // The list is cleared and refilled rather than replaced, so the existing
                // collection instance is kept.
                water.m_obWaterTanks.Clear();
                foreach (var item in hwc.m_obWaterTanks)
                    water.m_obWaterTanks.Add(item);
            }
            water.m_bHeating = hwc.m_bHeating;
            // Heating data follows the same rule as hot water.
            if (hwc.m_bHeating)
            {
                water.m_douTotalHeatingReq = hwc.m_douTotalHeatingReq;
                water.m_douTotalHeatingReqVol = hwc.m_douTotalHeatingReqVol;
                water.m_obHeatingRooms.Clear();
                foreach (var item in hwc.m_obHeatingRooms)
                    water.m_obHeatingRooms.Add(item);
            }
            // The generator list is replaced only when at least one function is on.
            if (hwc.m_bHotWater || hwc.m_bHeating)
            {
                water.m_obGenerator.Clear();
                foreach (var item in hwc.m_obGenerator)
                    water.m_obGenerator.Add(item);
            }
            // The updated object is the one passed in, not hwc.
            return water;
        }
    }
}
