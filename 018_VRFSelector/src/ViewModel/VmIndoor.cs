/*
 * Drives the indoor unit page. It loads the indoor series for the current area and frequency,
 * narrows them by refrigerant and selector type, and mirrors the project's indoor units as rows in
 * AllIndoorUnitCollection, which RefleshDataGrid splits into normal, fresh air and AHU KIT lists.
 * Input on CurrentSelectIndoor flows through CreateDgnContext and SelectIndoorUnit into
 * CreateSystemIDU. AddToProject adds the result, or EditIndoorUnitCollection copies it onto an
 * existing unit. Each project change is mirrored in AllIndoorUnitCollection, and the split lists
 * follow only after RefleshDataGrid. Canvas units also wait in m_WaitingIDUs until
 * ClearWaitingIDUs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.Project;
using VRFSelectionLogic;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Manager;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.IndoorModel;
using BaseIndoor = VRFSelector.Model.BaseIndoor;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 室内机 ViewModel：当前编辑的室内机、项目室内机列表（普通/新风/AHU KIT）、可选系列，
    /// 以及按设计工况与负荷选型后加入、编辑、复制、删除项目室内机
    /// </summary>
    [Serializable]
    public class VmIndoor : BaseViewModel
    {
        private Project project;
        private DBIDUSeriesHelper iduSeriesHelper;
        /// <summary>
        /// Series lists keyed by series flag, read once in the constructor; SelectIndoorUnit and
        /// ReLoadBaseIDUSeriesIndoorName look them up by BaseIDUSeries.SeriesFlag.
        /// </summary>
        private Dictionary<string, List<IDUSeries>> dicIDUSeries;
        private IndoorSelectionLogic indoorLogic;
        private IDUSelectHelper iduSelectHelper;
        /// <summary>
        /// Rows remembered by CanvasCopyIndoorTempData; they become new units only when
        /// CanvasCopyIDUToProject runs.
        /// </summary>
        private List<BaseIndoor> canvasCopyTemp = new List<BaseIndoor>();

        public VmIndoor()
        {
            project = PageConst.ProjectHelper.GetCurrProject();
            iduSeriesHelper = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();
            indoorLogic = new IndoorSelectionLogic(dicIDUSeries);
            iduSelectHelper = IDUSelectHelper.GetInstance();
            vmIdrDgnCnd = VmIdrDgnCnd.GetInstance();
            // Selector type and refrigerant must be set before GetIndoorSeries, which filters by
            // both. Every collection must exist before the last two calls, which clear and fill
            // them.
            m_SelectorType = project.m_SelectorType;
            m_RefrigerantType = PageConst.CurrentRefrigerantType;
            CurrentSelectIndoor = new Indoor();
            AllIndoorUnitCollection = new ObservableCollection<BaseIndoor>();
            NormalIndoorUnitCollection = new ObservableCollection<BaseIndoor>();
            FreshAirIndoorUnitCollection = new ObservableCollection<BaseIndoor>();
            AhuKitIndoorUnitCollection = new ObservableCollection<BaseIndoor>();
            IndoorUnitSeriesCollection = new ObservableCollection<BaseIDUSeries>();
            IndoorUnitSeriesAllowCollection = new ObservableCollection<BaseIDUSeries>();
            DgNormalIndoorUnit = new ObservableCollection<DataGridColumnModel>();
            DgFreshAir = new ObservableCollection<DataGridColumnModel>();
            DgAhuKit = new ObservableCollection<DataGridColumnModel>();
            m_WaitingIDUs = new ObservableCollection<SystemIDU>();
            GetIndoorSeries(m_RefrigerantType);
            UpdateAllIndoorUnitCollection();
        }

        #region 属性

        private Indoor currentSelectIndoor;
        /// <summary>
        /// 当前编辑的室内机
        /// </summary>
        public Indoor CurrentSelectIndoor
        {
            get { return currentSelectIndoor; }
            set { UpdateProperty(ref currentSelectIndoor, value, "CurrentSelectIndoor"); }
        }

        /// <summary>
        /// 编辑的项目室内机 Id 及其所在系统
        /// </summary>
        public Guid CurrentSelectIndoorId { get; set; }

        public Guid CurrentSelectIndoorSysId { get; set; }

        private SelectorType selectorType;
        public SelectorType m_SelectorType
        {
            get { return selectorType; }
            set { UpdateProperty(ref selectorType, value); }
        }

        private RefrigerantType refrigerantType;
        public RefrigerantType m_RefrigerantType
        {
            get { return refrigerantType; }
            set { UpdateProperty(ref refrigerantType, value); }
        }

        public VmIdrDgnCnd vmIdrDgnCnd { get; set; }

        /// <summary>
        /// 项目全部室内机及按系列类型分开的列表
        /// </summary>
        public ObservableCollection<BaseIndoor> AllIndoorUnitCollection { get; set; }

        public ObservableCollection<BaseIndoor> NormalIndoorUnitCollection { get; set; }

        public ObservableCollection<BaseIndoor> FreshAirIndoorUnitCollection { get; set; }

        public ObservableCollection<BaseIndoor> AhuKitIndoorUnitCollection { get; set; }

        /// <summary>
        /// 当前冷媒、选型类型下的全部系列，以及当前可选的系列
        /// </summary>
        public ObservableCollection<BaseIDUSeries> IndoorUnitSeriesCollection { get; set; }

        public ObservableCollection<BaseIDUSeries> IndoorUnitSeriesAllowCollection { get; set; }

        public ObservableCollection<DataGridColumnModel> DgNormalIndoorUnit { get; set; }

        public ObservableCollection<DataGridColumnModel> DgFreshAir { get; set; }

        public ObservableCollection<DataGridColumnModel> DgAhuKit { get; set; }

        /// <summary>
        /// 画布上新建、等待放置的室内机
        /// </summary>
        public ObservableCollection<SystemIDU> m_WaitingIDUs { get; set; }

        /// <summary>
        /// IsWait and IsBatchAddend are set by AddToProject and reset, together with the waiting
        /// list, by ClearWaitingIDUs.
        /// </summary>
        public bool IsWait { get; set; }

        public bool IsBatchAddend { get; set; }

        #endregion

        #region 系列

        /// <summary>
        /// 读入该冷媒下当前选型类型的全部内机系列（按显示顺序）
        /// </summary>
        public void GetIndoorSeries(RefrigerantType refrigerantType)
        {
            // Cleared and refilled in place rather than replaced, so references already held to
            // this collection stay valid.
            IndoorUnitSeriesCollection.Clear();
            List<BaseIDUSeries> list = new List<BaseIDUSeries>();
            foreach (string key in dicIDUSeries.Keys)
            {
                // Keys that do not match the refrigerant and selector type, and keys for which no
                // series object comes back, are skipped.
                if (!indoorLogic.MatchSelectorType(key, refrigerantType, m_SelectorType))
                    continue;
                BaseIDUSeries series = indoorLogic.GetIndoorSeriesByKey(key, refrigerantType, m_SelectorType);
                if (series != null)
                    list.Add(series);
            }
            // OrderBy is stable, so series with equal DisplayOrder keep the order in which the
            // keys were read.
            foreach (BaseIDUSeries series in list.OrderBy(item => item.DisplayOrder))
            {
                IndoorUnitSeriesCollection.Add(series);
            }
        }

        /// <summary>
        /// Umatch/屋顶机：可配该外机类型、支持该电源、属于该室内机类型的系列（参数为空时不按该项筛选）
        /// </summary>
        public ObservableCollection<BaseIDUSeries> GetIndoorSeries(string outdoorType, string power, string indoorType)
        {
            ObservableCollection<BaseIDUSeries> result = new ObservableCollection<BaseIDUSeries>();
            foreach (BaseIDUSeries series in IndoorUnitSeriesCollection)
            {
                // Each non-empty filter must hold. For power, a series with an empty PowerList
                // passes. An entry also matches when its text with '/' replaced by '~' equals the
                // given power, so both spellings are accepted.
                if (!string.IsNullOrEmpty(outdoorType) && series.OduType.ToString() != outdoorType)
                    continue;
                if (!string.IsNullOrEmpty(power) && series.PowerList.Count > 0 && !series.PowerList.Any(es => es.ToString() == power || es.ToString().Replace("/", "~") == power))
                    continue;
                if (!string.IsNullOrEmpty(indoorType) && series.IduType.ToString() != indoorType)
                    continue;
                result.Add(series);
            }
            return result;
        }

        /// <summary>
        /// 可选系列：新建时为全部，编辑时只能在同一系列类型（普通/新风/AHU KIT）内改
        /// </summary>
        public void InitAllowCollectionIDUSerice(bool isEdit)
        {
            IndoorUnitSeriesAllowCollection.Clear();
            BaseIDUSeries current = CurrentSelectIndoor.IduSeries;
            foreach (BaseIDUSeries series in IndoorUnitSeriesCollection)
            {
                // When not editing, or when the unit has no series yet, every series is allowed.
                // Otherwise only series of the same IndoorSeriesType are allowed, so an edited
                // normal unit cannot become a fresh air or AHU KIT unit.
                if (!isEdit || current == null || series.IndoorSeriesType == current.IndoorSeriesType)
                    IndoorUnitSeriesAllowCollection.Add(series);
            }
            // The indoor holds this same collection object, so the next call's Clear also empties
            // what the indoor refers to until the list is refilled.
            CurrentSelectIndoor.IndoorSeriesCollection = IndoorUnitSeriesAllowCollection;
            // The current series is kept by matching SeriesFlag and replaced by the allowed
            // collection's own object. If its flag is not allowed, the first allowed series is
            // taken, or null when none is allowed.
            if (current == null || !IndoorUnitSeriesAllowCollection.Any(item => item.SeriesFlag == current.SeriesFlag))
            {
                CurrentSelectIndoor.IduSeries = IndoorUnitSeriesAllowCollection.FirstOrDefault();
            }
            else
            {
                CurrentSelectIndoor.IduSeries = IndoorUnitSeriesAllowCollection.First(item => item.SeriesFlag == current.SeriesFlag);
            }
        }

        /// <summary>
        /// 语言切换后重新取系列名称
        /// </summary>
        public void ReLoadBaseIDUSeriesIndoorName()
        {
            foreach (BaseIDUSeries series in IndoorUnitSeriesCollection)
            {
                List<IDUSeries> list;
                // The series name of the first IDUSeries entry is used as the language key; series
                // whose flag is missing or whose list is empty keep their old name.
                if (dicIDUSeries.TryGetValue(series.SeriesFlag, out list) && list.Count > 0)
                    series.IndoorName = LanguageHelper.GetControlLanguage(list[0].m_strSeriesName);
            }
        }

        /// <summary>
        /// 当前室内机的系列类型
        /// </summary>
        public IndoorSeriesTypeEnum IduType()
        {
            return CurrentSelectIndoor.IduSeries == null ? IndoorSeriesTypeEnum.NormalIndoorUnit : CurrentSelectIndoor.IduSeries.IndoorSeriesType;
        }

        /// <summary>
        /// 输入改变后按当前工况与负荷预选型号（手动选型时保留所选型号）
        /// </summary>
        public void UpdateIndoorSeries(string propertyName, bool isCanvas)
        {
            // Changes to model, name or remark do not affect selection, so they skip reselection.
            if (propertyName == "ModelName" || propertyName == "IndoorModel" || propertyName == "Name" || propertyName == "Remark")
                return;
            // A manually selected unit keeps its chosen model, and without a series nothing can be
            // selected.
            if (CurrentSelectIndoor.IduSeries == null || CurrentSelectIndoor.IsManualSelection)
                return;
            // Tips from this preview selection go into a throwaway Mes; when no model fits,
            // ModelName is cleared.
            BaseIDUInfo info = SelectIndoorUnit(CurrentSelectIndoor, CreateDgnContext(CurrentSelectIndoor), new Mes());
            CurrentSelectIndoor.ModelName = info == null ? string.Empty : info.m_strModelCustomer;
        }

        /// <summary>
        /// Umatch：系列只留下支持所选电源的，再预选型号
        /// </summary>
        public void UpdateUmatchIndoorSeries(string propertyName, string power)
        {
            FilterSeriesByPower(power);
            UpdateIndoorSeries(propertyName, false);
        }

        /// <summary>
        /// 屋顶机：系列只留下支持所选电源的，再预选型号
        /// </summary>
        public void UpdateRoofTopSeries(string propertyName, string power)
        {
            FilterSeriesByPower(power);
            UpdateIndoorSeries(propertyName, false);
        }

        private void FilterSeriesByPower(string power)
        {
            if (string.IsNullOrEmpty(power))
                return;
            // Filters the whole series collection by power only, with no outdoor or indoor type
            // filter; an empty power has already returned and leaves the indoor's list as it was.
            ObservableCollection<BaseIDUSeries> list = GetIndoorSeries(null, power, null);
            CurrentSelectIndoor.IndoorSeriesCollection = list;
            // The current series survives only if it is still in the filtered list; otherwise the
            // first one is taken, or null when no series supports the power.
            if (CurrentSelectIndoor.IduSeries == null || !list.Contains(CurrentSelectIndoor.IduSeries))
                CurrentSelectIndoor.IduSeries = list.FirstOrDefault();
        }

        /// <summary>
        /// 页面所列系列可选的电源
        /// </summary>
        public ObservableCollection<string> GetElectricSource()
        {
            ObservableCollection<string> result = new ObservableCollection<string>();
            // Each power text appears once, in order of first appearance across the series in
            // display order.
            foreach (ElectricSource es in IndoorUnitSeriesCollection.SelectMany(item => item.PowerList))
            {
                string text = es.ToString();
                if (!result.Contains(text))
                    result.Add(text);
            }
            return result;
        }

        /// <summary>
        /// 可选的室外机功能类型（各系列可配外机类型）
        /// </summary>
        public ObservableCollection<OduType> GetOutdoorType()
        {
            ObservableCollection<OduType> result = new ObservableCollection<OduType>();
            // Distinct keeps one entry per outdoor function type, in order of first appearance.
            foreach (FuncType type in IndoorUnitSeriesCollection.Select(item => item.OduType).Distinct())
            {
                result.Add(new OduType { Name = type.ToString(), NameLang = LanguageHelper.GetControlLanguage(type.ToString()) });
            }
            return result;
        }

        /// <summary>
        /// 可选的室内机类型：可配该外机类型、支持该电源的系列的内机类型
        /// </summary>
        public ObservableCollection<IduType> GetIndoorType(string outdoorType, string power)
        {
            ObservableCollection<IduType> result = new ObservableCollection<IduType>();
            foreach (BaseIDUSeries series in GetIndoorSeries(outdoorType, power, null))
            {
                string name = series.IduType.ToString();
                // Indoor types are de-duplicated by name, so several series of one type yield a
                // single entry.
                if (!result.Any(item => item.Name == name))
                    result.Add(new IduType { Name = name, NameLang = LanguageHelper.GetControlLanguage(name) });
            }
            return result;
        }

        /// <summary>
        /// 该系列可配的室外机类型
        /// </summary>
        public OduType GetOduType(string seriesFlag)
        {
            // An unknown flag gives an OduType whose Name is empty.
            BaseIDUSeries series = IndoorUnitSeriesCollection.FirstOrDefault(item => item.SeriesFlag == seriesFlag);
            string name = series == null ? string.Empty : series.OduType.ToString();
            return new OduType { Name = name, NameLang = LanguageHelper.GetControlLanguage(name) };
        }

        #endregion

        #region 设计工况

        /// <summary>
        /// 把所选的室内设计工况填入当前室内机
        /// </summary>
        public void SetIdrDgnCnd(IdrDgnCnd idrDgnCnd)
        {
            if (idrDgnCnd == null) return;
            // Cooling takes both wet and dry bulb; heating takes only the dry bulb.
            CurrentSelectIndoor.WetBulb = idrDgnCnd.m_WB_C;
            CurrentSelectIndoor.DryBulb = idrDgnCnd.m_DB_C;
            CurrentSelectIndoor.HeatDryBulb = idrDgnCnd.m_DB_H;
        }

        #endregion

        #region 项目室内机列表

        /// <summary>
        /// 由项目重建全部室内机列表及各分类列表
        /// </summary>
        public void UpdateAllIndoorUnitCollection()
        {
            // Rows are rebuilt from the project on every call, so rows of removed units disappear
            // and changes made elsewhere in the project show up.
            AllIndoorUnitCollection.Clear();
            foreach (SystemIDU idu in project.GetTotalProjectIDU())
            {
                AllIndoorUnitCollection.Add(indoorLogic.GetBaseIndoor(idu));
            }
            RefleshDataGrid();
        }

        public void UpdataAllIndoorUnitCollection()
        {
            UpdateAllIndoorUnitCollection();
        }

        /// <summary>
        /// 按系列类型、选型类型和冷媒刷新普通/新风/AHU KIT 列表
        /// </summary>
        public void RefleshDataGrid()
        {
            // Each call passes the full row list and one target list with its series type, plus
            // the current refrigerant and selector type.
            IndoorManager.UpdateIndoorUnitCollection(AllIndoorUnitCollection, NormalIndoorUnitCollection, IndoorSeriesTypeEnum.NormalIndoorUnit, m_RefrigerantType, m_SelectorType);
            IndoorManager.UpdateIndoorUnitCollection(AllIndoorUnitCollection, FreshAirIndoorUnitCollection, IndoorSeriesTypeEnum.FreshAir, m_RefrigerantType, m_SelectorType);
            IndoorManager.UpdateIndoorUnitCollection(AllIndoorUnitCollection, AhuKitIndoorUnitCollection, IndoorSeriesTypeEnum.AhuKit, m_RefrigerantType, m_SelectorType);
        }

        public BaseIndoor GetIDU(Guid iduGuid)
        {
            // Returns null when no row has that Id.
            return AllIndoorUnitCollection.FirstOrDefault(item => item.Id == iduGuid);
        }

        /// <summary>
        /// 当前编辑的项目室内机
        /// </summary>
        public SystemIDU GetSystemIDU()
        {
            return GetSystemIDU(CurrentSelectIndoorId);
        }

        public SystemIDU GetSystemIDU(Guid iduGuid)
        {
            // Searches all project units on each call and returns null when the Id is not found.
            return project.GetTotalProjectIDU().FirstOrDefault(item => item.m_GuidSelf == iduGuid);
        }

        /// <summary>
        /// 编辑已有室内机（调用方已把它的界面数据放进 CurrentSelectIndoor）：手动选型的室内机选中原型号
        /// </summary>
        public void SetManualSelection(Guid iduGuid)
        {
            SystemIDU idu = GetSystemIDU(iduGuid);
            // Only a unit whose stored context says it was manually selected, with both info and
            // context present, is changed; for any other unit CurrentSelectIndoor stays as the
            // caller set it.
            if (idu == null || idu.m_IDUInfo == null || idu.m_IDUDgnContext == null || !idu.m_IDUDgnContext.m_IsManualSelected)
                return;
            CurrentSelectIndoor.IsManualSelection = true;
            CurrentSelectIndoor.ModelName = idu.m_IDUInfo.m_strModelCustomer;
            // The model Id stored here is what SelectIndoorUnit later uses to find this model
            // again in the series list.
            CurrentSelectIndoor.IndoorModel = new IndoorInfo { Id = idu.m_IDUInfo.m_GuidSelf, ModelName = idu.m_IDUInfo.m_strModelCustomer, SeriesFlag = idu.m_IDUInfo.m_strSeriesFlag };
        }

        /// <summary>
        /// 名称是否已被其他室内机使用
        /// </summary>
        public bool IsNameExcite(string name)
        {
            // Exact, case-sensitive comparison; the unit with CurrentSelectIndoorId is skipped so
            // that a unit may keep its own name.
            return project.GetTotalProjectIDU().Any(item => item.m_IDUName == name && item.m_GuidSelf != CurrentSelectIndoorId);
        }

        /// <summary>
        /// 数量输入是否只含数字（true 为合法）
        /// </summary>
        public bool IllegalChar(string text)
        {
            // True only for a non-empty string of ASCII digits: '12' and '007' pass, while '',
            // '-1' and '1.5' fail. There is no length or range limit.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, "^[0-9]+$");
        }

        /// <summary>
        /// 新室内机名称：自定义名称时用输入的名称，否则为 "IDU" 加项目中未用过的最小序号
        /// </summary>
        public string CreateIndName(bool nameFlag = false)
        {
            // With nameFlag set, a non-empty typed name is used as it is, even if another unit
            // already has it.
            if (nameFlag && !string.IsNullOrEmpty(CurrentSelectIndoor.Name))
                return CurrentSelectIndoor.Name;
            // Example: with IDU1, IDU2 and IDU4 in the project the loop stops at 3 and returns
            // IDU3; names are compared case-sensitively.
            HashSet<string> names = new HashSet<string>(project.GetTotalProjectIDU().Select(item => item.m_IDUName));
            int index = 1;
            while (names.Contains("IDU" + index))
                index++;
            return "IDU" + index;
        }

        #endregion

        #region 选型、加入、编辑、删除

        /// <summary>
        /// 当前室内机的设计上下文：新风机为新风量与静压，其余为冷/热/显热负荷与静压
        /// </summary>
        private BaseIDUDgnContext CreateDgnContext(Indoor indoor)
        {
            BaseIDUDgnContext context;
            // Fresh air series select on air volume and static pressure. Every other series, and a
            // unit with no series, select on cooling, heating and sensible load.
            if (indoor.IduSeries != null && indoor.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir)
            {
                context = new FreshAirDgnContex
                {
                    m_douWindLoad = new WindVol { UIValue = indoor.FreshAir },
                    m_douDgnPressure = new Pressure { UIValue = indoor.StaticPressure }
                };
            }
            else
            {
                context = new NormalIDUDgnContext
                {
                    m_douCoolingLoad = new Energy { UIValue_Capa = indoor.Cooling },
                    m_douHeatingLoad = new Energy { UIValue_Capa = indoor.Heating },
                    m_douSensibleLoad = new Energy { UIValue_Capa = indoor.Sensible },
                    m_douDgnPressure = new Pressure { UIValue = indoor.StaticPressure }
                };
            }
            dgnCondition_C cool = new dgnCondition_C();
            cool.Indoor_WB = new Temperature { UIValue = indoor.WetBulb };
            cool.Indoor_DB = new Temperature { UIValue = indoor.DryBulb };
            // Outdoor temperatures are filled only when a design condition is chosen; otherwise
            // they stay as the new condition objects leave them.
            if (indoor.CoolingDesignCondition != null)
                cool.Outdoor_DB = new Temperature { UIValue = indoor.CoolingDesignCondition.OutdoorDryBulb };
            dgnCondition_H heat = new dgnCondition_H();
            heat.Indoor_DB = new Temperature { UIValue = indoor.HeatDryBulb };
            if (indoor.HeatingDesignCondition != null)
            {
                heat.Outdoor_WB = new Temperature { UIValue = indoor.HeatingDesignCondition.OutdoorWebBulb };
                heat.Outdoor_DB = new Temperature { UIValue = indoor.HeatingDesignCondition.OutdoorDryBulb };
            }
            context.m_dgnCondition_C = cool;
            context.m_dgnCondition_H = heat;
            context.m_strSeriesFlag = indoor.IduSeries == null ? null : indoor.IduSeries.SeriesFlag;
            context.m_IsManualSelected = indoor.IsManualSelection;
            context.m_IsAboveOdu = indoor.IsAboveOdu;
            // The drop is stored as a magnitude, so -5 becomes 5; m_IsAboveOdu carries the
            // direction.
            context.m_douFailToODU = new Length { UIValue = Math.Abs(indoor.DropFromOdu) };
            context.m_SensibleVisible = indoor.SensibleIsVisible;
            context.m_IsincludeGateWay = indoor.m_IsIncludeGateWay;
            context.m_IsSelectEXV = indoor.m_IsSelectEXV;
            context.m_RefrigerantSelected = indoor.m_RefrigerantSelected;
            context.m_AhuType = indoor.AhuType;
            context.m_UmatchWindLevel = indoor.WindLevelind;
            return context;
        }

        /// <summary>
        /// 选型：手动选型时取所选型号并按工况算实际能力，否则按负荷自动选
        /// </summary>
        private BaseIDUInfo SelectIndoorUnit(Indoor indoor, BaseIDUDgnContext context, Mes mes)
        {
            List<IDUSeries> seriesList;
            // No series, or a flag missing from the dictionary, means no selection and a null
            // result.
            if (indoor.IduSeries == null || !dicIDUSeries.TryGetValue(indoor.IduSeries.SeriesFlag, out seriesList))
                return null;
            if (indoor.IsManualSelection && indoor.IndoorModel != null)
            {
                // The chosen model is found by Id among all entries of that flag's series list; if
                // it is not there, the result is null.
                BaseIDUInfo manual = seriesList.SelectMany(item => item.m_ltIDU).FirstOrDefault(item => item.m_GuidSelf == indoor.IndoorModel.Id);
                return manual == null ? null : iduSelectHelper.SelectUnit(seriesList, manual, context);
            }
            // Automatic selection uses the project's calculation setting and reports its reasons
            // through mes.
            return iduSelectHelper.SelectUnit(project.m_ProjectContext.m_CalcSetting, seriesList, context, mes, indoor.IduSeries.m_SelectorType);
        }

        /// <summary>
        /// 由当前室内机建立项目室内机（选型结果、设计上下文、名称、备注、提示信息）
        /// </summary>
        private SystemIDU CreateSystemIDU(bool nameFlag, AHU ahu)
        {
            Indoor indoor = CurrentSelectIndoor;
            BaseIDUDgnContext context = CreateDgnContext(indoor);
            if (ahu != null)
                context.m_AHU = ahu;
            Mes mes = new Mes();
            BaseIDUInfo info = SelectIndoorUnit(indoor, context, mes);
            // A null result or an empty model stops here before the project is touched. The
            // message is the first tip's language key, or a fixed key when there is no tip.
            // Because a missing series already gives a null result, IduSeries is known to be set
            // below.
            if (info == null || string.IsNullOrEmpty(info.m_strModel))
                throw new Exception(mes.m_Tips.Count > 0 ? mes.m_Tips[0].m_LangKey : "W30035");
            SystemIDU idu = new SystemIDU();
            // Each call makes a fresh Id; EditIndoorUnitCollection discards it and keeps the old
            // unit's Id.
            idu.m_GuidSelf = Guid.NewGuid();
            idu.m_IDUName = CreateIndName(nameFlag);
            idu.m_Remark = indoor.Remark;
            idu.m_SelectorType = indoor.IduSeries.m_SelectorType;
            idu.m_IDUInfo = info;
            idu.m_IDUDgnContext = context;
            idu.m_Mes = mes;
            // Room context and the outdoor and indoor types are copied only when set; otherwise
            // those fields stay as SystemIDU creates them.
            if (indoor.RoomContext != null)
                idu.m_RoomContext = indoor.RoomContext;
            if (indoor.OutdoorType != null)
                idu.OutdoorType = indoor.OutdoorType.Name;
            if (indoor.IndoorType != null)
                idu.IndoorType = indoor.IndoorType.Name;
            idu.Power = indoor.Power;
            return idu;
        }

        private void AddToProject(SystemIDU idu, bool isLastCreate, bool isCanvas)
        {
            // The unit enters the project first, then becomes the current unit, then gets its row.
            // The split lists are refreshed only for the last unit of a batch, so callers adding
            // many units pass isLastCreate only on the final one.
            project.AddIDU_ToProject(idu);
            CurrentSelectIndoorId = idu.m_GuidSelf;
            if (isCanvas)
            {
                // Canvas units are queued for placement, and IsWait marks that the queue has
                // content.
                IsWait = true;
                m_WaitingIDUs.Add(idu);
            }
            AllIndoorUnitCollection.Add(indoorLogic.GetBaseIndoor(idu));
            if (isLastCreate)
            {
                IsBatchAddend = true;
                RefleshDataGrid();
            }
        }

        /// <summary>
        /// 按当前室内机选型并加入项目（画布上新建时同时放入等待放置列表）
        /// </summary>
        public void AddIndoorUnitCollection(bool nameFlag, bool isLastCreate, bool isCanvas)
        {
            // A selection error from CreateSystemIDU reaches the caller with nothing added.
            AddToProject(CreateSystemIDU(nameFlag, null), isLastCreate, isCanvas);
        }

        public void AddUmatchIndoorUnitCollection(bool nameFlag, bool isLastCreate)
        {
            AddToProject(CreateSystemIDU(nameFlag, null), isLastCreate, false);
        }

        public void AddRoofTopIndoorUnitCollection(bool nameFlag, bool isLastCreate)
        {
            AddToProject(CreateSystemIDU(nameFlag, null), isLastCreate, false);
        }

        /// <summary>
        /// 由 AHU 选型软件导出的参数建立 AHU KIT 室内机：负荷取导出的冷/热量与新风量，名称取机组名称
        /// </summary>
        public void AddAHUIndoorUnitCollection(bool nameFlag, bool isLastCreate, AHUSelectorPlatform.Model.ExportParameter exportParameter)
        {
            AHU ahu = new AHU();
            // Copies each export property onto the writable AHU property of the same name. An int
            // copied onto a bool becomes true for any non-zero value, so 2 gives true and 0 gives
            // false. Other values are set as they are, so a same-named property of another type
            // makes SetValue throw.
            foreach (var source in exportParameter.GetType().GetProperties())
            {
                var target = typeof(AHU).GetProperty(source.Name);
                if (target == null || !target.CanWrite)
                    continue;
                object value = source.GetValue(exportParameter, null);
                target.SetValue(ahu, target.PropertyType == typeof(bool) && value is int ? (object)((int)value != 0) : value, null);
            }
            ahu.IsImport = true;
            ahu.AHUGuid = Guid.NewGuid();
            // These values stay on CurrentSelectIndoor even if the selection below throws.
            CurrentSelectIndoor.Cooling = exportParameter.CoolingCapacity;
            CurrentSelectIndoor.Heating = exportParameter.HeatingCapacity;
            CurrentSelectIndoor.FreshAir = exportParameter.FreshAirVolume;
            if (!string.IsNullOrEmpty(exportParameter.UnitName))
                CurrentSelectIndoor.Name = exportParameter.UnitName;
            // A non-empty unit name forces nameFlag, so CreateIndName returns the exported name.
            AddToProject(CreateSystemIDU(nameFlag || !string.IsNullOrEmpty(exportParameter.UnitName), ahu), isLastCreate, false);
        }

        /// <summary>
        /// 按当前室内机重新选型并写回正在编辑的项目室内机（保留 Id、所在系统、房间与画布数据）
        /// </summary>
        public void EditIndoorUnitCollection(bool isCanvas = false)
        {
            SystemIDU old = GetSystemIDU();
            if (old == null) return;
            // The old AHU data is carried into the new context. If selection throws here, the old
            // unit is unchanged, because nothing is copied until CreateSystemIDU returns.
            SystemIDU edited = CreateSystemIDU(true, old.m_IDUDgnContext == null ? null : old.m_IDUDgnContext.m_AHU);
            // An empty typed name keeps the old name rather than the one CreateSystemIDU
            // generated.
            old.m_IDUName = string.IsNullOrEmpty(CurrentSelectIndoor.Name) ? old.m_IDUName : CurrentSelectIndoor.Name;
            // Only the fields below are copied; Id, system link, room context and device data stay
            // those of the old unit.
            old.m_Remark = edited.m_Remark;
            old.m_SelectorType = edited.m_SelectorType;
            old.m_IDUInfo = edited.m_IDUInfo;
            old.m_IDUDgnContext = edited.m_IDUDgnContext;
            old.m_Mes = edited.m_Mes;
            old.OutdoorType = edited.OutdoorType;
            old.IndoorType = edited.IndoorType;
            old.Power = edited.Power;
            ResetIndoorUnitCollection(old);
        }

        /// <summary>
        /// 一个项目室内机改变后更新其列表行
        /// </summary>
        public void ResetIndoorUnitCollection(SystemIDU systemIDU)
        {
            if (systemIDU == null) return;
            BaseIndoor row = indoorLogic.GetBaseIndoor(systemIDU);
            // Replacing by index keeps the row in its position; a unit without a row is appended.
            BaseIndoor old = AllIndoorUnitCollection.FirstOrDefault(item => item.Id == systemIDU.m_GuidSelf);
            if (old != null)
                AllIndoorUnitCollection[AllIndoorUnitCollection.IndexOf(old)] = row;
            else
                AllIndoorUnitCollection.Add(row);
            RefleshDataGrid();
        }

        /// <summary>
        /// 从项目删除室内机
        /// </summary>
        public void DeleteIndoorUnitCollection(Guid iduGuid)
        {
            // The project and the row list are updated separately, so a unit missing from one is
            // still removed from the other.
            SystemIDU idu = GetSystemIDU(iduGuid);
            if (idu != null)
                project.DelIDU_FromProject(idu);
            BaseIndoor row = GetIDU(iduGuid);
            if (row != null)
                AllIndoorUnitCollection.Remove(row);
            RefleshDataGrid();
        }

        /// <summary>
        /// 复制室内机：每个复制品取新 Id、新名称，未连接系统；isCanvas 时放入等待放置列表
        /// </summary>
        public void CopyIndoor(List<BaseIndoor> indoors, bool isCanvas, bool isLastCreate)
        {
            foreach (BaseIndoor item in indoors)
            {
                SystemIDU source = GetSystemIDU(item.Id);
                if (source == null) continue;
                // Each copy is a deep copy of the project unit, not of the row; rows whose unit no
                // longer exists are skipped.
                SystemIDU copy = VRFHelper.DeepCopy<SystemIDU>(source);
                copy.m_GuidSelf = Guid.NewGuid();
                copy.m_Guid_Sys = Guid.Empty;
                // Each copy is added before the next name is made, so successive copies get
                // successive free numbers: with IDU1 to IDU4 taken, they get IDU5 and IDU6.
                copy.m_IDUName = CreateIndName();
                copy.m_RoomContext = new RoomContext();
                copy.m_DeviceData = null;
                // isLastCreate is passed as false here, so the split lists are refreshed at most
                // once, after the loop.
                AddToProject(copy, false, isCanvas);
            }
            if (isLastCreate)
                RefleshDataGrid();
        }

        /// <summary>
        /// 画布复制：先记下要复制的室内机，粘贴时由 CanvasCopyIDUToProject 加入项目
        /// </summary>
        public void CanvasCopyIndoorTempData(List<BaseIndoor> indoors)
        {
            // The list is copied, so later changes to the caller's list have no effect, but the
            // rows themselves are shared; units deleted before the paste are skipped by
            // CopyIndoor.
            canvasCopyTemp = new List<BaseIndoor>(indoors);
        }

        public void CanvasCopyIDUToProject()
        {
            // Each paste makes a new set of copies and queues them on the canvas.
            CopyIndoor(canvasCopyTemp, true, true);
        }

        public void ClearWaitingIDUs()
        {
            m_WaitingIDUs.Clear();
            IsWait = false;
            IsBatchAddend = false;
        }

        public int GetWaitingIUDsLastIndex()
        {
            // Returns -1 when nothing is waiting.
            return m_WaitingIDUs.Count - 1;
        }

        #endregion
    }
}
