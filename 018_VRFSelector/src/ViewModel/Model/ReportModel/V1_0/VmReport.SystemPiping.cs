/*
 * Turns a project's piping data into report rows. Copper pipe segments become per-segment display
 * rows, and also per-diameter totals with thickness and price. Each selected system gets a report
 * entry filled by branching on its selector type and on the concrete class of its piping system.
 * GetReportSysInfo reads the instance field project and drives the piping, unit-detail, wiring and
 * proposal builders for each matching system, then sorts the result. GetPipesInfo reads the
 * instance field dbDevicePriceHelper for prices.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel;
using VRFModel.Enum;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFProject.Project;
using VRFProject.Piping.PipingComponent;
using VRFDataBase;
using VRFProject.Piping.PipingSys;
using VRFProject.Piping.Helper;
using VRFProject.Piping.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFSelector.Common;
using VRFSelector.ViewModel.PipingModel;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class VmReport : BaseViewModel
    {
        /// <summary>
        /// Produces one display row per segment, in input order, so an empty list gives an empty
        /// result. Diameters stored as "0" mean that pipe kind is absent and are shown as "-". A
        /// null value is not replaced and passes through unchanged.
        /// </summary>
        private List<SysPiping> GetCupipeInfo(List<CuPipe> Cupipe)
        {
            List<SysPiping> sysPipings = new List<SysPiping>();
            foreach (CuPipe item in Cupipe)
            {
                SysPiping Sp = new SysPiping();
                if (item.m_DevName == "MainPipe")
                {
                    // The segment named "MainPipe" is relabelled with the localized text for
                    // resource key R0069 instead of its raw name.
                    Sp.m_Location = item.m_DevName == null ? "" : LanguageHelper.GetControlLanguage("R0069");
                }
                else
                {
                    // Other segments keep their device name, and a null name becomes an empty
                    // string.
                    Sp.m_Location = item.m_DevName == null ? "" : item.m_DevName;
                }
                Sp.m_Liquid = item.m_douLiquid.Value == "0" ? "-" : item.m_douLiquid.Value;
                Sp.m_GasLow = item.m_douGaseLow.Value == "0" ? "-" : item.m_douGaseLow.Value;
                Sp.m_GasHigh = item.m_douGaseHigh.Value == "0" ? "-" : item.m_douGaseHigh.Value;
                // Length uses the UI-facing value rather than a unit-converted one, and the elbow
                // count is written as plain integer text.
                Sp.m_TotalLength = item.m_douLength.UIValue.ToString();
                Sp.m_NELBOWS = item.m_iElbows.ToString();
                sysPipings.Add(Sp);
            }
            return sysPipings;
        }

        /// <summary>
        /// Aggregates pipe totals by decimal diameter, not by role, across the gas-high, gas-low
        /// and liquid sizes of every segment. Example: segment A has gas-high 15.88, liquid 9.52,
        /// length 10 and 2 elbows, so it creates two rows, each with length 10 and 2 elbows.
        /// Segment B has liquid 9.52, length 5 and 1 elbow, so it raises the 9.52 row to length 15
        /// and 3 elbows. Roles that share a diameter share one row: m_Length sums all roles, while
        /// the per-role length fields are kept apart.
        /// </summary>
        private List<Pipes> GetPipesInfo(List<CuPipe> Cupipe)
        {
            List<Pipes> pipes = new List<Pipes>();
            DBPipingThicknessHelper pipeThicknessHelper = DBPipingThicknessHelper.GetInstance();
            foreach (CuPipe item in Cupipe)
            {
                // Matching is exact equality of the decimal diameter value, so two spellings of
                // the same size would produce separate rows.
                if (pipes.Exists(t => t.m_PipediaCol == item.m_douGaseHigh.GetValue(PipeDimensionUnit.Decimal)))
                {
                    Pipes pattr = pipes.FirstOrDefault(t => t.m_PipediaCol == item.m_douGaseHigh.GetValue(PipeDimensionUnit.Decimal));
                    // Elbow totals are stored as text and reparsed as Int16 on every merge, so a
                    // running total must stay within the Int16 range.
                    pattr.m_Elbows = (Convert.ToInt16(pattr.m_Elbows) + item.m_iElbows).ToString();
                    // Each segment's length is converted to the user's length unit and rounded to
                    // 2 decimals before it is added. The total is therefore a sum of rounded
                    // parts.
                    pattr.m_Length = Convert.ToDouble(pattr.m_Length) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                    pattr.m_Length_GasH = Convert.ToDouble(pattr.m_Length_GasH) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                }
                else if (item.m_douGaseHigh.Value != null && item.m_douGaseHigh.Value != "0")
                {
                    // A new row is created only when the gas-high diameter is present and not "0",
                    // so absent sizes never produce a row.
                    Pipes p = new Pipes();
                    p.m_PipeOrder = item.m_douGaseHigh.GetValue(PipeDimensionUnit.Decimal);
                    p.m_PipediaCol = item.m_douGaseHigh.GetValue(PipeDimensionUnit.Decimal);
                    p.m_PipediaCol_Imperial = item.m_douGaseHigh.GetValue(PipeDimensionUnit.Fraction);
                    p.m_Elbows = item.m_iElbows.ToString();
                    // Thickness is looked up from the decimal diameter. The user's preferred
                    // pipe-dimension unit only decides whether the metric or the imperial
                    // thickness is shown.
                    PipingThickness pipingThickness = pipeThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douGaseHigh.GetValue(PipeDimensionUnit.Decimal)));
                    if (PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit == PipeDimensionUnit.Decimal)
                    {
                        p.m_Thickness = pipingThickness.Thickness_metric;
                    }
                    else
                    {
                        p.m_Thickness = pipingThickness.Thicknesss_im;
                    }
                    p.m_PipingType = pipingThickness.PipingType;
                    // Price is looked up once per diameter, when the row is created. Later merges
                    // add length and elbows but leave the price unchanged.
                    p.m_Price = dbDevicePriceHelper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Pipe, p.m_PipediaCol);
                    p.m_deviceType = DevicePriceType.Pipe;
                    p.m_Length = item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                    // m_Length_GasH records only the gas-high share, apart from the combined
                    // m_Length.
                    p.m_Length_GasH = p.m_Length;
                    pipes.Add(p);
                }
                // The gas-low check runs whether or not the gas-high step matched. A segment whose
                // gas-low size equals its gas-high size is therefore added to the same row a
                // second time.
                if (pipes.Exists(t => t.m_PipediaCol == item.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal)))
                {
                    Pipes pattr = pipes.FirstOrDefault(t => t.m_PipediaCol == item.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal));
                    pattr.m_Elbows = (Convert.ToInt16(pattr.m_Elbows) + item.m_iElbows).ToString();
                    pattr.m_Length = Convert.ToDouble(pattr.m_Length) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                    pattr.m_Length_Gas = Convert.ToDouble(pattr.m_Length_Gas) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                }
                else if (item.m_douGaseLow.Value != null && item.m_douGaseLow.Value != "0")
                {
                    Pipes p = new Pipes();
                    p.m_PipeOrder = item.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal);
                    p.m_PipediaCol_Imperial = item.m_douGaseLow.GetValue(PipeDimensionUnit.Fraction);
                    p.m_PipediaCol = item.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal);
                    p.m_Elbows = item.m_iElbows.ToString();
                    PipingThickness pipingThickness = pipeThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal)));
                    if (PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit == PipeDimensionUnit.Decimal)
                    {
                        p.m_Thickness = pipingThickness.Thickness_metric;
                    }
                    else
                    {
                        p.m_Thickness = pipingThickness.Thicknesss_im;
                    }
                    p.m_Price = dbDevicePriceHelper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Pipe, p.m_PipediaCol);
                    p.m_deviceType = DevicePriceType.Pipe;
                    p.m_Length = item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);

                    // The gas-low share is kept in m_Length_Gas, separate from the combined total.
                    p.m_Length_Gas = p.m_Length;
                    p.m_PipingType = pipingThickness.PipingType;
                    pipes.Add(p);
                }
                // The liquid size follows the same merge-or-create rule, with its share
                // accumulated in m_Length_Liquid.
                if (pipes.Exists(t => t.m_PipediaCol == item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)))
                {
                    Pipes pattr = pipes.FirstOrDefault(t => t.m_PipediaCol == item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal));
                    pattr.m_Elbows = (Convert.ToInt16(pattr.m_Elbows) + item.m_iElbows).ToString();
                    pattr.m_Length = Convert.ToDouble(pattr.m_Length) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                    pattr.m_Length_Liquid = Convert.ToDouble(pattr.m_Length_Liquid) + item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                }
                else if (item.m_douLiquid.Value != null && item.m_douLiquid.Value != "0")
                {
                    Pipes p = new Pipes();
                    p.m_PipediaCol = item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal);
                    p.m_PipeOrder = item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal);
                    p.m_PipediaCol_Imperial = item.m_douLiquid.GetValue(PipeDimensionUnit.Fraction);
                    p.m_Elbows = item.m_iElbows.ToString();
                    PipingThickness pipingThickness=pipeThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)));
                    if (PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit == PipeDimensionUnit.Decimal)
                    {
                        p.m_Thickness = pipingThickness.Thickness_metric;
                    }
                    else
                    {
                        // For the imperial preference, the liquid row replaces the decimal-based
                        // lookup with one keyed on the fraction-converted value. m_PipingType
                        // below is therefore also taken from this second lookup.
                        pipingThickness = pipeThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(PipeDimensionCvrt.Cvert(item.m_douLiquid.Value, PipeDimensionUnit.Fraction)));
                        p.m_Thickness = pipingThickness.Thicknesss_im;
                    }
                    p.m_Price = dbDevicePriceHelper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Pipe, p.m_PipediaCol);
                    p.m_deviceType = DevicePriceType.Pipe;
                    p.m_Length = item.m_douLength.GetValue(UnitsSetting.LengthUnit, 2);
                    p.m_Length_Liquid = p.m_Length;
                    p.m_PipingType = pipingThickness.PipingType;
                    pipes.Add(p);
                }
            }

            // Rows are sorted in ascending numeric order of diameter, so every m_PipeOrder must
            // parse as a double.
            pipes = pipes.OrderBy(it => Convert.ToDouble(it.m_PipeOrder)).ToList();
            return pipes;
        }
        /// <summary>
        /// Walks the project's systems in project order and keeps those whose id appears in sysid.
        /// Ids that are repeated or unknown add nothing, and an empty list yields an empty result.
        /// SortSys then decides the final order.
        /// </summary>
        private List<ReportSys> GetReportSysInfo(List<Guid> sysid)
        {
            List<ReportSys> reportSys = new List<ReportSys>();
            foreach (ProjectSystem item in project.m_ProjectSystem)
            {
                if (sysid.Contains(item.m_GuidSelf))
                {
                    ReportSys rsys = new ReportSys();
                    rsys.m_SelectorType = item.m_SelectorType;
                    rsys.m_Id = item.m_GuidSelf;
                    rsys.m_SystemName = item.m_ODUName;
                    rsys.m_IsincludeGateWay = item.m_ODUInfo.m_ODUType.m_IsincludeGateWay;
                    // VRF systems get full piping plus outdoor and indoor details, and Umatch
                    // systems get heat-pump-style piping with their own detail builders. RoofTop
                    // systems get details but no piping, so m_Pipings is left unset. Any other
                    // type gets only wiring and proposal.
                    if (item.m_SelectorType == SelectorType.VRF)
                    {
                        rsys.m_Pipings = GetPipingInfoType(item.m_PipingSys, item);
                        rsys.m_OdrDetails = GetOdrDetailsInfo(item);
                        rsys.m_IdrDetails = GetIdrDetailsInfo(item);
                        
                    }
                    else if (item.m_SelectorType == SelectorType.Umatch)
                    {
                        rsys.m_Pipings = GetUmatchPipingInfoType(item.m_PipingSys, item);
                        rsys.m_OdrDetails = GetUmatchOdrDetailsInfo(item);
                        rsys.m_IdrDetails = GetUmatchIdrDetailsInfo(item);
                    }
                    else if (item.m_SelectorType == SelectorType.RoofTop)
                    {
                        rsys.m_IdrDetails = GetUmatchIdrDetailsInfo(item);
                        rsys.m_OdrDetails = GetRoofTopOdrDetailsInfo(item);
                    }
                    rsys.m_Wirings = GetWiringInfoType(item.m_WringSys, item);
                    // The proposal builder receives the partly filled rsys, so it must run after
                    // piping, details and wirings are assigned.
                    rsys.m_SysProposal = GetSysProposalInfo(item, rsys);
                    reportSys.Add(rsys);
                }
            }
            reportSys = SortSys(reportSys);
            return reportSys;
        }

        /// <summary>
        /// Picks a builder by the concrete class of the piping system. Each branch fills the
        /// tables, renders the diagram through the matching piping view model, and attaches the
        /// variable pipe list and indoor unit piping information. If no class matches, the result
        /// is null.
        /// </summary>
        private Pipings GetPipingInfoType(BasePipingSys PipingSys, ProjectSystem system)
        {
            Pipings pipings = null;
            if (PipingSys is HeatPumpPipingSys)
            {
                HeatPumpPipingSys HPSys = PipingSys as HeatPumpPipingSys;
                // Tables must be built first, because the diagram path and later fields are
                // assigned onto the returned object.
                pipings = GetPipingInfo(HPSys);
                var viewModel = new VmPipingHP(HPSys);
                pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);
                pipings.m_VariablePipe = HPSys.VarPipeList;
                HP_PipingCheckHelper helper = HP_PipingCheckHelper.GetInstance();
                pipings.m_IndoorUnitPipingInformation = helper.GetIndoorUnitPipingInformation(HPSys);
            }
            else if (PipingSys is HeatRecoveryPipingSys)
            {
                HeatRecoveryPipingSys HRSys = PipingSys as HeatRecoveryPipingSys;
                // Indoor unit branches are repositioned before the tables and diagram are built,
                // so the report reflects the updated positions. Branches of other device types are
                // left untouched.
                foreach (BaseBranch idrbranch in HRSys.m_IndoorPipingSys.m_obBranch)
                {
                    if (idrbranch.m_DevType == DevType.IDU)
                    {
                        PipingHelper.SetPosition_Idr(idrbranch, idrbranch.m_ReferPoisiton, false);
                    }
                }
                pipings = GetPipingInfo(HRSys);
                var viewModel = new VmPipingHR(HRSys);
                pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);
                pipings.m_VariablePipe = HRSys.VarPipeList;
                HR_PipingCheckHelper helper = HR_PipingCheckHelper.GetInstance();
                pipings.m_IndoorUnitPipingInformation = helper.GetIndoorUnitPipingInformation(HRSys);
            }
            else if (PipingSys is HeatWater_TranslatorPipingSys)
            {
                // Translator systems use the GetPiping2Info table builder rather than
                // GetPipingInfo. The diagram, variable pipes and indoor information are attached
                // the same way.
                HeatWater_TranslatorPipingSys HPSys = PipingSys as HeatWater_TranslatorPipingSys;
                pipings = GetPiping2Info(HPSys);
                var viewModel = new VmPipingHW_Translator(HPSys);
                pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);
                pipings.m_VariablePipe = HPSys.VarPipeList;
                HW_TranslatorCheckHelper helper = HW_TranslatorCheckHelper.GetInstance();
                pipings.m_IndoorUnitPipingInformation = helper.GetIndoorUnitPipingInformation(HPSys);
            }
            else if (PipingSys is HeatWater_GeneratorPipingSys)
            {
                HeatWater_GeneratorPipingSys HPSys = PipingSys as HeatWater_GeneratorPipingSys;
                // Generator systems choose between two table builders: HW_S2 outdoor piping uses
                // GetPiping4Info, and every other type uses GetPiping3Info.
                if (HPSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HW_S2)
                {
                    pipings = GetPiping4Info(HPSys);
                }
                else
                {
                    pipings = GetPiping3Info(HPSys);
                }
                var viewModel = new VmPipingHW_Generator(HPSys);
                pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);
                pipings.m_VariablePipe = HPSys.VarPipeList;
                HW_GeneratorCheckHelper helper = HW_GeneratorCheckHelper.GetInstance();
                pipings.m_IndoorUnitPipingInformation = helper.GetIndoorUnitPipingInformation(HPSys);
            }
            else if (PipingSys is HWHeatRecoveryPipingSys)
            {
                HWHeatRecoveryPipingSys HRSys = PipingSys as HWHeatRecoveryPipingSys;
                // The same indoor repositioning as for heat recovery systems runs before the
                // tables and diagram are produced.
                foreach (BaseBranch idrbranch in HRSys.m_IndoorPipingSys.m_obBranch)
                {
                    if (idrbranch.m_DevType == DevType.IDU)
                    {
                        PipingHelper.SetPosition_Idr(idrbranch, idrbranch.m_ReferPoisiton, false);
                    }
                }
                pipings = GetPipingInfo(HRSys);
                var viewModel = new VmPipingHWHR(HRSys);
                pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);
                pipings.m_VariablePipe = HRSys.VarPipeList;
                HWHR_PipingCheckHelper helper = HWHR_PipingCheckHelper.GetInstance();
                pipings.m_IndoorUnitPipingInformation = helper.GetIndoorUnitPipingInformation(HRSys);
            }
            return pipings;
        }

        /// <summary>
        /// Umatch piping is always treated as heat-pump piping. The "as" cast gives null for any
        /// other class, and that null is passed on to GetPipingInfo and VmPipingHP. Only the tables
        /// and diagram path are filled; variable pipes and indoor information are left unset.
        /// </summary>
        private Pipings GetUmatchPipingInfoType(BasePipingSys PipingSys, ProjectSystem system)
        {
            Pipings pipings = null;
            HeatPumpPipingSys HPSys = PipingSys as HeatPumpPipingSys;
            pipings = GetPipingInfo(HPSys);

            var viewModel = new VmPipingHP(HPSys);
            pipings.m_PipeDiagramFilePath = GetPipeDiagram(viewModel);

            return pipings;
        }
    }
}
