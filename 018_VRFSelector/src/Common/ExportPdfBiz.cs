/*
 * Builds an encrypted A4 PDF report for a project with iTextSharp and, when writing succeeds,
 * opens it with the shell. ExportPdfFile picks a font set by language and stores it in static
 * fields. WritePDFDocment then creates the document, attaches HeaderAndFooterEvent, and writes a
 * cover, one project proposal section and six numbered sections for each ACSystem, each section
 * starting on a new page. The section writers build all content through the shared helpers
 * NewParagraph, NewPdfPTable, NewPdfPCell, AddDocumentImage and the two table builders, take
 * labels from LanguageHelper keys and take units from the global preference units. The fonts, the
 * base font and the page-count template live in static fields, so they must be set before any
 * section is written, and each export replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFCommon;
using VRFModel.Enum;
using VRFSelector.ViewModel;

namespace VRFSelector.Common
{
    /// <summary>
    /// Every member is static except the nested page-event class, and ExportPdfFile is the only
    /// public method that produces a file. One Document is passed explicitly from writer to writer,
    /// so sections appear in the order WritePDFDocment calls them.
    /// </summary>
    public class ExportPdfBiz
    {
        /// <summary>
        /// The margins are in points and are applied to all four sides of the A4 page. With A4 at
        /// 595 x 842 points, they leave a 495 x 742 content box. The locked table widths used below
        /// (about 440 to 450 points) and the 450 x 700 image limit both fit inside that box.
        /// HeaderAndFooterEvent also positions its stamps relative to these margins.
        /// </summary>
        private const int marginLeft = 50;
        private const int marginRight = 50;
        private const int marginTop = 50;
        private const int marginBottom = 50;
        /// <summary>
        /// This text is handed to HeaderAndFooterEvent. On every finished page, it draws the text
        /// in a 30-point font at the page centre, rotated 45 degrees.
        /// </summary>
        private const string strWatermark = "";
        /// <summary>
        /// Selects which font family BaseFontAndSize looks up among the fonts registered from the
        /// Windows fonts directory. If a family is not found there, BaseFontAndSize falls back to
        /// the system default font name.
        /// </summary>
        public enum eFontType
        {
            黑体 = 0,
            宋体 = 1,
            Airal = 2,
            微软雅黑 = 3
        }
        /// <summary>
        /// 打印字体
        /// </summary>
        private static BaseFont _bfSun;
        /// <summary>
        /// These fonts are shared by every section writer and are reassigned on each ExportPdfFile
        /// call according to the language. fontCoverTitle and fontCover are for the cover,
        /// fontColumn for table header cells, fontTxt1 to fontTxt3 for the three heading levels,
        /// and fontText for body cells and as NewPdfPCell's default. They stay null until the first
        /// export, so no writer may run before ExportPdfFile has assigned them.
        /// </summary>
        public static Font fontCoverTitle;
        private static Font fontCover;
        private static Font fontColumn;
        private static Font fontTxt1;
        private static Font fontTxt2;
        private static Font fontTxt3;
        public static Font fontText;
        #region 导出pdf
        /// <summary>
        /// 图片宽度最大值
        /// </summary>
        private const int m_ImgMaxWidth = 450;

        /// <summary>
        /// 图片高度最大值
        /// </summary>
        private const int m_ImgMaxHeight = 700;

        /// <summary>
        /// Public entry point. It sets the static fonts for Language, writes the report to
        /// ReportPath plus ReportName with a .pdf extension and, only when writing succeeded, opens
        /// the file. Every exception is logged here or inside WritePDFDocment and none is rethrown,
        /// so the caller gets no signal of failure.
        /// </summary>
        public static void ExportPdfFile(VmReport ReportMessage, string Language)
        {
            string fileFolder = ReportMessage.ReportPath;
            string fileName = ReportMessage.ReportName;
            try
            {
                // Only the exact string "中文" selects the eFontType.黑体 set and the SIMYOU.TTF base
                // font with Identity-H encoding. Any other value, including null, takes the Airal
                // branch with a CP1252 Times-Roman base font. The style argument is an iText style
                // flag where 0 is normal and 1 is bold. So the cover title is bold in both
                // branches, header cells are bold only in the second branch, and the second and
                // third heading levels are bold only in the first.
                if (Language == "中文")
                {
                    // _bfSun later becomes the font HeaderAndFooterEvent sets on the direct
                    // content. The file is read from a fixed Windows fonts path, so if it is
                    // absent this call throws and the catch below stops the export before any file
                    // is created.
                    _bfSun = BaseFont.CreateFont("c:/windows/fonts/SIMYOU.TTF", BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
                    fontCoverTitle = HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 22, 1, BaseColor.Black);
                    fontCover = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 17, 0, BaseColor.Black);
                    fontColumn = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 11, 0, BaseColor.Black);
                    fontTxt1 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 18, 0, BaseColor.Black);
                    fontTxt2 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 15, 1, BaseColor.Black);
                    fontTxt3 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 15, 1, BaseColor.Black);
                    fontText = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.黑体, 11, 0, BaseColor.Black);
                }
                else
                {
                    // The sizes step down from 22 to 11 points, with the three heading levels at
                    // 16, 14 and 12 instead of the 18, 15 and 15 used in the other branch.
                    _bfSun = BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, BaseFont.EMBEDDED);
                    fontCoverTitle = HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 22, 1, BaseColor.Black);
                    fontCover = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 17, 0, BaseColor.Black);
                    fontColumn = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 11, 1, BaseColor.Black);
                    fontTxt1 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 16, 0, BaseColor.Black);
                    fontTxt2 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 14, 0, BaseColor.Black);
                    fontTxt3 = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 12, 0, BaseColor.Black);
                    fontText = ExportPdfBiz.HeaderAndFooterEvent.BaseFontAndSize(eFontType.Airal, 11, 0, BaseColor.Black);
                }
                // The folder and name are joined with a backslash and .pdf is appended. For
                // example, folder "C:\Reports" and name "Proj" give "C:\Reports\Proj.pdf".
                string path = fileFolder + "\\" + fileName + ".pdf";

                // A false return means WritePDFDocment already logged an exception, and the viewer
                // is not started.
                if (WritePDFDocment(ReportMessage, path))
                {
                   
                    // Process.Start with a file path hands it to the shell, which opens the
                    // program associated with .pdf. If that fails, the exception reaches the catch
                    // below and is only logged.
                    System.Diagnostics.Process.Start(path);
                    System.Threading.Thread.Sleep(2000);//pdf文件出来之后，多等2秒。
                }
            }
            catch (Exception ex)
            {
                // Font loading and viewer-launch errors end here. Errors raised while writing are
                // caught inside WritePDFDocment, which reports them only through its false return.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// 导出pdf
        /// </summary>
        /// <param name="ReportMessage"></param>
        /// <param name="fileName"></param>
        private static bool WritePDFDocment(VmReport ReportMessage, string fileName)
        {
            try
            {
                // ReportInfo holds the cover data, the project-wide AllProposal and the ACSystem
                // list that drives the per-system loop below.
                Report ReportInfo = ReportMessage.ReportInfo;
                // A4 with the 50-point margins on all sides. Every section writer adds its content
                // to this single Document.
                Document document = new Document(PageSize.A4, marginLeft, marginRight, marginTop, marginBottom);
                // FileMode.Create either creates the file or truncates an existing one with the
                // same name. The stream stays open until the writer closes, and CloseStream is set
                // to true further down so that closing the writer also closes the stream.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(fileName, FileMode.Create));

                // Encryption has to be configured before document.Open, because iText refuses to
                // add it once the document is open. The permissions passed allow copying and
                // printing under 128-bit standard encryption.
                writer.SetEncryption(System.Text.Encoding.Default.GetBytes(""), System.Text.Encoding.Default.GetBytes("OWNER-PASSWORD-PLACEHOLDER"), PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_PRINTING, PdfWriter.STANDARD_ENCRYPTION_128);

                // After Open the page size and margins are fixed and content can be added. The
                // first page is started when the cover writer asks for a new page.
                document.Open();

                // The page event is attached before any content is added, so every page, including
                // the cover, gets the logo, page text, template and watermark at its end.
                writer.PageEvent = new HeaderAndFooterEvent(strWatermark, _bfSun);
                // Both statics are read by every HeaderAndFooterEvent instance. PAGE_NUMBER
                // switches on the stamping in OnEndPage and the counting in OnStartPage. tpl must
                // be non-null before the first page ends, because OnEndPage places it on each page
                // and OnCloseDocument writes into it.
                HeaderAndFooterEvent.PAGE_NUMBER = true;
                // A 100 x 70 point template is drawn at the bottom of every page but filled only
                // at close, so each page shows the final count once the document is finished.
                HeaderAndFooterEvent.tpl = writer.DirectContent.CreateTemplate(100, 70);

                // Section counter. The project proposal gets 1, then each system takes six
                // consecutive numbers: proposal, conditions, system, piping, SPEC and diagram.
                // With two systems, the first uses 2 to 7 and the second 8 to 13. The cover
                // carries no number.
                int Title = 1;

                // Each writer starts its own page and catches its own exceptions, so a failure in
                // one section is logged and the following sections are still written.
                WriteCoverPage(document, ReportInfo);

                // Title is passed by value, so each writer numbers its subheadings from the value
                // it receives, and the increments here are the only place the section numbers
                // advance.
                WriteProjProposalPage(document, ReportInfo.AllProposal, Title);
                Title++;
                // Systems are written in list order. An empty ACSystem list yields a report with
                // only the cover and the project proposal.
                foreach (ACSystem system in ReportInfo.ACSystem)
                {
                    // 添加方案输出
                    WriteProposalPage(document, system, Title);

                    Title++;
                    // 添加条件输出
                    WriteConditionPage(document, system, Title);

                    Title++;
                    // 添加系统配置输出
                    WriteSystemPage(document, system, Title);

                    Title++;
                    // 添加管路配置输出
                    WritePipingPage(document, system, Title);

                    Title++;
                    // 添加SPEC表输出
                    WriteSPECPage(document, system, Title);

                    Title++;
                    // 添加图纸输出
                    WriteDiagramPage(document, system, Title);
                    Title++;
                }

                // The document is closed before the writer. Document.Close finishes the last page
                // and raises OnCloseDocument, which writes the page total into tpl. With
                // CloseStream set to true, the FileStream is released together with the writer.
                writer.Flush();
                writer.CloseStream = true;
                document.Close();
                writer.Close();
                writer.Dispose();

                // True tells ExportPdfFile that the file is complete and may be opened.
                return true;
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and false is returned, so no viewer is
                // launched. The file created by FileMode.Create is not deleted here.
                VRFHelper.Logger.Log(LogType.Error, ex);
                return false;
            }
        }

        #region  添加数据
        /// <summary>
        /// 添加封面内容
        /// </summary>
        /// <param name="document"></param>
        /// <param name="ReportInfo"></param>
        private static void WriteCoverPage(Document document, Report ReportInfo)
        {
            try
            {
                // Cover supplies the value column of the info table. A null Cover throws at the
                // first value read, which ends the cover in the catch below.
                CoverInfo Info = ReportInfo.Cover;

                document.NewPage();//新建一页

                // Label and value column widths in points. NewPdfPTable locks the table at 120 +
                // 200 = 320 points, centred on the page.
                int iCol1 = 120;
                int iCol2 = 200;

                // The logo path is relative to the executable's startup folder. If the image is
                // absent, Image.GetInstance throws inside AddDocumentImage and the catch below
                // abandons the rest of the cover, including the title and info table.
                string strLogoPath = System.Windows.Forms.Application.StartupPath + "\\Resourse\\Image\\Brand\\SoftwareLogo_Big.png";
                //添加空
                document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
                //添加图片
                AddDocumentImage(document, strLogoPath, Element.ALIGN_CENTER);

                //添加封面首行
                document.Add(NewParagraph(LanguageHelper.GetControlLanguage("W12133"), Element.ALIGN_CENTER, fontCoverTitle));
                //封面基本信息规划
                PdfPTable InfoTable = NewPdfPTable(2, new float[] { iCol1, iCol2 }, Element.ALIGN_CENTER);
                //添加基本信息数据
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W20002"), fontCover));
                // Each localized label is followed by its value, so the two-column table gets
                // seven label and value rows in a fixed order. Every value must be non-null,
                // because NewPdfPCell calls Contains on its text; a null value ends the cover in
                // the catch.
                InfoTable.AddCell(NewPdfPCell(Info.ProjectName, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W20003"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.Location, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12008"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.Designer, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W20005"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.ContractNo, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12009"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.DesignTime, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12010"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.From, fontCover));
                InfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12011"), fontCover));
                InfoTable.AddCell(NewPdfPCell(Info.Remark, fontCover));

                // reliefState is optional. When present, it is added in the body font as one extra
                // cell after the seven label and value pairs.
                if (Info.reliefState != null)
                {
                    InfoTable.AddCell(NewPdfPCell(Info.reliefState, fontText));
                }

                document.Add(InfoTable);
            }
            catch (Exception ex)
            {
                // A failure drops only the rest of the cover. WritePDFDocment carries on with the
                // project proposal.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出项目方案建议
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="Proposal">方案对象</param>
        /// <param name="Title">标题序号</param>
        private static void WriteProjProposalPage(Document document, Proposal Proposal, int Title)
        {
            try
            {
                // iSubTitle numbers the second-level headings as Title.n. Each heading takes a
                // number even when AddNewProposalBasicInfoTable prints nothing for an empty list,
                // except the dictMode heading, which is numbered only when that list has entries.
                int iSubTitle = 1;
                string strSubTitle = string.Empty;
                // The units come from the global preference model and supply the length and weight
                // suffixes appended to values below.
                PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

                document.NewPage();
                // An Anchor with a Name becomes a named destination in the PDF. The visible text
                // is the number, a space and the localized W12012 label, while the Name drops the
                // space.
                Anchor target = new Anchor(Title.ToString() + " " + LanguageHelper.GetControlLanguage("W12012"), fontTxt1);
                target.Name = Title.ToString() + LanguageHelper.GetControlLanguage("W12012");
                document.Add(target);

                // For Title 1 and iSubTitle 1 this gives "1.1 ". The trailing space separates the
                // number from the label concatenated after it.
                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, Proposal.dictODAC, strSubTitle + LanguageHelper.GetControlLanguage("W12013"), fontTxt2);

                #region 修改 枝分歧管

                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, Proposal.dictBranch, strSubTitle + LanguageHelper.GetControlLanguage("W12019"), fontTxt2);

                #endregion 修改 枝分歧管

                #region 修改 次级分歧管/模块分歧

                // This is the only count check in the section. When dictMode is empty, the later
                // headings move up by one: the W12021 table becomes 1.3 instead of 1.4, and so on
                // down the section.
                if (Proposal.dictMode.Count > 0)
                {
                    strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                    iSubTitle++;
                    AddNewProposalBasicInfoTable(document, Proposal.dictMode, strSubTitle + LanguageHelper.GetControlLanguage("W12020"), fontTxt2);
                }

                #endregion 修改 次级分歧管/模块分歧

                #region 修改 遥控器 项目方案建议

                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, Proposal.dictContral, strSubTitle + LanguageHelper.GetControlLanguage("W12021"), fontTxt2);

                #endregion 修改 遥控器 项目方案建议

                #region 修改 集中控制器

                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, Proposal.dictCentContral, strSubTitle + LanguageHelper.GetControlLanguage("W12022"), fontTxt2);

                #endregion 修改 集中控制器

                #region 修改 冷媒管

                // The pipe heading is printed unconditionally, and AddPipInfoTable always writes
                // its two header rows, so an empty dictPipe still shows an empty-bodied table.
                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12124"), Element.ALIGN_LEFT, fontTxt2));
                AddPipInfoTable(document, Proposal.dictPipe);

                #endregion 修改 冷媒管

                #region 修改 添加氟

                strSubTitle = string.Format("{0}.{1} ", Title.ToString(), iSubTitle.ToString());
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W30016"), Element.ALIGN_LEFT, fontTxt2));

                // Two-column totals table of 120 + 50 = 170 points, left aligned. Each wringLength
                // entry adds its key as given and its value followed directly by the preferred
                // length unit. For example, 12.5 with unit string "m" shows "12.5m" with no space.
                PdfPTable ProjectPipingTotalTable = NewPdfPTable(2, new float[] { 120, 50 }, Element.ALIGN_LEFT);
                ProjectPipingTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12125"), fontColumn));
                ProjectPipingTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12126"), fontColumn));
                foreach (var wringLengthItem in Proposal.wringLength)
                {
                    ProjectPipingTotalTable.AddCell(NewPdfPCell(wringLengthItem.Key, fontText));//管径
                    ProjectPipingTotalTable.AddCell(NewPdfPCell(wringLengthItem.Value.ToString() + ePreferenceUnits.LengthUnitStr, fontText));//计算长度
                }
                document.Add(ProjectPipingTotalTable);

                // The W12132 text sits between the length table and the refrigerant table. The
                // SPEC section places the same key after its own wiring table.
                document.Add(NewParagraph(LanguageHelper.GetControlLanguage("W12132"), Element.ALIGN_LEFT, fontText));
                //计算里面的 冷媒量
                PdfPTable ProjectDefrigerantTotalTable = NewPdfPTable(2, new float[] { 120, 50 }, Element.ALIGN_LEFT);
                ProjectDefrigerantTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12032"), fontColumn));
                ProjectDefrigerantTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W13041"), fontColumn));

                // Each defrigerant entry adds its key and its value suffixed by the preferred
                // weight unit, in the dictionary's enumeration order.
                foreach (var defrigerantItem in Proposal.defrigerant)
                {
                    ProjectDefrigerantTotalTable.AddCell(NewPdfPCell(defrigerantItem.Key, fontText));//类型
                    ProjectDefrigerantTotalTable.AddCell(NewPdfPCell(defrigerantItem.Value.ToString() + ePreferenceUnits.WeightUnitStr, fontText));//补充量
                }
                document.Add(ProjectDefrigerantTotalTable);

                #endregion 修改 添加氟
            }
            catch (Exception ex)
            {
                // A failure here leaves whatever headings and tables were already added and skips
                // the rest of the project proposal.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出方案建议
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="ACSystem">系统对象</param>
        /// <param name="Title">标题序号</param>
        private static void WriteProposalPage(Document document, ACSystem ACSystem, int Title)
        {
            try
            {
                int iSubTitle = 1;
                string strSubTitle = string.Empty;
                // dict is the system's own Proposal. It is laid out like the project proposal but
                // one level deeper, with Title.1.n headings under a Title.1 paragraph.
                Proposal dict = ACSystem.Proposal_Self;

                document.NewPage();//新建一页
                // The heading reads number, system name, a dash and the W12114 label. The anchor
                // Name repeats the same text, so the destination differs from system to system
                // through its number.
                Anchor target = new Anchor(Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12114"), fontTxt1);
                target.Name = Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12114");
                document.Add(target);

                document.Add(NewParagraph(Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12012"), Element.ALIGN_LEFT, fontTxt2));
                #region 个别方案信息 ManageProposalInfo
                // string.Format takes the ints directly. For example, Title 3 and iSubTitle 2 give
                // "3.1.2 ".
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, dict.dictODAC, strSubTitle + LanguageHelper.GetControlLanguage("W12013"), fontTxt3);

                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, dict.dictBranch, strSubTitle + LanguageHelper.GetControlLanguage("W12019"), fontTxt3);

                // As in the project proposal, only the dictMode table is skipped when empty, and
                // the later headings renumber. The other tables keep their numbers even when
                // AddNewProposalBasicInfoTable prints nothing for them.
                if (dict.dictMode.Count > 0)
                {
                    strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                    iSubTitle++;
                    AddNewProposalBasicInfoTable(document, dict.dictMode, strSubTitle + LanguageHelper.GetControlLanguage("W12020"), fontTxt3);
                }

                //遥控器
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                AddNewProposalBasicInfoTable(document, dict.dictContral, strSubTitle + LanguageHelper.GetControlLanguage("W12021"), fontTxt3);

                //集中控制器
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                // Here the central controller heading uses key W12115, where the project section
                // uses W12022.
                AddNewProposalBasicInfoTable(document, dict.dictCentContral, strSubTitle + LanguageHelper.GetControlLanguage("W12115"), fontTxt3);
                #endregion

            }
            catch (Exception ex)
            {
                // A failure abandons only this system's proposal section. The conditions section
                // for the same system follows on a new page.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出条件配置
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="ACSystem">系统对象</param>
        /// <param name="Title">标题序号</param>
        private static void WriteConditionPage(Document document, ACSystem ACSystem, int Title)
        {
            try
            {
                document.NewPage();//新建一页

                string strSubTitle = string.Empty;
                int iSubTitle = 1;
                PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;                
                // dict holds the condition values as strings. The _C fields fill the first table
                // and the _H fields fill the second.
                Condition dict = ACSystem.Condition;

                Anchor target = new Anchor(Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12023"), fontTxt1);
                target.Name = Title.ToString() + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12023");
                document.Add(target);

                // Base column unit for this section. The four-column tables are 80 + 120 + 120 +
                // 120 = 440 points and the two-column ones are 160 + 120 = 280 points.
                int iCol = 40;
                //**************第一个表**************
                document.Add(NewParagraph(Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12024"), Element.ALIGN_LEFT, fontTxt2));
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12025"), Element.ALIGN_LEFT, fontTxt3));
                    
                //1、室内
                PdfPTable ProjectTitleTable = NewPdfPTable(4, new float[] { iCol * 2, iCol * 3, iCol * 3, iCol * 3 }, Element.ALIGN_LEFT);
                // The header spans two rows over four columns. This blank corner cell spans both
                // rows, the three label cells complete row one, and the three unit cells
                // (temperature, temperature, percent) fill columns two to four of row two. After
                // the header, each row is a W12027 or W12028 label followed by three values.
                PdfPCell NowCell = NewPdfPCell("", fontColumn);
                NowCell.Rowspan = 2;
                ProjectTitleTable.AddCell(NowCell);
                ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30007"), fontColumn, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30008"), fontColumn, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30009"), fontColumn, Element.ALIGN_CENTER));
                // The same unit cell object is added twice, heading both temperature columns.
                NowCell = NewPdfPCell(ePreferenceUnits.TemperatureUnitStr, fontColumn, Element.ALIGN_CENTER);
                ProjectTitleTable.AddCell(NowCell);
                ProjectTitleTable.AddCell(NowCell);
                NowCell = NewPdfPCell("%", fontColumn, Element.ALIGN_CENTER);
                ProjectTitleTable.AddCell(NowCell);

                ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12027"), fontColumn, Element.ALIGN_CENTER));

                // Each data row has exactly four cells, which keeps the grid aligned under the
                // header.
                ProjectTitleTable.AddCell(NewPdfPCell(dict.InDBT_C, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(dict.InWBT_C, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(dict.InRelativeHumidity_C, fontText, Element.ALIGN_CENTER));

                ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12028"), fontColumn, Element.ALIGN_CENTER));

                ProjectTitleTable.AddCell(NewPdfPCell(dict.OutDBT_C, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(dict.OutWBT_C, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable.AddCell(NewPdfPCell(dict.OutRelativeHumidity_C, fontText, Element.ALIGN_CENTER));

                document.Add(ProjectTitleTable);

                //2、制热/制冷
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W14014"), Element.ALIGN_LEFT, fontTxt3));

                // Same layout as the first table, with the label rows filled from the _H fields.
                PdfPTable ProjectTitleTable_Cooling = NewPdfPTable(4, new float[] { iCol * 2, iCol * 3, iCol * 3, iCol * 3 }, Element.ALIGN_LEFT);
                NowCell = NewPdfPCell("", fontColumn);
                NowCell.Rowspan = 2;
                ProjectTitleTable_Cooling.AddCell(NowCell);
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30007"), fontColumn, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30008"), fontColumn, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W30009"), fontColumn, Element.ALIGN_CENTER));
                NowCell = NewPdfPCell(ePreferenceUnits.TemperatureUnitStr, fontColumn, Element.ALIGN_CENTER);
                ProjectTitleTable_Cooling.AddCell(NowCell);
                ProjectTitleTable_Cooling.AddCell(NowCell);
                NowCell = NewPdfPCell("%", fontColumn, Element.ALIGN_CENTER);
                ProjectTitleTable_Cooling.AddCell(NowCell);

                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12027"), fontColumn, Element.ALIGN_CENTER));

                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.InDBT_H, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.InWBT_H, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.InRelativeHumidity_H, fontText, Element.ALIGN_CENTER));

                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12028"), fontColumn, Element.ALIGN_CENTER));

                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.OutDBT_H, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.OutWBT_H, fontText, Element.ALIGN_CENTER));
                ProjectTitleTable_Cooling.AddCell(NewPdfPCell(dict.OutRelativeHumidity_H, fontText, Element.ALIGN_CENTER));

                document.Add(ProjectTitleTable_Cooling);

                //3、电力
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12029"), Element.ALIGN_LEFT, fontTxt3));

                // Two-column label and value table of 280 points, holding Volt and Frequency on
                // separate rows.
                PdfPTable ProjectTitleTable_Ele = NewPdfPTable(2, new float[] { iCol * 4, iCol * 3 }, Element.ALIGN_LEFT);

                ProjectTitleTable_Ele.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12030"), fontColumn));
                ProjectTitleTable_Ele.AddCell(NewPdfPCell(dict.Volt, fontText));

                ProjectTitleTable_Ele.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12031"), fontColumn));
                ProjectTitleTable_Ele.AddCell(NewPdfPCell(dict.Frequency, fontText));

                document.Add(ProjectTitleTable_Ele);

                //4、冷媒
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12032"), Element.ALIGN_LEFT, fontTxt3));

                // Single-row table showing the refrigerant from the condition data beside the
                // W12032 label.
                PdfPTable ProjectTitleTable_Mechine = NewPdfPTable(2, new float[] { iCol * 4, iCol * 3 }, Element.ALIGN_LEFT);

                ProjectTitleTable_Mechine.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12032"), fontColumn));
                ProjectTitleTable_Mechine.AddCell(NewPdfPCell(dict.Refrigerant, fontText));

                document.Add(ProjectTitleTable_Mechine);
            }
            catch (Exception ex)
            {
                // A failure skips the rest of this system's conditions section only.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出系统配置
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="ACSystem">系统对象</param>
        /// <param name="Title">标题序号</param>
        private static void WriteSystemPage(Document document, ACSystem ACSystem, int Title)
        {
            try
            {
                document.NewPage();//新建一页

                string strSubTitle = string.Empty;
                int iSubTitle = 1;
                PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;                
                // dict is the system configuration. Its OduSystem, IDUSystem, NewWindSystem,
                // AHUKITSystem and AHUKITModelSystem lists each produce a table only when they
                // have entries; a null list throws at its Count check.
                ModelSystem dict = ACSystem.System;

                Anchor target = new Anchor(Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12033"), fontTxt1);
                target.Name = Title.ToString() + " " + ACSystem + "-" + LanguageHelper.GetControlLanguage("W12033");
                document.Add(target);

                // Base unit 32. The totals table is 192 + 160 + 96 = 448 points, and every five-
                // or four-column table below also sums to 14 units, which is 448 points.
                int iCol = 32;

                document.Add(NewParagraph(Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12034"), Element.ALIGN_LEFT, fontTxt2));


                // Title.1.1 is the totals table: one header row and one value row with d_ODUSkW,
                // d_allIDUSkW and Ratio.
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12035"), Element.ALIGN_LEFT, fontTxt3));

                //第一个表格
                PdfPTable InfoTable_Main_1 = NewPdfPTable(3, new float[] { iCol * 6, iCol * 5, iCol * 3 }, Element.ALIGN_LEFT);

                InfoTable_Main_1.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12036"), fontColumn, Element.ALIGN_CENTER));
                InfoTable_Main_1.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12037"), fontColumn, Element.ALIGN_CENTER));
                InfoTable_Main_1.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12038"), fontColumn, Element.ALIGN_CENTER));

                InfoTable_Main_1.AddCell(NewPdfPCell(dict.d_ODUSkW, fontText, Element.ALIGN_CENTER));
                InfoTable_Main_1.AddCell(NewPdfPCell(dict.d_allIDUSkW, fontText, Element.ALIGN_CENTER));
                InfoTable_Main_1.AddCell(NewPdfPCell(dict.Ratio, fontText, Element.ALIGN_CENTER));

                document.Add(InfoTable_Main_1);

                // The ODU, IDU and NewWind headings take their numbers before their count checks,
                // so they are fixed at Title.1.2, Title.1.3 and Title.1.4 even when an earlier
                // list is empty. Only the AHU-KIT heading is numbered inside its own check.
                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;

                PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                if (dict.OduSystem.Count > 0)
                {
                    document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W60002"), Element.ALIGN_LEFT, fontTxt3));

                    //设备配置
                    PdfPTable ProjectTitleTable = NewPdfPTable(5, new float[] { iCol * 4, iCol * 2, iCol * 2, iCol * 3, iCol * 3 }, Element.ALIGN_LEFT);
                    // The header grid spans three rows over five columns, and this cell fills
                    // column one of all three. Row one then holds four label cells, row two holds
                    // OdusUnitTitle across columns two to five, and row three holds four
                    // CalcTypeStr unit cells. Each ODU then adds exactly five cells, and a note
                    // cell closes the table across all five columns.
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 3;
                    ProjectTitleTable.AddCell(NowCell);

                    ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12039"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12040"), fontColumn, Element.ALIGN_CENTER));

                    ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12041"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12042"), fontColumn, Element.ALIGN_CENTER));


                    NowCell = NewPdfPCell(dict.OdusUnitTitle, fontColumn, Element.ALIGN_CENTER);
                    NowCell.Colspan = 4;
                    ProjectTitleTable.AddCell(NowCell);

                    // One unit cell object fills two columns, and two new cells with the same text
                    // fill the remaining two.
                    NowCell = NewPdfPCell(ePreferenceUnits.CalcTypeStr, fontColumn, Element.ALIGN_CENTER);

                    ProjectTitleTable.AddCell(NowCell);
                    ProjectTitleTable.AddCell(NowCell);
                    ProjectTitleTable.AddCell(NewPdfPCell(ePreferenceUnits.CalcTypeStr, fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable.AddCell(NewPdfPCell(ePreferenceUnits.CalcTypeStr, fontColumn, Element.ALIGN_CENTER));

                    foreach (OduSystem oduInfo in dict.OduSystem)
                    {
                        ProjectTitleTable.AddCell(NewPdfPCell(oduInfo.Model, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable.AddCell(NewPdfPCell(oduInfo.Caps_C, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable.AddCell(NewPdfPCell(oduInfo.Caps_H, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable.AddCell(NewPdfPCell(oduInfo.Power_C, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable.AddCell(NewPdfPCell(oduInfo.Power_H, fontText, Element.ALIGN_CENTER));
                    }
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12043"), fontText);
                    NowCell.Colspan = 5;
                    ProjectTitleTable.AddCell(NowCell);

                    document.Add(ProjectTitleTable);
                }

                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                if (dict.IDUSystem.Count > 0)
                {
                    document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W60001"), Element.ALIGN_LEFT, fontTxt3));

                    //设备配置
                    PdfPTable ProjectTitleTable_IDU = NewPdfPTable(5, new float[] { iCol * 3, iCol * 3, iCol * 3, iCol * 3, iCol * 2 }, Element.ALIGN_LEFT);
                    // Three header rows over five columns. Columns one and five span all three
                    // rows and W12044 spans rows one and two in column four, so row one is full
                    // after five cells. Row two has only columns two and three free, which the
                    // two-column W12046 cell takes. Row three frees column four, so the three unit
                    // cells land in columns two to four.
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 3;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12039"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12040"), fontColumn, Element.ALIGN_CENTER));

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12044"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Rowspan = 2;

                    ProjectTitleTable_IDU.AddCell(NowCell);

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12045"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 3;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12046"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Colspan = 2;
                    ProjectTitleTable_IDU.AddCell(NowCell);


                    NowCell = NewPdfPCell(ePreferenceUnits.CalcTypeStr, fontColumn, Element.ALIGN_LEFT);
                    NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    ProjectTitleTable_IDU.AddCell(NowCell);
                    ProjectTitleTable_IDU.AddCell(NowCell);
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    // Each indoor unit adds five cells: model, the two capacities, currCap and the
                    // system name. A note cell spans the full width at the end.
                    foreach (IDUSystem idusInfo in dict.IDUSystem)
                    {
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.strIdusModel, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Caps_C, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Caps_H, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.currCap, fontText, Element.ALIGN_CENTER));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.strSystemDIYName, fontText, Element.ALIGN_CENTER));
                    }
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12047"), fontText);
                    NowCell.Colspan = 5;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    document.Add(ProjectTitleTable_IDU);
                }

                strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                iSubTitle++;
                if (dict.NewWindSystem.Count > 0)
                {
                    document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12048"), Element.ALIGN_LEFT, fontTxt3));


                    //新风系统列表
                    PdfPTable ProjectTitleTable_NewWind = NewPdfPTable(4, new float[] { iCol * 4, iCol * 2, iCol * 2, iCol * 6 }, Element.ALIGN_LEFT);
                    // Four-column header over two rows. The model and W12016 cells span both rows,
                    // so the two wind-volume unit cells in row two fall under W12049 and W12050.
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 2;
                    ProjectTitleTable_NewWind.AddCell(NowCell);

                    ProjectTitleTable_NewWind.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12049"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable_NewWind.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12050"), fontColumn, Element.ALIGN_CENTER));

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12016"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 2;

                    ProjectTitleTable_NewWind.AddCell(NowCell);

                    // The preferred wind-volume unit is kept only when it contains "cfm". Any
                    // other preference is shown as "m^3/h".
                    string strTitleType = ePreferenceUnits.WindVolUnitStr;
                    if (!strTitleType.Contains("cfm"))
                    {
                        strTitleType = "m^3/h";
                    }
                    NowCell = NewPdfPCell(strTitleType, fontColumn, Element.ALIGN_CENTER);
                    ProjectTitleTable_NewWind.AddCell(NowCell);
                    ProjectTitleTable_NewWind.AddCell(NowCell);

                    // Each entry adds model, WindVol, ResultBruthenWind and system name, left
                    // aligned in the default body font.
                    foreach (NewWindSystem newWindInfo in dict.NewWindSystem)
                    {
                        ProjectTitleTable_NewWind.AddCell(NewPdfPCell(newWindInfo.strIdusModel, fontText));
                        ProjectTitleTable_NewWind.AddCell(NewPdfPCell(newWindInfo.WindVol, fontText));
                        ProjectTitleTable_NewWind.AddCell(NewPdfPCell(newWindInfo.ResultBruthenWind, fontText));
                        ProjectTitleTable_NewWind.AddCell(NewPdfPCell(newWindInfo.strSystemDIYName, fontText));
                    }
                    document.Add(ProjectTitleTable_NewWind);
                }
                // This heading is numbered only when AHUKITSystem has entries, and its text is the
                // literal "AHU-KIT" rather than a localized key.
                if (dict.AHUKITSystem.Count > 0)
                {
                    strSubTitle = string.Format("{0}.1.{1} ", Title, iSubTitle);
                    iSubTitle++;
                    document.Add(NewParagraph(strSubTitle + "AHU-KIT", Element.ALIGN_LEFT, fontTxt3));

                    //设备配置
                    PdfPTable ProjectTitleTable_IDU = NewPdfPTable(5, new float[] { iCol * 4, iCol * 2, iCol * 2, iCol * 3, iCol * 3 }, Element.ALIGN_LEFT);
                    // Same three-row header grid as the indoor-unit table, but with widths 4, 2,
                    // 2, 3 and 3 units. Body rows use Cap_C and Cap_H and keep NewPdfPCell's
                    // default left alignment.
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 3;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12039"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12040"), fontColumn, Element.ALIGN_CENTER));

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12044"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Rowspan = 2;

                    ProjectTitleTable_IDU.AddCell(NowCell);

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12045"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 3;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12046"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Colspan = 2;
                    ProjectTitleTable_IDU.AddCell(NowCell);


                    NowCell = NewPdfPCell(ePreferenceUnits.CalcTypeStr, fontColumn, Element.ALIGN_LEFT);
                    NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    ProjectTitleTable_IDU.AddCell(NowCell);
                    ProjectTitleTable_IDU.AddCell(NowCell);
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    foreach (AHUKITSystem idusInfo in dict.AHUKITSystem)
                    {
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.strIdusModel, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Cap_C, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Cap_H, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.currCap, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.strSystemDIYName, fontText));
                    }

                    document.Add(ProjectTitleTable_IDU);
                }
                // This model-range table has no numbered heading of its own. Only a blank
                // paragraph separates it from whatever table came before.
                if (dict.AHUKITModelSystem.Count > 0)
                {
                    //设备配置
                    PdfPTable ProjectTitleTable_IDU = NewPdfPTable(5, new float[] { iCol * 4, iCol * 2, iCol * 2, iCol * 3, iCol * 3 }, Element.ALIGN_LEFT);
                    // Two header rows. The model cell spans both rows, W12051 and W12052 each span
                    // two columns in row one, and row two repeats the W12053 and W12054 pair under
                    // each. Each model row reads Model, Volume_Min, Volume_Max, Wind_Min and
                    // Wind_Max.
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                    NowCell.Rowspan = 2;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12051"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Colspan = 2;
                    ProjectTitleTable_IDU.AddCell(NowCell);
                    NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12052"), fontColumn, Element.ALIGN_CENTER);
                    NowCell.Colspan = 2;
                    ProjectTitleTable_IDU.AddCell(NowCell);

                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12053"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12054"), fontColumn, Element.ALIGN_CENTER));

                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12053"), fontColumn, Element.ALIGN_CENTER));
                    ProjectTitleTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12054"), fontColumn, Element.ALIGN_CENTER));

                    foreach (AHUKITModelSystem idusInfo in dict.AHUKITModelSystem)
                    {
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Model, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Volume_Min, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Volume_Max, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Wind_Min, fontText));
                        ProjectTitleTable_IDU.AddCell(NewPdfPCell(idusInfo.Wind_Max, fontText));
                    }

                    document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
                    document.Add(ProjectTitleTable_IDU);
                }
            }
            catch (Exception ex)
            {
                // A failure skips the remaining tables of this system section only.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出 管路匹配
        /// </summary>
        /// <param name="document">文本对象</param>
        /// <param name="ACSystem">系统对象</param>
        /// <param name="Title">标题序号</param>
        private static void WritePipingPage(Document document, ACSystem ACSystem, int Title)
        {
            try
            {

                document.NewPage();//新建一页
                string strSubTitle = string.Empty;
                int iSubTitle = 1;
                PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                // dict is the system's Pipe. Its PipeType, together with its runtime subtype,
                // decides which limit table follows the connection table.
                Pipe dict = ACSystem.Pipe;

                Anchor target = new Anchor(Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12055"), fontTxt1);
                target.Name = Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12055");
                document.Add(target);

                // Base unit 56 gives connection-table widths of 112, 61, 71, 71, 66 and 66, which
                // sum to 447 points.
                int iCol = 56;
                // This section has only two numbered headings, Title.1 and Title.2. The limit
                // table and the totals table sit under Title.1.
                strSubTitle = string.Format("{0}.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12056"), Element.ALIGN_LEFT, fontTxt2));

                //添加连接管表格
                PdfPTable PipeLineInfoTable = NewPdfPTable(6, new float[] { iCol * 2, iCol + 5, iCol + 15, iCol + 15, iCol + 10, iCol + 10 }, Element.ALIGN_LEFT);
                // Two header rows. W12057 and W12062 span both rows in columns one and six, so row
                // two takes three pipe-dimension unit cells and one length unit cell for columns
                // two to five.
                PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12057"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                NowCell.Rowspan = 2;
                PipeLineInfoTable.AddCell(NowCell);
                PipeLineInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12058"), fontColumn, Element.ALIGN_CENTER));
                PipeLineInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12059"), fontColumn, Element.ALIGN_CENTER));
                PipeLineInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12060"), fontColumn, Element.ALIGN_CENTER));
                PipeLineInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12061"), fontColumn, Element.ALIGN_CENTER));

                NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12062"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
                NowCell.Rowspan = 2;

                PipeLineInfoTable.AddCell(NowCell);

                NowCell = NewPdfPCell(ePreferenceUnits.PipeDimensionUnitStr, fontColumn);
                NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
                PipeLineInfoTable.AddCell(NowCell);
                PipeLineInfoTable.AddCell(NowCell);
                PipeLineInfoTable.AddCell(NowCell);

                NowCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn);
                NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
                PipeLineInfoTable.AddCell(NowCell);

                // One six-cell row per LinePipe, in list order. The location cell is also centred
                // vertically.
                foreach (LinePipe LineInfo in dict.LinePipe)
                {
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.LOCATION, fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.Liquid, fontText, Element.ALIGN_CENTER));
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.GasLow, fontText, Element.ALIGN_CENTER));
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.GasHigh, fontText, Element.ALIGN_CENTER));
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.TotalLength, fontText, Element.ALIGN_CENTER));
                    PipeLineInfoTable.AddCell(NewPdfPCell(LineInfo.NELBOWS, fontText, Element.ALIGN_CENTER));
                }
                document.Add(PipeLineInfoTable);
                document.Add(NewParagraph(LanguageHelper.GetControlLanguage("W12063"), Element.ALIGN_LEFT, fontText));

                // The limit table is printed only when IsCheck is set. Each as cast yields null
                // when the object is not of the type PipeType names. The chosen WritePipingN
                // method then throws on its first property read, which ends this whole section in
                // the catch below, including the totals and branch tables.
                if (dict.IsCheck)
                {
                    switch (dict.PipeType)
                    {
                        case Pipetype.Piping:
                            Piping p = dict as Piping;
                            WritePiping1Page(document, p);
                            break;
                        case Pipetype.Piping2:
                            Piping2 p2 = dict as Piping2;
                            WritePiping2Page(document, p2);
                            break;
                        case Pipetype.Piping3:
                            Piping3 p3 = dict as Piping3;
                            WritePiping3Page(document, p3);
                            break;
                        case Pipetype.Piping4:
                            Piping4 p4 = dict as Piping4;
                            WritePiping4Page(document, p4);
                            break;
                        // Any other PipeType value prints no limit table, and the section
                        // continues with the totals.
                        default:
                            break;
                    }
                }
                // Blank paragraphs surround the pipe totals table that AddPipInfoTable builds from
                // TotalPiping.
                document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
                AddPipInfoTable(document, dict.TotalPiping);
                document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));

                strSubTitle = string.Format("{0}.{1} ", Title, iSubTitle);
                iSubTitle++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12019"), Element.ALIGN_LEFT, fontTxt2));
                // Branch table of 112 + 56 = 168 points. Each Branch entry adds its string key and
                // its int count converted to text.
                PdfPTable ProjectPipingDiameterBranch = NewPdfPTable(2, new float[] { iCol * 2, iCol }, Element.ALIGN_LEFT);
                ProjectPipingDiameterBranch.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn));
                ProjectPipingDiameterBranch.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12014"), fontColumn));

                foreach (KeyValuePair<string, int> keyVal in dict.Branch)
                {
                    ProjectPipingDiameterBranch.AddCell(NewPdfPCell(keyVal.Key, fontText));//室内机型号
                    ProjectPipingDiameterBranch.AddCell(NewPdfPCell(keyVal.Value.ToString(), fontText));//分歧
                }
                document.Add(ProjectPipingDiameterBranch);
            }
            catch (Exception ex)
            {
                // A failure skips whatever remains of this system's piping section.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出SPEC表
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="ACSystem">系统对象</param>
        /// <param name="Title">标题序号</param>
        private static void WriteSPECPage(Document document, ACSystem ACSystem, int Title)
        {
            try
            {

                document.NewPage();//新建一页
                string strSubTitle = string.Empty;
                int iSubTitle = 1;
                // iSubTitle and iSubTitleEx build three-level numbers. Both are set again before
                // use, so the electrical headings read Title.2.1 to Title.2.4.
                int iSubTitleEx = 1;
                PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;                
                SPEC dict = ACSystem.Spec;

                // The heading and anchor name use the literal suffix "-SPEC" instead of a
                // localized key.
                Anchor target = new Anchor(Title.ToString() + " " + ACSystem.System_Name + "-SPEC", fontTxt1);
                target.Name = Title.ToString() + " " + ACSystem.System_Name + "-SPEC";
                document.Add(target);

                // Base unit 37. The refrigerant table is 74 + 111 = 185 points, and each of the
                // three electrical tables sums to 12 units, which is 444 points.
                int iCol = 37;
                //推荐冷媒量
                document.Add(NewParagraph(Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12068"), Element.ALIGN_LEFT, fontTxt2));

                PdfPTable ProjectRefrigerantTable = NewPdfPTable(2, new float[] { iCol * 2, iCol * 3 }, Element.ALIGN_LEFT);

                ProjectRefrigerantTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12032"), fontColumn));
                ProjectRefrigerantTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W13041"), fontColumn));

                ProjectRefrigerantTable.AddCell(NewPdfPCell(dict.Refrigerant, fontText));
                // The charging amount is concatenated directly with the preferred weight unit,
                // with no space between them.
                ProjectRefrigerantTable.AddCell(NewPdfPCell(dict.d_RefrigerantChargingAmount + ePreferenceUnits.WeightUnitStr, fontText));
                document.Add(ProjectRefrigerantTable);

                document.Add(NewParagraph(Title.ToString() + ".2 " + LanguageHelper.GetControlLanguage("W12069"), Element.ALIGN_LEFT, fontTxt2));

                //ODU
                iSubTitle = 2;
                iSubTitleEx = 1;

                strSubTitle = string.Format("{0}.{1}.{2} ", Title.ToString(), iSubTitle.ToString(), iSubTitleEx.ToString());
                iSubTitleEx++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12070"), Element.ALIGN_LEFT, fontTxt3));

                // Four columns: ID, W80004, W12071 and W12072. Each OdusElectric item adds one
                // four-cell row.
                PdfPTable SystemODUPowerInfoTable = NewPdfPTable(4, new float[] { iCol * 2, iCol * 3, iCol * 3, iCol * 4 }, Element.ALIGN_LEFT);
                SystemODUPowerInfoTable.AddCell(NewPdfPCell("ID", fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemODUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W80004"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemODUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12071"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemODUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12072"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));

                foreach (ElectricCollocate item in dict.OdusElectric)
                {
                    SystemODUPowerInfoTable.AddCell(NewPdfPCell(item.ID, fontText, Element.ALIGN_CENTER));
                    SystemODUPowerInfoTable.AddCell(NewPdfPCell(item.ModelName, fontText, Element.ALIGN_CENTER));
                    SystemODUPowerInfoTable.AddCell(NewPdfPCell(item.Breaker, fontText, Element.ALIGN_CENTER));
                    SystemODUPowerInfoTable.AddCell(NewPdfPCell(item.Wiresectioncores, fontText, Element.ALIGN_CENTER));
                }
                document.Add(SystemODUPowerInfoTable);

                //室内机
                strSubTitle = string.Format("{0}.{1}.{2} ", Title.ToString(), iSubTitle.ToString(), iSubTitleEx.ToString());
                iSubTitleEx++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12073"), Element.ALIGN_LEFT, fontTxt3));

                // Three-column table filled from dict.OdusUnits. Each row holds ModelName, Breaker
                // and Wiresectioncores, with no ID column.
                PdfPTable SystemIDUPowerInfoTable = NewPdfPTable(3, new float[] { iCol * 5, iCol * 3, iCol * 4 }, Element.ALIGN_LEFT);
                SystemIDUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W80004"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12071"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12072"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));

                foreach (ElectricCollocate item in dict.OdusUnits)
                {
                    SystemIDUPowerInfoTable.AddCell(NewPdfPCell(item.ModelName, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable.AddCell(NewPdfPCell(item.Breaker, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable.AddCell(NewPdfPCell(item.Wiresectioncores, fontText, Element.ALIGN_CENTER));
                }
                document.Add(SystemIDUPowerInfoTable);


                strSubTitle = string.Format("{0}.{1}.{2} ", Title.ToString(), iSubTitle.ToString(), iSubTitleEx.ToString());
                iSubTitleEx++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12119"), Element.ALIGN_LEFT, fontTxt3));
                // Five columns ending in a Phase column, with one row per IdusUnits item.
                PdfPTable SystemIDUPowerInfoTable_IDU = NewPdfPTable(5, new float[] { iCol * 2, iCol * 3, iCol * 2, iCol * 3, iCol * 2 }, Element.ALIGN_LEFT);
                SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell("ID", fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W50015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12071"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12072"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12075"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));

                foreach (ElectricCollocate item in dict.IdusUnits)
                {
                    SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(item.ID, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(item.ModelName, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(item.Breaker, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(item.Wiresectioncores, fontText, Element.ALIGN_CENTER));
                    SystemIDUPowerInfoTable_IDU.AddCell(NewPdfPCell(item.Phase, fontText, Element.ALIGN_CENTER));
                }
                document.Add(SystemIDUPowerInfoTable_IDU);

                //计算里面的 拉边长度
                strSubTitle = string.Format("{0}.{1}.{2} ", Title.ToString(), iSubTitle.ToString(), iSubTitleEx.ToString());
                iSubTitleEx++;
                document.Add(NewParagraph(strSubTitle + LanguageHelper.GetControlLanguage("W12127"), Element.ALIGN_LEFT, fontTxt3));
                // Fixed 120 + 50 point table listing WringUnits with the length unit appended, in
                // the same form as the project-level wringLength table.
                PdfPTable ProjectPipingTotalTable = NewPdfPTable(2, new float[] { 120, 50 }, Element.ALIGN_LEFT);
                ProjectPipingTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12125"), fontColumn));
                ProjectPipingTotalTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12126"), fontColumn));
                foreach (var wringLengthItem in dict.WringUnits)
                {
                    ProjectPipingTotalTable.AddCell(NewPdfPCell(wringLengthItem.Key, fontText));//管径
                    ProjectPipingTotalTable.AddCell(NewPdfPCell(wringLengthItem.Value.ToString() + ePreferenceUnits.LengthUnitStr, fontText));//计算长度
                }
                document.Add(ProjectPipingTotalTable);

                // The W12132 text closes the section, as it follows the length table in the
                // project proposal.
                document.Add(NewParagraph(LanguageHelper.GetControlLanguage("W12132"), Element.ALIGN_LEFT, fontText));
            }
            catch (Exception ex)
            {
                // A failure skips the rest of this system's SPEC section.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// 输出 管路 常规类型
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Piping"></param>
        private static void WritePiping1Page(Document document, Piping Piping)
        {
            // This method has no try block. Any exception, such as a null Piping from the cast in
            // WritePipingPage, propagates to that method's catch.
            PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            // Widths 168, 112, 84 and 84 make 448 points. Columns one and two hold labels, and
            // columns three and four hold the pair of values headed by W12077 and W12078.
            int iCol = 56;
            document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
            PdfPTable NumberTable = NewPdfPTable(4, new float[] { (iCol) * 3, iCol * 2, iCol + 28, iCol + 28 }, Element.ALIGN_LEFT);
            // The top-left cell spans two rows and two columns. Row one therefore holds it plus
            // two headers, and row two holds only the two length unit cells in columns three and
            // four.
            PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12076"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12077"), fontColumn, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn, Element.ALIGN_CENTER));
            NowCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn);
            NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NowCell);

            // Body rows take one of two shapes. Either a single label spans columns one and two,
            // or a two-row label in column one has a sub-label per row in column two. Either way,
            // each row ends with two values.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12079"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.TotalPipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.TotalLenth, fontText, Element.ALIGN_CENTER));

            // In this two-row group, column one is occupied in the next row, so W12081 and its two
            // values complete that row.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12080"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_ActualLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_T, fontText, Element.ALIGN_CENTER));

            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12081"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_EquivalentLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_F, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12082"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.Idus_PipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxLenth_M, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12083"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.FirstBranch_IdusPipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxLenth_H, fontText, Element.ALIGN_CENTER));

            // Same two-row shape for the W12084 group: W12085 and W12086 sub-labels, each with its
            // own pair of values.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12084"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12085"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Odus_Idus_Upper, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Up, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12086"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Odus_Idus_Lower, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Down, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12087"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.Idus_Gap, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.idusFallHeight, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12088"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.MainPipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FirstBranchLength, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12089"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.Idus_BranchPipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.dMaxLengthBetweenIdacAndBranch, fontText, Element.ALIGN_CENTER));

            // A closing note spans all four columns. For PipingSysType.HP_C_2 it is W12090 alone;
            // for any other type, W12201 to W12205 follow, one per line.
            string TextColumn = LanguageHelper.GetControlLanguage("W12090");
            if (Piping.PipeSysType != PipingSysType.HP_C_2)
            {
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12201");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12202");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12203");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12204");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12205");
            }

            NowCell = NewPdfPCell(TextColumn, fontColumn);
            NowCell.Colspan = 4;
            NumberTable.AddCell(NowCell);

            document.Add(NumberTable);
        }
        /// <summary>
        /// 输出 管路 常规类型
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Piping"></param>
        private static void WritePiping2Page(Document document, Piping2 Piping)
        {
            // Same header, row shapes and closing note as WritePiping1Page, filled with a
            // Piping2's values. This method also has no try block.
            PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            int iCol = 56;
            document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
            PdfPTable NumberTable = NewPdfPTable(4, new float[] { (iCol) * 3, iCol * 2, iCol + 28, iCol + 28 }, Element.ALIGN_LEFT);
            PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12076"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12077"), fontColumn, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn, Element.ALIGN_CENTER));
            NowCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn);
            NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NowCell);

            // The first body row uses W12091 and iTlength_str, where the first layout uses W12079
            // and TotalPipeLength.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12091"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.iTlength_str, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.TotalLenth, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12080"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_ActualLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_T, fontText, Element.ALIGN_CENTER));

            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12081"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_EquivalentLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_F, fontText, Element.ALIGN_CENTER));

            // Five single-label rows, W12092 to W12096, each pair a Piping2 value with its
            // counterpart field before the two-row W12097 group.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12092"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_Odus_Translator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.dFirstLength, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12093"), fontColumn);
            NowCell.Colspan = 2;

            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Odus_Translator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FallHOdusToTranOrGen, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12094"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_Translator_waterTank, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.WaterTankLength, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12095"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Translator_waterTank, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FallHTranOrGenToWtank, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12096"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.firtBrach_LastIdus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.LenFmFirstBrchToIdus, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12097"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12085"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Up, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12086"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Down_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Down, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12098"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Idus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.idusFallHeight, fontText, Element.ALIGN_CENTER));

            // The note text follows the same HP_C_2 rule as the other limit tables.
            string TextColumn = LanguageHelper.GetControlLanguage("W12090");
            if (Piping.PipeSysType != PipingSysType.HP_C_2)
            {
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12201");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12202");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12203");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12204");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12205");
            }

            NowCell = NewPdfPCell(TextColumn, fontColumn);

            NowCell.Colspan = 4;
            NumberTable.AddCell(NowCell);

            document.Add(NumberTable);
        }
        /// <summary>
        /// 输出 管路 常规类型
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Piping"></param>
        private static void WritePiping3Page(Document document, Piping3 Piping)
        {
            // Layout for a Piping3, with the same shapes as the other limit tables. Its second
            // sub-label in the W12080 group is W12099 instead of W12081.
            PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int iCol = 56;
            document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
            PdfPTable NumberTable = NewPdfPTable(4, new float[] { (iCol) * 3, iCol * 2, iCol + 28, iCol + 28 }, Element.ALIGN_LEFT);
            PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12076"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12077"), fontColumn, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn, Element.ALIGN_CENTER));
            NowCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn);
            NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NowCell);

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12091"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.iTlength_str, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.TotalLenth, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12080"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_ActualLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_T, fontText, Element.ALIGN_CENTER));

            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12099"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_EquivalentLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_F, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12100"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.firtBrach_LastIdus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.LenFmFirstBrchToIdus, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12097"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12085"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Up, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12086"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Down_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Down, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12098"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Idus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.idusFallHeight, fontText, Element.ALIGN_CENTER));

            // The last five single-label rows, W12101 to W12105, each pair a Piping3 value with
            // its counterpart field.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12101"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Odus_Generator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FallHOdusToTranOrGen, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12102"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Generator_waterTank, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FallHTranOrGenToWtank, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12103"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_Odus_Generator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.LenFmOdusToGenor, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12104"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_Generator_waterTank, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.WaterTankLength, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12105"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_fistBrch_Generator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.LenFrmGatorToFstBrnch, fontText, Element.ALIGN_CENTER));

            // The note text follows the same HP_C_2 rule as the other limit tables.
            string TextColumn = LanguageHelper.GetControlLanguage("W12090");
            if (Piping.PipeSysType != PipingSysType.HP_C_2)
            {
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12201");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12202");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12203");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12204");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12205");
            }

            NowCell = NewPdfPCell(TextColumn, fontColumn);

            NowCell.Colspan = 4;
            NumberTable.AddCell(NowCell);

            document.Add(NumberTable);
        }
        /// <summary>
        /// 输出 管路 常规类型
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Piping"></param>
        private static void WritePiping4Page(Document document, Piping4 Piping)
        {
            // Layout for a Piping4. It reuses keys of the first layout (W12079, W12082, W12083,
            // W12088, W12089) but fills them from Piping4 fields, and it adds rows W12106 to
            // W12110 plus W12104.
            PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int iCol = 56;
            document.Add(NewParagraph("\n", Element.ALIGN_CENTER, fontText));
            PdfPTable NumberTable = NewPdfPTable(4, new float[] { (iCol) * 3, iCol * 2, iCol + 28, iCol + 28 }, Element.ALIGN_LEFT);
            PdfPCell NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12076"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12077"), fontColumn, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn, Element.ALIGN_CENTER));
            NowCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn);
            NowCell.HorizontalAlignment = Element.ALIGN_CENTER;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NowCell);

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12079"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.iTlength_str, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.TotalLenth, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12080"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12078"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_ActualLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_T, fontText, Element.ALIGN_CENTER));

            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12081"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.Ouds_Idus_EquivalentLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxOdusToidus_F, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12082"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_farIdus_CloseIdus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.IdusLengthGap, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12083"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_firtBrach_LastIdus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.LenFmFirstBrchToIdus, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12106"), fontColumn, Element.ALIGN_LEFT, Element.ALIGN_MIDDLE);
            NowCell.Rowspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12085"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Up, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12086"), fontColumn));
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Down_Idus_Odus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxFallHeight_Down, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12107"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Odus_Generator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.FallHOdusToTranOrGen, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12108"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.fallHei_Up_Idus_Idus, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.idusFallHeight, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12088"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_first, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.dFirstLength, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12089"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_idus_closeBranch, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.dMaxLengthBetweenIdacAndBranch, fontText, Element.ALIGN_CENTER));

            // Rows W12109 and W12110 appear only in this layout.
            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12109"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.lenRefrigt_Odus_Generator, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.MaxRefrigtOdusToGen_HWat, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12110"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.AllGeneratorPipeLength, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.AllGeneratorLen, fontText, Element.ALIGN_CENTER));

            NowCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12104"), fontColumn);
            NowCell.Colspan = 2;
            NumberTable.AddCell(NowCell);
            NumberTable.AddCell(NewPdfPCell(Piping.len_Generator_waterTank, fontText, Element.ALIGN_CENTER));
            NumberTable.AddCell(NewPdfPCell(Piping.WaterTankLength, fontText, Element.ALIGN_CENTER));

            // The note text follows the same HP_C_2 rule as the other limit tables.
            string TextColumn = LanguageHelper.GetControlLanguage("W12090");
            if (Piping.PipeSysType != PipingSysType.HP_C_2)
            {
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12201");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12202");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12203");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12204");
                TextColumn += "\n" + LanguageHelper.GetControlLanguage("W12205");
            }

            NowCell = NewPdfPCell(TextColumn, fontColumn);
            NowCell.Colspan = 4;
            NumberTable.AddCell(NowCell);

            document.Add(NumberTable);
        }
        /// <summary>
        /// 输出图纸
        /// </summary>
        /// <param name="document">文档对象</param>
        /// <param name="system">系统对象</param>
        /// <param name="iTitle">标题序号</param>
        private static void WriteDiagramPage(Document document, ACSystem system, int iTitle)
        {
            try
            {

                document.NewPage();//新建一页
                // The diagram section spans two pages: the piping diagram under iTitle.1 and,
                // after a forced page break, the wiring diagram under iTitle.2.
                Anchor target = new Anchor(iTitle.ToString() + " " + system.System_Name + "-Diagram", fontTxt1);
                target.Name = iTitle.ToString() + " " + system.System_Name + "-Diagram";
                document.Add(target);

                document.Add(NewParagraph("", Element.ALIGN_CENTER, fontText));

                //配管图
                int iTempTitle = 1;
                // SubTitle already ends in a space and another space is added, so iTitle 7 and
                // system "A" give "7.1  A-Piping Diagram" with two spaces.
                string SubTitle = string.Format("{0}.{1} ", iTitle, iTempTitle);
                target = new Anchor(SubTitle.ToString() + " " + system.System_Name + "-Piping Diagram", fontTxt2);
                target.Name = SubTitle.ToString() + " " + system.System_Name + "-Piping Diagram";
                document.Add(target);

                document.Add(NewParagraph("", Element.ALIGN_CENTER, fontText));
                //配管图
                var pipeDiagramPath = system.Pipe.PipeDiagramFilePath;
                // File.Exists returns false for a null path or an absent file. In that case the
                // subsection shows only its heading, and the page break below still happens.
                if (File.Exists(pipeDiagramPath))
                {
                    AddDocumentImage(document, pipeDiagramPath, Element.ALIGN_CENTER);
                }
                //换页
                document.NewPage();
                iTempTitle++;
                SubTitle = string.Format("{0}.{1} ", iTitle, iTempTitle);
                //接线图
                target = new Anchor(SubTitle.ToString() + " " + system.System_Name + "-Wiring Diagram", fontTxt2);
                target.Name = SubTitle.ToString() + " " + system.System_Name + "-Wiring Diagram";
                document.Add(target);

                document.Add(NewParagraph("", Element.ALIGN_CENTER, fontText));
                //接线图
                var wiringDiagramPath = system.WringDiagramFilePath;
                // The wiring path is read from the system itself, while the piping path comes from
                // system.Pipe. A null Pipe therefore throws before either diagram and before the
                // page break.
                if (File.Exists(wiringDiagramPath))
                {
                    AddDocumentImage(document, wiringDiagramPath, Element.ALIGN_CENTER);
                }
            }
            catch (Exception ex)
            {

                // A failure here ends the last section for this system. The loop in
                // WritePDFDocment moves on to the next system.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

        }
        #endregion

        #region 一些公共外部调用
        /// <summary>
        /// 创建iText的段落
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="iAlignment"></param>
        /// <param name="fFont"></param>
        /// <returns></returns>
        private static Paragraph NewParagraph(string strText, int iAlignment, Font fFont)
        {
            // Every paragraph gets 5 points of space before and after. SetLeading(1, 2) means 1
            // fixed point plus twice the font size, so lines in fontText at 11 points are 23
            // points apart.
            Paragraph iText_Paragraph = new Paragraph(strText, fFont);
            iText_Paragraph.Alignment = iAlignment;
            iText_Paragraph.SpacingBefore = 5;
            iText_Paragraph.SpacingAfter = 5;
            iText_Paragraph.SetLeading(1, 2);
            return iText_Paragraph;
        }
        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="document"></param>
        /// <param name="strImageName"></param>
        /// <param name="iAlignment"></param>
        private static void AddDocumentImage(Document document, string strImageName, int iAlignment)
        {
            // Image.GetInstance loads the image from the path. An unreadable or absent file throws
            // to the calling section's catch.
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(strImageName);
            img.Alignment = iAlignment;

            // The image is scaled down to fit 450 x 700 points and never scaled up. ScalePercent
            // takes a percentage, so 45000 / Width percent makes the width exactly 450, and 70000
            // / Height percent makes the height exactly 700. For example, a 900 x 600 image gets
            // 50 percent and becomes 450 x 300.
            if (img.Width > m_ImgMaxWidth)
            {
                if (img.Height > m_ImgMaxHeight)
                {
                    float iScale1 = 70000f / img.Height;
                    float iScale2 = 45000f / img.Width;
                    // When both sides are too large, the smaller percentage satisfies both limits.
                    // A 1000 x 1400 image gets 45 against 50, so 45 wins and the image becomes 450
                    // x 630. On a tie, either percentage gives the same size.
                    if (iScale1 > iScale2)
                    {
                        img.ScalePercent(iScale2);
                    }
                    else
                    {
                        img.ScalePercent(iScale1);
                    }
                }
                else
                {
                    img.ScalePercent(45000f / img.Width);
                }
            }
            else
            {
                // Only the height is too large here. A 300 x 1400 image gets 50 percent and
                // becomes 150 x 700.
                if (img.Height > m_ImgMaxHeight)
                {
                    img.ScalePercent(70000f / img.Height);
                }
            }

            document.Add(img);
            // After each image is added, a full collection is forced, pending finalizers are
            // awaited and a second collection follows.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="iColumnCount"></param>
        /// <param name="widthSetting"></param>
        /// <param name="iAlignment"></param>
        /// <returns></returns>
        private static PdfPTable NewPdfPTable(int iColumnCount, float[] widthSetting, int iAlignment)
        {           
            // The widths are summed into a total, and then SetTotalWidth with the array sets each
            // column's absolute width. LockedWidth makes iText use these point widths instead of a
            // percentage of the page. iColumnCount must equal the array length, or SetTotalWidth
            // throws. For example, widths 120 and 200 give a 320-point table.
            float iTotalWidth = 0;
            foreach(float width in widthSetting)
            {
                iTotalWidth += width;
            }
            PdfPTable pdfTable = new PdfPTable(iColumnCount);
            pdfTable.HorizontalAlignment = iAlignment;
            pdfTable.TotalWidth = iTotalWidth;
            pdfTable.SetTotalWidth(widthSetting);
            pdfTable.LockedWidth = true;
            return pdfTable;
        }
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="fFont"></param>
        /// <param name="iHAlignment"></param>
        /// <param name="iValignment"></param>
        /// <param name="iBorder"></param>
        /// <returns></returns>
        private static PdfPCell NewPdfPCell(string strText, Font fFont = null, int iHAlignment = Element.ALIGN_LEFT, int iValignment = Element.ALIGN_CENTER, int iBorder = -1)
        {
            // A null font falls back to fontText, which ExportPdfFile must already have set.
            if (fFont == null)
            {
                fFont = fontText;
            }
            PdfPCell pdfCell = new PdfPCell(new Phrase(strText, fFont));
            // strText must be non-null, because Contains is called on it. Text containing an
            // underscore gets 5 points of bottom padding.
            if (strText.Contains("_"))
            {
                pdfCell.PaddingBottom = 5f;
            }
            // -1 means the cell keeps iText's default border. Any other value replaces the border
            // setting.
            if (iBorder != -1)
            {
                pdfCell.Border = iBorder;
            }
            pdfCell.HorizontalAlignment = iHAlignment;
            pdfCell.VerticalAlignment = iValignment;
            return pdfCell;
        }
        /// <summary>
        /// 添加方案基本信息表格
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Info"></param>
        /// <param name="TotalName"></param>
        /// <param name="fFont"></param>
        private static void AddNewProposalBasicInfoTable(Document document, List<ProposalBasicInfo> Info, string TotalName, Font fFont)
        {
            // An empty list produces nothing at all, not even its heading, and a null list throws
            // to the caller's catch. The heading TotalName is printed as a left-aligned fontTxt2
            // paragraph.
            if (Info.Count > 0)
            {
                // Base 45 gives widths of 45, 105, 165, 45, 45 and 45, which make 450 points.
                int iCol1 = 45;
                document.Add(NewParagraph(TotalName, Element.ALIGN_LEFT, fontTxt2));
                //添加数据表格
                PdfPTable ProjectProposalInfoTable = NewPdfPTable(6, new float[] { iCol1, iCol1*2+15, iCol1*4-15, iCol1, iCol1, iCol1 }, Element.ALIGN_LEFT);
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("M50000"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12015"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12016"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12014"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12017"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                ProjectProposalInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12018"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                // The first column shows a row index counting from 1 in list order. Counts is
                // converted with ToString, and both price fields are shown as given.
                int index = 1;
                foreach (ProposalBasicInfo infoItem in Info)
                {
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(index.ToString(), fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(infoItem.Model, fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(infoItem.Describe, fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(infoItem.Counts.ToString(), fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(infoItem.Price, fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    ProjectProposalInfoTable.AddCell(NewPdfPCell(infoItem.TotalPrice, fontText, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE));
                    index++;
                }
                document.Add(ProjectProposalInfoTable);
            }
        }
        /// <summary>
        /// 添加管路信息表格
        /// </summary>
        /// <param name="document"></param>
        /// <param name="Info"></param>
        private static void AddPipInfoTable(Document document, List<TotalPipe> Info)
        {
            // Four columns of 90 points and a last one of 88 make 448 points.
            int iCol1 = 90;
            PreferenceUnits ePreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            //添加数据表格
            PdfPTable proposalPipInfoTable = NewPdfPTable(5, new float[] { iCol1, iCol1, iCol1, iCol1, iCol1 - 2 }, Element.ALIGN_LEFT);
            // Two header rows over five columns. W12062 and W12067 span both rows in columns three
            // and five, so row two's three unit cells (pipe dimension, length, pipe dimension)
            // land in columns one, two and four.
            proposalPipInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12064"), fontColumn, Element.ALIGN_CENTER));
            proposalPipInfoTable.AddCell(NewPdfPCell(LanguageHelper.GetControlLanguage("W12065"), fontColumn, Element.ALIGN_CENTER));

            PdfPCell tableFallCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12062"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            tableFallCell.Rowspan = 2;
            proposalPipInfoTable.AddCell(tableFallCell);

            tableFallCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12066"), fontColumn, Element.ALIGN_CENTER);
            proposalPipInfoTable.AddCell(tableFallCell);
            tableFallCell = NewPdfPCell(LanguageHelper.GetControlLanguage("W12067"), fontColumn, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
            tableFallCell.Rowspan = 2;
            proposalPipInfoTable.AddCell(tableFallCell);

            tableFallCell = NewPdfPCell(ePreferenceUnits.PipeDimensionUnitStr, fontColumn, Element.ALIGN_CENTER);
            proposalPipInfoTable.AddCell(tableFallCell);
            tableFallCell = NewPdfPCell(ePreferenceUnits.LengthUnitStr, fontColumn, Element.ALIGN_CENTER);
            proposalPipInfoTable.AddCell(tableFallCell);
            tableFallCell = NewPdfPCell(ePreferenceUnits.PipeDimensionUnitStr, fontColumn, Element.ALIGN_CENTER);
            proposalPipInfoTable.AddCell(tableFallCell);


            // One five-cell row per TotalPipe. The header rows above are written even when Info is
            // empty, and a null Info throws at this loop.
            foreach (TotalPipe infoItem in Info)
            {
                proposalPipInfoTable.AddCell(NewPdfPCell(infoItem.PipediaCol, fontText, Element.ALIGN_CENTER));
                proposalPipInfoTable.AddCell(NewPdfPCell(infoItem.Length, fontText, Element.ALIGN_CENTER));
                proposalPipInfoTable.AddCell(NewPdfPCell(infoItem.Elbows, fontText, Element.ALIGN_CENTER));
                proposalPipInfoTable.AddCell(NewPdfPCell(infoItem.Thickness, fontText, Element.ALIGN_CENTER));
                proposalPipInfoTable.AddCell(NewPdfPCell(infoItem.PipingType, fontText, Element.ALIGN_CENTER));
            }

            document.Add(proposalPipInfoTable);
        }
        #endregion
        /// <summary>
        /// 页面事件处理
        /// </summary>
        public class HeaderAndFooterEvent : PdfPageEventHelper
        {
            /// <summary>
            /// Stores the watermark text and the base font that OnEndPage sets on the direct
            /// content. The page-text and watermark fonts are created per instance by the field
            /// initializers below.
            /// </summary>
            public HeaderAndFooterEvent(string watermaskText, BaseFont watermaskTextFont)
            {
                m_WatermaskText = watermaskText;
                m_WatermaskTextFont = watermaskTextFont;
            }
            #region Fields
            private string m_WatermaskText;
            private BaseFont m_WatermaskTextFont;
            #endregion

            /// <summary>
            /// Static state that WritePDFDocment sets before content is added. tpl is the shared
            /// page-count template, and PAGE_NUMBER enables both stamping and page counting. Both
            /// stay set after an export, and the next export replaces tpl.
            /// </summary>
            public static PdfTemplate tpl = null;
            public static bool PAGE_NUMBER = false;
            #region handlers
            /// <summary>
            /// Both fonts ask for eFontType.黑体 whatever the report language. When that family is
            /// not registered, BaseFontAndSize falls back to the system default font.
            /// </summary>
            private Font font10 = BaseFontAndSize(eFontType.黑体, 10, Font.NORMAL, BaseColor.Black);
            private Font font30 = BaseFontAndSize(eFontType.黑体, 30, Font.NORMAL, BaseColor.Black);

            /// <summary>
            /// Runs as each page is finished. It draws the company logo near the top-left corner,
            /// the localized page text and the shared template at the bottom right, and the
            /// watermark across the page centre.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                if (PAGE_NUMBER)
                {
                    // The logo is loaded again from the startup folder on every page. If the file
                    // is absent, the exception leaves the page event and reaches whichever
                    // document call ended the page.
                    string strLogo = System.Windows.Forms.Application.StartupPath + "\\Resourse\\Image\\Brand\\CompanyLogo.jpg";
                    Image imageCompanyLogoPath = iTextSharp.text.Image.GetInstance(strLogo);                                        
                    // The -15 and -15 offsets move the logo image left and down from the point it
                    // is drawn at.
                    Chunk logo = new Chunk(imageCompanyLogoPath, -15, -15);                    
                    Phrase companyTitle = new Phrase(logo);                                        
                    Phrase empty = new Phrase("", font10);
                    // The localized W12111 text is used as a format string, with the current page
                    // number as {0}.
                    Phrase pageMessage = new Phrase(string.Format(LanguageHelper.GetControlLanguage("W12111"), writer.PageNumber), font10);
                    PdfContentByte cb = writer.DirectContent;
                    cb.SetFontAndSize(m_WatermaskTextFont, 50);

                    // With A4 and 50-point margins, Right is 545 and Bottom is 50. The template
                    // therefore sits at x 541, y 20, and the page text is centred at x 520, y 20,
                    // just left of it. The template stays empty until OnCloseDocument writes the
                    // total into it.
                    cb.AddTemplate(tpl, document.Right - 54 + document.LeftMargin, document.Bottom - 30);
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_CENTER, pageMessage, document.Right - 75 + document.LeftMargin, document.Bottom - 30, 0);
                    // SaveState and RestoreState enclose the logo, spacer and watermark drawing,
                    // so graphics state changed while drawing them does not carry over to later
                    // content.
                    cb.SaveState();
                    // The logo is centred at x 90 (Left 50 + LeftMargin 50 - 10) and y 817 (Top
                    // 792 + TopMargin 50 - 25), inside the top margin.
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_CENTER, companyTitle, document.Left + document.LeftMargin-10, document.Top + document.TopMargin-25, 0);
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_CENTER, empty, document.Left + 35 + document.LeftMargin, document.Top + document.TopMargin-35, 0);
                    
                    Phrase p = new Phrase(m_WatermaskText, font30);
                    // On A4 the page centre is 297.5, 421. The text is centred there and rotated
                    // 45 degrees.
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_CENTER, p, document.PageSize.Width / 2, document.PageSize.Height / 2, 45);
                    cb.RestoreState();
                    base.OnEndPage(writer, document);
                }
            }

            /// <summary>
            /// When stamping is enabled, copies the number of the page being started into the
            /// writer's PageCount.
            /// </summary>
            public override void OnStartPage(PdfWriter writer, Document document)
            {
                if (PAGE_NUMBER)
                {
                    writer.PageCount = writer.PageNumber;
                }
            }

            /// <summary>
            /// Runs once as the document closes. It writes the writer's page number at that moment
            /// into tpl in a 10-point font from SIMYOU.TTF, and because every page refers to the
            /// same template, every footer shows that number. It runs whether or not PAGE_NUMBER is
            /// set, reads tpl, and loads the font from the fixed Windows path whatever the report
            /// language.
            /// </summary>
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                BaseFont bf = BaseFont.CreateFont("c:\\windows\\fonts\\SIMYOU.TTF", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);                

                tpl.BeginText();
                tpl.SetFontAndSize(bf, 10);
                tpl.ShowText(writer.PageNumber.ToString());
                tpl.EndText();
                tpl.ClosePath();
            }
            #endregion
            /// <summary>
            /// 基体参数
            /// </summary>
            /// <param name="font_name"></param>
            /// <param name="size"></param>
            /// <param name="style"></param>
            /// <param name="baseColor"></param>
            /// <returns></returns>
            public static Font BaseFontAndSize(eFontType font_name, int size, int style,BaseColor baseColor)
            {
                // Returns an iText Font for the requested family, size, style and color. When the
                // family is not found, it falls back to the system default font name.
                Font  _Font  = null;
                int iStyle;
                // Style values below -1 become Font.NORMAL. Values of -1 and above pass through
                // unchanged, so 0 is normal and 1 is bold.
                if (style < -1)
                {
                    iStyle = Font.NORMAL;
                }
                else
                {
                    iStyle = style;
                }

                // On every call, all font files in the Windows fonts directory are registered with
                // FontFactory before the lookup. The checks below compare against FontFactory's
                // registered names, which it keeps in lower case, so "arial" is tested in lower
                // case.
                iTextSharp.text.FontFactory.RegisterDirectory("c:/windows/fonts");

                switch (font_name)
                {
                    // The two Chinese families use Identity-H encoding, and Airal maps to "arial"
                    // with CP1252 encoding. None of these fonts are embedded.
                    case eFontType.黑体:
                        if (iTextSharp.text.FontFactory.RegisteredFonts.Contains("黑体"))
                        {                            
                            _Font = iTextSharp.text.FontFactory.GetFont("黑体", iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED, size, iStyle, baseColor);
                        }
                        break;

                    case eFontType.宋体:
                        if (iTextSharp.text.FontFactory.RegisteredFonts.Contains("宋体"))
                        {
                            _Font = iTextSharp.text.FontFactory.GetFont("宋体", iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED, size, iStyle, baseColor);
                        }
                        break;

                    case eFontType.Airal:
                        if (iTextSharp.text.FontFactory.RegisteredFonts.Contains("arial"))
                        {
                            _Font = iTextSharp.text.FontFactory.GetFont("arial", iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED, size, iStyle, baseColor);
                        }
                        break;

                    // 微软雅黑 tries the Chinese name first and then "microsoft yahei", without
                    // passing an encoding.
                    case eFontType.微软雅黑:
                        if (iTextSharp.text.FontFactory.RegisteredFonts.Contains("微软雅黑"))
                        {
                            _Font = iTextSharp.text.FontFactory.GetFont("微软雅黑", size, iStyle, baseColor);
                        }
                        else if (iTextSharp.text.FontFactory.RegisteredFonts.Contains("microsoft yahei"))
                        {
                            _Font = iTextSharp.text.FontFactory.GetFont("microsoft yahei", size, iStyle, baseColor);
                        }

                        break;

                    default:

                        break;
                }

                // Any family that is not found, including the default case, falls back to the name
                // of System.Drawing's default UI font, with the same size, style and color.
                if (_Font == null)
                {
                    string sDefaultFontName = System.Drawing.SystemFonts.DefaultFont.Name;
                    _Font = iTextSharp.text.FontFactory.GetFont(sDefaultFontName, size, iStyle, baseColor);
                }

                return _Font;
            }
        }
        #endregion
    }

}
