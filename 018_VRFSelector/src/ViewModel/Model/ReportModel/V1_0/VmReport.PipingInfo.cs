/*
 * Turns a piping system into report data that the report can display. Each method casts the
 * incoming system to one concrete kind. It gathers that system's indoor copper pipes and then its
 * outdoor copper pipes into one list. From that list it fills a summary through GetCupipeInfo. It
 * then walks the check items returned by an Init*PipesLimitations call, copying each allowed value
 * and each measured value, as UI strings, into a pair of named fields. Last, it sets IsCheck and
 * builds the per-pipe list through GetPipesInfo. GetPipingInfo covers three system kinds in
 * separate branches and then replaces some limit fields with "-" according to the outdoor system
 * type, while GetPiping2Info, GetPiping3Info and GetPiping4Info each cover one kind and tag their
 * result with the matching Pipetype.
 */
using System;
using System.Collections.Generic;
using VRFProject.Piping;
using VRFProject.Piping.PipingSys;
using VRFCommon;
using VRFModel.Enum;
using System.Windows.Documents;
using VRFProject.Piping.PipingComponent;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class VmReport : BaseViewModel
    {
        /// <summary>
        /// Picks a branch by the runtime type of PipingSys: a heat pump system, a hot-water heat
        /// recovery system, or anything else, which is cast to HeatRecoveryPipingSys. Callers must
        /// pass one of these three kinds, because in the last branch the `as` cast gives null for
        /// any other type and the next member access throws. After the branch, a switch on the
        /// outdoor system type overwrites some limit fields with "-".
        /// </summary>
        private Piping GetPipingInfo(BasePipingSys PipingSys)
        {
            // A new object is built on every call. Any field that no matching check item writes
            // keeps whatever value the Piping constructor gave it.
            Piping pipingInfo = new Piping();

            if (PipingSys is HeatPumpPipingSys)
            {
                HeatPumpPipingSys hpPipingSys = PipingSys as HeatPumpPipingSys;
                // The system type comes from the outdoor part, not the indoor part. The switch
                // after the three branches reads it to decide which limit fields to replace with
                // "-".
                pipingInfo.m_PipeSysType = hpPipingSys.m_OutdoorPipingSys.m_PipingSysType;
                pipingInfo.m_PipeType = Pipetype.Piping;
                // Indoor pipes are added before outdoor pipes. That order is passed unchanged to
                // GetCupipeInfo and GetPipesInfo, so any listing they build from this list starts
                // with the indoor pipes.
                List<CuPipe> totalPipes = new List<CuPipe>();
                totalPipes.AddRange(hpPipingSys.m_IndoorPipingSys.GetAllPipes());
                totalPipes.AddRange(hpPipingSys.m_OutdoorPipingSys.GetAllPipes());

                // The catch only writes the exception to the console and rethrows it with
                // `throw;`, which keeps the original stack trace. A failure anywhere in this block
                // still reaches the caller, and the fields set after the failing step stay unset.
                try
                {
                    pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);

                    // Each returned item carries a check type, an allowed value (m_Limit) and a
                    // measured value (m_Actual). Both values are shown through their UIValue, so
                    // units and rounding come from that property and not from this method.
                    var limitations = InitHPPipesLimitations(hpPipingSys);
                    foreach (var limit in limitations)
                    {
                        // Each case stores the limit in one field and the actual value in its
                        // partner. If a check type appears more than once, the last item wins.
                        // Check types with no case here are ignored and leave their fields
                        // untouched.
                        switch (limit.m_CheckType)
                        {
                            case PipingCheckItemType.TotalActualLength:
                                pipingInfo.m_TotalPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Actual:
                                pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Equival:
                                pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch:
                                pipingInfo.m_IdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthM = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FirstBranch_FarestIDU:
                                pipingInfo.m_FirstBranchIdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthH = limit.m_Actual.UIValue.ToString();
                                break;

                            case PipingCheckItemType.ODU_IDU_Above_Fall:
                                pipingInfo.m_OdusIdusUpper = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_IDU_Below_Fall:
                                pipingInfo.m_OdusIdusLower = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDUs_Fall:
                                pipingInfo.m_IdusGap = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.MainPipe:
                                // Only the main-pipe limit gets the "(<)" suffix; for example, a
                                // UIValue of 90 becomes "90(<)". Its measured value goes into
                                // m_FirstBranchLength without a suffix.
                                pipingInfo.m_MainPipeLength = limit.m_Limit.UIValue.ToString() + "(<)";
                                pipingInfo.m_FirstBranchLength = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDU_NearestBranch:
                                pipingInfo.m_IdusBranchPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_DMaxLengthBetweenIdacAndBranch = limit.m_Actual.UIValue.ToString();
                                break;

                        }
                    }

                    // IsCheck depends on whether the system's own m_CheckItems collection is
                    // empty, not on the limitations list walked above. The ternary gives the same
                    // result as `Count != 0`.
                    pipingInfo.IsCheck = hpPipingSys.m_CheckItems.Count == 0 ? false : true;
                    // The per-pipe detail is built last, so an exception while the limitations are
                    // read means GetPipesInfo never runs.
                    pipingInfo.m_Pipes = GetPipesInfo(totalPipes);
                }
                catch (Exception e)
                {
                    // Console.Write adds no trailing newline, so consecutive logged exceptions run
                    // together on standard output.
                    Console.Write(e.ToString());
                    throw;
                }
            }
            else if (PipingSys is HWHeatRecoveryPipingSys)
            {
                // Follows the same steps as the heat pump branch, but builds its limitations with
                // InitHWHRPipesLimitations. Its switch also knows the generator and mode-converter
                // check types.
                HWHeatRecoveryPipingSys hwHRPipingSys = PipingSys as HWHeatRecoveryPipingSys;
                pipingInfo.m_PipeSysType = hwHRPipingSys.m_OutdoorPipingSys.m_PipingSysType;
                pipingInfo.m_PipeType = Pipetype.Piping;
                List<CuPipe> totalPipes = new List<CuPipe>();
                totalPipes.AddRange(hwHRPipingSys.m_IndoorPipingSys.GetAllPipes());
                totalPipes.AddRange(hwHRPipingSys.m_OutdoorPipingSys.GetAllPipes());

                try
                {
                    pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);

                    var limitations = InitHWHRPipesLimitations(hwHRPipingSys);
                    foreach (var limit in limitations)
                    {
                        switch (limit.m_CheckType)
                        {
                            case PipingCheckItemType.TotalActualLength:
                                pipingInfo.m_TotalPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Actual:
                                pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Equival:
                                pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch:
                                pipingInfo.m_IdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthM = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FirstBranch_FarestIDU:
                                pipingInfo.m_FirstBranchIdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthH = limit.m_Actual.UIValue.ToString();
                                break;

                            case PipingCheckItemType.ODU_IDU_Above_Fall:
                                pipingInfo.m_OdusIdusUpper = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_IDU_Below_Fall:
                                pipingInfo.m_OdusIdusLower = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDUs_Fall:
                                pipingInfo.m_IdusGap = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.MainPipe:
                                pipingInfo.m_MainPipeLength = limit.m_Limit.UIValue.ToString() + "(<)";
                                pipingInfo.m_FirstBranchLength = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDU_NearestBranch:
                                pipingInfo.m_IdusBranchPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_DMaxLengthBetweenIdacAndBranch = limit.m_Actual.UIValue.ToString();
                                break;

                            // The cases from here to the end of this switch exist only in this
                            // branch. Each one writes a limit and actual pair into the m_G_* or
                            // mode-converter fields.
                            case PipingCheckItemType.ModecvertTOGeneratorLength:
                                pipingInfo.m_G_ModeCvertPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_ModeCvert = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.GeneratorTOWaterTankLength:
                                pipingInfo.m_G_WaterTankPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_WaterTank = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.GeneratorTOWaterTankFall:
                                pipingInfo.m_G_WaterTankMaxFall = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_WaterTankFall = limit.m_Actual.UIValue.ToString();
                                break;
                            // This check type is also handled in the heat recovery branch below
                            // and writes to the same pair of fields there. Any change to the field
                            // mapping must be made in both places.
                            case PipingCheckItemType.InUnitTOModeCvertLength:
                                pipingInfo.m_ModeCvertCombineToIDUPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_ModeCvertCombineToIDU = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.GeneratorFallOutdoor:
                                pipingInfo.m_G_ODUMaxFall = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_ODUFall = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestHRGenerator_Actual:
                                pipingInfo.m_G_ODUPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_ODU = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.GeneratorToFirstBranch:
                                pipingInfo.m_G_FirstBranchPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_G_FirstBranch = limit.m_Actual.UIValue.ToString();
                                break;
                            // This type is matched but has an empty case. Its values are not
                            // copied into any field, so it behaves like an unlisted type.
                            case PipingCheckItemType.FirstBranch_FarestHRGenerator:
                                break;
                        }
                    }

                    pipingInfo.IsCheck = hwHRPipingSys.m_CheckItems.Count == 0 ? false : true;
                    pipingInfo.m_Pipes = GetPipesInfo(totalPipes);
                }
                catch (Exception e)
                {
                    Console.Write(e.ToString());
                    throw;
                }
            }
            else
            {
                // This branch is reached for every system that is neither of the two types above.
                // The cast yields null unless PipingSys really is a HeatRecoveryPipingSys.
                HeatRecoveryPipingSys hrPipingSys = PipingSys as HeatRecoveryPipingSys;
                pipingInfo.m_PipeSysType = hrPipingSys.m_OutdoorPipingSys.m_PipingSysType;
                pipingInfo.m_PipeType = Pipetype.Piping;
                List<CuPipe> totalPipes = new List<CuPipe>();
                totalPipes.AddRange(hrPipingSys.m_IndoorPipingSys.GetAllPipes());
                totalPipes.AddRange(hrPipingSys.m_OutdoorPipingSys.GetAllPipes());

                try
                {
                    pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);

                    // Uses InitHRPipesLimitations. Compared with the heat pump switch, this switch
                    // adds only the InUnitTOModeCvertLength case.
                    var limitations = InitHRPipesLimitations(hrPipingSys);
                    foreach (var limit in limitations)
                    {
                        switch (limit.m_CheckType)
                        {
                            case PipingCheckItemType.TotalActualLength:
                                pipingInfo.m_TotalPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Actual:
                                pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_FarestIDU_Equival:
                                pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch:
                                pipingInfo.m_IdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthM = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.FirstBranch_FarestIDU:
                                pipingInfo.m_FirstBranchIdusPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxLenthH = limit.m_Actual.UIValue.ToString();
                                break;

                            case PipingCheckItemType.ODU_IDU_Above_Fall:
                                pipingInfo.m_OdusIdusUpper = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.ODU_IDU_Below_Fall:
                                pipingInfo.m_OdusIdusLower = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDUs_Fall:
                                pipingInfo.m_IdusGap = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.MainPipe:
                                pipingInfo.m_MainPipeLength = limit.m_Limit.UIValue.ToString() + "(<)";
                                pipingInfo.m_FirstBranchLength = limit.m_Actual.UIValue.ToString();
                                break;
                            case PipingCheckItemType.IDU_NearestBranch:
                                pipingInfo.m_IdusBranchPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_DMaxLengthBetweenIdacAndBranch = limit.m_Actual.UIValue.ToString();
                                break;

                            case PipingCheckItemType.InUnitTOModeCvertLength:
                                pipingInfo.m_ModeCvertCombineToIDUPipeLength = limit.m_Limit.UIValue.ToString();
                                pipingInfo.m_ModeCvertCombineToIDU = limit.m_Actual.UIValue.ToString();
                                break;
                        }
                    }

                    // Follows the same IsCheck rule as the other branches: true exactly when the
                    // system has at least one check item.
                    pipingInfo.IsCheck = hrPipingSys.m_CheckItems.Count == 0 ? false : true;
                    pipingInfo.m_Pipes = GetPipesInfo(totalPipes);
                }
                catch (Exception e)
                {
                    Console.Write(e.ToString());
                    throw;
                }
            }

            // Runs after whichever branch was taken and overrides values written from the
            // limitations. HW_S1 keeps everything. HR_VQ loses only the mode-converter-to-IDU
            // limit. Every other type has three limit fields set to "-", while their actual-value
            // partners stay as written. For example, a heat pump of another type whose
            // FarestIDU_NearestIDU check set m_IdusPipeLength to "40" still reports "-".
            switch (pipingInfo.m_PipeSysType)
            {
                case PipingSysType.HW_S1:
                    break;
                case PipingSysType.HR_VQ:
                    pipingInfo.m_ModeCvertCombineToIDUPipeLength = "-";
                    break;
                default:
                    // The MainPipe limit, including its "(<)" suffix, is replaced here too, so
                    // "90(<)" becomes "-" for these system types.
                    pipingInfo.m_IdusPipeLength = "-";
                    pipingInfo.m_MainPipeLength = "-";
                    pipingInfo.m_IdusBranchPipeLength = "-";
                    break;
            }

            return pipingInfo;
        }

        /// <summary>
        /// Handles a heat-water translator system and returns a Piping2. Unlike GetPipingInfo it
        /// has no try/catch and no trailing "-" switch, so exceptions reach the caller directly and
        /// every matched limit stays visible. The input must be a HeatWater_TranslatorPipingSys, or
        /// the cast gives null and the next line throws.
        /// </summary>
        private Piping2 GetPiping2Info(BasePipingSys PipingSys)
        {
            HeatWater_TranslatorPipingSys hwtPipingSys = PipingSys as HeatWater_TranslatorPipingSys;
            Piping2 pipingInfo = new Piping2();
            pipingInfo.m_PipeSysType = hwtPipingSys.m_OutdoorPipingSys.m_PipingSysType;
            // The Pipetype tag records which result class this is, since all four methods return
            // different types built from the same kind of input.
            pipingInfo.m_PipeType = Pipetype.Piping2;
            // Uses the same indoor-then-outdoor pipe order as GetPipingInfo, so the summary and
            // the per-pipe list are built the same way for every result type.
            List<CuPipe> totalPipes = new List<CuPipe>();
            totalPipes.AddRange(hwtPipingSys.m_IndoorPipingSys.GetAllPipes());
            totalPipes.AddRange(hwtPipingSys.m_OutdoorPipingSys.GetAllPipes());

            pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);

            // The same limitation builder serves GetPiping3Info and GetPiping4Info. Each method
            // keeps only the check types its own switch lists.
            var limitations = InitHWTPipesLimitations(hwtPipingSys);
            foreach (var limit in limitations)
            {
                switch (limit.m_CheckType)
                {
                    case PipingCheckItemType.TotalActualLength:
                        // In Piping2 the total-length limit goes into m_ITlengthStr, not
                        // m_TotalPipeLength as in Piping. Its actual value uses the same
                        // m_TotalLenth name.
                        pipingInfo.m_ITlengthStr = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Actual:
                        pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Equival:
                        pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                        break;

                    // The translator checks cover length and fall, first between the outdoor unit
                    // and the translator, then between the translator and the water tank.
                    case PipingCheckItemType.Translator_ODU:
                        pipingInfo.m_LenOdusTranslator = limit.m_Limit.UIValue.ToString();
                        // The translator-to-ODU measured length is stored in m_DFirstLength.
                        pipingInfo.m_DFirstLength = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Translator_ODU_Fall:
                        pipingInfo.m_FallHeiOdusTranslator = limit.m_Limit.UIValue.ToString();
                        // The fall actual value goes into m_FallHOdusToTranOrGen. The generator
                        // fall check in GetPiping3Info and GetPiping4Info writes a field with the
                        // same name.
                        pipingInfo.m_FallHOdusToTranOrGen = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Translator_WaterTank:
                        pipingInfo.m_LenTranslatorWaterTank = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_WaterTankLength = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Translator_WaterTank_Fall:
                        pipingInfo.m_FallHeiTranslatorWaterTank = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_FallHTranOrGenToWtank = limit.m_Actual.UIValue.ToString();
                        break;

                    // The first-branch limit field here is m_FirtBrachLastIdus, while
                    // GetPiping4Info writes m_LenFirtBrachLastIdus for the same check type.
                    case PipingCheckItemType.FirstBranch_FarestIDU:
                        pipingInfo.m_FirtBrachLastIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_LenFmFirstBrchToIdus = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Above_Fall:
                        pipingInfo.m_FallHeiUpIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Below_Fall:
                        pipingInfo.m_FallHeiDownIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.IDUs_Fall:
                        pipingInfo.m_FallHeiUpIdusIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                        break;

                }
            }

            // Same rule as in GetPipingInfo: IsCheck is false only when the system has no check
            // items.
            pipingInfo.IsCheck = hwtPipingSys.m_CheckItems.Count == 0 ? false : true;
            pipingInfo.m_Pipes = GetPipesInfo(totalPipes);

            return pipingInfo;
        }

        /// <summary>
        /// Handles a heat-water generator system and returns a Piping3. Like GetPiping2Info it has
        /// no try/catch and no "-" post-processing. The input must be a
        /// HeatWater_GeneratorPipingSys, or the cast gives null and the next line throws.
        /// </summary>
        private Piping3 GetPiping3Info(BasePipingSys PipingSys)
        {
            // The variable holds a generator system even though its name matches the translator
            // version in GetPiping2Info.
            HeatWater_GeneratorPipingSys hwtPipingSys = PipingSys as HeatWater_GeneratorPipingSys;
            Piping3 pipingInfo = new Piping3();
            pipingInfo.m_PipeSysType = hwtPipingSys.m_OutdoorPipingSys.m_PipingSysType;
            pipingInfo.m_PipeType = Pipetype.Piping3;
            List<CuPipe> totalPipes = new List<CuPipe>();
            totalPipes.AddRange(hwtPipingSys.m_IndoorPipingSys.GetAllPipes());
            totalPipes.AddRange(hwtPipingSys.m_OutdoorPipingSys.GetAllPipes());

            pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);
            // The same limitation builder as GetPiping2Info is called. Check types that only a
            // translator would use fall through the switch without a case.
            var limitations = InitHWTPipesLimitations(hwtPipingSys);
            foreach (var limit in limitations)
            {
                switch (limit.m_CheckType)
                {
                    case PipingCheckItemType.TotalActualLength:
                        pipingInfo.m_ITlengthStr = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Actual:
                        pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Equival:
                        pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.FirstBranch_FarestIDU:
                        pipingInfo.m_FirtBrachLastIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_LenFmFirstBrchToIdus = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Above_Fall:
                        pipingInfo.m_FallHeiUpIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Below_Fall:
                        pipingInfo.m_FallHeiDownIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.IDUs_Fall:
                        pipingInfo.m_FallHeiUpIdusIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                        break;



                    // The generator checks replace the translator checks of GetPiping2Info. Both
                    // fall results share the m_FallHOdusToTranOrGen and m_FallHTranOrGenToWtank
                    // names, so the report can read them the same way for either equipment.
                    case PipingCheckItemType.Generator_ODU_Fall:
                        pipingInfo.m_FallHeiOdusGenerator = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_FallHOdusToTranOrGen = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Generator_WaterTank_Fall:
                        pipingInfo.m_FallHeiGeneratorWaterTank = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_FallHTranOrGenToWtank = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Generator_ODU:
                        pipingInfo.m_LenOdusGenerator = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_LenFmOdusToGenor = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Generator_WaterTank:
                        pipingInfo.m_LenGeneratorWaterTank = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_WaterTankLength = limit.m_Actual.UIValue.ToString();
                        break;
                    // Generator_FirstBranch is copied here. GetPiping4Info matches the same type
                    // with an empty case and drops it.
                    case PipingCheckItemType.Generator_FirstBranch:
                        pipingInfo.m_LenFistBrchGenerator = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_LenFrmGatorToFstBrnch = limit.m_Actual.UIValue.ToString();
                        break;

                }
            }

            // IsCheck uses the same rule, read from the generator system's m_CheckItems.
            pipingInfo.IsCheck = hwtPipingSys.m_CheckItems.Count == 0 ? false : true;
            pipingInfo.m_Pipes = GetPipesInfo(totalPipes);

            return pipingInfo;
        }


        /// <summary>
        /// Takes the same HeatWater_GeneratorPipingSys input as GetPiping3Info but fills a Piping4
        /// with a different set of fields. This set adds the main pipe, the IDU-to-nearest-branch
        /// check, the farthest-to-nearest IDU gap and the total generator pipe length. The caller
        /// decides which of the two methods to use. The input type rule is the same: any other type
        /// makes the cast null and the next line throws.
        /// </summary>
        private Piping4 GetPiping4Info(BasePipingSys PipingSys)
        {
            HeatWater_GeneratorPipingSys hwtPipingSys = PipingSys as HeatWater_GeneratorPipingSys;
            Piping4 pipingInfo = new Piping4();
            pipingInfo.m_PipeSysType = hwtPipingSys.m_OutdoorPipingSys.m_PipingSysType;
            pipingInfo.m_PipeType = Pipetype.Piping4;
            List<CuPipe> totalPipes = new List<CuPipe>();
            totalPipes.AddRange(hwtPipingSys.m_IndoorPipingSys.GetAllPipes());
            totalPipes.AddRange(hwtPipingSys.m_OutdoorPipingSys.GetAllPipes());

            pipingInfo.m_SysPiping = GetCupipeInfo(totalPipes);
            var limitations = InitHWTPipesLimitations(hwtPipingSys);
            foreach (var limit in limitations)
            {
                switch (limit.m_CheckType)
                {
                    case PipingCheckItemType.TotalActualLength:
                        pipingInfo.m_ITlengthStr = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_TotalLenth = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Actual:
                        pipingInfo.m_OudsIdusActualLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusT = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_FarestIDU_Equival:
                        pipingInfo.m_OudsIdusEquivalentLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxOdusToidusF = limit.m_Actual.UIValue.ToString();
                        break;
                    // This case exists in Piping4 but not in Piping3. Its values go to
                    // m_LenFarIdusCloseIdus and m_IdusLengthGap.
                    case PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch:
                        pipingInfo.m_LenFarIdusCloseIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_IdusLengthGap = limit.m_Actual.UIValue.ToString();
                        break;

                    case PipingCheckItemType.FirstBranch_FarestIDU:
                        pipingInfo.m_LenFirtBrachLastIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_LenFmFirstBrchToIdus = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Above_Fall:
                        pipingInfo.m_FallHeiUpIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightUp = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.ODU_IDU_Below_Fall:
                        pipingInfo.m_FallHeiDownIdusOdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxFallHeightDown = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Generator_ODU_Fall:
                        pipingInfo.m_FallHeiOdusGenerator = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_FallHOdusToTranOrGen = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.IDUs_Fall:
                        pipingInfo.m_FallHeiUpIdusIdus = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_IdusFallHeight = limit.m_Actual.UIValue.ToString();
                        break;

                    case PipingCheckItemType.MainPipe:
                        // As in GetPipingInfo, only the main-pipe limit gets "(<)"; for example,
                        // 90 becomes "90(<)". This method has no trailing switch, so the suffixed
                        // value is always kept.
                        pipingInfo.m_LenFirst = limit.m_Limit.UIValue.ToString() + "(<)";
                        pipingInfo.m_DFirstLength = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.IDU_NearestBranch:
                        pipingInfo.m_LenIdusCloseBranch = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_DMaxLengthBetweenIdacAndBranch = limit.m_Actual.UIValue.ToString();
                        break;

                    // The Generator_ODU check maps to m_LenRefrigtOdusGenerator and
                    // m_MaxRefrigtOdusToGenHWat here, while GetPiping3Info maps it to
                    // m_LenOdusGenerator and m_LenFmOdusToGenor.
                    case PipingCheckItemType.Generator_ODU:
                        pipingInfo.m_LenRefrigtOdusGenerator = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_MaxRefrigtOdusToGenHWat = limit.m_Actual.UIValue.ToString();
                        break;
                    // ConnGeneratorTotalLength is handled only here among these methods. It fills
                    // the limit and actual pair for the total length of generator pipe.
                    case PipingCheckItemType.ConnGeneratorTotalLength:
                        pipingInfo.m_AllGeneratorPipeLength = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_AllGeneratorLen = limit.m_Actual.UIValue.ToString();
                        break;
                    case PipingCheckItemType.Generator_WaterTank:
                        pipingInfo.m_LenGeneratorWaterTank = limit.m_Limit.UIValue.ToString();
                        pipingInfo.m_WaterTankLength = limit.m_Actual.UIValue.ToString();
                        break;
                    // Generator_WaterTank_Fall and Generator_FirstBranch are matched with empty
                    // cases. Their values are not written to any Piping4 field, even though
                    // GetPiping3Info copies both.
                    case PipingCheckItemType.Generator_WaterTank_Fall:
                        break;
                    case PipingCheckItemType.Generator_FirstBranch:
                        break;

                }
            }

            // IsCheck uses the same rule again. The per-pipe list is built after the switch from
            // the same indoor-then-outdoor pipe list.
            pipingInfo.IsCheck = hwtPipingSys.m_CheckItems.Count == 0 ? false : true;
            pipingInfo.m_Pipes = GetPipesInfo(totalPipes);

            return pipingInfo;
        }

    }
}
