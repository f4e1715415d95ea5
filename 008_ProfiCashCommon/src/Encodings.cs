/*
 * Shared text encodings: code page 1250 for backend data, system default locally.
 */
using System.Text;

namespace ProfiCash.Common
{
    public static class Encodings
    {
        public static readonly Encoding BackendEncoding = Encoding.GetEncoding(1250);
        public static readonly Encoding LocalEncoding = Encoding.Default;
    }
}
