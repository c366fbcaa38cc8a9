// Stand-in for the Word automation interop (Microsoft.Office.Interop.Word). Word is a host
// program that is not installed here: starting it fails as it does on a machine without Word,
// with a COMException, and the callers take their "Word missing" path.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Word's own interop numbers these members 17 for PDF and 18 for XPS; here they are 0 and 1,
    /// and no Word is reached to read them.
    /// </summary>
    public enum WdExportFormat { wdExportFormatPDF, wdExportFormatXPS }

    public enum WdExportOptimizeFor { wdExportOptimizeForPrint }

    public enum WdExportRange { wdExportAllDocument }

    public enum WdExportItem { wdExportDocumentContent }

    /// <summary>
    /// In Word's interop wdExportCreateWordBookmarks has the value 2, not 0 as here.
    /// </summary>
    public enum WdExportCreateBookmarks { wdExportCreateWordBookmarks }

    /// <summary>
    /// In Word's interop wdFormatPDF is 17, not 0 as here.
    /// </summary>
    public enum WdSaveFormat { wdFormatPDF }

    [ComImport, Guid("7bbeaba6-a16a-4c5e-a9b2-cd4f14d01a7d")]
    public interface _Application
    {
        Documents Documents { get; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    [ComImport, Guid("07a37c72-efac-4d9f-8448-552a375bfa06")]
    public interface Application : _Application
    {
    }

    [ComImport, Guid("50af3623-3286-47b9-9e9c-6fb3ff6e7c8c")]
    public interface Documents
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    [ComImport, Guid("49a9f3ad-c1fe-4f8c-9318-6a2814e330ca")]
    public interface Document
    {
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
            bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr);

        void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks,
            ref object CompatibilityMode);

        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : Application
    {
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw new COMException("Word is not installed: no Word automation server is registered on this machine.", ClassNotRegistered);
        }

        public virtual Documents Documents
        {
            get { throw new COMException("Word is not running.", ClassNotRegistered); }
        }

        public virtual void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}
