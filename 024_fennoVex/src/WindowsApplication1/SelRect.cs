using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WindowsApplication1
{
    /// <summary>
    /// The dashed frame round the selected shape, with its grips. It follows the shape through
    /// the same redim, Rotate, setZoom and Fit2grid calls.
    /// </summary>
    [Serializable]
    public class SelRect : Ele
    {
        private List<Handle> handles = new List<Handle>();

        public SelRect(Ele e) : base(e.getX(), e.getY(), e.getX1(), e.getY1())
        {
            _rotation = e.getRotation();
            // a line has grips on its two ends only, a group one ZOOM grip
            string[] ops = e is Linea ? new[] { "NW", "SE" }
                         : e is Group ? new[] { "ZOOM" }
                         : new[] { "NW", "N", "NE", "E", "SE", "S", "SW", "W" };
            foreach (string op in ops)
                handles.Add(new Handle(this, op));
            if (!(e is Linea))
                handles.Add(new RotHandle(this, "ROT"));
        }

        private void rePosition()
        {
            foreach (Handle h in handles)
                h.rePosition(this);
        }

        /// <summary>
        /// The grip code under the point, "C" inside the frame, else "".
        /// </summary>
        public string isOver(int x, int y)
        {
            foreach (Handle h in handles)
                if (h.contains(x, y))
                    return h.op;
            return contains(x, y) ? "C" : "";
        }

        public void setZoom(float zoomX, float zoomY)
        {
            X1 = X + (int)((startX1 - startX) * zoomX);
            Y1 = Y + (int)((startY1 - startY) * zoomY);
            rePosition();
        }

        public override void redim(int dx, int dy, string redimStatus)
        {
            base.redim(dx, dy, redimStatus);
            rePosition();
        }

        public override void Rotate(int x, int y)
        {
            base.Rotate(x, y);
            rePosition();
        }

        public override void Fit2grid(int gridSize)
        {
            base.Fit2grid(gridSize);
            rePosition();
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            using (Pen pen = new Pen(Color.Red, 1f))
            {
                pen.DashStyle = DashStyle.Dash;
                RectangleF r = getRect(dx, dy, zoom);
                GraphicsState state = rotateGraphics(g, dx, dy, zoom);
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                g.Restore(state);
            }
            foreach (Handle h in handles)
                h.Draw(g, dx, dy, zoom);
        }
    }
}
