/*
 * Connects a view model to a native backend dialog and routes the backend's callbacks to the view
 * model's Member properties. The constructor finds every public property whose type derives from
 * Member, registers it by Id, and hands a native callback pointer to the CDataTransfer.
 * CallBackend creates the native dialog on first use, runs the requested backend function, and
 * holds back UI events raised meanwhile through InvokeDelayed, replaying them on the UI thread
 * once the function returns. Native callbacks go to Callback, which sends them to the custom
 * callback or to the Member with the matching Id. Dispose destroys the dialog, the members, the
 * callback handle and the data transfer, and after it CallBackend does nothing.
 */
using DatabaseNative;
using DatabaseWrapper;
using DevExpress.Mvvm;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Thrown by CallBackend and GetDbContext when dlg_create returns zero or a negative code; RC
    /// keeps that code, and Message reports it.
    /// </summary>
    public class DlgCreateException : Exception
    {
        public int RC { get; private set; }

        public DlgCreateException(int rc)
        {
            RC = rc;
        }

        public override string Message => $"Backend prevented dialog creation - return code {RC}";
    }

    public class BackendHelper : IDisposable, IMemberContainer
    {
        public const string INIT_PARAMS_DELIM = "\t";

        /// <summary>
        /// Data transfer object whose handle goes to dlg_create and which Callback passes on to
        /// Member.Callback; Dispose disposes it and sets it to null.
        /// </summary>
        protected CDataTransfer dt;
        public CDatabaseNative dbNat;
        /// <summary>
        /// Native dialog handle that dlg_create fills through ref; it is passed to every backend
        /// function and DbContext, and set back to zero after dlg_destroy.
        /// </summary>
        IntPtr window = IntPtr.Zero;

        /// <summary>
        /// Keyed by Member.Id, so Callback can find the member that a native callback is addressed
        /// to.
        /// </summary>
        protected Dictionary<int, Member> memberDict = new Dictionary<int, Member>();
        public ISupportServices ViewModel;
        /// <summary>
        /// Holds actions that InvokeDelayed queued during a backend call; CallBackend runs them and
        /// then clears the list.
        /// </summary>
        readonly List<Action> eventQueue = new List<Action>();
        Func<string, string, string> customCallback;

        int _dlgNr;

        // indicate whether we are working on a blocking call to the backend
        bool callingBackend;

        // If true, events are fired only after the backend function has finished
        bool delayEvents;

        readonly string param;
        /// <summary>
        /// Keeps the callback delegate reachable so that the function pointer given to native code
        /// stays valid until Dispose frees the handle.
        /// </summary>
        GCHandle gch;

    #region Public Accessors   ----------------------------------------------------

        public BackendHelper Helper => this;

        public int DlgNr => _dlgNr;

    #endregion Public Accessors

        public BackendHelper(ISupportServices o, string param = "")
        {
            CallBack cb;
            IntPtr ptrCallback;

            this.param = param;

            // Only property types that derive from Member match, since IsSubclassOf is false for
            // Member itself; a null property value fails when PropertyName is set, and a repeated
            // Id makes Add throw.
            foreach (var property in o.GetType().GetProperties())
            {
                if (property.PropertyType.IsSubclassOf(typeof(Member)))
                {
                    var member = (Member)property.GetValue(o);
                    member.PropertyName = property.Name;
                    member.Parent = this;
                    memberDict.Add(member.Id, member);
                }
            }
            ViewModel = o;
            dt = new CDataTransfer();
            cb = new CallBack(Callback);
            gch = GCHandle.Alloc(cb);
            ptrCallback = Marshal.GetFunctionPointerForDelegate(cb);
            dt.RegisterCallback(ptrCallback);
        }

        public IDbContext GetDbContext(int tableIdent)
        {
            if (this.dbcontext == null)
                this.dbcontext = new DbContext(dbNat, tableIdent, window);

            return this.dbcontext;
        }

        /// <summary>
        /// Creates the native dialog and the context only on the first call; later calls return the
        /// cached context whatever their arguments are.
        /// </summary>
        public IDbContext GetDbContext(int tableIdent, int dlgNr, string param = "")
        {
            if (this.dbcontext == null)
            {
                if (this.dbNat == null)
                {
                    this.dbNat = new CDatabaseNative();
                    int rc = this.dbNat.dlg_create(ref window, dlgNr, dt.GetDataTransfer(), param);
                    if (rc <= 0)
                        throw new DlgCreateException(rc);
                }

                this.dbcontext = new DbContext(dbNat, tableIdent, window);

            }

            return this.dbcontext;
        }

        ////
        // Sets keyboard focus in UI to specified Member
        ////
        public void Focus(Member m)
        {
            // Focus is set on the UI thread, either directly or through the dispatcher.
            Action f = () =>
            {
                ISetFocusByBindingService focusService = ViewModel?.ServiceContainer?.GetService<ISetFocusByBindingService>();
                focusService?.SetFocus(m.PropertyName);
            };

            if (Application.Current.Dispatcher.CheckAccess())
                f();
            else
                Application.Current.Dispatcher.Invoke(f);
        }

        ////
        // Calls a specified function on the backend, keeping track 
        // of the dialog nr for events coming back from the backend
        ////
        public int CallBackend(int dlgNr, Action<CDatabaseNative, IntPtr> func, string param = "", bool forceCreate = false)
        {
            int rc = 1;
            _dlgNr = dlgNr;

            // A call made while another is running, for example from inside a callback, or made
            // after Dispose, returns 0 and does not run func.
            if (callingBackend || isDisposed)
                return 0;

            try
            {
                callingBackend = true;

                try
                {
                    delayEvents = true; // delay events until backend has finished

                    // The dialog is created when there is none yet or when forceCreate is set; rc
                    // then holds the dlg_create result, and otherwise it stays 1.
                    if (dbNat == null || forceCreate)
                    {
                        if (dbNat == null)
                            dbNat = new CDatabaseNative();
                        rc = dbNat.dlg_create(ref window, dlgNr, dt.GetDataTransfer(), param);
                        if (rc <= 0)
                            throw new DlgCreateException(rc);
                    }
                    func(dbNat, window);
                }

                finally
                {
                    // Reset in finally, so an exception from func does not leave InvokeDelayed
                    // queuing.
                    delayEvents = false;
                }

                // Queued actions run in the order they were added, after func returns; if func
                // threw, they are skipped and cleared by the outer finally.
                foreach (Action action in eventQueue)
                {
                    if (Application.Current.Dispatcher.CheckAccess())
                        action();
                    else
                        Application.Current.Dispatcher.Invoke(action);
                }
            }
            finally
            {
                eventQueue.Clear();
                callingBackend = false;
            }

            return rc;
        }

        public void InitMember(ISupportServices o)
        {
            foreach (var property in o.GetType().GetProperties())
            {
                if (property.PropertyType.IsSubclassOf(typeof(Member)))
                {
                    var member = (Member)property.GetValue(o);

                    member.Init();
                }
            }
        }

        public int Reinit(int dlgNr, string parameter)
        {
            // Destroys the current dialog, then forces CallBackend to create a new one with the
            // new parameter through a function that does nothing; the result is CallBackend's rc.
            int rc = dbNat.dlg_destroy(window);
            window = IntPtr.Zero;

            return CallBackend(dlgNr, (n, wnd) => { }, parameter, true);
        }

    #region Dispose

        bool isDisposed;

        #region IDisposable Members

        public void Dispose()
        {
            if (dbNat != null)
            {
                // A positive dlg_destroy result is passed to the custom callback as "afterdestroy"
                // together with its number as text.
                int userIdList = dbNat.dlg_destroy(window);
                if (userIdList > 0 && customCallback != null)
                    customCallback("afterdestroy", userIdList.ToString());
                window = IntPtr.Zero;
                dbNat = null;
            }

            foreach (var item in memberDict)
            {
                item.Value.Dispose();
            }

            if (gch.IsAllocated)
                gch.Free();

            if (dt != null)
            {
                dt.Dispose();
                dt = null;
            }

            isDisposed = true;
        }

        #endregion IDisposable Members

    #endregion Dispose

        string Callback(int n, string s, string t)
        {
            // Member Id -1 is reserved for the custom callback; any other n is looked up in
            // memberDict, and "1:" is returned when no member matches.
            if (n == -1 && customCallback != null)
            {
                return customCallback(s, t);
            }

            Member m;

            if (memberDict.TryGetValue(n, out m))
            {
                return m.Callback(dt, s, t);
            }
            return "1:";
        }

        public void InvokeDelayed(Action action)
        {
            // While CallBackend runs func the action is queued; otherwise it runs at once on the
            // UI thread.
            if (delayEvents)
            {
                eventQueue.Add(action);
                return;
            }

            if (Application.Current.Dispatcher.CheckAccess())
                action();
            else
                Application.Current.Dispatcher.Invoke(action);
        }

        public void RegisterCustomCallback(Func<string, string, string> func)
        {
            customCallback = func;
        }

        private ProfiCash.Interfaces.Services.Database.IDbContext dbcontext;
    }
}
