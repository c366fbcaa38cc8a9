/*
 * Lays out the fixed label columns of a parameter table in a Word document built with Xceed DocX.
 * An ordered list of parameter types is walked, and each entry claims a run of consecutive rows
 * starting at a running row cursor. Inside that run it merges cells down the first columns and
 * across each row, then writes localized texts looked up by key through
 * LanguageHelper.GetControlLanguage. How many rows an entry uses depends on its type and on the
 * IsMetric flag. Every cell is styled with the class-level fields _strFontFamily and _colorTable.
 * The caller must build the table first, with enough rows for the whole list and at least four
 * columns, because column 3 is addressed.
 */
using System.Collections.Generic;
using System.Windows;
using Sys = System.Drawing;
using System.Windows.Media;
using VRFCommon;
using VRFModel;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.Common;
using VRFModel.Enum;
using Word = Microsoft.Office.Interop.Word;
using VRFDrawing;
using Xceed.Words.NET;
using Row = Xceed.Words.NET.Row;
using Table = Xceed.Words.NET.Table;
using VerticalAlignment = Xceed.Words.NET.VerticalAlignment;

  namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
  {
    public partial class ExportWord
      {
      /// <summary>
      /// Fills the header cells of an existing table in place and returns nothing. The table must
      /// already have at least as many rows as the list needs in total, counted per case below with
      /// the IsMetric choice applied, and at least four columns. A type can appear more than once,
      /// and each appearance gets fresh rows further down. An empty list only marks row 0 as a
      /// header. No row counting or bounds check is done here, so too few rows makes an index-based
      /// call reach past the table.
      /// </summary>
      private static void InitTableMerge(Table table, List<ParameterInterfaceType> m_interfaceTypes, bool IsMetric)
        {
            //表格重复表头
            table.Rows[0].TableHeader = true;

            // Running row cursor shared by all cases. Each case starts its block at index and then
            // advances it by exactly the number of rows it touched, so blocks stack without gaps
            // or overlap. Example with the list [PT0, PT1, PT10] and IsMetric true: PT0 uses row 0
            // and index becomes 1, PT1 uses rows 1–2 and index becomes 3, PT10 uses rows 3–5 and
            // index ends at 6. With IsMetric false, PT10 instead uses rows 3–7 and index ends at
            // 8.
            int index = 0;
            // List order is row order in the document. Nothing here sorts the list or removes
            // duplicates, so the caller decides the layout entirely through this sequence.
            foreach (ParameterInterfaceType enumInMethord in m_interfaceTypes)
            {
                // There is no default branch. A value with no matching case writes nothing and
                // leaves index unchanged, so the next entry starts on the same row. The caller
                // must not count rows for such a value.
                switch (enumInMethord)
                {
                    // One-row block with the widest horizontal merge in this method, columns 0
                    // through 3, so the row becomes a single cell. Only cell 0 receives text, and
                    // index advances by 1.
                    case ParameterInterfaceType.PT0:
                        {
                            TableMergeCells(table, index, 0, 3);//1.2列合并
                            // After the merge the whole row is addressed as cell 0. The same text
                            // key is reused by PT14 for a cell of its own first row.
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10000"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // Two-row block. The top-left label spans both rows vertically, each row
                    // carries its own sub-label, and both rows share the same value-column text.
                    case ParameterInterfaceType.PT1://相序变化、电压变化 合并两列
                        {
                            // Xceed's MergeCellsInColumn(column, startRow, endRow) merges column 0
                            // vertically over rows index and index+1 inclusive. Only the top row
                            // of the span gets text later. This call is made before the per-row
                            // horizontal merges, while column 0 still means the first physical
                            // cell of each row.
                            table.MergeCellsInColumn(0, index, index + 1);
                            // The row is merged across columns 0..1. The writes that follow count
                            // that span as one cell, so in a four-column table this row is then
                            // addressed as cells 0, 1 and 2, and 2 is the rightmost.
                            TableMergeCells(table, index, 0, 1);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 1);
                            // The label goes only to the top row of the vertical span. Text
                            // written to row index+1, column 0 would sit in the hidden
                            // continuation cell.
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10129"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            //相序变化
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10130"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // The second row's sub-label sits in the same cell position as the
                            // first row's, because both rows were merged the same way above.
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10131"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // Only the value-column text depends on the unit flag: S10151 for
                            // metric and S10162 otherwise. The row layout is identical in both
                            // branches.
                            if (IsMetric)
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10151"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10151"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            else
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10162"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10162"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            // Two rows were consumed, rows index and index+1.
                            index += 2;
                            break;
                        }
                    // One-row block. Merging columns 0..2 leaves two addressable cells, the merged
                    // label at 0 and the former column 3 at 1.
                    case ParameterInterfaceType.PT2://电压变化
                        {
                            TableMergeCells(table, index, 0, 2);
                            // The label goes in the merged cell and the value text in the
                            // remaining cell 1. No IsMetric choice is made for this type.
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10132"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10152"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // Same two-row shape and the same sub-label keys (S10130, S10131) as PT1. The
                    // value column uses S10153 regardless of IsMetric.
                    case ParameterInterfaceType.PT3://频率变化 合并两列
                        {
                            // Column 0 is merged vertically over rows index and index+1 before the
                            // horizontal merges change how cells are counted.
                            table.MergeCellsInColumn(0, index, index + 1);
                            TableMergeCells(table, index, 0, 1);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 1);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10133"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10130"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10131"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // Both rows take the same value text, written to cell 2, which is the
                            // last cell left after the 0..1 merge.
                            SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10153"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10153"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // Two rows consumed, with no dependence on the unit flag.
                            index += 2;
                            break;
                        }
                    // This case has no braces, and the break after the if/else ends it. With
                    // IsMetric true it uses one row and otherwise two, so from index 4 the next
                    // block starts at 5 (metric) or 6 (non-metric).
                    case ParameterInterfaceType.PT4://湿球温度T1
                        if (IsMetric)
                        {
                            // Metric layout: one row merged across 0..2, label at cell 0 and value
                            // text at cell 1.
                            TableMergeCells(table, index, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10134"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10154"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                        }
                        else
                        {
                            // Non-metric layout: column 0 is merged vertically over two rows, and
                            // each row is merged across 0..2 so that it has one text cell after
                            // the label. The first row gets S10163, and the second row reuses the
                            // metric value key S10154.
                            table.MergeCellsInColumn(0, index, index + 1);
                            TableMergeCells(table, index, 0, 2);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10134"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10163"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // The second row holds the same text the metric branch puts in its
                            // single row. The non-metric block is effectively the metric row with
                            // one extra row added above it.
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10154"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index += 2;
                        }
                        break;
                    // Same structure as PT4, with different keys: S10135 for the label, S10155 in
                    // the row shared with the metric layout, and S10164 for the extra non-metric
                    // row. It uses one row when metric and two otherwise.
                    case ParameterInterfaceType.PT5://干球温度T2
                        if (IsMetric)
                        {
                            TableMergeCells(table, index, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10135"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10155"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                        }
                        else
                        {
                            // Vertical merge first, then merges 0..2 on both rows, the same order
                            // PT4 uses, so cell 1 in each row is the only text cell after the
                            // label.
                            table.MergeCellsInColumn(0, index, index + 1);
                            TableMergeCells(table, index, 0, 2);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10135"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10164"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10155"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index += 2;
                        }
                        break;
                    // One-row block with no unit branch: merge 0..2, then label and value text in
                    // the two remaining cells.
                    case ParameterInterfaceType.PT6://使用侧高度差T3
                        {
                            TableMergeCells(table, index, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10136"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10156"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // One-row block shaped like PT6. Its value text S10157 is shared with PT8 and
                    // the metric case of PT9.
                    case ParameterInterfaceType.PT7://室内侧温度
                        {
                            TableMergeCells(table, index, 0, 2);

                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10080"), _strFontFamily, 9,
                                Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10157"), _strFontFamily, 9,
                                Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // Same shape and value key as PT7, with a different label key. It always uses
                    // one row.
                    case ParameterInterfaceType.PT8:
                        {
                            TableMergeCells(table, index, 0, 2);

                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10079"), _strFontFamily, 9,
                                Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10157"), _strFontFamily, 9,
                                Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // This type produces a row only when IsMetric is true. Otherwise the case
                    // writes nothing and index stays put, so the next entry reuses the row and the
                    // table needs one row fewer for it.
                    case ParameterInterfaceType.PT9:
                        {
                            if (IsMetric)
                            {
                                // Metric layout matches PT7 and PT8: one row merged 0..2, label
                                // plus S10157.
                                TableMergeCells(table, index, 0, 2);

                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10078"), _strFontFamily, 9,
                                    Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10157"), _strFontFamily, 9,
                                    Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index++;
                            }
                            break;
                        }
                    // Block height depends on the unit flag: 3 rows metric, 5 rows non-metric.
                    // Column 0 is merged vertically over the whole block, and each row is merged
                    // across 0..1 so that cell 1 holds a sub-label and cell 2 a value text.
                    case ParameterInterfaceType.PT10:
                        {
                            if (IsMetric)
                            {
                                // The inclusive end row is index+2, which gives three rows. The
                                // endRow argument must be one less than the row count added to
                                // index at the end of the branch.
                                table.MergeCellsInColumn(0, index, index + 2);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                TableMergeCells(table, index + 2, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10137"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10140"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // The value column pairs S10158 with the first two sub-labels and
                                // S10159 with the third.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10159"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Three rows consumed. From index 3, for example, the block covers
                                // rows 3–5 and the next one starts at 6.
                                index += 3;
                            }
                            else
                            {
                                // Non-metric layout over five rows: the pair S10138/S10139 appears
                                // twice, first with S10165 and then with S10158, and S10140 with
                                // S10159 closes the block. The last three rows match the metric
                                // branch exactly.
                                table.MergeCellsInColumn(0, index, index + 4);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                TableMergeCells(table, index + 2, 0, 1);
                                TableMergeCells(table, index + 3, 0, 1);
                                // Each of the five rows needs its own 0..1 merge. A row left
                                // unmerged would keep four cells, and the cell-2 writes below
                                // would land in the wrong column.
                                TableMergeCells(table, index + 4, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10137"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 1, LanguageHelper.GetControlLanguage("S10140"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 2, LanguageHelper.GetControlLanguage("S10159"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Five rows consumed, two more than the metric branch.
                                index += 5;
                            }
                            break;
                        }
                    // Two rows when metric and four otherwise. Column 0 is merged vertically over
                    // the block, and each row is merged across 0..1, leaving cells 0, 1 and 2.
                    case ParameterInterfaceType.PT11://湿球温度
                        {
                            if (IsMetric)
                            {
                                table.MergeCellsInColumn(0, index, index + 1);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10141"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10168"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // The writes for this type go row by row, sub-label and then
                                // value, rather than column by column as in PT10. Order does not
                                // matter here because all merges are finished before any text is
                                // written.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10169"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index += 2;
                            }
                            else
                            {
                                // Non-metric layout over four rows: the S10168/S10169 pair appears
                                // twice, first with S10165 and then with S10158, the value text
                                // the metric branch uses.
                                table.MergeCellsInColumn(0, index, index + 3);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                TableMergeCells(table, index + 2, 0, 1);
                                TableMergeCells(table, index + 3, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10141"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10168"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10169"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10168"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10169"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Four rows consumed, and the vertical merge above ended at
                                // index+3 to match.
                                index += 4;
                            }
                            break;
                        }
                    // Same shape and row counts as PT11 (2 metric, 4 non-metric), with
                    // S10145/S10146 as the sub-label pair. That pair is also used by PT13, PT14
                    // and PT20.
                    case ParameterInterfaceType.Pt12://干球温度
                        {
                            if (IsMetric)
                            {
                                table.MergeCellsInColumn(0, index, index + 1);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index += 2;
                            }
                            else
                            {
                                // The non-metric block repeats the sub-label pair, tagged S10165
                                // in the first pair and S10158 in the second, exactly like PT11.
                                table.MergeCellsInColumn(0, index, index + 3);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                TableMergeCells(table, index + 2, 0, 1);
                                TableMergeCells(table, index + 3, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Four rows consumed, matching the vertical merge end of index+3.
                                index += 4;
                            }
                            break;
                        }
                    // A nested layout that uses all four columns: column 0 carries the outer label
                    // over the whole block, column 1 an inner label over the sub-rows, column 2
                    // the sub-labels and column 3 the value texts. The final row instead spans
                    // columns 1..2 for its own label.
                    case ParameterInterfaceType.PT13:
                        {
                            if (IsMetric)
                            {
                                // Column 0 spans rows index..index+2 and column 1 spans rows
                                // index..index+1. Their rows get no horizontal merge, so they keep
                                // four cells, numbered 0 to 3.
                                table.MergeCellsInColumn(0, index, index + 2);
                                table.MergeCellsInColumn(1, index, index + 1);
                                // Only the last row is merged across columns 1..2, leaving cells
                                // 0, 1 and 2 in that row. Its value therefore goes to cell 2, not
                                // 3.
                                TableMergeCells(table, index + 2, 1, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10143"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // The sub-labels sit in column 2 of the two rows covered by the
                                // column-1 vertical span. Their values go in column 3 of the same
                                // rows.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // S10160 goes to cell 2 of the last row because that row's 1..2
                                // merge has moved the former column 3 to position 2.
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Three rows consumed when metric.
                                index += 3;
                            }
                            else
                            {
                                // The non-metric layout has five rows: column 0 spans all five,
                                // column 1's inner label spans the first four, and the fifth row
                                // is merged across 1..2 as in the metric branch.
                                table.MergeCellsInColumn(0, index, index + 4);
                                table.MergeCellsInColumn(1, index, index + 3);
                                TableMergeCells(table, index + 4, 1, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10143"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 1, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // The S10145/S10146 pair appears twice down column 2. The first
                                // pair's values in column 3 use S10165 and the second pair's use
                                // S10158.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // As in the metric branch, the merged last row takes its value at
                                // cell 2.
                                SetCellStyle(table, index + 4, 2, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Five rows consumed.
                                index += 5;
                            }
                            break;
                        }
                    // Column 0 spans the whole block, and rows index and index+3 in the metric
                    // case are each merged across columns 1..2. The inner column-1 label spans
                    // only the middle rows, so the first row has its own heading cell at column 1.
                    // Uses 4 rows metric and 6 non-metric.
                    case ParameterInterfaceType.PT14:
                        {
                            if (IsMetric)
                            {
                                table.MergeCellsInColumn(0, index, index + 3);
                                // The inner vertical span starts at index+1, not index, because
                                // the first row is taken by its own merged 1..2 cell.
                                table.MergeCellsInColumn(1, index + 1, index + 2);
                                TableMergeCells(table, index, 1, 2);
                                // The first and last rows both end up with cells 0, 1 and 2. The
                                // middle rows keep four cells.
                                TableMergeCells(table, index + 3, 1, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10147"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Heading text for the merged 1..2 cell of the first row, the same
                                // key PT0 uses for its full-width row.
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10000"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Styles the first row's last cell, which is cell 2 after the
                                // merge, with an empty text, so it gets the same font and color as
                                // the rest of the block.
                                SetCellStyle(table, index, 2, "", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // The last row's value goes to cell 2 because of its 1..2 merge.
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Four rows consumed. From index 5, for example, the block covers
                                // rows 5–8 and index ends at 9.
                                index += 4;
                            }
                            else
                            {
                                // Non-metric layout over six rows: the first and last rows are
                                // merged across 1..2, and the inner column-1 label spans the four
                                // middle rows, which repeat the S10145/S10146 pair twice.
                                table.MergeCellsInColumn(0, index, index + 5);
                                table.MergeCellsInColumn(1, index + 1, index + 4);
                                TableMergeCells(table, index, 1, 2);
                                // The final merged row is index+5, which matches both the vertical
                                // span end and the += 6 below.
                                TableMergeCells(table, index + 5, 1, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10147"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10000"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 5, 1, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // As in the metric branch, the first row's leftover cell 2 is
                                // styled with an empty text.
                                SetCellStyle(table, index, 2, "", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                                // The first sub-label pair takes S10165 in column 3 and the second
                                // pair takes S10158, the same split used in the other non-metric
                                // blocks.
                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 5, 2, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Six rows consumed, the tallest block in this method alongside
                                // the non-metric PT20.
                                index += 6;
                            }
                            break;
                        }
                    // One row when metric and two otherwise. Both shapes follow PT4: merges across
                    // 0..2, with column 0 merged vertically in the two-row form.
                    case ParameterInterfaceType.PT15: //使用侧高度差
                        {
                            if (IsMetric)
                            {
                                TableMergeCells(table, index, 0, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index++;
                            }
                            else
                            {
                                // In the non-metric form, the first row gets S10166 and the second
                                // reuses the metric value key S10160, so the extra row sits above
                                // the shared one.
                                table.MergeCellsInColumn(0, index, index + 1);
                                TableMergeCells(table, index, 0, 2);
                                TableMergeCells(table, index + 1, 0, 2);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10144"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10166"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10160"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index += 2;
                            }
                            break;
                        }
                    // One-row block with no unit branch: merge 0..2, label at cell 0 and S10159 at
                    // cell 1.
                    case ParameterInterfaceType.PT16: //不利天气
                        {
                            TableMergeCells(table, index, 0, 2);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10082"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10159"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            index++;
                            break;
                        }
                    // Two-row block shaped like PT1: column 0 is merged vertically over both rows
                    // and each row is merged across 0..1. Only the value text changes with the
                    // unit flag.
                    case ParameterInterfaceType.PT17:
                        {
                            table.MergeCellsInColumn(0, index, index + 1);
                            TableMergeCells(table, index, 0, 1);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 1);
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10148"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10149"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10150"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // Both rows take the same value key, S10161 for metric and S10167
                            // otherwise.
                            if (IsMetric)
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10161"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10161"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            else
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10167"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10167"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            index += 2;
                            break;
                        }
                    // The same layout and keys as PT1 except for the label key S10173, including
                    // the S10151/S10162 choice in cell 2. It always uses two rows.
                    case ParameterInterfaceType.PT18://电压比，变化率T4，特殊要求1
                        {
                            table.MergeCellsInColumn(0, index, index + 1);
                            TableMergeCells(table, index, 0, 1);//1.2列合并
                            TableMergeCells(table, index + 1, 0, 1);
                            // Label in the top row of the vertical span only, as in PT1.
                            SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10173"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            //相序变化
                            SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10130"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10131"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            // The value text for both rows depends on IsMetric exactly as in PT1.
                            if (IsMetric)
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10151"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10151"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            else
                            {
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10162"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10162"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                            }
                            index += 2;
                            break;
                        }
                    // Two rows when metric and four otherwise, with column 0 merged vertically and
                    // each row merged across 0..1. The sub-labels use the S10138/S10139 pair from
                    // PT10, without its third row.
                    case ParameterInterfaceType.PT19:
                        {
                            if (IsMetric)
                            {
                                table.MergeCellsInColumn(0, index, index + 1);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10172"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Both metric rows carry S10158 in cell 2.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                index += 2;
                            }
                            else
                            {
                                // The non-metric layout repeats the S10138/S10139 pair, tagged
                                // S10165 in the first pair and S10158 in the second.
                                table.MergeCellsInColumn(0, index, index + 3);
                                TableMergeCells(table, index, 0, 1);//1.2列合并
                                TableMergeCells(table, index + 1, 0, 1);
                                TableMergeCells(table, index + 2, 0, 1);
                                TableMergeCells(table, index + 3, 0, 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10172"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10138"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10139"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Four rows consumed, matching the vertical merge end of index+3.
                                index += 4;
                            }
                            break;
                        }
                    // Uses no horizontal merges, so every row keeps four cells: the outer label in
                    // column 0, an inner label in column 1, a sub-label in column 2 and a value in
                    // column 3. Uses 3 rows metric and 6 non-metric.
                    case ParameterInterfaceType.PT20:
                        {
                            if (IsMetric)
                            {
                                table.MergeCellsInColumn(0, index, index + 2);
                                // Column 1 is merged vertically only over the first two rows. The
                                // third row keeps its own column-1 cell, which is why a second
                                // inner label is written at index+2.
                                table.MergeCellsInColumn(1, index, index + 1);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // This key is used twice in the third row, as the column-1 label
                                // here and as the column-2 sub-label just below.
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10170"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10171"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Every metric row gets S10158 in column 3.
                                SetCellStyle(table, index, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Three rows consumed.
                                index += 3;
                            }
                            else
                            {
                                // The non-metric layout stacks two copies of the metric three-row
                                // group: column 0 spans all six rows, and column 1 is merged
                                // separately over the first two rows of each copy.
                                table.MergeCellsInColumn(0, index, index + 5);
                                table.MergeCellsInColumn(1, index, index + 1);
                                // The second inner span covers index+3..index+4, so rows index+2
                                // and index+5 each keep a single-row column-1 cell for S10146.
                                table.MergeCellsInColumn(1, index + 3, index + 4);
                                SetCellStyle(table, index, 0, LanguageHelper.GetControlLanguage("S10142"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 1, LanguageHelper.GetControlLanguage("S10145"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 5, 1, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                                // The column-2 sub-labels follow the same sequence, S10170,
                                // S10171, S10146, in both copies.
                                SetCellStyle(table, index, 2, LanguageHelper.GetControlLanguage("S10170"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 2, LanguageHelper.GetControlLanguage("S10171"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 2, LanguageHelper.GetControlLanguage("S10170"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 2, LanguageHelper.GetControlLanguage("S10171"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 5, 2, LanguageHelper.GetControlLanguage("S10146"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

                                // Column 3 takes S10165 for the first copy and S10158, the metric
                                // key, for the second, the same split used in the other non-metric
                                // blocks.
                                SetCellStyle(table, index, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 1, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 2, 3, LanguageHelper.GetControlLanguage("S10165"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 3, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 4, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                SetCellStyle(table, index + 5, 3, LanguageHelper.GetControlLanguage("S10158"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
                                // Six rows consumed, so a caller sizing the table must allow six
                                // rows for this type when IsMetric is false.
                                index += 6;
                            }
                            break;
                        }
                }
            }
        }

      }
    }
