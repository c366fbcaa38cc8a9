/*
 * Sizes a diagram control for up to two converter rows. The row counts come from the dictionary,
 * and the control's height is the sum of five row heights plus 10. The width is fixed at 620,
 * split into 180 for BModel and 440 for SLine.
 */
namespace VRFSelector.View.UserControls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// UCModelConvertorTwo.xaml 的交互逻辑
    /// </summary>
    public partial class UCModelConvertorTwo : UserControl
    {
        public UCModelConvertorTwo()
        {
            InitializeComponent();
        }

        public UCModelConvertorTwo(Dictionary<int, int> ConvertorDic)
        {
            InitializeComponent();
            // A positive count gives 110 per unit. A zero or negative count still leaves a 20-high
            // row rather than collapsing it.
            if (ConvertorDic.Keys.Contains(1))
                if (ConvertorDic[1] > 0)
                {
                    Row_one.Height = new GridLength(ConvertorDic[1] * 110);
                }
                else
                {
                    Row_one.Height = new GridLength(20);
                }

            if (ConvertorDic.Keys.Contains(2) && ConvertorDic[2] != 1)
            {
                // The second row has one unit fewer plus 25. For example, a count of 3 gives 245,
                // and counts of 1 or less keep the XAML height.
                if (ConvertorDic[2] - 1 > 0)
                {
                    Row_two.Height = new GridLength((ConvertorDic[2] - 1) * 110 + 25);
                }
            }

            this.Width = 620;
            BModel.Width = 180;
            SLine.Width = this.Width - BModel.Width;
            // Rows three to five keep their XAML heights, and TSpace spans the total height less
            // 32.
            this.Height = Row_one.Height.Value + Row_two.Height.Value + Row_three.Height.Value + Row_four.Height.Value + Row_five.Height.Value + 10;
            TSpace.Height = this.Height - 32;
        }
    }
}
