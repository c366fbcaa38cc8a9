/*
 * Loads the indoor unit detail control's XAML layout and adds no other logic.
 */
using System.Windows.Controls;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcIduDetail.xaml 的交互逻辑
    /// </summary>
    public partial class UcIduDetail : UserControl
    {
        public UcIduDetail()
        {
            InitializeComponent();
        }
    }
}
