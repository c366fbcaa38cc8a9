/*
 * Writes one system's proposal section of a portrait report into an Xceed DocX document. A single
 * static method goes through three subsections, each switched on or off by a flag on
 * chapterSeting.Chapter. A running counter numbers the subsections, so a skipped one leaves no gap
 * in the numbering. Every table is built the same way: insert an empty anchor paragraph, insert
 * the table after it, size and border it with SetTableStyle and SetTableBorder, merge cells, then
 * fill labels, units and values through SetCellStyle. Labels come from LanguageHelper keys, units
 * from the PreferenceUnits argument, and values from the ReportSys model.
 */
namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    using VRFSelector.Common;
    using VRFSelector.ViewModel.Model.ReportModel;
    using Xceed.Words.NET;

    public partial class ExportWord
    {
        /// <summary>
        /// 竖版写入未匹配系统方案
        /// </summary>
        private static void WriteUmatchSysProposalForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit)
        {
            // Proposal lists used only by the three tables of the first subsection; the later
            // subsections read their data straight from reportSys.
            SysProposal sysProposal = reportSys.m_SysProposal;

            // Subsection counter. It starts at 1 and is incremented only after a subsection has
            // been written, so if the first flag is off the second subsection is numbered 1
            // instead of 2.
            var index = 1;
            // Heading text is title, a dot, the index, a space and the localized caption. Because
            // title is a string, the char ' ' is concatenated as a space: title "3" with index 1
            // gives "3.1 " followed by the caption. Later subsections rebuild this string with
            // their own index.
            string paragraphtext = title + "." + index + ' ' + LanguageHelper.GetControlLanguage("R0052");

            // When this flag is off, the first subsection and all three of its tables are skipped
            // together; the inner table flags are checked only when it is on.
            if (chapterSeting.Chapter.Uchapter3_1)
            {
                // Heading paragraph styled as Heading3 at size 14 in _colorSmallTitle.
                Paragraph paragraph = document.InsertParagraph();
                SetTitleStyle(paragraph, "Heading3", paragraphtext, _strFontFamily, 14, _colorSmallTitle);
                // Blank paragraph that separates the heading from the first table caption.
                document.InsertParagraph();
                // Caption counter local to this subsection. It gives 1., 2., 3. in the order of
                // the tables actually written, because each enabled block increments it at its
                // end.
                var tableindex = 1;
                {
                    if (chapterSeting.Chapter.Uchapter3_1_1)//单产品配置表
                    {
                        // Caption paragraph: counter, a dot and a space, then the localized table
                        // name, left-aligned at size 12.
                        Paragraph paragraphSin = document.InsertParagraph();
                        paragraphtext = tableindex + ". " + LanguageHelper.GetControlLanguage("W12034");
                        paragraphSin.Append(paragraphtext).Font(_strFontFamily).FontSize(12);
                        paragraphSin.Alignment = Alignment.left;
                        // Empty anchor paragraph. The table is inserted right after it, so the
                        // document order is caption, anchor, then table.
                        var tableParagraphSin = document.InsertParagraph();
                        // One header row plus one row per entry in m_DictODAC, with four columns:
                        // serial number, model, count and description. With an empty collection
                        // only the header row is created.
                        var tableSin = tableParagraphSin.InsertTableAfterSelf(sysProposal.m_DictODAC.Count + 1, 4);
                        // Relative column widths, one entry per column, scaled by SetTableStyle
                        // against _tableTotalWidth.
                        var cellWidth = new float[] { 6, 19, 9, 29 };
                        SetTableStyle(tableSin, cellWidth, _tableTotalWidth);
                        SetTableBorder(tableSin);
                        // Marks row 0 as a header row, so Word repeats it at the top of every page
                        // the table runs onto.
                        tableSin.Rows[0].TableHeader = true;

                        // Header cells pass true and _colorTable, while the data cells below pass
                        // false and _colorFont. All cells use font size 9 and are centered both
                        // horizontally and vertically.
                        SetCellStyle(tableSin, 0, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableSin, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableSin, 0, 2, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableSin, 0, 3, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        if (sysProposal.m_DictODAC.Count > 0)
                        {
                            // Data rows start at 1, directly below the header. The serial number
                            // shown is the row index itself, so the first entry is numbered 1.
                            var rowIndex = 1;
                            foreach (ProposalBasicInfo data in sysProposal.m_DictODAC)
                            {
                                SetCellStyle(tableSin, rowIndex, 0, System.Convert.ToString(rowIndex), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                // Model and description strings are written as stored; only the
                                // count is converted from an integer.
                                SetCellStyle(tableSin, rowIndex, 1, data.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tableSin, rowIndex, 2, System.Convert.ToString(data.m_CountInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tableSin, rowIndex, 3, data.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                rowIndex++;
                            }
                        }
                        // Blank paragraph after the table, so the next caption does not sit
                        // against the table border.
                        document.InsertParagraph();

                        // Advances the caption number only because this table was actually
                        // written.
                        tableindex++;
                    }

                    if (chapterSeting.Chapter.Uchapter3_1_2)//管道配置表
                    {
                        Paragraph paragraphPipe = document.InsertParagraph();
                        // The caption uses the current counter: 2 if the single-product table was
                        // written, 1 if it was skipped.
                        paragraphtext = tableindex + ". " + LanguageHelper.GetControlLanguage("W12124");
                        paragraphPipe.Append(paragraphtext).Font(_strFontFamily).FontSize(12);
                        paragraphPipe.Alignment = Alignment.left;
                        var tableParagraphPipe = document.InsertParagraph();
                        // Two header rows (labels, then units) plus one row per pipe, with five
                        // columns.
                        var tablePipe = tableParagraphPipe.InsertTableAfterSelf(sysProposal.m_DictPipe.Count + 2, 5);
                        var cellWidth = new float[] { 6, 16, 16, 16, 9 };
                        SetTableStyle(tablePipe, cellWidth, _tableTotalWidth);
                        SetTableBorder(tablePipe);
                        // Columns 0 and 4 have no unit, so their header cells are merged
                        // vertically over rows 0 and 1. Both rows are then marked as repeating
                        // header rows.
                        tablePipe.MergeCellsInColumn(0, 0, 1);
                        tablePipe.MergeCellsInColumn(4, 0, 1);
                        tablePipe.Rows[0].TableHeader = true;
                        tablePipe.Rows[1].TableHeader = true;

                        SetCellStyle(tablePipe, 0, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 0, 1, LanguageHelper.GetControlLanguage("W50007"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 0, 2, LanguageHelper.GetControlLanguage("W12065"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 0, 3, LanguageHelper.GetControlLanguage("W12066"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 0, 4, LanguageHelper.GetControlLanguage("W12067"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                        // Unit row: columns 1 and 3 show the pipe dimension unit and column 2 the
                        // length unit. Columns 0 and 4 are covered by the vertical merges above.
                        SetCellStyle(tablePipe, 1, 1, unit.PipeDimensionUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 1, 2, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tablePipe, 1, 3, unit.PipeDimensionUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                        if (sysProposal.m_DictPipe.Count > 0)
                        {
                            // Data starts at row 2 after the two header rows, so the serial number
                            // is rowIndex - 1; the first pipe, at row 2, is numbered 1.
                            var rowIndex = 2;
                            foreach (Pipes data in sysProposal.m_DictPipe)
                            {
                                SetCellStyle(tablePipe, rowIndex, 0, System.Convert.ToString(rowIndex - 1), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tablePipe, rowIndex, 1, data.m_PipediaCol, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                // m_Length is turned into text with ToString; the other pipe
                                // columns are passed as they are stored.
                                SetCellStyle(tablePipe, rowIndex, 2, data.m_Length.ToString(), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tablePipe, rowIndex, 3, data.m_Thickness, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tablePipe, rowIndex, 4, data.m_PipingType, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                rowIndex++;
                            }
                        }
                        // Spacing paragraph before the next caption.
                        document.InsertParagraph();

                        tableindex++;
                    }

                    if (chapterSeting.Chapter.Uchapter3_1_3)//附属配件配置表
                    {
                        Paragraph paragraphAm = document.InsertParagraph();
                        // Caption number continues from the pipe table, so it is 3 only when both
                        // earlier tables were written.
                        paragraphtext = tableindex + ". " + LanguageHelper.GetControlLanguage("R0053");
                        paragraphAm.Append(paragraphtext).Font(_strFontFamily).FontSize(12);
                        paragraphAm.Alignment = Alignment.left;
                        var tableParagraphAm = document.InsertParagraph();
                        // One header row plus one row per accessory, with five columns: serial
                        // number, item, quantity, unit and description.
                        var tableAm = tableParagraphAm.InsertTableAfterSelf(sysProposal.m_Accessories.Count + 1, 5);
                        var cellWidth = new float[] { 7, 18, 9, 9, 20 };
                        SetTableStyle(tableAm, cellWidth, _tableTotalWidth);
                        SetTableBorder(tableAm);
                        tableAm.Rows[0].TableHeader = true;

                        SetCellStyle(tableAm, 0, 0, LanguageHelper.GetControlLanguage("R003"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableAm, 0, 1, LanguageHelper.GetControlLanguage("R004"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableAm, 0, 2, LanguageHelper.GetControlLanguage("W12014"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableAm, 0, 3, LanguageHelper.GetControlLanguage("R005"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(tableAm, 0, 4, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                        if (sysProposal.m_Accessories.Count > 0)
                        {
                            var rowIndex = 1;
                            foreach (Accessories data in sysProposal.m_Accessories)
                            {
                                SetCellStyle(tableAm, rowIndex, 0, System.Convert.ToString(rowIndex), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tableAm, rowIndex, 1, data.m_Item, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                // Quantity format depends on the unit text. When m_unit equals the
                                // localized text for key UD001, the integer m_QuantityInt is
                                // shown. Any other unit shows m_QuantityDouble through
                                // PageCommon.ConvertToString. Because the comparison is plain
                                // string equality against the current language's text, m_unit must
                                // be stored in that same language for the integer branch to apply.
                                if (data.m_unit == LanguageHelper.GetControlLanguage("UD001"))
                                {
                                    SetCellStyle(tableAm, rowIndex, 2, System.Convert.ToString(data.m_QuantityInt), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                }
                                else
                                {
                                    SetCellStyle(tableAm, rowIndex, 2, VRFSelector.Common.PageCommon.ConvertToString(data.m_QuantityDouble), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                }
                                // The unit text itself goes into column 3, next to the quantity it
                                // decides the format of.
                                SetCellStyle(tableAm, rowIndex, 3, data.m_unit, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(tableAm, rowIndex, 4, data.m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                rowIndex++;
                            }
                        }
                        // Page break after the accessories table, so the following subsection
                        // starts on a new page. The break is emitted only when this table is
                        // written.
                        tableAm.InsertPageBreakAfterSelf();
                        // Spacing paragraph after the page break.
                        document.InsertParagraph();

                        tableindex++;
                    }
                }
                // Counts the first subsection as written, so the next heading takes the next
                // number.
                index++;
            }

            if (chapterSeting.Chapter.Uchapter3_2)//3.2子系统配置表
            {
                Paragraph paragraph32 = document.InsertParagraph();
                // Heading for the system summary. It uses the current index: 2 if the first
                // subsection was written, 1 if it was skipped.
                paragraphtext = title + "." + index + ' ' + LanguageHelper.GetControlLanguage("R0072");
                SetTitleStyle(paragraph32, "Heading3", paragraphtext, _strFontFamily, 14, _colorSmallTitle);
                // Blank paragraph between the heading and the summary table.
                document.InsertParagraph();
                {
                    //子系统配置表
                    #region 赋值

                    var tableParagraph = document.InsertParagraph();
                    // Fixed 14 by 6 grid whose size does not depend on the data. Rows 0 and 1 hold
                    // the two models, rows 2 to 4 hold the series and the power supplies, and the
                    // remaining rows come in label, unit and value triples.
                    var table = tableParagraph.InsertTableAfterSelf(14, 6);
                    var cellWidth = new float[] { 10, 11, 10, 10, 11, 11 };
                    SetTableStyle(table, cellWidth, _tableTotalWidth);
                    SetTableBorder(table);
                    table.Rows[0].TableHeader = true;
                    // Column 0 is merged over rows 0 and 1 for the shared label written into cell
                    // (0,0).
                    table.MergeCellsInColumn(0, 0, 1);
                    // Column 4 is merged between the rows whose indices are the values of
                    // _iFontSizeTxt and _iFontSizeFourSmall. These fields act as row positions
                    // here, and the same fields address the last label, unit and value rows
                    // further down.
                    table.MergeCellsInColumn(4, _iFontSizeTxt, _iFontSizeFourSmall);

                    // Cells 2 to 5 of rows 0 and 1 become one value cell per row. That cell
                    // receives the indoor model and the outdoor model, both written at index 2.
                    TableMergeCells(table, 0, 2, 5);
                    TableMergeCells(table, 1, 2, 5);
                    // Rows 2 to 4 are each merged twice, leaving a label cell at index 0 and a
                    // wide value cell at index 1. Their label and value are written at exactly
                    // those indices below.
                    TableMergeCells(table, 2, 0, 1);
                    TableMergeCells(table, 2, 1, 4);
                    TableMergeCells(table, 3, 0, 1);
                    TableMergeCells(table, 3, 1, 4);
                    TableMergeCells(table, 4, 0, 1);
                    TableMergeCells(table, 4, 1, 4);
                    // The three rows addressed by the _iFontSize fields have cells 0 to 1 and then
                    // 1 to 2 merged. Their labels, units and values are written at indices 0 to 3.
                    TableMergeCells(table, _iFontSizeTxt, 0, 1);
                    TableMergeCells(table, _iFontSizeTxt, 1, 2);
                    TableMergeCells(table, _iFontSizeFourSmall, 0, 1);
                    TableMergeCells(table, _iFontSizeFourSmall, 1, 2);
                    TableMergeCells(table, _iFontSizeFour, 0, 1);
                    TableMergeCells(table, _iFontSizeFour, 1, 2);

                    //单位
                    var energyunit = VRFCommon.Units.Enum.EnergyUnit.kW;

                    // Left-hand labels for rows 0 to 4. Full label rows follow at row 5, row 8 and
                    // the _iFontSizeTxt row.
                    SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W60001"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 1, 1, LanguageHelper.GetControlLanguage("W60002"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 2, 0, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 3, 0, LanguageHelper.GetControlLanguage("R0083"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 4, 0, LanguageHelper.GetControlLanguage("R0084"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Label row 5 has six captions. Its units are in row 6 and its values in row
                    // 7.
                    SetCellStyle(table, 5, 0, LanguageHelper.GetControlLanguage("R0017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 5, 1, LanguageHelper.GetControlLanguage("R0018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 5, 2, LanguageHelper.GetControlLanguage("R0019"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 5, 3, LanguageHelper.GetControlLanguage("R0020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 5, 4, LanguageHelper.GetControlLanguage("R0036"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 5, 5, LanguageHelper.GetControlLanguage("R0037"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Label row 8 has six captions. Its units are in row 9 and its values in row
                    // 10.
                    SetCellStyle(table, 8, 0, LanguageHelper.GetControlLanguage("R0040"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 8, 1, LanguageHelper.GetControlLanguage("R0041"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 8, 2, LanguageHelper.GetControlLanguage("R0024"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 8, 3, LanguageHelper.GetControlLanguage("R0025"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 8, 4, LanguageHelper.GetControlLanguage("R0039"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 8, 5, LanguageHelper.GetControlLanguage("R0038"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    // Last label row: four captions at indices 0 to 3, matching the cells left
                    // after the merges on this row.
                    SetCellStyle(table, _iFontSizeTxt, 0, LanguageHelper.GetControlLanguage("R0081"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeTxt, 1, LanguageHelper.GetControlLanguage("R0082"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeTxt, 2, LanguageHelper.GetControlLanguage("W12032"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeTxt, 3, LanguageHelper.GetControlLanguage("R0013"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Each unit row sits directly below its label row: row 6 under row 5, row 9
                    // under row 8, and the _iFontSizeFourSmall row under the _iFontSizeTxt row.
                    // Cell 2 of that last unit row is left empty.
                    SetCellStyle(table, 6, 0, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 6, 1, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 6, 2, System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), energyunit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 6, 3, System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), energyunit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 6, 4, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 6, 5, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 0, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 1, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 2, System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), energyunit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 3, System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), energyunit), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 4, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, 9, 5, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeFourSmall, 0, unit.NosieUnit, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeFourSmall, 1, unit.NosieUnit, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table, _iFontSizeFourSmall, 3, unit.WeightUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    // Values start here. Reading index [0] of m_IdrElectricCollocate and
                    // m_IdrDgnContext means both collections must hold at least one entry. Only
                    // the first indoor entry feeds this summary table.
                    SetCellStyle(table, 0, 2, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // The outdoor model and the rows below read the single m_OdrDetails object
                    // rather than a list.
                    SetCellStyle(table, 1, 2, reportSys.m_OdrDetails.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 2, 1, reportSys.m_OdrDetails.m_SeriseName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 3, 1, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 4, 1, reportSys.m_OdrDetails.m_PowerSupply, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Row 7 holds the values for row 5's labels. Cell 4 comes from the first
                    // indoor design context; the other cells come from the outdoor details.
                    SetCellStyle(table, 7, 0, reportSys.m_OdrDetails.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 7, 1, reportSys.m_OdrDetails.m_RtH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 7, 2, reportSys.m_OdrDetails.m_RtPIC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 7, 3, reportSys.m_OdrDetails.m_RtPIH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 7, 4, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ReqTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 7, 5, reportSys.m_OdrDetails.m_ActlTc, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Row 10 holds the values for row 8's labels. Cells 0, 4 and 5 come from the
                    // first indoor design context; cells 1 to 3 come from the outdoor details.
                    SetCellStyle(table, 10, 0, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ReqH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 10, 1, reportSys.m_OdrDetails.m_ActlH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 10, 2, reportSys.m_OdrDetails.m_ActlPIC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 10, 3, reportSys.m_OdrDetails.m_ActlPIH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 10, 4, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ActlSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, 10, 5, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_ReqSC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Last value row, at index _iFontSizeFour. It holds the indoor and outdoor
                    // m_Noise values, then m_Refrigerant and m_ExRefrigerant from the outdoor
                    // details.
                    SetCellStyle(table, _iFontSizeFour, 0, reportSys.m_IdrDetails.m_IdrElectricCollocate[0].m_Noise, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, _iFontSizeFour, 1, reportSys.m_OdrDetails.m_Noise, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, _iFontSizeFour, 2, reportSys.m_OdrDetails.m_Refrigerant, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table, _iFontSizeFour, 3, reportSys.m_OdrDetails.m_ExRefrigerant, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                    #endregion
                    document.InsertParagraph();
                    // Caption for the conditions table. It is added with AppendLine at size 9,
                    // smaller than the size 12 used for the other table captions.
                    Paragraph paragraphOutTem = document.InsertParagraph();
                    paragraphOutTem.Alignment = Alignment.left;
                    paragraphOutTem.AppendLine(LanguageHelper.GetControlLanguage("W12135")).Font(_strFontFamily).FontSize(9);
                    document.InsertParagraph();
                    var tableParagraph3 = document.InsertParagraph();
                    // Fixed 5 by 5 conditions table. Row 0 holds labels. Rows 1 and 2 take the
                    // condition fields ending in C, and rows 3 and 4 take those ending in H.
                    // Column 1 splits each pair into a W12027 row and a W12028 row.
                    var table3 = tableParagraph3.InsertTableAfterSelf(5, 5);
                    // Widths for the five columns; the same cellWidth variable is reused for each
                    // later table.
                    cellWidth = new float[] { 15, 18, 10, 10, 10 };

                    SetTableStyle(table3, cellWidth, _tableTotalWidth);
                    SetTableBorder(table3);
                    table3.Rows[0].TableHeader = true;
                    table3.Rows[1].TableHeader = true;
                    // Header row 0 merges cells 0 and 1 into one label. The three remaining
                    // labels, written at indices 1 to 3, therefore sit above data columns 2 to 4.
                    TableMergeCells(table3, 0, 0, 1);
                    // Column 0 is merged vertically for each pair, so W80008 spans rows 1 and 2
                    // and W80009 spans rows 3 and 4.
                    table3.MergeCellsInColumn(0, 1, 2);
                    table3.MergeCellsInColumn(0, 3, 4);


                    SetCellStyle(table3, 0, 0, LanguageHelper.GetControlLanguage("W12023"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Both temperature captions have the unit appended in parentheses from
                    // TemperatureUnitStr. The third caption always ends in "(%)".
                    SetCellStyle(table3, 0, 1, LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table3, 0, 2, LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table3, 0, 3, LanguageHelper.GetControlLanguage("R0044") + "(%)", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table3, 1, 0, LanguageHelper.GetControlLanguage("W80008"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 1, 1, LanguageHelper.GetControlLanguage("W12027"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 2, 1, LanguageHelper.GetControlLanguage("W12028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 3, 0, LanguageHelper.GetControlLanguage("W80009"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 3, 1, LanguageHelper.GetControlLanguage("W12027"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 4, 1, LanguageHelper.GetControlLanguage("W12028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                    // Row 1 gets the m_In fields ending in C and row 2 the m_Out fields ending in
                    // C. Each row fills columns 2 to 4 in the same order as the header captions.
                    SetCellStyle(table3, 1, 2, reportSys.m_OdrDetails.m_condition.m_InDBTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 1, 3, reportSys.m_OdrDetails.m_condition.m_InWBTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 1, 4, reportSys.m_OdrDetails.m_condition.m_InRelativeHumidityC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 2, 2, reportSys.m_OdrDetails.m_condition.m_OutDBTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 2, 3, reportSys.m_OdrDetails.m_condition.m_OutWBTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 2, 4, reportSys.m_OdrDetails.m_condition.m_OutRelativeHumidityC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                    // Rows 3 and 4 repeat the layout of rows 1 and 2 with the fields ending in H.
                    SetCellStyle(table3, 3, 2, reportSys.m_OdrDetails.m_condition.m_InDBTH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 3, 3, reportSys.m_OdrDetails.m_condition.m_InWBTH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 3, 4, reportSys.m_OdrDetails.m_condition.m_InRelativeHumidityH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 4, 2, reportSys.m_OdrDetails.m_condition.m_OutDBTH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 4, 3, reportSys.m_OdrDetails.m_condition.m_OutWBTH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table3, 4, 4, reportSys.m_OdrDetails.m_condition.m_OutRelativeHumidityH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                    // Spacing paragraph before the indoor design table.
                    document.InsertParagraph();

                    var tableParagraph2 = document.InsertParagraph();
                    // Indoor design table with three header rows (name, labels, units) plus one
                    // row per entry in m_IdrDgnContext, and six columns.
                    var table2 = tableParagraph2.InsertTableAfterSelf(reportSys.m_IdrDetails.m_IdrDgnContext.Count + 3, 6);
                    cellWidth = new float[] { 8, 8, 10, 12, 19, 6 };
                    SetTableStyle(table2, cellWidth, _tableTotalWidth);
                    SetTableBorder(table2);
                    // Columns 2 and 5 have no unit, so their label cells are merged over rows 1
                    // and 2.
                    table2.MergeCellsInColumn(2, 1, 2);
                    table2.MergeCellsInColumn(5, 1, 2);
                    // Row 0 holds two label and value pairs. Cells 1 to 2, and then cells 3 to 4,
                    // are merged, and the writes below use indices 0 to 3 for the four cells that
                    // remain.
                    TableMergeCells(table2, 0, 1, 2);
                    TableMergeCells(table2, 0, 3, 4);

                    SetCellStyle(table2, 0, 0, LanguageHelper.GetControlLanguage("W20010"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 0, 2, LanguageHelper.GetControlLanguage("W12016"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Label row 1 and unit row 2. Columns 2 and 5 get no unit because they are
                    // merged with the label above.
                    SetCellStyle(table2, 1, 0, LanguageHelper.GetControlLanguage("R0017"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 1, 1, LanguageHelper.GetControlLanguage("R0018"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 1, 2, LanguageHelper.GetControlLanguage("W12021"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 1, 3, LanguageHelper.GetControlLanguage("R0045"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 1, 4, LanguageHelper.GetControlLanguage("R0046"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 1, 5, LanguageHelper.GetControlLanguage("W20019"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 2, 0, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 2, 1, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 2, 3, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table2, 2, 4, unit.PressureUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    // The name and description in row 0 come from the first design context. They
                    // are read before the Count check below, so the collection must hold at least
                    // one entry here too.
                    SetCellStyle(table2, 0, 1, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table2, 0, 3, reportSys.m_IdrDetails.m_IdrDgnContext[0].m_Describe, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    if (reportSys.m_IdrDetails.m_IdrDgnContext.Count > 0)
                    {
                        // Data rows start at 3, after the name, label and unit rows. Each design
                        // context fills exactly one row, which matches the Count + 3 rows created
                        // above.
                        var rowIndex = 3;
                        foreach (IdrDgnContext data in reportSys.m_IdrDetails.m_IdrDgnContext)
                        {
                            SetCellStyle(table2, rowIndex, 0, data.m_RtTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table2, rowIndex, 1, data.m_RtH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table2, rowIndex, 2, data.m_Controller, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table2, rowIndex, 3, data.m_DiffH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table2, rowIndex, 4, data.m_DgnESP, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table2, rowIndex, 5, data.m_Remark, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            rowIndex++;
                        }
                    }
                    // Spacing paragraph, then two left-aligned size 12 captions for the electrical
                    // part.
                    document.InsertParagraph();
                    Paragraph paragraph3 = document.InsertParagraph();
                    string paragraphStr = LanguageHelper.GetControlLanguage("R0026");
                    paragraph3.Append(paragraphStr).Font(_strFontFamily).FontSize(12);
                    paragraph3.Alignment = Alignment.left;
                    Paragraph paragraph41 = document.InsertParagraph();
                    string paragraphStr2 = LanguageHelper.GetControlLanguage("R0073");
                    paragraph41.Append(paragraphStr2).Font(_strFontFamily).FontSize(12);
                    paragraph41.Alignment = Alignment.left;
                    // Indoor electrical table with two header rows plus one row per entry in
                    // m_IdrElectricCollocate, and seven columns. It is inserted directly after the
                    // R0073 caption, without an empty anchor paragraph in between.
                    var table4 = paragraph41.InsertTableAfterSelf(reportSys.m_IdrDetails.m_IdrElectricCollocate.Count + 2, 7);
                    cellWidth = new float[] { 9, 11, 9, 5, 13, 7, 9 };
                    SetTableStyle(table4, cellWidth, _tableTotalWidth);
                    SetTableBorder(table4);
                    // Columns 0 and 5 span both header rows. Unit cells use PreferenceUnits,
                    // except for the fixed strings "mm" and "A".
                    table4.MergeCellsInColumn(0, 0, 1);
                    table4.MergeCellsInColumn(5, 0, 1);
                    table4.Rows[0].TableHeader = true;
                    table4.Rows[1].TableHeader = true;

                    // Only the model header passes _iFontSizeFour as its font size; every other
                    // header cell uses 9.
                    SetCellStyle(table4, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, _iFontSizeFour, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 1, LanguageHelper.GetControlLanguage("R0027"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 2, LanguageHelper.GetControlLanguage("R0028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 3, LanguageHelper.GetControlLanguage("R009"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 4, LanguageHelper.GetControlLanguage("R0048"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 5, LanguageHelper.GetControlLanguage("R0029"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 0, 6, LanguageHelper.GetControlLanguage("R0030"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    SetCellStyle(table4, 1, 1, "mm", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 1, 2, unit.WeightUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 1, 3, unit.PressureUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 1, 4, unit.WindVolUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 1, 5, "A", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table4, 1, 6, unit.WringDiaUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    // Data rows start at 2, below the label and unit rows, with one row per
                    // electric entry.
                    var rowIndexArray = 2;
                    foreach (var idrEleData in reportSys.m_IdrDetails.m_IdrElectricCollocate)
                    {
                        SetCellStyle(table4, rowIndexArray, 0, idrEleData.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table4, rowIndexArray, 1, idrEleData.m_size, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table4, rowIndexArray, 2, idrEleData.m_NetWeight, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table4, rowIndexArray, 3, idrEleData.m_PressureRange, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table4, rowIndexArray, 4, idrEleData.m_Airflow, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // A null m_Breaker is shown as "/" in both column 5 and column 6. Column 6
                        // prints m_Wiresectioncores only when m_Breaker is not null, so the wire
                        // data of an entry without a breaker value is never shown.
                        if (idrEleData.m_Breaker == null)
                        {
                            SetCellStyle(table4, rowIndexArray, 5, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        }
                        else
                        {
                            SetCellStyle(table4, rowIndexArray, 5, idrEleData.m_Breaker, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        }
                        if (idrEleData.m_Breaker == null)
                        {
                            SetCellStyle(table4, rowIndexArray, 6, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        }
                        else
                        {
                            SetCellStyle(table4, rowIndexArray, 6, idrEleData.m_Wiresectioncores, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        }
                        rowIndexArray++;
                    }
                    // Spacing paragraph, then the size 12 caption for the outdoor electrical
                    // table.
                    document.InsertParagraph();
                    Paragraph paragraph42 = document.InsertParagraph();
                    string paragraphStr3 = LanguageHelper.GetControlLanguage("R0074");
                    paragraph42.Append(paragraphStr3).Font(_strFontFamily).FontSize(12);
                    paragraph42.Alignment = Alignment.left;
                    var tableParagraph5 = document.InsertParagraph();
                    // Outdoor electrical table with a fixed 4 by 7 grid: row 0 holds the model,
                    // row 1 the labels, row 2 the units and row 3 the values. Every value comes
                    // from the first entry of m_ElectricCollocates.
                    var table5 = tableParagraph5.InsertTableAfterSelf(4, 7);
                    cellWidth = new float[] { 9, 9, 9, 9, 9, 9, 9 };
                    SetTableStyle(table5, cellWidth, _tableTotalWidth);
                    SetTableBorder(table5);
                    // Cells 1 to 6 of row 0 are merged into one cell, which receives the model at
                    // index 1 beside the W30020 label.
                    TableMergeCells(table5, 0, 1, 6);
                    SetCellStyle(table5, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, _iFontSizeFour, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 0, LanguageHelper.GetControlLanguage("R0027"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 1, LanguageHelper.GetControlLanguage("R0028"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 2, LanguageHelper.GetControlLanguage("R0029"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 3, LanguageHelper.GetControlLanguage("R0030"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 4, LanguageHelper.GetControlLanguage("R0031"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 5, LanguageHelper.GetControlLanguage("R0032"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 1, 6, LanguageHelper.GetControlLanguage("R0033"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    // Unit row: "mm" for size and "A" for the current columns as fixed strings;
                    // weight and wire diameter come from PreferenceUnits.
                    SetCellStyle(table5, 2, 0, "mm", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 1, unit.WeightUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 2, "A", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 3, unit.WringDiaUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 4, "A", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 5, "A", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(table5, 2, 6, "A", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                    // m_ElectricCollocates must hold at least one entry, because only element 0 is
                    // read for every value in this table.
                    SetCellStyle(table5, 0, 1, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table5, 3, 0, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_Size, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table5, 3, 1, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_NetWeight, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // The outdoor breaker is shown as "/" when it equals the string "-". The wire,
                    // FLA, MCA and MOP values that follow are written as they are.
                    if (reportSys.m_OdrDetails.m_ElectricCollocates[0].m_Breaker == "-")
                    {
                        SetCellStyle(table5, 3, 2, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    }
                    else
                    {
                        SetCellStyle(table5, 3, 2, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_Breaker, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    }
                    SetCellStyle(table5, 3, 3, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_Wiresectioncores, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table5, 3, 4, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_FLA, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table5, 3, 5, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_MCA, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(table5, 3, 6, reportSys.m_OdrDetails.m_ElectricCollocates[0].m_MOP, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                    // Trailing spacing paragraph that closes the system summary subsection.
                    document.InsertParagraph();
                }

                // Counts the system summary as written, so the piping heading takes the next
                // number.
                index++;
            }

            if (chapterSeting.Chapter.Uchapter3_3)//3.3配管计算
            {
                Paragraph paragraph33 = document.InsertParagraph();
                // Piping heading. As with the others, its number depends on how many earlier
                // subsections were written.
                paragraphtext = title + "." + index + ' ' + LanguageHelper.GetControlLanguage("W50021");
                SetTitleStyle(paragraph33, "Heading3", paragraphtext, _strFontFamily, 14, _colorSmallTitle);
                document.InsertParagraph();
                {   //配管计算
                    // Caption counter for the piping tables. It starts at 1 and advances after
                    // each table written.
                    var number = 1;
                    var pipings = reportSys.m_Pipings;
                    #region 表格3.3.1

                    if (chapterSeting.Chapter.Uchapter3_3_1)
                    {
                        Paragraph paragraph331 = document.InsertParagraph();
                        // Caption joins two localized texts with a slash: for example "1. "
                        // followed by the R0071 text, "/", then the W12126 text.
                        paragraphtext = number + ". " + LanguageHelper.GetControlLanguage("R0071") + @"/" + LanguageHelper.GetControlLanguage("W12126");
                        paragraph331.Append(paragraphtext).Font(_strFontFamily).FontSize(12);
                        paragraph331.Alignment = Alignment.left;
                        var tableParagraph2 = document.InsertParagraph();
                        // Two header rows plus one row per m_SysPiping entry, with four columns.
                        // Column 0 spans both header rows.
                        var table2 = tableParagraph2.InsertTableAfterSelf(pipings.m_SysPiping.Count + 2, 4);
                        var cellWidth = new float[] { 17, 16, 15, 15 };
                        SetTableStyle(table2, cellWidth, _tableTotalWidth);
                        SetTableBorder(table2);
                        table2.MergeCellsInColumn(0, 0, 1);
                        table2.Rows[0].TableHeader = true;
                        table2.Rows[1].TableHeader = true;

                        SetCellStyle(table2, 0, 0, LanguageHelper.GetControlLanguage("W12057"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table2, 0, 1, LanguageHelper.GetControlLanguage("W12058"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table2, 0, 2, LanguageHelper.GetControlLanguage("R0050"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table2, 0, 3, LanguageHelper.GetControlLanguage("W12061"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        // Units: pipe dimension for columns 1 and 2, and length for column 3.
                        SetCellStyle(table2, 1, 1, unit.PipeDimensionUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table2, 1, 2, unit.PipeDimensionUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table2, 1, 3, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        if (pipings.m_SysPiping.Count > 0)
                        {
                            var rowIndex = 2;
                            foreach (SysPiping data in pipings.m_SysPiping)
                            {
                                // An empty m_Location is shown as "-". Only the empty string is
                                // replaced, so a null value is passed to SetCellStyle unchanged.
                                SetCellStyle(table2, rowIndex, 0, data.m_Location == "" ? "-" : data.m_Location, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table2, rowIndex, 1, data.m_Liquid, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table2, rowIndex, 2, data.m_GasLow, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table2, rowIndex, 3, data.m_TotalLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                rowIndex++;
                            }
                        }
                        // Spacing paragraph, then the caption number moves on for the size limit
                        // table.
                        document.InsertParagraph();
                        number++;
                    }
                    #endregion

                    #region mau 配管尺寸限制
                    if (chapterSeting.Chapter.Uchapter3_3_2)
                    {
                        Paragraph paragraph332 = document.InsertParagraph();
                        paragraphtext = number + ". " + LanguageHelper.GetControlLanguage("R0051");
                        paragraph332.Append(paragraphtext).Font(_strFontFamily).FontSize(12);
                        paragraph332.Alignment = Alignment.left;

                        // m_Pipings is cast to Piping with as, to reach the length and height
                        // fields. If the object is not a Piping, the cast yields null and the
                        // first field read below throws a NullReferenceException.
                        Piping piping = pipings as Piping;
                        var tableParagraph = document.InsertParagraph();
                        // Fixed 4 by 3 table: a label row and a unit row, then one row for key
                        // S20120 and one for key S20126, each holding two values.
                        var table = tableParagraph.InsertTableAfterSelf(4, 3);
                        var cellWidth = new float[] { 29, 17, 17 };
                        SetTableStyle(table, cellWidth, _tableTotalWidth);
                        SetTableBorder(table);
                        table.Rows[0].TableHeader = true;
                        table.Rows[1].TableHeader = true;
                        table.MergeCellsInColumn(0, 0, 1);

                        // Column 0 spans both header rows; columns 1 and 2 carry the W12077 and
                        // W12078 captions with the length unit below.
                        SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W12077"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table, 1, 1, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                        SetCellStyle(table, 1, 2, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                        SetCellStyle(table, 2, 0, LanguageHelper.GetControlLanguage("S20120"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Row 2 pairs m_TotalPipeLength with m_TotalLenth. Row 3 pairs
                        // m_OdusIdusUpper with m_MaxFallHeightUp under the same two columns.
                        SetCellStyle(table, 2, 1, piping.m_TotalPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, 2, 2, piping.m_TotalLenth, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                        SetCellStyle(table, 3, 0, LanguageHelper.GetControlLanguage("S20126"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, 3, 1, piping.m_OdusIdusUpper, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        SetCellStyle(table, 3, 2, piping.m_MaxFallHeightUp, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                        // Page break after the size limit table. When this flag is off, no page
                        // break follows the piping subsection.
                        table.InsertPageBreakAfterSelf();
                        number++;
                    }

                    #endregion
                }
                index++;
            }
        }
    }
}
