/*
 * Picks one of two texts for a boolean, either from TrueText and FalseText or, per binding, from a
 * ConverterParameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class BooleanToTextConverter : IValueConverter
    {
        public string TrueText { get; set; } = string.Empty;
        public string FalseText { get; set; } = string.Empty;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-boolean value selects the false text.
            var boolValue = value as bool? ?? false;
            var trueText = TrueText;
            var falseText = FalseText;
            if (parameter != null)
            {
                // The parameter is split on ';' into true and false text, so "Yes;No" gives "Yes"
                // for true and "No" for false. It must contain a ';' because texts[1] is read, and
                // any further segments are ignored.
                var texts = parameter
                    .ToString()
                    .Split(new[] { ';' });

                // The parsed texts apply to this call only, so a shared instance keeps its
                // configured texts.
                trueText = texts[0];
                falseText = texts[1];
            }

            return boolValue ? trueText : falseText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"BooleanToTextConverter is a one way converter.");
        }
    }
}
