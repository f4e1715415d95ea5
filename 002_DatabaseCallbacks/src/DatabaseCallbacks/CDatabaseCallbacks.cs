/*
 * Registers managed delegates with the native module by a fixed name per callback. Each setter
 * calls Set, which stores the delegate in one static dictionary and then hands
 * Module1.set_callback a function pointer for it. A null delegate sends a zero pointer instead.
 * Because the dictionary is static, every instance shares it, so the last delegate set under a
 * name is the one native code calls. Keeping the delegate in the dictionary is what stops the
 * garbage collector from reclaiming it while native code still holds its pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DatabaseCallbacks {
	/// <summary>
	/// Hands the managed callbacks to the native side as function pointers. Each delegate is also
	/// kept here, so it stays reachable for as long as native code may call it.
	/// </summary>
	public class CDatabaseCallbacks	{
		/// <summary>
		/// Keyed by the native callback name, not by the setter name. A second Set under the same
		/// name replaces the entry, and the earlier delegate stops being held here. The lock in Set
		/// guards concurrent writes to this shared map.
		/// </summary>
		private static readonly Dictionary<string, Delegate> callbacks = new Dictionary<string, Delegate>();

		public CDatabaseCallbacks() {
		}

		public void SetXvtAppDestroyCallback(DelegateXvtAppDestroy callback) { Set("XvtAppDestroy", callback); }
		public void SetXvtDmPostNoteCallback(DelegateXvtDmPostNote callback) { Set("XvtDmPostNote", callback); }
		public void SetXvtDmPostErrorCallback(DelegateXvtDmPostError callback) { Set("XvtDmPostError", callback); }
		public void SetDelegateXvtDmPostAskCallback(DelegateXvtDmPostAsk callback) { Set("XvtDmPostAsk", callback); }
		public void SetDelegateXvtDmPostWarningCallback(DelegateXvtDmPostWarning callback) { Set("XvtDmPostWarning", callback); }
		/// <summary>
		/// The key is the string passed to Set, not the method name. For example,
		/// SetDelegateSysatroDmPostAsk5Callback registers under "DmPostAsk5", and that string is
		/// what native code is told.
		/// </summary>
		public void SetDelegateSysatroDmPostAsk5Callback(DelegateGadDmPostAsk5 callback) { Set("DmPostAsk5", callback); }
		public void SetDelegateCallCSharpCallback(DelegateCallCSharp callback) { Set("CallCSharp", callback); }
		public void SetShowLogCallback(DelegateShowLogCallback callback) { Set("ShowLog", callback); }
		public void SetPrintPreviewCallback(DelegatePrintPreviewCallback callback) { Set("PrintPreview", callback); }
		public void SetStatusInfoDialogCallback(DelegateStatusInfoDialogCallback callback) { Set("StatusInfoDialog", callback); }
		public void SetDlg158Profi12Callback(DelegateDlg158Profi12Callback callback) { Set("Dlg158Profi12", callback); }
		public void SetDelegateSysatroDmPostFileOpenCallback(DelegateGadDmPostFileOpen callback) { Set("DmPostFileOpen", callback); }
		public void SetDelegateSysatroDmPostFileSaveCallback(DelegateGadDmPostFileSave callback) { Set("DmPostFileSave", callback); }
		public void SetXvtDmPostDirSelCallback(DelegateXvtDmPostDirSel callback) { Set("XvtDmPostDirSel", callback); }
		public void SetSysatroSysmeldCallback(DelegateGadSysmeld callback) { Set("Sysmeld", callback); }
		public void SetDelegateDataChangedCallback(DelegateDataChangedCallback callback) { Set("DataChanged", callback); }
		public void SetDelegateSysatroDmPostAsk128Callback(DelegateGadDmPostAsk128 callback) { Set("DmPostAsk128", callback); }
		public void SetDelegatePC12LogCallback(DelegatePC12Log callback) { Set("PC12Log", callback); }
		public void SetDelegateXvtDmPostMBoxCallback(DelegateXvtDmPostMBox callback) { Set("XvtDmPostMBox", callback); }

		private static void Set(string name, Delegate callback) {
			lock (callbacks) {
				callbacks[name] = callback;
			}
			// The dictionary is written before the pointer goes out, so the delegate is already
			// held when native code first gets the address. For a null callback, IntPtr.Zero goes
			// to native code and the dictionary keeps a null entry under that name.
			Module1.set_callback(name, callback == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(callback));
		}
	}
}
