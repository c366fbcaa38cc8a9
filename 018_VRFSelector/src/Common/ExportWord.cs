/*
 * Builds a report as an Office Open XML word-processing document with NPOI, saves it under the
 * path and name held by a VmReport, and opens it in the user's default viewer. ExportWordFile
 * builds the path and calls WriteWordDocment. That method sets up the page, writes the cover and
 * project-wide proposal, then writes six numbered chapters for each AC system before saving the
 * document in one pass. Chapter numbers are carried through the writers as an int that the caller
 * bumps after each chapter. Cover errors are logged and swallowed, while proposal and save errors
 * are logged and rethrown up to ExportWordFile, which reports them to the user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;
using VRFCommon;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;
using System.Windows.Forms;
 

namespace VRFSelector.Common
{
    /// <summary>
    /// WORD导出类
    /// </summary>
    public partial class ExportWord
    {
        //最大插入图片的大小
        const int m_ImgMaxWidth = 600;
        /// <summary>
        /// Upper bounds for an inserted picture's width and height; no method in this part of the
        /// class reads them.
        /// </summary>
        const int m_ImgMaxHeight = 870;
        //字体相关
        private const int iFontSizeNormal = 18;
        /// <summary>
        /// Font sizes passed to the paragraph and cell helpers: Cover and Text are used for cover
        /// text, Title1 for chapter headings, Title for numbered section headings, and Normal for
        /// body text and table cells.
        /// </summary>
        private const int iFontSizeCover = 32;
        private const int iFontSizeText = 52;
        private const int iFontSizeTitle0 = 36;
        private const int iFontSizeTitle1 = 30;
        private const int iFontSizeTitle = 28;
        private const int iFontSizeT = 24;

        /// <summary>
        /// Paragraph spacing values, kept as strings because the paragraph helper takes spacing as
        /// a string: Space1 goes with chapter headings and Space2 with section headings.
        /// </summary>
        private const string Space1 = "480";
        private const string Space2 = "360";
        private const string Space3 = "240";
        /// <summary>
        /// 导出WORD文件
        /// </summary>
        /// <param name="ReportMessage"></param>
        /// <param name="Language"></param>
        public static void ExportWordFile(VmReport ReportMessage, string Language)
        {
            // The outer try has an empty catch, so anything thrown outside the inner handler (for
            // example while reading the view model's properties) is dropped without a log entry or
            // message.
            try
            {
                // All three values come from the view model; only ReportInfo is checked, so a null
                // name or path simply becomes an empty segment in the concatenation below.
                Report ReportInfo = ReportMessage.ReportInfo;
                string ReportName = ReportMessage.ReportName;
                string ReportPath = ReportMessage.ReportPath;
                // With no report data the export ends silently: no file is written and nothing is
                // shown to the user.
                if (ReportInfo == null)
                {
                    return;
                }
                //生成报告读取到生成文件

                try
                {
                    // The path is folder, backslash, name and the fixed ".doc" extension, e.g.
                    // "C:\Out" and "Proj" give "C:\Out\Proj.doc"; a trailing backslash on the
                    // folder would yield a doubled separator.
                    string reportPath = ReportPath + "\\" + ReportName + ".doc";
                    if (System.IO.File.Exists(reportPath))
                    {
                    }
                    // Any existing file at this path is replaced, because WriteWordDocment creates
                    // the file with File.Create. That method either returns true or throws, so
                    // reaching the body means the file was fully written.
                    if (ExportWord.WriteWordDocment(ReportInfo, reportPath))
                    {
                        // Process.Start on a document path opens it with the application
                        // registered for the extension; a failure here lands in the catch below
                        // like a write failure.
                        System.Diagnostics.Process.Start(reportPath);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from writing or opening the file are logged here and shown to the
                    // user. The outer catch then swallows anything left over, so this method never
                    // throws.
                    VRFHelper.Logger.Log(LogType.Error, ex.ToString());
                    MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="ReportInfo"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool WriteWordDocment(Report ReportInfo, string fileName)
        {

            // Exceptions are logged here and rethrown, so the caller's catch logs the same error
            // again and shows it in a message box.
            try
            {
                // The document is built entirely in memory; nothing touches the disk until the
                // Write call at the end.
                XWPFDocument M_docx = new XWPFDocument();//新建report文档。
                //创建文档大小和页面设置对象
                CT_SectPr m_SecPr = new CT_SectPr();
                // Sizes are in twentieths of a point (twips): 11906 x 16838 is A4 portrait, and
                // 1420 on each side is about 2.5 cm. That leaves 11906 - 2*1420 = 9066 twips of
                // text width, which the widest tables below (9000 twips of columns) fit within.
                m_SecPr.pgSz.w = 11906;// 纸张宽度
                m_SecPr.pgSz.h = 16838;//纸张高度
                m_SecPr.pgMar.left = 1420;//页边距内左侧宽度
                m_SecPr.pgMar.right = 1420;//页边距内右侧宽度
                m_SecPr.pgMar.bottom = 1420;//边距下边
                m_SecPr.pgMar.top = 1420;//页边距内上部高度
                // The section properties are attached to the body, so they cover the whole
                // document.
                M_docx.Document.body.sectPr = m_SecPr;
                // Running chapter number. The cover is unnumbered, the project proposal is chapter
                // 1, and each system takes six numbers, e.g. with two systems the first gets
                // chapters 2-7, the second 8-13, and Title ends at 14.
                int Title = 1;
                // Order of these calls is the order of content in the document, because every
                // writer appends to the end of the body.
                WriteCoverPage(M_docx, ReportInfo.Cover);
                WriteProjProposalPage(M_docx, ReportInfo.AllProposal, Title);
                Title++;
                // Each system's six chapters are written together before the next system starts,
                // so chapters are grouped by system rather than by topic.
                foreach (ACSystem systemitem in ReportInfo.ACSystem)
                {
                    WriteProposalPage(M_docx, systemitem, Title);
                    Title++;
                    WriteConditionPage(M_docx, systemitem, Title);
                    Title++;
                    WriteSystemPage(M_docx, systemitem, Title);
                    Title++;
                    WritePipingPage(M_docx, systemitem, Title);
                    Title++;
                    WriteSPECPage(M_docx, systemitem, Title);
                    Title++;
                    WriteDiagramPage(M_docx, systemitem, Title);
                    Title++;
                }
                //保存文件
                using (System.IO.FileStream fs = System.IO.File.Create(fileName))
                {
                    M_docx.Write(fs);
                }

                // Reached only after a successful save; the sole way to return false-like failure
                // is an exception.
                return true;
            }
            catch (System.Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }

        /// <summary>
        /// 填充封面
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="CoverInfo"></param>
        private static void WriteCoverPage(XWPFDocument m_Docx, CoverInfo CoverInfo)
        {
            // Errors are logged and swallowed, so a failing cover leaves whatever was already
            // appended and the rest of the report is still written.
            try
            {
                // The logo is read from a fixed folder under the application's startup directory;
                // the folder name is spelled as the code has it and must match the installed
                // files.
                string LogoPath = Application.StartupPath + "\\Resourse\\Image\\Brand\\SoftwareLogo_Big.png";
                // Eight empty paragraphs push the logo and title down from the top of the first
                // page.
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                AddDocumentImage(m_Docx, LogoPath, ST_Jc.center);
                // Report title text is looked up by language key and centred in the large cover
                // font.
                NewXWPFParagraph(m_Docx, LanguageHelper.GetControlLanguage("W12133"), iFontSizeText, true, "", ST_Jc.center);
                //创建表格
                XWPFTable protablelist = NewXWPFTable(m_Docx, 2, new int[] { 3000, 4000 }, ST_Jc.center);
                SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("W20002"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 0, 1, CoverInfo.ProjectName, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 1, 0, LanguageHelper.GetControlLanguage("W20003"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 1, 1, CoverInfo.Location, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 2, 0, LanguageHelper.GetControlLanguage("W12008"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 2, 1, CoverInfo.Designer, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 3, 0, LanguageHelper.GetControlLanguage("W20005"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 3, 1, CoverInfo.ContractNo, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 4, 0, LanguageHelper.GetControlLanguage("W12009"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 4, 1, CoverInfo.DesignTime, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 5, 0, LanguageHelper.GetControlLanguage("W12010"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 5, 1, CoverInfo.From, iFontSizeNormal, false, "4000");
                SetTableCellTextForWidth(protablelist, 6, 0, LanguageHelper.GetControlLanguage("W12011"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(protablelist, 6, 1, CoverInfo.Remark, iFontSizeNormal, false, "4000");
                // A bold centred line from the cover's reliefState goes below the table, closing
                // the cover.
                NewXWPFParagraph(m_Docx, CoverInfo.reliefState, iFontSizeNormal, true, "", ST_Jc.center);
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }


        }
        /// <summary>
        /// 项目方案
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="Proposal"></param>
        private static void WriteProjProposalPage(XWPFDocument m_Docx, Proposal Proposal, int Title)
        {
            // Errors are logged and rethrown, so a failure here stops the whole export rather than
            // leaving a partial proposal.
            try
            {
                // Subsection counter, bumped only when a section is actually written, so numbers
                // stay contiguous: if the first category is empty and the second is not, the
                // second becomes "1.1", not "1.2".
                int chapterIndex = 1;
                string title = string.Empty;
                // Unit labels for pipe dimension, length and weight come from the global
                // preference model and are appended to headers and values below.
                PreferenceUnits Units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                // Paragraph holding a newline, used as spacing before the chapter heading.
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                // Chapter heading, e.g. Title 1 gives "1 " followed by the localized heading text.
                NewXWPFParagraph(m_Docx, Title.ToString() + " " + LanguageHelper.GetControlLanguage("W12012"), iFontSizeTitle1, false, Space1, ST_Jc.left);
                // Each of the five equipment categories is written only when non-empty, with a
                // section heading and a six-column table. Row 0 holds bold localized headers, and
                // data rows start at 1 with a running sequence number, then model, description,
                // count, price and total price. Columns are 1000/2000/3000/1000/1000/1000 twips
                // (9000 in all), and each cell's width string repeats its column width, so the two
                // must change together.
                if (Proposal.dictODAC.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12013"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("M50000"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12017"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 5, LanguageHelper.GetControlLanguage("W12018"), iFontSizeNormal, true, "1000");
                    // Data rows start at 1 because row 0 is the header; the same value is printed
                    // as the sequence number, so numbering runs 1..n.
                    int rowIndex = 1;
                    foreach (var iitem in Proposal.dictODAC)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, rowIndex.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Describe, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Counts.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.Price, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 5, iitem.TotalPrice, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // Same layout as the previous section, filled from the branch collection under its
                // own heading key.
                if (Proposal.dictBranch.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12019"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("M50000"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12017"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 5, LanguageHelper.GetControlLanguage("W12018"), iFontSizeNormal, true, "1000");
                    int rowIndex = 1;
                    foreach (var iitem in Proposal.dictBranch)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, rowIndex.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Describe, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Counts.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.Price, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 5, iitem.TotalPrice, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // Same six-column layout, filled from the mode collection.
                if (Proposal.dictMode.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12020"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("M50000"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12017"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 5, LanguageHelper.GetControlLanguage("W12018"), iFontSizeNormal, true, "1000");
                    int rowIndex = 1;
                    foreach (var iitem in Proposal.dictMode)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, rowIndex.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Describe, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Counts.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.Price, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 5, iitem.TotalPrice, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // Same six-column layout, filled from the control collection.
                if (Proposal.dictContral.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12021"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("M50000"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12017"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 5, LanguageHelper.GetControlLanguage("W12018"), iFontSizeNormal, true, "1000");
                    int rowIndex = 1;
                    foreach (var iitem in Proposal.dictContral)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, rowIndex.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Describe, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Counts.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.Price, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 5, iitem.TotalPrice, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // Same six-column layout, filled from the central control collection; it is the
                // last of the five equipment sections.
                if (Proposal.dictCentContral.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12022"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 6, new int[] { 1000, 2000, 3000, 1000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("M50000"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12017"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 5, LanguageHelper.GetControlLanguage("W12018"), iFontSizeNormal, true, "1000");
                    int rowIndex = 1;
                    foreach (var iitem in Proposal.dictCentContral)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, rowIndex.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Describe, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Counts.ToString(), iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.Price, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 5, iitem.TotalPrice, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // Pipe section uses five columns (1000/2000/4000/1000/1000 = 9000 twips) and two
                // header rows: row 0 holds labels, and row 1 holds unit strings under columns 0, 1
                // and 3. Columns 2 and 4 have no unit, so their two header cells are merged
                // vertically.
                if (Proposal.dictPipe.Count > 0)
                {
                    title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                    chapterIndex++;
                    NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W12124"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    XWPFTable protablelist = NewXWPFTable(m_Docx, 5, new int[] { 1000, 2000, 4000, 1000, 1000 }, ST_Jc.left);
                    SetTableCellTextForWidth(protablelist, 0, 0, LanguageHelper.GetControlLanguage("W12064"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 1, LanguageHelper.GetControlLanguage("W12065"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 0, 2, LanguageHelper.GetControlLanguage("W12062"), iFontSizeNormal, true, "4000");
                    SetTableCellTextForWidth(protablelist, 0, 3, LanguageHelper.GetControlLanguage("W12066"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 0, 4, LanguageHelper.GetControlLanguage("W12067"), iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 1, 0, Units.PipeDimensionUnitStr, iFontSizeNormal, true, "1000");
                    SetTableCellTextForWidth(protablelist, 1, 1, Units.LengthUnitStr, iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(protablelist, 1, 3, Units.PipeDimensionUnitStr, iFontSizeNormal, true, "1000");
                    // Vertical merge in OOXML is marked per cell: the top cell gets "restart" and
                    // each cell below gets "continue". Here row 0 column 2 starts the merge and is
                    // centred vertically so its label sits between the two header rows.
                    XWPFTableRow currenttableRow = protablelist.GetRow(0);
                    XWPFTableCell currenttablecell = currenttableRow.GetCell(2);
                    CT_Tc ctc = currenttablecell.GetCTTc();
                    CT_TcPr cpr = ctc.AddNewTcPr();
                    cpr.AddNewVMerge().val = ST_Merge.restart;
                    cpr.AddNewVAlign().val = ST_VerticalJc.center;
                    //另一个
                    currenttablecell = protablelist.GetRow(1).GetCell(2);
                    ctc = currenttablecell.GetCTTc();
                    cpr = ctc.AddNewTcPr();
                    cpr.AddNewVMerge().val = ST_Merge.@continue;
                    // currenttableRow still refers to row 0, so this starts the second merge in
                    // column 4 of the first header row.
                    currenttablecell = currenttableRow.GetCell(4);
                    ctc = currenttablecell.GetCTTc();
                    cpr = ctc.AddNewTcPr();
                    cpr.AddNewVMerge().val = ST_Merge.restart;
                    cpr.AddNewVAlign().val = ST_VerticalJc.center;
                    //另一个
                    currenttablecell = protablelist.GetRow(1).GetCell(4);
                    ctc = currenttablecell.GetCTTc();
                    cpr = ctc.AddNewTcPr();
                    cpr.AddNewVMerge().val = ST_Merge.@continue;
                    // Data starts at row 2, after the two header rows.
                    int rowIndex = 2;
                    foreach (var iitem in Proposal.dictPipe)
                    {
                        SetTableCellTextForWidth(protablelist, rowIndex, 0, iitem.PipediaCol, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 1, iitem.Length, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 2, iitem.Elbows, iFontSizeNormal, false, "4000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 3, iitem.Thickness, iFontSizeNormal, false, "1000");
                        SetTableCellTextForWidth(protablelist, rowIndex, 4, iitem.PipingType, iFontSizeNormal, false, "1000");
                        rowIndex++;
                    }
                }
                // The wiring length section has no emptiness check, so it is always written and
                // takes the next free number, e.g. "1.7" when all six sections above were written,
                // "1.1" when none were.
                title = Title.ToString() + "." + chapterIndex.ToString() + " ";
                chapterIndex++;
                NewXWPFParagraph(m_Docx, title + LanguageHelper.GetControlLanguage("W30016"), iFontSizeTitle, false, Space2, ST_Jc.left);
                // Two-column table: row 0 holds bold headers, then one row per wiring entry.
                XWPFTable FWS = NewXWPFTable(m_Docx, 2, new int[] { 1000, 2000 }, ST_Jc.left);
                SetTableCellTextForWidth(FWS, 0, 0, LanguageHelper.GetControlLanguage("W12125"), iFontSizeNormal, true, "1000");
                SetTableCellTextForWidth(FWS, 0, 1, LanguageHelper.GetControlLanguage("W12126"), iFontSizeNormal, true, "2000");
                int fwsRowIndex = 1;
                foreach (KeyValuePair<string, double> item in Proposal.wringLength)
                {
                    SetTableCellTextForWidth(FWS, fwsRowIndex, 0, item.Key, iFontSizeNormal, false, "1000");
                    // Value and unit are joined with no space, e.g. 12.5 and "m" give "12.5m";
                    // double.ToString uses the current culture's decimal separator.
                    SetTableCellTextForWidth(FWS, fwsRowIndex, 1, item.Value.ToString() + Units.LengthUnitStr, iFontSizeNormal, false, "2000");
                    fwsRowIndex++;
                }
                // An unnumbered note paragraph and a blank paragraph separate the wiring table
                // from the refrigerant table.
                NewXWPFParagraph(m_Docx, LanguageHelper.GetControlLanguage("W12132"), iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                // Refrigerant table with no numbered heading. It is filled with SetTableCellText
                // and centred alignment instead of the width-based helper, with a header row
                // followed by one row per entry.
                XWPFTable systems = NewXWPFTable(m_Docx, 2, new int[] { 1000, 2000 }, ST_Jc.left);
                SetTableCellText(systems, 0, 0, LanguageHelper.GetControlLanguage("W12032"), iFontSizeNormal, true, AlignType.Center, "");
                SetTableCellText(systems, 0, 1, LanguageHelper.GetControlLanguage("W13041"), iFontSizeNormal, true, AlignType.Center, "");
                int count = 1;
                foreach (KeyValuePair<string, double> item in Proposal.defrigerant)
                {
                    SetTableCellText(systems, count, 0, item.Key, iFontSizeNormal, false, AlignType.Center, "");
                    // Each amount is followed directly by the preferred weight unit, in the same
                    // format as the wiring lengths.
                    SetTableCellText(systems, count, 1, item.Value.ToString() + Units.WeightUnitStr, iFontSizeNormal, false, AlignType.Center, "");
                    count++;
                }

            }
            catch (System.Exception ex)
            {
                // Rethrown after logging; WriteWordDocment logs it again and rethrows, and
                // ExportWordFile then shows the message.
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }

        }
   }
}
