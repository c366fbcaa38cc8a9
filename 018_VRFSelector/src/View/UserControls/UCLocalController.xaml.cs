/*
 * Loads the local controller control's XAML layout; the code here defines no other behaviour.
 */
using System.Windows.Controls;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCLocalController.xaml 的交互逻辑
    /// </summary>
    public partial class UCLocalController : UserControl
    {
        public UCLocalController()
        {
            InitializeComponent();

        }
    }
}
