/*
 * Turns strings into display text through ConverterData and keeps each pair in a static dictionary
 * keyed by the original text. ConvertBack then scans that dictionary for a matching display text
 * to recover the original. Convert accepts a single string or a sequence of strings, and any other
 * value passes through unchanged. All instances share the cache, and no code here removes entries
 * from it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class DelimiterConverter : IValueConverter
    {
        static Dictionary<string, ConverterData> hash = new Dictionary<string, ConverterData>();

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IEnumerable<string>)
            {
                // Select is lazy, so lookups and cache additions happen only when the binding
                // target enumerates the result. A text that repeats in the sequence is added on
                // first sight and found in the cache after that.
                return (value as IEnumerable<string>).Select((x) =>
                {
                    ConverterData data;
                    if (hash.TryGetValue(x, out data))
                        return data.DisplayText;

                    data = new ConverterData(x);
                    hash.Add(data.OriginalText, data);

                    return data.DisplayText;
                });
            }
            else if (value is string)
            {
                ConverterData data;
                if (hash.TryGetValue(value as string, out data))
                    return data.DisplayText;

                data = new ConverterData(value as string);
                hash.Add(data.OriginalText, data);

                return data.DisplayText;
            }

            return value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is string)
            {
                string narrative = (string) value;

                // The first entry whose display text matches wins. If two originals share a
                // display text, dictionary enumeration order decides which one comes back. With no
                // match, the displayed text itself is returned.
                foreach (var item in hash)
                {
                    if (item.Value.DisplayText == narrative)
                        return item.Value.OriginalText;
                }

                return value;
            }

            return value;
        }
    }
}
