/*
 * Lays out a fixed diagram control that is 620 wide, split into 180 for BModel and the remainder
 * for SLine.
 */
namespace VRFSelector.View.UserControls
{
    using System.Windows.Controls;
    /// <summary>
    /// UCModelConvertorOne.xaml 的交互逻辑
    /// </summary>
    public partial class UCModelConvertorOne : UserControl
    {
        public UCModelConvertorOne()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_idus">机组数量</param>
        public UCModelConvertorOne(int _idus)
        {
            // _idus is not read. The height is the sum of the four XAML row heights plus 10, and
            // TSpace gets that height less 32.
            InitializeComponent();
            BModel.Width = 180;
            this.Width = 620;
            SLine.Width = this.Width - BModel.Width;
            this.Height = Row_one.Height.Value + Row_two.Height.Value + Row_three.Height.Value + Row_four.Height.Value + 10;
            TSpace.Height = this.Height - 32;
        }
    }
}
