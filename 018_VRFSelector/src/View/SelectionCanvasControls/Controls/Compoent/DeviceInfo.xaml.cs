/*
 * Only loads the panel's XAML layout in its constructor and adds no state or behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.View.SelectionCanvasControls.ViewModel;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// 设备属性面板
    /// </summary>
    public partial class DeviceInfo : UserControl
    {
        public DeviceInfo()
        {
            InitializeComponent();
        }
    }
}
