using System;
using System.Linq;

namespace ProfiCash.Common.Extensions
{
    /// <summary>
    /// Conversions between .NET strings and the NUL-terminated byte strings of the backend, in
    /// the backend's encoding, and checks on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text in the backend encoding followed by a NUL byte; null gives just the NUL byte.
        /// </summary>
        public static byte[] AsCString(this string text)
        {
            var bytes = Encodings.BackendEncoding.GetBytes(text ?? string.Empty);
            Array.Resize(ref bytes, bytes.Length + 1);
            return bytes;
        }

        /// <summary>
        /// The text as by AsCString() in a buffer of size bytes, cut or filled with NUL bytes; size 0
        /// keeps the text with its NUL byte.
        /// </summary>
        public static byte[] AsCString(this string text, int size)
        {
            var bytes = text.AsCString();
            if (size > 0)
            {
                Array.Resize(ref bytes, size);
            }

            return bytes;
        }

        /// <summary>
        /// The text of a backend byte string up to its first NUL byte (or the whole buffer when it
        /// has none).
        /// </summary>
        public static string AsString(this byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            int length = Array.IndexOf(bytes, (byte)0);
            return Encodings.BackendEncoding.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        /// <summary>
        /// True when the text is not empty and holds only the digits 0 to 9.
        /// </summary>
        public static bool IsDigit(this string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// The text without the line breaks at its end.
        /// </summary>
        public static string TrimNewline(this string text)
        {
            return text?.TrimEnd('\r', '\n');
        }
    }
}
