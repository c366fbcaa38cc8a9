// Stand-in for the Excel automation interop (Microsoft.Office.Interop.Excel). Excel is a host
// program that is not installed here: starting it fails as it does on a machine without Excel,
// with a COMException, and the caller reports the conversion as failed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF }

    public enum XlFixedFormatQuality { xlQualityStandard }

    public interface Application
    {
        Workbooks Workbooks { get; }

        void Quit();
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    public interface Workbook
    {
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);

        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class ApplicationClass : Application
    {
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw new COMException("Excel is not installed: no Excel automation server is registered on this machine.", ClassNotRegistered);
        }

        public virtual Workbooks Workbooks
        {
            get { throw new COMException("Excel is not running.", ClassNotRegistered); }
        }

        public virtual void Quit()
        {
        }
    }
}
