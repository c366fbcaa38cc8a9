// Stand-in for the Xceed DocX library (Xceed.Words.NET), which no registry serves here:
// tables, rows and cells over NPOI XWPFTable, XWPFTableRow and XWPFTableCell.
// Widths are in pixels (1/96 inch), cell margins and row heights in points.
using System.Collections.Generic;
using System.Linq;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Words.NET
{
    public class Table
    {
        internal const int TwipsPerPixel = 15;
        internal const int TwipsPerPoint = 20;
        private readonly XWPFTable xwpf;

        internal Table(XWPFTable xwpf)
        {
            this.xwpf = xwpf;
        }

        internal static XWPFTable Create(IBody body, int rowCount, int columnCount)
        {
            if (body is XWPFDocument) return ((XWPFDocument)body).CreateTable(rowCount, columnCount);
            return ((XWPFHeaderFooter)body).CreateTable(rowCount, columnCount);
        }

        public List<Row> Rows
        {
            get { return xwpf.Rows.Select(r => new Row(r)).ToList(); }
        }

        public Alignment Alignment
        {
            set
            {
                // Alignment.both gives a left-aligned table in this stub, unlike Xceed DocX, which
                // honours it.
                ST_Jc jc = value == Alignment.center ? ST_Jc.center : value == Alignment.right ? ST_Jc.right : ST_Jc.left;
                TblPr.jc = new CT_Jc { val = jc };
            }
        }

        /// <summary>Window spans the text width; ColumnWidth keeps the cell widths set.</summary>
        public AutoFit AutoFit
        {
            set
            {
                CT_TblPr tblPr = TblPr;
                // Every value other than Window, including Contents and Fixed, is treated as
                // ColumnWidth here. Xceed DocX instead handles each AutoFit value in its own way.
                if (value == AutoFit.Window)
                {
                    tblPr.tblW = new CT_TblWidth { type = ST_TblWidth.pct, w = "5000" };
                    tblPr.tblLayout = new CT_TblLayoutType { type = ST_TblLayoutType.autofit };
                }
                else
                {
                    int total = xwpf.GetRow(0).GetTableCells().Sum(c => new Cell(c).WidthTwips);
                    tblPr.tblW = new CT_TblWidth { type = ST_TblWidth.dxa, w = total.ToString() };
                    tblPr.tblLayout = new CT_TblLayoutType { type = ST_TblLayoutType.@fixed };
                }
            }
        }

        private CT_TblPr TblPr
        {
            get
            {
                CT_Tbl tbl = xwpf.GetCTTbl();
                return tbl.tblPr ?? (tbl.tblPr = new CT_TblPr());
            }
        }

        public void SetBorder(TableBorderType borderType, Border border)
        {
            // The border's own style is ignored, so every border is drawn single. Xceed DocX
            // instead uses the style carried by the Border.
            XWPFTable.XWPFBorderType type = XWPFTable.XWPFBorderType.SINGLE;
            int size = (int)border.Size;
            string color = Paragraph.Hex(border.Color);
            switch (borderType)
            {
                case TableBorderType.Top: xwpf.SetTopBorder(type, size, border.Space, color); break;
                case TableBorderType.Bottom: xwpf.SetBottomBorder(type, size, border.Space, color); break;
                case TableBorderType.Left: xwpf.SetLeftBorder(type, size, border.Space, color); break;
                case TableBorderType.Right: xwpf.SetRightBorder(type, size, border.Space, color); break;
                case TableBorderType.InsideH: xwpf.SetInsideHBorder(type, size, border.Space, color); break;
                case TableBorderType.InsideV: xwpf.SetInsideVBorder(type, size, border.Space, color); break;
            }
        }

        /// <summary>Shares totalWidth (pixels; the text width when null) out to the columns by the given percentages.</summary>
        public void SetWidthsPercentage(float[] widthsPercentage, float? totalWidth)
        {
            float total = totalWidth ?? TextWidthPixels();
            foreach (XWPFTableRow row in xwpf.Rows)
            {
                List<XWPFTableCell> cells = row.GetTableCells();
                for (int i = 0; i < widthsPercentage.Length && i < cells.Count; i++)
                    new Cell(cells[i]).Width = total * widthsPercentage[i] / 100f;
            }
            CT_TblGrid grid = xwpf.GetCTTbl().tblGrid;
            for (int i = 0; grid != null && i < widthsPercentage.Length && i < grid.gridCol.Count; i++)
            {
                grid.gridCol[i].w = (ulong)(total * widthsPercentage[i] / 100f * TwipsPerPixel);
                grid.gridCol[i].wSpecified = true;
            }
        }

        private float TextWidthPixels()
        {
            CT_SectPr sectPr = xwpf.Body.GetXWPFDocument().Document.body.sectPr;
            if (sectPr == null || sectPr.pgSz == null || sectPr.pgMar == null) return 600;
            return (sectPr.pgSz.w - sectPr.pgMar.left - sectPr.pgMar.right) / (float)TwipsPerPixel;
        }

        /// <summary>Merges the cells of one column from startRow to endRow (inclusive) into one cell.</summary>
        public void MergeCellsInColumn(int columnIndex, int startRow, int endRow)
        {
            for (int i = startRow; i <= endRow; i++)
            {
                CT_TcPr tcPr = Cell.TcPr(xwpf.GetRow(i).GetCell(columnIndex));
                tcPr.vMerge = new CT_VMerge { val = i == startRow ? ST_Merge.restart : ST_Merge.@continue };
            }
        }

        /// <summary>
        /// Adds a row at index with one unmerged cell per table column, the cells as wide as
        /// those of the row with the most cells.
        /// </summary>
        public Row InsertRow(int index)
        {
            XWPFTableRow model = xwpf.Rows.OrderByDescending(r => r.GetTableCells().Count).First();
            XWPFTableRow row = xwpf.InsertNewTableRow(index);
            foreach (XWPFTableCell cell in model.GetTableCells())
                new Cell(row.CreateCell()).Width = new Cell(cell).Width;
            return new Row(row);
        }

        /// <summary>Adds a paragraph holding a page break directly after the table.</summary>
        public void InsertPageBreakAfterSelf()
        {
            Paragraph.InsertPageBreakAfter(xwpf.Body, xwpf.GetCTTbl());
        }
    }

    public class Row
    {
        private readonly XWPFTableRow xwpf;

        internal Row(XWPFTableRow xwpf)
        {
            this.xwpf = xwpf;
        }

        public List<Cell> Cells
        {
            get { return xwpf.GetTableCells().Select(c => new Cell(c)).ToList(); }
        }

        /// <summary>Row height in points.</summary>
        public double Height
        {
            set { xwpf.Height = (int)(value * Table.TwipsPerPoint); }
        }

        /// <summary>The row repeats at the top of each page the table runs onto.</summary>
        public bool TableHeader
        {
            set { xwpf.IsRepeatHeader = value; }
        }

        /// <summary>Merges cells startIndex to endIndex (inclusive) into the first; the others are removed.</summary>
        public void MergeCells(int startIndex, int endIndex)
        {
            List<XWPFTableCell> cells = xwpf.GetTableCells();
            int span = 0;
            for (int i = startIndex; i <= endIndex; i++)
            {
                CT_TcPr tcPr = cells[i].GetCTTc().tcPr;
                span += tcPr != null && tcPr.gridSpan != null ? int.Parse(tcPr.gridSpan.val) : 1;
            }
            for (int i = endIndex; i > startIndex; i--)
            {
                foreach (XWPFParagraph p in cells[i].Paragraphs)
                    if (!string.IsNullOrEmpty(p.Text)) cells[startIndex].AddParagraph().CreateRun().SetText(p.Text);
                xwpf.RemoveCell(i);
            }
            Cell.TcPr(cells[startIndex]).gridSpan = new CT_DecimalNumber { val = span.ToString() };
        }
    }

    public class Cell
    {
        private readonly XWPFTableCell xwpf;

        internal Cell(XWPFTableCell xwpf)
        {
            this.xwpf = xwpf;
        }

        internal static CT_TcPr TcPr(XWPFTableCell cell)
        {
            CT_Tc tc = cell.GetCTTc();
            return tc.tcPr ?? tc.AddNewTcPr();
        }

        public List<Paragraph> Paragraphs
        {
            get { return xwpf.Paragraphs.Select(Paragraph.For).ToList(); }
        }

        /// <summary>Appends an empty paragraph to the cell.</summary>
        public Paragraph InsertParagraph()
        {
            return Paragraph.For(xwpf.AddParagraph());
        }

        /// <summary>Center: the text is centred between the top and bottom of the cell.</summary>
        public VerticalAlignment VerticalAlignment
        {
            // The assigned value is ignored, so every cell is centred vertically. Xceed DocX
            // instead sets top, center or bottom as given.
            set { xwpf.SetVerticalAlignment(XWPFTableCell.XWPFVertAlign.CENTER); }
        }

        /// <summary>Background colour of the cell.</summary>
        public System.Drawing.Color Shading
        {
            set { xwpf.SetColor(Paragraph.Hex(value)); }
        }

        /// <summary>Cell width in pixels.</summary>
        public double Width
        {
            get { return WidthTwips / (double)Table.TwipsPerPixel; }
            set { TcPr(xwpf).tcW = new CT_TblWidth { type = ST_TblWidth.dxa, w = ((int)(value * Table.TwipsPerPixel)).ToString() }; }
        }

        internal int WidthTwips
        {
            get
            {
                CT_TcPr tcPr = xwpf.GetCTTc().tcPr;
                int twips;
                if (tcPr == null || tcPr.tcW == null || tcPr.tcW.type != ST_TblWidth.dxa || !int.TryParse(tcPr.tcW.w, out twips)) return 0;
                return twips;
            }
        }

        public double MarginTop
        {
            set { Margins.top = Points(value); }
        }

        public double MarginBottom
        {
            set { Margins.bottom = Points(value); }
        }

        private CT_TcMar Margins
        {
            get
            {
                CT_TcPr tcPr = TcPr(xwpf);
                return tcPr.tcMar ?? (tcPr.tcMar = new CT_TcMar());
            }
        }

        private static CT_TblWidth Points(double value)
        {
            return new CT_TblWidth { type = ST_TblWidth.dxa, w = ((int)(value * Table.TwipsPerPoint)).ToString() };
        }
    }
}
