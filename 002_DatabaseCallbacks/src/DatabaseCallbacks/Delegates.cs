/*
 * Declares the delegate types whose instances CDatabaseCallbacks turns into native function
 * pointers. Each one is marked StdCall, so the pointer made by
 * Marshal.GetFunctionPointerForDelegate follows the stdcall convention the native caller expects.
 * Parameters declared as string arrive in the callback as managed strings converted from the
 * native arguments for that call. Parameters declared as IntPtr stay raw addresses, so the
 * callback can read or fill native memory directly. The int return values go back to the native
 * caller unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace DatabaseCallbacks {
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateStatusInfoDialogCallback(System.IntPtr pInfoDoc);
/// <summary>
/// pDoc is not marshalled, so it passes through as the same native address the caller sent.
/// win_title is converted to a managed string on each call.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateShowLogCallback(System.IntPtr pDoc, string win_title);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegatePrintPreviewCallback(System.IntPtr pDoc, string win_title);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateGadDmPostAsk128(string parameter);
/// <summary>
/// All four arguments are plain values: two 32-bit ints and two raw addresses. No conversion
/// happens on the way in.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateDataChangedCallback(int mode, System.IntPtr pdbf, System.IntPtr prec, int ident);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateGadSysmeld(string message);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateXvtDmPostError(string message);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateXvtDmPostWarning(string message);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateXvtDmPostNote(string message);
/// <summary>
/// Takes no arguments and returns nothing, so native code can only signal the event and gets
/// nothing back.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegateXvtAppDestroy();
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate void DelegatePC12Log(string message);
/// <summary>
/// Takes eleven arguments. The text arguments arrive as managed strings, and uType and uAction are
/// unsigned 32-bit values. The @ prefix lets the final parameter use the keyword checked as its
/// name. That parameter is an IntPtr, so the callback can write through the address into native
/// memory. The int result goes back to the native caller.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateGadDmPostAsk5(string DEFAULT_Button, string Button1, string Button2, string Button3, string Button4, string title, string text, uint uType, uint uAction, string textcheckbox, System.IntPtr @checked);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateXvtDmPostAsk(string lblDefault, string lbl2, string lbl3, string message);
/// <summary>
/// Only ints cross here, so nothing is converted in either direction.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateCallCSharp(int p1, int p2);
/// <summary>
/// Has the same shape as DelegateGadDmPostFileOpen plus a trailing defaultExt string. The four
/// IntPtr buffers are native memory the callback reads or writes in place.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateGadDmPostFileSave(string title, System.IntPtr pFilter, System.IntPtr pFilename, System.IntPtr pPath, System.IntPtr pExt, string defaultExt);
/// <summary>
/// pDir is a raw address, so whatever the callback writes there lands directly in native memory.
/// title is only a managed string copy.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateXvtDmPostDirSel(string title, System.IntPtr pDir);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateDlg158Profi12Callback(System.IntPtr pDocPicklist);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateGadDmPostFileOpen(string title, System.IntPtr pFilter, System.IntPtr pFilename, System.IntPtr pPath, System.IntPtr pExt);
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)] public delegate int DelegateXvtDmPostMBox(string lblDefault, string lbl2, string lbl3, int image, string message);
}
