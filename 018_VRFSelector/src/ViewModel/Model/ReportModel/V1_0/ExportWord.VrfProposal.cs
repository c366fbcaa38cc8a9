/*
 * Writes the system proposal section of a portrait Word report from reportSys.m_SysProposal. It
 * adds a level-3 heading, then up to three numbered level-4 sub-sections, each with one DocX table
 * of items. Each table is sized from the counts of the lists it prints, gets a localized header
 * row, and is filled one row per item in a fixed order by a running row cursor. When
 * configInfo.IsShowPrice() is true, tables gain two price columns and a subtotal row, the
 * subtotals add into a grand total, and a closing table shows that total. Styling helpers, fonts,
 * colors, configInfo and chapterSeting come from the rest of the partial class.
 */
using System;
using Xceed.Words.NET;
using System.Collections.Generic;
using VRFSelector.Common;
using VRFCommon.Units.Enum;
using VRFCommon.Units;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// Portrait part of ExportWord
    /// </summary>
    public partial class ExportWord
    {
        /// <summary>
        /// write vrf system proposal in portrait
        /// </summary>
        private static void WriteVRFSysProposalForPortrait(DocX document, ReportSys reportSys,
            string title, PreferenceUnits unit, PreferencePrices price, int startTitle = 0)
        {
            // Numbering prefixes for the sub-section headings. Each written sub-section takes
            // strList[0] for its title and then removes it, so the next written sub-section gets
            // the next number. All three sub-sections test the same chapter flag, so they appear
            // either as 1., 2., 3. or not at all.
            List<string> strList = new List<string>();
            strList.Add("1. "); 
            strList.Add("2. ");
            strList.Add("3. ");

            // Every list and value read below comes from this proposal object. Count is read on
            // each list without a null check, so a null list throws here instead of producing an
            // empty table.
            var p = reportSys.m_SysProposal;
            var p10 = document.InsertParagraph();
            // The heading number joins the caller's title and startTitle. For example, title "3"
            // and startTitle 2 give "3.2 " followed by the localized section name; with the
            // default startTitle it reads "3.0 ".
            var title30 = title + "." + startTitle.ToString() + " " + LanguageHelper.GetControlLanguage("R0052");
            SetTitleStyle(p10, "Heading3", title30, _strFontFamily, 14, _colorSmallTitle);
            // Empty paragraph that spaces the section heading from the first sub-section.
            document.InsertParagraph();

            // Grand total over all sub-sections. It only grows inside IsShowPrice branches, so
            // when prices are hidden it stays 0 and is never printed.
            double dbTotalPrice = 0.0;
            // First sub-section: one table listing the m_DictODAC entries followed by the m_Mode
            // entries.
            if (chapterSeting.Chapter.Vchapter3_7)
            {
                var p13 = document.InsertParagraph();
                var title31 = strList[0] + LanguageHelper.GetControlLanguage("W12034");
                SetTitleStyle(p13, "Heading4", title31, _strFontFamily, 14, _colorTitleTwo);
                List<ProposalBasicInfo> lODACInfo = p.m_DictODAC;
                // Row count for this table, one per entry in both lists. It must equal the number
                // of rows the two loops below write, otherwise item rows and the subtotal row
                // index drift apart and writes land in the wrong row or outside the table.
                int sum32 = lODACInfo.Count + p.m_Mode.Count;
                // Anchor paragraph; the table is inserted right after it, so it sits under this
                // sub-section's heading.
                var p14 = document.InsertParagraph();
                Table t9 = null;
                if (configInfo.IsShowPrice())
                {

                    // With prices the table has six columns and sum32 + 2 rows: the header, one
                    // row per item, and a subtotal row at index sum32 + 1. Example: 2 entries in
                    // m_DictODAC and 3 in m_Mode give sum32 = 5, a 7-row table, items in rows 1 to
                    // 5 and the subtotal in row 6.
                    t9 = p14.InsertTableAfterSelf(sum32 + 2, 6);
                    SetTableStyle(t9, new float[] { 8, 15, 20, 9, 9, 9, }, _tableTotalWidth);
                    // Both merges act on the subtotal row and run before any text goes into it.
                    // Afterwards the code writes the label to cell 0 and the sum to cell 1 of that
                    // row.
                    TableMergeCells(t9, sum32 + 1, 0, 2);
                    TableMergeCells(t9, sum32 + 1, 1, 3);
                }
                else
                {
                    // Without prices there are four columns and only sum32 + 1 rows. No subtotal
                    // row exists, so every merge and total write stays inside IsShowPrice
                    // branches.
                    t9 = p14.InsertTableAfterSelf(sum32 + 1, 4);
                    // One width per column; the array length matches the four-column layout, just
                    // as the six-value array matches the six-column one.
                    SetTableStyle(t9, new float[] { 16, 15, 24, 9, }, _tableTotalWidth);

                }


                // Borders are applied before the cells are filled; the item tables all use this
                // helper.
                SetTableBorder(t9);
                // Header cells are written bold in _colorTable; item cells further down use
                // non-bold _colorFont.
                SetCellStyle(t9, 0, 0, LanguageHelper.GetControlLanguage("R0003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t9, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t9, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t9, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(t9, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t9, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // The subtotal label goes into column 0 of the reserved last row, which exists
                    // only in the priced layout.
                    SetCellStyle(t9, sum32 + 1, 0, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }
                // Marks the first row as a header row, which Word repeats at the top of each page
                // when the table breaks across pages.
                t9.Rows[0].TableHeader = true;
                // Row cursor starting below the header. Each written item advances it by one, so
                // after both loops it equals sum32 + 1, the subtotal row index.
                int count121 = 1;
                double dbPriceTotal = 0;
                // An empty list writes no rows and leaves the cursor where it was.
                if (lODACInfo.Count > 0)
                {
                    foreach (ProposalBasicInfo b in lODACInfo)
                    {
                        // The type column shows localized text looked up by the description of the
                        // item's m_Type value.
                        SetCellStyle(t9, count121, 0, LanguageHelper.GetControlLanguage(b.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t9, count121, 1, b.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t9, count121, 2, b.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The quantity column holds the integer count with no unit attached.
                        SetCellStyle(t9, count121, 3, Convert.ToString(b.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            // The unit price gets a suffix from GetUnitStr, which depends on the
                            // item's device type, the current calculation type and the price
                            // preferences. The line total in the next column is printed bare.
                            string unitStr = GetUnitStr(b.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t9, count121, 4, b.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t9, count121, 5, b.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            // The subtotal adds each item's stored m_TotalPrice as is; nothing
                            // here recomputes it from unit price and count.
                            dbPriceTotal += b.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }

                // m_Mode rows follow directly after the m_DictODAC rows, continuing the same row
                // cursor.
                if (p.m_Mode.Count > 0)
                {
                    foreach (ProposalBasicInfo mode in p.m_Mode)
                    {
                        SetCellStyle(t9, count121, 0, LanguageHelper.GetControlLanguage(mode.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t9, count121, 1, mode.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t9, count121, 2, mode.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t9, count121, 3, Convert.ToString(mode.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(mode.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t9, count121, 4, mode.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t9, count121, 5, mode.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += mode.m_TotalPrice;
                        }
                        count121 += 1;
                    }

                }
                // Writes the subtotal into the row the cursor now points at, which is the reserved
                // last row, then adds it to the grand total. If both lists are empty the table
                // holds only the header and a subtotal row showing 0.
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(t9, count121, 1, dbPriceTotal.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    dbTotalPrice += dbPriceTotal;
                }
                // Uses up the current number so the next sub-section takes the following prefix.
                strList.Remove(strList[0]);
            }
            // Second sub-section, gated by the same chapter flag as the first.
            if (chapterSeting.Chapter.Vchapter3_7)
            {
                // The second table is sized from six lists. The loops below print them in another
                // order (m_Controller, m_DictBranch, m_Dict_RE_Pipe, m_EXV, m_SafetyAlarms,
                // m_BlockValve). Only the total matters for the row layout, so a list added to the
                // loops must also be added to this sum.
                int sum12 = p.m_DictBranch.Count + p.m_Dict_RE_Pipe.Count + p.m_Controller.Count + p.m_EXV.Count
                            + p.m_BlockValve.Count + p.m_SafetyAlarms.Count;
                var p15 = document.InsertParagraph();
                var title31 = strList[0] + LanguageHelper.GetControlLanguage("RT0017");
                SetTitleStyle(p15, "Heading4", title31, _strFontFamily, 14, _colorTitleTwo);
                var p21 = document.InsertParagraph();
                Table t13 = null;
                // Same layout rules as the first table: six columns and a merged subtotal row when
                // prices are shown, four columns otherwise.
                if (configInfo.IsShowPrice())
                {

                    t13 = p21.InsertTableAfterSelf(sum12 + 2, 6);
                    SetTableStyle(t13, new float[] { 8, 15, 20, 9, 9, 9, }, _tableTotalWidth);
                    TableMergeCells(t13, sum12 + 1, 0, 2);
                    TableMergeCells(t13, sum12 + 1, 1, 3);
                }
                else
                {
                    t13 = p21.InsertTableAfterSelf(sum12 + 1, 4);
                    // The unpriced widths here differ from the first table's, though the column
                    // count is the same.
                    SetTableStyle(t13, new float[] { 18, 12, 24, 9, }, _tableTotalWidth);

                }


                SetTableBorder(t13);

                t13.Rows[0].TableHeader = true;
                SetCellStyle(t13, 0, 0, LanguageHelper.GetControlLanguage("R0003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t13, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t13, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t13, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(t13, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t13, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t13, sum12 + 1, 0, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }
                // A fresh cursor and subtotal for this table. Each is declared inside its own if
                // block, so it does not clash with the same names used in the first sub-section.
                int count121 = 1;
                double dbPriceTotal = 0;


                // Controller rows are written first and start at row 1.
                if (p.m_Controller.Count > 0)
                {
                    foreach (ProposalBasicInfo controlme in p.m_Controller)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(controlme.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, controlme.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, controlme.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(controlme.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(controlme.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, controlme.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, controlme.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += controlme.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }

                // Branch rows continue from wherever the controller rows stopped.
                if (p.m_DictBranch.Count > 0)
                {
                    foreach (ProposalBasicInfo Branch in p.m_DictBranch)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(Branch.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, Branch.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, Branch.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(Branch.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(Branch.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, Branch.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, Branch.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += Branch.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }

                // m_Dict_RE_Pipe rows come next with the same column layout as the other item
                // rows.
                if (p.m_Dict_RE_Pipe.Count > 0)
                {
                    foreach (ProposalBasicInfo reItem in p.m_Dict_RE_Pipe)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(reItem.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, reItem.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, reItem.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(reItem.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(reItem.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, reItem.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, reItem.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += reItem.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }

                if (p.m_EXV.Count > 0)
                {
                    foreach (ProposalBasicInfo eXV in p.m_EXV)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(eXV.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, eXV.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, eXV.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(eXV.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(eXV.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, eXV.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, eXV.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += eXV.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }

                // Safety alarm rows come before block valve rows, the reverse of their order in
                // the count above; that only changes row order, not the row total.
                if (p.m_SafetyAlarms.Count > 0)
                {
                    foreach (ProposalBasicInfo safety in p.m_SafetyAlarms)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(safety.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, safety.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, safety.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(safety.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(safety.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, safety.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, safety.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += safety.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }
                if (p.m_BlockValve.Count > 0)
                {
                    foreach (ProposalBasicInfo block in p.m_BlockValve)
                    {
                        SetCellStyle(t13, count121, 0, LanguageHelper.GetControlLanguage(block.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 1, block.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 2, block.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t13, count121, 3, Convert.ToString(block.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(block.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t13, count121, 4, block.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t13, count121, 5, block.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += block.m_TotalPrice;
                        }
                        count121 += 1;
                    }
                }
                // After all six loops the cursor equals sum12 + 1, the reserved subtotal row, and
                // the subtotal joins the grand total.
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(t13, count121, 1, dbPriceTotal.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    dbTotalPrice += dbPriceTotal;
                }
                strList.Remove(strList[0]);
            }
            //pipes part
            if (chapterSeting.Chapter.Vchapter3_7)

            {
                // The third table counts m_DictPipe and m_Accessories entries. One more row is
                // reserved below when m_DictPipeWater has a positive length.
                var sum2 = p.m_DictPipe.Count + p.m_Accessories.Count;
                var p16 = document.InsertParagraph();
                var title31 = strList[0] + LanguageHelper.GetControlLanguage("RT0027");
                SetTitleStyle(p16, "Heading4", title31, _strFontFamily, 14, _colorTitleTwo);
                // The same m_Length > 0 test guards the water row written later, keeping the count
                // and the rows in step. For example, 4 pipes, 1 accessory and a positive water
                // length give sum2 = 6 and, with prices, an 8-row table with the subtotal in row
                // 7.
                if (p.m_DictPipeWater.m_Length > 0)
                {
                    sum2++;
                }
                var p22 = document.InsertParagraph();

                Table t7 = null;
                if (configInfo.IsShowPrice())
                {

                    t7 = p22.InsertTableAfterSelf(sum2 + 2, 6);
                    SetTableStyle(t7, new float[] { 8, 15, 20, 9, 9, 9, }, _tableTotalWidth);
                    TableMergeCells(t7, sum2 + 1, 0, 2);
                    TableMergeCells(t7, sum2 + 1, 1, 3);
                }
                else
                {
                    // The unpriced layout reuses the second table's widths.
                    t7 = p22.InsertTableAfterSelf(sum2 + 1, 4);
                    SetTableStyle(t7, new float[] { 18, 12, 24, 9, }, _tableTotalWidth);

                }

                SetTableBorder(t7);
                t7.Rows[0].TableHeader = true;
                SetCellStyle(t7, 0, 0, LanguageHelper.GetControlLanguage("R0003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Column 1's header comes from a different key than in the other two tables; in
                // this table that column holds pipe diameters, not m_Model.
                SetCellStyle(t7, 0, 1, LanguageHelper.GetControlLanguage("RT0028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t7, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t7, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(t7, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t7, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t7, sum2 + 1, 0, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }

                // The cursor starts below the header and ends at sum2 + 1 after pipes, the
                // optional water row and accessories.
                int count = 1;
                double dbPriceTotal = 0;


                if (p.m_DictPipe.Count > 0)
                {
                    foreach (Pipes pipe in p.m_DictPipe)
                    {
                        SetCellStyle(t7, count, 0, LanguageHelper.GetControlLanguage(pipe.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The diameter text follows the pipe dimension setting: m_PipediaCol when
                        // it is Decimal, m_PipediaCol_Imperial otherwise.
                        SetCellStyle(t7, count, 1, (UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? pipe.m_PipediaCol : pipe.m_PipediaCol_Imperial), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t7, count, 2, pipe.m_PipingType, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // For pipes the quantity column shows the length followed by the preferred
                        // length unit label, not an item count.
                        SetCellStyle(t7, count, 3, pipe.m_Length.ToString() + " " + unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(pipe.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t7, count, 4, pipe.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t7, count, 5, pipe.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += pipe.m_TotalPrice;
                        }

                        count += 1;
                    }
                }

                // The water pipe gets a single row with the fixed size label "DN25" and localized
                // type and description texts. It is written only under the same positive-length
                // test that reserved its row in sum2.
                if (p.m_DictPipeWater.m_Length > 0)
                {
                    SetCellStyle(t7, count, 0, LanguageHelper.GetControlLanguage("M10024"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t7, count, 1, "DN25", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t7, count, 2, LanguageHelper.GetControlLanguage("W12999"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Its length is printed with the same preferred length unit as the other pipe
                    // rows.
                    SetCellStyle(t7, count, 3, Convert.ToString(p.m_DictPipeWater.m_Length) + " " + unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    if (configInfo.IsShowPrice())
                    {
                        string unitStr = GetUnitStr(p.m_DictPipeWater.m_deviceType, UnitsSetting.CalcType, price);
                        SetCellStyle(t7, count, 4, p.m_DictPipeWater.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t7, count, 5, p.m_DictPipeWater.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        dbPriceTotal += p.m_DictPipeWater.m_TotalPrice;
                    }

                    count += 1;
                }

                if (p.m_Accessories.Count > 0)
                {
                    foreach (Accessories acc in p.m_Accessories)
                    {
                        // Accessory rows use the accessory's own m_Item text as the type and a
                        // dash in the size column.
                        SetCellStyle(t7, count, 0, acc.m_Item, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t7, count, 1, "-", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t7, count, 2, acc.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The quantity is the double m_QuantityDouble formatted by
                        // PageCommon.ConvertToString, followed by the accessory's own unit text
                        // instead of the length unit.
                        SetCellStyle(t7, count, 3, PageCommon.ConvertToString(acc.m_QuantityDouble) + " " + acc.m_unit, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string unitStr = GetUnitStr(acc.m_deviceType, UnitsSetting.CalcType, price);
                            SetCellStyle(t7, count, 4, acc.m_Price.ToString() + unitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(t7, count, 5, acc.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            dbPriceTotal += acc.m_TotalPrice;
                        }

                        count += 1;
                    }
                }

                if (configInfo.IsShowPrice())
                {
                    // Writes the pipe table's subtotal into its reserved last row and adds it to
                    // the grand total.
                    SetCellStyle(t7, count, 1, dbPriceTotal.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    dbTotalPrice += dbPriceTotal;
                }
                // Uses up the last prefix, leaving strList empty when all three sub-sections ran.
                strList.Remove(strList[0]);
            }

            // The grand total table is built only in the priced layout and after all sub-sections,
            // so every subtotal is already included. If the chapter flag is off, it still appears
            // and shows 0.
            if (configInfo.IsShowPrice())
            {
                // total
                var p23 = document.InsertParagraph();
                // A single row of three cells: the localized total label, the summed value, and
                // price.PriceStr.
                Table t10 = p23.InsertTableAfterSelf(1, 3);
                SetTableStyle(t10, new float[] { 15, 10, 5 }, _tableTotalWidth);
                // All six border kinds are set one by one with _commonBorder2, not through
                // SetTableBorder as for the item tables.
                t10.SetBorder(TableBorderType.Bottom, _commonBorder2);
                t10.SetBorder(TableBorderType.Top, _commonBorder2);
                t10.SetBorder(TableBorderType.Right, _commonBorder2);
                t10.SetBorder(TableBorderType.Left, _commonBorder2);
                t10.SetBorder(TableBorderType.InsideV, _commonBorder2);
                t10.SetBorder(TableBorderType.InsideH, _commonBorder2);
                SetCellStyle(t10, 0, 0, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Printed with the default double-to-string conversion, which follows the current
                // culture's number format.
                SetCellStyle(t10, 0, 1, dbTotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(t10, 0, 2, price.PriceStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
        }
    }
}
