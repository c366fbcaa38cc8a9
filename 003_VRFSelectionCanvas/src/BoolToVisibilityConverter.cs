/*
 * Maps a bool binding value to Visible when true and to Collapsed when false. The static
 * constructor creates one shared Instance for reuse, and ConvertBack always throws because only
 * the bool-to-visibility direction is provided.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 布尔值转可见性
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        public static BoolToVisibilityConverter Instance
        {
            get;
            private set;
        }

        static BoolToVisibilityConverter()
        {
            Instance = new BoolToVisibilityConverter();
        }

        public object Convert(object value, Type targetType, object parameter,
                                CultureInfo culture)
        {
            // The value is cast directly, so a null or non-bool input throws instead of falling
            // back to a default visibility.
            return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                    CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
