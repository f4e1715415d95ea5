using System;
using System.Windows.Data;
using System.Windows.Media;
using ProfiCash.Helpers;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Takes any object as value and uses its string representation to determine its decimal value.
    /// If the value is negative, <see cref="negativeAmountColor"/> is returned, else <see cref="positiveAmountColor"/>.
    ///
    /// This Converter is intended to be used to color amounts in a grid according to their value.
    /// </summary>
    /// <example><c><TextBlock Text="{Binding TransactionValue}"
    ///               HorizontalAlignment="Right"
    ///               VerticalAlignment="Center"
    ///               Foreground="{Binding TransactionValue,
    ///                                  Converter={converters:AmountToColorConverter}}" /></c></example>
    public class AmountToColorConverter : IValueConverter
    {
        /// <summary>
        /// Both brushes are resolved once, when the type is first used. Later changes to these
        /// resources are not picked up.
        /// </summary>
        private static readonly SolidColorBrush positiveAmountColor = ResourceHelper.GetResource<SolidColorBrush>("TextForegroundBrush");
        private static readonly SolidColorBrush negativeAmountColor = ResourceHelper.GetResource<SolidColorBrush>("NegativeAmountBrush");
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return positiveAmountColor;
            // Parsing uses the current culture, so "-1,50" parses under German settings.
            // Unparsable text such as "abc" falls through to the positive colour, as does zero.
            bool isValidValue = decimal.TryParse(value.ToString(), out var amount);
            if (isValidValue && amount < 0) return negativeAmountColor;
            return positiveAmountColor;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("AmountToColorConverter is a one-way converter only!");
        }

        #endregion Implementation of IValueConverter
    }
}
