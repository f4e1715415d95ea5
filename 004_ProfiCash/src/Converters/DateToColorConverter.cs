using ProfiCash.Helpers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Conveter that converts DateTime values to colors
    /// </summary>
    public class DateToColorConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Default color
            object result = Binding.DoNothing;

            // check the parameter, color could already be converted by its own converter
            if ((parameter != null) && (parameter is Color))
            {
                // Make a SolidColorBrush from color
                result = new SolidColorBrush((Color)parameter);
            }

            // Check if value is brush (could be already converted by another converter)
            if ((parameter != null) && (parameter is Brush))
            {
                // A Brush parameter replaces the brush made from a Color parameter; without a
                // parameter the target is left unchanged.
                result = (Brush)parameter;
            }

            // Check dates
            if ((value is DateTime date) && (date < DateTime.Now))
            {
                // A date earlier than the current local time gets the warning colour, overriding
                // any parameter colour; today with a time already passed counts as overdue.
                result = new SolidColorBrush(ResourceHelper.GetResource<Color>("Warning"));
            }

            // A non-DateTime value or a date not yet reached keeps the parameter colour or leaves
            // the target unchanged.
            return result;
        }

        /// <summary>
        /// Converts a value back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="NotSupportedException">DateToColorConverter is a one way converter.</exception>
        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(
                $"{nameof(DateToColorConverter)} is a one way converter.");
        }
    }
}
