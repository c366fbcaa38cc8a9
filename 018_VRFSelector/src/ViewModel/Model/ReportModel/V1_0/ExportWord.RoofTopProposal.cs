/*
 * Appends one system's report section to an Xceed DocX document. A single static method writes
 * headings, note paragraphs and tables in the order they must appear, because each piece is
 * inserted after the paragraph that was just added. The output has two optional chapters, each
 * switched on by a flag on the shared chapterSeting object, and chapter and sub-item numbers count
 * only the parts that are actually written. Labels come from LanguageHelper keys and unit labels
 * from the PreferenceUnits argument, while cell text, fonts and colours go through the partial
 * class's SetCellStyle and table helpers. The second chapter reads the first element of two detail
 * collections, so they must not be empty when it is enabled.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Drawing;
using System.Windows;
using Xceed.Words.NET;
using VRFCommon.Units.Enum;
using VRFCommon.Units;
using MessageBox = System.Windows.MessageBox;
using VerticalAlignmentType = Xceed.Words.NET.VerticalAlignment;
using VRFCommon;
using VRFSelector.Common;
using VRFDataBase;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 技术报告书
    /// </summary>
    public partial class ExportWord
    {
        #region 技术报告书-空调系统设计选型方案确认书

        /// <summary>
        /// Writes the section for reportSys into document in place and numbers its headings beneath
        /// the caller's title string. unit supplies the unit labels placed under the value headers.
        /// When both chapter flags are off, the only visible effect is the empty paragraph inserted
        /// before the first flag check.
        /// </summary>
        private static void WriteRoofTopSysProposalForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit)
        {

            // Only the first chapter uses this proposal object; the second chapter reads
            // reportSys.m_IdrDetails and m_OdrDetails directly.
            SysProposal m_SysProposal = reportSys.m_SysProposal;
            //标题
            Paragraph listParagraph1 = document.InsertParagraph();

            // Counts the chapters actually written so that numbering has no gaps: when the first
            // chapter is off, the second is numbered title.1 rather than title.2.
            int chapterIndex = 1;
            if (chapterSeting.Chapter.Rchapter3_1)
            {
                // Example: with title "3" and chapterIndex 1, the heading is "3.1 " followed by
                // the localized R0052 text, and it fills the paragraph inserted before the flag
                // check.
                string chapter = title + "." + chapterIndex + " " + LanguageHelper.GetControlLanguage("R0052");
                SetTitleStyle(listParagraph1, "Heading3", chapter, _strFontFamily, 14, _colorSmallTitle);
                document.InsertParagraph();

                // Numbers this chapter's sub-items the same way: the accessories item is numbered
                // 2 only when the unit list before it was written, otherwise 1.
                int h1Index = 1;
                //单元配置
                if (chapterSeting.Chapter.Rchapter3_1_1)
                {
                    Paragraph title3_1_1 = document.InsertParagraph();
                    string h1 = h1Index + ". " + LanguageHelper.GetControlLanguage("W12034");
                    // Unlike the chapter heading, this sub-item title is plain appended text at
                    // size 12, with no style name passed.
                    title3_1_1.Append(h1).Font(_strFontFamily).FontSize(12);
                    title3_1_1.Alignment = Alignment.left;
                    Paragraph paragraph3_1_2 = document.InsertParagraph();
                    // The row count is the number of entries whose m_models equals "IDU", plus one
                    // header row. For example, five entries of which three are "IDU" give four
                    // rows. The fill loop below must skip exactly the same entries, or rows would
                    // be left blank or writes would go past the last row.
                    Table table = paragraph3_1_2.InsertTableAfterSelf(m_SysProposal.m_DictODAC.Where(item => item.m_models == "IDU").Count() + 1, 4);
                    // The four column weights hold, in order, the row number, m_Model, m_CountInt
                    // and m_Describe.
                    SetTableStyle(table, new float[] { 6, 19, 9, 29 }, _tableTotalWidth);
                    SetTableBorder(table);

                    // Cell Styling
                    table.Rows[0].TableHeader = true;
                    // Row 0 is flagged TableHeader, so Word repeats it when the table runs onto
                    // another page. Header cells pass true and _colorTable, where data cells pass
                    // false and _colorFont.
                    SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                    // With no entries, the table keeps only its header row.
                    if (m_SysProposal.m_DictODAC.Count > 0)
                    {
                        // index is both the table row and the printed sequence number. It starts
                        // at 1 to sit below the header and advances only on "IDU" entries, so the
                        // written rows stay contiguous.
                        int index = 1;
                        foreach (var e in m_SysProposal.m_DictODAC)
                        {
                            if (e.m_models == "IDU")
                            {
                                SetCellStyle(table, index, 0, Convert.ToString(index), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                                SetCellStyle(table, index, 1, e.m_Model, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                                SetCellStyle(table, index, 2, Convert.ToString(e.m_CountInt), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                                SetCellStyle(table, index, 3, e.m_Describe, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                                index += 1;
                            }
                        }
                    }

                    // Advanced only after this item is written, which gives the numbering rule
                    // described above.
                    h1Index += 1;
                    document.InsertParagraph();
                }
                //选购配件
                if (chapterSeting.Chapter.Rchapter3_1_2)
                {
                    Paragraph title3_1_2 = document.InsertParagraph();
                    string h1 = h1Index + ". " + LanguageHelper.GetControlLanguage("R0053");
                    title3_1_2.Append(h1).Font(_strFontFamily).FontSize(12);
                    title3_1_2.Alignment = Alignment.left;
                    Paragraph paragraph3_1_2 = document.InsertParagraph();
                    // One row per accessory plus the header. Every entry is written, so index ends
                    // exactly at the last row. The five columns hold the row number, m_Item, the
                    // quantity, m_unit and the description.
                    Table table = paragraph3_1_2.InsertTableAfterSelf(m_SysProposal.m_Accessories.Count + 1, 5);
                    SetTableStyle(table, new float[] { 7, 18, 9, 9, 20 }, _tableTotalWidth);
                    // Borders are set directly here with _commonBorder2 on all six border types
                    // instead of through SetTableBorder, and the table is centred.
                    table.SetBorder(TableBorderType.Bottom, _commonBorder2);
                    table.SetBorder(TableBorderType.Left, _commonBorder2);
                    table.SetBorder(TableBorderType.Right, _commonBorder2);
                    table.SetBorder(TableBorderType.Top, _commonBorder2);
                    table.SetBorder(TableBorderType.InsideH, _commonBorder2);
                    table.SetBorder(TableBorderType.InsideV, _commonBorder2);
                    table.Alignment = Alignment.center;

                    // Cell Styling
                    table.Rows[0].TableHeader = true;
                    SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("R004"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("R005"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    SetCellStyle(table, 0, 4, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                    if (m_SysProposal.m_Accessories.Count > 0)
                    {
                        int index = 1;
                        foreach (Accessories data in m_SysProposal.m_Accessories)
                        {
                            SetCellStyle(table, index, 0, Convert.ToString(index), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            SetCellStyle(table, index, 1, data.m_Item, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            // The quantity format depends on the unit text. When m_unit equals the
                            // localized UD001 string, the integer m_QuantityInt is shown;
                            // otherwise PageCommon.ConvertToString formats m_QuantityDouble. The
                            // match uses ordinary string equality, so only that exact text selects
                            // the integer form.
                            if (data.m_unit == LanguageHelper.GetControlLanguage("UD001"))
                            {
                                SetCellStyle(table, index, 2, Convert.ToString(data.m_QuantityInt), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            }
                            else
                            {
                                SetCellStyle(table, index, 2, VRFSelector.Common.PageCommon.ConvertToString(data.m_QuantityDouble), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            }
                            SetCellStyle(table, index, 3, data.m_unit, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            //extra refrigerant系统追加冷媒表示“R410A”
                            if (data.m_Item == "Extra Ref.")
                            {
                                // The comparison above is exact and case-sensitive: only an m_Item
                                // of exactly "Extra Ref." gets this fixed text, and every other
                                // item keeps its own m_Describe.
                                SetCellStyle(table, index, 4, "R410A", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            }
                            else
                            {
                                SetCellStyle(table, index, 4, data.m_Describe, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                            }

                            index += 1;
                        }
                    }
                    // The page break follows the accessories table, so it is inserted only when
                    // that sub-item is enabled. With only the unit list written, the second
                    // chapter continues on the same page.
                    table.InsertPageBreakAfterSelf();
                }
                // Runs whenever the first chapter is enabled, even if both sub-items are off, in
                // which case the chapter is just its heading.
                document.InsertParagraph();
                chapterIndex += 1;
            }

            // The second chapter writes four tables. All except the indoor-unit list have
            // hard-coded row and column counts, so every cell write below targets a fixed
            // position.
            if (chapterSeting.Chapter.Rchapter3_2)
            {
                Paragraph listParagraph2 = document.InsertParagraph();
                string chapter = title + "." + chapterIndex + " " + LanguageHelper.GetControlLanguage("R0072");
                SetTitleStyle(listParagraph2, "Heading3", chapter, _strFontFamily, 14, _colorSmallTitle);
                document.InsertParagraph();

                Paragraph paragraph3_2 = document.InsertParagraph();
                // A 9 by 7 grid. Rows 0 to 2 are label/value pairs. Two blocks of three rows
                // follow, holding headers (rows 3 and 6), unit labels (rows 4 and 7) and values
                // (rows 5 and 8).
                Table table1 = paragraph3_2.InsertTableAfterSelf(9, 7);
                SetTableStyle(table1, new float[] { 9, 9, 9, 9, 9, 9, 9 }, _tableTotalWidth);
                SetTableBorder(table1);

                //行合并
                TableMergeCells(table1, 0, 2, 6);
                TableMergeCells(table1, 1, 2, 6);
                TableMergeCells(table1, 2, 2, 6);

                // Each of rows 0 to 2 receives two merge calls, spanning columns 2 to 6 and 0 to
                // 1. The later writes to those rows use only cell indices 0 and 1, which matches
                // each row being left with two cells.
                TableMergeCells(table1, 0, 0, 1);
                TableMergeCells(table1, 1, 0, 1);
                TableMergeCells(table1, 2, 0, 1);

                //赋值
                EnergyUnit energyUnits = default(EnergyUnit);


                //单元 （系统）

                // Cell Styling
                // 标题
                SetCellStyle(table1, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                // The model here, like the other [0] reads in this chapter, comes from the first
                // element of m_IdrElectricCollocate or m_IdrDgnContext. An empty collection makes
                // these reads throw partway through building the table.
                SetCellStyle(table1, 0, 1, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Model, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 1, 0, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 1, 1, reportSys.m_OdrDetails.m_SeriseName, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 2, 0, LanguageHelper.GetControlLanguage("W12029"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 2, 1, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 3, 0, LanguageHelper.GetControlLanguage("R0017"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 1, LanguageHelper.GetControlLanguage("R0018"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 2, LanguageHelper.GetControlLanguage("R0019"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 3, LanguageHelper.GetControlLanguage("R0020"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 4, LanguageHelper.GetControlLanguage("R0036"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 5, LanguageHelper.GetControlLanguage("R0038"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 3, 6, LanguageHelper.GetControlLanguage("R0040"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                // This unit row puts unit.PowerUnitStr under the power headers; columns 2 and 3
                // take an enum name instead.
                SetCellStyle(table1, 4, 0, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 4, 1, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                // energyUnits holds default(EnergyUnit) and is never reassigned. Enum.GetName
                // therefore returns the name of the member whose value is 0, or null if there is
                // none, and rows 4 and 7 show that same text.
                SetCellStyle(table1, 4, 2, Enum.GetName(typeof(EnergyUnit), energyUnits), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 4, 3, Enum.GetName(typeof(EnergyUnit), energyUnits), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 4, 4, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 4, 5, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 4, 6, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                // Value cells are written exactly as stored in m_OdrDetails and the first
                // m_IdrDgnContext entry, with no formatting or conversion here.
                SetCellStyle(table1, 5, 0, reportSys.m_OdrDetails.m_RtTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 5, 1, reportSys.m_OdrDetails.m_RtH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 5, 2, reportSys.m_OdrDetails.m_RtPIC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 5, 3, reportSys.m_OdrDetails.m_RtPIH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 5, 4, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ReqTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                // Column 5 of both value rows (5 and 8) is a fixed dash rather than data.
                SetCellStyle(table1, 5, 5, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 5, 6, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ReqH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                // The second header block has only six labels, so column 6 of rows 6 to 8 is never
                // written and stays empty.
                SetCellStyle(table1, 6, 0, LanguageHelper.GetControlLanguage("R0037"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 6, 1, LanguageHelper.GetControlLanguage("R0041"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 6, 2, LanguageHelper.GetControlLanguage("R0024"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 6, 3, LanguageHelper.GetControlLanguage("R0025"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 6, 4, LanguageHelper.GetControlLanguage("Sound"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 6, 5, LanguageHelper.GetControlLanguage("R0039"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                SetCellStyle(table1, 7, 0, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 7, 1, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 7, 2, Enum.GetName(typeof(EnergyUnit), energyUnits), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 7, 3, Enum.GetName(typeof(EnergyUnit), energyUnits), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                // Column 4 uses unit.NosieUnit instead of a power label, which sits above the
                // m_Noise value written in row 8.
                SetCellStyle(table1, 7, 4, unit.NosieUnit, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table1, 7, 5, unit.PowerUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                SetCellStyle(table1, 8, 0, reportSys.m_OdrDetails.m_ActlTc, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 8, 1, reportSys.m_OdrDetails.m_ActlH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 8, 2, reportSys.m_OdrDetails.m_ActlPIC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 8, 3, reportSys.m_OdrDetails.m_ActlPIH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 8, 4, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Noise, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table1, 8, 5, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                ////附注
                document.InsertParagraph();
                Paragraph Paragraph1 = document.InsertParagraph();
                Paragraph1.Alignment = Alignment.left;
                // A note paragraph with the localized W12138 text at the small body size;
                // AppendLine adds a line break after the text.
                Paragraph1.AppendLine(LanguageHelper.GetControlLanguage("W12138")).Font(_strFontFamily).FontSize(_iFontSizeSmallTxt);

                document.InsertParagraph();
                Paragraph paragraph2_2 = document.InsertParagraph();
                // Five rows by five columns. Row 0 holds headers. Rows 1 to 4 are two pairs, an
                // indoor row and an outdoor row for each mode, and each pair's mode label sits in
                // column 0.
                Table table2 = paragraph2_2.InsertTableAfterSelf(5, 5);
                float[] columnWidths = new float[] { 15, 18, 10, 10, 10 };
                SetTableStyle(table2, columnWidths, _tableTotalWidth);
                SetTableBorder(table2);

                //Style Regardless of Column/Row Span
                table2.Rows[0].TableHeader = true;
                table2.Rows[1].TableHeader = true;
                // Merging columns 0 and 1 of row 0 leaves four cells. That is why the header
                // writes stop at cell index 3 while data rows use indices 0 to 4.
                TableMergeCells(table2, 0, 0, 1);
                // MergeCellsInColumn(column, startRow, endRow) joins column 0 over rows 1–2 and
                // over rows 3–4. Rows 2 and 4 therefore get no column-0 write, because the label
                // set in rows 1 and 3 covers both rows.
                table2.MergeCellsInColumn(0, 1, 2);
                table2.MergeCellsInColumn(0, 3, 4);


                // Cell Styling
                SetCellStyle(table2, 0, 0, LanguageHelper.GetControlLanguage("W12023"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                // Each temperature header is the localized text followed by
                // unit.TemperatureUnitStr in parentheses; the humidity header always ends with
                // "(%)".
                SetCellStyle(table2, 0, 1, LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table2, 0, 2, LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table2, 0, 3, LanguageHelper.GetControlLanguage("R0044") + "(%)", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                //InDBT  室内干球温度
                //InWBT  室内湿球温度

                SetCellStyle(table2, 1, 0, LanguageHelper.GetControlLanguage("W80008"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                // Rows 1–2 use the condition fields ending in C and rows 3–4 those ending in H. In
                // each pair, the W12027 row takes the In fields and the W12028 row takes the Out
                // fields.
                SetCellStyle(table2, 1, 1, LanguageHelper.GetControlLanguage("W12027"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 1, 2, reportSys.m_OdrDetails.m_condition.m_InDBTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 1, 3, reportSys.m_OdrDetails.m_condition.m_InWBTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 1, 4, reportSys.m_OdrDetails.m_condition.m_InRelativeHumidityC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                //OutDBT  室外干球温度
                //OutWBT  室外湿球温度
                SetCellStyle(table2, 2, 1, LanguageHelper.GetControlLanguage("W12028"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 2, 2, reportSys.m_OdrDetails.m_condition.m_OutDBTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 2, 3, reportSys.m_OdrDetails.m_condition.m_OutWBTC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 2, 4, reportSys.m_OdrDetails.m_condition.m_OutRelativeHumidityC, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                SetCellStyle(table2, 3, 0, LanguageHelper.GetControlLanguage("W80009"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 3, 1, LanguageHelper.GetControlLanguage("W12027"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 3, 2, reportSys.m_OdrDetails.m_condition.m_InDBTH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 3, 3, reportSys.m_OdrDetails.m_condition.m_InWBTH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 3, 4, reportSys.m_OdrDetails.m_condition.m_InRelativeHumidityH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                SetCellStyle(table2, 4, 1, LanguageHelper.GetControlLanguage("W12028"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 4, 2, reportSys.m_OdrDetails.m_condition.m_OutDBTH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 4, 3, reportSys.m_OdrDetails.m_condition.m_OutWBTH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table2, 4, 4, reportSys.m_OdrDetails.m_condition.m_OutRelativeHumidityH, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                //室内机资料
                document.InsertParagraph();
                Paragraph paragraph2_3 = document.InsertParagraph();
                // One row per m_IdrDgnContext entry plus two header rows. For example, three
                // entries give five rows, with data in rows 2 to 4.
                Table table3 = paragraph2_3.InsertTableAfterSelf(reportSys.m_IdrDetails.m_IdrDgnContext.Count + 2, 6);
                SetTableStyle(table3, new float[] { 8, 16, 10, 12, 11, 6 }, _tableTotalWidth);
                SetTableBorder(table3);

                // Cell Styling
                table3.Rows[0].TableHeader = true;
                table3.Rows[1].TableHeader = true;
                // Columns 0, 1, 2 and 5 are merged across both header rows. This leaves row 1 of
                // columns 3 and 4 free for the length and pressure unit labels written below.
                table3.MergeCellsInColumn(0, 0, 1);
                table3.MergeCellsInColumn(1, 0, 1);
                table3.MergeCellsInColumn(2, 0, 1);
                table3.MergeCellsInColumn(5, 0, 1);
                SetCellStyle(table3, 0, 0, LanguageHelper.GetControlLanguage("W20010"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 0, 1, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 0, 2, LanguageHelper.GetControlLanguage("W12021"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 0, 3, LanguageHelper.GetControlLanguage("R0045"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 0, 4, LanguageHelper.GetControlLanguage("R0046"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 0, 5, LanguageHelper.GetControlLanguage("W20019"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 1, 3, unit.LengthUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3, 1, 4, unit.PressureUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);


                if (reportSys.m_IdrDetails.m_IdrDgnContext.Count > 0)
                {
                    // Starts at 2 to skip both header rows, so the last entry lands exactly on the
                    // last row.
                    int index = 2;
                    foreach (IdrDgnContext data in reportSys.m_IdrDetails.m_IdrDgnContext)
                    {
                        SetCellStyle(table3, index, 0, data.m_Name, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        SetCellStyle(table3, index, 1, data.m_Describe, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        SetCellStyle(table3, index, 2, data.m_Controller, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        // Column 3 is always a dash, whatever the entry holds.
                        SetCellStyle(table3, index, 3, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        SetCellStyle(table3, index, 4, data.m_DgnESP, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        SetCellStyle(table3, index, 5, data.m_Remark, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                        index += 1;
                    }
                }

                document.InsertParagraph();
                // The next table is inserted directly after this title paragraph, with no blank
                // paragraph between them as the other tables have.
                Paragraph title3_2_7 = document.InsertParagraph();
                string h1 = LanguageHelper.GetControlLanguage("R0026");
                title3_2_7.Append(h1).Font(_strFontFamily).FontSize(12);
                title3_2_7.Alignment = Alignment.left;
                // A fixed 6 by 6 table in two blocks. Rows 0–2 hold headers, unit labels and the
                // first unit's size data. Rows 3–5 hold electrical headers, unit labels and
                // values.
                Table table3_2_7 = title3_2_7.InsertTableAfterSelf(6, 6);

                SetTableStyle(table3_2_7, new float[] { 10f, 7f, 10, 10, 10, 16 }, _tableTotalWidth);
                SetTableBorder(table3_2_7);

                // Column 0 is merged over rows 0–1 and 3–4, and column 1 over rows 0–1. The labels
                // written in rows 0 and 3 cover those merged cells, so rows 1 and 4 only write the
                // columns to their right.
                table3_2_7.MergeCellsInColumn(0, 0, 1);
                table3_2_7.MergeCellsInColumn(1, 0, 1);
                table3_2_7.MergeCellsInColumn(0, 3, 4);
                // Merging columns 0 and 1 of row 2 leaves five cells. Cell 0 holds the model
                // across both columns, and cells 1 to 4 line up under the logical columns 2 to 5
                // and their unit labels.
                TableMergeCells(table3_2_7, 2, 0, 1);

                // This header cell uses _iFontSizeFour, while every other cell uses
                // _iFontSizeSmallTxt.
                SetCellStyle(table3_2_7, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, _iFontSizeFour, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                // Cell (0,1) is merged with row 1 and holds only a dash, so column 1 has no unit
                // label in the first block.
                SetCellStyle(table3_2_7, 0, 1, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 0, 2, LanguageHelper.GetControlLanguage("R0027"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 0, 3, LanguageHelper.GetControlLanguage("R0028"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 0, 4, LanguageHelper.GetControlLanguage("R009"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 0, 5, LanguageHelper.GetControlLanguage("R0048"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);



                SetCellStyle(table3_2_7, 1, 2, unit.PipeDimensionUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 1, 3, unit.WeightUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 1, 4, unit.PressureUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 1, 5, unit.WindVolUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);



                // The model comes from m_IdrDgnContext[0], while m_size, m_NetWeight,
                // m_PressureRange and m_Airflow come from m_IdrElectricCollocate[0]. Both
                // collections need at least one element.
                SetCellStyle(table3_2_7, 2, 0, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_Model, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 2, 1, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_size, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 2, 2, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_NetWeight, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 2, 3, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_PressureRange, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 2, 4, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Airflow, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);

                // Commas in the localized W20020 text are replaced by spaces before it is written.
                SetCellStyle(table3_2_7, 3, 0, LanguageHelper.GetControlLanguage("W20020").Replace(",", " "), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 3, 1, LanguageHelper.GetControlLanguage("R0029"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 3, 2, LanguageHelper.GetControlLanguage("R0030"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 3, 3, LanguageHelper.GetControlLanguage("R0031"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 3, 4, LanguageHelper.GetControlLanguage("R0032"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 3, 5, LanguageHelper.GetControlLanguage("R0033"), _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                // Columns 1, 3, 4 and 5 of this unit row carry the literal "A", and column 2 takes
                // unit.WringDiaUnitStr.
                SetCellStyle(table3_2_7, 4, 1, "A", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 4, 2, unit.WringDiaUnitStr, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 4, 3, "A", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 4, 4, "A", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);
                SetCellStyle(table3_2_7, 4, 5, "A", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, true, _colorTable);

                // Only columns 0–2 carry data from the first m_IdrElectricCollocate entry; columns
                // 3–5 are fixed dashes under their headers.
                SetCellStyle(table3_2_7, 5, 0, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 5, 1, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Breaker, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 5, 2, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Wiresectioncores, _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 5, 3, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 5, 4, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);
                SetCellStyle(table3_2_7, 5, 5, "-", _strFontFamily, _iFontSizeSmallTxt, Alignment.center, VerticalAlignmentType.Center, false, _colorFont);


                // A trailing blank paragraph closes the section after the last table.
                document.InsertParagraph();


            }
        }
        #endregion

    }
}
