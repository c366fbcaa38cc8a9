// Stand-in for the Xceed DocX library (Xceed.Words.NET), which no registry serves here:
// the option values the report code passes, mapped onto NPOI XWPF.
using System.Drawing;

namespace Xceed.Words.NET
{
    public enum DocumentTypes { Document }

    public enum Alignment { left, center, right }

    /// <summary>The report writes both spellings of Center.</summary>
    public enum VerticalAlignment { Center, center = Center }

    public enum Orientation { Portrait }

    /// <summary>Window: the table spans the text width; ColumnWidth: the cell widths set are kept.</summary>
    public enum AutoFit { Window, ColumnWidth }

    public enum TableBorderType { Top, Bottom, Left, Right, InsideH, InsideV }

    public enum BorderStyle { Tcbs_single }

    /// <summary>Line widths; the value is the width in eighths of a point.</summary>
    public enum BorderSize { one = 2, two = 4, five = 12 }

    public enum PageNumberFormat { normal }

    public enum UnderlineStyle { singleLine }

    /// <summary>The header and footer pages; the report names the type but uses no value.</summary>
    public enum HFPage { }

    /// <summary>A table border line: style, width, space (points) and colour.</summary>
    public class Border
    {
        internal BorderStyle Tcbs { get; private set; }
        internal BorderSize Size { get; private set; }
        internal int Space { get; private set; }
        internal Color Color { get; private set; }

        public Border(BorderStyle style, BorderSize size, int space, Color color)
        {
            Tcbs = style;
            Size = size;
            Space = space;
            Color = color;
        }
    }
}
