/*
 * Turns a number into a Thickness with only the top side set, for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class DoubleToTopMarginConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double input = 0.0;
            // The value's text is parsed, so 8.0 and "8" both give Thickness(0, 8, 0, 0). Null or
            // unparsable input gives null.
            var result = double.TryParse(value?.ToString(), out input)
                ? new System.Windows.Thickness(0, input, 0, 0)
                : (System.Windows.Thickness?)null;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        #endregion
    }
}
