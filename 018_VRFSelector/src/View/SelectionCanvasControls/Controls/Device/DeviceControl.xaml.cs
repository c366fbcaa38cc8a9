/*
 * Code-behind for a WPF control whose whole content comes from its XAML.
 */
using System.Windows.Controls;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Device
{
    /// <summary>
    /// Interaction logic for DeviceControl.xaml
    /// </summary>
    public partial class DeviceControl : UserControl
    {
        public DeviceControl()
        {
            // Builds the markup-defined visual tree before the control is used.
            InitializeComponent();            
        }            

    }
}
