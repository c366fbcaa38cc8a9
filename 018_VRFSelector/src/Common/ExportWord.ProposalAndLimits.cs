/*
 * Writes report sections into an NPOI XWPFDocument: a system's proposal page of equipment tables,
 * its design-condition page, piping-limit tables for three hot-water system kinds, and a
 * standalone specification document. Tables are built with the class's paragraph, table and cell
 * helpers. Cell merges are then added by editing each cell's CT_TcPr: gridSpan joins columns,
 * vMerge restart/continue joins rows, and surplus cells are removed so each row still covers its
 * grid. The page writers log and swallow exceptions, while OutputParametersWord logs and rethrows
 * them. The piping writers only build Row arrays, and OutputPipingLimitsToWord turns those arrays
 * into the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;
using VRFCommon;
using VRFModel.Enum;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;

namespace VRFSelector.Common
{
    /// <summary>
    /// WORD导出类：系统方案、设计条件，以及热水系统（转换器/热水器）的配管限制表。
    /// 版面与 ExportPdfBiz 的同名页相同，表格做法与 OutputPiping1ToWord 相同。
    /// </summary>
    public partial class ExportWord
    {
        /// <summary>
        /// 系统方案：室外机、分歧管、模式转换器（有时）、遥控器、集中控制器
        /// </summary>
        private static void WriteProposalPage(XWPFDocument m_Docx, ACSystem ACSystem, int Title)
        {
            // Errors are logged, not thrown, so the report goes on. Tables written before the
            // failure stay in the document.
            try
            {
                // Incremented after each table so numbers stay contiguous. With Title 3 the first
                // tables are 3.1.1 and 3.1.2. Number 3.1.3 goes to the mode table if there is one,
                // and otherwise to the next table.
                int iSubTitle = 1;
                Proposal dict = ACSystem.Proposal_Self;
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12114"), iFontSizeTitle1, false, Space1, ST_Jc.left);
                NewXWPFParagraph(m_Docx, Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12012"), iFontSizeTitle, false, Space2, ST_Jc.left);
                WriteProposalTable(m_Docx, dict.dictODAC, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12013"));
                WriteProposalTable(m_Docx, dict.dictBranch, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12019"));
                // An empty mode list writes no table and uses no subtitle number.
                if (dict.dictMode.Count > 0)
                {
                    WriteProposalTable(m_Docx, dict.dictMode, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12020"));
                }
                WriteProposalTable(m_Docx, dict.dictContral, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12021"));
                WriteProposalTable(m_Docx, dict.dictCentContral, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12115"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 设备清单表：序号、型号、描述、数量、单价、总价
        /// </summary>
        private static void WriteProposalTable(XWPFDocument m_Docx, List<ProposalBasicInfo> list, string title)
        {
            NewXWPFParagraph(m_Docx, title, iFontSizeT, false, Space3, ST_Jc.left);
            XWPFTable table = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
            // Header keys and widths are indexed together with the six columns. The widths are
            // repeated as strings for the per-cell width setting.
            string[] keys = { "M50000", "W12015", "W12016", "W12014", "W12017", "W12018" };
            string[] widths = { "1000", "2000", "3000", "1000", "1000", "1000" };
            for (int i = 0; i < keys.Length; i++)
            {
                SetTableCellTextForWidth(table, 0, i, LanguageHelper.GetControlLanguage(keys[i]), iFontSizeNormal, true, widths[i]);
            }
            // Row 0 is the header, so rowIndex is both the table row and the sequence number
            // shown: the third item goes to row 3 and reads 3.
            int rowIndex = 1;
            foreach (ProposalBasicInfo item in list)
            {
                // Counts is formatted as a number, while Price and TotalPrice are already text and
                // are written as given. Null cells become empty.
                string[] values = { rowIndex.ToString(), item.Model, item.Describe, item.Counts.ToString(), item.Price, item.TotalPrice };
                for (int i = 0; i < values.Length; i++)
                {
                    SetTableCellTextForWidth(table, rowIndex, i, values[i] ?? string.Empty, iFontSizeNormal, false, widths[i]);
                }
                rowIndex++;
            }
        }

        /// <summary>
        /// 设计条件：制冷、制热的室内外干球/湿球/相对湿度，电源，冷媒
        /// </summary>
        private static void WriteConditionPage(XWPFDocument m_Docx, ACSystem ACSystem, int Title)
        {
            try
            {
                int iSubTitle = 1;
                // Temperature unit text comes from the user's global unit preference.
                PreferenceUnits units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                Condition dict = ACSystem.Condition;
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12023"), iFontSizeTitle1, false, Space1, ST_Jc.left);
                NewXWPFParagraph(m_Docx, Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12024"), iFontSizeTitle, false, Space2, ST_Jc.left);

                // Each array holds dry bulb, wet bulb and relative humidity in that order,
                // matching header columns 1 to 3. The cooling table uses the _C fields.
                WriteConditionTable(m_Docx, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12025"), units,
                    new[] { dict.InDBT_C, dict.InWBT_C, dict.InRelativeHumidity_C }, new[] { dict.OutDBT_C, dict.OutWBT_C, dict.OutRelativeHumidity_C });
                // The heating table has the same layout and uses the _H fields.
                WriteConditionTable(m_Docx, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W14014"), units,
                    new[] { dict.InDBT_H, dict.InWBT_H, dict.InRelativeHumidity_H }, new[] { dict.OutDBT_H, dict.OutWBT_H, dict.OutRelativeHumidity_H });

                NewXWPFParagraph(m_Docx, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12029"), iFontSizeT, false, Space3, ST_Jc.left);
                // Two-column label/value table with bold labels 3200 wide and values 2400 wide.
                // Voltage goes in row 0 and frequency in row 1.
                XWPFTable electric = NewXWPFTable(m_Docx, 2, new int[] { 3200, 2400 }, ST_Jc.left);
                SetTableCellTextForWidth(electric, 0, 0, LanguageHelper.GetControlLanguage("W12030"), iFontSizeNormal, true, "3200");
                SetTableCellTextForWidth(electric, 0, 1, dict.Volt ?? string.Empty, iFontSizeNormal, false, "2400");
                SetTableCellTextForWidth(electric, 1, 0, LanguageHelper.GetControlLanguage("W12031"), iFontSizeNormal, true, "3200");
                SetTableCellTextForWidth(electric, 1, 1, dict.Frequency ?? string.Empty, iFontSizeNormal, false, "2400");

                NewXWPFParagraph(m_Docx, string.Format("{0}.1.{1} ", Title, iSubTitle++) + LanguageHelper.GetControlLanguage("W12032"), iFontSizeT, false, Space3, ST_Jc.left);
                // The refrigerant section uses the same key for its heading and for its single row
                // label.
                XWPFTable refrigerant = NewXWPFTable(m_Docx, 2, new int[] { 3200, 2400 }, ST_Jc.left);
                SetTableCellTextForWidth(refrigerant, 0, 0, LanguageHelper.GetControlLanguage("W12032"), iFontSizeNormal, true, "3200");
                SetTableCellTextForWidth(refrigerant, 0, 1, dict.Refrigerant ?? string.Empty, iFontSizeNormal, false, "2400");
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 一个工况表：表头（干球、湿球、相对湿度及单位），室内、室外两行
        /// </summary>
        private static void WriteConditionTable(XWPFDocument m_Docx, string title, PreferenceUnits units, string[] indoor, string[] outdoor)
        {
            NewXWPFParagraph(m_Docx, title, iFontSizeT, false, Space3, ST_Jc.left);
            string[] widths = { "1600", "2400", "2400", "2400" };
            XWPFTable table = NewXWPFTable(m_Docx, 4, new int[] { 1600, 2400, 2400, 2400 }, ST_Jc.left);
            // Rows 0 and 1 are headers: the names, then the units, with % for humidity. Rows 2 and
            // 3 hold the indoor and outdoor values.
            string[][] rows =
            {
                new[] { "", LanguageHelper.GetControlLanguage("W30007"), LanguageHelper.GetControlLanguage("W30008"), LanguageHelper.GetControlLanguage("W30009") },
                new[] { "", units.TemperatureUnitStr, units.TemperatureUnitStr, "%" },
                new[] { LanguageHelper.GetControlLanguage("W12027"), indoor[0], indoor[1], indoor[2] },
                new[] { LanguageHelper.GetControlLanguage("W12028"), outdoor[0], outdoor[1], outdoor[2] },
            };
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    // Bold applies to both header rows and to the column 0 labels, so only the six
                    // values are plain. Null values become empty.
                    SetTableCellTextForWidth(table, r, c, rows[r][c] ?? string.Empty, iFontSizeNormal, r < 2 || c == 0, widths[c]);
                }
            }
            // The empty corner cell spans both header rows.
            CT_TcPr tc = table.GetRow(0).GetCell(0).GetCTTc().AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.restart;
            // The continue cell sits directly below the restart cell in column 0, so Word draws
            // one cell across header rows 0 and 1.
            table.GetRow(1).GetCell(0).GetCTTc().AddNewTcPr().AddNewVMerge().val = ST_Merge.@continue;
        }

        /// <summary>
        /// 转换器热水系统的配管限制
        /// </summary>
        private static void OutputPiping2ToWord(XWPFDocument m_Docx, Piping2 piping)
        {
            // A Row with a null label and a sub-label continues the labelled row above it. Here
            // the W12080 cell spans the W12078 and W12081 rows, and the W12097 cell spans W12085
            // and W12086. Each Row passes the limit value before the actual value.
            OutputPipingLimitsToWord(m_Docx, piping.PipeSysType, new[]
            {
                Row("W12091", null, piping.iTlength_str, piping.TotalLenth),
                Row("W12080", "W12078", piping.Ouds_Idus_ActualLength, piping.MaxOdusToidus_T),
                Row(null, "W12081", piping.Ouds_Idus_EquivalentLength, piping.MaxOdusToidus_F),
                Row("W12092", null, piping.len_Odus_Translator, piping.dFirstLength),
                Row("W12093", null, piping.fallHei_Odus_Translator, piping.FallHOdusToTranOrGen),
                Row("W12094", null, piping.len_Translator_waterTank, piping.WaterTankLength),
                Row("W12095", null, piping.fallHei_Translator_waterTank, piping.FallHTranOrGenToWtank),
                Row("W12096", null, piping.firtBrach_LastIdus, piping.LenFmFirstBrchToIdus),
                Row("W12097", "W12085", piping.fallHei_Up_Idus_Odus, piping.MaxFallHeight_Up),
                Row(null, "W12086", piping.fallHei_Down_Idus_Odus, piping.MaxFallHeight_Down),
                Row("W12098", null, piping.fallHei_Up_Idus_Idus, piping.idusFallHeight),
            });
        }

        /// <summary>
        /// 热水器热水系统的配管限制
        /// </summary>
        private static void OutputPiping3ToWord(XWPFDocument m_Docx, Piping3 piping)
        {
            // Same layout as Piping2 with different items; the W12080 group uses W12099 for its
            // second row.
            OutputPipingLimitsToWord(m_Docx, piping.PipeSysType, new[]
            {
                Row("W12091", null, piping.iTlength_str, piping.TotalLenth),
                Row("W12080", "W12078", piping.Ouds_Idus_ActualLength, piping.MaxOdusToidus_T),
                Row(null, "W12099", piping.Ouds_Idus_EquivalentLength, piping.MaxOdusToidus_F),
                Row("W12100", null, piping.firtBrach_LastIdus, piping.LenFmFirstBrchToIdus),
                Row("W12097", "W12085", piping.fallHei_Up_Idus_Odus, piping.MaxFallHeight_Up),
                Row(null, "W12086", piping.fallHei_Down_Idus_Odus, piping.MaxFallHeight_Down),
                Row("W12098", null, piping.fallHei_Up_Idus_Idus, piping.idusFallHeight),
                Row("W12101", null, piping.fallHei_Odus_Generator, piping.FallHOdusToTranOrGen),
                Row("W12102", null, piping.fallHei_Generator_waterTank, piping.FallHTranOrGenToWtank),
                Row("W12103", null, piping.len_Odus_Generator, piping.LenFmOdusToGenor),
                Row("W12104", null, piping.len_Generator_waterTank, piping.WaterTankLength),
                Row("W12105", null, piping.len_fistBrch_Generator, piping.LenFrmGatorToFstBrnch),
            });
        }

        /// <summary>
        /// 水源热水器系统的配管限制
        /// </summary>
        private static void OutputPiping4ToWord(XWPFDocument m_Docx, Piping4 piping)
        {
            // The fourteen rows fill table rows 2 to 15, and the notes row lands in row 16.
            OutputPipingLimitsToWord(m_Docx, piping.PipeSysType, new[]
            {
                Row("W12079", null, piping.iTlength_str, piping.TotalLenth),
                Row("W12080", "W12078", piping.Ouds_Idus_ActualLength, piping.MaxOdusToidus_T),
                Row(null, "W12081", piping.Ouds_Idus_EquivalentLength, piping.MaxOdusToidus_F),
                Row("W12082", null, piping.len_farIdus_CloseIdus, piping.IdusLengthGap),
                Row("W12083", null, piping.len_firtBrach_LastIdus, piping.LenFmFirstBrchToIdus),
                Row("W12106", "W12085", piping.fallHei_Up_Idus_Odus, piping.MaxFallHeight_Up),
                Row(null, "W12086", piping.fallHei_Down_Idus_Odus, piping.MaxFallHeight_Down),
                Row("W12107", null, piping.fallHei_Odus_Generator, piping.FallHOdusToTranOrGen),
                Row("W12108", null, piping.fallHei_Up_Idus_Idus, piping.idusFallHeight),
                Row("W12088", null, piping.len_first, piping.dFirstLength),
                Row("W12089", null, piping.len_idus_closeBranch, piping.dMaxLengthBetweenIdacAndBranch),
                Row("W12109", null, piping.lenRefrigt_Odus_Generator, piping.MaxRefrigtOdusToGen_HWat),
                Row("W12110", null, piping.AllGeneratorPipeLength, piping.AllGeneratorLen),
                Row("W12104", null, piping.len_Generator_waterTank, piping.WaterTankLength),
            });
        }

        /// <summary>
        /// 限制表的一行：项目（语言键，null 表示与上一行合并）、子项（语言键，null 表示单层行）、限制值、实际值
        /// </summary>
        private static string[] Row(string labelKey, string subLabelKey, string limit, string actual)
        {
            // Keys stay null because the writer reads null as "merge with the row above" or as
            // "single-level row". Null values become empty so no cell gets null text.
            return new[] { labelKey, subLabelKey, limit ?? string.Empty, actual ?? string.Empty };
        }

        /// <summary>
        /// 配管限制表：两行表头（项目、限制值、实际值、长度单位），各限制行，最后一行为说明
        /// </summary>
        private static void OutputPipingLimitsToWord(XWPFDocument m_Docx, PipingSysType pipeSysType, string[][] rows)
        {
            var pfunits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
            // Four grid columns: item, sub-item, limit and actual. Single-level rows join item and
            // sub-item into one wide label.
            int[] iColumn = new int[] { 3500, 2500, 1500, 1500 };
            XWPFTable table1 = NewXWPFTable(m_Docx, iColumn.Length, iColumn, ST_Jc.left);

            // Header row 0 has three cells. After the merge below, cell 0 spans the item and
            // sub-item columns, and cells 1 and 2 sit over limit and actual.
            SetTableCellText(table1, 0, 0, LanguageHelper.GetControlLanguage("W12076"), iFontSizeNormal, true);
            SetTableCellText(table1, 0, 1, LanguageHelper.GetControlLanguage("W12077"), iFontSizeNormal, true);
            SetTableCellText(table1, 0, 2, LanguageHelper.GetControlLanguage("W12078"), iFontSizeNormal, true);
            // Row 1 shows the length unit under both value columns. Its cell 0 is left empty and
            // becomes the lower half of the item header.
            SetTableCellText(table1, 1, 1, pfunits.LengthUnitStr, iFontSizeNormal, true);
            SetTableCellText(table1, 1, 2, pfunits.LengthUnitStr, iFontSizeNormal, true);
            MergeFirstTwoCells(table1.GetRow(0), ST_Merge.restart);
            MergeFirstTwoCells(table1.GetRow(1), ST_Merge.@continue);

            int r = 2;
            foreach (string[] item in rows)
            {
                // A null sub-label means a single-level row: label, limit and actual go into cells
                // 0 to 2, then cell 0 widens to two columns and cell 3 is dropped.
                if (item[1] == null)
                {
                    SetTableCellText(table1, r, 0, LanguageHelper.GetControlLanguage(item[0]), iFontSizeNormal, true);
                    SetTableCellText(table1, r, 1, item[2], iFontSizeNormal);
                    SetTableCellText(table1, r, 2, item[3], iFontSizeNormal);
                    MergeFirstTwoCells(table1.GetRow(r), null);
                }
                else
                {
                    // In a two-level row, a null label leaves cell 0 empty and marks it continue,
                    // so Word joins it to the labelled cell above. For example, Piping2's table
                    // rows 3 and 4 share one item cell.
                    SetTableCellText(table1, r, 0, item[0] == null ? string.Empty : LanguageHelper.GetControlLanguage(item[0]), iFontSizeNormal, true);
                    SetTableCellText(table1, r, 1, LanguageHelper.GetControlLanguage(item[1]), iFontSizeNormal, true);
                    SetTableCellText(table1, r, 2, item[2], iFontSizeNormal);
                    SetTableCellText(table1, r, 3, item[3], iFontSizeNormal);
                    CT_TcPr tc = table1.GetRow(r).GetCell(0).GetCTTc().AddNewTcPr();
                    tc.AddNewVMerge().val = item[0] == null ? ST_Merge.@continue : ST_Merge.restart;
                    tc.AddNewVAlign().val = ST_VerticalJc.center;
                }
                r++;
            }

            // The notes text always starts with W12090. Five more lines are joined with newlines
            // for every system type except HP_C_2.
            string str = LanguageHelper.GetControlLanguage("W12090");
            if (pipeSysType != PipingSysType.HP_C_2)
            {
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12201");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12202");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12203");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12204");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12205");
            }
            // r now points past the last limit row, for example row 13 for Piping2's eleven rows.
            SetTableCellText(table1, r, 0, str, iFontSizeNormal, true, AlignType.Left);
            XWPFTableRow row = table1.GetRow(r);
            CT_TcPr notes = row.GetCell(0).GetCTTc().AddNewTcPr();
            // Cell 0 spans all four grid columns, so the other three cells are removed.
            notes.gridSpan = new CT_DecimalNumber();
            notes.gridSpan.val = "4";
            // Removing from the highest index down keeps each remaining index valid. If cell 1
            // were removed first, cell 3 would shift to index 2 and RemoveCell(3) would find no
            // cell.
            row.RemoveCell(3);
            row.RemoveCell(2);
            row.RemoveCell(1);
        }

        /// <summary>
        /// 第一格横跨两列（去掉最后一格）；vMerge 不为 null 时同时上下合并
        /// </summary>
        private static void MergeFirstTwoCells(XWPFTableRow row, ST_Merge? vMerge)
        {
            CT_TcPr tc = row.GetCell(0).GetCTTc().AddNewTcPr();
            if (vMerge.HasValue)
            {
                // vMerge and vertical centring are added only for the header rows; a null vMerge
                // gives a plain horizontal merge.
                tc.AddNewVMerge().val = vMerge.Value;
                tc.AddNewVAlign().val = ST_VerticalJc.center;
            }
            // gridSpan 2 plus removing the fourth cell keeps the row at four grid columns. The
            // fixed index 3 ties this helper to the four-column limits table.
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);
        }

        /// <summary>
        /// 规格参数表（Word）：每个系列一节，室内机、室外机各一张表（名称、公制值与单位、英制值与单位）。
        /// 与 NPOIHelper.ExprotParameterTable 使用同样的数据；文件建在 FileName，之后 V1_0 的参数表追加到同一文件。
        /// </summary>
        public static void OutputParametersWord(Dictionary<string, List<DataTable>> IDUDataTable, Dictionary<string, List<DataTable>> ODUDataTable, string FileName, bool IsParameter)
        {
            try
            {
                XWPFDocument m_Docx = new XWPFDocument();
                CT_SectPr m_SecPr = new CT_SectPr();
                // Page size and margins are in twentieths of a point: 11906 by 16838 is A4
                // portrait, and 1420 is about 2.5 cm on each side.
                m_SecPr.pgSz.w = 11906;
                m_SecPr.pgSz.h = 16838;
                m_SecPr.pgMar.left = 1420;
                m_SecPr.pgMar.right = 1420;
                m_SecPr.pgMar.bottom = 1420;
                m_SecPr.pgMar.top = 1420;
                m_Docx.Document.body.sectPr = m_SecPr;
                // The title, taken from the file name without its extension, is written only when
                // IsParameter is set.
                if (IsParameter)
                {
                    NewXWPFParagraph(m_Docx, System.IO.Path.GetFileNameWithoutExtension(FileName), iFontSizeTitle0, true, Space1, ST_Jc.center);
                }
                // IDU sections come before ODU sections.
                WriteParameterTables(m_Docx, IDUDataTable, "_IDU_Specifications");
                WriteParameterTables(m_Docx, ODUDataTable, "_ODU_Specifications");
                // File.Create replaces any existing file at FileName.
                using (System.IO.FileStream fs = System.IO.File.Create(FileName))
                {
                    m_Docx.Write(fs);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // Unlike the page writers, this method rethrows the failure with its stack, so the
                // caller sees it.
                throw;
            }
        }

        private static void WriteParameterTables(XWPFDocument m_Docx, Dictionary<string, List<DataTable>> dataTables, string suffix)
        {
            string[] widths = { "3000", "1500", "1500", "1500", "1500" };
            foreach (var item in dataTables)
            {
                // Series with a null or empty table list get no heading.
                if (item.Value == null || item.Value.Count == 0)
                    continue;
                // The heading is the dictionary key plus the suffix, so a key S1 gives
                // S1_IDU_Specifications.
                NewXWPFParagraph(m_Docx, item.Key + suffix, iFontSizeTitle, false, Space2, ST_Jc.left);
                foreach (DataTable dataTable in item.Value)
                {
                    XWPFTable table = NewXWPFTable(m_Docx, 5, new int[] { 3000, 1500, 1500, 1500, 1500 }, ST_Jc.left);
                    // r counts only the rows written, so skipped rows leave no gap in the table.
                    int r = 0;
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // A DBNull name also yields an empty string, so such rows are skipped too.
                        string name = row["Name"].ToString();
                        // Rows with an empty Name are skipped, as in the Excel table.
                        if (name == string.Empty)
                            continue;
                        // Any IsUnits text that contains True shows the imperial value and unit;
                        // otherwise those two cells stay empty.
                        bool isUnits = row["IsUnits"].ToString().Contains("True");
                        string[] values = { name, row["M_Values"].ToString(), row["M_Units"].ToString(),
                            isUnits ? row["I_Values"].ToString() : string.Empty, isUnits ? row["I_Units"].ToString() : string.Empty };
                        for (int c = 0; c < values.Length; c++)
                        {
                            SetTableCellTextForWidth(table, r, c, values[c], iFontSizeNormal, c == 0, widths[c]);
                        }
                        r++;
                    }
                    // An empty paragraph after each table keeps consecutive tables separate in
                    // Word.
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                }
            }
        }
    }
}
