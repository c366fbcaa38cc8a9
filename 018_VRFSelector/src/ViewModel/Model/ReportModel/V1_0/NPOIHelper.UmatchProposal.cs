/*
 * Writes a proposal's data into fixed cells of an NPOI worksheet laid out as a template, using
 * localized labels from LanguageHelper.GetControlLanguage and unit strings from a PreferenceUnits
 * object. OutputUmatchSystemProposalToexcel fills the system sheet section by section. Each list
 * grows by inserting rows below its first template row, and a local addRowNum counts every insert
 * so that all later fixed row numbers shift down by the same amount. OutputPiping4Toexcel fills a
 * two-column piping table at rows 23 to 39, shifted by an addRowNum the caller supplies, and ends
 * it with the two-line remark built by GetWaterTPipingRemark.
 */
using System;
using VRFSelector.Common;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        /// <summary>
        /// Fills the Piping4 section: a numbered heading, then a header row pairing two localized
        /// column titles with the length unit. Rows 25 to 38 each hold one Piping4 value in column
        /// 10 and a paired value in column 13, and row 39 holds a remark. Every row is offset by
        /// addRowNum, so the caller must pass the count of rows already inserted above this section
        /// on sheetPiping.
        /// </summary>
        private static void OutputPiping4Toexcel(Piping4 piping4, ISheet sheetPiping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // The section number depends on whether an extra section comes before it: with
            // IsIncludeRE the heading reads "4. " plus the localized title, otherwise "3. ".
            if (IsIncludeRE)
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, @"4. " + LanguageHelper.GetControlLanguage("RT0022"),null);
            }
            else
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, @"3. " + LanguageHelper.GetControlLanguage("RT0022"), null);
            }

            // Both column headers append the length unit in parentheses, for example a title
            // followed by "(m)" when LengthUnitStr is "m", so the values below are read in that
            // unit.
            SetCellValue(sheetPiping, 24 + addRowNum, 10, LanguageHelper.GetControlLanguage("W12077") + @"(" + unit.LengthUnitStr + @")",null);
            SetCellValue(sheetPiping, 24 + addRowNum, 13, LanguageHelper.GetControlLanguage("W12078") + @"(" + unit.LengthUnitStr + @")",null);

            // No unit conversion happens here, so the Piping4 fields are written exactly as they
            // arrive and must already be in the unit named in the headers.
            SetCellValue(sheetPiping, 25 + addRowNum, 10, piping4.m_ITlengthStr,null);
            SetCellValue(sheetPiping, 25 + addRowNum, 13, piping4.m_TotalLenth,null);

            SetCellValue(sheetPiping, 26 + addRowNum, 10, piping4.m_OudsIdusActualLength,null);
            SetCellValue(sheetPiping, 26 + addRowNum, 13, piping4.m_MaxOdusToidusT,null);

            SetCellValue(sheetPiping, 27 + addRowNum, 10, piping4.m_OudsIdusEquivalentLength,null);
            SetCellValue(sheetPiping, 27 + addRowNum, 13, piping4.m_MaxOdusToidusF,null);

            SetCellValue(sheetPiping, 28 + addRowNum, 10, piping4.m_LenFarIdusCloseIdus,null);
            SetCellValue(sheetPiping, 28 + addRowNum, 13, piping4.m_IdusLengthGap,null);

            SetCellValue(sheetPiping, 29 + addRowNum, 10, piping4.m_LenFirtBrachLastIdus,null);
            SetCellValue(sheetPiping, 29 + addRowNum, 13, piping4.m_LenFmFirstBrchToIdus,null);

            SetCellValue(sheetPiping, 30 + addRowNum, 10, piping4.m_FallHeiUpIdusOdus,null);
            SetCellValue(sheetPiping, 30 + addRowNum, 13, piping4.m_MaxFallHeightUp,null);

            SetCellValue(sheetPiping, 31 + addRowNum, 10, piping4.m_FallHeiDownIdusOdus,null);
            SetCellValue(sheetPiping, 31 + addRowNum, 13, piping4.m_MaxFallHeightDown,null);

            SetCellValue(sheetPiping, 32 + addRowNum, 10, piping4.m_FallHeiOdusGenerator,null);
            SetCellValue(sheetPiping, 32 + addRowNum, 13, piping4.m_FallHOdusToTranOrGen,null);

            SetCellValue(sheetPiping, 33 + addRowNum, 10, piping4.m_FallHeiUpIdusIdus,null);
            SetCellValue(sheetPiping, 33 + addRowNum, 13, piping4.m_IdusFallHeight,null);

            SetCellValue(sheetPiping, 34 + addRowNum, 10, piping4.m_LenFirst,null);
            SetCellValue(sheetPiping, 34 + addRowNum, 13, piping4.m_DFirstLength,null);

            SetCellValue(sheetPiping, 35 + addRowNum, 10, piping4.m_LenIdusCloseBranch,null);
            SetCellValue(sheetPiping, 35 + addRowNum, 13, piping4.m_DMaxLengthBetweenIdacAndBranch,null);

            SetCellValue(sheetPiping, 36 + addRowNum, 10, piping4.m_LenRefrigtOdusGenerator,null);
            SetCellValue(sheetPiping, 36 + addRowNum, 13, piping4.m_MaxRefrigtOdusToGenHWat,null);

            SetCellValue(sheetPiping, 37 + addRowNum, 10, piping4.m_AllGeneratorPipeLength,null);
            SetCellValue(sheetPiping, 37 + addRowNum, 13, piping4.m_AllGeneratorLen,null);

            SetCellValue(sheetPiping, 38 + addRowNum, 10, piping4.m_LenGeneratorWaterTank,null);
            SetCellValue(sheetPiping, 38 + addRowNum, 13, piping4.m_WaterTankLength,null);

            // The remark lands in column 1, one row below the last value row, and its two
            // localized texts are separated by a newline.
            SetCellValue(sheetPiping, 39 + addRowNum, 1, GetWaterTPipingRemark(),null);
        }

        /// <summary>
        /// Joins two localized texts with "\n", giving a single cell value that shows as two lines
        /// when the cell wraps text.
        /// </summary>
        private static string GetPipingRemark()
        {
            string remark = LanguageHelper.GetControlLanguage("W12090");
            remark = remark + "\n" + LanguageHelper.GetControlLanguage("W12213");
            return remark;
        }

        /// <summary>
        /// Builds the same two-key text as GetPipingRemark; OutputPiping4Toexcel uses this one for
        /// row 39, so a change here affects only the sheets that call this method.
        /// </summary>
        private static string GetWaterTPipingRemark()
        {
            string remark = LanguageHelper.GetControlLanguage("W12090");
            remark = remark + "\n" + LanguageHelper.GetControlLanguage("W12213");
            return remark;
        }
        /// <summary>
        /// Fills the system sheet from top to bottom. Each variable-length list (units, pipes,
        /// accessories, indoor details, indoor and outdoor electrical data, system piping) writes
        /// its first item into the template row and inserts a new row for every further item.
        /// Because each insert pushes the rest of the template down, addRowNum is added to every
        /// later fixed row number, so the sections must be written in this top-to-bottom order.
        /// </summary>
        private static void OutputUmatchSystemProposalToexcel(ReportSys sysProposal, ISheet sheetSystem, PreferenceUnits unit,
           ICellStyle style, IFont font)
        {
            // Running count of rows inserted so far. It only grows, and every template row number
            // below is offset by its current value.
            int addRowNum = 0;
            int i = 1;
            // Row 8 is where the first entry of m_DictODAC goes; that row already exists in the
            // template, so it needs no insert.
            int index = 8 + addRowNum;
            foreach (ProposalBasicInfo info in sysProposal.m_SysProposal.m_DictODAC)
            {
                // This is true for every item after the first. Trace with addRowNum 0: item one
                // writes row 8 and index becomes 9; item two sees 9 > 8, inserts row 9 and raises
                // addRowNum to 1; item three sees 10 > 9 and inserts again.
                if (index > 8 + addRowNum)
                {
                    IRow RT = sheetSystem.GetRow((index - 1));
                    MyInsertRow(sheetSystem, index, 1, RT);
                    // The new row gets merges over columns 2–3, 4–5 and 6–8, matching cells 2, 4
                    // and 6 written below; each of the other list loops adds its own set of spans.
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 2, 3)); //合并单元格（第一行开始，第一行结束，第一列开始，第一列开始）
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 4, 5));
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 6, 8));
                    // Incrementing here keeps index minus addRowNum constant after the first item,
                    // so the next iteration's test still holds.
                    addRowNum++;
                }
                // Column 1 holds a 1-based sequence number, turned into text by concatenating it
                // with an empty string.
                SetCellValue(sheetSystem, index, 1, i + @"", null);
                SetCellValue(sheetSystem, index, 2, info.m_Model, null);
                SetCellValue(sheetSystem, index, 4, Convert.ToString(info.m_CountInt), null);
                SetCellValue(sheetSystem, index, 6, info.m_Describe, null);
                index++;
                i++;
            }

            // i restarts so that each list has its own numbering starting from 1.
            i = 1;
            SetCellValue(sheetSystem, 13 + addRowNum, 2, unit.PipeDimensionUnitStr, null);
            SetCellValue(sheetSystem, 13 + addRowNum, 4, unit.LengthUnitStr, null);
            SetCellValue(sheetSystem, 13 + addRowNum, 6, unit.PipeDimensionUnitStr, null);
            // Row 14 is the pipe list's first template row. With three m_DictODAC entries,
            // addRowNum is 2 here, so the first pipe lands on row 16.
            index = 14 + addRowNum;
            foreach (Pipes p in sysProposal.m_SysProposal.m_DictPipe)
            {
                if (index > 14 + addRowNum)
                {
                    IRow idrRow = sheetSystem.GetRow((index - 1));
                    MyInsertRow(sheetSystem, index, 1, idrRow);
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 2, 3)); //合并单元格（第一行开始，第一行结束，第一列开始，第一列开始）
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 4, 5));
                    // Pipe rows merge 6–7 instead of 6–8 because column 8 receives m_PipingType on
                    // its own.
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 6, 7));
                    addRowNum++;
                }
                SetCellValue(sheetSystem, index, 1, i + @"", null);
                SetCellValue(sheetSystem, index, 2, p.m_PipediaCol, null);
                SetCellValue(sheetSystem, index, 4, p.m_Length.ToString(), null);
                SetCellValue(sheetSystem, index, 6, p.m_Thickness, null);
                SetCellValue(sheetSystem, index, 8, p.m_PipingType, null);
                index++;
                i++;
            }

            i = 1;
            // The accessory list starts at template row 19 plus every row inserted by the two
            // lists above.
            index = 19 + addRowNum;
            foreach (Accessories a in sysProposal.m_SysProposal.m_Accessories)
            {
                if (index > 19 + addRowNum)
                {
                    IRow idrRow = sheetSystem.GetRow((index - 1));
                    MyInsertRow(sheetSystem, index, 1, idrRow);
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 2, 3));
                    // Accessory rows merge only 2–3 and 6–8; columns 4 and 5 stay separate because
                    // quantity and unit are written to them individually.
                    sheetSystem.AddMergedRegion(new CellRangeAddress(index, index, 6, 8));
                    addRowNum++;
                }
                SetCellValue(sheetSystem, index, 1, i + @"", null);
                SetCellValue(sheetSystem, index, 2, a.m_Item, null);
                // When the accessory's unit text equals the localized UD001 text, the integer
                // quantity is shown. For any other unit, the double quantity is formatted through
                // PageCommon.ConvertToString.
                if (a.m_unit == LanguageHelper.GetControlLanguage("UD001"))
                {
                    SetCellValue(sheetSystem, index, 4, Convert.ToString(a.m_QuantityInt), null);
                }
                else
                {
                    SetCellValue(sheetSystem, index, 4, PageCommon.ConvertToString(a.m_QuantityDouble), null);
                }
                SetCellValue(sheetSystem, index, 5, a.m_unit, null);
                SetCellValue(sheetSystem, index, 6, a.m_Describe, null);
                index++;
                i++;
            }

            // Indexing [0] needs at least one entry in m_IdrElectricCollocate, and row 31 needs
            // one in m_IdrDgnContext. Only the first indoor entry feeds these summary cells;
            // per-entry data comes in the detail tables further down.
            SetCellValue(sheetSystem, 23 + addRowNum, 4, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Model, null);
            SetCellValue(sheetSystem, 24 + addRowNum, 4, sysProposal.m_OdrDetails.m_Model, null);
            SetCellValue(sheetSystem, 25 + addRowNum, 4, sysProposal.m_OdrDetails.m_SeriseName, null);

            SetCellValue(sheetSystem, 28 + addRowNum, 1, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, null);
            SetCellValue(sheetSystem, 28 + addRowNum, 3, sysProposal.m_OdrDetails.m_PowerSupply, null);

            SetCellValue(sheetSystem, 27 + addRowNum, 5, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 27 + addRowNum, 6, unit.PowerUnitStr, null);
            // Power-input columns 7 and 8 are always labelled with the kW enum name, whatever
            // energy unit the user prefers. Other power columns follow unit.PowerUnitStr.
            VRFCommon.Units.Enum.EnergyUnit EnergUnit = VRFCommon.Units.Enum.EnergyUnit.kW;
            SetCellValue(sheetSystem, 27 + addRowNum, 7, Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), EnergUnit), null);
            SetCellValue(sheetSystem, 27 + addRowNum, 8, Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), EnergUnit), null);

            // Row 28 values sit under the row 27 labels: columns 5 and 6 under PowerUnitStr, and
            // columns 7 and 8 under the kW label.
            SetCellValue(sheetSystem, 28 + addRowNum, 5, sysProposal.m_OdrDetails.m_RtTC, null);
            SetCellValue(sheetSystem, 28 + addRowNum, 6, sysProposal.m_OdrDetails.m_RtH, null);
            SetCellValue(sheetSystem, 28 + addRowNum, 7, sysProposal.m_OdrDetails.m_RtPIC, null);
            SetCellValue(sheetSystem, 28 + addRowNum, 8, sysProposal.m_OdrDetails.m_RtPIH, null);

            SetCellValue(sheetSystem, 30 + addRowNum, 1, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 2, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 3, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 4, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 5, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 6, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRowNum, 7, Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), EnergUnit), null);
            SetCellValue(sheetSystem, 30 + addRowNum, 8, Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), EnergUnit), null);

            // Row 31 mixes requirements from the first design context with actual values taken
            // from the outdoor details or the same context, under the unit labels written in row
            // 30.
            SetCellValue(sheetSystem, 31 + addRowNum, 1, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ReqTC, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 2, sysProposal.m_OdrDetails.m_ActlTc, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 3, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ReqSC, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 4, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ActlSC, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 5, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ReqH, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 6, sysProposal.m_OdrDetails.m_ActlH, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 7, sysProposal.m_OdrDetails.m_ActlPIC, null);
            SetCellValue(sheetSystem, 31 + addRowNum, 8, sysProposal.m_OdrDetails.m_ActlPIH, null);

            SetCellValue(sheetSystem, 33 + addRowNum, 1, unit.NosieUnit, null);
            SetCellValue(sheetSystem, 33 + addRowNum, 2, unit.NosieUnit, null);
            SetCellValue(sheetSystem, 33 + addRowNum, 4, unit.WeightUnitStr, null);

            SetCellValue(sheetSystem, 34 + addRowNum, 1, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Noise, null);
            SetCellValue(sheetSystem, 34 + addRowNum, 2, sysProposal.m_OdrDetails.m_Noise, null);
            SetCellValue(sheetSystem, 34 + addRowNum, 3, sysProposal.m_OdrDetails.m_Refrigerant, null);
            SetCellValue(sheetSystem, 34 + addRowNum, 4, sysProposal.m_OdrDetails.m_ExRefrigerant, null);

            SetCellValue(sheetSystem, 39 + addRowNum, 3, unit.TemperatureUnitStr, null);
            SetCellValue(sheetSystem, 39 + addRowNum, 5, unit.TemperatureUnitStr, null);

            // Rows 40 to 43 hold the m_condition fields in this order: the In...C group, the
            // Out...C group, the In...H group and the Out...H group. Each row puts its DBT, WBT
            // and RelativeHumidity field in columns 3, 5 and 7.
            SetCellValue(sheetSystem, 40 + addRowNum, 3, sysProposal.m_OdrDetails.m_condition.m_InDBTC, null);
            SetCellValue(sheetSystem, 40 + addRowNum, 5, sysProposal.m_OdrDetails.m_condition.m_InWBTC, null);
            SetCellValue(sheetSystem, 40 + addRowNum, 7, sysProposal.m_OdrDetails.m_condition.m_InRelativeHumidityC, null);

            SetCellValue(sheetSystem, 41 + addRowNum, 3, sysProposal.m_OdrDetails.m_condition.m_OutDBTC, null);
            SetCellValue(sheetSystem, 41 + addRowNum, 5, sysProposal.m_OdrDetails.m_condition.m_OutWBTC, null);
            SetCellValue(sheetSystem, 41 + addRowNum, 7, sysProposal.m_OdrDetails.m_condition.m_OutRelativeHumidityC, null);

            SetCellValue(sheetSystem, 42 + addRowNum, 3, sysProposal.m_OdrDetails.m_condition.m_InDBTH, null);
            SetCellValue(sheetSystem, 42 + addRowNum, 5, sysProposal.m_OdrDetails.m_condition.m_InWBTH, null);
            SetCellValue(sheetSystem, 42 + addRowNum, 7, sysProposal.m_OdrDetails.m_condition.m_InRelativeHumidityH, null);


            SetCellValue(sheetSystem, 43 + addRowNum, 3, sysProposal.m_OdrDetails.m_condition.m_OutDBTH, null);
            SetCellValue(sheetSystem, 43 + addRowNum, 5, sysProposal.m_OdrDetails.m_condition.m_OutWBTH, null);
            // When m_IsWater is true, this last humidity cell shows "-" instead of
            // m_OutRelativeHumidityH; the other condition cells are always written.
            SetCellValue(sheetSystem, 43 + addRowNum, 7,
                         sysProposal.m_OdrDetails.m_IsWater ? "-" : sysProposal.m_OdrDetails.m_condition.m_OutRelativeHumidityH, null);


            // Row 46 holds the unit labels for the indoor detail table that follows.
            int tempint = 46 + addRowNum;
            SetCellValue(sheetSystem, tempint, 3, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, tempint, 4, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, tempint, 6, unit.LengthUnitStr, null);
            SetCellValue(sheetSystem, tempint, 7, unit.PressureUnitStr, null);
            tempint += 1;

            // The detail rows are written only when m_IdrElectricCollocate has entries, while the
            // rows themselves come from m_IdrDgnContext.
            if (sysProposal.m_IdrDetails.m_IdrElectricCollocate.Count > 0)
            {
                int tempRowDetail = 47 + addRowNum;
                foreach (IdrDgnContext idrDgnContext in sysProposal.m_IdrDetails.m_IdrDgnContext)
                {
                    // This uses the same first-row-then-insert scheme as the lists above, but adds
                    // no merges. addRowNum still grows, so the electrical tables below shift with
                    // it.
                    if (tempRowDetail > 47 + addRowNum)
                    {
                        IRow Detail = sheetSystem.GetRow((tempRowDetail - 1));
                        MyInsertRow(sheetSystem, tempRowDetail, 1, Detail);
                        addRowNum++;
                    }
                    SetCellValue(sheetSystem, tempRowDetail, 1, idrDgnContext.m_Name, null);
                    SetCellValue(sheetSystem, tempRowDetail, 2, idrDgnContext.m_Describe, null);
                    SetCellValue(sheetSystem, tempRowDetail, 3, idrDgnContext.m_RtTC, null);
                    SetCellValue(sheetSystem, tempRowDetail, 4, idrDgnContext.m_RtH, null);
                    SetCellValue(sheetSystem, tempRowDetail, 5, idrDgnContext.m_Controller, null);
                    SetCellValue(sheetSystem, tempRowDetail, 6, idrDgnContext.m_DiffH, null);
                    SetCellValue(sheetSystem, tempRowDetail, 7, idrDgnContext.m_DgnESP, null);
                    SetCellValue(sheetSystem, tempRowDetail, 8, idrDgnContext.m_Remark, null);
                    tempRowDetail += 1;
                }

            }

            // Header row for the indoor electrical table. Size is labelled with a fixed "mm" and
            // the breaker with "A", whatever the unit preferences are.
            int tempINT = 53 + addRowNum;
            SetCellValue(sheetSystem, tempINT, 2, "mm", null);
            SetCellValue(sheetSystem, tempINT, 3, unit.WeightUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 4, unit.PressureUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 5, unit.WindVolUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 7, "A", null);
            SetCellValue(sheetSystem, tempINT, 8, unit.WringDiaUnitStr, null);
            tempINT = tempINT + 1;


            foreach (IdrElectricCollocate idr in sysProposal.m_IdrDetails.m_IdrElectricCollocate)
            {
                // tempINT starts at 54 + addRowNum, so the first entry reuses the template row and
                // each later entry inserts a row; this table adds no merges.
                if (tempINT > 54 + addRowNum)
                {
                    IRow tempODR = sheetSystem.GetRow((tempINT - 1));
                    MyInsertRow(sheetSystem, tempINT, 1, tempODR);
                    addRowNum++;
                }
                SetCellValue(sheetSystem, tempINT, 1, idr.m_Model, null);
                SetCellValue(sheetSystem, tempINT, 2, idr.m_size, null);
                SetCellValue(sheetSystem, tempINT, 3, idr.m_NetWeight, null);
                SetCellValue(sheetSystem, tempINT, 4, idr.m_PressureRange, null);
                SetCellValue(sheetSystem, tempINT, 5, idr.m_Airflow, null);
                SetCellValue(sheetSystem, tempINT, 6, idr.m_PowerSupply, null);
                // A null m_Breaker, and below it a null m_Wiresectioncores, is printed as "/"; an
                // empty string is written as it is.
                if (idr.m_Breaker == null)
                {
                    SetCellValue(sheetSystem, tempINT, 7, "/", null);
                }
                else
                {
                    SetCellValue(sheetSystem, tempINT, 7, idr.m_Breaker, null);
                }
                if (idr.m_Wiresectioncores == null)
                {
                    SetCellValue(sheetSystem, tempINT, 8, "/", null);
                }
                else
                {
                    SetCellValue(sheetSystem, tempINT, 8, idr.m_Wiresectioncores, null);
                }
                tempINT += 1;
            }

            // Header row for the outdoor electrical table: size is labelled "mm", and the breaker
            // column and the m_FLA, m_MCA and m_MOP columns are labelled "A".
            tempINT = 59 + addRowNum;
            SetCellValue(sheetSystem, tempINT, 2, "mm", null);
            SetCellValue(sheetSystem, tempINT, 3, unit.WeightUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 4, "A", null);
            SetCellValue(sheetSystem, tempINT, 5, unit.WringDiaUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 6, "A", null);
            SetCellValue(sheetSystem, tempINT, 7, "A", null);
            SetCellValue(sheetSystem, tempINT, 8, "A", null);
            tempINT = tempINT + 1;

            foreach (OdrElectricCollocate odac in sysProposal.m_OdrDetails.m_ElectricCollocates)
            {
                if (tempINT > 60 + addRowNum)
                {
                    IRow tempODR = sheetSystem.GetRow((tempINT - 1));
                    MyInsertRow(sheetSystem, tempINT, 1, tempODR);
                    addRowNum++;
                }
                SetCellValue(sheetSystem, tempINT, 1, odac.m_Model, null);
                SetCellValue(sheetSystem, tempINT, 2, odac.m_Size, null);
                SetCellValue(sheetSystem, tempINT, 3, odac.m_NetWeight, null);
                // For outdoor entries the placeholder test is the string "-", not null. A breaker
                // of "-" is printed as "/", while a null breaker is passed straight to
                // SetCellValue.
                if (odac.m_Breaker == "-")
                {
                    SetCellValue(sheetSystem, tempINT, 4, "/", null);
                }
                else
                {
                    SetCellValue(sheetSystem, tempINT, 4, odac.m_Breaker, null);
                }
                SetCellValue(sheetSystem, tempINT, 5, odac.m_Wiresectioncores, null);
                SetCellValue(sheetSystem, tempINT, 6, odac.m_FLA, null);
                SetCellValue(sheetSystem, tempINT, 7, odac.m_MCA, null);
                SetCellValue(sheetSystem, tempINT, 8, odac.m_MOP, null);
                tempINT += 1;
            }

            // Header row for the system piping table, with units for the value columns 2, 4 and 7.
            tempINT = 67 + addRowNum;
            SetCellValue(sheetSystem, tempINT, 2, unit.PipeDimensionUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 4, unit.PipeDimensionUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 7, unit.LengthUnitStr, null);
            tempINT += 1;


            foreach (SysPiping spiping in sysProposal.m_Pipings.m_SysPiping)
            {
                // After the first entry each row is inserted and merged over 2–3, 4–6 and 7–8, so
                // the three values land in cells 2, 4 and 7.
                if (tempINT > 68 + addRowNum)
                {
                    IRow tempRow = sheetSystem.GetRow((tempINT - 1));
                    MyInsertRow(sheetSystem, tempINT, 1, tempRow);
                    sheetSystem.AddMergedRegion(new CellRangeAddress(tempINT, tempINT, 2, 3)); //合并单元格（第一行开始，第一行结束，第一列开始，第一列开始）
                    sheetSystem.AddMergedRegion(new CellRangeAddress(tempINT, tempINT, 4, 6));
                    sheetSystem.AddMergedRegion(new CellRangeAddress(tempINT, tempINT, 7, 8));
                    addRowNum++;
                }
                // Only an empty m_Location becomes "-"; a null one fails the == "" test and is
                // passed through unchanged.
                SetCellValue(sheetSystem, tempINT, 1, spiping.m_Location == "" ? "-" : spiping.m_Location, null);
                SetCellValue(sheetSystem, tempINT, 2, spiping.m_Liquid, null);
                SetCellValue(sheetSystem, tempINT, 4, spiping.m_GasLow, null);
                SetCellValue(sheetSystem, tempINT, 7, spiping.m_TotalLength, null);
                tempINT += 1;
            }

            // This summary block follows the piping list; by now addRowNum totals the inserts from
            // all seven lists above.
            tempINT = 73 + addRowNum;
            // m_Pipings must actually be a Piping: the as-cast yields null for any other type, and
            // the first field access below would then throw a NullReferenceException.
            Piping piping = sysProposal.m_Pipings as Piping;
            SetCellValue(sheetSystem, tempINT, 3, unit.LengthUnitStr, null);
            SetCellValue(sheetSystem, tempINT, 6, unit.LengthUnitStr, null);
            tempINT += 1;
            // The two rows after the label row each pair a Piping value in column 3 with a second
            // value in column 6, under the length-unit labels written just above.
            SetCellValue(sheetSystem, tempINT, 3, piping.m_TotalPipeLength, null);
            SetCellValue(sheetSystem, tempINT, 6, piping.m_TotalLenth, null);
            tempINT += 1;
            SetCellValue(sheetSystem, tempINT, 3, piping.m_OdusIdusUpper, null);
            SetCellValue(sheetSystem, tempINT, 6, piping.m_MaxFallHeightUp, null);
        }
    }
}
