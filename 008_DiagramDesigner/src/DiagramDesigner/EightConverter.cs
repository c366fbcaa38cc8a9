/*
 * A fixed-size 160 by 30 canvas item that groups its content under a given id and exposes eight
 * anchor points spaced along its bottom edge. Each point is computed on read from the item's
 * current canvas position, so it follows the item when it moves. The offsets are constants tied to
 * the size set in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;
namespace DiagramDesigner
{
    [Serializable]
    public class EightConverter : DesignerItem, IBranch
    {
        /// <summary>
        /// Marks the item as a group keyed by the passed id, removes the border and fixes the size
        /// that the point offsets assume.
        /// </summary>
        public EightConverter(Guid id, FrameworkElement content)
            : base()
        {
            GroupId = id;
            IsGroup = true;
            Content = content;
            MyBorderTickness = new Thickness(0);
            Width = 160;
            Height = 30;
        }

        /// <summary>
        /// Every point is recomputed from Canvas.Left and Canvas.Top on each read. If either is
        /// unset, WPF returns NaN and the point is NaN too. Adding 30 to y lands on the bottom
        /// edge, since Height is 30.
        /// </summary>
        public System.Windows.Point PointOne
        {

            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);
                return new Point(x + 18, y + 30);
            }
        }

        public System.Windows.Point PointTwo
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 37, y + 30);

            }
        }
        public System.Windows.Point PointThree
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 56, y + 30);

            }
        }

        public System.Windows.Point PointFour
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 75, y + 30);

            }
        }

        public System.Windows.Point PointFive
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 93, y + 30);

            }
        }

        public System.Windows.Point PointSix
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 112, y + 30);

            }
        }

        public System.Windows.Point PointSeven
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 131, y + 30);

            }
        }

        /// <summary>
        /// The last anchor sits at x+150, 10 units inside the 160-wide item. Neighbouring anchors
        /// are 18 or 19 units apart, so at Left 100 the points run from 118 to 250.
        /// </summary>
        public System.Windows.Point PointEight
        {
            get
            {

                double x = Canvas.GetLeft(this);

                double y = Canvas.GetTop(this);

                return new Point(x + 150, y + 30);

            }
        }
    }
}
