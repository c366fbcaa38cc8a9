/*
 * Draws a picture stretched into the shape's box and turned about the box centre by the shape's
 * rotation, while also holding the diagram data the picture stands for.
 */
using System;
using System.Drawing;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    /// <summary>
    /// A picture (a unit, branch pipe or controller) stretched over its box.
    /// </summary>
    [Serializable]
    public class ImgBox : Ele
    {
        private Image img;

        public ImgBox(NodeType nodeType, Position pos, string type, string name, string model, int x, int y, int x1, int y1, Image img)
            : base(x, y, x1, y1)
        {
            this.nodeType = nodeType;
            this.pos = pos;
            this.type = type;
            this.name = name;
            // The nickname starts out equal to the name; setNickName can change it later.
            this.nickName = name;
            this.model = model;
            Load_IMG(img);
        }

        public void Load_IMG(Image img)
        {
            this.img = img;
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            // With no image the method returns before saving any graphics state, so nothing needs
            // restoring.
            if (img == null)
                return;
            // The rotation is applied only around this drawing and the saved state is restored
            // after it, so later shapes are not turned.
            var state = rotateGraphics(g, dx, dy, zoom);
            g.DrawImage(img, getRect(dx, dy, zoom));
            g.Restore(state);
        }
    }
}
