/*
 * Initializes CefSharp once through a lazily created single instance, turning on the
 * multi-threaded message loop, turning off the GPU and enabling high-DPI support. Two methods
 * convert a Word file to PDF through Office interop. Each starts its own Word process, opens the
 * file and writes a .pdf next to it, then closes the document and quits Word in a finally block.
 * Both log any exception through VRFHelper.Logger and return false. CefShutDown closes a given
 * browser control's dev tools and browser, then disposes the control.
 */
using System;
using CefSharp;
using CefSharp.Wpf;
using Microsoft.Office.Interop.Word;
using VRFCommon;

namespace VRFSelector.ViewModel
{
   public class VmCefsharp
    {
        /// <summary>
        /// Stays null until GetInstance first runs. Cef.Initialize sits in the private constructor,
        /// so it runs only when this field is filled.
        /// </summary>
        private static VmCefsharp vmcefsharpHelper;
        private VmCefsharp() {
            var settings = new CefSettings();
            //Multithreaded message loop
            settings.MultiThreadedMessageLoop = true;
            // Passes Chromium's disable-gpu switch, so pages render without GPU acceleration.
            settings.CefCommandLineArgs.Add("disable-gpu", "1");
            // CefSharp allows Cef.Initialize only once per process, which is why it is reached
            // only through the singleton constructor.
            Cef.Initialize(settings);
            //启用高DPI支持
            Cef.EnableHighDPISupport();
        }
        /// <summary>
        /// 浏览器实例
        /// </summary>
        /// <returns></returns>
        public static VmCefsharp GetInstance()
        {
            // The first call builds the instance and initializes CEF; later calls return the same
            // object.
            if (vmcefsharpHelper == null)
            { vmcefsharpHelper = new VmCefsharp(); }
            return vmcefsharpHelper;
        }
        /// <summary>
        /// 根据路径进行word的转化成pdf
        /// </summary>
        /// <param name="SourcePath">文件绝对路径</param>
        public bool WordToPdf(string SourcePath)
        {
            bool isok = false;
            WdExportFormat exportFormat = WdExportFormat.wdExportFormatPDF;          
            object missingObj = System.Type.Missing;
            // Starting as null lets the finally block tell whether Word was started and whether a
            // document was opened.
            ApplicationClass App = null;
            Microsoft.Office.Interop.Word.Document doc = null;
            try
            {
                //new一个新的辅助类文件
                App = new ApplicationClass();                  
                    // Word's interop methods take ref object parameters, so the paths are boxed
                    // into locals before the calls.
                    object sourceObj = SourcePath;
                    // Only the file extension is changed to .pdf; folder names are kept. For example,
                    // C:\docs\a.docx becomes C:\docs\a.pdf.
                    string tarPath = System.IO.Path.ChangeExtension(SourcePath, ".pdf");
                    // In the Open call below, the third argument, true, opens the source
                    // read-only. Every other option is left missing so Word uses its defaults.
                    object targetObj = tarPath;
                //open一个新的文档
                doc = App.Documents.Open
                                (ref sourceObj, ref missingObj, true, ref missingObj,
                                ref missingObj, ref missingObj, ref missingObj, ref missingObj,
                                ref missingObj, ref missingObj, ref missingObj, ref missingObj,
                                ref missingObj, ref missingObj, ref missingObj, ref missingObj);
                //如果doc存在则开始导出pdf文件了
                if (doc != null)
                {
                    // Exports the whole document to tarPath, optimized for print, without opening
                    // the result. The 0,0 page bounds matter only for page ranges, and the export
                    // keeps document properties and IRM, builds bookmarks from Word bookmarks,
                    // adds structure tags and bitmaps missing fonts, with PDF/A off.
                    doc.ExportAsFixedFormat(tarPath, exportFormat, false, 
                    WdExportOptimizeFor.wdExportOptimizeForPrint,
                    WdExportRange.wdExportAllDocument, 0, 0,
                    WdExportItem.wdExportDocumentContent,
                    true, true, WdExportCreateBookmarks.wdExportCreateWordBookmarks, 
                    true, true, false, ref missingObj);
                  
                }
                isok = true;
            }
            catch (Exception ex)
            {
                // Errors from starting Word, opening the file or exporting are logged and reported
                // only through the false result.
                VRFHelper.Logger.Log(LogType.Error, ex);
                isok = false;
            }
            finally
            {
                if (doc != null)
                {
                    // The document is closed before Word quits, and it is closed even when the
                    // export threw.
                    doc.Close(ref missingObj, ref missingObj, ref missingObj);
                    doc = null;
                }
                if (App != null)
                {
                    // Word is quit and released here, so the process started by
                    // ApplicationClass does not stay open.
                    App.Quit(ref missingObj, ref missingObj, ref missingObj);
                    // Releasing the runtime callable wrapper drops the COM reference, so the Word
                    // process is not held by this object.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(App);
                    App = null;
                }
            }
            return isok;
        }
        /// <summary>
        /// 将word转换成pdf
        /// </summary>
        /// <param name="sourcePath">word文件</param>
        /// <returns></returns>
        public bool ConvertWordToPdf(string  sourcePath)
        {
            var result = false;
            // Word is started and the file opened inside the try, so a failure returns false and
            // a started Word is quit below.
            Microsoft.Office.Interop.Word.Application word = null;
            // docs holds the Documents collection that Open is called on.
            Microsoft.Office.Interop.Word.Documents docs;
            Microsoft.Office.Interop.Word.Document doc = null;
            string tarpath;
            // 打开文件
            object input = sourcePath;
            object paramSourceDocPath = input;
            // Type.Missing passed by ref tells Word to use the default for that optional
            // parameter.
            object paramMissing = System.Type.Missing;
            // 另存为
            tarpath = System.IO.Path.ChangeExtension(sourcePath, ".pdf");
            try
            {
                // A separate Word instance is started for each call, so calls do not share Word
                // state.
                word = new Microsoft.Office.Interop.Word.ApplicationClass();
                docs = word.Documents;
                // All optional arguments are missing here, so unlike WordToPdf the file is not
                // opened read-only.
                doc = docs.Open(ref paramSourceDocPath, ref paramMissing, ref paramMissing, ref paramMissing
                              , ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing
                                , ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing
                                  , ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing);
                //参数列表
                Microsoft.Office.Interop.Word.Document paramDocument = doc;
                object paramFileName = tarpath;
                // wdFormatPDF makes SaveAs2 write a PDF instead of a Word file.
                object paramFileFormat = WdSaveFormat.wdFormatPDF;
                // Each remaining SaveAs2 option is Type.Missing, so Word uses its defaults. Each
                // option needs its own variable because every parameter is passed by ref.
                object paramLockComments = paramMissing;
                object paramPassword = paramMissing;
                object paramAddToRecentFiles = paramMissing;
                object paramWritePassword = paramMissing;
                object paramReadOnlyRecommended = paramMissing;
                object paramEmbedTrueTypeFonts = paramMissing;
                object paramSaveNativePictureFormat = paramMissing;
                object paramSaveFormsData = paramMissing;
                object paramSaveAsAOCELetter = paramMissing;
                object paramEncoding = paramMissing;
                object paramInsertLineBreaks = paramMissing;
                object paramAllowSubstitutions = paramMissing;
                object paramLineEnding = paramMissing;
                object paramAddBiDiMarks = paramMissing;
                object paramCompatibilityMode = paramMissing;
              
                // Writes the PDF to tarpath and overwrites any file of that name under Word's
                // default save behavior.
                paramDocument.SaveAs2(ref paramFileName, ref paramFileFormat, ref paramLockComments, ref paramPassword,
                                ref paramAddToRecentFiles, ref paramWritePassword, ref paramReadOnlyRecommended,
                                ref paramEmbedTrueTypeFonts, ref paramSaveNativePictureFormat, ref paramSaveFormsData,
                                ref paramSaveAsAOCELetter, ref paramEncoding, ref paramInsertLineBreaks,
                                ref paramAllowSubstitutions, ref paramLineEnding, ref paramAddBiDiMarks, ref paramCompatibilityMode);
                result = true;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                result = false;
            }
            finally
            {
                // 关闭文件
                if (doc != null)
                {
                    object paramSaveChanges = Type.Missing;
                    object paramOriginalFormat = Type.Missing;
                    object paramRouteDocument = Type.Missing;
                    // All close options are missing, so Word's defaults decide how the document is
                    // closed.
                    doc.Close(ref paramSaveChanges, ref paramOriginalFormat, ref paramRouteDocument);
                    // The document's COM wrapper is released before Word quits, so no reference to
                    // the document outlives its application.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
                    doc = null;
                }

                if (word != null)
                {
                    //关闭对象  
                    object paramSaveChanges = Type.Missing;
                    object paramOriginalFormat = Type.Missing;
                    object paramRouteDocument = Type.Missing;
                    // Quitting in finally ends the Word process even when Open or SaveAs2 threw.
                    word.Quit(ref paramSaveChanges, ref paramOriginalFormat, ref paramRouteDocument);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(word);
                    word = null;
                }
            }
            return result;
        }
        /// <summary>
        /// 当程序关闭时，释放浏览器资源
        /// </summary>
        public void CefShutDown(ChromiumWebBrowser br)
        { 
            // Any exception during shutdown is swallowed, so closing the application goes on even
            // if the browser is already gone.
            try
            {
                br.CloseDevTools();
                // CloseBrowser(true) forces the close without waiting on the page's unload
                // handlers.
                br.GetBrowser().CloseBrowser(true);
                if (br != null) { br.Dispose(); }
            }
            catch (Exception)
            {
            }
        }
    }
}
