/*
 * Turns a DateTime, or a string in the exact form "dd.MM.yyyy", into a nullable DateTime through
 * AsNullable. ConvertBack hands a nullable DateTime to FromNullable. Any other input, including a
 * string that does not parse, becomes null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using ProfiCash.Common.Extensions;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Converters
{
    public class DateTimeToNullableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).AsNullable();
            }
            DateTime result;
            // The exact pattern and the invariant culture require a two-digit day and a two-digit
            // month, so a day written without its leading zero does not parse.
            if (value is string && DateTime.TryParseExact(value as string, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result.AsNullable();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime?)
            {
                return ((DateTime?)value).FromNullable();
            }
            // A non-null value that is not a DateTime fails the cast. A null value is returned
            // as null.
            return (DateTime?)value;
        }
    }
}
