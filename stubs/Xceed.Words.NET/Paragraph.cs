// Stand-in for the Xceed DocX library (Xceed.Words.NET), which no registry serves here:
// a paragraph over an NPOI XWPFParagraph. Font, FontSize, Bold, Italic, Color and UnderlineStyle
// format the text added by the Append calls before them.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Words.NET
{
    public class Paragraph
    {
        private const int TwipsPerCentimetre = 567;
        private const int EmusPerPixel = 9525;
        private static readonly ConditionalWeakTable<CT_P, Paragraph> wrappers = new ConditionalWeakTable<CT_P, Paragraph>();

        private readonly XWPFParagraph xwpf;
        private readonly List<XWPFRun> current = new List<XWPFRun>();
        private bool formatted;

        private Paragraph(XWPFParagraph xwpf)
        {
            this.xwpf = xwpf;
        }

        /// <summary>One wrapper per paragraph, so formatting follows the text appended through any reference.</summary>
        internal static Paragraph For(XWPFParagraph xwpf)
        {
            return wrappers.GetValue(xwpf.GetCTP(), p => new Paragraph(xwpf));
        }

        public Alignment Alignment
        {
            set
            {
                // Alignment.both gives left alignment in this stub, unlike Xceed DocX, which
                // justifies the paragraph.
                xwpf.Alignment = value == Alignment.center ? ParagraphAlignment.CENTER
                    : value == Alignment.right ? ParagraphAlignment.RIGHT : ParagraphAlignment.LEFT;
            }
        }

        /// <summary>The paragraph style (for example "Heading1"); a style the document lacks is added to it.</summary>
        public string StyleName
        {
            set
            {
                XWPFDocument document = xwpf.Document;
                XWPFStyles styles = document.GetStyles() ?? document.CreateStyles();
                if (!styles.StyleExist(value))
                {
                    var style = new CT_Style { styleId = value, type = ST_StyleType.paragraph, name = new CT_String { val = value } };
                    styles.AddStyle(new XWPFStyle(style));
                }
                xwpf.Style = value;
            }
        }

        /// <summary>First-line indentation in centimetres.</summary>
        public float IndentationFirstLine
        {
            set { xwpf.IndentationFirstLine = (int)(value * TwipsPerCentimetre); }
        }

        /// <summary>Space before the paragraph, in points.</summary>
        public Paragraph Position(double points)
        {
            xwpf.SpacingBefore = (int)(points * Table.TwipsPerPoint);
            return this;
        }

        public Paragraph Append(string text)
        {
            XWPFRun run = NewRun();
            run.SetText(text ?? string.Empty);
            return this;
        }

        /// <summary>Appends text on a new line of the paragraph.</summary>
        public Paragraph AppendLine(string text)
        {
            XWPFRun run = NewRun();
            run.AddBreak(BreakType.TEXTWRAPPING);
            run.SetText(text ?? string.Empty);
            return this;
        }

        /// <summary>Appends the page-number field; it joins the text appended just before it for formatting.</summary>
        public Paragraph AppendPageNumber(PageNumberFormat format)
        {
            // The format argument is ignored, so the field is always a plain PAGE field. Xceed
            // DocX instead writes the number in the requested format, such as roman numerals.
            formatted = false;
            Field(ST_FldCharType.begin);
            XWPFRun code = CreateRun();
            code.GetCTR().AddNewInstrText().Value = " PAGE ";
            Field(ST_FldCharType.end);
            return this;
        }

        private void Field(ST_FldCharType type)
        {
            CreateRun().GetCTR().AddNewFldChar().fldCharType = type;
        }

        public Paragraph Font(string fontFamily)
        {
            foreach (XWPFRun run in Formatted()) run.FontFamily = fontFamily;
            return this;
        }

        public Paragraph FontSize(double fontSize)
        {
            foreach (XWPFRun run in Formatted()) run.FontSize = fontSize;
            return this;
        }

        public Paragraph Bold()
        {
            foreach (XWPFRun run in Formatted()) run.IsBold = true;
            return this;
        }

        public Paragraph Italic()
        {
            foreach (XWPFRun run in Formatted()) run.IsItalic = true;
            return this;
        }

        public Paragraph Color(System.Drawing.Color color)
        {
            foreach (XWPFRun run in Formatted()) run.SetColor(Hex(color));
            return this;
        }

        public Paragraph UnderlineStyle(UnderlineStyle underlineStyle)
        {
            // The style argument is ignored and every run gets a single underline. Xceed DocX
            // instead applies the given style, such as a double line.
            foreach (XWPFRun run in Formatted()) run.Underline = UnderlinePatterns.Single;
            return this;
        }

        /// <summary>Places the picture at the given character position of the paragraph's text.</summary>
        public Paragraph InsertPicture(Picture picture, int index = 0)
        {
            int runIndex = 0;
            int chars = 0;
            IList<XWPFRun> runs = xwpf.Runs;
            while (runIndex < runs.Count && chars < index)
            {
                chars += (runs[runIndex].ToString() ?? string.Empty).Length;
                runIndex++;
            }
            XWPFRun run = xwpf.InsertNewRun(runIndex);
            using (var stream = new MemoryStream(picture.Image.Data))
            {
                run.AddPicture(stream, (int)picture.Image.Type, picture.Image.FileName,
                    picture.Width * EmusPerPixel, picture.Height * EmusPerPixel);
            }
            return this;
        }

        /// <summary>Adds a table of the given size directly after this paragraph.</summary>
        public Table InsertTableAfterSelf(int rowCount, int columnCount)
        {
            XWPFTable table = Table.Create(xwpf.Body, rowCount, columnCount);
            DocX.MoveAfter(xwpf.Body, xwpf.GetCTP(), table.GetCTTbl());
            return new Table(table);
        }

        internal static void InsertPageBreakAfter(IBody body, object anchor)
        {
            XWPFParagraph breakParagraph = CreateParagraphIn(body);
            breakParagraph.CreateRun().AddBreak(BreakType.PAGE);
            DocX.MoveAfter(body, anchor, breakParagraph.GetCTP());
        }

        internal static XWPFParagraph CreateParagraphIn(IBody body)
        {
            if (body is XWPFDocument) return ((XWPFDocument)body).CreateParagraph();
            if (body is XWPFHeaderFooter) return ((XWPFHeaderFooter)body).CreateParagraph();
            return ((XWPFTableCell)body).AddParagraph();
        }

        private XWPFRun NewRun()
        {
            if (formatted)
            {
                current.Clear();
                formatted = false;
            }
            return CreateRun();
        }

        private XWPFRun CreateRun()
        {
            XWPFRun run = xwpf.CreateRun();
            current.Add(run);
            return run;
        }

        private List<XWPFRun> Formatted()
        {
            formatted = true;
            return current;
        }

        internal static string Hex(System.Drawing.Color color)
        {
            return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }

    /// <summary>A picture file read into the document.</summary>
    public class Image
    {
        internal byte[] Data { get; private set; }
        internal string FileName { get; private set; }
        internal PictureType Type { get; private set; }

        internal Image(byte[] data, string fileName)
        {
            Data = data;
            FileName = Path.GetFileName(fileName);
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".png": Type = PictureType.PNG; break;
                case ".gif": Type = PictureType.GIF; break;
                case ".bmp": Type = PictureType.BMP; break;
                default: Type = PictureType.JPEG; break;
            }
        }

        /// <summary>A picture of the image at its own size in pixels.</summary>
        public Picture CreatePicture()
        {
            using (var stream = new MemoryStream(Data))
            using (var bitmap = System.Drawing.Image.FromStream(stream))
            {
                return new Picture(this) { Width = bitmap.Width, Height = bitmap.Height };
            }
        }
    }

    /// <summary>An image as placed in a paragraph; Width and Height are in pixels.</summary>
    public class Picture
    {
        internal Image Image { get; private set; }
        public int Width { get; set; }
        public int Height { get; set; }

        internal Picture(Image image)
        {
            Image = image;
        }
    }
}
