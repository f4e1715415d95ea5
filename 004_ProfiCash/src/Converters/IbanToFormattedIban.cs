/*
 * Shows an IBAN-like value in upper case, split into groups of four characters. ConvertBack
 * upper-cases the text and removes every space, so the stored value has no separators.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class IbanToFormattedIban : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value?.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                string iban = text.ToUpper().Replace(" ", string.Empty);
                // Only text that starts with two letters followed by a letter or digit is
                // regrouped. For example, "de89370400" becomes "DE89 3704 00". Any other text
                // comes back exactly as given, spaces included.
                if (Regex.IsMatch(iban, "^[A-Z]{2}[A-Z0-9]"))
                {
                    text = Regex.Replace(iban, ".{4}", "$0 ").Trim();
                    if (string.IsNullOrEmpty(text))
                        text = value.ToString();
                }
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value?.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.ToUpper().Replace(" ", string.Empty);
            }
            return text;
        }
    }
}
