/*
 * Wraps two native objects for managed code. CSList holds a native s_slist plus a cursor, current,
 * that First, Next and the element accessors move and read. Its keepSListOnDestroy flag decides
 * whether Dispose destroys the native list or leaves it to whoever else holds it. CDataTransfer
 * creates a native datatransfer object in its constructor and destroys it in Dispose.
 * GetDataTransfer exposes that object's address so it can be handed to other native calls.
 */
using System;
using System.Runtime.InteropServices;
using DatabaseNative;
using DatabaseCallbacks;

namespace DatabaseWrapper {
	public class CSList:IDisposable {
		/// <summary>
		/// The iteration cursor. GetKey, GetData, SetData, IsSelected and SetIsSelected all read
		/// through it, so they need First to have returned true beforehand.
		/// </summary>
		private unsafe s_slist_elt* current;
		private bool keepSListOnDestroy;

		unsafe public s_slist* sl;

		unsafe public CSList() {
			sl = Module1.xvt_slist_create();
			// Starting at head lets code read the first element right after construction, without
			// calling First.
			current = sl->head;
			keepSListOnDestroy = false;
		}

		unsafe public CSList([MarshalAsAttribute(UnmanagedType.U1)] bool keepSListOnDestroy) {
			sl = Module1.xvt_slist_create();
			current = sl->head;
			this.keepSListOnDestroy = keepSListOnDestroy;
		}

		/// <summary>
		/// Wraps an existing native list; pass true when native code owns it.
		/// </summary>
		unsafe public CSList(IntPtr existing, [MarshalAsAttribute(UnmanagedType.U1)] bool keepSListOnDestroy) {
			sl = (s_slist*)existing.ToPointer();
			// A null existing pointer leaves both sl and current null. First then returns false.
			current = sl == null ? null : sl->head;
			this.keepSListOnDestroy = keepSListOnDestroy;
		}

		/// <summary>
		/// Returns the list's address without handing over ownership. After Dispose it returns
		/// IntPtr.Zero, because Close sets sl to null.
		/// </summary>
		unsafe public IntPtr GetSList() {
			return new IntPtr(sl);
		}

		/// <summary>
		/// Appends an element with the given key and data.
		/// </summary>
		unsafe public void Add(string key, int data) {
			Module1.xvt_slist_add(sl, key, data);
			GC.KeepAlive(this);
		}
		unsafe void Close() {
			// With keepSListOnDestroy true, the native list is left alive. Either way, both
			// pointers are cleared below, so this wrapper no longer reaches the list.
			if(!keepSListOnDestroy) {
				Module1.xvt_slist_destroy(sl);
			}
			sl = null;
			current = null;
		}

		[return: MarshalAsAttribute(UnmanagedType.U1)]
		unsafe public bool First() {
			if(sl == null) 	{
				current = null;
			}
			else {
				current = sl->head;
			}
			return current != null;
		}

		[return: MarshalAsAttribute(UnmanagedType.U1)]
		unsafe public bool Next() {
			// At the last element, Next returns false and current stays where it was. GetKey
			// therefore still reads the last element afterwards.
			if(current->next != null) 	{
				current = current->next;
				return true;
			}
			return false;
		}

		unsafe public string GetKey() {
			return new string(current->key);
		}

		unsafe public int GetData() {
			// data is stored as an IntPtr. A value set from an int through Add or SetData comes
			// back unchanged, so SetData(-5) followed by GetData returns -5.
			return (int)current->data;
		}
		unsafe public void SetData(int d) {
			 current->data = (IntPtr)d;
		}
		unsafe public int IsSelected() {
			return current->selected;
		}
		unsafe public void SetIsSelected(int d) {
			 current->selected = d;
		}
		unsafe public int Count() {
			int retVal = Module1.xvt_slist_count(sl);
			GC.KeepAlive(this);
			return retVal;
		}

		#region IDisposable Members
		/// <summary>
		/// Dispose(false) does nothing, and the class has no finalizer, so the native list is
		/// released only through Dispose().
		/// </summary>
		protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing) { if(disposing) { Close(); } }

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion

	}
	public class CDataTransfer:IDisposable {
		unsafe private datatransfer* dt;
		unsafe public CDataTransfer() {
			// Each instance creates its own native datatransfer object. It lives until Dispose
			// calls dt_destroy.
			this.dt = Module1.dt_create();
			GC.KeepAlive(this);
		}
		unsafe void Close() {
			Module1.dt_destroy(dt);
			dt = null;
		}
		unsafe public void Test() {
			Module1.dt_test(dt);
			GC.KeepAlive(this);
		}
		unsafe public IntPtr GetDataTransfer() {
			return new IntPtr(dt);
		}
		/// <summary>
		/// Registers the function the native dialog calls back into the view model.
		/// </summary>
		unsafe public void RegisterCallback(IntPtr callback) {
			Module1.dt_register_callback(dt, callback.ToPointer());
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Hands a pointer to the native side, the answer to its "rp" request.
		/// </summary>
		unsafe public void WritePointer(IntPtr pointer) {
			Module1.dt_write_pointer(dt, pointer.ToPointer());
			GC.KeepAlive(this);
		}
		#region IDisposable Members
		protected virtual unsafe void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing) { 
			if(disposing) {
				// Clearing dt after destroying it means GetDataTransfer returns IntPtr.Zero
				// afterwards.
				Module1.dt_destroy(dt);
				dt = null;
			} 
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion


	}
}
