// Stand-in for the native backend (Module1 of the legacy core) that DatabaseCallbacks (002)
// calls, split into partial files by area: program start and end and the callbacks into the
// managed side (here), records (Module1.Records.cs), INI (Module1.Ini.cs), login
// (Module1.Login.cs), the dialog engine, string lists and data-transfer blocks
// (Module1.Dialogs.cs) and the dialogs of each area (Module1.Transfer.cs, Module1.Orders.cs,
// Module1.Settings.cs), banking, print, batch and maintenance functions (Module1.Banking.cs) and
// the callbacks they raise (Module1.Callbacks.cs). It does no banking and draws nothing: it
// keeps records for real, fills the dialogs' members from them and answers what its callers
// take for success. The licence check never passes.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    private static readonly Dictionary<string, IntPtr> callbacks = new Dictionary<string, IntPtr>();

    // DatabaseCallbacks.DelegateTypeEnum values that the login raises through CallCSharp
    private const int DLGT_LOGIN_SUCCESS = 1, DLGT_LOGIN_PRE = 2;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void DataChangedCallback(int mode, IntPtr pdbf, IntPtr prec, int ident);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int CallCSharpCallback(int p1, int p2);

    // ---- callbacks into the managed side ----

    /// <summary>Keeps the function pointer of a managed callback under its name.</summary>
    public static void set_callback(string name, IntPtr fn)
    {
        lock (callbacks)
        {
            callbacks[name] = fn;
        }
    }

    private static object Call(string name, Type type, params object[] args)
    {
        IntPtr fn;
        lock (callbacks)
        {
            if (!callbacks.TryGetValue(name, out fn) || fn == IntPtr.Zero)
            {
                return null;
            }
        }
        return Marshal.GetDelegateForFunctionPointer(fn, type).DynamicInvoke(args);
    }

    private static void DataChanged(int mode, IntPtr pdbf, IntPtr prec, int ident) => Call("DataChanged", typeof(DataChangedCallback), mode, pdbf, prec, ident);

    // ---- program, session, licence ----

    public static int InitPrg(byte[] appVersion, byte[] appVersionAndTitle, byte[] copyright)
    {
        ResetStore();
        return 1;
    }

    public static int ClosePrg(int code)
    {
        ResetStore();
        return 1;
    }

    public static int OpenDataBase(int nr) => 1;

    /// <summary>Records are written through at once, so there is nothing left to flush.</summary>
    public static int CloseDataBase() => 1;

    public static int InitDatabase(ref IntPtr pcode, ref IntPtr pcodeDef) => 0;

    /// <summary>Licence check: never licensed.</summary>
    public static int gad_version_check(uint cVersion) => 0;
}
