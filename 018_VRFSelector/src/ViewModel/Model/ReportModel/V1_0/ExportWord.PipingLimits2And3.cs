/*
 * Writes one of two piping-limit tables into a Word document through the Xceed DocX API: one from
 * a Piping2 object and one from a Piping3 object. Both methods take the same path. They append an
 * empty paragraph and insert a four-column table after it. They then apply widths and borders,
 * merge cells, and fill each cell through SetCellStyle with either a localized label from
 * LanguageHelper or a field of the piping object. Both share the class's static style fields (font
 * family, colors, border, total width), take the header's length unit from PreferenceUnits, and
 * finish by writing the piping remark and a blank paragraph.
 */
using Xceed.Words.NET;
using Drawing = System.Drawing;
using VALVAFENServer;
using VRFCommon;
using VRFCommon.Units;
using System.Windows;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 导出单个设备的Data_View报告功能
    /// 导出word报告
    /// </summary>
    public partial class ExportWord
    {
        /// <summary>
        /// 输出冷媒管道长度到word报告
        /// </summary>
        /// <param name="document">word报告句柄</param>
        /// <param name="piping2">冷媒管道长度</param>
        /// <param name="unit">単位设置</param>
        private static void OutputPiping2ToWord(DocX document, Piping2 piping2, PreferenceUnits unit)
        {
            // The empty paragraph serves as an anchor at the current end of the document; the
            // table is inserted after it, so the table follows everything written so far.
            Paragraph reportTitle2 = document.InsertParagraph();
            // InsertTableAfterSelf takes the row count first and the column count second, so the
            // first argument sets the number of rows. It must be at least 12 because rows 0 to 11
            // are addressed below. The 4 columns match the four widths on the next line.
            Table table2 = reportTitle2.InsertTableAfterSelf(_iFontSizeFourSmall, 4);
            // Four relative widths, one per column, applied against the shared total table width.
            SetTableStyle(table2, new[] { 25f, 20f, 10f, 10f }, _tableTotalWidth);
            // All six border kinds get the same border, so every outer and inner cell edge is
            // drawn alike.
            table2.SetBorder(TableBorderType.Top, _commonBorder2);
            table2.SetBorder(TableBorderType.Bottom, _commonBorder2);
            table2.SetBorder(TableBorderType.InsideH, _commonBorder2);
            table2.SetBorder(TableBorderType.InsideV, _commonBorder2);
            table2.SetBorder(TableBorderType.Left, _commonBorder2);
            table2.SetBorder(TableBorderType.Right, _commonBorder2);
            table2.Alignment = Alignment.center;
            // Row 0 is flagged as a table header, so Word repeats it at the top of each page when
            // the table breaks across pages.
            Xceed.Words.NET.Row headerRows = table2.Rows[0];
            headerRows.TableHeader = true;  //指定为标题行
            // Rows 0, 1, 4 to 8 and 11 go through TableMergeCells with columns 0 and 1. Afterwards
            // these rows are filled only at indexes 0 to 2, while the other rows use 0 to 3. The
            // cell indexes in the SetCellStyle calls below therefore depend on this list and must
            // be renumbered if a row is added here or removed.
            TableMergeCells(table2, 0, 0, 1);
            TableMergeCells(table2, 1, 0, 1);
            TableMergeCells(table2, 4, 0, 1);
            TableMergeCells(table2, 5, 0, 1);
            TableMergeCells(table2, 6, 0, 1);
            TableMergeCells(table2, 7, 0, 1);
            TableMergeCells(table2, 8, 0, 1);
            TableMergeCells(table2, 11, 0, 1);
            // MergeCellsInColumn(column, startRow, endRow) joins column 0 of rows 2 and 3, and of
            // rows 9 and 10. One label then spans two rows whose column 1 carries separate
            // sub-labels, which is why rows 3 and 10 never write column 0.
            table2.MergeCellsInColumn(0, 2, 3);
            table2.MergeCellsInColumn(0, 9, 10);

            // Header row: column 0 is a caption, and the two value columns each get a caption
            // followed by the length unit in parentheses. For example, a LengthUnitStr of "m"
            // gives the caption plus "(m)". Header cells pass true and _colorTable, while body
            // cells pass false and _colorFont.
            SetCellStyle(table2, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 1, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 2, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);

            // In single-label rows, column 0 holds the label and columns 1 and 2 hold the two
            // piping2 values. In paired rows, column 1 holds a sub-label and columns 2 and 3 hold
            // the values. Values go into the cells as taken from piping2, with no unit conversion
            // in this method.
            SetCellStyle(table2, 1, 0, LanguageHelper.GetControlLanguage("W12079"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 1, piping2.m_ITlengthStr, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 2, piping2.m_TotalLenth, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Rows 2 and 3 share the W12080 label. Their column 1 sub-labels are W12078, the same
            // key as the second header caption, and W12099.
            SetCellStyle(table2, 2, 0, LanguageHelper.GetControlLanguage("W12080"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 1, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 2, piping2.m_OudsIdusActualLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 3, piping2.m_MaxOdusToidusT, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 3, 1, LanguageHelper.GetControlLanguage("W12099"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 3, 2, piping2.m_OudsIdusEquivalentLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 3, 3, piping2.m_MaxOdusToidusF, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Rows 4 to 8 pair each label with two piping2 fields, filling columns 1 and 2 only,
            // since these rows were merged above.
            SetCellStyle(table2, 4, 0, LanguageHelper.GetControlLanguage("W12092"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 4, 1, piping2.m_LenOdusTranslator, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 4, 2, piping2.m_DFirstLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 5, 0, LanguageHelper.GetControlLanguage("W12093"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 5, 1, piping2.m_FallHeiOdusTranslator, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 5, 2, piping2.m_FallHOdusToTranOrGen, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 6, 0, LanguageHelper.GetControlLanguage("W12094"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 6, 1, piping2.m_LenTranslatorWaterTank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 6, 2, piping2.m_WaterTankLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 7, 0, LanguageHelper.GetControlLanguage("W12095"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 7, 1, piping2.m_FallHeiTranslatorWaterTank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 7, 2, piping2.m_FallHTranOrGenToWtank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 8, 0, LanguageHelper.GetControlLanguage("W12096"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 8, 1, piping2.m_FirtBrachLastIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 8, 2, piping2.m_LenFmFirstBrchToIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Rows 9 and 10 form the second paired group under W12084, with W12085 and W12086 as
            // sub-labels and the up/down fall-height fields in columns 2 and 3.
            SetCellStyle(table2, 9, 0, LanguageHelper.GetControlLanguage("W12084"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 9, 1, LanguageHelper.GetControlLanguage("W12085"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 9, 2, piping2.m_FallHeiUpIdusOdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 9, 3, piping2.m_MaxFallHeightUp, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 10, 1, LanguageHelper.GetControlLanguage("W12086"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 10, 2, piping2.m_FallHeiDownIdusOdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 10, 3, piping2.m_MaxFallHeightDown, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Row 11 is the last row, so the row count passed at table creation must stay above
            // 11.
            SetCellStyle(table2, 11, 0, LanguageHelper.GetControlLanguage("W12098"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 11, 1, piping2.m_FallHeiUpIdusIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 11, 2, piping2.m_IdusFallHeight, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

            //冷媒管道长度备注
            WaterTPipingLimitationsRemark(document, UnitsSetting.CalcType);
            // The remark above takes its calculation type from the static UnitsSetting rather than
            // from the unit argument. This trailing empty paragraph separates the remark from
            // whatever is written next.
            Paragraph paragraph = document.InsertParagraph();
        }

        /// <summary>
        /// 输出冷媒管道长度3（与采用几号室外设备有关）到word报告
        /// </summary>
        /// <param name="document">word报告句柄</param>
        /// <param name="piping3">冷媒管道长度3（与采用几号室外设备有关）</param>
        /// <param name="unit">単位设置</param>
        private static void OutputPiping3ToWord(DocX document, Piping3 piping3, PreferenceUnits unit)
        {
            // Same anchor pattern as the Piping2 table: the table is inserted after this empty
            // paragraph at the document's end.
            Paragraph reportTitle3 = document.InsertParagraph();
            // The row count here comes from _iFontSizeFour, not from the field used for the
            // Piping2 table. It must be at least 13 because rows 0 to 12 are filled below.
            Table table3 = reportTitle3.InsertTableAfterSelf(_iFontSizeFour, 4);
            // Same widths and borders as the Piping2 table, so both tables render with the same
            // column grid.
            SetTableStyle(table3, new[] { 25f, 20f, 10f, 10f }, _tableTotalWidth);
            table3.SetBorder(TableBorderType.Top, _commonBorder2);
            table3.SetBorder(TableBorderType.Bottom, _commonBorder2);
            table3.SetBorder(TableBorderType.InsideH, _commonBorder2);
            table3.SetBorder(TableBorderType.InsideV, _commonBorder2);
            table3.SetBorder(TableBorderType.Left, _commonBorder2);
            table3.SetBorder(TableBorderType.Right, _commonBorder2);
            table3.Alignment = Alignment.center;
            // As in the Piping2 table, row 0 repeats as a header on each page the table spans.
            Xceed.Words.NET.Row headerRows = table3.Rows[0];
            headerRows.TableHeader = true;  //指定为标题行
            // The merged rows here are 0, 1, 4 and 7 to 12, a different set from the Piping2 table
            // because the row layout differs. These rows are afterwards filled only at indexes 0
            // to 2, so this list and the cell indexes below must change together.
            TableMergeCells(table3, 0, 0, 1);
            TableMergeCells(table3, 1, 0, 1);
            TableMergeCells(table3, 4, 0, 1);
            TableMergeCells(table3, 7, 0, 1);
            TableMergeCells(table3, 8, 0, 1);
            TableMergeCells(table3, 9, 0, 1);
            TableMergeCells(table3, 10, 0, 1);
            TableMergeCells(table3, 11, 0, 1);
            TableMergeCells(table3, 12, 0, 1);
            // Paired groups are rows 2 to 3 and rows 5 to 6, each sharing one column 0 label; rows
            // 3 and 6 therefore skip column 0.
            table3.MergeCellsInColumn(0, 2, 3);
            table3.MergeCellsInColumn(0, 5, 6);

            // The header row is identical to the Piping2 table's, including the unit suffix on
            // both value captions.
            SetCellStyle(table3, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table3, 0, 1, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table3, 0, 2, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);

            // Rows 1 to 7 mirror the Piping2 length and fall-height rows, but in a different
            // order. Row 1 uses label W12091 instead of W12079, and the Translator rows of the
            // Piping2 table are left out.
            SetCellStyle(table3, 1, 0, LanguageHelper.GetControlLanguage("W12091"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 1, 1, piping3.m_ITlengthStr, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 1, 2, piping3.m_TotalLenth, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 2, 0, LanguageHelper.GetControlLanguage("W12080"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 2, 1, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 2, 2, piping3.m_OudsIdusActualLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 2, 3, piping3.m_MaxOdusToidusT, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 3, 1, LanguageHelper.GetControlLanguage("W12099"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 3, 2, piping3.m_OudsIdusEquivalentLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 3, 3, piping3.m_MaxOdusToidusF, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Row 4 reads the same first-branch fields that the Piping2 table writes in row 8,
            // under label W12100 instead of W12096.
            SetCellStyle(table3, 4, 0, LanguageHelper.GetControlLanguage("W12100"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 4, 1, piping3.m_FirtBrachLastIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 4, 2, piping3.m_LenFmFirstBrchToIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // The up/down fall-height pair sits at rows 5 and 6 here instead of rows 9 and 10, so
            // its values land in columns 2 and 3 of those rows.
            SetCellStyle(table3, 5, 0, LanguageHelper.GetControlLanguage("W12084"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 5, 1, LanguageHelper.GetControlLanguage("W12085"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 5, 2, piping3.m_FallHeiUpIdusOdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 5, 3, piping3.m_MaxFallHeightUp, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 6, 1, LanguageHelper.GetControlLanguage("W12086"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 6, 2, piping3.m_FallHeiDownIdusOdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 6, 3, piping3.m_MaxFallHeightDown, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 7, 0, LanguageHelper.GetControlLanguage("W12098"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 7, 1, piping3.m_FallHeiUpIdusIdus, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 7, 2, piping3.m_IdusFallHeight, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

            // Rows 8 to 12 appear only in this table and read Generator fields of piping3. Rows 8
            // and 9 place them beside m_FallHOdusToTranOrGen and m_FallHTranOrGenToWtank, the same
            // limit fields the Piping2 table shows beside its Translator values.
            SetCellStyle(table3, 8, 0, LanguageHelper.GetControlLanguage("W12101"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 8, 1, piping3.m_FallHeiOdusGenerator, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 8, 2, piping3.m_FallHOdusToTranOrGen, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 9, 0, LanguageHelper.GetControlLanguage("W12102"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 9, 1, piping3.m_FallHeiGeneratorWaterTank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 9, 2, piping3.m_FallHTranOrGenToWtank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 10, 0, LanguageHelper.GetControlLanguage("W12103"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 10, 1, piping3.m_LenOdusGenerator, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 10, 2, piping3.m_LenFmOdusToGenor, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 11, 0, LanguageHelper.GetControlLanguage("W12104"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 11, 1, piping3.m_LenGeneratorWaterTank, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 11, 2, piping3.m_WaterTankLength, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // Row 12 is the last row, so the table's row count must stay above 12.
            SetCellStyle(table3, 12, 0, LanguageHelper.GetControlLanguage("W12105"), _strFontFamily, 9, Alignment.left, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 12, 1, piping3.m_LenFistBrchGenerator, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table3, 12, 2, piping3.m_LenFrmGatorToFstBrnch, _strFontFamily, 9, Alignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

            //冷媒管道长度备注
            WaterTPipingLimitationsRemark(document, UnitsSetting.CalcType);
            // As in the Piping2 method, the remark above uses the static UnitsSetting.CalcType,
            // and this empty paragraph separates it from the next content.
            Paragraph paragraph = document.InsertParagraph();
        }
    }
}
