/*
 * Maps a debit type code to display text. Without a parameter, "0" gives "B" and "1" gives "F".
 * With any parameter, they give the basic and the enterprise caption. Every other code gives "?".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.Common.Resources;

namespace ProfiCash.Converters
{
    public class LSArtToDisplayTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool enterprise = (parameter != null);

            // The value must not be null, because ToString is called on it directly.
            switch (value.ToString())
            {
                case "0":
                    // With a parameter, "0" breaks out of the switch and reaches the basic caption
                    // below. Underscores are removed from both captions before they are shown.
                    if (!enterprise) return "B";
                    break;

                case "1":
                    if (enterprise) return Captions.MandatesGeneration_DebitTypeEnterpriseCaption.Replace("_", "");
                    return "F";

                default:
                    return "?";
            }

            return Captions.MandatesGeneration_DebitTypeBasicCaption.Replace("_", "");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("LSArtToDisplayTextConverter is a one-way converter only.");
        }
    }
}
