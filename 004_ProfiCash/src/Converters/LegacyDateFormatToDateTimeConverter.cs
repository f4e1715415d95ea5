/*
 * Parses a "dd.MM.yy" string into a DateTime, or into text in FormatStrings.DateMask when the
 * target type is string. ConvertBack writes the two-digit-year form again. The static helpers run
 * both directions through one shared instance so code outside bindings can use them.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.Common.Resources;

namespace ProfiCash.Converters
{
	public class LegacyDateFormatToDateTimeConverter : IValueConverter
	{
		private static LegacyDateFormatToDateTimeConverter instance = new LegacyDateFormatToDateTimeConverter();

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			DateTime date;
			// The century of a two-digit year comes from the invariant calendar's TwoDigitYearMax.
			// Null or unparsable input returns null.
			if (value != null && DateTime.TryParseExact(value.ToString(), "dd.MM.yy", CultureInfo.InvariantCulture,
				DateTimeStyles.None, out date))
			{
				if (targetType == typeof(string))
					return date.ToString(FormatStrings.DateMask);
				return date;
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A DateTime is written as "dd.MM.yy", and null becomes an empty string. A string
			// value comes back unchanged, because strings ignore the format.
			return string.Format("{0:dd.MM.yy}", value);
		}

		#region Static Methods

		public static DateTime? Convert(string value)
		{
			// Asking for typeof(DateTime) makes Convert return a DateTime, or null when parsing
			// fails, so the cast to DateTime? holds.
			return (DateTime?) instance.Convert(value, typeof(DateTime), null, null);
		}

		public static string ConvertBack(DateTime value)
		{
			return (string) instance.ConvertBack(value, typeof(string), null, null);
		}

		#endregion
	}
}
