/*
 * Writes the indoor-unit specification block of an Excel (HSSF) report sheet, one spec group per
 * method, into a grid where columns 1 to 4 hold row labels and unit captions and each column from
 * 5 onward holds one unit's values. Every method reads fields by name through
 * parametersLogic.GetDataRowValue from the Metric or Imperial row sets and writes them at StartRow
 * in column startCol. It then advances the shared ref StartRow by exactly the number of rows it
 * used, so the next method starts directly below. Labels, merged label cells and unit captions are
 * written only when startCol is 5, so the first data column also builds the left-hand headings and
 * later columns only add values. startCol is read but never assigned here, and when IsMetric is
 * false most groups stack imperial values above metric ones, doubling their rows.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Data;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Logic;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        /// <param name="IsMetric">是否导出Metric</param>
        private static void ExportIDU_PT1(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1，2行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                // The group label goes into a block merged over rows StartRow to StartRow+1 and
                // columns 1-2, which leaves column 3 free for the per-row captions written next.
                // Headings are written only for column 5 because later columns sit beside the
                // labels written with the first one; if no call ever arrives with startCol 5, the
                // group gets values but no headings.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10129"), cellStyleGrey25P);
                //在第1，2行的第3列添加Nominal Capari.和Nominal Heating Capari.
                SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10130"), cellStyleGrey25P);
                // The caption rows must mirror the data rows written below: cooling at StartRow,
                // heating at StartRow + 1.
                SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10131"), cellStyleGrey25P);
                // Only the unit caption in column 4 depends on the unit system; the two-row layout
                // and the labels in columns 1 to 3 are the same either way, which keeps the
                // StartRow advance at 2 in both cases.
                if (IsMetric)
                {
                    //在第1，2行的第4列添加单位kW
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10151"), cellStyleGrey25P);
                    // The same caption key goes on both rows, because cooling and heating share
                    // one unit within a system.
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10151"), cellStyleGrey25P);
                }
                else
                {
                    //在第1，2行的第4列添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10162"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10162"), cellStyleGrey25P);
                }
            }
            // Values come from whichever row set matches IsMetric, and only that one set is shown
            // for this group, unlike airflow or piping, which stack both sets when IsMetric is
            // false. The text from GetDataRowValue goes to the cell as returned, with no parsing
            // or unit conversion here.
            if (IsMetric)
            {
                // CoolCap lands on the upper row and HeatCap on the lower, in the same order as
                // the captions in column 3.
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "CoolCap"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "HeatCap"), cellStyle);
            }
            else
            {
                // Same field names as the metric branch, looked up in the Imperial rows instead.
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "CoolCap"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "HeatCap"), cellStyle);
            }
            //增加两行，准备下一次添加数据
            StartRow = StartRow + 2;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT2(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第一行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                // The one-row label spans columns 1 to 3 because this group has no sub-captions,
                // and column 4 gets the unit caption. No IsMetric flag is taken, so the heading
                // and the single row are the same in both unit systems.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10132"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10152"), cellStyleGrey25P);
            }
            // Supply data always comes from the Metric rows. Each part is read as text, given its
            // suffix and joined with single spaces, e.g. Volt "220", Phases "1" and Freq "50" give
            // "220V 1 50Hz". An empty Volt still yields "V", since the suffix is appended
            // unconditionally.
            string volt = parametersLogic.GetDataRowValue(Metric, "Volt") + "V";
            string phases = parametersLogic.GetDataRowValue(Metric, "Phases");
            string freq = parametersLogic.GetDataRowValue(Metric, "Freq") + "Hz";
            // The combined string fills only column startCol at StartRow, matching the single
            // label row, so StartRow advances by one.
            SetCellValue(sheet, StartRow, startCol, volt + " " + phases + " " + freq, cellStyle);
            //增加一行，准备下一次添加数据
            StartRow = StartRow + 1;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT3(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1，2行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                // This has the same two-row shape as the first capacity group (merged label in
                // columns 1-2, two captions in column 3). The unit caption in column 4 uses one
                // key in both unit systems, because both branches below print kilowatts.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10133"), cellStyleGrey25P);
                //在第1，2行的第3列添加Nominal Capari.和Nominal Heating Capari.
                SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10130"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10131"), cellStyleGrey25P);
                //在第1，2行的第4列添加单位
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10153"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10153"), cellStyleGrey25P);
            }
            Energy Cool_Read = default(Energy);
            Energy Heat_Read = default(Energy);
            double tempDouble = 0;
            // The branches differ only in which row set supplies PI_C and PI_H. Both treat the
            // stored number as watts and print it in kilowatts, so the imperial path changes the
            // source rows but not the unit.
            if (IsMetric)
            {
                ValueExtensions.ToDoubleForDB(parametersLogic.GetDataRowValue(Metric, "PI_C"), out tempDouble);
                Cool_Read.SetValue(tempDouble, EnergyUnit.W);
                ValueExtensions.ToDoubleForDB(parametersLogic.GetDataRowValue(Metric, "PI_H"), out tempDouble);
                Heat_Read.SetValue(tempDouble, EnergyUnit.W);
                // The kilowatt double is turned into text with the default ToString and then
                // passed through NaNToText with "-" as its second argument before it reaches the
                // cell.
                SetCellValue(sheet, StartRow, startCol, NaNToText(Cool_Read.GetValue(EnergyUnit.kW).ToString(), "-"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, NaNToText(Heat_Read.GetValue(EnergyUnit.kW).ToString(), "-"), cellStyle);
            }
            else
            {
                // Imperial rows, with the same fields and the same watt-to-kilowatt treatment as
                // the metric branch.
                ValueExtensions.ToDoubleForDB(parametersLogic.GetDataRowValue(Imperial, "PI_C"), out tempDouble);
                Cool_Read.SetValue(tempDouble, EnergyUnit.W);
                ValueExtensions.ToDoubleForDB(parametersLogic.GetDataRowValue(Imperial, "PI_H"), out tempDouble);
                Heat_Read.SetValue(tempDouble, EnergyUnit.W);
                SetCellValue(sheet, StartRow, startCol, NaNToText(Cool_Read.GetValue(EnergyUnit.kW).ToString(), "-"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, NaNToText(Heat_Read.GetValue(EnergyUnit.kW).ToString(), "-"), cellStyle);
            }
            //增加两行，准备下一次添加数据
            StartRow = StartRow + 2;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        /// <param name="IsMetric">是否Metric</param>
        private static void ExportIDU_PT4(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Airflow takes one row in metric mode and two in imperial mode, so the header merge
            // and the StartRow advance both change with IsMetric. Every column must therefore be
            // exported with the same IsMetric value, or the rows below drift out of line with
            // their labels.
            if (IsMetric)
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10134"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10154"), cellStyleGrey25P);
                }
                // High, middle and low airflow from the Metric rows are joined with "/" in that
                // order, e.g. "12", "10" and "8" give "12/10/8".
                string WindVol = parametersLogic.GetDataRowValue(Metric, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_L");
                SetCellValue(sheet, StartRow, startCol, WindVol, cellStyle);
                //增加一行，准备下一次添加数据
                StartRow = StartRow + 1;
            }
            else
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1，2行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 3);
                    // The imperial label is merged over two rows and columns 1-3, with no column-3
                    // captions. Column 4 holds the imperial unit caption on the top row and, on
                    // the lower row, the same caption the metric branch uses.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10134"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10163"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10154"), cellStyleGrey25P);
                }
                // Both strings use the same H/M/L order. The imperial text goes on the top row and
                // the metric text below it, matching the unit captions in column 4.
                string WindVol = parametersLogic.GetDataRowValue(Metric, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_L");
                string WindVol_IP = parametersLogic.GetDataRowValue(Imperial, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Imperial, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Imperial, "WindVol_L");
                SetCellValue(sheet, StartRow, startCol, WindVol_IP, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, WindVol, cellStyle);
                //增加两行，准备下一次添加数据
                StartRow = StartRow + 2;
            }
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT5(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Static pressure is read once from the Metric rows, and it is the only source in both
            // branches: in imperial mode the upper-row text is derived from it.
            string StaticPressure = parametersLogic.GetDataRowValue(Metric, "StaticPressure");
            // As with airflow, metric mode uses one row and imperial mode two, so the header merge
            // and the StartRow advance both depend on IsMetric.
            if (IsMetric)
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第一行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10135"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10155"), cellStyleGrey25P);
                }
                // The metric text is written exactly as read.
                SetCellValue(sheet, StartRow, startCol, StaticPressure, cellStyle);
                //增加一行，准备下一次添加数据
                StartRow = StartRow + 1;
            }
            else
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1，2行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10135"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10164"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10155"), cellStyleGrey25P);
                }
                // StaticPressure_IP starts empty and is filled from the metric text through the
                // ref argument of StaticPressureSplite. If that call leaves it unchanged, the top
                // row gets an empty string.
                string StaticPressure_IP = string.Empty;
                StaticPressureSplite(ref StaticPressure_IP, StaticPressure);
                // The top row holds the derived text and the bottom row holds the metric text,
                // matching the two unit captions in column 4.
                SetCellValue(sheet, StartRow, startCol, StaticPressure_IP, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, StaticPressure, cellStyle);
                //增加两行，准备下一次添加数据
                StartRow = StartRow + 2;
            }
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT6(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                // Noise is a single row with no IsMetric parameter, so the heading and the value
                // layout are the same in both unit systems.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10136"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10156"), cellStyleGrey25P);
            }
            // High, middle and low noise from the Metric rows are joined with "/", e.g. "35", "30"
            // and "25" give "35/30/25". A missing middle value leaves an empty slot, as in
            // "35//25".
            string Noise = parametersLogic.GetDataRowValue(Metric, "Noise_H") + "/" + parametersLogic.GetDataRowValue(Metric, "Noise_M") + "/" + parametersLogic.GetDataRowValue(Metric, "Noise_L");
            SetCellValue(sheet, StartRow, startCol, Noise, cellStyle);
            //增加一行，准备下一次添加数据
            StartRow = StartRow + 1;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT7(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                // This group and the next two share the same one-row shape and the same unit
                // caption key S10157. They differ only in the label key and the field they read
                // (MCA, MOP, Breaker).
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10080"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10157"), cellStyleGrey25P);
            }
            // MCA is read only from the Metric rows and written as text, with no imperial variant,
            // so this group stays one row in both modes.
            SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "MCA"), cellStyle);
            //增加一行，准备下一次添加数据
            StartRow = StartRow + 1;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT8(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                // Same layout as the MCA row, with its own label key.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10079"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10157"), cellStyleGrey25P);
            }
            // MOP comes from the Metric rows and is written without conversion, so the row count
            // stays one in both unit systems.
            SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "MOP"), cellStyle);
            //增加一行，准备下一次添加数据
            StartRow = StartRow + 1;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        private static void ExportIDU_PT9(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            //首先判断是不是第一个数据列，是的话就要导出列名
            if (startCol == 5)
            {
                //第1行合并单元格，添加列名
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                // Same layout as the MCA and MOP rows, with its own label key.
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10078"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10157"), cellStyleGrey25P);
            }
            // Breaker comes from the Metric rows, and the single-row advance that follows puts the
            // next group directly below.
            SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Breaker"), cellStyle);
            //增加一行，准备下一次添加数据
            StartRow = StartRow + 1;
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        /// <param name="IsMetric">是否导出Metric</param>
        private static void ExportIDU_PT10(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Piping takes three rows in metric mode and five in imperial mode, where both
            // pipe-size sets appear. The height of the header merge and the StartRow advance must
            // match those counts.
            if (IsMetric)
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1，2，3行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 2, 1, 2);
                    // The label is merged over all three rows in columns 1-2. Column 3 then gets
                    // one caption per row, in the same order as the LiPipeDia, GasPipeDia and
                    // ConMethod values written below.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10137"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    //第4列添加注解
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10140"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    // The last row gets a different unit caption (S10159) from the two pipe-size
                    // rows.
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10159"), cellStyleGrey25P);
                }
                // Values follow the caption order: LiPipeDia, then GasPipeDia, then ConMethod.
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "LiPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "GasPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "ConMethod"), cellStyle);
                //增加三行，准备下一次添加数据
                StartRow = StartRow + 3;
            }
            else
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1至5行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 4, 1, 2);
                    // The imperial header spans five rows. The caption pair for the two pipe-size
                    // rows is written twice, first with the imperial unit caption S10165 and then
                    // with the metric caption S10158, and the fifth row reuses the last-row
                    // captions of the metric branch.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10137"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    //第4列添加注解
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 3, LanguageHelper.GetControlLanguage("S10140"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 4, LanguageHelper.GetControlLanguage("S10159"), cellStyleGrey25P);
                }
                // Rows 1-2 take the imperial pipe sizes and rows 3-4 the metric ones. Row 5 takes
                // ConMethod, which is read only from the Metric rows.
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "LiPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "GasPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "LiPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "GasPipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "ConMethod"), cellStyle);
                //增加五行，准备下一次添加数据
                StartRow = StartRow + 5;
            }
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        /// <param name="IsMetric">是否导出Metric</param>
        private static void ExportIDU_PT11(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The metric drain pipe text is read before the branch and passed through NaNToText
            // with "-" as its second argument. Only the metric branch writes these two strings.
            string DrainpipeDia = NaNToText(parametersLogic.GetDataRowValue(Metric, "DrainpipeDia"), "-");
            string DrainpipeThic = NaNToText(parametersLogic.GetDataRowValue(Metric, "DrainpipeThic"), "-");
            // Drain pipe takes two rows in metric mode and four in imperial mode, and the header
            // merge covers the same count.
            if (IsMetric)
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1，2行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                    // Column 3 gets captions S10168 and S10169 for the two drain rows, and column
                    // 4 gets the metric unit caption on both.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10141"), cellStyleGrey25P);
                    //添加OD和WT
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10168"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10169"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                // The prepared metric strings go on the two rows in caption order.
                SetCellValue(sheet, StartRow, startCol, DrainpipeDia, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, DrainpipeThic, cellStyle);
                //增加两行，准备下一次添加数据
                StartRow = StartRow + 2;
            }
            else
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1至4行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 3, 1, 2);
                    // The imperial header repeats the two column-3 captions for each unit system:
                    // rows 1-2 with the imperial unit caption S10165 and rows 3-4 with the metric
                    // caption S10158.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10141"), cellStyleGrey25P);
                    //添加OD和WT
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10168"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10169"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10168"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10169"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                // The imperial drain values get the same NaNToText step with "-" as the metric
                // values in the other branch.
                string DrainpipeDia_IP = NaNToText(parametersLogic.GetDataRowValue(Imperial, "DrainpipeDia"), "-");
                string DrainpipeThic_IP = NaNToText(parametersLogic.GetDataRowValue(Imperial, "DrainpipeThic"), "-");
                SetCellValue(sheet, StartRow, startCol, DrainpipeDia_IP, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, DrainpipeThic_IP, cellStyle);
                // The lower two rows hold the metric drain values, read again from the Metric
                // rows, under the metric unit captions.
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "DrainpipeDia"), cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "DrainpipeThic"), cellStyle);
                //增加四行，准备下一次添加数据
                StartRow = StartRow + 4;
            }
        }

        /// <summary>
        /// 导出IDU部分
        /// </summary>
        /// <param name="startCol">在哪一列添加数据</param>
        /// <param name="IsMetric">是否导出Metric</param>
        private static void ExportIDU_PT12(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Dimensions take two rows in metric mode and four in imperial mode, and the header
            // merge and StartRow advance match those counts.
            if (IsMetric)
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1，2行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                    // The column-3 captions go on the unit-size row and the package-size row, in
                    // the same order as Dim_IDU and Dim_Pkg are written below.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                //按Width/Length/Height的顺序输出
                string Dim_IDU = parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height");
                // Package size joins PacDim_W, PacDim_D and PacDim_H with "/", e.g. "900", "900"
                // and "300" give "900/900/300".
                string Dim_Pkg = parametersLogic.GetDataRowValue(Metric, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_H");
                SetCellValue(sheet, StartRow, startCol, Dim_IDU, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, Dim_Pkg, cellStyle);
                //增加两行，准备下一次添加数据
                StartRow = StartRow + 2;
            }
            else
            {
                //首先判断是不是第一个数据列，是的话就要导出列名
                if (startCol == 5)
                {
                    //第1至4行合并单元格，添加列名
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 3, 1, 2);
                    // The imperial header uses four rows with the two column-3 captions repeated,
                    // the imperial unit caption S10165 on rows 1-2 and the metric caption S10158
                    // on rows 3-4.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    //添加单位
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                //按Width/Length/Height的顺序输出
                string Dim_IDU = parametersLogic.GetDataRowValue(Imperial, "Width") + "/" + parametersLogic.GetDataRowValue(Imperial, "Length") + "/" + parametersLogic.GetDataRowValue(Imperial, "Height");
                // Both imperial strings come from the Imperial rows, in the same field order as
                // the metric branch, and they fill the top two rows.
                string Dim_Pkg = parametersLogic.GetDataRowValue(Imperial, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Imperial, "PacDim_H");

                // The _PT2 strings are the same two texts built from the Metric rows, and they
                // fill the lower two rows.
                string Dim_IDU_PT2 = parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height");
                string Dim_Pkg_PT2 = parametersLogic.GetDataRowValue(Metric, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_H");
                // The write order is imperial body size, imperial package size, metric body size,
                // metric package size, matching the caption pairs in columns 3 and 4.
                SetCellValue(sheet, StartRow, startCol, Dim_IDU, cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, Dim_Pkg, cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, Dim_IDU_PT2, cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, Dim_Pkg_PT2, cellStyle);
                //增加四行，准备下一次添加数据
                StartRow = StartRow + 4;
            }
        }
    }
}
