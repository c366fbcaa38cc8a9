/*
 * Passes a bound bool through unchanged when the converter parameter is "0", and negates it for
 * any other parameter, in both binding directions.
 */
using System;
using System.Windows.Data;
namespace VRFSelector.View.ConverterClass
{
    [Serializable]
    public class TrueFlaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                bool boolvalue = (bool)value;
                // For example, parameter "0" with true gives true, while parameter "1" or any
                // other text with true gives false.
                switch (parameter.ToString())
                {
                    case "0":return boolvalue;
                    default: return !boolvalue;
                }
            }
            catch (Exception)
            {
               
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolvalue = (bool)value;
            // This uses the same mapping as Convert, so a round trip with one parameter gives back
            // the original bool.
            switch (parameter.ToString())
            {
                case "0": return boolvalue;
                default: return !boolvalue;
            }
        }
    }
}
