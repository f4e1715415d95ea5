/*
 * Bank code record laid out to match the native library's memory layout.
 */
using System.Runtime.InteropServices;

namespace ProfiCash.Common
{
    /// <summary>
    /// Bank code record as exchanged with the native library.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct XMLBLZStruct
    {
        /// <summary>
        /// Inline buffers are one byte per character in the default charset. BLZ through Ort end at
        /// byte 105, then 3 padding bytes align EigeneBLZ to 108. ChangeKz lands at 120 and BIC
        /// ends at 142, rounded up to a 144-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string BLZ;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 28)]
        public string NameKurz;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string NameLang;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string PLZ;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
        public string Ort;

        public int EigeneBLZ;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string Verfahren;

        public int DelHinweis;

        /// <summary>
        /// Marshalled as a single byte here.
        /// </summary>
        public char ChangeKz;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string NachfolgeBLZ;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string BIC;
    }
}
