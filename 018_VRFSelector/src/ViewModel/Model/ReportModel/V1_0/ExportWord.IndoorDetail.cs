/*
 * Writes the portrait-layout indoor detail section of a Word report: a numbered heading, then up
 * to three numbered sections, each built only when its filtered subset of
 * reportSys.m_IdrDetails.m_IdrDgnContext is non-empty. The same context list feeds every section
 * through separate FindAll calls that test whether each context's m_Describe contains certain
 * localized strings. Each section inserts a spacer paragraph, a caption and one or two tables, all
 * built through the shared helpers SetTableStyle, SetTableBorder, TableMergeCells and SetCellStyle
 * of this partial class. A counter carried across the sections numbers the captions consecutively.
 */
using System.Collections.Generic;
using VRFSelector.Common;
using Xceed.Words.NET;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// 竖打印
        /// </summary>
        /// <param name="document"></param>
        /// <param name="reportSys"></param>
        /// <param name="title"></param>
        private static void WriteIdrDetailForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit, int startTitle = 1)
        {
            // Every section below reads from this one detail object, and each FindAll call needs
            // its m_IdrDgnContext list to be non-null.
            IdrDetail idrDetail = reportSys.m_IdrDetails;
            Paragraph paragraph = document.InsertParagraph();
            string txtAir = "";
            // The heading joins the caller's title, a dot, the sub-number and a localized caption;
            // for example title "3" with the default startTitle of 1 gives "3.1 " followed by the
            // text for R007.
            txtAir = title + "." + startTitle.ToString() + " " + LanguageHelper.GetControlLanguage("R007");
            // Heading3 style at size 14 with the small-title color marks this as the heading over
            // all the sections and tables that follow.
            SetTitleStyle(paragraph, "Heading3", txtAir, _strFontFamily, 14, _colorSmallTitle);

            // Counts only the sections actually written, so captions are numbered among the
            // sections that appear: if the first list is empty and the second is not, the second
            // section is captioned "1.".
            int iCount = 0;
            // First section: contexts whose m_Describe contains none of the localized texts for
            // 10001, 10000, 10015 and 10040. Contains is called on m_Describe, so each context
            // needs a non-null description. A context matching only the 10015 text is dropped here
            // and matches neither later filter, so it appears in no table.
            List<IdrDgnContext> idrDgnContextsValue = idrDetail.m_IdrDgnContext.FindAll(item => !item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10001")) && !item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10000")) && !item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10015")) && !item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10040")));
            // When no context passes the filter, the whole section is skipped, caption included,
            // and iCount stays unchanged.
            if (idrDgnContextsValue.Count > 0)
            {
                iCount++;
                // An empty paragraph separates this section from whatever precedes it.
                document.InsertParagraph();
                Paragraph paragraph0 = document.InsertParagraph();
                // The caption is the section number, a dot and the text for W70002, so the first
                // section written reads "1. " plus that text.
                string txt = iCount.ToString() + ". " + LanguageHelper.GetControlLanguage("W70002");
                paragraph0.Append(txt).Font(_strFontFamily).FontSize(12);
                paragraph0.Alignment = Alignment.left;
                // Anchor paragraph; the table is inserted right after it, which places the table
                // below the caption in document order.
                Paragraph paragraph1 = document.InsertParagraph();
                // Three header rows plus one row per context, in fifteen columns; with 2 contexts
                // the table has 5 rows, and data goes into rows 3 and 4.
                Table table = paragraph1.InsertTableAfterSelf(idrDgnContextsValue.Count + 3, 15);
                // The width array has one entry for each of the fifteen columns created above.
                SetTableStyle(table,
                    new float[] { 5f, 10f, 3f, 3f, 3f, 3f, 4f, 4f, 6f, 4f, 4f, 6f, 4f, 4f, 6f }, _tableTotalWidth);
                SetTableBorder(table);
                // Marking all three header rows as table headers makes Word repeat them at the top
                // of every page the table runs onto.
                table.Rows[0].TableHeader = true;
                table.Rows[1].TableHeader = true;
                table.Rows[2].TableHeader = true;
                //添加合并单元格规则
                table.MergeCellsInColumn(0, 0, 2);
                // Together with the call above, columns 0 and 1 are merged vertically across rows
                // 0 to 2, so the first two header cells span the whole header.
                table.MergeCellsInColumn(1, 0, 2);
                //上表合并单元格
                TableMergeCells(table, 0, 2, 5);
                // The column arguments of these merges and the column indices of the SetCellStyle
                // calls below were chosen together, so changing any one of them means checking the
                // others.
                TableMergeCells(table, 0, 3, 5);
                TableMergeCells(table, 0, 4, 6);
                TableMergeCells(table, 0, 5, 7);
                TableMergeCells(table, 1, 2, 3);
                TableMergeCells(table, 1, 3, 4);
                TableMergeCells(table, 1, 4, 5);
                TableMergeCells(table, 1, 6, 7);
                TableMergeCells(table, 1, 8, 9);
                // Row 0 holds the top captions: the texts for R0099 and R0100 above the m_Name and
                // m_Model data, then grouped captions whose unit suffix comes from the
                // PreferenceUnits passed in.
                SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("R0100"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Units are appended in parentheses, so a temperature unit string "°C" gives the
                // R0111 text followed by "(°C)"; the remaining captions of this row use the power
                // unit.
                SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("R0112") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 4, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 5, LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Row 1 alternates the texts for Dgn0007 and Dgn0008 across columns 2 to 9.
                SetCellStyle(table, 1, 2, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 3, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 4, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 5, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 6, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 7, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 8, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 9, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Row 2 is the lowest header row and captions each data column from 2 upward; some
                // column indices come from the fields _iFontSizeTxt, _iFontSizeFourSmall and
                // _iFontSizeFour rather than literals, and each must stay within the fifteen
                // columns.
                SetCellStyle(table, 2, 2, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 3, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 4, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 5, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 6, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 7, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 8, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 9, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 10, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeTxt, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeFourSmall, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeFour, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 14, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                if (idrDgnContextsValue.Count > 0)
                {
                    // Despite its name this is a row cursor, starting at 3 directly below the
                    // three header rows.
                    int iFontsizetxt = 3;
                    // Contexts are written in list order, one table row each.
                    foreach (IdrDgnContext idcontext in idrDgnContextsValue)
                    {
                        // Data cells pass false and _colorFont where header cells pass true and
                        // _colorTable, which sets body text apart from the header.
                        SetCellStyle(table, iFontsizetxt, 0, idcontext.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 1, idcontext.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Columns 2 to 5 take m_TmpC, m_TmpC_WB, m_TmpH and m_TmpH_WB in that
                        // order, under the grouped caption with the temperature unit.
                        SetCellStyle(table, iFontsizetxt, 2, idcontext.m_TmpC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 3, idcontext.m_TmpC_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 4, idcontext.m_TmpH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 5, idcontext.m_TmpH_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Columns 6 to 8 take the m_Req values, the next three the m_Rt values,
                        // and the final three the m_Actl values.
                        SetCellStyle(table, iFontsizetxt, 6, idcontext.m_ReqTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 7, idcontext.m_ReqSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 8, idcontext.m_ReqH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 9, idcontext.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 10, idcontext.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, _iFontSizeTxt, idcontext.m_RtH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, _iFontSizeFourSmall, idcontext.m_ActlTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, _iFontSizeFour, idcontext.m_ActlSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, iFontsizetxt, 14, idcontext.m_ActlH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Moves to the next row; after the loop the cursor equals the table's row
                        // count, Count + 3.
                        iFontsizetxt++;
                    }
                }
            }

            // Second section: contexts whose m_Describe contains the text for 10001 or 10040.
            // These are exactly the ones the first filter excluded for those two keys, and a
            // context whose text also contains the 10000 text is listed again in the third
            // section.
            List<IdrDgnContext> contextsValue = idrDetail.m_IdrDgnContext.FindAll(item => (item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10001")) || item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10040"))));
            if (contextsValue.Count > 0)
            {
                // This section is numbered "2." only when the first section was written, and "1."
                // otherwise.
                iCount++;
                document.InsertParagraph();
                // The caption is written at size 12 and left aligned, below the spacer paragraph.
                Paragraph paragraph0 = document.InsertParagraph();
                string txt = iCount.ToString() + ". " + LanguageHelper.GetControlLanguage("W70003");
                paragraph0.Append(txt).Font(_strFontFamily).FontSize(12);
                paragraph0.Alignment = Alignment.left;
                Paragraph paragraph1 = document.InsertParagraph();
                // Rows follow the same three-header rule; the column count comes from the field
                // _iFontSizeFourSmall, and the twelve-entry width array and the column indices
                // used up to _iFontSizeTxt must fit within it.
                Table table = paragraph1.InsertTableAfterSelf(contextsValue.Count + 3, _iFontSizeFourSmall);
                SetTableStyle(table,
                    new float[] { 5f, 10f, 3f, 3f, 3f, 5f, 5f, 4f, 6f, 7f, 8f, 7f }, _tableTotalWidth);
                SetTableBorder(table);
                // As in the first table, all three header rows repeat on every page the table
                // spans.
                table.Rows[0].TableHeader = true;
                table.Rows[1].TableHeader = true;
                table.Rows[2].TableHeader = true;
                //添加合并单元格规则
                table.MergeCellsInColumn(0, 0, 2);
                table.MergeCellsInColumn(1, 0, 2);
                // Besides the first two columns, columns 8, 9, 10 and _iFontSizeTxt are also
                // merged vertically across rows 0 to 2, so each forms one header cell spanning the
                // header rows.
                table.MergeCellsInColumn(8, 0, 2);
                table.MergeCellsInColumn(9, 0, 2);
                table.MergeCellsInColumn(10, 0, 2);
                table.MergeCellsInColumn(_iFontSizeTxt, 0, 2);
                //上表合并单元格
                TableMergeCells(table, 0, 2, 5);
                TableMergeCells(table, 0, 3, 4);
                TableMergeCells(table, 1, 2, 3);
                TableMergeCells(table, 1, 3, 4);
                SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("R0100"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Row 0 captions mix units: temperature for column 2, power for column 3, then
                // WindVolUnitStr and PressureUnitStr alternating for the captions at indices 4 to
                // 7.
                SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 4, LanguageHelper.GetControlLanguage("R0115") + "(" + unit.WindVolUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 5, LanguageHelper.GetControlLanguage("R0116") + "(" + unit.PressureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 6, LanguageHelper.GetControlLanguage("R0117") + "(" + unit.WindVolUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 7, LanguageHelper.GetControlLanguage("R0118") + "(" + unit.PressureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 2, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 3, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 4, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 5, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Row 2 captions only columns 2 to 7; the columns merged vertically above need no
                // lower captions.
                SetCellStyle(table, 2, 2, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 3, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 4, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 5, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 6, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 7, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // The row cursor again starts at 3, below this table's three header rows.
                int iFontsizetxt = 3;
                foreach (IdrDgnContext idcontext in contextsValue)
                {
                    // Each context fills one row, taking the same first six values as the first
                    // section's table.
                    SetCellStyle(table, iFontsizetxt, 0, idcontext.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 1, idcontext.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 2, idcontext.m_TmpC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 3, idcontext.m_TmpC_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 4, idcontext.m_TmpH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 5, idcontext.m_TmpH_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Columns 6 and 7 hold m_RtTC and m_RtH; the following columns, up to index
                    // _iFontSizeTxt, hold m_RtAirflow, m_RtESP, m_DgnAirflow and m_DgnESP.
                    SetCellStyle(table, iFontsizetxt, 6, idcontext.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 7, idcontext.m_RtH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 8, idcontext.m_RtAirflow, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 9, idcontext.m_RtESP, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 10, idcontext.m_DgnAirflow, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, _iFontSizeTxt, idcontext.m_DgnESP, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    iFontsizetxt++;
                }
            }

            // Third section: contexts whose m_Describe contains the text for 10000. They get a
            // three-column model table, then the same fifteen-column layout as the first section.
            List<IdrDgnContext> dgnContexts1 = idrDetail.m_IdrDgnContext.FindAll(item => item.m_Describe.Contains(LanguageHelper.GetControlLanguage("10000")));
            if (dgnContexts1.Count > 0)
            {
                // Numbered after whichever of the earlier sections were written, so it can be
                // "1.", "2." or "3.".
                iCount++;
                document.InsertParagraph();
                Paragraph paragraph0 = document.InsertParagraph();
                // Caption for this section, using the text for W70004.
                string txt = iCount.ToString() + ". " + LanguageHelper.GetControlLanguage("W70004");
                paragraph0.Append(txt).Font(_strFontFamily).FontSize(12);
                paragraph0.Alignment = Alignment.left;
                //风盘补充表格
                Paragraph paragraph2 = document.InsertParagraph();
                // Supplementary table: one header row plus one row per context, in three columns;
                // with 3 contexts it has 4 rows.
                Table table1 = paragraph2.InsertTableAfterSelf(dgnContexts1.Count + 1, 3);
                SetTableStyle(table1,
                    new float[] { 10f, 20f, 35f }, _tableTotalWidth);
                SetTableBorder(table1);
                // Only row 0 repeats as a header in this table.
                table1.Rows[0].TableHeader = true;
                SetCellStyle(table1, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Both model columns share the R0100 caption and are told apart by the
                // parenthesised texts for S10003 and R008.
                SetCellStyle(table1, 0, 1, LanguageHelper.GetControlLanguage("R0100") + "(" + LanguageHelper.GetControlLanguage("S10003") + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table1, 0, 2, LanguageHelper.GetControlLanguage("R0100") + "(" + LanguageHelper.GetControlLanguage("R008") + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Data starts at row 1 because this table has a single header row.
                int iFontsizetxt = 1;
                foreach (IdrDgnContext idcontext in dgnContexts1)
                {
                    SetCellStyle(table1, iFontsizetxt, 0, idcontext.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // When m_Model contains a plus sign this column shows
                    // m_strComponentModelCustomer instead; otherwise both model columns show the
                    // same m_Model. For example, a model "A+B" shows the customer component text
                    // here and "A+B" in the next column.
                    SetCellStyle(table1, iFontsizetxt, 1, idcontext.m_Model.Contains("+") ? idcontext.m_strComponentModelCustomer : idcontext.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table1, iFontsizetxt, 2, idcontext.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    iFontsizetxt++;
                }

                // Main table for this section, placed after the supplementary one; it repeats the
                // first section's rows, merges and captions.
                Paragraph paragraph1 = document.InsertParagraph();
                Table table = paragraph1.InsertTableAfterSelf(dgnContexts1.Count + 3, 15);
                // These widths differ from the first table's only in columns 8, 11 and 14, which
                // get 5 rather than 6.
                SetTableStyle(table,
                    new float[] { 5f, 10f, 3f, 3f, 3f, 3f, 4f, 4f, 5f, 4f, 4f, 5f, 4f, 4f, 5f }, _tableTotalWidth);
                SetTableBorder(table);
                // The three header rows repeat on each page, as in the first table.
                table.Rows[0].TableHeader = true;
                table.Rows[1].TableHeader = true;
                table.Rows[2].TableHeader = true;
                //添加合并单元格规则
                table.MergeCellsInColumn(0, 0, 2);
                table.MergeCellsInColumn(1, 0, 2);
                //上表合并单元格
                TableMergeCells(table, 0, 2, 5);
                TableMergeCells(table, 0, 3, 5);
                TableMergeCells(table, 0, 4, 6);
                TableMergeCells(table, 0, 5, 7);
                TableMergeCells(table, 1, 2, 3);
                TableMergeCells(table, 1, 3, 4);
                TableMergeCells(table, 1, 4, 5);
                TableMergeCells(table, 1, 6, 7);
                TableMergeCells(table, 1, 8, 9);
                // The header texts and their unit suffixes match the first section's table cell
                // for cell.
                SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("R0100"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("R0112") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 4, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 5, LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 2, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 3, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 4, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 5, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 6, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 7, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 8, LanguageHelper.GetControlLanguage("Dgn0007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 9, LanguageHelper.GetControlLanguage("Dgn0008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 2, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 3, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 4, LanguageHelper.GetControlLanguage("R0042"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 5, LanguageHelper.GetControlLanguage("R0043"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 6, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 7, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 8, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 9, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 10, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeTxt, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeFourSmall, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, _iFontSizeFour, LanguageHelper.GetControlLanguage("R0114"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 2, 14, LanguageHelper.GetControlLanguage("R0113"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                // The cursor declared for the supplementary table is reused and reset to 3, the
                // first row below this table's three header rows.
                iFontsizetxt = 3;
                foreach (IdrDgnContext idcontext in dgnContexts1)
                {
                    // Cells are filled exactly as in the first section's loop, one context per row
                    // in list order.
                    SetCellStyle(table, iFontsizetxt, 0, idcontext.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 1, idcontext.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 2, idcontext.m_TmpC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 3, idcontext.m_TmpC_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 4, idcontext.m_TmpH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 5, idcontext.m_TmpH_WB, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 6, idcontext.m_ReqTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 7, idcontext.m_ReqSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 8, idcontext.m_ReqH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 9, idcontext.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 10, idcontext.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, _iFontSizeTxt, idcontext.m_RtH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, _iFontSizeFourSmall, idcontext.m_ActlTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, _iFontSizeFour, idcontext.m_ActlSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, iFontsizetxt, 14, idcontext.m_ActlH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Moves to the next data row; the loop ends with the cursor at Count + 3.
                    iFontsizetxt++;
                }
            }
        }
    }
}
