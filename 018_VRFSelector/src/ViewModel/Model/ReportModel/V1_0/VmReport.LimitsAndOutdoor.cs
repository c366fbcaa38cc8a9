/*
 * Builds two parts of the selection report: the list of piping limit checks for a system's piping
 * type, and the outdoor-unit detail record (capacities, power input, EER/COP, refrigerant, noise)
 * for standard, Umatch and RoofTop systems. Each piping method clears the shared checkItems field,
 * fills it through the singleton check helper for its piping type, and returns that same
 * collection. A later call therefore overwrites what an earlier call returned, so the caller must
 * use the result before building the next system. The detail methods read the system's outdoor
 * unit info, its design context and database series lookups, and turn every value into display
 * text. Missing or zero power inputs are shown as "/".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase;
using VRFModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.Helper;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using static VRFProject.OutdoorUnit.ProjectSystem;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 多联机选型报告
    /// </summary>
    public partial class VmReport : BaseViewModel
    {
        #region 配管限制

        /// <summary>
        /// 初始化配管限制(普通热泵机组)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PipingCheckItem> InitHPPipesLimitations(HeatPumpPipingSys PipingSys)
        {
            // Clearing first drops the items left by the previous system's call, because every
            // Init*PipesLimitations method reuses this one collection.
            checkItems.Clear();
            HP_PipingCheckHelper checkHelper = HP_PipingCheckHelper.GetInstance();
            // VRF systems get the full set of length and height-difference checks. Any other
            // selector type gets only the two Umatch checks in the else branch.
            if (PipingSys.GetSystemSelectorType() == SelectorType.VRF)
            {
                // The checks are added in a fixed order, and that order is the order of the rows
                // in the report.
                checkItems.Add(checkHelper.CheckTotalLength(PipingSys, 1));
                checkItems.Add(checkHelper.CheckODU_FarestIDU_Actual(PipingSys));
                checkItems.Add(checkHelper.CheckODU_FarestIDU_Equival(PipingSys));
                checkItems.Add(checkHelper.CheckFirstBranch_FarestIDU(PipingSys));
                checkItems.Add(checkHelper.CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys));

                checkItems.Add(checkHelper.CheckODU_IDU_Above_Fall(PipingSys));
                checkItems.Add(checkHelper.CheckODU_IDU_Below_Fall(PipingSys));
                checkItems.Add(checkHelper.CheckIDUs_Fall(PipingSys));
                checkItems.Add(checkHelper.CheckMainPipeLength(PipingSys));

                // This check can return several items, one per indoor unit or branch, but only one
                // of them goes into the report.
                var idu_odu = checkHelper.CheckIDU_NearestBranch(PipingSys);
                // Max throws on an empty sequence, so this guard is needed; when nothing is
                // returned, no row is added.
                if (idu_odu.Count > 0)
                {
                    //in要求填写"集管最大设计长度"填写为与室外机最近IDU的实际管长
                    var maxActualLegth = idu_odu.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                    // Each value is compared as a number parsed from its display text. For
                    // example, actual lengths 12.5, 30 and 18 give a maximum of 30, and the first
                    // item whose parsed length equals 30 is kept. On a tie, the earliest item
                    // wins.
                    var res = idu_odu.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                    checkItems.Add(res);
                }

                // The same keep-the-longest selection is applied to the outdoor-side list, which
                // comes from the static PipingHelper and is built from the outdoor piping
                // subsystem.
                var length = PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys);
                if (length.Count > 0)
                {
                    var maxActualLegth = length.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));

                    var res = length.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                    checkItems.Add(res);
                }
            }
            else
            {
                // Non-VRF systems are checked only for connection length and height difference.
                checkItems.Add(checkHelper.CheckUmatchLength(PipingSys));
                checkItems.Add(checkHelper.CheckUmatchFallHeight(PipingSys));
            }
            // The caller receives the shared field itself, not a copy.
            return checkItems;
        }
        /// <summary>
        /// 初始化配管限制(热回收机组)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PipingCheckItem> InitHRPipesLimitations(HeatRecoveryPipingSys PipingSys)
        {
            // Heat recovery systems use the same sequence as the VRF heat pump branch, plus one
            // last check that takes both the indoor and the outdoor piping subsystems.
            checkItems.Clear();
            HR_PipingCheckHelper checkHelper = HR_PipingCheckHelper.GetInstance();
            checkItems.Add(checkHelper.CheckTotalLength(PipingSys, 1));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Actual(PipingSys));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Equival(PipingSys));
            checkItems.Add(checkHelper.CheckFirstBranch_FarestIDU(PipingSys));
            checkItems.Add(checkHelper.CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys));

            checkItems.Add(checkHelper.CheckODU_IDU_Above_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckODU_IDU_Below_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckIDUs_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckMainPipeLength(PipingSys));

            // This mirrors the heat pump path: only the item with the longest parsed actual length
            // is kept, and an empty result adds nothing.
            var idu_odu = checkHelper.CheckIDU_NearestBranch(PipingSys);
            if (idu_odu.Count > 0)
            {
                //in要求填写"集管最大设计长度"填写为与室外机最近IDU的实际管长
                var maxActualLegth = idu_odu.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                var res = idu_odu.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                checkItems.Add(res);
            }
            var length = PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys);
            if (length.Count > 0)
            {
                var maxActualLegth = length.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));

                var res = length.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                checkItems.Add(res);
            }

            // This check is added last, after the two longest-length rows, so it is always the
            // final row.
            checkItems.Add(checkHelper.CheckIDU_BranyYbined_ModeCvert_Length(PipingSys, PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            return checkItems;
        }
        /// <summary>
        /// 初始化配管限制(水机热回收机组)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PipingCheckItem> InitHWHRPipesLimitations(HWHeatRecoveryPipingSys PipingSys)
        {
            // Water heat recovery systems add distance checks to the farthest HR generator, both
            // from the outdoor unit and from the first branch, alongside the indoor-unit checks.
            checkItems.Clear();
            HWHR_PipingCheckHelper checkHelper = HWHR_PipingCheckHelper.GetInstance();
            checkItems.Add(checkHelper.CheckTotalLength(PipingSys, 1));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Actual(PipingSys));
            // The HR generator checks sit right after the matching indoor-unit checks, so the two
            // kinds of row stay next to each other in the report.
            checkItems.Add(checkHelper.CheckODU_FarestHRGenerator_Actual(PipingSys));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Equival(PipingSys));
            checkItems.Add(checkHelper.CheckFirstBranch_FarestIDU(PipingSys));
            checkItems.Add(checkHelper.CheckFirstBranch_FarestHRgenerator(PipingSys));
            checkItems.Add(checkHelper.CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys));

            checkItems.Add(checkHelper.CheckODU_IDU_Above_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckODU_IDU_Below_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckIDUs_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckMainPipeLength(PipingSys));

            // The same longest-actual-length selection as in the other piping types; the guard
            // keeps Max from running on an empty list.
            var idu_odu = checkHelper.CheckIDU_NearestBranch(PipingSys);
            if (idu_odu.Count > 0)
            {
                //in要求填写"集管最大设计长度"填写为与室外机最近IDU的实际管长
                var maxActualLegth = idu_odu.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                var res = idu_odu.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                checkItems.Add(res);
            }
            var length = PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys);
            if (length.Count > 0)
            {
                var maxActualLegth = length.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));

                var res = length.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                checkItems.Add(res);
            }
            // The generator checks and the final branch check take the indoor and outdoor
            // subsystems directly, not the whole piping system.
            checkItems.Add(checkHelper.CheckGenerator_ModeCvert_Length(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            checkItems.Add(checkHelper.CheckGenerator_WaterTank(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            checkItems.Add(checkHelper.CheckHRGeneratorFallOutdoorDesign(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            checkItems.Add(checkHelper.CheckHRGeneratorFallDesign(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            checkItems.Add(checkHelper.CheckIDU_BranyYbined_ModeCvert_Length(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys));
            return checkItems;
        }
        /// <summary>
        /// 初始化配管限制(水热交换机组)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PipingCheckItem> InitHWTPipesLimitations(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Water heat exchanger systems have no first-branch-to-nearest check, no main pipe
            // check and no longest-length selection. Their extra rows cover the exchanger's length
            // and height to the outdoor unit and to the water tank.
            checkItems.Clear();
            HW_TranslatorCheckHelper checkHelper = HW_TranslatorCheckHelper.GetInstance();
            // Unlike the other helpers, this CheckTotalLength is called without the second
            // argument.
            checkItems.Add(checkHelper.CheckTotalLength(PipingSys));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Actual(PipingSys));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Equival(PipingSys));
            checkItems.Add(checkHelper.CheckFirstBranch_FarestIDU(PipingSys));

            checkItems.Add(checkHelper.CheckODU_IDU_Above_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckODU_IDU_Below_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckIDUs_Fall(PipingSys));

            //主机与热交换器连接管长度
            checkItems.Add(checkHelper.CheckLengthODU_Translator(PipingSys.m_OutdoorPipingSys));
            // 主机与热交换器高度
            checkItems.Add(checkHelper.CheckTranslator_ODU_Fall(PipingSys.m_OutdoorPipingSys));
            //热交换器与水箱高度
            checkItems.Add(checkHelper.CheckTranslator_WaterTank_Fall(PipingSys.m_OutdoorPipingSys));
            //热交换器与水箱连接管长度
            checkItems.Add(checkHelper.CheckLengthTranslator_WaterTank(PipingSys.m_OutdoorPipingSys));
            return checkItems;
        }

        /// <summary>
        /// 初始化配管限制(水热回收机组)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PipingCheckItem> InitHWTPipesLimitations(HeatWater_GeneratorPipingSys PipingSys)
        {
            // This overload takes the water generator piping system. It uses the heat pump style
            // checks, adds generator distance and height rows, and skips the outdoor-side
            // longest-length selection.
            checkItems.Clear();
            HW_GeneratorCheckHelper checkHelper = HW_GeneratorCheckHelper.GetInstance();
            checkItems.Add(checkHelper.CheckTotalLength(PipingSys, 1));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Actual(PipingSys));
            checkItems.Add(checkHelper.CheckODU_FarestIDU_Equival(PipingSys));
            checkItems.Add(checkHelper.CheckFirstBranch_FarestIDU(PipingSys));
            checkItems.Add(checkHelper.CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys));

            checkItems.Add(checkHelper.CheckODU_IDU_Above_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckODU_IDU_Below_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckIDUs_Fall(PipingSys));
            checkItems.Add(checkHelper.CheckMainPipeLength(PipingSys));

            // This helper's CheckIDU_NearestBranch takes an extra argument, -1d, which the other
            // piping types do not pass.
            var idu_odu = checkHelper.CheckIDU_NearestBranch(PipingSys, -1d);
            if (idu_odu.Count > 0)
            {
                //in要求填写"集管最大设计长度"填写为与室外机最近IDU的实际管长
                var maxActualLegth = idu_odu.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                var res = idu_odu.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == maxActualLegth);
                checkItems.Add(res);
            }

            //热发生器高度限制
            //室外机与热发生器水平距离限制
            checkItems.Add(checkHelper.CheckGenerator_ODU(PipingSys.m_OutdoorPipingSys));
            //室外机与热发生器高度限制
            checkItems.Add(checkHelper.CheckGenerator_ODU_Fall(PipingSys.m_OutdoorPipingSys));
            //热发生器与水箱高度限制
            checkItems.Add(checkHelper.CheckGenerator_WaterTank_Fall(PipingSys.m_OutdoorPipingSys));
            //热发生器与水箱水平距离限制
            checkItems.Add(checkHelper.CheckGenerator_WaterTank(PipingSys.m_OutdoorPipingSys));
            //热发生器与第一个分歧管长度限制
            checkItems.Add(checkHelper.CheckGenerator_FirstBranch(PipingSys.m_OutdoorPipingSys));
            //热发生器到第一个分歧管总长
            checkItems.Add(checkHelper.CheckConnGeneratorTotalLength(PipingSys.m_OutdoorPipingSys));
            // The six generator rows follow the nearest-branch row, in the order they were added
            // above.
            return checkItems;
        }

        #endregion

        #region 室外机排版配管详情

        /// <summary>
        /// 获取单件室外机信息
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private OdrDetail GetOdrDetailsInfo(ProjectSystem system)
        {
            // Builds the detail record for a standard outdoor unit. Every field is stored as
            // display text.
            OdrDetail details = new OdrDetail();

            // The simultaneous-use factors come from the project-wide calculation settings, not
            // from this system, so every system in the report shows the same values.
            CalcSetting calcSetting = this.project.m_ProjectContext.m_CalcSetting;
            // The factor is shown as a percentage, for example 0.5 becomes "50".
            details.m_MaxIDUUseAtTheSameTimeFactor_C = (calcSetting.m_MaxIDUUseAtTheSameTimeFactor_C * 100).ToString();
            details.m_MaxIDUUseAtTheSameTimeFactor_H = (calcSetting.m_MaxIDUUseAtTheSameTimeFactor_H * 100).ToString();

            details.m_Model = system.m_ODUInfo.m_strModelCustomer;
            details.m_BasicUnit = getBasicUnitInfo(system.m_ODUInfo);
            details.m_BasicUnitList = system.m_ODUInfo.m_obBasicUnits.ToList();
            details.m_SeriseName = LanguageHelper.GetControlLanguage(system.m_ODUInfo.m_strSeriesName);
            // Any commas in the electric source text become spaces.
            details.m_PowerSupply = system.m_ODUInfo.m_ElectricSource.ToString().Replace(",", " ");
            // The series is looked up by flag and ID. The same lookup runs again two lines below
            // to read the refrigerant.
            string tmpPressureList = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag, system.m_ODUInfo.m_iSeriesID).m_strPressureRange;
            details.m_PressureRange = GetOdrPressure(tmpPressureList, system.m_ODUInfo.m_strModel);
            details.m_MaxIDUCount = Convert.ToString(system.m_ODUInfo.m_iMaxIDUCount);
            details.m_Refrigerant = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag, system.m_ODUInfo.m_iSeriesID).m_Refrigerant;
            details.m_ExRefrigerant = system.m_PipingSys.ExtraRefrigerant.UIValue.ToString();
            // Total charge is the basic units' charge plus the extra refrigerant parsed back from
            // its display text. For example, 6 plus 2.5 gives "8.5".
            details.m_TotalRefrigerant = Convert.ToString(getBasicUnitRefCharge(system.m_ODUInfo) + Convert.ToDouble(details.m_ExRefrigerant));
            //系统
            details.m_TotalIdrReqTC = system.m_ODUDgnContext.m_SysIDUReq_C.UIValue_Capa.ToString();
            details.m_TotalIdrReqSC = system.m_ODUDgnContext.m_SysIDUReq_S.UIValue_Capa.ToString();
            details.m_TotalIdrReqH = system.m_ODUDgnContext.m_SysIDUReq_H.UIValue_Capa.ToString();

            details.m_RtTC = system.m_ODUInfo.m_douCapa_C.UIValue_Capa.ToString();
            details.m_RtH = system.m_ODUInfo.m_douCapa_H.UIValue_Capa.ToString();
            // If the capacity-formatted text is the localized NaN text, the value is "0";
            // otherwise it is the kW value with two decimals.
            details.m_RtPIC = (system.m_ODUInfo.m_douPI_C.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douPI_C.GetValue(EnergyUnit.kW).ToString("f2"));
            details.m_RtPIH = (system.m_ODUInfo.m_douPI_H.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douPI_H.GetValue(EnergyUnit.kW).ToString("f2"));

            // When the rated cooling and heating inputs come out as equal text (for example, both
            // "0"), both are rebuilt by summing the database rated power of each basic unit. For
            // instance, units with PI_C 10.5 and 12 give "22.5". The dictionary indexer throws if
            // the "PI_C" or "PI_H" key is absent.
            if (details.m_RtPIC == details.m_RtPIH)
            {
                double dPI_C = 0;
                double dPI_H = 0;
                foreach (BasicUnit basicUnit in system.m_ODUInfo.m_obBasicUnits)
                {
                    Dictionary<string, string> dicRate = dbODUSeriesHelper.GetBaseODURatePower(
                        system.m_ODUInfo.IsMetric, system.m_ODUInfo, basicUnit.m_strModel);
                    dPI_C += Convert.ToDouble(dicRate["PI_C"]);
                    dPI_H += Convert.ToDouble(dicRate["PI_H"]);
                }

                // These sums are written with Convert.ToString, not the "f2" format used above, so
                // the number of decimals can differ.
                details.m_RtPIC = Convert.ToString(dPI_C);
                details.m_RtPIH = Convert.ToString(dPI_H);
            }

            details.m_TotalIdrCapa = system.m_ODUDgnContext.m_SysIDUCapa.UIValue_Capa.ToString();
            details.m_TotalOdrCapa = system.m_ODUInfo.m_douUnitCapa.UIValue_Capa.ToString();
            // For this one model, the connection ratio is computed directly from the indoor total
            // and unit capacities. For example, 28 / 25 * 100 gives 112. All other models use the
            // stored actual capacity ratio times 100.
            if (system.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
            {
                details.m_ConnectionRatio = PageCommon.ConvertToString(system.m_ODUDgnContext.m_SysIDUCapa.CalcValue / system.m_ODUInfo.m_douUnitCapa.CalcValue * 100);
            }
            else
            {
                details.m_ConnectionRatio = PageCommon.ConvertToString(system.m_ODUInfo.m_douActualCapaRatio * 100);
            }
            details.m_ActlTc = system.m_ODUInfo.m_douActual_C.UIValue_Capa.ToString();
            details.m_ActlH = system.m_ODUInfo.m_douActual_H.UIValue_Capa.ToString();
            // Actual inputs are formatted with four decimals, so a zero input reads "0.0000". That
            // is why the checks below also test for that text.
            details.m_ActlPIC = (system.m_ODUInfo.m_douActualPI_C.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douActualPI_C.GetValue(EnergyUnit.kW).ToString("f4"));
            details.m_ActlPIH = (system.m_ODUInfo.m_douActualPI_H.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douActualPI_H.GetValue(EnergyUnit.kW).ToString("f4"));
            // Rated inputs that are zero, "NaN" or the localized NaN text are shown as "/".
            if (details.m_RtPIC == "0" || details.m_RtPIC == "NaN" || details.m_RtPIC == "非数字")
            {
                details.m_RtPIC = "/";
            }
            if (details.m_RtPIH == "0" || details.m_RtPIH == "NaN" || details.m_RtPIH == "非数字")
            {
                details.m_RtPIH = "/";
            }
            // When actual cooling input is missing or zero, EER is also set to "/", and the
            // division in the else branch is never done with a zero divisor.
            if (details.m_ActlPIC == "0" || details.m_ActlPIC == "NaN" || details.m_ActlPIC == "非数字" || details.m_ActlPIC == "0.0000")
            {
                details.m_ActlPIC = "/";
                details.EER = "/";
            }
            else
            {
                // EER is actual cooling capacity divided by actual cooling input, both taken in
                // display units. For example, 25 / 6.25 gives "4.0000".
                details.EER = (system.m_ODUInfo.m_douActual_C.UIValue_Capa / system.m_ODUInfo.m_douActualPI_C.UIValue_Capa).ToString("f4");
            }
            if (details.m_ActlPIH == "0" || details.m_ActlPIH == "NaN" || details.m_ActlPIH == "非数字" || details.m_ActlPIH == "0.0000")
            {
                details.m_ActlPIH = "/";
                details.COP = "/";
            }
            else
            {
                // COP follows the same rule for heating. For example, 28 / 7 gives "4.0000".
                details.COP = (system.m_ODUInfo.m_douActual_H.UIValue_Capa / system.m_ODUInfo.m_douActualPI_H.UIValue_Capa).ToString("f4");
            }

            //工况
            details.m_condition = GetConditionInfo(system);
            // 电气配件            
            details.m_ElectricCollocates = getElectricCollocateInfo(system);
            // 能效等级
            details.m_ETAS = getETASInfo(system);

            // This flag marks water-source series so the report can treat them differently.
            details.m_IsWater = system.m_ODUInfo.m_ODUType.m_SeriesType == ODUSeriesType.Water;
            return details;
        }

        /// <summary>
        /// Builds the detail record for a Umatch outdoor unit. It fills the same capacity and input
        /// fields as the standard method, plus a noise value. It leaves out the use factors, the
        /// basic-unit list, pressure range, total charge, connection ratio, EER, COP and energy
        /// efficiency.
        /// </summary>
        private OdrDetail GetUmatchOdrDetailsInfo(ProjectSystem system)
        {
            OdrDetail details = new OdrDetail();

            details.m_Model = system.m_ODUInfo.m_strModelCustomer;

            details.m_BasicUnit = getBasicUnitInfo(system.m_ODUInfo);

            details.m_SeriseName = LanguageHelper.GetControlLanguage(system.m_ODUInfo.m_strSeriesName);
            details.m_PowerSupply = system.m_ODUInfo.m_ElectricSource.ToString().Replace(",", " ");
            details.m_MaxIDUCount = Convert.ToString(system.m_ODUInfo.m_iMaxIDUCount);
            // Here the series is fetched once and reused, only for the refrigerant.
            ODUSeries odu = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag, system.m_ODUInfo.m_iSeriesID);
            details.m_Refrigerant = odu.m_Refrigerant;

            details.m_ExRefrigerant = system.m_PipingSys.ExtraRefrigerant.UIValue.ToString();
            //系统
            details.m_TotalIdrReqTC = system.m_ODUDgnContext.m_SysIDUReq_C.UIValue_Capa.ToString();
            details.m_TotalIdrReqSC = system.m_ODUDgnContext.m_SysIDUReq_S.UIValue_Capa.ToString();
            details.m_TotalIdrReqH = system.m_ODUDgnContext.m_SysIDUReq_H.UIValue_Capa.ToString();

            details.m_RtTC = system.m_ODUInfo.m_douCapa_C.UIValue_Capa.ToString();
            details.m_RtH = system.m_ODUInfo.m_douCapa_H.UIValue_Capa.ToString();
            details.m_RtPIC = (system.m_ODUInfo.m_douPI_C.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douPI_C.GetValue(EnergyUnit.kW).ToString("f2"));
            details.m_RtPIH = (system.m_ODUInfo.m_douPI_H.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douPI_H.GetValue(EnergyUnit.kW).ToString("f2"));

            // When the rated inputs are equal text, one database lookup for the whole unit
            // replaces them, and the stored strings are copied as they are instead of summing per
            // basic unit.
            if (details.m_RtPIC == details.m_RtPIH)
            {
                Dictionary<string, string> dicRate
                    = dbODUSeriesHelper.GetBaseODURatePower(system.m_ODUInfo.IsMetric, system.m_ODUInfo, "");
                details.m_RtPIC = dicRate["PI_C"];
                details.m_RtPIH = dicRate["PI_H"];
            }

            details.m_TotalIdrCapa = system.m_ODUDgnContext.m_SysIDUCapa.UIValue_Capa.ToString();
            details.m_TotalOdrCapa = system.m_ODUInfo.m_douUnitCapa.UIValue_Capa.ToString();
            details.m_ActlTc = system.m_ODUInfo.m_douActual_C.UIValue_Capa.ToString();
            details.m_ActlH = system.m_ODUInfo.m_douActual_H.UIValue_Capa.ToString();
            details.m_ActlPIC = (system.m_ODUInfo.m_douActualPI_C.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douActualPI_C.GetValue(EnergyUnit.kW).ToString("f4"));
            details.m_ActlPIH = (system.m_ODUInfo.m_douActualPI_H.UIValue_Capa.ToString() == "非数字" ? "0" : system.m_ODUInfo.m_douActualPI_H.GetValue(EnergyUnit.kW).ToString("f4"));

            if (details.m_RtPIC == "0" || details.m_RtPIC == "NaN" || details.m_RtPIC == "非数字")
            {
                details.m_RtPIC = "/";
            }
            if (details.m_RtPIH == "0" || details.m_RtPIH == "NaN" || details.m_RtPIH == "非数字")
            {
                details.m_RtPIH = "/";
            }
            // Unlike the standard method, the actual-input checks here do not test for "0.0000",
            // so a formatted zero stays as it is.
            if (details.m_ActlPIC == "0" || details.m_ActlPIC == "NaN" || details.m_ActlPIC == "非数字")
            {
                details.m_ActlPIC = "/";
            }
            if (details.m_ActlPIH == "0" || details.m_ActlPIH == "NaN" || details.m_ActlPIH == "非数字")
            {
                details.m_ActlPIH = "/";
            }
            //噪音
            bool isSingle = (!details.m_Model.Trim().EndsWith(")")) ? true : false;
            details.m_Noise = dbODUSeriesHelper.GetUmatchNoise(
                system.m_ODUInfo.m_iSeriesID,
                details.m_Model,
                isSingle);

            //工况
            details.m_condition = GetConditionInfo(system);
            // 电气配件            
            details.m_ElectricCollocates = getElectricCollocateInfo(system);
            return details;
        }

        /// <summary>
        /// Builds the detail record for a RoofTop system. The system must have at least one indoor
        /// unit, and that first unit must be a RoofTop. The "as" cast gives null otherwise, and the
        /// first roofTop member access then throws.
        /// </summary>
        private OdrDetail GetRoofTopOdrDetailsInfo(ProjectSystem system)
        {
            OdrDetail details = new OdrDetail();

            // The first indoor unit provides the refrigerant, the power inputs, the actual
            // capacities and the noise. The outdoor unit provides only model, series, power
            // supply, rated capacities and unit capacity.
            RoofTop roofTop = system.m_SysIDU[0].m_IDUInfo as RoofTop;

            details.m_Model = system.m_ODUInfo.m_strModelCustomer;

            details.m_BasicUnit = getBasicUnitInfo(system.m_ODUInfo);

            details.m_SeriseName = LanguageHelper.GetControlLanguage(system.m_ODUInfo.m_strSeriesName);
            details.m_PowerSupply = system.m_ODUInfo.m_ElectricSource.ToString().Replace(",", " ");
            details.m_MaxIDUCount = Convert.ToString(system.m_ODUInfo.m_iMaxIDUCount);
            // Refrigerant comes from the indoor unit's series, not the outdoor series used by the
            // other two methods.
            IDUSeries roofTopSeries = dbIDUSeriesHelper.GetIDUSeries(system.m_SysIDU[0].m_IDUInfo.m_strSeriesFlag, system.m_SysIDU[0].m_IDUInfo.m_iSeriesID);
            details.m_Refrigerant = roofTopSeries.m_Refrigerant;
            details.m_ExRefrigerant = system.m_PipingSys.ExtraRefrigerant.UIValue.ToString();
            //系统
            details.m_TotalIdrReqTC = system.m_ODUDgnContext.m_SysIDUReq_C.UIValue_Capa.ToString();
            details.m_TotalIdrReqSC = system.m_ODUDgnContext.m_SysIDUReq_S.UIValue_Capa.ToString();
            details.m_TotalIdrReqH = system.m_ODUDgnContext.m_SysIDUReq_H.UIValue_Capa.ToString();

            details.m_RtTC = system.m_ODUInfo.m_douCapa_C.UIValue_Capa.ToString();
            details.m_RtH = system.m_ODUInfo.m_douCapa_H.UIValue_Capa.ToString();
            // Rated and actual inputs use the RoofTop's CalcValue without unit conversion or fixed
            // formatting. The "/" checks below therefore test both "0.00" and "0.0000" as well as
            // plain "0".
            details.m_RtPIC = Convert.ToString(roofTop.m_douPI_C.CalcValue);
            details.m_RtPIH = Convert.ToString(roofTop.m_douPI_H.CalcValue);

            details.m_TotalIdrCapa = system.m_ODUDgnContext.m_SysIDUCapa.UIValue_Capa.ToString();
            details.m_TotalOdrCapa = system.m_ODUInfo.m_douUnitCapa.UIValue_Capa.ToString();
            // Actual capacities are taken from the indoor unit in display units, not from the
            // outdoor unit info.
            details.m_ActlTc = Convert.ToString(system.m_SysIDU[0].m_IDUInfo.m_douActual_C.UIValue_Capa);
            details.m_ActlH = Convert.ToString(system.m_SysIDU[0].m_IDUInfo.m_douActual_H.UIValue_Capa);
            details.m_ActlPIC = Convert.ToString(roofTop.m_douActualPI_C.CalcValue);
            details.m_ActlPIH = Convert.ToString(roofTop.m_douActualPI_H.CalcValue);
            if (details.m_RtPIC == "0" || details.m_RtPIC == "NaN" || details.m_RtPIC == "非数字" || details.m_RtPIC == "0.00")
            {
                details.m_RtPIC = "/";
            }
            if (details.m_RtPIH == "0" || details.m_RtPIH == "NaN" || details.m_RtPIH == "非数字" || details.m_RtPIH == "0.00")
            {
                details.m_RtPIH = "/";
            }
            if (details.m_ActlPIC == "0" || details.m_ActlPIC == "NaN" || details.m_ActlPIC == "非数字" || details.m_ActlPIC == "0.0000")
            {
                details.m_ActlPIC = "/";
            }
            if (details.m_ActlPIH == "0" || details.m_ActlPIH == "NaN" || details.m_ActlPIH == "非数字" || details.m_ActlPIH == "0.0000")
            {
                details.m_ActlPIH = "/";
            }
            //噪音
            bool isSI = VRFCommon.Units.UnitsSetting.CalcType == VRFCommon.Units.Enum.CalcType.Metric;
            details.m_Noise = dbIDUSeriesHelper.GetRoofTopNoise(
                system.m_SysIDU[0].m_IDUInfo.m_iSeriesID,
                system.m_SysIDU[0].m_IDUInfo.m_strModel,
                isSI);

            //工况
            details.m_condition = GetConditionInfo(system);
            // 电气配件            
            details.m_ElectricCollocates = getElectricCollocateInfo(system);

            // No EER, COP, energy efficiency or water flag is set here, so those fields keep
            // whatever OdrDetail's constructor gives them.
            return details;
        }
        #endregion
    }
}
