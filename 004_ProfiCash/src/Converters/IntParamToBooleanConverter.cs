/*
 * Maps an int binding value to true when it equals the parameter, and maps true back to that
 * parameter, as a radio button group needs.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class IntParamToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int? intValue = value as int?;

            int intParameter = System.Convert.ToInt32(parameter);

            return intValue.HasValue && (intValue.Value == intParameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool boolValue = System.Convert.ToBoolean(value);
            int intParameter = System.Convert.ToInt32(parameter);

            // A false value writes -1 back to the source.
            return boolValue ? intParameter : -1;
        }
    }
}
