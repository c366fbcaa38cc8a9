/*
 * Builds the piping-limits table of a Word report with the DocX library and fills it from a Piping
 * object. An empty paragraph is inserted and a four-column table is attached after it. Cells are
 * then merged, and labels and values are written through SetCellStyle, with labels looked up by
 * key in LanguageHelper. The table has one of two fixed shapes: 5 rows when the model type is
 * "UMatch" and 11 rows otherwise. For non-UMatch reports, some pipe system types add rows at the
 * end, and a remarks block follows the table.
 */
using System;
using Xceed.Words.NET;
using VRFSelector.Common;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using FileUtility;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    using LanguageHelper = VRFSelector.Common.LanguageHelper;

    public partial class ExportWord
    {
        #region 配管限制
        /// <summary>
        /// 配管计算表
        /// </summary>
        /// <param name="modelType">机型:"UMatch","Match" 用来判断室内机位置只在 UMatch位置出现</param>
        private static void OutputPiping1ToWord(DocX document, Piping piping, PreferenceUnits unit, string modelType)
        {
            // The C# string == is an ordinal, case-sensitive match. Only the exact text "UMatch"
            // selects the short layout, and any other value, including "Match", null or "umatch",
            // takes the 11-row layout.
            var insertMode = modelType == "UMatch";/* 是否为 UMatch */
            // The table is attached after this new paragraph, so it is placed wherever the
            // paragraph lands in the document.
            var paragraph = document.InsertParagraph();
            // For UMatch, the 5 rows hold the header, a unit row, one single-line data row and a
            // two-row block. The 11 rows of the other layout are filled row by row in the else
            // branch below.
            var table = insertMode ? paragraph.InsertTableAfterSelf(5, 4) : paragraph.InsertTableAfterSelf(11, 4);
            // There are four weights, one per column. The array length has to stay equal to the
            // column count of 4 used when the table is created.
            SetTableStyle(table, new float[] { 25, 20, 10, 10 }, _tableTotalWidth);
            SetTableBorder(table);

            //表头
            table.Rows[0].TableHeader = true;

            //表合并
            TableMergeCells(table, 0, 0, 1);
            // In every row passed to TableMergeCells(table, row, 0, 1), the later writes use only
            // cell indexes 0 to 2, while unmerged rows use 0 to 3. Once the first two cells are
            // joined, index 1 points at the third grid column. So in the header, index 1 sits over
            // column 2 of the data rows, and index 2 sits over column 3.
            TableMergeCells(table, 1, 0, 1);
            //表合并2     UMatch 单表没有 row 4.5
            if (insertMode)
            {
                // Column 0 of rows 3 and 4 is joined vertically, so one label covers both rows.
                // Row 4 is then written only from column 1 on, and row 3 keeps its four separate
                // cells.
                table.MergeCellsInColumn(0, 3, 4);
                // Row 2 gets the same two-cell label span as the header and unit rows, so its two
                // values land at indexes 1 and 2.
                TableMergeCells(table, 2, 0, 1);
            }
            else
            {
                // Rows 4, 5, 8, 9 and 10 hold a single label with two values. Rows 2–3 and 6–7 are
                // instead vertical pairs with a sub-label in column 1 (see below).
                TableMergeCells(table, 4, 0, 1);
                TableMergeCells(table, 5, 0, 1);
                TableMergeCells(table, 8, 0, 1);
                TableMergeCells(table, 9, 0, 1);
                TableMergeCells(table, 10, 0, 1);
                //表合并3       UMatch 单表没有 row 6.7
                table.MergeCellsInColumn(0, 2, 3);
                table.MergeCellsInColumn(0, 6, 7);
            }

            // In the UMatch layout, header text is centred and the units sit in their own row. The
            // other layout left-aligns labels and puts the unit into the header text.
            if(insertMode)
            {
                //以下绘制的是UMatch机型的表格
                SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // Header indexes 1 and 2 fall on grid columns 2 and 3 because of the merge above.
                // These are the same columns where rows 3 and 4 place their two values.
                SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W12077"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //第二行(行序号 1)
                SetCellStyle(table, 1, 1, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                // The unit string is repeated under both header columns, and cell 0 of this row
                // stays empty.
                SetCellStyle(table, 1, 2, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //第三行(行序号 2 到 4)     UMatch 单表没有 row 4.5
                SetCellStyle(table, 2, 0, LanguageHelper.GetControlLanguage("W12079"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Row 2 is a merged row, so its two values go to indexes 1 and 2, under the two
                // header columns.
                SetCellStyle(table, 2, 1, piping.m_TotalPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 2, piping.m_TotalLenth, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Row 3 is unmerged horizontally. Index 0 holds the label spanning rows 3 and 4,
                // index 1 holds a sub-label, and indexes 2 and 3 hold the two values.
                SetCellStyle(table, 3, 0, LanguageHelper.GetControlLanguage("W12084"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 3, 1, LanguageHelper.GetControlLanguage("W12085"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 3, 2, piping.m_OdusIdusUpper, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 3, 3, piping.m_MaxFallHeightUp, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Row 4 has no column 0 write because that cell is the lower half of the vertical
                // merge.
                SetCellStyle(table, 4, 1, LanguageHelper.GetControlLanguage("W12086"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 4, 2, piping.m_OdusIdusLower, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 4, 3, piping.m_MaxFallHeightDown, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            else
            {
                //第一行(行序号 0)
                SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, true, _colorTable);
                // For example, a header label followed by the unit text is shown as "label(unit)"
                // in one cell. This replaces the separate unit row of the UMatch layout.
                SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                //第二行(行序号 1)
                SetCellStyle(table, 1, 0, LanguageHelper.GetControlLanguage("W12079"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // Row 1 is merged, so the label sits at index 0 and the two values at indexes 1
                // and 2.
                SetCellStyle(table, 1, 1, piping.m_TotalPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 1, 2, piping.m_TotalLenth, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第三行(行序号 2)
                SetCellStyle(table, 2, 0, LanguageHelper.GetControlLanguage("W12080"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // The label key already used in the header is reused here as a sub-label in column
                // 1. The row is not merged horizontally, so the values move to indexes 2 and 3.
                SetCellStyle(table, 2, 1, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 2, piping.m_OudsIdusActualLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 3, piping.m_MaxOdusToidusT, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第四行(行序号 3)
                SetCellStyle(table, 3, 1, LanguageHelper.GetControlLanguage("W12081"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);   //等价直线
                // Row 3 has no column 0 write. Its label comes from row 2 through the vertical
                // merge of rows 2 and 3.
                SetCellStyle(table, 3, 2, piping.m_OudsIdusEquivalentLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 3, 3, piping.m_MaxOdusToidusF, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第五行(行序号 4)
                SetCellStyle(table, 4, 0, LanguageHelper.GetControlLanguage("W12082"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // Rows 4 and 5 are merged rows, so they follow the label-plus-two-values pattern
                // at indexes 0 to 2.
                SetCellStyle(table, 4, 1, piping.m_IdusPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 4, 2, piping.m_MaxLenthM, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第六行(行序号 5)
                SetCellStyle(table, 5, 0, LanguageHelper.GetControlLanguage("W12083"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 5, 1, piping.m_FirstBranchIdusPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 5, 2, piping.m_MaxLenthH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第七行(行序号 6) 注意单表这里有合并
                SetCellStyle(table, 6, 0, LanguageHelper.GetControlLanguage("W12084"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // Rows 6 and 7 repeat the labels and value order of UMatch rows 3 and 4, shifted
                // down by three rows.
                SetCellStyle(table, 6, 1, LanguageHelper.GetControlLanguage("W12085"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 6, 2, piping.m_OdusIdusUpper, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 6, 3, piping.m_MaxFallHeightUp, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第八行(行序号 7) 注意单表这里有合并
                SetCellStyle(table, 7, 1, LanguageHelper.GetControlLanguage("W12086"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // This is the lower half of the vertical merge of rows 6 and 7, so writing starts
                // at column 1.
                SetCellStyle(table, 7, 2, piping.m_OdusIdusLower, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 7, 3, piping.m_MaxFallHeightDown, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第九行(行序号 8)
                SetCellStyle(table, 8, 0, LanguageHelper.GetControlLanguage("W12087"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // Rows 8 to 10 are all merged rows and use indexes 0 to 2 only.
                SetCellStyle(table, 8, 1, piping.m_IdusGap, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 8, 2, piping.m_IdusFallHeight, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第十行(行序号 9)
                SetCellStyle(table, 9, 0, LanguageHelper.GetControlLanguage("W12088"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 9, 1, piping.m_MainPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 9, 2, piping.m_FirstBranchLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //第十一行(行序号 10)
                SetCellStyle(table, 10, 0, LanguageHelper.GetControlLanguage("W12089"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 10, 1, piping.m_IdusBranchPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 10, 2, piping.m_DMaxLengthBetweenIdacAndBranch, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // Only HR_Q and HR_VQ add rows. Every other system type, including any value not
                // listed, leaves the table at 11 rows, because the switch has no default.
                switch (piping.m_PipeSysType)
                {
                    //多冷或多热
                    case VRFModel.Enum.PipingSysType.HR_Q:
                    case VRFModel.Enum.PipingSysType.HR_VQ:
                        {
                            //第十二行(行序号 11)
                            table.InsertRow(11);
                            // The table had 11 rows, so the row just inserted at index 11 becomes
                            // the last row. It is merged before it is written so that the values
                            // can use indexes 1 and 2. Unlike the rows above, its label is
                            // centred.
                            TableMergeCells(table, 11, 0, 1);
                            SetCellStyle(table, 11, 0, LanguageHelper.GetControlLanguage("W12140"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table, 11, 1, piping.m_ModeCvertCombineToIDUPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            SetCellStyle(table, 11, 2, piping.m_ModeCvertCombineToIDU, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            // Six more rows are added only when this one G field is non-null. The
                            // other G fields written below are not checked.
                            if (piping.m_G_FirstBranchPipeLength != null)
                            {
                                //G系列
                                //第十三行(行序号 12)
                                for (int i = 0; i < 6; i++)
                                {
                                    // The loop runs for i = 0 to 5 and inserts at 12, 13 … 17,
                                    // each time at the current end. The table ends up with 18
                                    // rows. Each row is merged straight away, so all six use the
                                    // indexes 0 to 2 pattern.
                                    table.InsertRow(12 + i);
                                    TableMergeCells(table, 12 + i, 0, 1);
                                }
                                
                                // Rows 12 to 17 each take a label key from W12141 to W12146 in
                                // order, then two values from the piping object.
                                SetCellStyle(table, 12, 0, LanguageHelper.GetControlLanguage("W12141"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 12, 1, piping.m_G_ODUPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 12, 2, piping.m_G_ODU, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //第十四行(行序号 13)
                                SetCellStyle(table, 13, 0, LanguageHelper.GetControlLanguage("W12142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 13, 1, piping.m_G_ModeCvertPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 13, 2, piping.m_G_ModeCvert, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //第十五行(行序号 14)
                                SetCellStyle(table, 14, 0, LanguageHelper.GetControlLanguage("W12143"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 14, 1, piping.m_G_FirstBranchPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 14, 2, piping.m_G_FirstBranch, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //第十六行(行序号 15)
                                SetCellStyle(table, 15, 0, LanguageHelper.GetControlLanguage("W12144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 15, 1, piping.m_G_WaterTankPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 15, 2, piping.m_G_WaterTank, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //第十七行(行序号 16)
                                SetCellStyle(table, 16, 0, LanguageHelper.GetControlLanguage("W12145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 16, 1, piping.m_G_ODUMaxFall, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 16, 2, piping.m_G_ODUFall, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                //第十八行(行序号 17)
                                SetCellStyle(table, 17, 0, LanguageHelper.GetControlLanguage("W12146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 17, 1, piping.m_G_WaterTankMaxFall, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                                SetCellStyle(table, 17, 2, piping.m_G_WaterTankFall, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                            }
                           
                        }
                        // For HR_Q and HR_VQ, the system-type rows come before the remarks that
                        // follow. Those remarks are written only in the non-UMatch branch and use
                        // the calculation type from the units setting.
                        break;
                }

                // 插入 公式说明

                PipingLimitationsRemark(document, VRFCommon.Units.UnitsSetting.CalcType);
            }
              
            // A trailing empty paragraph is added in both layouts, after the table and any
            // remarks.
            document.InsertParagraph();
        }
        #endregion
    }
}
