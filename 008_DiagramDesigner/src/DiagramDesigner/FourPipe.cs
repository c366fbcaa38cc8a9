/*
 * Gives a canvas item four connection points through IBranch, each computed on request from the
 * item's current Canvas.Left and Canvas.Top, so the points follow the item when it moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
    [Serializable]
    public class FourPipe : DesignerItem, IBranch
    {
        /// <summary>
        /// All four points share the vertical offset 30 and are 20 apart horizontally (18, 38, 58,
        /// 78); an item at left 100, top 50 gives PointOne (118, 80). If Left or Top was never set,
        /// the result is NaN.
        /// </summary>
        public Point PointOne
        {
            get
            {
                double x = Canvas.GetLeft(this);
                double y = Canvas.GetTop(this);

                return new Point(x + 18, y + 30);
            }
        }

        public Point PointTwo
        {
            get
            {
                double x = Canvas.GetLeft(this);
                double y = Canvas.GetTop(this);

                return new Point(x + 38, y + 30);
            }
        }

        public Point PointThree
        {
            get
            {
                double x = Canvas.GetLeft(this);
                double y = Canvas.GetTop(this);

                return new Point(x + 58, y + 30);
            }
        }

        public Point PointFour
        {
            get
            {
                double x = Canvas.GetLeft(this);
                double y = Canvas.GetTop(this);

                return new Point(x + 78, y + 30);
            }
        }
    }
}
