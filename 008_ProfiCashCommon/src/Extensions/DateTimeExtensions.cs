using System;

namespace ProfiCash.Common.Extensions
{
    /// <summary>
    /// DateTime.MinValue stands for "no date" where a date cannot be null.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The date, or null when it is DateTime.MinValue.
        /// </summary>
        public static DateTime? AsNullable(this DateTime date)
        {
            return date == DateTime.MinValue ? null : date;
        }

        /// <summary>
        /// The date, or DateTime.MinValue when it is null.
        /// </summary>
        public static DateTime FromNullable(this DateTime? date)
        {
            return date ?? DateTime.MinValue;
        }
    }
}
