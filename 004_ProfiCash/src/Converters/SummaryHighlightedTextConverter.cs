/*
 * Pulls the negative numbers out of a text and joins them, one per line. As a MarkupExtension that
 * returns itself, it can be written inline in XAML without being declared as a resource.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Text.RegularExpressions;
using System.Linq;

namespace ProfiCash.Converters
{
    public class SummaryHighlightedTextConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The pattern is a minus sign, then any number of groups of one to three digits each
        /// closed by '.' or ',', then one or two digits. For example, "Saldo -1.234,56" yields
        /// "-1.234,56".
        /// </summary>
        private readonly Regex regex = new Regex(@"-(\d{1,3}(\.|,))*\d{1,2}");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a string or null, because the cast throws for any other type. Null and
            // empty text are returned unchanged.
            var text = (string)value;
            if (!string.IsNullOrEmpty(text))
            {
                var matches = regex.Matches(text).Cast<Match>().Select(x => x.Value);
                return string.Join("\n", matches);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
