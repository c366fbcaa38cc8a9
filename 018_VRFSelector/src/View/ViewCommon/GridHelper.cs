/*
 * Holds fixed pixel sizes for the layout grid and the elements and nodes placed in it. It also
 * converts between pixel positions and whole grid cell indices. GetReferPosition divides a point
 * by the 120 by 70 cell size and drops the remainder. GetActualPosition multiplies cell indices
 * back into the pixel position of that cell's top-left corner.
 */
using System;
using System.Windows;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class GridHelper
    {
        /// <summary>
        /// 网格的高
        /// </summary>
        public const double GridHeight = 70;
        /// <summary>
        /// 网格的宽
        /// </summary>
        public const double GridWidth = 120;
        /// <summary>
        /// 通用元素的高
        /// </summary>
        public const double IndoorHeight = 30;
        /// <summary>
        /// 通用元素的宽
        /// </summary>
        public const double IndoorWidth = 60;
        public const double IndoorMarginLeft = 30;
        public const double IndoorMarginTop = 20;
        /// <summary>
        /// 横向Y形节点的左偏移量
        /// </summary>
        public const double HorNodeMarginLeft = 80;
        /// <summary>
        /// 横向Y形节点的上偏移量
        /// </summary>
        public const double HorNodeMarginTop = 20;
        /// <summary>
        /// 纵向Y形节点的左偏移量
        /// </summary>
        public const double VerNodeMarginLeft = 80;
        /// <summary>
        /// 纵向Y形节点的上偏移量
        /// </summary>
        public const double VerNodeMarginTop = 50;

        /// <summary>
        /// Y形节点的最高值
        /// </summary>
        public const double NodeHeight = 14;        
        /// <summary>
        /// Y形节点最低值
        /// </summary>
        public const double NodeBottomWidth = 18;
        /// <summary>
        /// FourNode宽度
        /// </summary>
        public const double FourNodeWidth = 80;
        /// <summary>
        /// FourNode高度
        /// </summary>
        public const double FourNodeHeight = 30;
        /// <summary>
        /// FourNode矩形相对于Grid的左间距
        /// </summary>
        public const double FourMarginLeft = 20;
        /// <summary>
        /// FourNode矩形相对于Grid的上间距
        /// </summary>
        public const double FourMarginTop = 20;
        /// <summary>
        /// EightNode宽度
        /// </summary>
        public const double EightNodeWidth = 160;
        /// <summary>
        /// EightNode高度
        /// </summary>
        public const double EightNodeHeight = 30;
         /// <summary>
        /// EightNode矩形相对于Grid的左间距
        /// </summary>
        public const double EightMarginLeft = 40;
        /// <summary>
        /// EightNode矩形相对于Grid的上间距
        /// </summary>
        public const double EightMarginTop = 20;

        /// <summary>
        /// 根据所在位置获取网格左上角基准坐标
        /// </summary>
        /// <param name="ActualPosition"></param>
        /// <returns></returns>
        public static Point GetReferPosition(Point ActualPosition)
        {
            // The % operator keeps the sign of the left operand, so subtracting it truncates
            // toward zero for negative positions too; X = -50 gives 0, not -1.
            double x = ActualPosition.X % GridWidth;
            if (x > 0)
            {
                // For example, X = 250 gives remainder 10, and (250 - 10) / 120 = 2.
                x = (ActualPosition.X - x) / GridWidth;
            }
            else
            {
                x = (ActualPosition.X - x) / GridWidth;
            }

            double y = ActualPosition.Y % GridHeight;
            if (y > 0)
            {
                // For example, Y = 150 gives remainder 10, and (150 - 10) / 70 = 2, so the point
                // (250, 150) maps to cell (2, 2).
                y = (ActualPosition.Y - y) / GridHeight;
            }
            else
            {
                y = (ActualPosition.Y - y) / GridHeight;
            }
            // The result holds cell indices, not pixels; pass it to GetActualPosition to get the
            // cell's corner back.
            return new Point(x, y);
        }

        public static Point GetActualPosition(Point ReferPosiition)
        {
            // Cell (2, 2) gives (240, 140). Indices are not checked, so fractional ones give
            // positions inside a cell.
            Point pos = new Point(ReferPosiition.X*GridWidth, ReferPosiition.Y*GridHeight);
            return pos;
        }
    }
}
