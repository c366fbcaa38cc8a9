/*
 * Fills the option lists of the outdoor-unit design being edited: manual-selection bounds, basic
 * units and unit combinations, multi-series partner series, and hot-water and floor-heating
 * equipment for both the ordinary and heat-recovery water systems. Manual selection depends on
 * call order. GetBoundList and GetBasicUnitList set LowerBound, UpperBound and the checked
 * modules, and GetOutdoorBasicList then reads them and overwrites the shared fields
 * baseODUInfoListAll and baseODUInfoList. The heat-recovery tank list is rebuilt by
 * HRGetWaterTanks, and the checkbox handlers re-run it through ReloadHRWaterTanks, which maps
 * earlier selections onto the new objects by model. InitSetWtAndGenerator expects the tank lists
 * and room choices to be loaded already; on empty lists it assigns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室外机方案编辑：手动选型（上下限、基本单元、组合列表）、多系列组合、热水与地暖的可选设备
    /// </summary>
    public partial class VmOutdoor : BaseViewModel
    {
        #region 手动选型

        /// <summary>
        /// 当前方案系列的各系列（同系列标识、同系列 ID；没有时为该标识下全部系列）
        /// </summary>
        private List<ODUSeries> GetCurrentSeriesList()
        {
            OduSeries series = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries;
            // With no series, an empty flag, or a flag missing from dicODUSeries, an empty list is
            // returned, so callers see no candidates instead of a key lookup failure.
            if (series == null || string.IsNullOrEmpty(series.SeriesFlag) || !dicODUSeries.ContainsKey(series.SeriesFlag))
            {
                return new List<ODUSeries>();
            }
            // Narrows to the entries with the design's series ID, falling back to every series
            // under the flag when none match. For example, if a flag holds IDs 3 and 5, SeriesID 3
            // gives only the ID 3 entries, while SeriesID 7 gives both.
            List<ODUSeries> list = dicODUSeries[series.SeriesFlag].Where(item => item.m_iSeriesID == series.SeriesID).ToList();
            return list.Count > 0 ? list : dicODUSeries[series.SeriesFlag];
        }

        /// <summary>
        /// 手动选型的上下限可选值：从系列的配比下限起每 5% 一档，到方案的最大连接率为止
        /// </summary>
        public void GetBoundList()
        {
            ManualSelection manual = CurrentOutdoorDesign.ManualSelectionBasicUnit;
            OutdoorBaseInfo baseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;
            // The list is cleared before the early return, so a design with no series ends with no
            // options; LowerBound and UpperBound are then left untouched.
            manual.BoundList.Clear();
            if (baseInfo.OutdoorSeries == null || baseInfo.OutdoorSeries.SeriesFlag == null)
            {
                return;
            }
            double max;
            // If MaxConnectionIndex does not parse, hasMax is false and every option from
            // GetMaxConnectionIndex is kept without filtering.
            bool hasMax = double.TryParse(baseInfo.MaxConnectionIndex, out max);
            foreach (string item in GetMaxConnectionIndex(baseInfo.OutdoorSeries, false))
            {
                double value;
                // With a parsed maximum, options that fail to parse are dropped and the rest are
                // kept up to and including max. For instance, options "50" to "130" in steps of 5
                // with max "120" keep "50" through "120".
                if (!hasMax || (double.TryParse(item, out value) && value <= max))
                {
                    manual.BoundList.Add(item);
                }
            }
            // A previous bound survives only if it is still offered; otherwise the lower bound
            // takes the first entry and the upper bound the last. Both become null when the list
            // is empty.
            if (manual.LowerBound == null || !manual.BoundList.Contains(manual.LowerBound))
            {
                manual.LowerBound = manual.BoundList.FirstOrDefault();
            }
            if (manual.UpperBound == null || !manual.BoundList.Contains(manual.UpperBound))
            {
                manual.UpperBound = manual.BoundList.LastOrDefault();
            }
        }

        /// <summary>
        /// 可用的基本单元（模块）列表，默认全部可用
        /// </summary>
        public void GetBasicUnitList()
        {
            ManualSelection manual = CurrentOutdoorDesign.ManualSelectionBasicUnit;
            // Every module starts checked, so GetOutdoorBasicList treats all basic units as
            // allowed until the user unchecks some.
            manual.AllowOutdoorModulesList.Clear();
            OduSeries series = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries;
            if (series == null || series.SeriesFlag == null)
            {
                return;
            }
            foreach (BasicUnit unit in oduSeriesHelper.GetBasicUnits(series.SeriesFlag, series.SeriesID, false))
            {
                // Id carries the unit's m_GuidSelf, which is the key GetOutdoorBasicList matches
                // when it builds allowUnits.
                manual.AllowOutdoorModulesList.Add(new OutdoorModules { Id = unit.m_GuidSelf, JalsatoName = unit.m_strModel, CustomName = unit.m_strModelCustomer, IsChecked = true });
            }
        }

        /// <summary>
        /// 手动选型的组合列表：在上下限范围内、只用勾选的基本单元组出的室外机；当前方案的室外机打勾
        /// </summary>
        public void GetOutdoorBasicList(bool isEdit)
        {
            ManualSelection manual = CurrentOutdoorDesign.ManualSelectionBasicUnit;
            OutdoorBaseInfo baseInfo = CurrentOutdoorDesign.OutdoorBaseInfoModel;
            List<ODUSeries> seriesList = GetCurrentSeriesList();
            // Both shared fields are reset here, before any early return. baseODUInfoListAll holds
            // every unit of the current series and baseODUInfoList starts empty, so neither keeps
            // results from a previous call.
            baseODUInfoListAll = seriesList.SelectMany(item => item.m_ltODU).ToList();
            baseODUInfoList = new List<BaseODUInfo>();
            manual.ManualSelectionBasicUnitCollection.Clear();

            double lower, upper;
            // Bounds are percent strings. A null or unparsable bound, or no series, leaves the
            // combination list empty.
            if (seriesList.Count == 0 || !double.TryParse(manual.LowerBound, out lower) || !double.TryParse(manual.UpperBound, out upper))
            {
                return;
            }
            List<BasicUnit> allUnits = oduSeriesHelper.GetBasicUnits(baseInfo.OutdoorSeries.SeriesFlag, baseInfo.OutdoorSeries.SeriesID, false);
            // An empty module list (for example when GetBasicUnitList has not run) allows every
            // unit; otherwise only checked modules whose Id equals the unit's m_GuidSelf are
            // allowed.
            List<BasicUnit> allowUnits = allUnits.Where(unit => manual.AllowOutdoorModulesList.Count == 0
                || manual.AllowOutdoorModulesList.Any(m => m.IsChecked && m.Id == unit.m_GuidSelf)).ToList();

            BaseODUDgnContext context = GetContext(isEdit, false);
            List<BaseIDUInfo> iduList = GetBaseIduInfoList(CurrentOutdoorDesign.ConnectionIndoorCollection);
            // Percent bounds become fractions, so "50" and "130" give a range of 0.5 to 1.3.
            CapaRange range = new CapaRange { low = lower / 100, high = upper / 100 };
            baseODUInfoList = oduSelectHelper.GetOutdoorUnitForManualSelection(project.m_ProjectContext.m_CalcSetting, seriesList, iduList, context, range, allowUnits);

            // Only the first row whose Id or model name matches the design's current outdoor unit
            // is checked. Later matches stay unchecked, so at most one row is selected.
            bool isCheckedSet = false;
            foreach (BaseODUInfo odu in baseODUInfoList)
            {
                OutdoorBasicUnit row = new OutdoorBasicUnit();
                SetOutdoorBasicUnit(row, odu);
                // Each row gets its own collections holding the same BasicUnit objects: the full
                // list and the allowed subset.
                allUnits.ForEach(unit => row.BasicUnitCollection.Add(unit));
                allowUnits.ForEach(unit => row.AllowBasicUnitCollection.Add(unit));
                if (!isCheckedSet && (odu.m_GuidSelf == baseInfo.Id || odu.m_strModel == baseInfo.JalsatoOutdoorName))
                {
                    row.IsChecked = true;
                    isCheckedSet = true;
                }
                manual.ManualSelectionBasicUnitCollection.Add(row);
            }
        }

        #endregion

        #region 多系列组合

        /// <summary>
        /// 可与当前系列组合的系列（当前系列在前）；不是多系列选型时清空
        /// </summary>
        public void GetMultiSeriesList(bool isEdit, bool isMultiSeriesSelection)
        {
            MultiSeriesSelection multi = CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit;
            OduSeries main = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries;
            multi.SeriesList.Clear();
            // The selected list is replaced by a new collection, and both lists stay empty when
            // multi-series selection is off or the design has no main series.
            multi.SeriesListSelected = new ObservableCollection<OduSeries>();
            if (!isMultiSeriesSelection || main == null)
            {
                return;
            }
            // The main series is always first in the list.
            multi.SeriesList.Add(main);
            foreach (List<ODUSeries> list in dicODUSeries.Values)
            {
                foreach (ODUSeries series in list)
                {
                    // A series joins only if the main series' m_MultiSeriesList names its ID, it
                    // is not the main series, and no entry with that ID is present yet. The same
                    // ID appearing under several flags is therefore added once, from the first
                    // entry seen.
                    if (main.m_MultiSeriesList != null && main.m_MultiSeriesList.Contains(series.m_iSeriesID)
                        && series.m_iSeriesID != main.SeriesID && multi.SeriesList.All(item => item.SeriesID != series.m_iSeriesID))
                    {
                        // The copy keeps the series' own m_MultiSeriesList, which
                        // UpdateMultiSeriesList later uses to narrow the choices.
                        multi.SeriesList.Add(new OduSeries
                        {
                            SeriesID = series.m_iSeriesID, SeriesFlag = series.m_strSeriesFlag, SeriesName = series.m_strSeriesName,
                            SeriesNameLang = LanguageHelper.GetControlLanguage(series.m_strSeriesName), DisplayOrder = series.m_iDisplayOrder,
                            m_ODUType = series.m_ODUType, ModuleCount = series.m_ModuleCount,
                            m_IsMultiSeriesSelection = series.m_IsMultiSeriesSelection, m_MultiSeriesList = series.m_MultiSeriesList
                        });
                    }
                }
            }
            foreach (OduSeries item in multi.SeriesList)
            {
                multi.SeriesListSelected.Add(item);
            }
            // When editing, an existing ModuleSeries1 that has a flag is kept; otherwise it is
            // reset to the main series.
            if (!isEdit || multi.ModuleSeries1 == null || multi.ModuleSeries1.SeriesFlag == null)
            {
                multi.ModuleSeries1 = main;
            }
        }

        /// <summary>
        /// 选了一个组合系列后，可选系列只留下能与它组合的（及它本身、主系列）
        /// </summary>
        public void UpdateMultiSeriesList(OduSeries series)
        {
            MultiSeriesSelection multi = CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit;
            OduSeries main = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries;
            ObservableCollection<OduSeries> selected = new ObservableCollection<OduSeries>();
            foreach (OduSeries item in multi.SeriesList)
            {
                // An item is kept if it is the chosen series, the main series, or listed in the
                // chosen series' m_MultiSeriesList. For example, with main 1 and partners 2 and 3:
                // choosing 2 whose list contains 3 keeps all three, and choosing 2 with an empty
                // list keeps 1 and 2. SeriesList itself is untouched, so each choice narrows from
                // the full list again.
                if (item.SeriesID == series.SeriesID || (main != null && item.SeriesID == main.SeriesID)
                    || (series.m_MultiSeriesList != null && series.m_MultiSeriesList.Contains(item.SeriesID)))
                {
                    selected.Add(item);
                }
            }
            multi.SeriesListSelected = selected;
        }

        /// <summary>
        /// 组合系列中可用的基本单元：主系列本身时为全部，其余为与主系列组合允许的能力范围内的
        /// </summary>
        public void GetMultiSeriesBasicUnitList(OduSeries mainSeries, OduSeries series, ObservableCollection<BasicUnit> allowBasicUnitCollection)
        {
            allowBasicUnitCollection.Clear();
            if (mainSeries == null || series == null || series.SeriesFlag == null)
            {
                return;
            }
            List<BasicUnit> units = oduSeriesHelper.GetBasicUnits(series.SeriesFlag, series.SeriesID, false);
            // Ranges are null for the main series itself, which allows every unit. For a partner
            // series a unit's capacity must fall inside at least one range, inclusive: with a
            // range 8 to 12, a unit of 10 is kept and one of 14 is dropped. An empty range list
            // allows nothing.
            List<CapaRange> ranges = mainSeries.SeriesID == series.SeriesID ? null : oduSeriesHelper.GetMultiSeriesBasicUnits(mainSeries.SeriesID, series.SeriesID);
            foreach (BasicUnit unit in units)
            {
                double capa = unit.m_douUnitCapa.CalcValue;
                if (ranges == null || ranges.Any(range => capa >= range.low && capa <= range.high))
                {
                    allowBasicUnitCollection.Add(unit);
                }
            }
        }

        #endregion

        #region 热水、地暖

        /// <summary>
        /// 新方案的热水箱可选列表（随风向、太阳能、是否地暖、基本单元而定）
        /// </summary>
        public void GetWaterTanks()
        {
            WaterSystemDesign design = CurrentOutdoorDesign.WaterSystemDesignModel;
            design.HotWaterModel.WaterTankCollection.Clear();
            // The options depend on wind orientation, the solar connection, floor heating and the
            // design's basic units. The collection is cleared first so repeated calls do not stack
            // entries.
            foreach (WaterTank tank in waterHelper.GetWaterTank(CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation,
                design.IsSolarPowerConnetion, design.IsSelectedFloorHeating, CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits))
            {
                design.HotWaterModel.WaterTankCollection.Add(tank);
            }
        }

        /// <summary>
        /// 新方案的热水器可选列表
        /// </summary>
        public void GetGenerators()
        {
            HotWater hotWater = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel;
            // The collection is replaced by a new instance here, while HRGetGenerators clears and
            // refills its existing one.
            hotWater.generatorCollection = new ObservableCollection<Generator>(waterHelper.GetGenerator());
        }

        /// <summary>
        /// 新方案地暖各房间的房间类型可选列表
        /// </summary>
        public void GetHeatingRooms()
        {
            SetHeatingRoomChoices(CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel);
        }

        /// <summary>
        /// 新方案的热回收热水箱可选列表，末尾是手动输入用的 "other"（与 SetHRWaterCollection 相同）
        /// </summary>
        public void HRGetWaterTanks()
        {
            HRWaterSystemDesign design = CurrentOutdoorDesign.HRWaterSystemDesignModel;
            design.HRHotWaterModel.WaterTankCollection.Clear();
            foreach (WaterTank tank in waterHelper.HRGetWaterTank(CurrentOutdoorDesign.OutdoorBaseInfoModel.m_OutWindOrentation,
                design.IsSolarPowerConnetion, design.IsSelectedFloorHeating))
            {
                design.HRHotWaterModel.WaterTankCollection.Add(tank);
            }
            // The manual-entry "other" tank is appended after the database tanks. Because
            // ReloadHRWaterTanks matches by m_UnitModel, a previously chosen "other" is found
            // again after a reload.
            WaterTank other = new WaterTank();
            other.m_strImgName = "WaterTank_In";
            other.m_UnitModel = "other";
            other.m_UnitModelCustomer = "other";
            design.HRHotWaterModel.WaterTankCollection.Add(other);
        }

        /// <summary>
        /// 新方案的热回收热水器可选列表
        /// </summary>
        public void HRGetGenerators()
        {
            HRHotWater hotWater = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel;
            hotWater.generatorCollection.Clear();
            foreach (Generator generator in waterHelper.HRGetGenerator())
            {
                hotWater.generatorCollection.Add(generator);
            }
        }

        /// <summary>
        /// 新方案热回收地暖各房间的房间类型可选列表
        /// </summary>
        public void HRGetHeatingRooms()
        {
            SetHeatingRoomChoices(CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel);
        }

        private void SetHeatingRoomChoices(FloorHeating floorHeating)
        {
            // Room-type text is translated in place on the list that GetHeatingRoom returns, and
            // every floor-heating row then shares those same room objects.
            List<HeatingRoom> heatingRooms = waterHelper.GetHeatingRoom();
            foreach (HeatingRoom heatingRoom in heatingRooms)
            {
                heatingRoom.m_RoomType = LanguageHelper.GetControlLanguage(heatingRoom.m_RoomType);
            }
            foreach (HeatingRoomModel row in floorHeating.FloorHeatingCollection)
            {
                // Only each row's choices are refilled; the row's current Room selection is left
                // as it was.
                row.AllFloorHeatingCollection.Clear();
                heatingRooms.ForEach(room => row.AllFloorHeatingCollection.Add(room));
            }
        }

        /// <summary>
        /// 新方案的默认选择：第一个热水箱，地暖房间没有选择的取第一个房间类型
        /// </summary>
        public void InitSetWtAndGenerator()
        {
            HotWater hotWater = CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel;
            // Only the first tank slot gets a default, and no generator is set. The ordinary slot
            // is filled only when null; the heat-recovery slot is also filled when its model text
            // is empty.
            if (hotWater.WaterTank1Model == null)
            {
                hotWater.WaterTank1Model = hotWater.WaterTankCollection.FirstOrDefault();
            }
            HRHotWater hrHotWater = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel;
            if (hrHotWater.WaterTank1Model == null || string.IsNullOrEmpty(hrHotWater.WaterTank1Model.m_UnitModel))
            {
                hrHotWater.WaterTank1Model = hrHotWater.WaterTankCollection.FirstOrDefault();
            }
            // Both floor-heating models are handled the same way: a row with no room takes the
            // first of its choices, or null if it has none.
            foreach (FloorHeating floorHeating in new[] { CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel, CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel })
            {
                foreach (HeatingRoomModel row in floorHeating.FloorHeatingCollection)
                {
                    if (row.Room == null)
                    {
                        row.Room = row.AllFloorHeatingCollection.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// 清除热回收热水设计（室外机改变后）：水箱、热水器、各回路的热水与地暖量
        /// </summary>
        public void HRHWClear()
        {
            HRHotWater hw = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel;
            // Resets all six tank slots, all six generator slots, and the six hot-water and six
            // floor-heating values, then zeroes the total heating load.
            hw.WaterTank1Model = null; hw.WaterTank2Model = null; hw.WaterTank3Model = null;
            hw.WaterTank4Model = null; hw.WaterTank5Model = null; hw.WaterTank6Model = null;
            hw.GeneratorModel1 = null; hw.GeneratorModel2 = null; hw.GeneratorModel3 = null;
            hw.GeneratorModel4 = null; hw.GeneratorModel5 = null; hw.GeneratorModel6 = null;
            hw.oWT1Value = 0; hw.oWT2Value = 0; hw.oWT3Value = 0; hw.oWT4Value = 0; hw.oWT5Value = 0; hw.oWT6Value = 0;
            hw.oFL1Value = 0; hw.oFL2Value = 0; hw.oFL3Value = 0; hw.oFL4Value = 0; hw.oFL5Value = 0; hw.oFL6Value = 0;
            CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating = 0;
        }

        /// <summary>
        /// 热回收热水勾选改变：重新读入水箱（保留仍可选的所选水箱）；取消热水时清除水箱
        /// </summary>
        public void UpdateWaterTankDesign()
        {
            HRWaterSystemDesign design = CurrentOutdoorDesign.HRWaterSystemDesignModel;
            // The reload runs first so surviving selections point at objects in the new list. When
            // hot water is unticked, all tanks and volumes are then cleared, and
            // UpdateTotalHRWaterTankVolune runs last, after any clearing.
            ReloadHRWaterTanks(design);
            if (!design.IsSelectedHotWater)
            {
                HRHotWater hw = design.HRHotWaterModel;
                hw.WaterTank1Model = null; hw.WaterTank2Model = null; hw.WaterTank3Model = null;
                hw.WaterTank4Model = null; hw.WaterTank5Model = null; hw.WaterTank6Model = null;
                hw.oWT1Value = 0; hw.oWT2Value = 0; hw.oWT3Value = 0; hw.oWT4Value = 0; hw.oWT5Value = 0; hw.oWT6Value = 0;
            }
            UpdateTotalHRWaterTankVolune();
        }

        /// <summary>
        /// 热回收地暖勾选改变：水箱随是否地暖而定，重新读入；取消地暖时清除各回路地暖量
        /// </summary>
        public void UpdateFloorHeatingDesign()
        {
            HRWaterSystemDesign design = CurrentOutdoorDesign.HRWaterSystemDesignModel;
            // The heat-recovery tank options depend on IsSelectedFloorHeating, so they are
            // reloaded here as well. When floor heating is unticked, the six loads and the total
            // are zeroed before UpdateHRTotalLoadOfHeating runs.
            ReloadHRWaterTanks(design);
            if (!design.IsSelectedFloorHeating)
            {
                HRHotWater hw = design.HRHotWaterModel;
                hw.oFL1Value = 0; hw.oFL2Value = 0; hw.oFL3Value = 0; hw.oFL4Value = 0; hw.oFL5Value = 0; hw.oFL6Value = 0;
                design.FloorHeatingModel.TotalLoadOfHeating = 0;
            }
            UpdateHRTotalLoadOfHeating();
        }

        private void ReloadHRWaterTanks(HRWaterSystemDesign design)
        {
            HRHotWater hw = design.HRHotWaterModel;
            // The six selections are captured before HRGetWaterTanks clears the collection they
            // came from.
            WaterTank[] selected = { hw.WaterTank1Model, hw.WaterTank2Model, hw.WaterTank3Model, hw.WaterTank4Model, hw.WaterTank5Model, hw.WaterTank6Model };
            HRGetWaterTanks();
            // Each old selection is replaced by the tank in the new list with the same
            // m_UnitModel; an empty slot or a model no longer offered becomes null. For example,
            // slot 1 "X" still offered maps to the new X object, while slot 2 "Y" no longer
            // offered becomes null.
            Func<WaterTank, WaterTank> find = tank => tank == null ? null : hw.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == tank.m_UnitModel);
            hw.WaterTank1Model = find(selected[0]); hw.WaterTank2Model = find(selected[1]); hw.WaterTank3Model = find(selected[2]);
            hw.WaterTank4Model = find(selected[3]); hw.WaterTank5Model = find(selected[4]); hw.WaterTank6Model = find(selected[5]);
        }

        /// <summary>
        /// 当前方案室外机可接的热水箱数量（-1：没有该机型的限制）
        /// </summary>
        public int GetWaterTankCountByOutdoorDesign()
        {
            return waterHelper.GetWaterTankCountLimit(CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName);
        }

        /// <summary>
        /// 当前显示系统的室外机可接的热水箱数量
        /// </summary>
        public int GetWaterTankCountByOutdoorShow()
        {
            return waterHelper.GetWaterTankCountLimit(CurrentOutdoorShow.OutdoorBaseInfoModel.JalsatoOutdoorName);
        }

        /// <summary>
        /// 当前方案热回收室外机可接的热水箱数量：按机型，没有时按各基本单元能力之和
        /// </summary>
        public int GetHRWaterTankCountByOutdoorDesign()
        {
            // Sums the CalcValue of the design's basic units, so units of 10 and 12 give 22; with
            // no basic units the sum is zero. The total is passed along with the model name.
            Energy totalCapa = new Energy();
            foreach (BasicUnit item in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
            {
                totalCapa.CalcValue += item.m_douUnitCapa.CalcValue;
            }
            return waterHelper.GetHRWaterTankCountLimit(totalCapa, CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName);
        }

        /// <summary>
        /// 检测地暖设计是否符合要求（与 CheckHRFloorHeatingSatifyDesign 相同的规则，作用于普通热水系统）
        /// </summary>
        public bool CheckFloorHeatingSatifyDesign(Mes mes = null)
        {
            // A caller passing no Mes gets a local one, so the messages are not returned to that
            // caller.
            if (mes == null) mes = new Mes();
            bool result = true;
            if (CurrentOutdoorDesign.WaterSystemDesignModel.IsSelectedFloorHeating)
            {
                double totalLoad = CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating;
                // When floor heating is selected, a zero total load adds Error024 and fails before
                // the outdoor-unit check. Otherwise the result comes from CheckHeatingSelection,
                // which receives the model, the load and mes. When floor heating is off the method
                // returns true.
                if (totalLoad == 0)
                {
                    //地暖负荷不能为0
                    mes.Add(MesType.Error, "Error024");
                    return false;
                }
                result = hotWaterSelectHelper.CheckHeatingSelection(CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName, totalLoad, mes);
            }
            return result;
        }

        #endregion
    }
}
