using System;
using System.Globalization;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Date field. The backend's text is "dd.MM.yy" (a four-digit year is read too); empty or
    /// unreadable text is DateTime.MinValue, the empty date, which is written back as "".
    /// </summary>
    public class DateMember : TMember<DateTime>
    {
        private static readonly string[] DateFormats = { "dd.MM.yy", "dd.MM.yyyy" };

        public override void FromString(string value)
        {
            DateTime.TryParseExact(value?.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);
            Value = date;
        }

        public override string AsString()
        {
            return Value == DateTime.MinValue ? string.Empty : Value.ToString("dd.MM.yy", CultureInfo.InvariantCulture);
        }
    }
}
