/*
 * WPF user control; its code-behind only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCOduController.xaml 的交互逻辑
    /// </summary>
    public partial class UCOduController : UserControl
    {
        public UCOduController()
        {
            // Without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
