/*
 * Converts a Word document to XPS for display by driving a Word automation instance. Word opens
 * the file read-only and exports it as XPS next to the source under the same name. The document
 * and Word are then closed, and the exported file is opened for reading.
 */
using System;
using System.IO;
using System.Windows.Xps.Packaging;
using Microsoft.Office.Interop.Word;

namespace VRFSelector.Common
{
    /// <summary>
    /// Word 转 XPS：通过 Word 把文档导出为同名 .xps 文件并打开，供预览显示。
    /// Needs a Word automation server on the machine; without one the exception reaches the caller.
    /// </summary>
    public static class XPSConvert
    {
        /// <summary>
        /// 将word转换成xps
        /// </summary>
        /// <param name="wordPath">word文件</param>
        /// <returns>xps 文档（只读）</returns>
        public static XpsDocument ConvertWordToXPS(string wordPath)
        {
            // The output path keeps the folder and base name and swaps only the extension, so
            // "C:\a\spec.docx" becomes "C:\a\spec.xps", and any existing file there is written
            // over by the export.
            string xpsPath = Path.ChangeExtension(wordPath, ".xps");
            object missing = Type.Missing;
            object fileName = wordPath;
            ApplicationClass word = new ApplicationClass();
            Document doc = null;
            try
            {
                // The third argument opens the document read-only; Type.Missing leaves every other
                // optional parameter at Word's default.
                doc = word.Documents.Open(ref fileName, ref missing, true, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                doc.ExportAsFixedFormat(xpsPath, WdExportFormat.wdExportFormatXPS, false, WdExportOptimizeFor.wdExportOptimizeForPrint,
                    WdExportRange.wdExportAllDocument, 0, 0, WdExportItem.wdExportDocumentContent, true, true,
                    WdExportCreateBookmarks.wdExportCreateWordBookmarks, true, true, false, ref missing);
            }
            finally
            {
                // doc stays null when Open throws, so only a document that was really opened gets
                // closed.
                if (doc != null)
                {
                    doc.Close(ref missing, ref missing, ref missing);
                }
                // Quit runs even when Open or the export fails, so no Word process is left
                // running; the exception still reaches the caller afterwards.
                word.Quit(ref missing, ref missing, ref missing);
            }
            // The XPS file is opened only after Word has quit, so the export is finished when it
            // is read.
            return new XpsDocument(xpsPath, FileAccess.Read);
        }
    }
}
