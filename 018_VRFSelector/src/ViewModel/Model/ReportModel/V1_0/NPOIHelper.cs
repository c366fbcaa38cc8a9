/*
 * Builds a project report workbook from a language-specific .xls template with NPOI, fills its
 * fixed sheets and the per-system sheets, saves it under a folder named after the project and
 * opens it. ExprotProjectReport drives the whole export: it picks the template, loads it into
 * memory, renames and fills the four fixed sheets, then runs a chain of system export calls that
 * share one sheet counter passed by ref. The two private proposal writers fill tables at fixed
 * template rows. For every item after the first they insert a row and keep a running
 * InsertRowCount, so each later table's anchor row moves down by the rows already inserted.
 */
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.IO;
using System.Windows;
using VRFSelector.Common;
using VRFSelector.ViewModel;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        const double m_ImgMaxWidth = 900;
        const double m_ImgMaxHeight = 600;

        #region Project Report

        /// <summary>
        /// Returns quietly on a null report. A missing template throws a localized message before
        /// the try block, so that case is never turned into W12136. After a successful save the
        /// file is opened with Process.Start.
        /// </summary>
        public static void ExprotProjectReport(VmReport ReportMessage, string Language)
        {
            if (ReportMessage == null)
            {
                return;
            }

            Report ProjcetInfo = ReportMessage.ReportInfo;
            string ProjectName = ReportMessage.ReportName;
            string SavePath = ReportMessage.ReportPath;

            // Units and prices come from the global preference model, not from ReportMessage, so
            // every export uses the current user preference settings.
            PreferenceUnits Unit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            PreferencePrices Price = PageConst.PreferenceUnitsModel.PreferenceInfo.Prices;

            var vmpre = PageConst.PreferenceUnitsModel;

            // 获取模板路径以及判断存在
            string TemplatePath;
            // Language is matched against display labels, not culture codes. The "西班牙" and "西班牙语"
            // labels both load the _SP template, and any label not listed falls back to the
            // English template.
            switch (Language)
            {
                case "中文":
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_CN.xls";
                    break;
                case "English":
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_EN.xls";
                    break;
                case "西班牙":
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_SP.xls";
                    break;
                case "葡萄牙":
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_PU.xls";
                    break;
                case "西班牙语":
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_SP.xls";
                    break;
                default:
                    TemplatePath = AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_EN.xls";
                    break;
            }

            if (!File.Exists(TemplatePath))
            {
                throw new Exception(LanguageHelper.GetControlLanguage("W12222"));
            }

            string FilePath = string.Empty;
            try
            {
                using (FileStream fs = File.OpenRead(TemplatePath))
                {
                    // The whole template is read into memory here, and the result is later written
                    // to a new file, so the template on disk is never modified.
                    HSSFWorkbook excel = new HSSFWorkbook(fs);
                    //Document Summary 公司信息
                    DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                    // New empty summary property sets replace the template's own, so the
                    // template's company and subject metadata do not carry into the report.
                    dsi.Company = " ";
                    excel.DocumentSummaryInformation = dsi;
                    //Summary Inforamtion 主题信息
                    SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                    si.Subject = "";
                    excel.SummaryInformation = si;

                    //公共样式
                    var vCellStyle = excel.CreateCellStyle();
                    var vFontStyle = excel.CreateFont();

                    // 设置样式
                    ReSetExcelContent(excel, Unit);

                    // Clone模板
                    SetSheetClone(excel, ProjcetInfo);

                    //Excel封面
                    ISheet sheetCover = excel.GetSheetAt(0);
                    excel.SetSheetName(0, LanguageHelper.GetControlLanguage("R0156"));
                    SetLogo(excel, sheetCover, ProjcetInfo.m_PicPath, true, 0, 0, 1, 1, 1, 1, 2, 3);
                    OutputCoverToexcel(ProjcetInfo.m_CoverInfo, sheetCover);

                    // 修订页
                    excel.SetSheetName(1, LanguageHelper.GetControlLanguage("R0157"));

                    // Symbols
                    ISheet sheetAbbrevitions = excel.GetSheetAt(2);
                    excel.SetSheetName(2, LanguageHelper.GetControlLanguage("R001"));
                    ExportAbbreviations(sheetAbbrevitions, ProjcetInfo.m_Abbrevitions);

                    //Project Summary
                    ISheet sheetProSummary = excel.GetSheetAt(3);
                    excel.SetSheetName(3, LanguageHelper.GetControlLanguage("R0154"));
                    ExportProjectSummary(sheetProSummary, ProjcetInfo, Unit, Price);

                    //VRF系统信息
                    int indexnow = 4;//项目报告中系统章节确定的章节数
                    ExportVRFSysInfo(ProjcetInfo, excel, Unit, Price, vCellStyle, vFontStyle, ref indexnow);

                    //Unmatch 系统信息
                    ExportUmatchSysInfo(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    //RoofTop系统信息
                    ExportRoofTopSysInfo(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    // 布线组信息
                    ExportWiringGroupInfo(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    // 控制分组信息
                    ExportControlGroupInfo(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    // System Diagram
                    ExportDiagram(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    // Control System Diagram
                    ExportControlDiagram(ProjcetInfo, excel, Unit, vCellStyle, vFontStyle, ref indexnow);

                    // The template stream is closed before the output is written. The enclosing
                    // using disposes it again, which is harmless for a FileStream.
                    fs.Close();
                    fs.Dispose();

                    // 保存Excel
                    FilePath = FilePath = SavePath + "\\" + ProjectName;

                    if (!Directory.Exists(FilePath))
                    {
                        Directory.CreateDirectory(FilePath);
                    }

                    if (File.Exists(FilePath + "\\" + ProjectName + ".xls"))
                    {
                        FilePath = FilePath + "\\" + ProjectName + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".xls";
                    }
                    else
                    {
                        FilePath = FilePath + "\\" + ProjectName + ".xls";
                    }

                    // The local variable named File hides System.IO.File, so the create call has
                    // to be fully qualified.
                    using (FileStream File = System.IO.File.Create(FilePath))
                    {
                        excel.Write(File);
                        File.Flush();
                        File.Close();
                        File.Dispose();
                    }
                }

                // FilePath is always set by this point on the normal path, so this check only
                // guards the launch. The file is opened through Process.Start.
                if (FilePath != string.Empty)        // 若导出失败 不再系统报错 直接跳过
                    System.Diagnostics.Process.Start(FilePath);
            }
            catch (Exception ex)
            {
                // An empty FilePath means the failure happened before the output path was built,
                // that is, while filling sheets. That case is reported only as the code W12136,
                // and the original exception is dropped. Later failures are printed and rethrown
                // with their stack intact.
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("W12136");
                }

                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        // 项目报告下 导出ODAC特有内容
        private static void ExportUmatchProjProposal(ProjectProposal Proposal, ISheet sheetProposal, ICellStyle style, IFont font, PreferenceUnits unit, HSSFWorkbook wk)
        {
            // NPOI row indexes are zero-based, so 7 is the eighth sheet row, the template's single
            // blank row for outdoor units. Every table in this method has one such row: the first
            // item fills it, and each further item gets a copy inserted below it.
            int rowIndex = 7;
            int InsertRowCount = 0;
            int Num = 1;
            #region 【ODAC外机】
            foreach (var item in Proposal.m_DictODAC)
            {
                // Only items after the first insert a row, copying the format of the row above.
                // The template's merges for columns 2–3 and 4–5 are then re-added on the new row.
                if (rowIndex > 7)
                {
                    var lastRow = sheetProposal.GetRow(rowIndex - 1);
                    MyInsertRow(sheetProposal, rowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 4, 5));

                    // InsertRowCount is never reset, and it accumulates across all sections. Each
                    // later anchor is its template row plus this count. For example, three outdoor
                    // units insert two rows, so the controller table starts at 12 + 2 = 14.
                    InsertRowCount++;
                }
                SetCellValue(sheetProposal, rowIndex, 1, Num.ToString(), null);
                SetCellValue(sheetProposal, rowIndex, 2, item.m_Model, null);
                SetCellValue(sheetProposal, rowIndex, 4, item.m_Describe, null);
                SetCellValue(sheetProposal, rowIndex, 6, Convert.ToString(item.m_CountInt), null);
                SetCellValue(sheetProposal, rowIndex, 7, "", null);
                SetCellValue(sheetProposal, rowIndex, 8, "", null);
                SetCellValue(sheetProposal, rowIndex, 9, item.m_Remark, null);
                rowIndex++;
                Num++;
            }
            #endregion

            #region【Controller】
            Num = 1;
            int RowIndexs = 12;
            // Comparing against the anchor rather than a fixed 12 keeps the first controller in
            // the template's own row after earlier tables have grown.
            int RowIndex = RowIndexs + InsertRowCount;
            // 插入集控
            foreach (var CenterController in Proposal.m_Controller)
            {
                if (RowIndex > RowIndexs + InsertRowCount)
                {
                    var lastRow = sheetProposal.GetRow(RowIndex - 1);
                    MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 4, 5));

                    InsertRowCount++;
                }

                SetCellValue(sheetProposal, RowIndex, 1, Num.ToString(), null);//序号
                SetCellValue(sheetProposal, RowIndex, 2, CenterController.m_Model, null);//型号
                SetCellValue(sheetProposal, RowIndex, 4, CenterController.m_Describe, null);//描述
                SetCellValue(sheetProposal, RowIndex, 6, Convert.ToString(CenterController.m_CountInt), null);//数量
                SetCellValue(sheetProposal, RowIndex, 7, "", null);//占比
                SetCellValue(sheetProposal, RowIndex, 8, "", null);//计算方式
                SetCellValue(sheetProposal, RowIndex, 9, CenterController.m_Remark, null);//备注
                RowIndex++;
                Num++;
            }
            #endregion

            #region【配管信息】
            RowIndexs = 17;
            // The piping header row receives the preferred unit labels in columns 2, 4 and 6, so
            // the table shows the units it is written in.
            SetCellValue(sheetProposal, RowIndexs + InsertRowCount, 2, unit.PipeDimensionUnitStr, null);
            SetCellValue(sheetProposal, RowIndexs + InsertRowCount, 4, unit.LengthUnitStr, null);
            SetCellValue(sheetProposal, RowIndexs + InsertRowCount, 6, unit.PipeDimensionUnitStr, null);

            RowIndex = RowIndexs + InsertRowCount + 1;
            //打印水管
            if (Proposal.m_DictPipeWater.m_Length > 0)
            {
                var lastRow = sheetProposal.GetRow(RowIndex - 1);
                MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 1, 9));
                SetCellValue(sheetProposal, RowIndex, 1, LanguageHelper.GetControlLanguage("M10031"), null);
                InsertRowCount++;
            }

            Num = 1;
            // This is recomputed after the optional label row so the first pipe item lands in the
            // template row after the label, not on top of it.
            RowIndex = RowIndexs + 1 + InsertRowCount;
            foreach (var item in Proposal.m_DictPipe)
            {
                if (RowIndex > RowIndexs + 1 + InsertRowCount)
                {
                    var lastRow = sheetProposal.GetRow(RowIndex - 1);
                    MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 4, 5));
                    // Pipe rows also merge columns 6–8 for thickness. The piping type goes into
                    // the remark column 9.
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 6, 8));
                    InsertRowCount++;
                }
                SetCellValue(sheetProposal, RowIndex, 1, Num.ToString(), null);//序号
                SetCellValue(sheetProposal, RowIndex, 2, item.m_PipediaCol, null);//规格
                SetCellValue(sheetProposal, RowIndex, 4, item.m_Length.ToString(), null);//长度
                SetCellValue(sheetProposal, RowIndex, 6, item.m_Thickness, null);//厚度
                SetCellValue(sheetProposal, RowIndex, 9, item.m_PipingType, null);//备注
                RowIndex++;
                Num++;
            }
            #endregion

            #region【附配件信息】
            Num = 1;
            RowIndexs = 23;
            // The accessory anchor is 23 in this template layout. Rows added by the earlier tables
            // and the water label have already shifted it through InsertRowCount.
            RowIndex = RowIndexs + InsertRowCount;
            foreach (var item in Proposal.m_Accessories)
            {
                if (RowIndex > RowIndexs + InsertRowCount)
                {
                    var lastRow = sheetProposal.GetRow(RowIndex - 1);
                    MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 4, 5));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 7, 9));
                    InsertRowCount++;
                }
                SetCellValue(sheetProposal, RowIndex, 1, Num.ToString(), null);//序号
                SetCellValue(sheetProposal, RowIndex, 2, item.m_Item, null);//附配件名称
                // The quantity is a double formatted by PageCommon.ConvertToString, unlike the
                // integer counts of the earlier tables. Columns 7–9 are merged for the
                // description.
                SetCellValue(sheetProposal, RowIndex, 4, PageCommon.ConvertToString(item.m_QuantityDouble), null);//数量
                SetCellValue(sheetProposal, RowIndex, 6, item.m_unit, null);//单位
                SetCellValue(sheetProposal, RowIndex, 7, item.m_Describe, null);//备注
                RowIndex++;
                Num++;
            }
            #endregion

        }

        // 项目报告下 导出RoofTop特有内容
        private static void ExportRoofTopProjProposal(ProjectProposal Proposal, ISheet sheetProposal, ICellStyle style, IFont font, PreferenceUnits unit, HSSFWorkbook wk)
        {
            // The tables follow the same pattern and anchors as the ODAC proposal, but there is no
            // piping section. The accessory table therefore sits at template row 18 instead of 23,
            // and InsertRowCount carries only the outdoor unit and controller growth.
            int rowIndex = 7;
            int InsertRowCount = 0;
            int Num = 1;
            #region 【ODAC外机】
            foreach (var item in Proposal.m_DictODAC)
            {
                // As in the ODAC writer, only items after the first insert a row. If a collection
                // is empty, its template row is left as the template has it.
                if (rowIndex > 7)
                {
                    var lastRow = sheetProposal.GetRow(rowIndex - 1);
                    MyInsertRow(sheetProposal, rowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 4, 5));

                    InsertRowCount++;
                }
                SetCellValue(sheetProposal, rowIndex, 1, Num.ToString(), null);
                SetCellValue(sheetProposal, rowIndex, 2, item.m_Model, null);
                SetCellValue(sheetProposal, rowIndex, 4, item.m_Describe, null);
                SetCellValue(sheetProposal, rowIndex, 6, Convert.ToString(item.m_CountInt), null);
                SetCellValue(sheetProposal, rowIndex, 7, "", null);
                SetCellValue(sheetProposal, rowIndex, 8, "", null);
                SetCellValue(sheetProposal, rowIndex, 9, item.m_Remark, null);
                rowIndex++;
                Num++;
            }
            #endregion

            #region【Controller】
            Num = 1;
            int RowIndexs = 12;
            int RowIndex = RowIndexs + InsertRowCount;
            // 插入集控
            foreach (var CenterController in Proposal.m_Controller)
            {
                // The first controller fills the template row at 12 plus the rows inserted for
                // outdoor units. Each later controller inserts a copy of the row above and
                // re-merges columns 2–3 and 4–5.
                if (RowIndex > RowIndexs + InsertRowCount)
                {
                    var lastRow = sheetProposal.GetRow(RowIndex - 1);
                    MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 4, 5));

                    InsertRowCount++;
                }

                SetCellValue(sheetProposal, RowIndex, 1, Num.ToString(), null);//序号
                SetCellValue(sheetProposal, RowIndex, 2, CenterController.m_Model, null);//型号
                SetCellValue(sheetProposal, RowIndex, 4, CenterController.m_Describe, null);//描述
                SetCellValue(sheetProposal, RowIndex, 6, Convert.ToString(CenterController.m_CountInt), null);//数量
                SetCellValue(sheetProposal, RowIndex, 7, "", null);//占比
                SetCellValue(sheetProposal, RowIndex, 8, "", null);//计算方式
                SetCellValue(sheetProposal, RowIndex, 9, CenterController.m_Remark, null);//备注
                RowIndex++;
                Num++;
            }
            #endregion

            #region【附配件信息】
            Num = 1;
            // Row 18 is the accessory table's template row in the rooftop layout. The rows already
            // inserted above are added to it, so the table starts below the grown controller
            // table.
            RowIndexs = 18;
            RowIndex = RowIndexs + InsertRowCount;
            foreach (var item in Proposal.m_Accessories)
            {
                if (RowIndex > RowIndexs + InsertRowCount)
                {
                    var lastRow = sheetProposal.GetRow(RowIndex - 1);
                    MyInsertRow(sheetProposal, RowIndex, 1, lastRow);
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 2, 3));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 4, 5));
                    sheetProposal.AddMergedRegion(new CellRangeAddress(RowIndex, RowIndex, 7, 9));
                    InsertRowCount++;
                }
                SetCellValue(sheetProposal, RowIndex, 1, Num.ToString(), null);//序号
                SetCellValue(sheetProposal, RowIndex, 2, item.m_Item, null);//附配件名称
                SetCellValue(sheetProposal, RowIndex, 4, PageCommon.ConvertToString(item.m_QuantityDouble), null);//数量
                SetCellValue(sheetProposal, RowIndex, 6, item.m_unit, null);//单位
                SetCellValue(sheetProposal, RowIndex, 7, item.m_Describe, null);//备注
                RowIndex++;
                Num++;
            }
            #endregion

        }


        #endregion
    }

}
