/*
 * Builds a zoom panel for a canvas hosted in a ScrollViewer. The panel has a slider from 10 to 400
 * percent, a percent label, and a thumbnail painted by a VisualBrush of the canvas. Each slider
 * change runs ApplyZoom, which sets a ScaleTransform as the canvas LayoutTransform. Setting the
 * ScrollViewer property rebuilds the thumbnail and applies the current zoom to the new content.
 * ResizeZoom and ResetScale only move the slider, so all scaling goes through the same ApplyZoom
 * path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace VRFSelector.View.ViewCommon
{
    /// <summary>
    /// 画布缩放控件：缩略图加缩放滑块。
    /// The canvas is the content of ScrollViewer; the zoom is a percentage applied to the canvas as a
    /// LayoutTransform, so the scroll viewer's extent follows the scale.
    /// </summary>
    public class ZoomBox : UserControl
    {
        private const double MinZoom = 10;
        private const double MaxZoom = 400;
        private const double ZoomStep = 10;

        /// <summary>
        /// Starts at 100, which is scale 1.0.
        /// </summary>
        private readonly Slider zoomSlider = new Slider { Minimum = MinZoom, Maximum = MaxZoom, Value = 100, Width = 120, VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBlock zoomText = new TextBlock { Width = 40, Text = "100%", VerticalAlignment = VerticalAlignment.Center, TextAlignment = TextAlignment.Right };
        private readonly Rectangle thumbnail = new Rectangle();

        public static readonly DependencyProperty ScrollViewerProperty =
            DependencyProperty.Register("ScrollViewer", typeof(ScrollViewer), typeof(ZoomBox), new FrameworkPropertyMetadata(null, OnScrollViewerChanged));

        public ScrollViewer ScrollViewer
        {
            get { return (ScrollViewer)GetValue(ScrollViewerProperty); }
            set { SetValue(ScrollViewerProperty, value); }
        }

        public ZoomBox()
        {
            DockPanel panel = new DockPanel { Background = Brushes.WhiteSmoke };
            StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal };
            bar.Children.Add(zoomSlider);
            bar.Children.Add(zoomText);
            DockPanel.SetDock(bar, Dock.Bottom);
            panel.Children.Add(bar);
            panel.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = thumbnail });
            Content = panel;
            zoomSlider.ValueChanged += (s, e) => ApplyZoom();
        }

        /// <summary>
        /// Runs each time ScrollViewer is assigned. If the new viewer has no FrameworkElement
        /// content, the thumbnail is cleared and no transform is applied.
        /// </summary>
        private static void OnScrollViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomBox box = (ZoomBox)d;
            FrameworkElement canvas = box.Canvas;
            box.thumbnail.Fill = canvas == null ? null : new VisualBrush(canvas) { Stretch = Stretch.Uniform };
            box.ApplyZoom();
        }

        /// <summary>
        /// This is the ScrollViewer's content, which is not the same object as DesignerCanvas.
        /// </summary>
        private FrameworkElement Canvas
        {
            get { return ScrollViewer == null ? null : ScrollViewer.Content as FrameworkElement; }
        }

        private void ApplyZoom()
        {
            // Converts the slider percent to a factor. For example, 150 gives 1.5, and the label
            // shows "150%".
            double scale = zoomSlider.Value / 100;
            zoomText.Text = string.Format("{0:0}%", zoomSlider.Value);
            if (Canvas != null)
            {
                // A LayoutTransform changes the measured size, so the scroll extent grows and
                // shrinks with the zoom.
                Canvas.LayoutTransform = new ScaleTransform(scale, scale);
            }
        }

        /// <summary>
        /// 放大(true)或缩小(false)一档
        /// </summary>
        public void ResizeZoom(bool zoomIn)
        {
            // Each step is 10 points. The WPF Slider clamps Value to 10–400, so zooming in at 400
            // stays at 400.
            zoomSlider.Value += zoomIn ? ZoomStep : -ZoomStep;
        }

        /// <summary>
        /// 画布（设备定位用）
        /// </summary>
        public VRFSelectionCanvas.DesignerCanvas DesignerCanvas { get; set; }

        /// <summary>
        /// 恢复原始大小
        /// </summary>
        public void ResetScale()
        {
            zoomSlider.Value = 100;
        }

        /// <summary>
        /// 滚动画布，使设备位于可视区域中心
        /// </summary>
        public void FocusCanvasCenterToDevice(VRFSelectionCanvas.DeviceVm dvm)
        {
            if (DesignerCanvas == null || ScrollViewer == null || dvm == null)
                return;
            // Converts the device centre from canvas coordinates into viewer coordinates, which
            // includes the current scale.
            Point center = DesignerCanvas.TranslatePoint(new Point(dvm.Left + dvm.ItemWidth / 2, dvm.Top + dvm.ItemHeight / 2), ScrollViewer);
            // Moves the offset so that point lands at mid-viewport. For example, offset 200, point
            // X 900 and viewport 600 give 200 + 900 − 300 = 800.
            ScrollViewer.ScrollToHorizontalOffset(ScrollViewer.HorizontalOffset + center.X - ScrollViewer.ViewportWidth / 2);
            ScrollViewer.ScrollToVerticalOffset(ScrollViewer.VerticalOffset + center.Y - ScrollViewer.ViewportHeight / 2);
        }

        /// <summary>
        /// 当前缩放率（百分比，100 为原始大小）
        /// </summary>
        public double GetValue()
        {
            return zoomSlider.Value;
        }
    }
}
