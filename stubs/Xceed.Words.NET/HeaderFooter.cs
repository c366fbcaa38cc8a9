// Stand-in for the Xceed DocX library (Xceed.Words.NET), which no registry serves here:
// page headers and footers over NPOI XWPFHeader and XWPFFooter.
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Words.NET
{
    public abstract class HeaderOrFooter
    {
        private readonly XWPFHeaderFooter xwpf;

        internal HeaderOrFooter(XWPFHeaderFooter xwpf)
        {
            this.xwpf = xwpf;
        }

        /// <summary>Appends an empty paragraph.</summary>
        public Paragraph InsertParagraph()
        {
            return Paragraph.For(xwpf.CreateParagraph());
        }

        /// <summary>Appends a table of the given size.</summary>
        public Table InsertTable(int rowCount, int columnCount)
        {
            return new Table(xwpf.CreateTable(rowCount, columnCount));
        }

        /// <summary>Removes the paragraph at index; false when there is none.</summary>
        public bool RemoveParagraphAt(int index)
        {
            if (index < 0 || index >= xwpf.Paragraphs.Count) return false;
            CT_HdrFtr hdrFtr = xwpf._getHdrFtr();
            int at = hdrFtr.Items.IndexOf(xwpf.Paragraphs[index].GetCTP());
            hdrFtr.Items.RemoveAt(at);
            hdrFtr.ItemsElementName.RemoveAt(at);
            xwpf.ReadHdrFtr();
            return true;
        }
    }

    public class Header : HeaderOrFooter
    {
        internal Header(XWPFHeader xwpf) : base(xwpf) { }
    }

    public class Footer : HeaderOrFooter
    {
        internal Footer(XWPFFooter xwpf) : base(xwpf) { }
    }

    /// <summary>The headers of the document; set by DocX.AddHeaders.</summary>
    public class Headers
    {
        public Header Odd { get; internal set; }
    }

    /// <summary>The footers of the document; set by DocX.AddFooters.</summary>
    public class Footers
    {
        public Footer Odd { get; internal set; }
        public Footer First { get; internal set; }
    }
}
