/*
 * Converts between plain strings and SecureString in both binding directions. The result is picked
 * by the target type, not by the direction, so Convert and ConvertBack behave the same. A null or
 * empty string becomes an empty SecureString, an empty SecureString becomes an empty string, and
 * any other target type gives null.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class SecureStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(SecureString))
            {
                SecureString secureString = new SecureString();

                // Characters are appended one at a time, because SecureString has no constructor
                // that takes a managed string.
                if (value is string stringValue && !string.IsNullOrEmpty(stringValue))
                {
                    foreach (char c in stringValue)
                    {
                        secureString.AppendChar(c);
                    }
                }

                return secureString;
            }

            if (targetType == typeof(string))
            {
                string convertedString = null;

                // A value that is not a SecureString leaves the result null.
                if (value is SecureString secValue)
                {
                    convertedString = secValue == null || secValue.Length == 0 ? string.Empty : ToPlainString(secValue);
                }

                return convertedString;
            }

            return null;
        }

        /// <summary>
        /// Mirrors Convert: the target type, not the direction, decides what is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(SecureString))
            {
                SecureString secureString = new SecureString();

                if (value is string stringValue && !string.IsNullOrEmpty(stringValue))
                {
                    foreach (char c in stringValue)
                    {
                        secureString.AppendChar(c);
                    }
                }

                return secureString;
            }

            if (targetType == typeof(string))
            {
                string convertedString = null;

                if (value is SecureString secValue)
                {
                    convertedString = secValue == null || secValue.Length == 0 ? string.Empty : ToPlainString(secValue);
                }

                return convertedString;
            }

            return null;
        }

        private static string ToPlainString(SecureString secureString)
        {
            // The text is copied into unmanaged memory and read into a managed string. The
            // unmanaged copy is zeroed and freed in finally, even if reading fails.
            IntPtr pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
