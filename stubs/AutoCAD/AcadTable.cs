// Stands in for AutoCAD's table entity: rows, column widths, cell text and cell formatting in memory.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Interop.Common
{
    public class AcadTable : AcadEntity
    {
        private readonly List<string[]> text = new List<string[]>();
        private readonly List<double> rowHeights = new List<double>();
        private double[] columnWidths = new double[0];
        private readonly Dictionary<string, object> cellFormats = new Dictionary<string, object>();
        private readonly Dictionary<int, double> textHeights = new Dictionary<int, double>();
        /// <summary>Merged ranges: min row, max row, min column, max column. A new table's title row is merged.</summary>
        internal readonly List<int[]> Merged = new List<int[]>();

        public object InsertionPoint => Point(0);
        public int Rows => text.Count;
        public double Width => columnWidths.Sum();
        public double Height => rowHeights.Sum();
        public AcTableDirection FlowDirection { get; set; }

        internal void SetColumns(int count, double width)
        {
            columnWidths = Enumerable.Repeat(width, count).ToArray();
            for (int r = 0; r < text.Count; r++)
                text[r] = new string[count];
            Merged.Add(new[] { 0, 0, 0, count - 1 });
        }

        /// <summary>The first row is the title, the second the header, the rest data.</summary>
        public AcRowType GetRowType(int row) => row == 0 ? AcRowType.acTitleRow : row == 1 ? AcRowType.acHeaderRow : AcRowType.acDataRow;

        public void SetCellFormat(int row, int col, string pFormat) => cellFormats[row + "," + col + ",format"] = pFormat;
        public void SetCellAlignment(int row, int col, AcCellAlignment cellAlignment) => cellFormats[row + "," + col + ",alignment"] = cellAlignment;
        /// <summary>
        /// The heights are only stored. No cell text is sized by them and nothing here reads them
        /// back, while AutoCAD applies them to every row of the given types.
        /// </summary>
        public void SetTextHeight(int rowTypes, double TextHeight) => textHeights[rowTypes] = TextHeight;
        public void SetText(int row, int col, string pStr) => text[row][col] = pStr;
        public void SetColumnWidth(int col, double width) => columnWidths[col] = width;
        public void MergeCells(int minRow, int maxRow, int minCol, int maxCol) => Merged.Add(new[] { minRow, maxRow, minCol, maxCol });

        public void UnmergeCells(int minRow, int maxRow, int minCol, int maxCol) =>
            Merged.RemoveAll(m => m[0] >= minRow && m[1] <= maxRow && m[2] >= minCol && m[3] <= maxCol);

        public AcadAcCmColor GetCellContentColor(int row, int col) =>
            new AcadAcCmColor { ColorIndex = cellFormats.TryGetValue(row + "," + col + ",color", out var c) ? (AcColor)c : AcColor.acByLayer };

        public void SetCellContentColor(int row, int col, AcadAcCmColor pColor) => cellFormats[row + "," + col + ",color"] = pColor.ColorIndex;

        public void InsertRows(int row, double Height, int Rows)
        {
            for (int i = 0; i < Rows; i++)
            {
                text.Insert(row, new string[columnWidths.Length]);
                rowHeights.Insert(row, Height);
            }
        }

        internal override IEnumerable<string> Fields() => text.Select(row => string.Join("|", row));
    }
}
