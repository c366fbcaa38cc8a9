/*
 * Code-behind that only loads the XAML layout and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcController.xaml 的交互逻辑
    /// </summary>
    public partial class UCController : UserControl
    {
        public UCController()
        {
            InitializeComponent();
        }
    }
}
