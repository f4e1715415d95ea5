/*
 * Maps a debit sequence code to display text. Without a parameter, "0" gives "w" and "1" gives
 * "e". With any parameter, they give the recurring and the once caption. Every other code gives
 * "?".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.Common.Resources;

namespace ProfiCash.Converters
{
    public class LSSequenzToDisplayTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool once = (parameter != null);

            // The value must not be null, because ToString is called on it directly.
            switch (value.ToString())
            {
                case "0":
                    // With a parameter, "0" breaks out of the switch and reaches the recurring
                    // caption below. Underscores are removed from both captions.
                    if(!once) return "w";
                    break;

                case "1":
                    if(once) return Captions.MandatesGeneration_DebitSequenceMandatesOnceCaption.Replace("_", "");
                    return "e";

                default:
                    return "?";
            }

            return Captions.MandatesGeneration_DebitSequenceMandatesRecurringCaption.Replace("_", "");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("LSSequenzToDisplayTextConverter is a one-way converter only.");
        }
    }
}
