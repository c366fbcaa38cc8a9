/*
 * Holds the state for building and editing one VRF outdoor-unit system. It loads the outdoor and
 * indoor series for the current area and frequency, along with the project's indoor units and
 * systems, and exposes the design being edited through CurrentOutdoorDesign. Before a design is
 * saved, CheckBeforeConfirm, CheckUmatchConfirm or CheckRoofTopConfirm turn the connected indoor
 * units into IDU info and pick a series list by the design's series flag. They then run selection
 * checks that add errors to a Mes collection and return false if any check fails. SetProjectSystem
 * writes the result back into the project under CurrentSelectOutdoorId, and the naming helpers
 * create the next "VRF n" name and catch duplicate names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using VRFCommon;
using VRFCommon.Units.Enum;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject;
using VRFProject.Project;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFSelectionLogic;
using VRFSelectionLogic.Enum;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.OutdoorModel;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public partial class VmOutdoor : BaseViewModel
    {
        private Project project;
        private VRFDataBase.DBIDUSeriesHelper iduSeriesHelper;
        private VRFDataBase.DBODUSeriesHelper oduSeriesHelper;
        private DBHotWaterHelper waterHelper;
        private DBPipingCheckHelper pipingCheckHelper;

        private HotWaterSelectHelper hotWaterSelectHelper;
        private ODUSelectHelper oduSelectHelper;

        /// <summary>
        /// Both dictionaries are keyed by series flag; the Check methods look up a design's series
        /// list through its OutdoorSeries.SeriesFlag.
        /// </summary>
        private Dictionary<string, List<IDUSeries>> dicIDUSeries;
        private Dictionary<string, List<ODUSeries>> dicODUSeries;

        /// <summary>
        /// Every indoor unit in the project, loaded once in the constructor; the Check methods
        /// resolve each connected indoor Id against this list to get its IDU info.
        /// </summary>
        private List<SystemIDU> listSystemIdu;
        private Dictionary<string, List<SystemIDU>> listSystemXRZ;
        private List<SystemIDU> listXRZtemp;

        private List<ODUSeries> outdoorSeriesList;
        private ObservableCollection<ProjectSystem> listSystem;
        private OutdoorSelectorLogic outdoorLogic = new OutdoorSelectorLogic();
        private IndoorSelectionLogic indoorLogic;
        private List<BaseODUInfo> baseODUInfoList;
        private List<BaseODUInfo> baseODUInfoListAll;
        private ObservableCollection<Tip> m_Tip = new ObservableCollection<Tip>();
        private ObservableCollection<Tip> m_OdrUnitTip = new ObservableCollection<Tip>();
        private ObservableCollection<Tip> m_HotWaterTip = new ObservableCollection<Tip>();
        private ObservableCollection<Tip> m_FloorHeatingTip = new ObservableCollection<Tip>();
        /// <summary>
        /// Starts as an empty system, so m_WaitingSys never returns null unless a caller sets it to
        /// null.
        /// </summary>
        ProjectSystem WaitingSys = new ProjectSystem();
        /// <summary>
        /// Dispatcher of the thread that built this view model, kept so that later work can be
        /// marshalled back to it.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher;

        public ODUType m_ODUType;
        
        public VmOutdoor()
        {
            // Captured first, so it is the dispatcher of whichever thread runs the constructor,
            // normally the UI thread.
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(Thread.CurrentThread);
            project = PageConst.ProjectHelper.GetCurrProject();
            oduSeriesHelper = VRFDataBase.DBODUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(),
                PageConst.ProjectHelper.GetCurrFreq());
            waterHelper = DBHotWaterHelper.GetInstance();
            hotWaterSelectHelper = HotWaterSelectHelper.GetInstance();
            pipingCheckHelper = DBPipingCheckHelper.GetInstance();

            // The series dictionary must be loaded before InitOutdoorInfo, because
            // GetAllOutdoorSeries reads it and the project's design mode.
            dicODUSeries = oduSeriesHelper.GetAllODUSeriesForCurrArea();
            oduSelectHelper = ODUSelectHelper.GetInstance();
            CurrentOutdoorShow = new OutdoorDesign();
            CurrentOutdoorDesign = new OutdoorDesign();


            // Builds outdoorSeriesList from dicODUSeries, which was filled just above.
            InitOutdoorInfo();
            iduSeriesHelper = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(),
                PageConst.ProjectHelper.GetCurrFreq());
            dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();
            // The indoor logic needs the indoor series dictionary, and GetNotConnectionIndoor
            // below needs the indoor logic, so these three steps must stay in this order.
            indoorLogic = new IndoorSelectionLogic(dicIDUSeries);
            listSystemIdu = project.GetTotalProjectIDU();
            UpdateListXZR();
            OutdoorDesignCollection = new ObservableCollection<OutdoorDesign>();
            NotConnectionIndoorCollection = GetNotConnectionIndoor();
            try
            {
                GetSystemList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            DgNormalIndoorUnit = new ObservableCollection<DataGridColumnModel>();
            DgFreshAir = new ObservableCollection<DataGridColumnModel>();
            DgAhuKit = new ObservableCollection<DataGridColumnModel>();
            // Handlers are attached only after every collection above is built, so an early change
            // event cannot reach a half-initialised view model.
            project.m_ProjectSystem.CollectionChanged += m_ProjectSystem_CollectionChanged;
            project.m_ProjectIDUUnConnected.CollectionChanged += m_ProjectIDUUnConnected_CollectionChanged;
            m_OdrUnitTip.CollectionChanged += m_Tip_CollectionChanged;
            m_HotWaterTip.CollectionChanged += m_Tip_CollectionChanged;
            m_FloorHeatingTip.CollectionChanged += m_Tip_CollectionChanged;
            m_RefrigerantTypeLast = PageConst.m_RefrigerantTypeLast;
        }

        #region Public Method

        public ProjectSystem GetProjectSystem()
        {
            // Looks up the system being edited by CurrentSelectOutdoorId and hands back a deep
            // copy, so edits made through the copy do not change listSystem until SetProjectSystem
            // saves them.
            ProjectSystem result = listSystem.FirstOrDefault(item => item.m_GuidSelf == CurrentSelectOutdoorId);
            return VRFCommon.VRFHelper.DeepCopy<ProjectSystem>(result);
        }

        /// <summary>
        /// 获取当前已有的系统配置
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ProjectSystem> GetProjectSystemList()
        {
            // Builds a new collection that holds only VRF systems, leaving out rooftop and other
            // selector types; the items are the same objects as in listSystem.
            ObservableCollection<ProjectSystem> result = new ObservableCollection<ProjectSystem>();
            foreach (ProjectSystem item in listSystem)
            {
                if (item.m_SelectorType == SelectorType.VRF)
                    result.Add(item);
            }
            return result;
        }

        public void SetProjectSystem(ProjectSystem projectSystem)
        {
            // A rooftop system is saved as given, and its Guid is overwritten on the caller's own
            // object. Other systems first pass through SetOutdoorValue. In both branches the Guid
            // is set to CurrentSelectOutdoorId, so EditProjectSystem targets the system being
            // edited.
            if (projectSystem.m_SelectorType == SelectorType.RoofTop)
            {
                ProjectSystem tempSys = projectSystem;
                tempSys.m_GuidSelf = CurrentSelectOutdoorId;
                project.EditProjectSystem(tempSys);
            }
            else
            {
                ProjectSystem tempSys =  SetOutdoorValue(projectSystem, true, false);
                tempSys.m_GuidSelf = CurrentSelectOutdoorId;
                project.EditProjectSystem(tempSys);
            }
        }
        // 复制机组类型，并设置是否包含网关
        private ODUType CopyODUType(ODUType Type)
        {
             // Copies the view model's gateway flag onto the type it returns.
             ODUType odu = Type;
            odu.m_IsincludeGateWay = m_IsIncludeGateWay;
            return odu;
        }

        private bool _IsincludeGateWay;
        public bool m_IsIncludeGateWay
        {
            get { return _IsincludeGateWay; }
            set { UpdateProperty(ref _IsincludeGateWay, value); }
        }

        private RefrigerantType _RefrigerantTypeLast;
        public RefrigerantType m_RefrigerantTypeLast
        {
            get { return _RefrigerantTypeLast; }
            set { UpdateProperty(ref _RefrigerantTypeLast, value); }
        }

        ProjectSystem system;
        public ProjectSystem m_WaitingSys
        {
            get
            {
                // Builds the piping system on first read, so bindings to the waiting system's
                // piping do not see null.
                if (WaitingSys.m_PipingSys == null)
                {
                    WaitingSys.ResetPipingSys();
                }

                return WaitingSys;
            }
            set
            {
                UpdateProperty(ref WaitingSys, value);
            }
        }

        private ObservableCollection<VerticalPipe> verticalPipes = new ObservableCollection<VerticalPipe>();
        public ObservableCollection<VerticalPipe> m_VerticalPipes
        {
            get
            {
                return verticalPipes;
            }
            set
            {
                UpdateProperty(ref verticalPipes, value);
            }
        }

        /// <summary>
        /// 室内机列表
        /// </summary>
        public ObservableCollection<BaseIndoor> NotConnectionIndoorCollection { get; set; }
        /// <summary>
        /// 当前的室外方案
        /// </summary>
        public OutdoorDesign CurrentOutdoorDesign { get; set; }
        /// <summary>
        /// 当前的室外方案
        /// </summary>
        public OutdoorDesign CurrentOutdoorShow { get; set; }
        /// <summary>
        /// 方案集合
        /// </summary>
        public ObservableCollection<OutdoorDesign> OutdoorDesignCollection { get; set; }

        /// <summary>
        /// 编辑的室外机系统的Id
        /// </summary>
        public Guid CurrentSelectOutdoorId { get; set; }

        public ObservableCollection<DataGridColumnModel> DgNormalIndoorUnit { get; set; }

        public ObservableCollection<DataGridColumnModel> DgFreshAir { get; set; }

        public ObservableCollection<DataGridColumnModel> DgAhuKit { get; set; }

        /// <summary>
        /// 是否满足添加室内机
        /// </summary>
        /// <returns></returns>
        public bool IsCanAddIndoor(BaseIndoor indoor)
        {
            return outdoorLogic.IsCanAddIndoor(CurrentOutdoorDesign.ConnectionIndoorCollection, indoor);
        }

        /// <summary>
        /// 方案计算前验证
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckBeforeConfirm(Mes mes, bool isEdit)
        {
            // result starts true and is only ever cleared, and most checks still run after a
            // failure, so one call gathers every error message into mes.
            bool result = true;
            BaseODUDgnContext dgnContext = GetContext(isEdit, false);
            List<BaseIDUInfo> listSelectedIndoor = new List<BaseIDUInfo>();
            List<ODUSeries> listSeries = new List<ODUSeries>();
            ObservableCollection<BaseIndoor> connectionIndoorCollection = CurrentOutdoorDesign.ConnectionIndoorCollection;
            // Each connected indoor Id is expected to exist in listSystemIdu; its IDU info becomes
            // the input for the selection type and for all the oduSelectHelper checks.
            foreach (var item in connectionIndoorCollection)
            {
                var systemIDU = listSystemIdu.FirstOrDefault(P => P.m_GuidSelf == item.Id);
                listSelectedIndoor.Add(systemIDU.m_IDUInfo);
            }
            ODUSelectionType odutype = oduSelectHelper.GetSelectionType(listSelectedIndoor);
            string seriesFlag = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag;

            // An unknown series flag leaves listSeries empty rather than failing here.
            if (dicODUSeries.ContainsKey(seriesFlag))
            {
                listSeries = dicODUSeries[seriesFlag];
            }
            if (!oduSelectHelper.CheckBeforeSelect(dgnContext, listSeries, listSelectedIndoor, odutype, mes, false))
            {
                result = false;
            }

            VRFSelector.ViewModel.Model.OutdoorBaseInfo curBaseInfo =
                CurrentOutdoorDesign.OutdoorBaseInfoModel;
            BaseODUInfo reselectODU = null;
            // In manual mode the percentage text loses its last character and then trailing
            // spaces: "130 %" becomes "130 " and then "130". That number is compared with the
            // lower and upper bounds of the manual basic-unit selection.
            if (CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected)
            {
                //判断输入的下限是否大于最小的基本单元
                string Precent = CurrentOutdoorDesign.OutdoorBaseInfoModel.Precent.Substring(0, CurrentOutdoorDesign.OutdoorBaseInfoModel.Precent.Length - 1).TrimEnd();
                double LowerBound = Convert.ToDouble(CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound);
                double Upperbound = Convert.ToDouble(CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound);
                double douCombinaCapa = FindMaxCombinaCapa(CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag, CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID);
                Energy MaxCombinaCapa = new Energy();
                var projectHelper = VRFProject.ProjectContainerHelpr.GetInstance();
                var curArea = projectHelper.GetCurrArea();
                var curFreq = projectHelper.GetCurrFreq();
                var dbODUSeriesHelper = DBODUSeriesHelper.GetInstance(curArea, curFreq);

                // Non-metric series keep the largest combination capacity in kBtu. For metric
                // series the stored number is divided by ten and read as kW, so 450 becomes 45 kW.
                if (!dbODUSeriesHelper.GetODUSeries_BySeriesId(CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID).m_ODUType.m_IsMetric)
                {
                    MaxCombinaCapa.SetValue(douCombinaCapa, EnergyUnit.kBtu);
                }
                else
                {
                    douCombinaCapa = douCombinaCapa / 10;
                    MaxCombinaCapa.SetValue(douCombinaCapa, EnergyUnit.kW);
                }
                // Sum of the capacities of the basic units the user has chosen, compared below
                // against the largest combination capacity.
                double userCapa = CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits.Sum(item => item.m_douCapa_C.CalcValue);  //当前设置的最大容量

                // This is an else-if chain, so only the first broken limit is reported: below the
                // lower bound, then above the upper bound, then over the largest combination
                // capacity. A largest capacity of zero skips that last check.
                if (Convert.ToDouble(Precent) < LowerBound)
                {
                    mes.Add(MesType.Error, "ErrorMessage010");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    result = false;
                }
                //需求变更：最大値=设定的最大値
                else if (Convert.ToDouble(Precent) > Upperbound)
                {
                    mes.Add(MesType.Error, "ErrorMessage013", Upperbound);
                    PageCommon.ShowEditOutdoorMsg(mes);
                    result = false;
                }
                //判断输入的上限，是否小于之前能找到的最大组合能力（MaxCombinaCapa）
                else if (MaxCombinaCapa.CalcValue != 0 && MaxCombinaCapa.CalcValue < userCapa)
                {
                    mes.Add(MesType.Error, "ErrorMessage015", MaxCombinaCapa.UIValue_Capa, VRFCommon.Units.UnitsSymbol.CapacitySymbol);
                    PageCommon.ShowEditOutdoorMsg(mes);
                    result = false;
                }
                // Rebuilds the outdoor unit from the chosen basic units, so CheckAfterSelect
                // checks the combination the user actually picked.
                reselectODU = oduSeriesHelper.GetBaseODUInfoByBasicUnits(curBaseInfo.OutdoorSeries.SeriesFlag,
                curBaseInfo.OutdoorSeries.SeriesID, curBaseInfo.m_BasicUnits, false, curBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, "");

            }
            else
            {
                // In automatic mode the chosen model is found by model name across every series
                // under the flag, and the first match wins.
                foreach (ODUSeries item in listSeries)
                {
                  reselectODU = item.m_ltODU.FirstOrDefault(item2 => item2.m_strModel == curBaseInfo.JalsatoOutdoorName);
                  if (reselectODU!=null)
                  {
                      break;
                  }
                }
            }
            // With no match, an empty BaseODUInfo is passed on, so CheckAfterSelect and the later
            // checks always get an object.
            if (reselectODU == null)
            {
                reselectODU = new BaseODUInfo();
            }
            if (!oduSelectHelper.CheckAfterSelect(listSeries, reselectODU, dgnContext, listSelectedIndoor, odutype,mes, false))
            {
                result = false;
            }
            //加热方案中检查热水机
            if (dgnContext.m_FuncType == FuncType.HeatWater)
            {
                // A heating-water design needs at least one water function. The hot-water and
                // floor-heating checks still run after this error, so all their messages are added
                // too.
                if (!CurrentOutdoorDesign.WaterSystemDesignModel.IsSelectedHotWater &&
                    !CurrentOutdoorDesign.WaterSystemDesignModel.IsSelectedFloorHeating)
                {
                    mes.Add(MesType.Error, "Error042");
                    result = false;
                }
                if (!CheckHotWaterSatifyDesign(mes))
                {
                    result = false;
                }
                if (!CheckFloorHeatingSatifyDesign(mes))
                {
                    result = false;
                }
            }
            //判断热水室外机
            if (CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
            {
                // For hot-water outdoor series these checks form an else-if chain: they run in
                // this order and stop at the first failure, so at most one of them adds a message
                // per call.
                if (!CheckHRHotWaterSatifyDesign(mes))
                {
                    result = false;
                }
                else if (!CheckHRFloorHeatingSatifyDesign(mes))
                {
                    result = false;
                }
                else if (!CheckHRGeneratorDesignByOutdoor(mes))
                {
                    result = false;
                }
                else if (!CheckHRGeneratorDesign(mes))
                {
                    result = false;
                }
                else if (!CheckHRGeneratorFallDesign(mes))
                {
                    result = false;
                }
                else if (!CheckHRGeneratorFallOutdoorDesign(mes))
                {
                    result = false;
                }
            }
            //制冷方案
            if (dgnContext.m_FuncType == FuncType.CoolingOnly)
            {
                // Cooling-only designs check the heat load, and GMVX series (matched by a
                // substring of the series flag) also get a combination check.
                if (!CheckCoolingOnlyHeatLoad(reselectODU, dgnContext, mes))
                {
                    result = false;
                }
                if (reselectODU.m_strSeriesFlag.Contains("GMVX") && !CheckGMVXCoolingOnlyCombination(reselectODU, dgnContext, mes))
                {
                    result = false;
                }
            }
            // With XRZ units connected, the outdoor unit must accept that number of XRZ units, and
            // the AHU kit and fresh-air counts are checked against XRZ use.
            if (CurrentOutdoorDesign.Is_Access_XRZ)
            {
                if (!CheckXRZ_ODU(reselectODU, CurrentOutdoorDesign.ConnectionXRZCollection.Count,mes))
                {
                    result = false;
                }
                if (!CheckIDU_Exist_XRZAndAHUKIT(CurrentOutdoorDesign.AhuKitIndoorUnitCollection.Count, CurrentOutdoorDesign.FreshAirIndoorUnitCollection.Count, mes))
                {
                    result = false;
                }
            }
            // A missing lower or upper bound is reported with the same message as a percentage
            // below the lower bound.
            if (CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound == null || CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound == null)
            {
                mes.Add(MesType.Error, "ErrorMessage010");
                PageCommon.ShowEditOutdoorMsg(mes);
                result = false;
            }
            //当为多系列组合时，如果添加的室内机容量之和大于某个室外机容量的4倍之时，提示“某些室内机组合能力大于室外机容量的4倍，只有行业专用系列支持大于4倍的场景，建议选择只有行业专用系列支持大于4倍的系列！”
            if (CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected && CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection)
            {
                // Only manual multi-series selections are checked, and only when there is at least
                // one allowed basic unit to compare against.
                if (CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection1.Count > 0)
                {
                    // The last allowed unit is used as the reference. If its capacity is 100 and
                    // the chosen units add up to 450, then 450 > 4 × 100 and the four-times error
                    // is raised.
                    BasicUnit maxUnit = CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection1.Last();
                    Energy totalIduCapa = new Energy();
                    foreach (var item in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
                    {
                        totalIduCapa.CalcValue += item.m_douUnitCapa.CalcValue;
                    }

                    if (totalIduCapa.CalcValue > maxUnit.m_douUnitCapa.CalcValue * 4)
                    {
                        mes.Add(MesType.Error, "ErrorMessage014", maxUnit.m_douUnitCapa.UIValue_Capa*4, VRFCommon.Units.UnitsSymbol.CapacitySymbol);
                        PageCommon.ShowEditOutdoorMsg(mes);
                        result = false;
                    }
                }
            }
            // False if any check above failed; the messages for every failure are in mes.
            return result;
        }

        public bool CheckUmatchConfirm(Mes mes, BaseODUInfo CurrODU, bool isEdit)
        {
            bool result = true;
            BaseODUDgnContext dgnContext = GetContext(isEdit, false);
            List<BaseIDUInfo> listSelectedIndoor = new List<BaseIDUInfo>();
            List<ODUSeries> listSeries = new List<ODUSeries>();
            ObservableCollection<BaseIndoor> connectionIndoorCollection = CurrentOutdoorDesign.ConnectionIndoorCollection;
            foreach (var item in connectionIndoorCollection)
            {
                var systemIDU = listSystemIdu.FirstOrDefault(P => P.m_GuidSelf == item.Id);
                listSelectedIndoor.Add(systemIDU.m_IDUInfo);
            }
            ODUSelectionType odutype = oduSelectHelper.GetSelectionType(listSelectedIndoor);
            string seriesFlag = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag;

            if (dicODUSeries.ContainsKey(seriesFlag))
            {
                listSeries = dicODUSeries[seriesFlag];
            }
            // Same indoor and series gathering as CheckBeforeConfirm, but only the given outdoor
            // unit is checked through CheckUmatchSelect.
            if (!oduSelectHelper.CheckUmatchSelect(listSeries, CurrODU, dgnContext, listSelectedIndoor, odutype, mes))
            {
                result = false;
            }
            return result;
        }
        public bool CheckRoofTopConfirm(Mes mes, RoofTop roofTop, bool isEdit)
        {
            bool result = true;
            BaseODUDgnContext dgnContext = GetContext(isEdit, false);
            List<IDUSeries> listSeries = new List<IDUSeries>();
            string seriesFlag = CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag;

            // Rooftop series are looked up in the indoor series dictionary using the outdoor
            // series flag; an unknown flag leaves the list empty.
            if (dicIDUSeries.ContainsKey(seriesFlag))
            {
                listSeries = dicIDUSeries[seriesFlag];
            }
            if (!oduSelectHelper.CheckRoofTopSelect(listSeries, roofTop, dgnContext,mes))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 创建室外机名字
        /// </summary>
        /// <returns></returns>
        public string CreateIndName()
        {
            // An empty collection, or one with no numbered "VRF" names (max 0), gives "VRF 1".
            // Otherwise the result is one more than the highest number found: with "VRF 2" and
            // "VRF 7" present, the new name is "VRF 8".
            if (OutdoorDesignCollection.Count == 0)
                return "VRF 1";
            else
            {
                return "VRF " + Convert.ToString(MaxIndNum()+1);
            }
        }
        //取得其中最大的编号
        private int MaxIndNum()
        {
            int MaxIndNum = 1;
            MaxIndNum = GetMaxIndNum(OutdoorDesignCollection);
            return MaxIndNum;
        }
        /// <summary>
        /// Only names at least three characters long that begin with "VRF" are counted.
        /// </summary>
        private int GetMaxIndNum(ObservableCollection<OutdoorDesign> OutdoorUnitCollection)
        {
            string Num = null ;
            int max = 0,iNum=0;
            foreach (OutdoorDesign item in OutdoorUnitCollection)
            {
                if (item.OutdoorBaseInfoModel.Name.Length < 3)
                    continue;
                if (item.OutdoorBaseInfoModel.Name.Substring(0,3).Contains("VRF"))
                {
                    string str = item.OutdoorBaseInfoModel.Name;
                    // Digits are collected, and any non-digit clears them, so only the final run
                    // of digits counts: "VRF 12" gives 12, while "VRF 3a" leaves null.
                    for (int i=0; i < str.Length; i++)
                    {
                        char ch = str[i];
                        if ((ch >= '0') && (ch <= '9'))
                            Num =Num+ ch.ToString();
                        else
                            Num = null;

                    }
                    // Convert.ToInt16 turns a null string into 0, so names with no trailing digits
                    // count as 0. Numbers outside the Int16 range throw OverflowException.
                    iNum = Convert.ToInt16(Num);
                    if (max < iNum)
                        max = iNum;
                }
                
            }
            return max;
        }
        /// <summary>
        /// 检查室外机名称是否重复
        /// </summary>
        /// <returns></returns>
        public bool IsNameExcite(bool isEdit)
        {
            // When editing, the system being edited is skipped by Guid so it can keep its own
            // name; when adding, any equal name counts. The comparison is exact and
            // case-sensitive.
            if (isEdit)
            {
                foreach (var item in project.m_ProjectSystem)
                {
                    if (item.m_ODUName.Equals(CurrentOutdoorDesign.OutdoorBaseInfoModel.Name)
                        && item.m_GuidSelf != CurrentSelectOutdoorId)
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (var item in project.m_ProjectSystem)
                {
                    if (item.m_ODUName.Equals(CurrentOutdoorDesign.OutdoorBaseInfoModel.Name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// 得到尚未选取的室内机的列表
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<BaseIndoor> GetNotConnectionIndoor()
        {
            // Turns every unconnected project indoor unit into a BaseIndoor through indoorLogic,
            // which must already be built.
            ObservableCollection<BaseIndoor> result = new ObservableCollection<BaseIndoor>();
            ObservableCollection<SystemIDU> tempCollection = project.m_ProjectIDUUnConnected;
            foreach (SystemIDU idu in tempCollection)
            {
                BaseIndoor baseIdu = indoorLogic.GetBaseIndoor(idu);
                result.Add(baseIdu);
            }
            return result;
        }

        #endregion

        #region Outdoor System and Series Info

        public void InitOutdoorInfo()
        {
            // Public so the series list can be rebuilt; it depends on dicODUSeries and project
            // already being set.
            GetAllOutdoorSeries();
        }

        /// <summary>
        /// 得到某个地区全部的外机系列
        /// </summary>
        private void GetAllOutdoorSeries()
        {
            // The list is replaced on each call, so repeated calls do not add duplicates.
            outdoorSeriesList = new List<ODUSeries>();
            switch (project.m_SelectionDesignMode)
            {
                // Canvas mode keeps only series whose type supports the canvas; empty series
                // groups are skipped in both modes.
                case SelectionDesignMode.Canvas:
                    foreach (string curKey in dicODUSeries.Keys)
                    {
                        if (dicODUSeries[curKey].Count > 0)
                        {
                            foreach (ODUSeries series in dicODUSeries[curKey])
                            {
                                ODUType type = series.m_ODUType;
                                if (type.m_IsSupportCanvas)
                                {
                                    outdoorSeriesList.Add(series);
                                }
                            }
                        }
                    }
                    break;
                // Process mode, and any other mode, takes every series in every non-empty group.
                case SelectionDesignMode.Process:
                default:
                    foreach (string curKey in dicODUSeries.Keys)
                    {
                        if (dicODUSeries[curKey].Count > 0)
                        {
                            outdoorSeriesList.AddRange(dicODUSeries[curKey]);
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
