/*
 * Worksheet-writing helpers for the .xls (HSSF) export in the partial NPOIHelper class.
 * ExportIDU_PT20 writes a dimension block for one unit: when the values go to column 5 it also
 * writes localized labels in columns 1 to 4. It splits the combined box sizes with SizeSplite,
 * fills either metric rows or imperial-then-metric rows, and moves the shared StartRow cursor past
 * the block. MergedRowAndCol, GetICellStyle and SetParameterCellStyle give each cell of a range a
 * bordered style before merging the range. StaticPressureSplite and its helpers turn Pa static
 * pressure text into inWG text.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using NPOI.XWPF.UserModel;
using System.Data;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using VRFSelector.Common;
using VRFCommon;
using VRFCommon.OEMConfigManager;
using System.Windows.Forms;
using System.Windows;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using VRFModel;
using VRFModel.Enum;
using ICell = NPOI.SS.UserModel.ICell;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
         /// <summary>
         /// Because it is static, this value is shared by every export in the process; it starts
         /// empty.
         /// </summary>
         public static string OutputSysImgFilePath = string.Empty;
        /// <summary>
        /// Fetched once when the type initializes and then reused by the static methods.
        /// </summary>
        private static ConfigInfo configInfo = ConfigInfo.GetInstance();
        /// <summary>
        /// StartRow is a cursor shared with the caller: on return it points 3 rows lower in metric
        /// mode and 6 rows lower otherwise, so the next block starts right below. startCol is only
        /// read.
        /// </summary>
        private static void ExportIDU_PT20(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial,
            HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow,ref int startCol)
        {
            // Labels in columns 1 to 4 are written only when startCol is 5; for any other column,
            // only the values are written.
            if(startCol==5)
            {
                if (IsMetric)
                {
                    // Metric layout uses three rows. Column 1 is merged over all three, and column
                    // 2 over the first two, matching the two box rows and the package row written
                    // below.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 2, 1, 1);
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 2, 2);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 2, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10170"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10171"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);

                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }

                else
                {
                    // Imperial layout uses six rows: imperial values in the first three and metric
                    // values in the last three. Column 1 therefore spans all six, and column 2 is
                    // merged once for each pair of box rows.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 5, 1, 1);
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 2, 2);
                    MergedRowAndCol(wk, sheet, StartRow + 3, StartRow + 4, 2, 2);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 2, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 2, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 5, 2, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10170"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10171"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10170"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 3, LanguageHelper.GetControlLanguage("S10171"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 5, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);

                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 5, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
            }
            // The metric box sizes are always split, because the imperial branch also prints them
            // in rows StartRow+3 and StartRow+4.
            string WidthMetric = parametersLogic.GetDataRowValue(Metric, "Width");
            string LengthMetric = parametersLogic.GetDataRowValue(Metric, "Length");
            string HeightMetric = parametersLogic.GetDataRowValue(Metric, "Height");
            // Both stay empty when Width lacks the control-box marker, because SizeSplite then
            // leaves them unchanged.
            string ERVbox = string.Empty;
            string Controlbox = string.Empty;
            SizeSplite(ref ERVbox, ref Controlbox, WidthMetric, LengthMetric, HeightMetric);
            if (IsMetric)
            {
                SetCellValue(sheet, StartRow, startCol, ERVbox, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, Controlbox, cellStyle);
                // The package row joins width, length and height with '/'; for example, 900, 600
                // and 300 give "900/600/300".
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), cellStyle);
                StartRow = StartRow + 3;
            }
            else
            {
                string WidthImperial = parametersLogic.GetDataRowValue(Imperial, "Width");
                string LengthImperial = parametersLogic.GetDataRowValue(Imperial, "Length");
                string HeightImperial = parametersLogic.GetDataRowValue(Imperial, "Height");
                string ERVboxImperial = string.Empty;
                string ControlboxImperial = string.Empty;
                SizeSplite(ref ERVboxImperial, ref ControlboxImperial, WidthImperial, LengthImperial, HeightImperial);
                SetCellValue(sheet, StartRow, startCol, ERVboxImperial, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, ControlboxImperial, cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_H"), cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, ERVbox, cellStyle);
                SetCellValue(sheet, StartRow + 4, startCol, Controlbox, cellStyle);             
                SetCellValue(sheet, StartRow + 5, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), cellStyle);
                StartRow = StartRow + 6;
            }
        }
        #region NPOI基础设定/方法
        /// <summary>
        /// Each call creates a new style in the workbook. All four borders are thin whatever the
        /// flags are; the flags only set border colours to black, with right setting
        /// LeftBorderColor and left setting RightBorderColor. Text is centered both ways and
        /// wrapped, and a non-null backForeground adds a solid fill.
        /// </summary>
        private static ICellStyle GetICellStyle(HSSFWorkbook wk, bool top, bool bottom, bool right, bool left, IndexedColors backForeground = null)
        {
            ICellStyle cellStyle = wk.CreateCellStyle();
            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            if (top)
            {
                cellStyle.TopBorderColor = IndexedColors.Black.Index;
            }
            if (bottom)
            {
                cellStyle.BottomBorderColor = IndexedColors.Black.Index;
            }
            if (right)
            {
                cellStyle.LeftBorderColor = IndexedColors.Black.Index;
            }
            if (left)
            {
                cellStyle.RightBorderColor = IndexedColors.Black.Index;
            }
            cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            cellStyle.WrapText = true;

            if (backForeground != null)
            {
                cellStyle.FillForegroundColor = backForeground.Index;
                cellStyle.FillPattern = FillPattern.SolidForeground;
            }
           return cellStyle;
        }
        //需要设置合并格的行，列①起始行,②结束行,③起始列,④结束列，如果是一行，就是起始行，结束行都等于此行，同样的，起始列，结束列都等于此列
        private static void MergedRowAndCol(HSSFWorkbook wk, ISheet sheet, int firstRow, int lastRow, int firstCol, int lastCol)
        {
            // Each cell in the range gets its own bordered style before the merge, so borders
            // appear along every edge of the merged block.
            for (int rowNumber = firstRow; rowNumber <= lastRow; rowNumber++)
            {
                for (int CellNumber = firstCol; CellNumber <= lastCol; CellNumber++)
                {
                    bool UpflagRow = false;
                    bool DownflagRow = false;
                    bool leftflag = false;
                    bool rigthflag = false;
                    if (rowNumber == firstRow)
                    {
                        UpflagRow = true;
                    }
                    if (rowNumber == lastRow)
                    {
                        DownflagRow = true;
                    }
                    // For a one-column range such as rows 5 to 7 in column 1, both side flags are
                    // true on every cell, the top flag only on row 5 and the bottom flag only on
                    // row 7.
                    if (CellNumber == firstCol)
                    {
                        rigthflag = true;
                    }
                    if (CellNumber == lastCol)
                    {
                        leftflag = true;
                    }
                    // The side flags are passed crossed: leftflag goes to the right parameter and
                    // rigthflag to the left one.
                    SetParameterCellStyle(sheet, rowNumber, CellNumber, GetICellStyle(wk, UpflagRow, DownflagRow, leftflag, rigthflag, null));
                }
            }
            //合并单元格
            NPOI.SS.Util.CellRangeAddress region_title = new NPOI.SS.Util.CellRangeAddress(firstRow, lastRow, firstCol, lastCol);
            // The region uses the same bounds as the loops. NPOI indices are zero-based, so column
            // 1 is the sheet's second column.
            sheet.AddMergedRegion(region_title);
        }
       
        /// <summary>
        /// 设置参数栏的单元格样式
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="cellStyle"></param>
        private static void SetParameterCellStyle(ISheet sheet, int row, int column, ICellStyle cellStyle)
        {
            // An existing row is reused, keeping its cells and height. Only a newly created row
            // gets height 500, which NPOI measures in twips (1/20 point), i.e. 25 points.
            IRow irow = sheet.GetRow(row);

            if (irow == null)
            {
                irow = sheet.CreateRow(row);
                irow.Height = 500;
            }

            ICell cell = GetCell(irow, column);
            cell.CellStyle = cellStyle;
        }
        /// <summary>
        /// Splits combined texts shaped as "&lt;control box size&gt;(control box)/&lt;EXV box
        /// size&gt;(EXV box)". For Width "200(control box)/300(EXV box)", the first split gives
        /// "200" and "300(EXV box)", and the second cuts that down to "300". Each box is then its
        /// width, length and height joined by '/'.
        /// </summary>
        private static void SizeSplite(ref string ERVbox,ref string Controlbox, string Width,string Length,string Height)
        {
            // Only Width is checked for the marker; Length and Height must contain it too, or
            // index [1] on their split result throws. Without the marker, neither ref argument is
            // assigned.
            if (Width.Contains("(control box)/"))
            {
                string[] ControlSize_W = Width.Split(new[] { "(control box)/" }, StringSplitOptions.None);
                string[] ControlSize_L = Length.Split(new[] { "(control box)/" }, StringSplitOptions.None);
                string[] ControlSize_H = Height.Split(new[] { "(control box)/" }, StringSplitOptions.None);
                Controlbox = ControlSize_W[0] + "/" + ControlSize_L[0] + "/" + ControlSize_H[0];

                string[] EXBox_W = ControlSize_W[1].Split(new[] { "(EXV box)" }, StringSplitOptions.None);
                string[] EXBox_L = ControlSize_L[1].Split(new[] { "(EXV box)" }, StringSplitOptions.None);
                string[] EXBox_H = ControlSize_H[1].Split(new[] { "(EXV box)" }, StringSplitOptions.None);

                ERVbox = EXBox_W[0] + "/" + EXBox_L[0] + "/" + EXBox_H[0];
            }
        }

        /// <summary>
        /// The result is appended to Pressure_I, so the caller must pass it empty or holding the
        /// text that should come first. For example, "30/50~100" becomes converted 30, '/',
        /// converted 50, '~', converted 100, with nothing after the last value.
        /// </summary>
        private static void StaticPressureSplite(ref string Pressure_I, string StaticPressure)
        {
            string slash = "/";
            string[] array;
            if (StaticPressure.Contains("/") && (array = StaticPressure.Split('/')) != null)
            {
                if (array.Count() > 0)
                {
                    foreach (var item in array)
                    {

                        string flag = slash;
                        // A '/'-separated item that is itself a range is converted end by end,
                        // with '~' between its two ends.
                        if (item.Contains("~") || item.Contains("～") || item.Contains("-"))
                        {
                            string[] Range = PressureRangeSplite(item);
                            foreach (var subitem in Range)
                            {
                                flag = "~";
                                if (subitem == Range[Range.Count() - 1])
                                {
                                    flag = item == array[array.Count() - 1] ? string.Empty : slash;
                                }
                                MetricToImperial(subitem, ref Pressure_I, flag);
                            }
                        }
                        else
                        {
                            // The last item gets no trailing separator. A range item appends "/"
                            // after its last end unless it is the last item itself.
                            if (item == array[array.Count() - 1])
                            {
                                flag = string.Empty;
                            }
                            MetricToImperial(item, ref Pressure_I, flag);
                        }
                    }
                }
            }
            else if (StaticPressure.Contains("~") || StaticPressure.Contains("～") || StaticPressure.Contains("-"))
            {
                // Without '/', one range has its converted ends joined by '~' and nothing after
                // the last end; for example, "50-100" yields two values joined by '~'.
                string[] Range = PressureRangeSplite(StaticPressure);
                for (int i = 0; i < Range.Length; i++)
                {
                    MetricToImperial(Range[i], ref Pressure_I, i < Range.Length - 1 ? "~" : string.Empty);
                }
            }
            else
            {
                // A plain value is converted with nothing appended after it.
                MetricToImperial(StaticPressure, ref Pressure_I, "");
            }
        }

        /// <summary>
        /// Separators are tried in a fixed order: full-width '～' first, then '-', then '~'. An item
        /// containing both '～' and '-' is therefore split only on '～', and an item with none of
        /// them comes back as a one-element array.
        /// </summary>
        private static string[] PressureRangeSplite(string item)
        {
            if (item.Contains("～")) return item.Split('～');
            if (item.Contains("-")) return item.Split('-');
            return item.Split('~');
        }
        /// <summary>
        /// Parses source into a double that starts at 0, stores it as Pa and reads it back in inWG.
        /// The text of that value is appended, with '-' in place of NaN or empty text, followed by
        /// linkChart.
        /// </summary>
        private static void MetricToImperial(string source, ref string Pressure_I, string linkChart)
        {
            //把公制单位转换为英制单位
            VRFCommon.Units.Pressure Pressure = new VRFCommon.Units.Pressure();
            double dKWAirflow = 0;
            source.ToDoubleForDB(out dKWAirflow);
            Pressure.SetValue(dKWAirflow, VRFCommon.Units.Enum.PressureUnit.Pa);
            Pressure_I = Pressure_I + NaNToText(Convert.ToString(Pressure.GetValue(VRFCommon.Units.Enum.PressureUnit.inWG)), "-");
            Pressure_I = Pressure_I + linkChart;
        }
        #endregion
        #region 数据转换
        /// <summary>
        /// Compares exactly against "NaN" and the empty string; a null source throws on the Equals
        /// call.
        /// </summary>
        private static string NaNToText(string source, string text)
        {
            if (source.Equals("NaN") || source.Equals(""))
            { return text; }
            else
                return source;
        }
        #endregion
    }
}
