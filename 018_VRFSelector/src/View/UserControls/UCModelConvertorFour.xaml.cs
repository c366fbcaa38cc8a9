/*
 * Sizes a diagram control for up to four converter rows. Each dictionary count sets a row height
 * of 110 per unit, and the control's height is the sum of seven row heights plus 10. The width is
 * fixed at 620, split into 180 for BModel and 440 for SLine.
 */
namespace VRFSelector.View.UserControls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCModelConvertorFour.xaml 的交互逻辑
    /// </summary>
    public partial class UCModelConvertorFour : UserControl
    {
        public UCModelConvertorFour()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keys 1 to 4 map to rows, and a missing key keeps that row's XAML height. A zero count
        /// for key 2 is ignored, while a zero for key 1 or 3 collapses that row.
        /// </summary>
        public UCModelConvertorFour(Dictionary<int, int> ConvertorDic)
        {
            InitializeComponent();
            if (ConvertorDic.Keys.Contains(1))
                Row_one.Height = new GridLength(ConvertorDic[1] * 110);
            if (ConvertorDic.Keys.Contains(2))
            {
                if (ConvertorDic[2] != 0)
                {
                    Row_two.Height = new GridLength(ConvertorDic[2] * 110);
                }
            }
            if (ConvertorDic.Keys.Contains(3))
                Row_three.Height = new GridLength(ConvertorDic[3] * 110);
            if (ConvertorDic.Keys.Contains(4) && ConvertorDic[4] != 1)
            {
                if (ConvertorDic[4] != 0)
                {
                    // The last row has one unit fewer plus 25. For example, a count of 4 gives
                    // 3*110+25 = 355, and counts of 0 and 1 keep the default.
                    Row_four.Height = new GridLength((ConvertorDic[4] - 1) * 110 + 25);
                }
            }
            this.Width = 620;
            BModel.Width = 180;
            SLine.Width = this.Width - BModel.Width;
            // Rows five to seven keep their XAML heights.
            this.Height = Row_one.Height.Value + Row_two.Height.Value + Row_three.Height.Value + Row_four.Height.Value + Row_five.Height.Value + Row_six.Height.Value + Row_seven.Height.Value + 10;
            TSpace.Height = this.Height - 32;
        }
    }
}
