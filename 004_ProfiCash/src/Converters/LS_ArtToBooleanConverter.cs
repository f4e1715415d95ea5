using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converts an integer value to a bool value e.g. for use in RadioButtons
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ValueConversion(typeof(bool), typeof(int))]
    internal class LS_ArtToBooleanConverter : IValueConverter
    {
        #region Converter Members

        /// <summary>
        /// Converts the value
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only boxed int values match; other numeric types or strings give false.
            int? intParameter = value as int?;
            string stringParameter = parameter as string;

            // Compares the integer with the parameter as text, so "1" matches 1 but " 1" or "01"
            // do not.
            return intParameter.HasValue && (stringParameter != null) && (intParameter.ToString() == stringParameter);
        }

        /// <summary>Converts the value back</summary>
        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Return the converted value.
            string stringParameter = parameter as string;
            // An unchecked radio button writes nothing back, so it cannot overwrite the option
            // that the newly checked button of the group has just set.
            if ((true.Equals(value)) && (stringParameter != null))
            {
                // Throws FormatException if the parameter is not a whole number.
                return System.Convert.ToInt32(stringParameter);
            }
            // Return default value if binding fails; an unchecked button writes nothing.

            return true.Equals(value) ? 0 : Binding.DoNothing;
        }

        #endregion Converter Members
    }
}
