/*
 * WPF code-behind that adds nothing beyond what its XAML markup defines.
 */
using System.Windows.Controls;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Device
{
    /// <summary>
    /// Interaction logic for DeviceBranch.xaml
    /// </summary>
    public partial class DeviceBranch : UserControl
    {
        public DeviceBranch()
        {
            // Loads the XAML tree, so named elements exist only after this call.
            InitializeComponent();
            
        }

    }
}
