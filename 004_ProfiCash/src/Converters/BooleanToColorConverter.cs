using ProfiCash.Helpers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Class BooleanToColorConverter.
    /// Implements the <see cref="System.Windows.Data.IValueConverter" />
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class BooleanToColorConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the color that is used for <see langword="true"/> values.
        /// </summary>
        /// <value>The color used for <see langword="true"/> values.</value>
        public Color TrueColor { get; set; } = ResourceHelper.GetResource<Color>("BooleanTrue");

        /// <summary>
        /// Gets or sets the color that is used for <see langword="false"/> values.
        /// </summary>
        /// <value>The color used for <see langword="false"/> values.</value>
        public Color FalseColor { get; set; } = ResourceHelper.GetResource<Color>("BooleanFalse");

        /// <summary>
        /// Converts a <see langword="bool" /> value to a <see cref="T:System.Windows.Media.Brushes" /> object.
        /// </summary>
        /// <param name="value">The object that the <see cref="T:System.Windows.Controls.TextBlock" /> passes to the converter from the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An optional conversion parameter used for conversion direction or a marker for opposite direction.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>A <see cref="T:System.Windows.Media.Brushes" /> object that is based on <paramref name="value" />.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true selects TrueColor; null and non-bool values are shown as false.
            bool isValid = value is bool boolean && boolean;
            // A new brush is created on every conversion.
            return !isValid
            ? new SolidColorBrush(FalseColor)
            : new SolidColorBrush(TrueColor);
        }

        /// <summary>
        /// Converts a <see cref="T:System.Windows.Media.Brushes" /> object to a <see langword="bool" />.
        /// </summary>
        /// <param name="value">The object that is passed to the implementation of this interface.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An optional conversion parameter used for conversion direction or a marker for opposite direction.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>A <see cref="T:System.Windows.Media.Brushes" /> object that is based on <paramref name="value" />.</returns>
        /// <exception cref="System.NotSupportedException">BooleanToColorConverter is a one way converter.</exception>
        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(
                $"{nameof(BooleanToColorConverter)} is a one way converter.");
        }
    }
}
