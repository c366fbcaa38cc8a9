/*
 * A line shape drawn between its two stored end points and hit-tested by distance to the segment
 * rather than by its bounding box.
 */
using System;
using System.Drawing;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    /// <summary>
    /// A straight line from (X,Y) to (X1,Y1).
    /// </summary>
    [Serializable]
    public class Linea : Ele
    {
        public Linea(int x, int y, int x1, int y1) : base(x, y, x1, y1)
        {
        }

        public Linea(int x, int y, int x1, int y1, Position pos, NodeType nodeType) : base(x, y, x1, y1)
        {
            this.pos = pos;
            this.nodeType = nodeType;
        }

        /// <summary>
        /// A point hits the line within 4 units (plus half the pen) of the segment.
        /// </summary>
        public override bool contains(int x, int y)
        {
            double lx = X1 - X, ly = Y1 - Y;
            double len2 = lx * lx + ly * ly;
            // t is the point's projection on the segment, clamped to 0..1 so points past an end
            // measure to that end; a zero-length line uses t 0, the point (X,Y). Example: line
            // (0,0)-(10,0) and point (15,3) give t 1.5, clamped to 1, and a distance to (10,0) of
            // about 5.83, more than 4.5 for a 1-unit pen, so it is not a hit.
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - X) * lx + (y - Y) * ly) / len2));
            double ex = X + t * lx - x, ey = Y + t * ly - y;
            return Math.Sqrt(ex * ex + ey * ey) <= 4 + penWidth / 2;
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            // The pen width is multiplied by zoom so the line thickens as the view zooms in.
            using (Pen pen = new Pen(penColor, penWidth * zoom))
            {
                var state = rotateGraphics(g, dx, dy, zoom);
                g.DrawLine(pen, (X + dx) * zoom, (Y + dy) * zoom, (X1 + dx) * zoom, (Y1 + dy) * zoom);
                g.Restore(state);
            }
        }
    }
}
