/*
 * Lists the value kinds a column can hold and declares a callback delegate that native code calls
 * using stdcall.
 */
using System;
using System.Runtime.InteropServices;

namespace ProfiCash.ViewModels.Base
{
    public enum ColumnType
    {
        Date,
        Integer,
        Decimal,
        Amount,
        AccountNumber,
        String,
        IBAN
    }

    /// <summary>
    /// The attribute lets an instance be marshalled to a native function pointer with stdcall.
    /// Native code can keep calling it only while the managed delegate stays referenced.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate String CallBack(Int32 n, String s, String t);
}
