using System;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Shows true as a check mark and anything else as nothing.
    /// </summary>
    public class BooleanToCheckmarkConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as bool? == true ? "✔" : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("BooleanToCheckmarkConverter is a one way converter.");
        }
    }
}
