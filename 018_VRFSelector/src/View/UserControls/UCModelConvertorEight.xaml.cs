/*
 * Sizes a diagram control for up to eight converter rows. Each count taken from the dictionary
 * becomes a row height of 110 per unit, and the control's height is the sum of all ten row heights
 * plus 15. The width is fixed at 620, with 180 for BModel and the remaining 440 for SLine.
 */
namespace VRFSelector.View.UserControls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCModelConvertorEight.xaml 的交互逻辑
    /// </summary>
    public partial class UCModelConvertorEight : UserControl
    {
        public UCModelConvertorEight()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keys 1 to 8 map to rows in order, and a missing key leaves that row at its XAML height.
        /// For keys 1, 3, 5 and 7 a zero count collapses the row to 0. For keys 2, 4 and 6 a zero
        /// is skipped and the default height is kept.
        /// </summary>
        public UCModelConvertorEight(Dictionary<int, int> ConvertorDic)
        {
            InitializeComponent();
            if (ConvertorDic.Keys.Contains(1))
                Row_one.Height = new GridLength(ConvertorDic[1] * 110);
            if (ConvertorDic.Keys.Contains(2) && ConvertorDic[2] != 0)
                Row_two.Height = new GridLength(ConvertorDic[2] * 110);
            if (ConvertorDic.Keys.Contains(3))
                Row_three.Height = new GridLength(ConvertorDic[3] * 110);
            if (ConvertorDic.Keys.Contains(4) && ConvertorDic[4] != 0)
                Row_four.Height = new GridLength(ConvertorDic[4] * 110);
            if (ConvertorDic.Keys.Contains(5))
                Row_five.Height = new GridLength(ConvertorDic[5] * 110);
            if (ConvertorDic.Keys.Contains(6) && ConvertorDic[6] != 0)
                Row_six.Height = new GridLength(ConvertorDic[6] * 110);
            if (ConvertorDic.Keys.Contains(7))
                Row_seven.Height = new GridLength(ConvertorDic[7] * 110);
            if (ConvertorDic.Keys.Contains(8))
            {
                if (ConvertorDic[8] - 1 > 0)
                {
                    // The last row gets one unit fewer plus 25. For example, a count of 3 gives
                    // 2*110+25 = 245, and a count of 1 or less keeps the default height.
                    Row_eight.Height = new GridLength((ConvertorDic[8] - 1) * 110 + 25);
                }
            }
            this.Width = 620;
            BModel.Width = 180;
            SLine.Width = this.Width - BModel.Width;
            // Rows nine and ten are never set here, so they add their XAML heights unchanged.
            this.Height = Row_one.Height.Value + Row_two.Height.Value + Row_three.Height.Value + Row_four.Height.Value + Row_five.Height.Value + Row_six.Height.Value + Row_seven.Height.Value + Row_eight.Height.Value + Row_nine.Height.Value + Row_ten.Height.Value + 15;
            TSpace.Height = this.Height - 32;
        }
    }
}
