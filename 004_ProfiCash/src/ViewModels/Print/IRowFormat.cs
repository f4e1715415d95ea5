/*
 * Single-method contract that formats a PrintRow against a native line handle.
 */
using System;

namespace ProfiCash.ViewModels.Print
{
    public interface IRowFormat
    {
        void FormatRow(IntPtr line, PrintRow row);
    }
}
