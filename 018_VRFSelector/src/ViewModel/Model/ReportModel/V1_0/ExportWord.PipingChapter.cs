/*
 * Appends the piping chapter of a portrait-layout Word report for one system, using Xceed DocX. It
 * writes a numbered heading, then up to four optional sub-sections in a fixed order: indoor-unit
 * piping lengths, system main piping (with an optional pipe-size table), a table built from
 * m_VariablePipe entries, and detailed piping output handed to one of the OutputPipingNToWord
 * methods. Every paragraph and table is appended at the end of the document, so the order of the
 * steps sets the order on the page. Sub-section numbers come from a local list that is used up as
 * sections are written, so a skipped section leaves no gap in the numbering. Table layout, borders
 * and cell text go through the shared helpers SetTableStyle, SetTableBorder, TableMergeCells and
 * SetCellStyle, with fonts and colors taken from static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFProject;
using VRFProject.Piping.PipingComponent;
using VRFProject.Project;
using VRFProject.Report;
using VRFSelector.Common;
using Xceed.Words.NET;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// title is the chapter number and startTitle the sub-number; unit supplies the length and
        /// pipe-size unit labels used in the table headers and for VariablePipe values.
        /// </summary>
        private static void WritePipingForPortrait(Xceed.Words.NET.DocX document, ReportSys reportSys, string title, PreferenceUnits unit, int startTitle = 0)
        {
            Pipings pipings = reportSys.m_Pipings;
            // Each written sub-section takes titleList[0] and then removes it. There are four
            // entries and at most four removals, so the list is never read when empty. For
            // example, if there are no indoor units but there is system piping, the system piping
            // section is numbered "1. ".
            List<string> titleList = new List<string>();
            titleList.Add("1. ");
            titleList.Add("2. ");
            titleList.Add("3. ");
            titleList.Add("4. ");
            //VRF开始页.标题2
            Paragraph p2 = document.InsertParagraph();
            // With title "3" and startTitle 2, the heading reads "3.2 " followed by the localized
            // text.
            string pipingTitle = title + "." + startTitle.ToString() + " " + LanguageHelper.GetControlLanguage("W50021");
            SetTitleStyle(p2, "Heading3", pipingTitle, _strFontFamily, 14, _colorSmallTitle);
            document.InsertParagraph();
            // headerStart never changes, so each section reads the first remaining number.
            int headerStart = 0;
            //室内机与室外机连接管长度
            if (pipings.m_IndoorUnitPipingInformation.Count != 0)
            {
                Paragraph p4_3_1 = document.InsertParagraph();
                string str4_3_1 = titleList[headerStart] + LanguageHelper.GetControlLanguage("R0135");
                p4_3_1.Append(str4_3_1).Font(_strFontFamily).FontSize(12);
                p4_3_1.Alignment = Alignment.left;
                //插入确认管路设置勾选的表格
                Paragraph p4_3_2 = document.InsertParagraph();
                // The row count is one row per indoor unit plus two header rows, so 3 units give a
                // 5-row table with data in rows 2 to 4. The empty paragraph above is the anchor
                // for the table and stays in front of it.
                Table t4_3_2 = p4_3_2.InsertTableAfterSelf(pipings.m_IndoorUnitPipingInformation.Count + 2, 10);
                SetTableStyle(t4_3_2, new float[] { 4, 15, 4, 4, 7, 7, 5, 5, 8, 8 }, _tableTotalWidth);
                SetTableBorder(t4_3_2);
                // Flags both header rows to repeat at the top of each page when the table spans
                // pages.
                t4_3_2.Rows[0].TableHeader = t4_3_2.Rows[1].TableHeader = true;

                //合并单元格
                t4_3_2.MergeCellsInColumn(0, 0, 1);
                t4_3_2.MergeCellsInColumn(1, 0, 1);
                // Each row merge makes that row shorter, so later indices refer to the merged
                // cells. In row 0, merging 2..7 leaves cells 0, 1, [2-7], 8, 9. The next merge of
                // 3..4 then joins the original columns 8 and 9, which leaves four header cells.
                TableMergeCells(t4_3_2, 0, 2, 7);
                TableMergeCells(t4_3_2, 0, 3, 4);
                // Row 1 has three pair merges in turn: 2..3 joins original 2-3, then 3..4 joins
                // original 4-5, then 4..5 joins original 6-7. This leaves cells 2 to 6, which line
                // up with the three actual/equivalent length pairs and the two last columns.
                TableMergeCells(t4_3_2, 1, 2, 3);
                TableMergeCells(t4_3_2, 1, 3, 4);
                TableMergeCells(t4_3_2, 1, 4, 5);
                //字体设置
                SetCellStyle(t4_3_2, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 0, 1, LanguageHelper.GetControlLanguage("W12015"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Row 0, cell 2 now spans the six length columns, and cell 3 spans the last two
                // columns.
                SetCellStyle(t4_3_2, 0, 2, LanguageHelper.GetControlLanguage("R0128") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 0, 3, LanguageHelper.GetControlLanguage("R0129") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 2, LanguageHelper.GetControlLanguage("R0130"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 3, LanguageHelper.GetControlLanguage("R0131"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 4, LanguageHelper.GetControlLanguage("R0132"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 5, LanguageHelper.GetControlLanguage("R0133"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 6, LanguageHelper.GetControlLanguage("R0134"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //内容文本
                int index = 2;
                // Data rows are not merged, so each unit fills all ten original columns. The
                // fields run in actual/equivalent pairs that match the merged header cells above
                // them.
                foreach (IndoorUnitPipingInformation info in pipings.m_IndoorUnitPipingInformation)
                {
                    SetCellStyle(t4_3_2, index, 0, info.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 1, info.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // The length values are put in as Convert.ToString gives them, with no
                    // rounding or unit conversion here.
                    SetCellStyle(t4_3_2, index, 2, Convert.ToString(info.m_ActLengthFromFirstODU), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 3, Convert.ToString(info.m_EqtLengthFromFirstODU), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 4, Convert.ToString(info.m_ActLengthFromFirstBranch), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 5, Convert.ToString(info.m_EqtLengthFromFirstBranch), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 6, Convert.ToString(info.m_ActLengthFromNearestBranch), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 7, Convert.ToString(info.m_EqtLengthFromNearestBranch), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 8, info.m_LowerThanODU, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 9, info.m_UpperThanODU, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    index++;
                }
                // A blank paragraph separates this table from the next section.
                document.InsertParagraph();
                // Uses up this section's number so that the next written section gets the next
                // one.
                titleList.Remove(titleList[0]);
            }
            //系统总管
            if (pipings.m_SysPiping.Count != 0)
            {
                Paragraph p4_3_1 = document.InsertParagraph();
                string str4_3_1 = titleList[headerStart] + LanguageHelper.GetControlLanguage("R0071");
                p4_3_1.Append(str4_3_1).Font(_strFontFamily).FontSize(12);
                p4_3_1.Alignment = Alignment.left;
                Paragraph p4_3_2 = document.InsertParagraph();
                // Six columns: location, three pipe sizes (liquid, low gas, high gas), total
                // length and elbow count, plus two header rows.
                Table t4_3_2 = p4_3_2.InsertTableAfterSelf(pipings.m_SysPiping.Count + 2, 6);
                SetTableStyle(t4_3_2, new float[] { 10, 12, 12, 12, 10, 11 }, _tableTotalWidth);
                SetTableBorder(t4_3_2);
                t4_3_2.Rows[0].TableHeader = t4_3_2.Rows[1].TableHeader = true;
                //合并单元格
                t4_3_2.MergeCellsInColumn(0, 0, 1);
                t4_3_2.MergeCellsInColumn(4, 0, 1);
                t4_3_2.MergeCellsInColumn(5, 0, 1);
                // Columns 0, 4 and 5 were merged down through both header rows. This merge joins
                // row 0, cells 1 to 3, under one pipe-size heading, which leaves row 0 with cells
                // 0 to 3. Row 1 keeps all six cells, and cells 1 to 3 label the three size
                // columns.
                TableMergeCells(t4_3_2, 0, 1, 3);
                //字体设置
                SetCellStyle(t4_3_2, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 0, 1, LanguageHelper.GetControlLanguage("R0137") + "(" + unit.PipeDimensionUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 0, 2, LanguageHelper.GetControlLanguage("W50024") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 0, 3, LanguageHelper.GetControlLanguage("W12062"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 1, LanguageHelper.GetControlLanguage("R0138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 2, LanguageHelper.GetControlLanguage("R0139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_2, 1, 3, LanguageHelper.GetControlLanguage("R0140"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //内容文本
                int index = 2;
                foreach (SysPiping info in pipings.m_SysPiping)
                {
                    // An empty location is shown as "-". Only the empty string is replaced, so a
                    // null location passes through unchanged.
                    SetCellStyle(t4_3_2, index, 0, info.m_Location == "" ? "-" : info.m_Location, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 1, info.m_Liquid, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 2, info.m_GasLow, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 3, info.m_GasHigh, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 4, info.m_TotalLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_2, index, 5, info.m_NELBOWS, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    index++;
                }
                // This pipe table is written only inside the system piping section, so it is left
                // out whenever m_SysPiping is empty, even if m_Pipes has entries. It has no
                // sub-heading of its own.
                if(pipings.m_Pipes.Count > 0)
                {
                    Paragraph p6_h = document.InsertParagraph();
                    Table t6_h = p6_h.InsertTableAfterSelf(pipings.m_Pipes.Count + 2, 8);
                    SetTableStyle(t6_h, new float[] { 8, 8, 8, 4, 10, 10, 10, 9 }, _tableTotalWidth);
                    SetTableBorder(t6_h);
                    t6_h.Rows[0].TableHeader = t6_h.Rows[1].TableHeader = true;
                    //合并单元格
                    TableMergeCells(t6_h, 0, 0, 1);
                    TableMergeCells(t6_h, 0, 1, 2);
                    // The row 0 merges run in turn: 0..1 joins original 0-1, then 1..2 joins
                    // original 2-3, then 2..5 joins original 4-7. Row 0 ends up with three header
                    // cells, and row 1 keeps all eight.
                    TableMergeCells(t6_h, 0, 2, 5);
                    //字体设置
                    SetCellStyle(t6_h, 0, 0, LanguageHelper.GetControlLanguage("RT0028") + "(mm/inch)", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 0, 1, LanguageHelper.GetControlLanguage("R0141"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 0, 2, LanguageHelper.GetControlLanguage("R0142") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 0, LanguageHelper.GetControlLanguage("R0143"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 1, LanguageHelper.GetControlLanguage("R0144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 2, LanguageHelper.GetControlLanguage("R0145") + "(" + unit.PipeDimensionUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 3, LanguageHelper.GetControlLanguage("R0146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 4, LanguageHelper.GetControlLanguage("R0138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 5, LanguageHelper.GetControlLanguage("R0139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 6, LanguageHelper.GetControlLanguage("R0140"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(t6_h, 1, 7, LanguageHelper.GetControlLanguage("W14065"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    //内容文本
                    int index1 = 2;
                    foreach (Pipes pipedata in pipings.m_Pipes)
                    {
                        SetCellStyle(t6_h, index1, 0, pipedata.m_PipediaCol, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 1, pipedata.m_PipediaCol_Imperial, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 2, pipedata.m_Thickness, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 3, pipedata.m_PipingType, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 4, pipedata.m_Length_Liquid.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 5, pipedata.m_Length_Gas.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 6, pipedata.m_Length_GasH.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(t6_h, index1, 7, pipedata.m_Length.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        index1++;
                    }
                }
                // This note paragraph is added after the system piping table whether or not the
                // pipe table was written.
                Paragraph p6_h2 = document.InsertParagraph();
                p6_h2.Alignment = Alignment.left;
                p6_h2.AppendLine(LanguageHelper.GetControlLanguage("W12063")).Font(_strFontFamily).FontSize(9);
                document.InsertParagraph();
                // Uses up this section's number after the note and the blank paragraph.
                titleList.Remove(titleList[0]);

            }
            if (pipings.m_VariablePipe.Count > 0)
            {
                //落差
                Paragraph p4_h = document.InsertParagraph();
                string str4_h = titleList[headerStart] + LanguageHelper.GetControlLanguage("RT0004");
                p4_h.Append(str4_h).Font(_strFontFamily).FontSize(12);
                p4_h.Alignment = Alignment.left;
                Paragraph p4_3_h = document.InsertParagraph();
                // Five columns: device name, model, two pipe sizes and position, plus two header
                // rows.
                Table t4_3_h = p4_3_h.InsertTableAfterSelf(pipings.m_VariablePipe.Count + 2, 5);
                SetTableStyle(t4_3_h, new float[] { 10, 12, 13, 13, 17 }, _tableTotalWidth);
                SetTableBorder(t4_3_h);
                t4_3_h.Rows[0].TableHeader = t4_3_h.Rows[1].TableHeader = true;

                //合并单元格
                t4_3_h.MergeCellsInColumn(0, 0, 1);
                t4_3_h.MergeCellsInColumn(1, 0, 1);
                t4_3_h.MergeCellsInColumn(4, 0, 1);
                // Columns 0, 1 and 4 span both header rows. This merge joins row 0, cells 2 and 3,
                // over the two size columns, so the last row 0 header cell is index 3. Row 1
                // labels only cells 2 and 3.
                TableMergeCells(t4_3_h, 0, 2, 3);
                //字体设置
                SetCellStyle(t4_3_h, 0, 0, LanguageHelper.GetControlLanguage("R0099"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_h, 0, 1, LanguageHelper.GetControlLanguage("R0100"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_h, 0, 2, LanguageHelper.GetControlLanguage("R0137") + "(" + unit.PipeDimensionUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_h, 0, 3, LanguageHelper.GetControlLanguage("W12057"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_h, 1, 2, LanguageHelper.GetControlLanguage("R0147"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t4_3_h, 1, 3, LanguageHelper.GetControlLanguage("R0148"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //内容文本
                int addindex = 2;
                foreach (VariablePipe info in pipings.m_VariablePipe)
                {
                    SetCellStyle(t4_3_h, addindex, 0, info.m_DevName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_h, addindex, 1, info.m_strModelCustomer, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Unlike the other tables, these size values are resolved for the selected
                    // pipe-dimension unit through GetValue and are not printed from a stored
                    // string.
                    SetCellStyle(t4_3_h, addindex, 2, info.BranchSide.GetValue(unit.PipeDimensionUnit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_h, addindex, 3, info.PipeSide.GetValue(unit.PipeDimensionUnit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(t4_3_h, addindex, 4, info.m_Position, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    addindex++;
                }
                // Uses up this section's number. No blank paragraph follows this table here.
                titleList.Remove(titleList[0]);
            }
            //估算配管详细
            if (chapterSeting.Chapter.Vchapter3_4)
            {
                // This section depends on the chapter setting, not on the piping data. If every
                // earlier section was skipped, it is numbered "1. ".
                Paragraph p3_2 = document.InsertParagraph();
                string str3_2 = titleList[headerStart] + LanguageHelper.GetControlLanguage("R0051");
                p3_2.Append(str3_2).Font(_strFontFamily).FontSize(12);
                p3_2.Alignment = Alignment.left;

                // The cast in each case relies on m_PipeType matching the runtime type of the
                // Pipings object, because as yields null otherwise. A value not listed here writes
                // only the sub-heading.
                switch (pipings.m_PipeType)
                {
                    case Pipetype.Piping:
                        {
                            Piping piping = pipings as Piping;
                            // Only the Piping variant takes an extra string argument, and it is
                            // passed empty here.
                            OutputPiping1ToWord(document, piping, unit, "");
                        }
                        break;
                    case Pipetype.Piping2:
                        {
                            Piping2 piping = pipings as Piping2;
                            OutputPiping2ToWord(document, piping, unit);
                        }
                        break;
                    case Pipetype.Piping3:
                        {
                            Piping3 piping = pipings as Piping3;
                            OutputPiping3ToWord(document, piping, unit);
                        }
                        break;
                    case Pipetype.Piping4:
                        {
                            Piping4 piping = pipings as Piping4;
                            OutputPiping4ToWord(document, piping, unit);
                        }
                        break;
                }
                // Uses up the last number that this method can need.
                titleList.Remove(titleList[0]);
            }
        }
    }


}
