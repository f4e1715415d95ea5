using System;
using System.Globalization;
using ProfiCash.Interfaces.Models.AssignmentCriteria;

namespace ProfiCash.Models.AssignmentCriteria
{
    /// <summary>
    /// A transaction field that assignment rules can test: its id, caption, kind and maximum
    /// length, and how its values are shown, written to the criteria file and read back from it.
    /// </summary>
    public class TransactionField : ITransactionField
    {
        /// <summary>
        /// The criteria file is written and read in the German format whatever the machine's
        /// culture, so a file stays readable on every machine: amounts with a decimal comma,
        /// dates as dd.MM.yyyy.
        /// </summary>
        private static readonly CultureInfo FileCulture = CultureInfo.GetCultureInfo("de-DE");
        private const string FileDateFormat = "dd.MM.yyyy";

        public int Id { get; set; }
        public string Caption { get; set; }
        public TransactionFieldType Type { get; set; }
        public int MaxLength { get; set; }

        public string DisplayValue(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case DateTime date:
                    return date.ToShortDateString();
                case decimal amount:
                    return amount.ToString("N2");
                default:
                    return value.ToString();
            }
        }

        public string FormatValueToSaveIt(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case DateTime date:
                    return date.ToString(FileDateFormat, FileCulture);
                case decimal amount:
                    return amount.ToString(FileCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Reads a value written by FormatValueToSaveIt as this field's kind; a text that does not
        /// fit the kind throws.
        /// </summary>
        public object LoadValue(string value)
        {
            switch (Type)
            {
                case TransactionFieldType.DecimalType:
                    return decimal.Parse(value, NumberStyles.Number, FileCulture);
                case TransactionFieldType.DateTimeType:
                    return DateTime.ParseExact(value, FileDateFormat, FileCulture);
                default:
                    return value;
            }
        }

        public object ValueToMaxLength(object value)
        {
            if (value is string text && MaxLength > 0 && text.Length > MaxLength)
            {
                return text.Substring(0, MaxLength);
            }
            return value;
        }
    }
}
