/*
 * Writes chapter 2 of a Word report: a level-one heading, then up to three priced equipment
 * tables, then an optional one-row total table, all appended in order to the given DocX. Each
 * table is sized before it is filled, from the counts of the proposal lists it will show plus one
 * header row, and its rows are then written by a running index, so the counts and the fill loops
 * must cover the same items. Column layout switches between six columns with prices and four
 * without, following configInfo.IsShowPrice(). A single running sum collects every priced row's
 * total across the enabled subsections and feeds the closing total table. The method relies on
 * static members of the partial class shared with the other report writers: fonts, colors, the
 * chapter flags and the cell, table and title styling helpers.
 */
using System;
using System.Collections.Generic;
using Xceed.Words.NET;
using VRFSelector.Common;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// Appends the whole chapter to document and returns nothing. reportInfo.m_ProjectProposal
        /// supplies every row, unit supplies the length suffix for pipe rows, and price supplies
        /// the currency text for the total and is passed to GetUnitStr for the per-unit price
        /// suffix.
        /// </summary>
        private static void WriteProjectProposalForPortrait(DocX document, Report reportInfo, PreferenceUnits unit, PreferencePrices price)
        {
            // Subsection labels are handed out in order. Each enabled subsection reads numList[0]
            // for its heading and then removes it, so numbering stays gapless when a subsection is
            // switched off. Example: with chapter2_1 off and the other two on, the control parts
            // table becomes "2.1 " and the piping table "2.2 ". Remove(numList[0]) drops the first
            // matching string, which is index 0 because the three labels differ.
            List<string> numList = new List<string>();
            numList.Add("2.1 ");
            numList.Add("2.2 ");
            numList.Add("2.3 ");

            // All list and pipe data for the three tables is read from this one proposal object.
            ProjectProposal output = reportInfo.m_ProjectProposal;
            // The chapter heading is written unconditionally, even when all three subsection flags
            // are off, in which case only this heading (and possibly an empty total) appears.
            Paragraph paragraphHeadOne = document.InsertParagraph();
            string title = "2. " + LanguageHelper.GetControlLanguage("R002");
            SetTitleStyle(paragraphHeadOne, "Heading1", title, _strFontFamily, _iFontSizeOne, _colorTitle);

            // Only rows of enabled subsections add to this sum, and only while prices are shown.
            // When prices are hidden it stays 0 and the total table is skipped, so a disabled
            // subsection's prices never reach the total.
            double sumPrice = 0.00;

            #region  整机技术参数
            // Subsection for whole units: outdoor unit rows first, then the m_Mode rows, in one
            // table.
            if (chapterSeting.Chapter.chapter2_1)
            {
                Paragraph paragraphHeadTwoOne = document.InsertParagraph();
                string title21 = numList[0] + LanguageHelper.GetControlLanguage("W12034");
                SetTitleStyle(paragraphHeadTwoOne, "Heading2", title21, _strFontFamily, 14, _colorTitleTwo);

                // Row count is outdoor entries plus m_Mode entries. The table gets one extra row
                // for the header. Example: 3 outdoor and 2 mode entries give a 6-row table, with
                // data in rows 1 to 5. If both lists are empty, a table with just the header row
                // is still written.
                List<ProposalBasicInfo> outdoorLists = output.m_DictODAC;
                int rowCount21 = outdoorLists.Count + output.m_Mode.Count;
                Paragraph paragraph211 = document.InsertParagraph();
                Table wordTable211 = null;
                // With prices, six columns are created and the width array has six entries.
                // Without prices, four columns with a four-entry array. Each width array must have
                // one entry per column created.
                if (configInfo.IsShowPrice())
                {

                    wordTable211 = paragraph211.InsertTableAfterSelf(rowCount21 + 1, 6);
                    SetTableStyle(wordTable211, new float[] { 8, 15, 20, 9, 9, 9 }, _tableTotalWidth);
                }
                else
                {
                    wordTable211 = paragraph211.InsertTableAfterSelf(rowCount21 + 1, 4);
                    SetTableStyle(wordTable211, new float[] { 16, 15, 24, 9 }, _tableTotalWidth);
                }
                SetTableBorder(wordTable211);
                // Header row: bold cells in the table header color. The four shared columns are
                // type, model, description and quantity. The two price columns are added only when
                // the table was created with six columns, so column indexes 4 and 5 are never
                // touched in the four-column layout.
                SetCellStyle(wordTable211, 0, 0, LanguageHelper.GetControlLanguage("R0003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable211, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable211, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable211, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(wordTable211, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(wordTable211, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }
                // Marks row 0 as a table header row, so Word repeats it at the top of each page
                // when the table breaks across pages.
                wordTable211.Rows[0].TableHeader = true;
                // Next data row to fill. It starts below the header and is shared by both loops,
                // so m_Mode rows continue directly after the outdoor rows.
                int i = 1;

                if (outdoorLists.Count > 0)
                {
                    foreach (ProposalBasicInfo info in outdoorLists)
                    {
                        // The type column localizes the enum's description text rather than
                        // printing the enum value itself.
                        SetCellStyle(wordTable211, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable211, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable211, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Quantity column shows the integer count m_CountInt as plain text with no
                        // unit.
                        SetCellStyle(wordTable211, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            // The unit price gets a suffix from GetUnitStr, chosen by the row's
                            // device type, the current calculation type setting and the price
                            // preferences. The total price column is printed without a suffix.
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable211, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable211, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            // Adds this row's total to the chapter-wide sum used by the closing
                            // total table.
                            sumPrice += info.m_TotalPrice;
                        }
                        i = i + 1;
                    }
                }
                // Mode rows use the same column layout and price handling as the outdoor rows
                // above.
                if (output.m_Mode.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_Mode)
                    {
                        SetCellStyle(wordTable211, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable211, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable211, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable211, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable211, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable211, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i = i + 1;
                    }
                }

                // Consumes the label just used, so the next enabled subsection takes the following
                // number.
                numList.Remove(numList[0]);
            }

            #endregion

            
            #region 系统控制零件选型
            // Subsection for system control parts, built from six lists in one table.
            if (chapterSeting.Chapter.chapter2_2)
            {
                // The row count adds all six lists. The fill order below (controllers, branches,
                // RE pipes, EXV, safety alarms, block valves) differs from this sum's order, which
                // is harmless, but adding or removing a list in one place without the other would
                // make rows run past the table or leave blank rows at the end. The name rowCount21
                // is reused in each subsection as its own local.
                int rowCount21 = output.m_DictBranch.Count + output.m_Dict_RE_Pipe.Count + output.m_Controller.Count + output.m_EXV.Count + output.m_BlockValve.Count + output.m_SafetyAlarms.Count;

                Paragraph paragraphHeadTwo2 = document.InsertParagraph();
                string title22 = numList[0] + LanguageHelper.GetControlLanguage("RT0017");
                SetTitleStyle(paragraphHeadTwo2, "Heading2", title22, _strFontFamily, 14, _colorTitleTwo);

                Paragraph paragraph212 = document.InsertParagraph();

                Table wordTable212 = null;
                if (configInfo.IsShowPrice())
                {
                    wordTable212 = paragraph212.InsertTableAfterSelf(rowCount21 + 1, 6);
                    SetTableStyle(wordTable212, new float[] { 8, 15, 20, 9, 9, 9 }, _tableTotalWidth);
                }
                else
                {
                    wordTable212 = paragraph212.InsertTableAfterSelf(rowCount21 + 1, 4);
                    // The four-column layout here uses different widths from subsection 2.1,
                    // giving the type column more room.
                    SetTableStyle(wordTable212, new float[] { 18, 12, 24, 9 }, _tableTotalWidth);
                }

                SetTableBorder(wordTable212);
                // The header flag is set before the header cells are filled here. The order does
                // not matter, since both act on row 0 of an already created table.
                wordTable212.Rows[0].TableHeader = true;

                SetCellStyle(wordTable212, 0, 0, LanguageHelper.GetControlLanguage("R0003"), ExportWord._strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable212, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable212, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable212, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(wordTable212, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(wordTable212, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }
                // Fresh row index for this table, starting under its header row.
                int i = 1;

                // Controllers are written first, right below the header.
                if (output.m_Controller.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_Controller)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // Branch rows follow the controllers.
                if (output.m_DictBranch.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_DictBranch)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // RE pipe entries are written as ordinary count rows, not as length rows like the
                // pipes in subsection 2.3.
                if (output.m_Dict_RE_Pipe.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_Dict_RE_Pipe)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // EXV rows follow, with the same cells and price handling as every other list in
                // this table.
                if (output.m_EXV.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_EXV)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // Safety alarm rows are written before block valves, even though the row count
                // lists block valves first.
                if (output.m_SafetyAlarms.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_SafetyAlarms)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // Block valve rows close the table. After this loop i should equal the table's row
                // count.
                if (output.m_BlockValve.Count > 0)
                {
                    foreach (ProposalBasicInfo info in output.m_BlockValve)
                    {
                        SetCellStyle(wordTable212, i, 0, LanguageHelper.GetControlLanguage(info.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 2, info.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable212, i, 3, Convert.ToString(info.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(info.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable212, i, 4, info.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable212, i, 5, info.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += info.m_TotalPrice;
                        }
                        i++;
                    }
                }

                // Consumes this subsection's label.
                numList.Remove(numList[0]);
            }

            #endregion

            #region 冷媒管 安装附件

            // Subsection for refrigerant piping and installation accessories: pipe rows, an
            // optional condensate water row, then accessory rows.
            if (chapterSeting.Chapter.chapter2_3)
            {
                // Base row count is pipes plus accessories. The condensate row is counted
                // separately below.
                int rowCount21 = output.m_DictPipe.Count + output.m_Accessories.Count;

                Paragraph paragraphHeadTwo3 = document.InsertParagraph();
                string part3Num = numList[0] + LanguageHelper.GetControlLanguage("RT0027");
                SetTitleStyle(paragraphHeadTwo3, "Heading2", part3Num, _strFontFamily, 14, _colorTitleTwo);

                // Reserves a row for the condensate pipe only when its length is positive. This
                // test must match the one guarding the condensate row further down; otherwise the
                // table ends up one row short or with one blank row.
                if (output.m_DictPipeWater.m_Length > 0)
                {
                    rowCount21 += 1;
                }
                Paragraph paragraph213 = document.InsertParagraph();
                Table wordTable213 = null;
                if (configInfo.IsShowPrice())
                {
                    wordTable213 = paragraph213.InsertTableAfterSelf(rowCount21 + 1, 6);
                    SetTableStyle(wordTable213, new float[] { 8, 15, 20, 9, 9, 9 }, _tableTotalWidth);
                }
                else
                {
                    wordTable213 = paragraph213.InsertTableAfterSelf(rowCount21 + 1, 4);
                    SetTableStyle(wordTable213, new float[] { 18, 12, 24, 9 }, _tableTotalWidth);
                }
                SetTableBorder(wordTable213);
                wordTable213.Rows[0].TableHeader = true;
                SetCellStyle(wordTable213, 0, 0, LanguageHelper.GetControlLanguage("R0003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Column 1 uses a different header key here than in the other two tables, because
                // it holds pipe diameters.
                SetCellStyle(wordTable213, 0, 1, LanguageHelper.GetControlLanguage("RT0028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable213, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(wordTable213, 0, 3, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (configInfo.IsShowPrice())
                {
                    SetCellStyle(wordTable213, 0, 4, LanguageHelper.GetControlLanguage("W12017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(wordTable213, 0, 5, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                }
                int i = 1;
                // Pipe rows come first, starting under the header.
                if (output.m_DictPipe.Count > 0)
                {
                    foreach (Pipes pipe in output.m_DictPipe)
                    {
                        SetCellStyle(wordTable213, i, 0, LanguageHelper.GetControlLanguage(pipe.m_Type.ToDescription()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The diameter shown depends on the global pipe dimension setting: the
                        // decimal text when it is Decimal, otherwise the imperial text.
                        SetCellStyle(wordTable213, i, 1, VRFCommon.Units.UnitsSetting.PipeDimensionUnit == VRFCommon.Units.Enum.PipeDimensionUnit.Decimal ? pipe.m_PipediaCol : pipe.m_PipediaCol_Imperial, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable213, i, 2, pipe.m_PipingType, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The quantity column shows the pipe length followed by the preference
                        // length unit, e.g. "12.5 m" if LengthUnitStr is "m", instead of a piece
                        // count.
                        SetCellStyle(wordTable213, i, 3, (pipe.m_Length).ToString() + " " + unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(pipe.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable213, i, 4, pipe.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable213, i, 5, pipe.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += pipe.m_TotalPrice;
                        }
                        i = i + 1;
                    }
                }
                // Condensate water is a single row with a fixed "DN25" diameter and a localized
                // description. Its price and length come from m_DictPipeWater, and it sits between
                // the pipe rows and the accessories.
                if (output.m_DictPipeWater.m_Length > 0)
                {
                    //冷凝水
                    SetCellStyle(wordTable213, i, 0, LanguageHelper.GetControlLanguage("M10024"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(wordTable213, i, 1, "DN25", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(wordTable213, i, 2, LanguageHelper.GetControlLanguage("W12999"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Length uses Convert.ToString plus the same length unit as the pipe rows.
                    SetCellStyle(wordTable213, i, 3, Convert.ToString(output.m_DictPipeWater.m_Length) + " " + unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    if (configInfo.IsShowPrice())
                    {
                        string pricecal = GetUnitStr(output.m_DictPipeWater.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                        SetCellStyle(wordTable213, i, 4, output.m_DictPipeWater.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable213, i, 5, output.m_DictPipeWater.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // The condensate total counts toward the chapter sum like any other priced
                        // row.
                        sumPrice += output.m_DictPipeWater.m_TotalPrice;
                    }
                    i = i + 1;
                }
                //附件
                if (output.m_Accessories.Count > 0)
                {
                    // Accessory rows print the item name as stored, without localization, and put
                    // "-" in the diameter column because accessories have none.
                    foreach (Accessories acc in output.m_Accessories)
                    {
                        SetCellStyle(wordTable213, i, 0, acc.m_Item, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable213, i, 1, "-", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(wordTable213, i, 2, acc.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Quantity is a double formatted by PageCommon.ConvertToString and
                        // followed by the accessory's own unit text rather than the length
                        // preference unit.
                        SetCellStyle(wordTable213, i, 3, VRFSelector.Common.PageCommon.ConvertToString(acc.m_QuantityDouble) + " " + acc.m_unit, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        if (configInfo.IsShowPrice())
                        {
                            string pricecal = GetUnitStr(acc.m_deviceType, VRFCommon.Units.UnitsSetting.CalcType, price);
                            SetCellStyle(wordTable213, i, 4, acc.m_Price.ToString() + pricecal, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(wordTable213, i, 5, acc.m_TotalPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            sumPrice += acc.m_TotalPrice;
                        }
                        i++;
                    }
                }
                // Consumes the last label. After this, numList holds as many labels as subsections
                // were skipped.
                numList.Remove(numList[0]);
            }

            #endregion

            #region 合计
            // The total table is written only when prices are shown. It is a single row: a bold
            // label, the accumulated sum, and the currency text from the price preferences. It
            // appears even when every subsection was disabled, showing 0.
            if (configInfo.IsShowPrice())
            {
                Paragraph paragraph22 = document.InsertParagraph();
                Table wordTable22 = paragraph22.InsertTableAfterSelf(1, 3);
                SetTableStyle(wordTable22, new float[] { 15, 10, 5 }, _tableTotalWidth);
                // Borders are set one side at a time with _commonBorder2 instead of through
                // SetTableBorder, so this table can look different from the three item tables.
                wordTable22.SetBorder(TableBorderType.Top, _commonBorder2);
                wordTable22.SetBorder(TableBorderType.Bottom, _commonBorder2);
                wordTable22.SetBorder(TableBorderType.Left, _commonBorder2);
                wordTable22.SetBorder(TableBorderType.Right, _commonBorder2);
                wordTable22.SetBorder(TableBorderType.InsideH, _commonBorder2);
                wordTable22.SetBorder(TableBorderType.InsideV, _commonBorder2);

                SetCellStyle(wordTable22, 0, 0, LanguageHelper.GetControlLanguage("W12018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // The sum is printed with default double formatting, with no rounding or fixed
                // decimals. Example: totals of 1200.5 and 300 print as "1500.5".
                SetCellStyle(wordTable22, 0, 1, sumPrice.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(wordTable22, 0, 2, price.PriceStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            #endregion
        }
    }
}
