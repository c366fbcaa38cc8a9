using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    /// <summary>
    /// A shape on the canvas. X,Y is the top-left and X1,Y1 the bottom-right corner in shape units
    /// (a line keeps its two end points there); a shape is drawn at (coordinate + d) * zoom. The
    /// diagram elements also carry the table position, node type and the unit's name, nickname,
    /// model and type they stand for.
    /// </summary>
    [Serializable]
    public abstract class Ele
    {
        protected int X, Y, X1, Y1;
        protected float _rotation;
        // the corners when the current move or resize began; redim offsets are measured from them
        protected int startX, startY, startX1, startY1;
        public bool selected;
        public Color penColor = Color.Black;
        public float penWidth = 1f;
        public Color fillColor = Color.White;
        public bool filled;
        protected Position pos;
        protected NodeType nodeType = NodeType.Null;
        protected string name = "";
        protected string nickName = "";
        protected string model = "";
        protected string type = "";

        protected Ele()
        {
        }

        protected Ele(int x, int y, int x1, int y1)
        {
            X = x; Y = y; X1 = x1; Y1 = y1;
            endMoveRedim();
        }

        public int getX() { return X; }
        public int getY() { return Y; }
        public int getX1() { return X1; }
        public int getY1() { return Y1; }
        public float getRotation() { return _rotation; }
        public Position getPos() { return pos; }
        public NodeType getNodeType() { return nodeType; }
        public string getName() { return name; }
        public void setName(string name) { this.name = name; }
        public string getNickName() { return nickName; }
        public void setNickName(string nickName) { this.nickName = nickName; }
        public string getModel() { return model; }
        public void setModel(string model) { this.model = model; }
        public string getType() { return type; }
        public void setType(string type) { this.type = type; }

        public virtual void Draw(Graphics g, int dx, int dy, float zoom)
        {
        }

        /// <summary>
        /// Whether the point (shape units) hits the shape.
        /// </summary>
        public virtual bool contains(int x, int y)
        {
            return x >= Math.Min(X, X1) && x <= Math.Max(X, X1) && y >= Math.Min(Y, Y1) && y <= Math.Max(Y, Y1);
        }

        /// <summary>
        /// Turns the shape about its centre so that its top points at (x,y).
        /// </summary>
        public virtual void Rotate(int x, int y)
        {
            float cx = (X + X1) / 2f;
            float cy = (Y + Y1) / 2f;
            _rotation = (float)(Math.Atan2(y - cy, x - cx) * 180 / Math.PI) + 90;
        }

        /// <summary>
        /// Resizes by the handle named in redimStatus (N, NE, E, SE, S, SW, W, NW) or moves the
        /// whole shape ("C"), by (dx,dy) from where the shape stood when the drag began.
        /// </summary>
        public virtual void redim(int dx, int dy, string redimStatus)
        {
            if (redimStatus == "C")
            {
                X = startX + dx; Y = startY + dy; X1 = startX1 + dx; Y1 = startY1 + dy;
                return;
            }
            if (redimStatus.Contains("N")) Y = startY + dy;
            if (redimStatus.Contains("S")) Y1 = startY1 + dy;
            if (redimStatus.Contains("W")) X = startX + dx;
            if (redimStatus.Contains("E")) X1 = startX1 + dx;
        }

        /// <summary>
        /// Ends a move or resize: the current corners are where the next one starts.
        /// </summary>
        public void endMoveRedim()
        {
            startX = X; startY = Y; startX1 = X1; startY1 = Y1;
        }

        public virtual void Fit2grid(int gridSize)
        {
            if (gridSize <= 0)
                return;
            X = gridSize * (int)Math.Round((double)X / gridSize);
            Y = gridSize * (int)Math.Round((double)Y / gridSize);
            X1 = gridSize * (int)Math.Round((double)X1 / gridSize);
            Y1 = gridSize * (int)Math.Round((double)Y1 / gridSize);
        }

        public virtual void move(int dx, int dy)
        {
            X += dx; Y += dy; X1 += dx; Y1 += dy;
            endMoveRedim();
        }

        public virtual Ele copy()
        {
            return (Ele)MemberwiseClone();
        }

        /// <summary>
        /// Puts back the corners and rotation held by a copy of this shape.
        /// </summary>
        public void restore(Ele from)
        {
            X = from.X; Y = from.Y; X1 = from.X1; Y1 = from.Y1;
            _rotation = from._rotation;
            endMoveRedim();
        }

        protected PointF rotatePoint(PointF p, float angle)
        {
            double a = angle * Math.PI / 180;
            return new PointF((float)(p.X * Math.Cos(a) - p.Y * Math.Sin(a)), (float)(p.X * Math.Sin(a) + p.Y * Math.Cos(a)));
        }

        protected Color Trasparency(Color c, int alpha)
        {
            return Color.FromArgb(alpha, c.R, c.G, c.B);
        }

        /// <summary>
        /// Turns g about the shape's centre by its rotation; returns the state to restore.
        /// </summary>
        protected GraphicsState rotateGraphics(Graphics g, int dx, int dy, float zoom)
        {
            GraphicsState state = g.Save();
            if (_rotation != 0)
            {
                float cx = ((X + X1) / 2f + dx) * zoom;
                float cy = ((Y + Y1) / 2f + dy) * zoom;
                g.TranslateTransform(cx, cy);
                g.RotateTransform(_rotation);
                g.TranslateTransform(-cx, -cy);
            }
            return state;
        }

        protected RectangleF getRect(int dx, int dy, float zoom)
        {
            return new RectangleF((Math.Min(X, X1) + dx) * zoom, (Math.Min(Y, Y1) + dy) * zoom,
                Math.Abs(X1 - X) * zoom, Math.Abs(Y1 - Y) * zoom);
        }
    }
}
