using ProfiCash.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converts a value (int, double [...], string) to a color based on it's sign value.
    /// </summary>
    /// <remarks>
    /// Use this converter if you wish to colorize a value according to its sign, NOT to colorize
    /// an explicit (binary) On/Off-State like "Profit/Loss".<br/>
    /// Please note that ConvertBack is not supported.
    /// </remarks>
    [ValueConversion(typeof(int), typeof(Brush))]
    [ValueConversion(typeof(double), typeof(Brush))]
    [ValueConversion(typeof(byte), typeof(Brush))]
    [ValueConversion(typeof(long), typeof(Brush))]
    [ValueConversion(typeof(float), typeof(Brush))]
    [ValueConversion(typeof(uint), typeof(Brush))]
    [ValueConversion(typeof(short), typeof(Brush))]
    [ValueConversion(typeof(sbyte), typeof(Brush))]
    [ValueConversion(typeof(ushort), typeof(Brush))]
    [ValueConversion(typeof(ulong), typeof(Brush))]
    [ValueConversion(typeof(decimal), typeof(Brush))]
    [ValueConversion(typeof(string), typeof(Brush))]
    public class SignColorConverter : IValueConverter
    {
        /// <summary>
        /// The brushes are read once when the type is first used; later theme changes do not affect
        /// them.
        /// </summary>
        private static readonly Brush DefaultNegativeBrush = ResourceHelper.GetResource<SolidColorBrush>("NegativeAmountBrush");
        private static readonly Brush DefaultPositiveBrush = ResourceHelper.GetResource<SolidColorBrush>("PositiveAmountBrush");
        /// <summary>
        /// Zero shares the positive brush unless ZeroBrush is set.
        /// </summary>
        private static readonly Brush DefaultZeroBrush = ResourceHelper.GetResource<SolidColorBrush>("PositiveAmountBrush");

        /// <summary>
        /// Gets or sets the brush that represents a negative value (Values less than zero).
        /// </summary>
        /// <value>The brush that represents a negative value.</value>
        public Brush NegativeBrush
        { get; set; }

        /// <summary>
        /// Gets or sets the brush that represents a positive value (Values greater than zero).
        /// </summary>
        /// <value>The brush that represents a positive value.</value>
        public Brush PositiveBrush
        { get; set; }

        /// <summary>
        /// Gets or sets the brush that represents a zero value.
        /// </summary>
        /// <value>The brush that represents a zero value.</value>
        public Brush ZeroBrush
        { get; set; }

        /// <summary>
        /// Converts a value to a color / brush.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type; ignored.</param>
        /// <param name="parameter">The parameter; ignored.</param>
        /// <param name="culture">The culture; ignored.</param>
        /// <returns>The color / brush representing the sign of the value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!IsSupportedType(value))
            {
                // DoNothing leaves the target property as it is, so null, empty strings and other
                // types keep the previous colour.
                return Binding.DoNothing;
            }

            // Strings are parsed with the current culture; a non-numeric string throws a
            // FormatException here.
            double v = System.Convert.ToDouble(value);
            if (v < 0.0d)
            {
                // An instance brush set in XAML takes priority over the resource default.
                return NegativeBrush ?? DefaultNegativeBrush;
            }
            if (v > 0.0d)
            {
                return PositiveBrush ?? DefaultPositiveBrush;
            }

            return ZeroBrush ?? DefaultZeroBrush;
        }

        /// <summary>
        /// Empty strings are excluded because they cannot be converted to a number.
        /// </summary>
        private static bool IsSupportedType(object value)
        { return value is int || value is double || value is byte || value is long || value is float || value is uint || value is short || value is sbyte || value is ushort || value is ulong || value is decimal || (value is string && !string.IsNullOrEmpty(value as string)); }

        /// <summary>Not supported for this converter, will throw NotSupportedException..</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { throw new NotSupportedException(); }
    }
}
