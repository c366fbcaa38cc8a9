/*
 * Turns outdoor-unit selection results into the values shown for the current outdoor design, and
 * sizes hot-water tanks. Each public entry point builds a design context with GetContext, gathers
 * the connected indoor units, and asks oduSelectHelper to select a unit or to recalculate the
 * capacity of an edited basic-unit combination. The result is then written into
 * CurrentOutdoorDesign, through SetOudoorInfo or SychornizeOutdoorUnit. Shared state includes
 * CurrentOutdoorDesign, dicODUSeries, baseODUInfoList and listSystemIdu. Messages collected in Mes
 * objects are shown through PageCommon.ShowEditOutdoorMsg.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase;
using VRFModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFSelectionLogic;
using OutdoorDesignContext = VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;


namespace VRFSelector.ViewModel
{
    public partial class VmOutdoor : BaseViewModel
    {

        #region 主机信息计算，主缆及热水系统配置表计算

        /// <summary>
        /// 计算得到主机信息
        /// </summary>
        /// <param name="isEdit">角色是否为编辑</param>
        /// <param name="isCanvas">是否为画布计算</param>
        /// <param name="IsSysEmpty">系统是否为空</param>
        public void UpdateOutdoorInfo(bool isEdit, bool isCanvas, bool IsSysEmpty = false)
        {


            // All three collections start empty, so SelectUnit still receives a valid, empty
            // series list when the current series flag has no entry in dicODUSeries.
            List<ODUSeries> outdoorSeriesList = new List<ODUSeries>();
            List<BaseIDUInfo> baseIduInfoList = new List<BaseIDUInfo>();
            ObservableCollection<SystemIDU> systemIduList = new ObservableCollection<SystemIDU>();
            OutdoorDesignContext.BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            // False marks this as an automatic selection; the manual paths below set the flag to
            // true.
            CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = false;
            // The context holds humidity as a value that is scaled by 100 before formatting, so a
            // stored 0.5 is shown as 50.
            CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_C.Indoor_Humidity * 100);
            CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = PageCommon.DoubleToString(context.m_dgnCondition_H.Outdoor_Humidity * 100);
            string seriesFlag = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag;
            if (dicODUSeries.ContainsKey(seriesFlag))
            {
                outdoorSeriesList = dicODUSeries[seriesFlag];
            }
            ObservableCollection<BaseIndoor> indoorList = CurrentOutdoorDesign.ConnectionIndoorCollection;
            // Each connected indoor unit is matched by Id against listSystemIdu, the system-level
            // indoor records. Its m_IDUInfo is the input the selection helper works with.
            foreach (BaseIndoor item in indoorList)
            {
                SystemIDU idu = listSystemIdu.FirstOrDefault(P => P.m_GuidSelf == item.Id);
                systemIduList.Add(idu);
                baseIduInfoList.Add(idu.m_IDUInfo);
            }

            // Is_Access_XRZ is reset before every automatic selection, so a value from an earlier
            // run does not carry over.
            CurrentOutdoorDesign.Is_Access_XRZ = false;
            Mes mes = new Mes();
            // SelectUnit chooses the outdoor unit from the series candidates, the indoor units and
            // the design context, and records warnings or errors in mes. The IsSysEmpty flag is
            // passed through unchanged.
            BaseODUInfo modelInfo = oduSelectHelper.SelectUnit(project.m_ProjectContext.m_CalcSetting, outdoorSeriesList, baseIduInfoList, context, mes, IsSysEmpty);
            // The results are written before the messages are displayed, so the form already shows
            // the new unit when a message appears. A null result still updates the indoor
            // requirement fields.
            SetOudoorInfo(modelInfo, context);
            PageCommon.ShowEditOutdoorMsg(mes);
        }

        /// <summary>
        /// 读取室外机数据到室外机选型结果、室外机选型部分、室外机基本信息与制冷制热设计参数用于编辑
        /// </summary>
        /// <param name="oduInfo">室外机对象</param>
        /// <param name="context">室外机上下文对象</param>
        private void SetOudoorInfo(BaseODUInfo oduInfo, OutdoorDesignContext.BaseODUDgnContext context)
        {
            OutdoorSelection outdoorSelection = CurrentOutdoorDesign.OutdoorSelectionModel;
            OutdoorBaseInfo outdoorBaseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;
            // When no unit was selected, only the indoor requirement values at the end of the
            // method are refreshed, and the unit fields keep their previous contents.
            if (oduInfo != null)
            {
                outdoorBaseInfo.Id = oduInfo.m_GuidSelf;
                outdoorBaseInfo.OutdoorName = oduInfo.m_strModelCustomer;
                outdoorBaseInfo.ImageName = oduInfo.m_strImgName;
                outdoorBaseInfo.m_OutWindOrentation = oduInfo.m_ODUType.m_OutWindOrentation;
                outdoorBaseInfo.m_BasicUnits = oduInfo.m_obBasicUnits.ToList<BasicUnit>();
                outdoorBaseInfo.JalsatoOutdoorName = oduInfo.m_strModel;
                // For VRF units the percentage shown is the capacity ratio; for all other selector
                // types it is always 100.
                if (oduInfo.m_ODUType.m_SelectorType == SelectorType.VRF)
                {
                    if (outdoorBaseInfo.OutdoorName == "VALVAFEN-12WP/A-T(U)")
                    {
                        // For this one model name the ratio is computed directly as the system
                        // indoor capacity divided by the unit capacity. For example, 10 over 12.5
                        // gives 80, which is formatted by DoubleToString with a percent sign
                        // appended.
                        outdoorBaseInfo.Precent = Common.PageCommon.DoubleToString(context.m_SysIDUCapa.CalcValue / oduInfo.m_douUnitCapa.CalcValue * 100).ToString() + "%";
                    }
                    else
                    {
                        // The N2 format gives two decimals and group separators, so a ratio of
                        // 0.9534 is shown as "95.34 %".
                        outdoorBaseInfo.Precent = string.Format("{0:N2} %", oduInfo.m_douActualCapaRatio * 100);
                    }
                }
                else
                {
                    outdoorBaseInfo.Precent = string.Format("{0:N2} %", 100);
                }
                outdoorBaseInfo.OutdoorArray = oduInfo.m_strComponentsCustomer;
                outdoorSelection.OduActualCooling = oduInfo.m_douActual_C.UIValue_Capa;
                outdoorSelection.OduActualHeating = oduInfo.m_douActual_H.UIValue_Capa;
                outdoorSelection.OduActualSensible = oduInfo.m_douActual_S.UIValue_Capa;
                outdoorSelection.OduRatedCooling = oduInfo.m_douCapa_C.UIValue_Capa;
                outdoorSelection.OduRatedHeating = oduInfo.m_douCapa_H.UIValue_Capa;
                outdoorSelection.MaxIduConnections = oduInfo.m_iMaxIDUCount;
                // A new, empty series object is the fallback when the context's series flag is not
                // in dicODUSeries. Otherwise the first series listed under that flag provides the
                // pressure range.
                ODUSeries series = new VRFModel.OutdoorUnit.ODUSeries();
                if (dicODUSeries.ContainsKey(context.m_strSeriesFlag))
                {
                    series = dicODUSeries[context.m_strSeriesFlag][0];
                }
                // The raw range string is shown when the display pressure unit is "Pa"; for any
                // other unit it is converted by ConvertPresureRange.
                outdoorSelection.StaticPresureRange = CurrentOutdoorShow.Units.PressureUnitStr == "Pa" ? series.m_strPressureRange : ConvertPresureRange(series.m_strPressureRange);
            }
            // These indoor requirement values come from the context, not from the unit, so they
            // are written even when oduInfo is null.
            outdoorSelection.IndoorReqCooling = context.m_SysIDUReq_C.UIValue_Capa;
            outdoorSelection.IndoorReqHeating = context.m_SysIDUReq_H.UIValue_Capa;
            outdoorSelection.IndoorReqSensible = context.m_SysIDUReq_S.UIValue_Capa;
        }

        /// <summary>
        /// 读取室外机数据到室外机选型结果、室外机选型部分、室外机基本信息
        /// </summary>
        /// <param name="oduInfo">单元机</param>
        /// <param name="baseIDU">室内机信息</param>
        private void SetRoofTopoutdoorInfo(BaseODUInfo oduInfo, BaseIDUInfo baseIDU)
        {
            // This is a reduced form of SetOudoorInfo: it sets no percentage, pressure range or
            // indoor requirements. Instead, the series type is rebuilt from the indoor unit.
            OutdoorSelection outdoorSelection = CurrentOutdoorDesign.OutdoorSelectionModel;
            OutdoorBaseInfo outdoorBaseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;
            if (oduInfo != null)
            {
                outdoorBaseInfo.Id = oduInfo.m_GuidSelf;
                outdoorBaseInfo.OutdoorName = oduInfo.m_strModelCustomer;
                outdoorBaseInfo.ImageName = oduInfo.m_strImgName;
                outdoorBaseInfo.JalsatoOutdoorName = oduInfo.m_strModel;
                outdoorBaseInfo.OutdoorArray = oduInfo.m_strComponentsCustomer;
                outdoorBaseInfo.m_OutWindOrentation = oduInfo.m_ODUType.m_OutWindOrentation;
                outdoorBaseInfo.m_BasicUnits = oduInfo.m_obBasicUnits.ToList<BasicUnit>();
                // The ODUType takes its selector type and refrigerant settings from the given
                // indoor unit, and its gateway flag from this view model's m_IsIncludeGateWay. Any
                // earlier type on OutdoorSeries is replaced.
                outdoorBaseInfo.OutdoorSeries.m_ODUType = new ODUType()
                {
                    m_SelectorType = baseIDU.m_SelectorType,
                    m_IsincludeGateWay = m_IsIncludeGateWay,
                    IsTransRefrigerant = baseIDU.m_IDUSeriesType.m_IsTransRefrigerant,
                    m_RefrigerantType = baseIDU.m_IDUSeriesType.m_RefrigerantType
                };
                outdoorSelection.OduActualCooling = oduInfo.m_douActual_C.UIValue_Capa;
                outdoorSelection.OduActualHeating = oduInfo.m_douActual_H.UIValue_Capa;
                outdoorSelection.OduActualSensible = oduInfo.m_douActual_S.UIValue_Capa;
                outdoorSelection.OduRatedCooling = oduInfo.m_douCapa_C.UIValue_Capa;
                outdoorSelection.OduRatedHeating = oduInfo.m_douCapa_H.UIValue_Capa;
                outdoorSelection.MaxIduConnections = oduInfo.m_iMaxIDUCount;
            }
        }
        #endregion

        #region 基本单元机的操作

        /// <summary>
        /// 编辑时更新室外机型或比例，先选中室内机，该方法将执行
        /// </summary>
        /// <param name="basicUnit">室外机基本单元机</param>
        /// <param name="isEdit">编辑角色</param>
        /// <param name="isCanvas">是否是画布</param>
        public void UpdateOutdoorBasicInfo(OutdoorBasicUnit basicUnit, bool isEdit, bool isCanvas)
        {

            //根据室外机id找到比例盘id
            //根据室外机id找到此室外机型
            BaseODUInfo oduInfo = baseODUInfoList.FirstOrDefault(p => p.m_GuidSelf == basicUnit.Id);
            // The position is taken before ChangeBasicUnits runs, so the updated info can be
            // stored back in the same slot of baseODUInfoList.
            int index = baseODUInfoList.IndexOf(oduInfo);
            // Capacity is recalculated only after the basic-unit combination has been changed, so
            // the result reflects the new units.
            oduInfo = this.oduSeriesHelper.ChangeBasicUnits(oduInfo, basicUnit.BasicUnitList);
            baseODUInfoList[index] = oduInfo;
            OutdoorDesignContext.BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            List<BaseIDUInfo> baseIduInfoList = GetBaseIduInfoList(CurrentOutdoorDesign.ConnectionIndoorCollection);

            oduInfo = this.oduSelectHelper.ModifyOutdoorUnitCapacity(project.m_ProjectContext.m_CalcSetting, oduInfo, context, baseIduInfoList);
            // The recalculated unit is handed back together with the edited basic unit through
            // SychornizeOutdoorUnit; SetOudoorInfo is not called on this path.
            SychornizeOutdoorUnit(basicUnit, oduInfo);

        }

        /// <summary>
        /// 编辑时更改比例盘比例,选中室外机，该方法将执行
        /// </summary>
        /// <param name="basicUnit">室外机基本单元机</param>
        /// <param name="isEdit">编辑角色</param>
        /// <param name="isCanvas">是否是画布</param>
        public void UpdateOutdoorInfoByBasic(OutdoorBasicUnit basicUnit, bool isEdit, bool isCanvas)
        {
            // Marks the current result as a manual selection, as opposed to the automatic path in
            // UpdateOutdoorInfo.
            CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = true;
            OutdoorDesignContext.BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            BaseODUInfo oduInfo = baseODUInfoList.FirstOrDefault(p => p.m_GuidSelf == basicUnit.Id);
            ManualSelection selectOutdoorModel = CurrentOutdoorDesign.ManualSelectionBasicUnit;
            double lowerLimit = Convert.ToDouble(selectOutdoorModel.LowerBound);
            double upLimit = Convert.ToDouble(CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound);
            Mes Msg = new Mes();
            // The maximum combination capacity is read from series data; FindMaxCombinaCapa
            // returns 0 when the series flag is absent or its list is empty.
            double maxCapa = FindMaxCombinaCapa(oduInfo.m_strSeriesFlag, oduInfo.m_iSeriesID);
            Energy energy = new Energy();
            // Imperial units use the stored maximum directly as kBtu. Metric units divide it by 10
            // before treating it as kW, so a stored 450 becomes 45 kW.
            if (!oduInfo.IsMetric)
            {
                energy.SetValue(maxCapa, EnergyUnit.kBtu);
            }
            else
            {
                maxCapa = maxCapa / 10.0;
                energy.SetValue(maxCapa, EnergyUnit.kW);
            }
            // The checks run in order and at most one message is shown. With bounds of 50 and 130,
            // a ratio of 0.45 (45) fails the lower bound, and 1.35 (135) fails the upper bound.
            // The capacity check is reached only when the ratio lies within both bounds.
            if (oduInfo.m_douActualCapaRatio * 100 < lowerLimit)
            {
                Msg.Add(MesType.Error, "ErrorMessage010");
                PageCommon.ShowEditOutdoorMsg(Msg);
            }
            else if (oduInfo.m_douActualCapaRatio * 100 > upLimit)
            {
                Msg.Add(MesType.Error, "ErrorMessage013", new object[] { upLimit });
                PageCommon.ShowEditOutdoorMsg(Msg);
            }
            else if (energy.CalcValue != 0 && energy.CalcValue < oduInfo.m_douUnitCapa.CalcValue)
            {
                Msg.Add(MesType.Error, "ErrorMessage015", new object[] { energy.UIValue_Capa, UnitsSymbol.CapacitySymbol });
                PageCommon.ShowEditOutdoorMsg(Msg);
            }
            else
            {
                // When every check passes, the edit message text is cleared so an earlier error
                // does not stay visible.
                PageConst.TxtEditOduMsg.Text = "";
            }

            // The unit info is written to the form whether or not a check failed, so an
            // out-of-range combination is still shown.
            SetOudoorInfo(oduInfo, context);
        }

        /// <summary>
        /// 根据系列名称和系列ID取得最大单元机组合容量
        /// </summary>
        /// <param name="SeriesFlag">系列名称</param>
        /// <param name="SeriesID">系列ID</param>
        /// <returns></returns>
        private double FindMaxCombinaCapa(string SeriesFlag, int SeriesID)
        {
            // This local variable reads the series dictionary held by oduSeriesHelper and hides
            // the view model's own dicODUSeries.
            Dictionary<string, List<VRFModel.OutdoorUnit.ODUSeries>> dicODUSeries = oduSeriesHelper.m_dicODUSeries;
            if (dicODUSeries.ContainsKey(SeriesFlag))
            {
                List<VRFModel.OutdoorUnit.ODUSeries> seriesList = dicODUSeries[SeriesFlag];
                if (seriesList.Count != 0)
                {
                    // Looks up the entry in the list whose m_iSeriesID matches the given ID.
                    return seriesList.Find(item => item.m_iSeriesID == SeriesID).m_MaxCombinaCapa;

                }
            }
            return 0;
        }

        #endregion

        #region 一拖多单元机的操作及水系统部分计算
        /// <summary>
        /// 多联机操作
        /// </summary>
        /// <param name="basicUnit">当前室外机基本单元机</param>
        /// <param name="isEdit">编辑角色</param>
        /// <param name="isCanvas">是否是画布操作</param>
        public void UpdateMultiOutdoorBasicInfo(OutdoorBasicUnit basicUnit, bool isEdit, bool isCanvas)
        {

            // Unlike the single-unit path, this starts from a new BaseODUInfo rather than an entry
            // in baseODUInfoList, so the stored list is never updated here.
            BaseODUInfo oduInfo = new BaseODUInfo();
            oduInfo = this.oduSeriesHelper.ChangeBasicUnits(oduInfo, basicUnit.BasicUnitList);
            OutdoorDesignContext.BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            List<BaseIDUInfo> baseIduInfoList = GetBaseIduInfoList(CurrentOutdoorDesign.ConnectionIndoorCollection);
            oduInfo = this.oduSelectHelper.ModifyOutdoorUnitCapacity(project.m_ProjectContext.m_CalcSetting, oduInfo, context, baseIduInfoList);
            SychornizeOutdoorUnit(basicUnit, oduInfo);
        }

        /// <summary>
        /// 选中室外机，此方法执行
        /// </summary>
        /// <param name="basicUnit">室外机基本单元机</param>
        /// <param name="isEdit">编辑角色</param>
        /// <param name="isCanvas">是否是画布操作</param>
        public void UpdateMultiOutdoorInfoByBasic(OutdoorBasicUnit basicUnit, bool isEdit, bool isCanvas)
        {
            // This repeats the recalculation in UpdateMultiOutdoorBasicInfo but marks the
            // selection as manual and writes through SetOudoorInfo instead of synchronizing the
            // basic unit.
            CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = true;
            //室外机实际容量
            BaseODUInfo oduInfo = new BaseODUInfo();
            oduInfo = this.oduSeriesHelper.ChangeBasicUnits(oduInfo, basicUnit.BasicUnitList);
            OutdoorDesignContext.BaseODUDgnContext context = GetContext(isEdit, isCanvas);
            List<BaseIDUInfo> baseIduInfoList = GetBaseIduInfoList(CurrentOutdoorDesign.ConnectionIndoorCollection);
            oduInfo = this.oduSelectHelper.ModifyOutdoorUnitCapacity(project.m_ProjectContext.m_CalcSetting, oduInfo, context, baseIduInfoList);
            SetOudoorInfo(oduInfo, context);
        }
        /// <summary>
        /// 计算热水系统容量
        /// </summary>
        /// <returns>选出的热水缸数量</returns>
        public int UpdateTotalWaterConsum()
        {
            //每日热水消耗总量
            Volume consumqua = HotWaterSystem.CalcTotalHotWaterReq(CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.PeopleNum, new Volume { UIValue = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.AvgDailyWater });
            // The daily total comes from CalcTotalHotWaterReq, using the number of people and the
            // average daily water per person. It is stored before tank selection so the form shows
            // it even when no tank is found.
            CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.TotalWaterConsum = consumqua.UIValue;
            HotWaterSystem hotWaterSystem = SetWaterSystem(CurrentOutdoorDesign.WaterSystemDesignModel);
            Mes Mes = new Mes();
            // Tanks are chosen from the water system built out of the design model and from the
            // basic units of the current outdoor unit; any messages are shown right away.
            List<WaterTank> waterTankList = hotWaterSelectHelper.SelectWaterTank(hotWaterSystem, CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits, Mes);
            PageCommon.ShowEditOutdoorMsg(Mes);
            // Returned tanks are matched by m_UnitModel to entries in WaterTankCollection, so the
            // form binds to those objects. A model that is not in the collection gives null.
            if (waterTankList.Count == 1)
            {
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank1Model = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == waterTankList[0].m_UnitModel);
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank2Model = null;
            }
            else if (waterTankList.Count == 2)
            {
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank1Model = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == waterTankList[0].m_UnitModel);
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank2Model = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == waterTankList[1].m_UnitModel);
            }
            else
            {
                // Zero tanks, or more than two, clear both tank slots. The count is still
                // returned, so the caller can tell these cases apart.
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank1Model = null;
                CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.WaterTank2Model = null;
            }
            return waterTankList.Count;
        }
        #endregion
    }
}
