/*
 * Maps a request-to-pay status name to a brush for display: rejected is red, received, pending and
 * sent are yellow, accepted is green, and anything else gets a brush with no colour set. The three
 * colours are read from application resources when the converter is created and can be replaced
 * through their setters, for example in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using ProfiCash.Common.Enums;
using ProfiCash.Helpers;

namespace ProfiCash.Converters
{
    public class RTPOrderStatusToColorConverter : IValueConverter
    {
        public Color GreenColor { get; set; } = ResourceHelper.GetResource<Color>("BooleanTrue");
        public Color YellowColor { get; set; } = ResourceHelper.GetResource<Color>("Yellow");
        public Color RedColor { get; set; } = ResourceHelper.GetResource<Color>("BooleanFalse");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string value yields an empty string rather than a brush.
            var requestStatus = value as string;
            if (requestStatus == null)
            {
                return string.Empty;
            }

            // Enum.TryParse matches member names case-sensitively, so "rejected" fails to parse
            // and falls through to the final default brush.
            if (Enum.TryParse(requestStatus, out RequestToPayRequestStatus dbState))
            {
                switch (dbState)
                {
                    case RequestToPayRequestStatus.REJECTED:
                        // A new brush is built on every call, so changing a colour property
                        // affects later conversions only.
                        return new SolidColorBrush(RedColor);

                    case RequestToPayRequestStatus.RECEIVED:
                    case RequestToPayRequestStatus.PENDING:
                    case RequestToPayRequestStatus.SEND:
                        return new SolidColorBrush(YellowColor);

                    case RequestToPayRequestStatus.ACCEPTED:
                        return new SolidColorBrush(GreenColor);

                    case RequestToPayRequestStatus.NONE:
                    case RequestToPayRequestStatus.ERROR:
                        return new SolidColorBrush();

                    default:
                        return new SolidColorBrush();
                }
            }
            return new SolidColorBrush();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("RTPOrderStatusToColorConverter is a one way converter.");
        }
    }
}
