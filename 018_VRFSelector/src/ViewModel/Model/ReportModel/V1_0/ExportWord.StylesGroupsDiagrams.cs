/*
 * Appends sections of a Word report through Xceed DocX: numbered Heading2 titles, bordered info
 * tables for wiring groups and control groups, per-system indoor-unit tables, and titled diagram
 * pictures. Each writer appends to the end of the document in turn, so the order of calls decides
 * the order of sections. Numbering restarts at 1 on each call and is prefixed with the caller's
 * title. The writers share three helpers: SetTitleStyle writes headings, SetTableBorder draws
 * borders, and SetCellStyle fills and styles one cell at a time. The helpers read class-level
 * static font, colour, border and table-width fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Xceed.Words.NET;
using System.Linq;
using System.Windows.Controls;
using VRFCommon;
using VRFSelector.ViewModel;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        #region Word文档表格样式设置

        /// <summary>
        /// 设置单个表格边框
        /// </summary>
        /// <param name="table"></param>
        private static void SetTableBorder(Table table)
        {
            //设置表格外部边框
            table.SetBorder(TableBorderType.Top, _commonBorder2);
            table.SetBorder(TableBorderType.Bottom, _commonBorder2);
            // The inside horizontal and vertical lines get the same border as the outer edges, so
            // every gridline of the table looks the same.
            table.SetBorder(TableBorderType.InsideH, _commonBorder2);
            table.SetBorder(TableBorderType.InsideV, _commonBorder2);
            table.SetBorder(TableBorderType.Left, _commonBorder2);
            table.SetBorder(TableBorderType.Right, _commonBorder2);
            // Centers the table itself on the page, apart from the alignment of the text in its
            // cells.
            table.Alignment = Alignment.center;
        }

        /// <summary>
        /// 设置表格的每个单元格样式
        /// </summary>
        /// <param name="table">表格</param>
        /// <param name="row">当前单元格的行</param>
        /// <param name="cell">当前单元格的列</param>
        /// <param name="content">当前单元格中的内容</param>
        /// <param name="font">当前单元格字体样式</param>
        /// <param name="fontSize">当前单元格的字体大小</param>
        /// <param name="alignment">当前单元格的水平对齐方式</param>
        /// <param name="vertical">当前单元格的垂直对齐方式</param>
        /// <param name="bold">字体是否加粗</param>
        private static void SetCellStyle(Table table, int row, int cell, string content, string font,
            int fontSize, Alignment alignment, VerticalAlignment vertical, bool bold, System.Drawing.Color color)
        {
            string text;
            // A null value is written as "0" so the cell is never blank. An empty string is not
            // null and is written unchanged, which leaves the cell empty.
            if (content == null)
            {
                text = "0";
            }
            else
            {
                text = content;
            }

            // Append adds text to the cell's first paragraph rather than replacing it. Writing the
            // same cell twice therefore joins both texts. Bold is applied only to the run added
            // here.
            if (bold)
            {
                table.Rows[row].Cells[cell]
                    .Paragraphs[0]
                    .Append(text)
                    .Font(font)
                    .FontSize(fontSize)
                    .Bold();
            }
            else
            {
                table.Rows[row].Cells[cell]
                    .Paragraphs[0]
                    .Append(text)
                    .Font(font)
                    .FontSize(fontSize);
            }

            // Alignment is set on the paragraph, so it applies to all text in that paragraph.
            // Vertical alignment, shading and margins are set on the cell.
            table.Rows[row]
            .Cells[cell].Paragraphs[0].Alignment = alignment;
            table.Rows[row].Cells[cell].VerticalAlignment = vertical;
            // Shading is the cell background. The callers pass _colorTable for header cells and
            // _colorFont for data cells.
            table.Rows[row].Cells[cell].Shading = color;
            // Top and bottom margins of 3 give each row the same padding above and below its text.
            table.Rows[row].Cells[cell].MarginBottom = 3;
            table.Rows[row].Cells[cell].MarginTop = 3;
        }

        /// <summary>
        /// 写入文档中的标题
        /// </summary>
        /// <param name="p"></param>
        /// <param name="styleName"></param>
        /// <param name="titleName"></param>
        /// <param name="font"></param>
        /// <param name="fontSize"></param>
        /// <param name="colorTitle"></param>
        private static void SetTitleStyle(Paragraph p, string styleName, string titleName, string font, int fontSize, System.Drawing.Color colorTitle)
        {
            // The style name is set before the text is appended, so the heading picks up that Word
            // style. Font, size and colour are then set on the appended run on top of it.
            p.StyleName = styleName;
            p.Alignment = Alignment.left;
            p.Append(titleName).Font(font).FontSize(fontSize).Color(colorTitle);
        }

        /// <summary>
        /// 填写冷媒系统和室内机基本信息表格
        /// </summary>
        /// <param name="document"></param>
        /// <param name="m_WiringGroup">系统线控控制器和室内机的型号信息集合</param>
        /// <param name="b">判断是10HP以下还是10HP+以上</param>
        private static void WriteWiringGroupInfo(DocX document, List<ReportWiringGroup> m_WiringGroup, bool b, string title = "")
        {
            // The counter starts at 1 and goes up once per controller, so headings read title plus
            // number, e.g. a title of "4." gives "4.1 Name", then "4.2 Name".
            int controllerIndex = 1;
            foreach (ReportWiringGroup controller in m_WiringGroup)
            {
                Paragraph p0 = document.InsertParagraph();
                // The heading is the prefix, the controller number, one space and the controller
                // name. A null controller name leaves only the prefix and number.
                string B0061Str = title + controllerIndex.ToString() + " " + controller.m_ControllerName;
                SetTitleStyle(p0, "Heading2", B0061Str, _strFontFamily, 14, _colorTitleTwo);
                Paragraph p = document.InsertParagraph();
                // Count + 3 rows are created. Row 0 holds the name, row 1 the model, row 2 the
                // column labels, and rows 3 onward one row per system entry. With 2 entries the
                // table has 5 rows, and the data lands in rows 3 and 4.
                Table t = p.InsertTableAfterSelf(controller.m_GroupSysInfo.Count + 3, 4);

                //设置表格样式
                SetTableStyle(t, new float[] { 6, 15, 15, 27 }, _tableTotalWidth);
                SetTableBorder(t);
                // The merges on rows 0 and 1 are made before any text is written into those rows.
                TableMergeCells(t, 0, 0, 1);
                TableMergeCells(t, 0, 1, 2);
                TableMergeCells(t, 1, 0, 1);
                TableMergeCells(t, 1, 1, 2);

                //第一栏基本信息
                SetCellStyle(t, 0, 0, LanguageHelper.GetControlLanguage("R0092"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 1, 0, LanguageHelper.GetControlLanguage("M70004"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 1, LanguageHelper.GetControlLanguage("R0093"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 2, LanguageHelper.GetControlLanguage("M70009"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 3, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 0, 1, controller.m_ControllerName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(t, 1, 1, controller.m_ControllerModel, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // With no system entries the table keeps only its three header rows, and the loop
                // writes nothing.
                if (controller.m_GroupSysInfo.Count > 0)
                {
                    // groupSysIndex starts at 1 and is shown as the row number. Its row is
                    // groupSysIndex + 2, so entry 1 goes to row 3, just below the label row.
                    int groupSysIndex = 1;
                    foreach (WiringGroupSysIDUInfo rSIU in controller.m_GroupSysInfo)
                    {
                        WiringGroupSysIDUInfo rSIUValue = rSIU;
                        //序号
                        SetCellStyle(t, groupSysIndex + 2, 0, Convert.ToString(groupSysIndex), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //系统名称
                        SetCellStyle(t, groupSysIndex + 2, 1, rSIUValue.m_SysName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //室内机名称
                        SetCellStyle(t, groupSysIndex + 2, 2, rSIUValue.m_IDUName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //室内机型号
                        SetCellStyle(t, groupSysIndex + 2, 3, rSIUValue.m_IDUModelCustomer, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        groupSysIndex++;
                    }
                }
                // An empty paragraph follows each table, so the next heading does not sit against
                // it.
                document.InsertParagraph();
                controllerIndex++;
            }
        }


        /// <summary>
        /// 填写控制器组信息
        /// </summary>
        /// <param name="document"></param>
        /// <param name="m_ControlGroup">控制器信息集合</param>
        /// <param name="b">判断是10HP以下还是10HP+以上</param>
        private static void WriteControlGroupInfo(DocX document, List<ReportControlGroup> m_ControlGroup, bool b, string title = "")
        {
            // Control groups are numbered from 1 in the same way as wiring groups, with title as
            // the prefix.
            int controlIndex = 1;
            foreach (ReportControlGroup controlGroup in m_ControlGroup)
            {
                Paragraph p0 = document.InsertParagraph();
                string strB0061 = title + controlIndex.ToString() + " " + controlGroup.m_GroupName;
                SetTitleStyle(p0, "Heading2", strB0061, _strFontFamily, 14, _colorTitleTwo);
                Paragraph p = document.InsertParagraph();
                // Same layout as the wiring-group table: Count + 3 rows by 4 columns, with data
                // starting at row 3. The column width weights differ.
                Table t = p.InsertTableAfterSelf(controlGroup.m_GroupSysInfo.Count + 3, 4);

                //设置表格的统一样式
                SetTableStyle(t, new float[] { 6, 20, 26, 11 }, _tableTotalWidth);
                SetTableBorder(t);
                TableMergeCells(t, 0, 0, 1);
                TableMergeCells(t, 0, 1, 2);
                TableMergeCells(t, 1, 0, 1);
                TableMergeCells(t, 1, 1, 2);

                //第一栏基本信息
                SetCellStyle(t, 0, 0, LanguageHelper.GetControlLanguage("R0092"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 1, 0, LanguageHelper.GetControlLanguage("M70004"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 1, LanguageHelper.GetControlLanguage("R0093"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 2, LanguageHelper.GetControlLanguage("R0094"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 2, 3, LanguageHelper.GetControlLanguage("W12224"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(t, 0, 1, controlGroup.m_GroupName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(t, 1, 1, controlGroup.m_ControlName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                if (controlGroup.m_GroupSysInfo.Count > 0)
                {
                    int groupSysIndex = 1;
                    foreach (var item in controlGroup.m_GroupSysInfo)
                    {
                        // Each entry of m_GroupSysInfo is read through its Value. The row shows
                        // the system name, the indoor-unit count taken from m_SysIDU.Count, and
                        // the system type turned into text.
                        GroupSysInfo value = item.Value;
                        //序号
                        SetCellStyle(t, groupSysIndex + 2, 0, Convert.ToString(groupSysIndex), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //系统名称
                        SetCellStyle(t, groupSysIndex + 2, 1, value.m_SysName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //室内机数量
                        SetCellStyle(t, groupSysIndex + 2, 2, Convert.ToString(value.m_SysIDU.Count), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        //系统类型
                        SetCellStyle(t, groupSysIndex + 2, 3, Convert.ToString(value.m_sysType), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        groupSysIndex++;
                    }
                }
                // This separator comes after the group table and before the detail tables that
                // follow it.
                document.InsertParagraph();
                // After the group table, each system that is not RoofTop gets its own table
                // of indoor units; RoofTop systems are skipped and get no detail table.
                foreach (var item in controlGroup.m_GroupSysInfo)
                {
                    GroupSysInfo value = item.Value;
                    // A detail table is written only for systems whose type is not RoofTop. This
                    // loop walks the same collection as the one above, so the detail tables come
                    // in the same order as the rows of the group table.
                    if (value.m_sysType != VRFCommon.SelectorType.RoofTop)
                    {
                        Paragraph p1 = document.InsertParagraph();
                        // Count + 2 rows by 3 columns. Row 0 holds the label and the system name,
                        // row 1 the column labels, and rows 2 onward one row per indoor unit. With
                        // 3 units the table has 5 rows.
                        Table t1 = p1.InsertTableAfterSelf(value.m_SysIDU.Count + 2, 3);

                        SetTableStyle(t1, new float[] { 6, 20, 37 }, _tableTotalWidth);
                        SetTableBorder(t1);
                        // Only row 0 is merged here, because this table has a single label/value
                        // row above its column labels.
                        TableMergeCells(t1, 0, 0, 1);
                        SetCellStyle(t1, 0, 0, LanguageHelper.GetControlLanguage("R0093"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(t1, 1, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(t1, 1, 1, LanguageHelper.GetControlLanguage("M70009"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(t1, 1, 2, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(t1, 0, 1, value.m_SysName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // A system with no indoor units gets a table with just its two header
                        // rows.
                        if (value.m_SysIDU.Count > 0)
                        {
                            // idxSub starts at 1 and maps to row idxSub + 1, so unit 1 is written
                            // to row 2, the first row after the column labels.
                            int idxSub = 1;
                            //遍历每个系统里面的室内机，其中室内机的数据存在一个字典（字典的值是由GroupSysInfo类获取的）
                            foreach (var item1 in value.m_SysIDU)
                            {
                                //冷媒系统里面的第1列
                                SetCellStyle(t1, idxSub + 1, 0, Convert.ToString(idxSub), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //冷媒系统里面的第2列是室内机的名称集合
                                SetCellStyle(t1, idxSub + 1, 1, item1.Value[0], _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //冷媒系统里面的第3列是室内机的容量集合
                                SetCellStyle(t1, idxSub + 1, 2, item1.Value[1], _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                // Each unit's Value is indexed at 0 and 1, so every value in
                                // m_SysIDU must hold at least two elements.
                                idxSub++;
                            }
                        }
                    }
                }
                // No blank paragraph is added after the last detail table. The next group's
                // heading paragraph follows directly.
                controlIndex++;
            }
        }

        /// <summary>
        /// 写入冷媒系统管路图信息标题及图片
        /// </summary>
        /// <param name="document"></param>
        /// <param name="reportSysPiping"></param>
        /// <param name="i"></param>
        /// <param name="sysCount"></param>
        /// <param name="b"></param>
        private static void WritePinpingDiagram(DocX document, ReportSys reportSysPiping, int i, int sysCount, bool b, string title = "")
        {
            Paragraph p = document.InsertParagraph();
            // The caller supplies the number i, so the heading number is whatever the caller
            // passes, not a counter kept here.
            string strB0063 = title + i.ToString() + " " + reportSysPiping.m_SystemName;
            SetTitleStyle(p, "Heading2", strB0063, _strFontFamily, 14, _colorTitleTwo);
            // i, sysCount and b are passed on to WritePicture along with the piping diagram path.
            WritePicture(document, reportSysPiping.m_Pipings.m_PipeDiagramFilePath, i, sysCount, b);
        }

        /// <summary>
        /// 写入每个冷媒系统的电气接线图信息标题及图片
        /// </summary>
        /// <param name="document"></param>
        /// <param name="reportSysWring"></param>
        /// <param name="i"></param>
        /// <param name="sysCount"></param>
        /// <param name="b"></param>
        private static void WriteWringDiagram(DocX document, ReportSys reportSysWring, int i, int sysCount, bool b, string title = "")
        {
            Paragraph p = document.InsertParagraph();
            string strB0063 = string.Empty;
            // The heading is built like the piping heading, from the prefix, i and the system
            // name.
            strB0063 = title + i.ToString() + " " + reportSysWring.m_SystemName;
            SetTitleStyle(p, "Heading2", strB0063, _strFontFamily, 14, _colorTitleTwo);
            // Same pattern as WritePinpingDiagram, but it passes the wiring diagram path taken
            // from m_Wirings.
            WritePicture(document, reportSysWring.m_Wirings.m_WringDiagramFilePath, i, sysCount, b);
        }

        /// <summary>
        /// 写入控制器网络图标题及图片
        /// </summary>
        /// <param name="document"></param>
        /// <param name="controlPath"></param>
        /// <param name="sysCount"></param>
        /// <param name="b"></param>
        static void WriteControlDiagram(DocX document, Dictionary<string, string> controlPath, int sysCount, bool b, string title = "")
        {
            // This method keeps its own counter from 1, unlike the two diagram writers above,
            // which take the number from the caller.
            int i = 1;
            foreach (var item in controlPath)
            {
                Paragraph p = document.InsertParagraph();
                string strB0063 = string.Empty;
                // Each dictionary key becomes the heading text after the number. Each value is
                // passed to WritePicture in the place where the other writers pass a diagram file
                // path.
                strB0063 = title + i.ToString() + " " + item.Key;
                SetTitleStyle(p, "Heading2", strB0063, _strFontFamily, 14, _colorTitleTwo);
                // sysCount and b are passed through unchanged for every entry. Only i changes from
                // one picture to the next.
                WritePicture(document, item.Value, i, sysCount, b);
                i++;
            }
        }
        #endregion
    }
}
