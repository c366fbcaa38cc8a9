using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    /// <summary>
    /// A text box. The text is kept as RTF in rtf (callers read it back through a RichTextBox)
    /// and drawn in the pen colour from the box's top-left corner. The RTF is written here with
    /// characters past ASCII as \uN? (Mono's RichTextBox writes CJK text it cannot read back).
    /// </summary>
    [Serializable]
    public class BoxTesto : Ele
    {
        public string rtf = "";
        private string text = "";
        private Font font = SystemFonts.DefaultFont;

        public BoxTesto(int x, int y, int x1, int y1) : base(x, y, x1, y1)
        {
        }

        public BoxTesto(int x, int y, int x1, int y1, Position pos, NodeType nodeType) : base(x, y, x1, y1)
        {
            this.pos = pos;
            this.nodeType = nodeType;
        }

        public void setText(RichTextBox r)
        {
            this.text = r.Text;
            this.font = r.Font;
            StringBuilder sb = new StringBuilder(@"{\rtf1\ansi ");
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\par ");
                else if (c > 127) sb.Append(@"\u").Append((short)c).Append('?');
                else if (c != '\r') sb.Append(c);
            }
            this.rtf = sb.Append('}').ToString();
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            RectangleF rect = getRect(dx, dy, zoom);
            var state = rotateGraphics(g, dx, dy, zoom);
            if (filled)
                using (Brush fill = new SolidBrush(fillColor))
                    g.FillRectangle(fill, rect);
            using (Font f = new Font(font.FontFamily, font.Size * zoom, font.Style))
            using (Brush brush = new SolidBrush(penColor))
                g.DrawString(text, f, brush, rect.X, rect.Y);
            g.Restore(state);
        }
    }
}
