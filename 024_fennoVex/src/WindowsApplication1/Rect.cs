/*
 * Draws a rectangle shape, fill first and then outline, both turned about its centre by the
 * shape's rotation.
 */
using System;
using System.Drawing;

namespace WindowsApplication1
{
    /// <summary>
    /// A rectangle, outlined in the pen colour and filled when filled is set.
    /// </summary>
    [Serializable]
    public class Rect : Ele
    {
        public Rect(int x, int y, int x1, int y1) : base(x, y, x1, y1)
        {
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            RectangleF r = getRect(dx, dy, zoom);
            // Saves the graphics state before turning it; the restore below keeps the rotation off
            // shapes drawn afterwards.
            var state = rotateGraphics(g, dx, dy, zoom);
            if (filled)
                using (Brush fill = new SolidBrush(fillColor))
                    g.FillRectangle(fill, r);
            // Pen width scales with zoom: width 1 at zoom 2 draws 2 pixels.
            using (Pen pen = new Pen(penColor, penWidth * zoom))
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            g.Restore(state);
        }
    }
}
