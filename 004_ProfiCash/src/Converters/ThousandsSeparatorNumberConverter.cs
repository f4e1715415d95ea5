/*
 * Convert removes every '.', so "1.234.567" becomes "1234567". ConvertBack parses the text as a
 * long and formats it with the current culture's group separator.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class ThousandsSeparatorNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var temp = value as string;
            string convertedTemp = temp?.Replace(".", "");
            return convertedTemp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long temp = 0;
            long.TryParse(value as string, out temp);
            // Unparsable input leaves temp at 0, and the "#,###" format writes 0 as an empty
            // string.
            string convertedTemp = temp.ToString("#,###");
            return convertedTemp;
        }
    }
}
