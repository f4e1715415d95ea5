/*
 * Binds the kernel32 functions for loading a native library at run time, looking up an exported
 * function address, and unloading it. Each call signals failure by returning zero.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace ProfiCash.Common
{
    public static class DllHelper
    {
        #region native methods

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllName);

        /// <summary>
        /// Without SetLastError set, Marshal.GetLastWin32Error is not reliable after these calls.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll")]
        public static extern int FreeLibrary(IntPtr hModule);

        #endregion
    }
}
