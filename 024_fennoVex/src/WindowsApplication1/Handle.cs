using System;
using System.Drawing;

namespace WindowsApplication1
{
    /// <summary>
    /// A 5x5 grip of the selection rectangle. op names it (NW, N, NE, E, SE, S, SW, W, ZOOM, ROT)
    /// and is the code the canvas passes to redim when the grip is dragged.
    /// </summary>
    [Serializable]
    public class Handle : Ele
    {
        public string op;

        public Handle(Ele e, String o)
        {
            op = o;
            rePosition(e);
        }

        /// <summary>
        /// Puts the grip on the corner or side midpoint of e that op names.
        /// </summary>
        public virtual void rePosition(Ele e)
        {
            int x = op.Contains("W") ? e.getX() : op.Contains("E") || op == "ZOOM" ? e.getX1() : (e.getX() + e.getX1()) / 2;
            int y = op.Contains("N") ? e.getY() : op.Contains("S") || op == "ZOOM" ? e.getY1() : (e.getY() + e.getY1()) / 2;
            X = x - 2;
            Y = y - 2;
            X1 = X + 5;
            Y1 = Y + 5;
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            using (SolidBrush brush = new SolidBrush(Trasparency(Color.Black, 80)))
                g.FillRectangle(brush, getRect(dx, dy, zoom));
        }
    }
}
