/*
 * Adds an attached Watermark property that shows grey hint text in an empty, unfocused TextBox by
 * painting the text as the box's background. Setting the property hooks the box's text and focus
 * events, and each of these events decides again whether the hint shows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.Common
{
    /// <summary>
    /// 控件附加属性：文本框水印（文本为空且未获得焦点时显示灰色提示文字）
    /// </summary>
    public static class ControlAttachProperty
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(string), typeof(ControlAttachProperty), new PropertyMetadata(null, OnWatermarkChanged));

        public static string GetWatermark(DependencyObject obj)
        {
            return (string)obj.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject obj, string value)
        {
            obj.SetValue(WatermarkProperty, value);
        }

        private static void OnWatermarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            // Only TextBox is handled; on any other element the value is stored but has no effect.
            if (textBox == null) return;
            // Detaching first keeps one handler per event when Watermark is set again.
            textBox.TextChanged -= TextBox_Changed;
            textBox.GotFocus -= TextBox_Changed;
            textBox.LostFocus -= TextBox_Changed;
            textBox.TextChanged += TextBox_Changed;
            textBox.GotFocus += TextBox_Changed;
            textBox.LostFocus += TextBox_Changed;
            UpdateWatermark(textBox);
        }

        private static void TextBox_Changed(object sender, RoutedEventArgs e)
        {
            UpdateWatermark((TextBox)sender);
        }

        private static void UpdateWatermark(TextBox textBox)
        {
            string watermark = GetWatermark(textBox);
            // The hint needs empty text, no keyboard focus and a non-empty watermark, so focusing
            // the box or typing one character removes it.
            if (string.IsNullOrEmpty(textBox.Text) && !textBox.IsKeyboardFocused && !string.IsNullOrEmpty(watermark))
            {
                TextBlock hint = new TextBlock { Text = watermark, Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) };
                textBox.Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
            }
            else
            {
                // Clearing the local value brings back the background from the style or the
                // default.
                textBox.ClearValue(Control.BackgroundProperty);
            }
        }
    }
}
