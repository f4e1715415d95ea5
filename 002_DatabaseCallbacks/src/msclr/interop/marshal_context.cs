/*
 * Supplies the support types for mixed native and managed code. These are exception types for
 * module-load failures, and ModuleUninitializer, a stack of handlers run under a lock when the
 * domain unloads or the process exits. They also include disposable nodes that own unmanaged
 * strings or buffers, and marshal_context, which disposes every node in its clean-up list when it
 * is disposed. WideStringNode copies a managed string into unmanaged UTF-16 memory and writes the
 * address to the caller's pointer. That memory stays valid until the node is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace msclr.interop {
	// ModuleLoadException - The exception that is thrown when a C++ module failed to load because of an exception being thrown by a static initializer.
	[Serializable]
	class ModuleLoadException : System.Exception {
		/// <summary>
		/// Fixed text describing a failure that happened while an earlier load failure was being
		/// handled.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
		public ModuleLoadException(String message, System.Exception innerException) : base(message, innerException) { }
		public ModuleLoadException(String message) : base(message) { }
	};

// ModuleLoadExceptionHandlerException - The exception that is the primary exception of a ModuleLoadException when the handler of a ModuleLoadException throws an exception.
	[Serializable]
	class ModuleLoadExceptionHandlerException : ModuleLoadException {
	/// <summary>
	/// Placeholder {0} receives the runtime type, {1} the message, {2} the inner exception and {3}
	/// the nested exception. ToString fills them in that order.
	/// </summary>
	private const string formatString =
			"\n{0}: {1}\n" +
			"--- Start of primary exception ---\n" +
			"{2}\n" +
			"--- End of primary exception ---\n\n" +
			"--- Start of nested exception ---\n" +
			"{3}\n" +
			"--- End of nested exception ---\n";
		System.Exception _NestedException;

	protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
			// The key "NestedException" must match the one GetObjectData writes below. Otherwise
			// the nested exception is lost after deserialization.
			this._NestedException = ((System.Exception)(info.GetValue("NestedException", typeof(System.Exception))));
		}
		public ModuleLoadExceptionHandlerException(String message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) {
			this._NestedException = nestedException;
		}

		public System.Exception NestedException {
			get { return _NestedException; }
			set { _NestedException = value; }
		}

		public override string ToString() {
			// A null Message, InnerException or NestedException is printed as an empty string, so
			// formatting never fails on a missing part.
			return String.Format(formatString, GetType(), (Message != null) ? Message : String.Empty, (InnerException != null) ? InnerException.ToString() : String.Empty, (NestedException != null) ? NestedException.ToString() : String.Empty);
		}

		[System.Security.SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("NestedException", _NestedException, typeof(System.Exception));
		}
	};
	[Serializable]
	class OpenMPWithMultipleAppdomainsException : System.Exception {
		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
		public OpenMPWithMultipleAppdomainsException() { 
		}
	};
/// <summary>
/// Derives from Stack, so handlers added later run earlier when the domain unloads.
/// </summary>
internal class ModuleUninitializer : System.Collections.Stack {
		private static Object _Lock;
		internal static ModuleUninitializer _ModuleUninitializer;

		[System.Security.SecuritySafeCritical]
		internal void AddHandler(System.EventHandler handler) {
			bool lockTaken = false;
			// Sets up a constrained execution region, so the finally that releases the lock is
			// prepared before the try runs.
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				Monitor.Enter(_Lock, ref lockTaken);
				// Prepares the handler ahead of time so it can run during unload. It is then
				// pushed while the lock is held.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally {
				if (lockTaken) {
					Monitor.Exit(_Lock);
				}
			}
		}

		[System.Security.SecurityCritical]
		static ModuleUninitializer() { 
			_ModuleUninitializer = new ModuleUninitializer(); 
			//Initializing lock so the lock object is created at module initilaization time and not at the first attempt to uninitialize modules
			// in other appdomains.
			_Lock = new Object(); 
		}
		
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer() {
			EventHandler domainUnload = new EventHandler(SingletonDomainUnload);
			// The same method is subscribed to both DomainUnload and ProcessExit, so the stored
			// handlers run when either event is raised.
			System.AppDomain.CurrentDomain.DomainUnload += domainUnload;
			System.AppDomain.CurrentDomain.ProcessExit += domainUnload;
		}
		
		[PrePrepareMethod]
		[System.Security.SecurityCritical]
		private void SingletonDomainUnload(Object source, EventArgs arguments) {
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try  {
				Monitor.Enter(_Lock, ref lockTaken);
				// Enumerating a Stack starts at the top. If handlers A and then B were added, B
				// runs before A.
				foreach (EventHandler handler in this) {
					handler(source, arguments);
				}
			}
			finally {
				if (lockTaken) {
					Monitor.Exit(_Lock);
				}
			}
		}
}
internal class context_node_base {
	/// <summary>
	/// A single static flag shared by every node type derived from this class.
	/// </summary>
	public static bool _Needs_Context = true;
};
	internal class WideStringNode : context_node_base, IDisposable {
		IntPtr _ip;

		/// <summary>
		/// StringToHGlobalUni allocates unmanaged memory holding a UTF-16 copy, and its address is
		/// written to *_to_object. For a null string it returns IntPtr.Zero, so the caller gets a
		/// null pointer and ReleaseString frees nothing.
		/// </summary>
		unsafe public WideStringNode(char **_to_object, String _from_object) {
			this._ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char *)_ip.ToPointer();
			GC.KeepAlive(this);
		}

		void Close() {
			ReleaseString();
		}

		void ReleaseString() {
			// _ip is cleared after freeing, so a second ReleaseString frees nothing.
			if (_ip != IntPtr.Zero) {
				Marshal.FreeHGlobal(_ip);
				_ip = IntPtr.Zero;
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			ReleaseString();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	;
	internal class CharBufferNode : context_node_base, IDisposable {
		private unsafe sbyte* _ptr;

		unsafe void Close() {
			Module1.oo(_ptr);
			GC.KeepAlive(this);
		}

		unsafe void ReleaseBuffer() {
			Module1.oo(_ptr);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				Module1.oo(_ptr);
				GC.KeepAlive(this);
			}
			else {
				ReleaseBuffer();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	};

	internal class marshal_context : IDisposable {
		/// <summary>
		/// Holds the nodes to release. Close disposes them from the first entry to the last.
		/// </summary>
		internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

		public marshal_context()
		{
		}

		void Close() {
			// Entries that are not IDisposable are skipped. The list is cleared afterwards, so a
			// second Dispose finds no nodes to dispose.
			foreach (Object o in _clean_up_list)
			{
				IDisposable disposable = o as IDisposable;
				if (disposable != null)
				{
				disposable.Dispose();
        }
			}
			_clean_up_list.Clear();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only Dispose(true) releases the nodes. The class has no finalizer, so nodes not disposed
		/// here are not released by this class.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				Close();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	};
}
