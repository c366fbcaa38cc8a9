/*
 * Converts an item's canvas position into a [column, row] index on the 120 by 70 grid defined in
 * GridConst.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace WpfDrawing.Companont
{
    /// <summary>
    /// 网格类
    /// </summary>
    [Serializable]
    public class GridHelper
    {
        /// <summary>
        /// 获取指定对象的位置
        /// </summary>
        /// <param name="ctr"></param>
        /// <returns></returns>
        public static int[] GetItemPostion(IBaseItem ctr)
        {
            ContentControl designerItem = ctr as ContentControl;
            double left = double.MaxValue;
            double top = double.MaxValue;
            left = Math.Min(Canvas.GetLeft(designerItem), left);
            top = Math.Min(Canvas.GetTop(designerItem), top);
            var result = GetItemPostion(left, top);
            return result;
        }

        public static int[] GetItemPostion(double left, double top)
        {
            // result[0] is the column and result[1] is the row. Left 250 and top 150 give [2, 2].
            // Any negative left gives column -1, while a negative top is truncated toward zero, so
            // top -30 gives row 0.
            int[] result = new int[2];
            if (left < 0)
            {
                result[0] = (-1);
            }
            else
            {
                result[0] = (int)(left / GridConst.GridWidth);
            }
            result[1] = (int)(top / GridConst.GridHeight);
            return result;
        }
    }
}
