/*
 * Code-behind for a user control that exposes one DeviceData dependency property and makes itself
 * the data context of its ShapeWave element, so XAML bindings there read DeviceData from this
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// ShapeWaveWind.xaml 的交互逻辑
    /// </summary>
    public partial class ShapeWaveWind : UserControl
    {
        /// <summary>
        /// Defaults to null, so ShapeWave bindings see no device until one is assigned.
        /// </summary>
        public static readonly DependencyProperty DeviceDataProperty = DependencyProperty.Register("DeviceData", typeof(DeviceData), typeof(ShapeWaveWind), new PropertyMetadata(null, OnSelectedChanged));
        private static void OnSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var infobox = (d as ShapeWaveWind);
            if (infobox != null)
            {
                infobox.DeviceData = (DeviceData)e.NewValue;
            }
        }
        public DeviceData DeviceData
        {
            get
            {
                return (DeviceData)GetValue(DeviceDataProperty);
            }
            set
            {
                SetValue(DeviceDataProperty, value);
            }
        }
        public ShapeWaveWind()
        {
            InitializeComponent();
            this.ShapeWave.DataContext = this;
        }
    }
}
