/*
 * Builds the display data for the outdoor unit pages from the project model. The list methods
 * filter the loaded outdoor series list by selector type, refrigerant, function type and the
 * current project frequency to fill the selection choices. GetMaxConnectionIndex turns the
 * capacity range for the connected indoor units into percentage choices. GetSystemList and
 * UpdateSystemOutdoorDesign turn each project system into an OutdoorDesign through GetSystem,
 * which calls smaller converters for base info, design conditions, selection, hot water and
 * connected indoor units. These converters read the shared series dictionary, the system list and
 * the current display's pressure unit.
 */
using VRFCommon;

namespace VRFSelector.ViewModel
{
    using System.Collections.Generic;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Microsoft.Win32;
    using VRFModel.Common;
    using VRFSelector.Common;
    using static VRFSelector.Common.PageConst;
    using VRFSelector.Model;
    using VRFSelector.ViewModel.Model;
    using VRFSelector.ViewModel.Model.OutdoorModel;
    using VRFSelector.ViewModel.Logic;
    using VRFProject;
    using VRFDataBase;
    using VRFModel.Enum;
    using VRFModel.OutdoorUnit;
    using VRFProject.IndoorUnit;
    using VRFProject.OutdoorUnit;
    using VRFSelectionLogic;
    using VRFSelectionLogic.OutdoorDesignContext;

    /// <summary>
    /// 负责页面 %系统->功率配置% %ODU->外机功率配置->输出 的所有数据逻辑
    /// </summary>
    public partial class VmOutdoor : BaseViewModel
    {
        #region 页面初始化
        /// <summary>
        /// 获得电源(ODU)
        /// </summary>
        /// <param name="outdoorType">外机类型</param>
        /// <returns>列表</returns>
        public ObservableCollection<string> GetElectricSource(string outdoorType, SelectorType SelectorType, RefrigerantType refrigerant)
        {
            ObservableCollection<string> electricSourceCollection = new ObservableCollection<string>();
            // Narrows the series list once by selector type, refrigerant and function type,
            // comparing the function type by its enum name. Both power source queries below reuse
            // this narrowed list.
            var temp = outdoorSeriesList.Where(p => p.m_ODUType.m_SelectorType == SelectorType && p.m_ODUType.m_RefrigerantType == refrigerant && p.m_ODUType.m_FuncType.ToString() == outdoorType).ToList();
            // A series can carry two power sources, and each one is kept only when its frequency
            // equals the current project frequency. A series may therefore add zero, one or two
            // entries.
            List<string> sources = temp.Where(p => p.m_ElectricSource1.Frequence == (int)ProjectHelper.GetCurrFreq()).Select(p => p.m_ElectricSource1.ToString()).ToList();
            List<string> list = temp.Where(p => p.m_ElectricSource2.Frequence == (int)ProjectHelper.GetCurrFreq()).Select(p => p.m_ElectricSource2.ToString()).ToList();
            sources.AddRange(list);

            // Two series often share a power source, so duplicates are dropped. First-seen order
            // is kept: all matching first sources come before the second sources. For example,
            // first sources "A","B" and second sources "A","C" give "A","B","C".
            sources = sources.Distinct().ToList();

            sources.ForEach(p => electricSourceCollection.Add(p));

            return electricSourceCollection;
        }

        /// <summary>
        /// 获取所有系列制冷剂类型(ODU)
        /// </summary>
        public ObservableCollection<VRFModel.Enum.RefrigerantType> GetAllRefrigerantTypes(SelectorType SelectorType)
        {
            ObservableCollection<VRFModel.Enum.RefrigerantType> refrigerantsCollection = new ObservableCollection<VRFModel.Enum.RefrigerantType>();
            // Walks the whole series list and adds each refrigerant type only once, so the result
            // keeps the order in which refrigerants first appear for the given selector type.
            foreach (VRFModel.OutdoorUnit.ODUSeries ods in outdoorSeriesList)
            {
                if (ods.m_ODUType.m_SelectorType == SelectorType && !refrigerantsCollection.Contains(ods.m_ODUType.m_RefrigerantType))
                {
                    refrigerantsCollection.Add(ods.m_ODUType.m_RefrigerantType);
                }
            }
            return refrigerantsCollection;
        }

        /// <summary>
        /// 获得外机类型(ODU)
        /// <para>简易外机分为：冷暖、冷、热泵、热</para>
        /// <para>高级外机分为：标准、多功能、超高效、集成热泵</para>
        /// </summary>
        /// <param name="refrigerant">制冷阶段剂类型</param>
        /// <returns>外机类型</returns>
        public ObservableCollection<OduType> GetOutdoorType(VRFModel.Enum.RefrigerantType refrigerant, bool IsCanvas = false)
        {
            ObservableCollection<OduType> odutypeCollection = new ObservableCollection<OduType>();
            // The candidate types come from the FuncType enum names, so the result follows enum
            // order rather than series order. A type is shown only when some series backs it.
            List<string> stringOdutypeCollection = EnumHelper.EnumToList<FuncType>();
            foreach (string item in stringOdutypeCollection)
            {
                // Unlike GetElectricSource, this filter does not check the selector type. A series
                // qualifies when either of its two power sources matches the current project
                // frequency.
                IEnumerable<VRFModel.OutdoorUnit.ODUSeries> result = outdoorSeriesList.Where(p => p.m_ODUType.m_FuncType.ToString() == item && p.m_ODUType.m_RefrigerantType == refrigerant).Where(p => p.m_ElectricSource1.Frequence == (int)ProjectHelper.GetCurrFreq() || p.m_ElectricSource2.Frequence == (int)ProjectHelper.GetCurrFreq());
                if (result.Count() > 0)
                {
                    OduType odu = new OduType();
                    odu.Name = item;
                    // Name keeps the enum name so that later filters can compare it with the
                    // function type's ToString. NameLang holds only the translated label for
                    // display.
                    odu.NameLang = LanguageHelper.GetControlLanguage(item);
                    odutypeCollection.Add(odu);
                }
            }
            return odutypeCollection;
        }

        /// <summary>
        /// 获得系列(ODU)
        /// </summary>
        /// <param name="outdoorType">外机类型</param>
        /// <param name="electricSource">电源</param>
        /// <returns>系列列表</returns>
        public ObservableCollection<OduSeries> GetOutdoorSeries(string outdoorType, string electricSource, SelectorType SelectorType, RefrigerantType refrigerant)
        {
            ObservableCollection<OduSeries> odumodelCollection = new ObservableCollection<OduSeries>();

            List<VRFModel.OutdoorUnit.ODUSeries> odumodelList = new List<VRFModel.OutdoorUnit.ODUSeries>();
            // Beyond type and refrigerant, a series matches when either power source's text equals
            // the chosen source, and only when it lists at least one outdoor unit. Series with no
            // units never reach the list.
            odumodelList = outdoorSeriesList.Where(p => (p.m_ODUType.m_SelectorType == SelectorType && (p.m_ElectricSource1.ToString() == electricSource || p.m_ElectricSource2.ToString() == electricSource) && p.m_ODUType.m_FuncType.ToString() == outdoorType && p.m_ltODU.Count != 0 && p.m_ODUType.m_RefrigerantType == refrigerant)).ToList();
            // Sorting by the configured display order keeps the list order stable, whatever order
            // the series were loaded in.
            odumodelList = odumodelList.OrderBy(p => p.m_iDisplayOrder).ToList();
            foreach (VRFModel.OutdoorUnit.ODUSeries item in odumodelList)
            {
                OduSeries odumodel = new OduSeries();
                odumodel.SeriesName = item.m_strSeriesName;
                odumodel.SeriesFlag = item.m_strSeriesFlag;
                odumodel.SeriesID = item.m_iSeriesID;
                odumodel.m_ODUType = item.m_ODUType;
                odumodel.DisplayOrder = item.m_iDisplayOrder;
                odumodel.ModuleCount = item.m_ModuleCount;
                odumodel.IsFresh = item.m_ODUType.m_IsFresh;
                odumodel.IsERV = item.m_ODUType.m_IsERV;
                odumodel.IsXRZ = item.m_ODUType.m_IsXR;
                odumodel.FreshDate = item.FreshDate;
                odumodel.ERVDate= item.ERVDate;
                odumodel.XRZDate = item.XRZDate;
                odumodel.m_SeriesUnitModel = item.m_SeriesUnitModel;
                odumodel.m_SeriesUnitModelCustomer = item.m_SeriesUnitModelCustomer;
                odumodel.ODU_FreshDate = item.ODU_FreshDate;
                odumodel.ODU_ERVDate = item.ODU_ERVDate;
                odumodel.ODU_XRZDate = item.ODU_XRZDate;
                odumodel.m_IsMultiSeriesSelection = item.m_IsMultiSeriesSelection;
                // Copies the multi-series IDs one by one into the list the new model already owns,
                // so the view model's list is filled without taking over the source list.
                foreach (int multiSeriesID in item.m_MultiSeriesList)
                {
                    odumodel.m_MultiSeriesList.Add(multiSeriesID);
                }
                odumodel.SeriesNameLang = LanguageHelper.GetControlLanguage(item.m_strSeriesName.ToString());
                odumodelCollection.Add(odumodel);
            }
            return odumodelCollection;
        }

        /// <summary>
        /// 获得能力百分比(ODU)
        /// </summary>
        /// <param name="series">系列</param>
        /// <param name="isEdit">true:是输出界面获得的集合，false:是选输界面获得的集合</param>
        /// <returns>能力百分比集</returns>
        public ObservableCollection<string> GetMaxConnectionIndex(OduSeries series, bool isEdit = false)
        {
            VRFModel.OutdoorUnit.ODUSeries ser = new VRFModel.OutdoorUnit.ODUSeries();
            // The first series stored under the flag supplies the capacity data. When the flag is
            // unknown, an empty ODUSeries is passed to GetCapaRange instead.
            if (dicODUSeries.ContainsKey(series.SeriesFlag))
            {
                ser = dicODUSeries[series.SeriesFlag][0];
            }
          
            List<VRFModel.IndoorUnit.BaseIDUInfo> lstInfo = new List<VRFModel.IndoorUnit.BaseIDUInfo>();
            // In edit mode the indoor units come from the design shown on the output page;
            // otherwise they come from the design being selected.
            var outDgnDesign = isEdit ? CurrentOutdoorShow.ConnectionIndoorCollection : CurrentOutdoorDesign.ConnectionIndoorCollection;
            foreach (var item in outDgnDesign)
            {
                // Matches each connected indoor unit to its system record by GUID. Units without a
                // record are skipped, so they add nothing to the range calculation.
                SystemIDU iduItem = listSystemIdu.FirstOrDefault(p => p.m_GuidSelf == item.Id);
                if (iduItem != null)
                {
                    lstInfo.Add(iduItem.m_IDUInfo);
                }
            }

            // GetCapaRange returns fractional bounds, and these are scaled to whole percentages.
            // For example, 0.5 and 1.3 become 50 and 130.
            var range = oduSelectHelper.GetCapaRange(ser, lstInfo, 0);
            var end = range.high * 100;
            var start = range.low * 100;

            var percents = new ObservableCollection<string>();
            // Steps by 5 from the low bound up to, but not including, the high bound. With 50 and
            // 130 this yields "50","55",…,"125".
            for (var index = start; index < end; index += 5)
            {
                percents.Add(index.ToString());
            }
            // The high bound is then appended unless a step already produced the same text. With
            // 50 and 130 the list ends in "130". With a high bound of 132 the list runs 50…130 and
            // then gets "132".
            if (!percents.Contains(end.ToString()))
            {
                percents.Add(end.ToString());
            }
            return percents;
        }

        /// <summary>
        /// 获取系统列表(ODU)
        /// </summary>
        private void GetSystemList()
        {
            // listSystem holds the project's own system list, so other methods that search
            // listSystem see the same objects.
            listSystem = project.m_ProjectSystem;

            foreach (ProjectSystem item in listSystem)
            {
                OutdoorDesign design = GetSystem(item);

                // Each design is appended in project system order, so a design's index matches its
                // system's position when the collection starts empty.
                OutdoorDesignCollection.Add(design);

                // The fresh-air, ERV and XRZ tip is worked out once per system and stored on it. A
                // system that already has a non-null tip, even an empty one, is not recomputed.
                if (item.ODU_Fresh_ERV_XRZ_Tip == null)
                {
                    string Message = "";
                    ShowODU_Fresh_ERV_XRZ_Date(design, out Message);
                    item.ODU_Fresh_ERV_XRZ_Tip = Message;
                }
            }
        }
        /// <summary>
        /// 更新输出界面数据(ODU)
        /// </summary>
        /// <param name="system">设计系统</param>
        public void UpdateSystemOutdoorDesign(ProjectSystem system)
        {
            // Looks up the design by system GUID. Nothing happens if the system has no design in
            // the collection.
            int index = OutdoorDesignCollection.ToList().FindIndex(item => item.Id == system.m_GuidSelf);
            if (index >= 0)
            {
                OutdoorDesign design = GetSystem(system);
                // The design is rebuilt in full and replaces the old item at the same index, so
                // bound views see a replace and not a remove plus an add.
                OutdoorDesignCollection[index] = design;
            }
        }
        /// <summary>
        /// 通过系统获得界面数据
        /// </summary>
        /// <param name="system">外机系统</param>
        /// <returns>界面数据</returns>
        private OutdoorDesign GetSystem(ProjectSystem system)
        {
            OutdoorDesign od = new OutdoorDesign();

            od.Id = system.m_GuidSelf;
            //基本信息
            od.OutdoorBaseInfoModel = GetBaseInfo(system);
            //工况（制冷）
            od.CoolingDesignCondition = GetCoolingDesignCondition(system.m_ODUDgnContext.m_dgnCondition_C);
            //工况（制热）
            od.HeatingDesignCondition = GetHeatingDesignCondition(system.m_ODUDgnContext.m_dgnCondition_H);
            //工况（水力）
            if (system.m_ODUDgnContext.m_dgnCondition_W != null)
            {
                od.WaterDesignCondition = GetWaterDesignCondition(system.m_ODUDgnContext.m_dgnCondition_W);
            }
            //工况（海拔）
            od.AltitudeDesignCondition = GetAltitudeDesignCondition(system.m_ODUDgnContext);
            //选型
            od.OutdoorSelectionModel = GetSelection(system);
            //热水系统
            od.WaterSystemDesignModel = GetWaterSystem(system);

            // The heat-recovery water model is built only when that system exists and has heating
            // or hot water switched on. The plain water system above is built every time.
            if (system.m_HRHotWaterSystem != null && ( system.m_HRHotWaterSystem.m_bHeating || system.m_HRHotWaterSystem.m_bHotWater))
            {
                od.HRWaterSystemDesignModel = GetHRWaterSystem(system);
            }

            // Each indoor unit becomes a display model through indoorLogic, in the system's own
            // order. XRZ units go into their own collection below.
            foreach (SystemIDU item in system.m_SysIDU)
            {
                BaseIndoor model = indoorLogic.GetBaseIndoor(item);
                od.ConnectionIndoorCollection.Add(model);
            }
            od.Is_Access_XRZ = system.is_Access_XRZ;

            foreach (SystemIDU item in system.m_SysXRZ)
            {
                BaseIndoor model = indoorLogic.GetBaseIndoor(item);
                od.ConnectionXRZCollection.Add(model);
            }
            return od;
        }

        /// <summary>
        /// 获得基本信息
        /// </summary>
        /// <param name="system">外机系统</param>
        /// <returns>基本信息</returns>
        private OutdoorBaseInfo GetBaseInfo(ProjectSystem system)
        {
            OutdoorBaseInfo od = new OutdoorBaseInfo();
            // The null-conditional reads keep the method working when no outdoor unit is chosen
            // yet: refrigerant falls back to the enum default and Id to Guid.Empty.
            od.m_RefrigerantType = system.m_ODUInfo?.m_ODUType.m_RefrigerantType ?? default(RefrigerantType);
            od.Id = system.m_ODUInfo?.m_GuidSelf ?? Guid.Empty;
            od.Name = system.m_ODUName;
            // Power and type come from the design context rather than the chosen unit, so they are
            // shown even without outdoor info.
            od.Power = system.m_ODUDgnContext.m_ElectricSource.ToString();
            od.ImageName = system.m_ODUInfo?.m_strImgName;
            od.OutdoorType = new OduType() { Name = system.m_ODUDgnContext.m_FuncType.ToString() };
            // POP systems take their series details from the outdoor info itself, and the unit
            // type shows the series flag. Other selector types look the series up from the design
            // context. Without outdoor info neither is read.
            if (system.m_ODUInfo?.m_ODUType.m_SelectorType == SelectorType.RoofTop)
            {
                od.OutdoorSeries.SeriesFlag = system.m_ODUInfo.m_strSeriesFlag;
                od.ImageName = system.m_ODUInfo.m_strImgName;
                // ToList copies the basic units into a new list, so later changes to the display
                // list do not alter the unit's collection.
                od.m_BasicUnits = system.m_ODUInfo.m_obBasicUnits.ToList();
                od.Name = system.m_ODUName;
                // For this branch the type label shows the series flag instead of the function
                // type set above.
                od.OutdoorType = new OduType() { Name = od.OutdoorSeries.SeriesFlag.ToString() };
                od.OutdoorSeries.SeriesID = system.m_ODUInfo.m_iSeriesID;
                od.OutdoorSeries.SeriesName = system.m_ODUInfo.m_strSeriesName;
                od.OutdoorSeries.m_SeriesUnitModelCustomer = system.m_ODUInfo.m_strModelCustomer;
                od.OutdoorSeries.m_SeriesUnitModel = system.m_ODUInfo.m_strModel;
                od.OutdoorSeries.m_ODUType = system.m_ODUInfo.m_ODUType;
            }
            else if (system.m_ODUInfo != null)
            {
                od.OutdoorSeries = GetOduSeries(system.m_ODUDgnContext, system.m_ODUInfo);
            }
            // The design capacity ratio is shown exactly as stored. Its ToString is not rescaled
            // to a percentage.
            od.MaxConnectionIndex = system.m_ODUDgnContext.m_douDgnCapaRatio.ToString();
            od.IsManualSelected = system.m_ODUDgnContext.m_IsManualSelected;
            od.IsCanvas = system.m_ODUDgnContext.m_IsCanvas;
            if (system.m_ODUInfo != null)
            {
                od.OutdoorName = system.m_ODUInfo.m_strModelCustomer;
                od.JalsatoOutdoorName = system.m_ODUInfo.m_strModel;

                // For one model name the percentage is computed from the system's indoor capacity
                // divided by the unit capacity. All other models use the stored actual ratio.
                // Either way the fraction is times 100, formatted by DoubleToString, and followed
                // by "%". For example, 1.05 gives 105 before formatting.
                if (od.OutdoorName == "VALVAFEN-12WP/A-T(U)")
                {
                    od.Precent = PageCommon.DoubleToString((system.m_ODUDgnContext.m_SysIDUCapa.CalcValue / system.m_ODUInfo.m_douUnitCapa.CalcValue) * 100).ToString() + "%";
                }
                else
                {
                    od.Precent = PageCommon.DoubleToString(system.m_ODUInfo.m_douActualCapaRatio * 100).ToString() + "%";
                }
                
                od.OutdoorArray = system.m_ODUInfo.m_strComponentsCustomer;
                od.m_OutWindOrentation = system.m_ODUInfo.m_ODUType.m_OutWindOrentation;
                od.m_BasicUnits = system.m_ODUInfo.m_obBasicUnits.ToList();
            }
            else
            {
                // With no outdoor info the name, percentage, array and basic units stay at their
                // defaults, and only an info log entry records the case.
                VRFCommon.VRFHelper.Logger.Log(LogType.Info, "GetBaseInfo():外机信息为null" );
            }
            return od;
        }

        /// <summary>
        /// 获得制冷阶段计算条件
        /// </summary>
        /// <param name="dgCool">制冷阶段计算条件</param>
        /// <returns>制冷阶段计算条件</returns>
        private OutdoorCoolingDesignCondition GetCoolingDesignCondition(dgnCondition_C dgCool)
        {
            OutdoorCoolingDesignCondition od = new OutdoorCoolingDesignCondition();
            od.IndoorWebBulb = dgCool.Indoor_WB.UIValue;
            od.IndoorDryBulb = dgCool.Indoor_DB.UIValue;
            // Humidity is stored as a fraction and shown as a percent, so 0.55 becomes 55 before
            // DoubleToString formats it.
            od.IndoorHumidity = PageCommon.DoubleToString(dgCool.Indoor_Humidity * 100);
            od.OutdoorDryBulb = dgCool.Outdoor_DB.UIValue;
            return od;
        }

        /// <summary>
        /// 获得制热阶段计算条件
        /// </summary>
        /// <param name="dgHeat">制热阶段计算条件</param>
        /// <returns>制热阶段计算条件</returns>
        private OutdoorHeatingDesignCondition GetHeatingDesignCondition(dgnCondition_H dgHeat)
        {
            OutdoorHeatingDesignCondition od = new OutdoorHeatingDesignCondition();
            od.IndoorDryBulb = dgHeat.Indoor_DB.UIValue;
            od.OutdoorDryBulb = dgHeat.Outdoor_DB.UIValue;
            od.OutdoorWebBulb = dgHeat.Outdoor_WB.UIValue;
            // Same fraction-to-percent scaling as the cooling humidity.
            od.OutdoorHumidity = PageCommon.DoubleToString(dgHeat.Outdoor_Humidity * 100);
            return od;
        }

        /// <summary>
        /// 获得水力计算条件
        /// </summary>
        /// <param name="dgWater">水力计算条件</param>
        /// <returns>水力计算条件</returns>
        private WaterOutdoorDesignCondition GetWaterDesignCondition(dgnCondition_W dgWater)
        {
            WaterOutdoorDesignCondition od = new WaterOutdoorDesignCondition();
            od.WaterFlow = dgWater.WaterFlow.UIValue;
            return od;
        }

        /// <summary>
        /// 获得海拔计算条件
        /// </summary>
        /// <param name="context">外机设计上下文</param>
        /// <returns>海拔计算条件</returns>
        private AltitudeOutdoorDesignCondition GetAltitudeDesignCondition(BaseODUDgnContext context)
        {
            AltitudeOutdoorDesignCondition od = new AltitudeOutdoorDesignCondition();
            od.Altitude = context.m_douAltitude.UIValue;
            return od;
        }

        private OutdoorSelection GetSelection(ProjectSystem system)
        {
            OutdoorSelection od = new OutdoorSelection();

            BaseODUInfo ODUInfo = system.m_ODUInfo;
            if (ODUInfo != null)
            {
                od.OduActualCooling = ODUInfo.m_douActual_C.UIValue_Capa;
                od.OduActualHeating = ODUInfo.m_douActual_H.UIValue_Capa;
                od.OduActualSensible = ODUInfo.m_douActual_S.UIValue_Capa;
                od.OduRatedCooling = ODUInfo.m_douCapa_C.UIValue_Capa;
                od.OduRatedHeating = ODUInfo.m_douCapa_H.UIValue_Capa;
                // When the unit capacity is above 247 and the maximum indoor count is exactly 80,
                // the count is looked up again from the model's capacity text, the count type and
                // the unit system.
                if(ODUInfo.m_douUnitCapa.CalcValue> 247&& ODUInfo.m_iMaxIDUCount == 80)
                {
                    bool IsMetric = ODUInfo.IsMetric;
                    string UnitCapiticy_str = VRFCommon.VRFHelper.GetUnitCapiticy_str(ODUInfo.m_strModel);
                    // The looked-up count is written back into the system's outdoor info, so the
                    // project model changes as well as the display value.
                    ODUInfo.m_iMaxIDUCount = oduSeriesHelper.GetODUMaxIDUCount(UnitCapiticy_str, ODUInfo.m_ODUType.m_MaxIDUConutType, IsMetric);
                }
                
                // Without outdoor info the actual, rated and maximum-count fields keep their
                // defaults.
                od.MaxIduConnections = ODUInfo.m_iMaxIDUCount;
            }

            BaseODUDgnContext ODUContext = system.m_ODUDgnContext;
            // The indoor requirement totals come from the design context and are read whether or
            // not an outdoor unit is chosen.
            od.IndoorReqCooling = ODUContext.m_SysIDUReq_C.UIValue_Capa;
            od.IndoorReqHeating = ODUContext.m_SysIDUReq_H.UIValue_Capa;
            od.IndoorReqSensible =  ODUContext.m_SysIDUReq_S.UIValue_Capa;

            // POP systems take the pressure range from the first connected indoor unit as a RoofTop,
            // so they need at least one indoor unit and that unit must be a RoofTop.
            if (system.m_ODUInfo?.m_ODUType.m_SelectorType == SelectorType.RoofTop)
            {
                //商服RooTop单独取
                VRFModel.IndoorUnit.RoofTop temp = system.m_SysIDU[0].m_IDUInfo as VRFModel.IndoorUnit.RoofTop;
                // The pressure range text from the indoor unit is shown as is; no unit conversion
                // is applied here.
                od.StaticPresureRange = temp.m_strAllowPressureRange;
            }
            else
            {
                VRFModel.OutdoorUnit.ODUSeries series = new VRFModel.OutdoorUnit.ODUSeries();
                    // The series flag may be null or unknown. In that case an empty series
                    // supplies the pressure range.
                    if (ODUContext.m_strSeriesFlag !=null &&dicODUSeries.ContainsKey(ODUContext.m_strSeriesFlag))
                    {

                       series = dicODUSeries[ODUContext.m_strSeriesFlag][0];
                }
                // The range is shown unchanged when the page shows pressure in Pa; otherwise it
                // goes through ConvertPresureRange.
                od.StaticPresureRange = CurrentOutdoorShow.Units.PressureUnitStr== "Pa"?series.m_strPressureRange :ConvertPresureRange(series.m_strPressureRange);
            }
            return od;
        }

       private string ConvertPresureRange(string  Presurevalue)
        {
            // "0" passes through unchanged. Any other value is read as text whose part from the
            // third character onward is an integer upper bound.
            if (Presurevalue=="0")
            {
                return Presurevalue;
            }
            else
            {
                // For example, "0~250" gives Substring(2) = "250", and 250 × 0.004 = 1, so the
                // result is "0~1". The lower bound is always written as "0".
                return "0~" + (int.Parse(Presurevalue.Substring(2))*0.004).ToString();
            }

        }
        private WaterSystemDesign GetWaterSystem(ProjectSystem system)
        {
            // Reads the plain hot water system directly. Unlike the heat-recovery system, it is
            // not null-checked here.
            VRFModel.HotWater.HotWaterSystem waterSys = system.m_HotWaterSystem;
            WaterSystemDesign od = new WaterSystemDesign();
            od.IsSolarPowerConnetion = waterSys.m_bSolarConnected;
            od.IsSelectedHotWater = waterSys.m_bHotWater;
            od.IsSelectedFloorHeating = waterSys.m_bHeating;
            // The tank, generator and drop values are built by GetHotWater, while GetFloorHeating
            // builds the floor heating model.
            od.HotWaterModel = GetHotWater(waterSys);
            od.FloorHeatingModel = GetFloorHeating(waterSys);
            return od;
        }

        private HRWaterSystemDesign GetHRWaterSystem(ProjectSystem system)
        {
            // GetSystem calls this only after checking that the heat-recovery system exists and
            // has heating or hot water on.
            VRFModel.HotWater.HRHotWaterSystem waterSys = system.m_HRHotWaterSystem;
            HRWaterSystemDesign od = new HRWaterSystemDesign();
            od.IsSolarPowerConnetion = waterSys.m_bSolarConnected;
            od.IsSelectedHotWater = waterSys.m_bHotWater;
            od.IsSelectedFloorHeating = waterSys.m_bHeating;
            od.HRHotWaterModel = GetHRHotWater(waterSys);
            od.FloorHeatingModel = GetHRFloorHeating(waterSys);
            return od;
        }

        private HotWater GetHotWater(VRFModel.HotWater.HotWaterSystem waterSys)
        {
            HotWater od = new HotWater();
            // People count, daily use, total demand and tank volume are copied whatever number of
            // tanks there is.
            od.PeopleNum = waterSys.m_iNumPeople;

            od.AvgDailyWater = waterSys.m_douAvgWaterConsumption.UIValue;
            od.TotalWaterConsum = waterSys.m_douTotalHotWaterReq.UIValue;
            od.TotalWaterTankVolune = waterSys.m_douTotalWaterTankVol.UIValue;

            // One tank fills slot 1 and zeroes the slot 2 drops. The generator drop is read only
            // when a generator was selected, as for two tanks.
            if (waterSys.m_obWaterTanks.Count > 0 && waterSys.m_obWaterTanks.Count < 2)
            {
                od.WaterTank1Model = waterSys.m_obWaterTanks[0];
                od.WaterTank2Model = null;
                od.DropForOdu1 = waterSys.m_obWaterTanks[0].m_FallToODU.UIValue;
                od.DropForOdu2 = 0;
                if (waterSys.m_obGenerator.Count > 0)
                {
                    od.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                }
                od.GDropForOdu2 = 0;
            }
            else if (waterSys.m_obWaterTanks.Count > 1)
            {
                // With two or more tanks, only the first two are shown; any further tanks are not
                // read.
                od.WaterTank1Model = waterSys.m_obWaterTanks[0];
                od.WaterTank2Model = waterSys.m_obWaterTanks[1];
                od.DropForOdu1 = od.WaterTank1Model.m_FallToODU.UIValue;
                od.DropForOdu2 = od.WaterTank2Model.m_FallToODU.UIValue;
                // Both generator drops are filled only when there are at least two generators.
                // With fewer, GDropForOdu1 and GDropForOdu2 keep their defaults.
                if (waterSys.m_obGenerator.Count > 1)
                {
                    od.GDropForOdu1 = waterSys.m_obGenerator[0].m_FallToODU.UIValue;
                    od.GDropForOdu2 = waterSys.m_obGenerator[1].m_FallToODU.UIValue;
                }
            }

            // With no tanks, neither branch runs, so the tank models and drop fields stay at their
            // defaults.
            return od;
        }
        #endregion
    }
}
