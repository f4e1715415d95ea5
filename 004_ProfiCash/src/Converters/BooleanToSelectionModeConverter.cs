/*
 * Converts a boolean into a grid MultiSelectMode. Each derived converter supplies the mode for
 * true, and the binding's ConverterParameter can name the mode for false. ConvertBack throws
 * NotSupportedException, so these converters work one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Converters
{
    public abstract class BooleanToSelectionModeBaseConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        protected object Convert(object value, MultiSelectMode trueValue, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-boolean value counts as false.
            var boolValue = value as bool? ?? false;
            var stringValue = parameter as string;
            var falseValue = MultiSelectMode.None;

            if (stringValue != null)
            {
                // The parameter must be an exact MultiSelectMode member name such as "Cell"; if
                // parsing fails, TryParse leaves the enum's default value in falseValue.
                Enum.TryParse(stringValue, out falseValue);
            }
            
            return boolValue ? trueValue : falseValue;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{GetType().Name} is a one way converter.");
        }
    }


    public class BooleanToRowSelectionModeConverter : BooleanToSelectionModeBaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, true gives Row, and false with parameter "Cell" gives Cell.
            return Convert(value, MultiSelectMode.Row, targetType, parameter, culture);
        }
    }

    public class BooleanToMultiRowSelectionModeConverter : BooleanToSelectionModeBaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, MultiSelectMode.MultipleRow, targetType, parameter, culture);
        }
    }
}
