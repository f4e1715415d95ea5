/*
 * Maps a request-to-pay status name to a status glyph, grouped the same way as the colour
 * converter. Rejected gives a cross and received, pending and sent give an asterisk. Accepted
 * gives a check mark, and none, error, unparsable or non-string input give an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.Common.Enums;

namespace ProfiCash.Converters
{

    public class RTPOrderStatusToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var requestStatus = value as string;
            if (requestStatus == null)
            {
                return string.Empty;
            }

            // Parsing is by exact member name, so any other spelling gives the empty string.
            if (Enum.TryParse(requestStatus, out RequestToPayRequestStatus dbState))
            {
                switch (dbState)
                {
                    case RequestToPayRequestStatus.REJECTED:
                        return "✖";

                    case RequestToPayRequestStatus.RECEIVED:
                    case RequestToPayRequestStatus.PENDING:
                    case RequestToPayRequestStatus.SEND:
                        return "✱";

                    case RequestToPayRequestStatus.ACCEPTED:
                        return "✔";

                    case RequestToPayRequestStatus.NONE:
                    case RequestToPayRequestStatus.ERROR:
                        return string.Empty;

                    default:
                        return string.Empty;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported and throws.
            throw new NotImplementedException();
        }
    }
}
