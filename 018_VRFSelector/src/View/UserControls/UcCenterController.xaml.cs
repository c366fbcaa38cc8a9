/*
 * Code-behind that only loads the control's XAML and holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcCenterController.xaml 的交互逻辑
    /// </summary>
    public partial class UCCenterController : UserControl
    {
        public UCCenterController()
        {
            InitializeComponent();
        }
    }
}
