/*
 * Turns the backend's column type codes and cell texts into typed grid cell values. FromString
 * maps a code to a ColumnType by its first character alone. CreateGridCellValue then parses the
 * text into a GridCellValue of the matching .NET type, or returns an empty typed cell when the
 * text is null or empty.
 */
using System;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Common;
using System.Globalization;
using ProfiCash.Common;

namespace ProfiCash.ViewModels.Base
{
    internal static class ColomnTypeMethods
    {
        public static ColumnType FromString(this string typeAsString)
        {
            // Null, empty and unknown codes all become String; the check is case-sensitive, so "d"
            // is String as well.
            if (string.IsNullOrEmpty(typeAsString))
                return ColumnType.String;
            // Only the first character counts, for example "Date" and "D9" both give Date.
            switch (typeAsString[0])
            {
                case 'K':
                    return ColumnType.AccountNumber;
                case 'D':
                    return ColumnType.Date;
                case 'N':
                    return ColumnType.Decimal;
                case 'A':
                    return ColumnType.Amount;
                case 'I':
                    return ColumnType.Integer;
                case 'S':
                    return ColumnType.String;
                case 'B':
                    return ColumnType.IBAN;
                default:
                    return ColumnType.String;
            }
        }

        public static GridCellValue CreateEmptyGridCellValue(this ColumnType columnType)
        {
            // IBAN has no case of its own here and falls to the default string cell.
            switch (columnType)
            {
                case ColumnType.AccountNumber:
                    return new GridCellValue<string>();
                case ColumnType.Date:
                    return new GridCellValue<DateTime?>();
                case ColumnType.Decimal:
                case ColumnType.Amount:
                    return new GridCellValue<decimal?>();
                case ColumnType.Integer:
                    return new GridCellValue<int?>();
                case ColumnType.String:
                default:
                    return new GridCellValue<string>();
            }
        }

        public static GridCellValue CreateGridCellValue(this ColumnType columnType, string valueAsString)
        {
            // Empty text gives a typed cell whose Value keeps its default, so a Date column still
            // gets a DateTime? cell.
            if (string.IsNullOrEmpty(valueAsString))
                return columnType.CreateEmptyGridCellValue();
            switch (columnType)
            {
                case ColumnType.AccountNumber:
                    return StringToAccountNumberCell(valueAsString);
                case ColumnType.Date:
                    return StringToDateTimeCell(valueAsString);
                case ColumnType.Decimal:
                case ColumnType.Amount:
                    return StringToDecimalCell(valueAsString);
                case ColumnType.Integer:
                    return StringToIntegerCell(valueAsString);
                case ColumnType.String:
                default:
                    return StringToStringCell(valueAsString);
            }
        }

        private static GridCellValue<string> StringToAccountNumberCell(string s)
        {
            // Dots are removed, so "12.345.678" becomes "12345678".
            return new GridCellValue<string>() {Value = s.Replace(".", string.Empty)};
        }

        private static GridCellValue<int?> StringToIntegerCell(string s)
        {
            // int.Parse and decimal.Parse use the current culture and throw FormatException or
            // OverflowException on bad text.
            return new GridCellValue<int?>() {Value=int.Parse(s)};
        }

        private static GridCellValue<decimal?> StringToDecimalCell(string s)
        {
            return new GridCellValue<decimal?>() { Value = decimal.Parse(s) };
        }

        private static GridCellValue<DateTime?> StringToDateTimeCell(string s)
        {
            DateTime dateTime;
            // The formats are tried in order with the invariant culture; "05.03.24" matches the
            // first, "05.03.2024 14:30" the third, and the two-space variants accept a double
            // space before the time.
            if (DateTime.TryParseExact(s, "dd.MM.yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ||
                DateTime.TryParseExact(s, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ||
                DateTime.TryParseExact(s, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ||
                DateTime.TryParseExact(s, "dd.MM.yyyy  HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ||
                DateTime.TryParseExact(s, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ||
                DateTime.TryParseExact(s, "dd.MM.yyyy  HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                return new GridCellValue<DateTime?>() { Value = dateTime };
            // Text that matches none of the formats throws instead of giving an empty cell.
            throw new FormatException("Kein Datum: " + s);
        }

        private static GridCellValue<string> StringToStringCell(string s)
        {
            return new GridCellValue<string>() { Value = s };
        }
    }
}
