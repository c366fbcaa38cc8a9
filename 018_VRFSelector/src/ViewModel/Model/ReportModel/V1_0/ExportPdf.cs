/*
 * Produces a PDF report by way of Word. ExportPdFile picks the output folder and file name, has
 * ExportWord.ExportWordFile write a temporary Word file, and passes it to WordToPdf, which drives
 * Word through COM interop to save a PDF. The temporary Word file is then deleted, and the PDF is
 * opened only if conversion reported success.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Xceed.Words.NET;
using Word = Microsoft.Office.Interop.Word;
using VRFSelector.Common;
using VRFCommon;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public class ExportPdf
    {
        #region (Interface Method)
        /// <summary>
        /// Export pdf From Word
        /// </summary>
        /// <param name="ReportMessage"></param>
        /// <param name="Language"></param>
        /// <param name="isPreview"></param>
        public static void ExportPdFile(VmReport ReportMessage, string Language, bool isPreview = false)
        {
            string strFileName = ReportMessage.ReportName;
            string strFilePath = ReportMessage.ReportPath;
            string WordPath = "";
            string PdfPath = "";

            // Without ReportInfo the method returns at once, creating no folder or file and
            // raising no error.
            if (ReportMessage.ReportInfo == null)
                return;

            try
            {
                // PdfPath first names a folder ReportPath\ReportName, created if missing, and then
                // the file inside it. For name P1 that is P1\P1.pdf, or P1_yyyy-MM-dd-HH-mm-ss.pdf
                // when P1.pdf already exists, so an earlier report is not overwritten.
                PdfPath = strFilePath + "\\" + strFileName;

                if (Directory.Exists(PdfPath) == false)
                {//The directory file does not exist and is created
                    Directory.CreateDirectory(PdfPath);
                }

                if (File.Exists(PdfPath + "\\" + strFileName + ".pdf"))//进行保存路径确认
                {
                    PdfPath = PdfPath + "\\" + strFileName + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".pdf";
                }
                else
                {
                    PdfPath = PdfPath + "\\" + strFileName + ".pdf";
                }

                WordPath = ExportWord.ExportWordFile(ReportMessage, Language, true);//Save to generate a temporary Word file

                bool result = WordToPdf(WordPath, PdfPath);

                // The temporary Word file is removed whatever the conversion result. A failed
                // delete is ignored so it cannot stop the PDF from opening.
                if (!string.IsNullOrEmpty(WordPath) && File.Exists(WordPath))
                {
                    try
                    {
                        File.Delete(WordPath);
                    }
                    catch { }
                }

                if (result)
                {
                    System.Diagnostics.Process.Start(PdfPath);
                }
            }
            catch (Exception ex)
            {
                // Once PdfPath is set, errors are only logged and do not reach the caller; the
                // coded exception is thrown only while PdfPath is still empty.
                if (string.IsNullOrEmpty(PdfPath))
                {
                    throw new Exception("W12136");
                }
                VRFHelper.Logger.Log(LogType.Error, ex.ToString());
            }
        }
        #endregion



        /// <summary>
        /// Returns true when no exception is thrown, including the case where Documents.Open gives
        /// null and nothing is exported; any failure gives false.
        /// </summary>
        public static bool WordToPdf(string SourcePath, string OutPutPath)//该代码默认电脑安装WPS软件
        {
            bool result;
            Word.WdExportFormat wdExportFormatPDF = Word.WdExportFormat.wdExportFormatPDF;
            object missing = Type.Missing;
            Word.ApplicationClass applicationClass = null;
            Word.Document document = null;
            try
            {
                applicationClass = new Word.ApplicationClass();
                object fileName = SourcePath;
                string outFileName = OutPutPath;
                Word.WdExportFormat exportFormat = wdExportFormatPDF;
                bool openAfterExport = false;
                Word.WdExportOptimizeFor exportOptimizeFor = Word.WdExportOptimizeFor.wdExportOptimizeForPrint;
                Word.WdExportRange exportFrom = Word.WdExportRange.wdExportAllDocument;
                // These page numbers are not used, because the range is the whole document rather
                // than a from-to range.
                int startPage = 0;
                int endPage = 0;
                Word.WdExportItem exportItem = Word.WdExportItem.wdExportDocumentContent;
                bool includeDocProps = true;
                bool keepIRM = true;
                Word.WdExportCreateBookmarks createBookmarks = Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks;
                bool docStructureTags = true;
                bool bitmapMissingFonts = true;
                bool useIso19005_1 = false;
                // Documents.Open takes sixteen optional by-ref arguments. Only the file name is
                // given; the rest pass Type.Missing to keep Word's defaults.
                document = applicationClass.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                if (document != null)
                {
                    document.ExportAsFixedFormat(outFileName, exportFormat, openAfterExport, exportOptimizeFor, exportFrom, startPage, endPage, exportItem, includeDocProps, keepIRM, createBookmarks, docStructureTags, bitmapMissingFonts, useIso19005_1, ref missing);
                }
                result = true;
            }
            catch
            {
                result = false;
            }
            finally
            {
                // The document is closed before Word is quit. Both steps run in finally, so the
                // Word instance started here is shut down on success and failure alike; an error
                // from Quit is swallowed.
                if (document != null)
                {
                    document.Close(ref missing, ref missing, ref missing);
                    document = null;
                }
                if (applicationClass != null)
                {
                    try
                    {
                        ((Word._Application)applicationClass).Quit(ref missing, ref missing, ref missing);
                    }
                    catch { }
                    applicationClass = null;
                }
            }
            return result;
        }
    }

}
