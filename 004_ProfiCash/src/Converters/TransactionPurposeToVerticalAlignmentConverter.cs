using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converter to change the vertical alignment of the purpose text block in a <see cref="DevExpress.Xpf.Grid.GridControl"/>
    /// depending on the value, which is expected to be of type <see cref="string"/>:
    /// Top alignment if any of the special line break chars is in the string, center alignment otherwise.
    /// </summary>
    public class TransactionPurposeToVerticalAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// The whole sequence must occur together. A lone "\n" or a lone "\r" does not count as a
        /// line break here.
        /// </summary>
        public const string LineBreakCharacters = "\r\n";

        #region Implementation of IValueConverter

        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any object is accepted through its string form. Multi-line purposes are top-aligned
            // so their first line lines up with the other cells, while single-line text stays
            // centred.
            VerticalAlignment result = value != null && value.ToString().Contains(LineBreakCharacters)
                ? VerticalAlignment.Top
                : VerticalAlignment.Center;
            return result;
        }

        /// <summary>
        /// Converts a value. In this specific case most probably not required, because this converter is 
        /// intended to be used for grid cell templates only.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Implementation of IValueConverter
    }
}
