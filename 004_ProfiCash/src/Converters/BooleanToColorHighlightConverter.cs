using ProfiCash.Helpers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Class BooleanToColorHighlightConverter.
    /// Implements the <see cref="System.Windows.Data.IValueConverter" /></summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class BooleanToColorHighlightConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the color that is used for highlighting.
        /// </summary>
        /// <value>The color used for highlighting.</value>
        public Color HighlightColor { get; set; } = ResourceHelper.GetResource<Color>("Warning");

        /// <summary>
        /// Gets or sets the default color that is used.
        /// </summary>
        /// <value>The color used by default from theme.</value>
        public Color DefaultColor { get; set; } = ResourceHelper.GetResource<Color>("Black");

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
            // Only a boxed true highlights; null, false or any non-bool value falls back to
            // DefaultColor.
            bool isValid = value is bool boolean && boolean;

            // A non-null parameter is cast to Color, so a string parameter from XAML throws here;
            // it must already be a Color instance.
            Color color = parameter == null ? HighlightColor : (Color)parameter;

            // A new brush is created on every call, so each bound element gets its own unfrozen
            // brush.
            return !isValid
            ? new SolidColorBrush(DefaultColor)
            : new SolidColorBrush(color);
        }

        /// <summary>
        /// Converts a <see cref="T:System.Windows.Media.Brushes" /> object to a <see langword="bool" />.
        /// </summary>
        /// <param name="value">The object that is passed to the implementation of this interface.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An optional conversion parameter used for conversion direction or a marker for opposite direction.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>A <see cref="T:System.Windows.Media.Brushes" /> object that is based on <paramref name="value" />.</returns>
        /// <exception cref="System.NotSupportedException">BooleanToColorHighlightConverter is a one way converter.</exception>
        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be OneWay; a TwoWay binding reaches this and
            // throws.
            throw new NotSupportedException(
                $"{nameof(BooleanToColorHighlightConverter)} is a one way converter.");
        }
    }
}
