using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Editors;

namespace ProfiCash.Converters
{
    /// <summary>
    /// <see cref="IValueConverter"/> to calculate width from a string.
    /// </summary>
    /// <remarks>Can only be used as single value converter.</remarks>
    public class WidthFromStringConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts a string into a <see cref="Double"/> width, relative to the font family, style, weight, stretch and size
        /// of the <see cref="DevExpress.Xpf.Editors.TextEdit"/> given as source of this binding.
        /// </summary>
        /// <param name="value">The value produced by the binding source. Must be of type <see cref="DevExpress.Xpf.Editors.TextEdit"/> otherwise <see cref="DependencyProperty.UnsetValue"/> will be returned.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The string whose width is calculated.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A <see cref="Double"/> value which represends the width of the given string calculated based on FontFamily, FontStyle, FontWeight, FontSize of the given <see cref="DevExpress.Xpf.Editors.TextEdit"/>.
        /// If any parameter is null, <see cref="DependencyProperty.UnsetValue"/> will be returned.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The editor supplies the font, and the parameter supplies the text to measure.
            TextEdit textEdit = value as TextEdit;
            string text = parameter as string;
            if (textEdit == null || text == null)
                return DependencyProperty.UnsetValue;

            // The width follows the font family, style, weight, stretch and size, at a
            // pixels-per-dip of 1.0. The brush has no effect on the width.
            FormattedText ft = new FormattedText(text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(textEdit.FontFamily, textEdit.FontStyle, textEdit.FontWeight, textEdit.FontStretch),
                textEdit.FontSize,
                Brushes.Black,
                1.0);
            return ft.Width;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="NotSupportedException">Converting back to a string width is not possible since the converter requires the dependency objects set on the parent.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("WidthFromStringConverter really is a one way converter.");
        }

        #endregion Implementation of IValueConverter
    }
}
