/*
 * Starts a WPF desktop application on Caliburn.Micro and connects it to a native backend through
 * callbacks. Configure first runs InitializeDelegates, which hands managed callbacks to
 * CDatabaseCallbacks, keeps them alive with GCHandles and calls InitPrg. The SimpleContainer is
 * built and filled from registration attributes only when InitPrg reports 1; otherwise OnStartup
 * closes the splash screen and shuts down. After startup the backend calls the Delegate* methods,
 * which read native strings and structures and move dialogs onto the UI dispatcher. Most dialog
 * callbacks block the native thread on an AutoResetEvent until the user answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using DatabaseCallbacks;
using DatabaseNative;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Datatypes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Common.Updater;
using ProfiCash.Helpers;
using ProfiCash.Helpers.Printing;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.Print;
using ProfiCash.Views.Base;
using ProfiCash.Services.Database;

namespace ProfiCash
{
    /// <summary>
    /// Couples the backend callback layer to the WPF shell. Instance fields cache services resolved
    /// from the container and the currently open status dialog, while static fields hold state that
    /// native callbacks and static registration helpers share.
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        private const int MinSplashScreenTime = 2000;
        /// <summary>
        /// Created on the first InitializeDelegates call and reused by later calls, so every
        /// callback setter is invoked on the same object.
        /// </summary>
        private static CDatabaseCallbacks databaseCallbacks;
        /// <summary>
        /// Holds one GCHandle per delegate passed to native code. While a handle exists, the
        /// delegate cannot be collected, so the function pointer held by the backend stays valid.
        /// Each InitializeDelegates call replaces the list with a new one.
        /// </summary>
        private static List<GCHandle> delegateReferences;
        /// <summary>
        /// Assigned only in Configure, and only after the backend reported success. GetInstance,
        /// GetAllInstances and BuildUp depend on it, so container lookups through IoC are valid
        /// only after that point.
        /// </summary>
        protected SimpleContainer Container;
        /// <summary>
        /// Set by InitializeDelegates when InitPrg returns 1, and checked by Configure before it
        /// builds the container.
        /// </summary>
        private bool backendInitCompleted;
        /// <summary>
        /// Becomes true once the container is filled. OnStartup uses it to choose between opening
        /// the main window and shutting down. DelegateStatusInfoDialog and DelegateSysatroSysmeld
        /// use it to drop work that arrives before services exist.
        /// </summary>
        private bool iocInitComplete;
        /// <summary>
        /// The status dialog currently on screen. DOC_OPEN closes any previous one before replacing
        /// it, and every DOC_CLOSE path closes it and clears this field.
        /// </summary>
        private IStatusInfoViewModel statusInfoViewModel;
        /// <summary>
        /// These three collections are resolved in OnStartup. DelegateCallCSharp, and
        /// DelegatePrintPreview for the print collection, also resolve them on demand if a callback
        /// arrives first.
        /// </summary>
        private IPrintCollection printCollection;
        private IVopNameCollection vopNameCollection;
        private IVopRespCollection vopRespCollection;
        /// <summary>
        /// Volatile and static because native callbacks read it on arbitrary threads. It stays null
        /// until OnStartup resolves it, and DelegateDataChanged drops every change notification
        /// while it is null.
        /// </summary>
        private static volatile IGlobalChangeNotifyRegistry notify = null;
        /// <summary>
        /// Switched on by DelegateDataChanged mode 100 and off by mode 101. While it is true,
        /// data-change notifications are not forwarded.
        /// </summary>
        private bool notifyOff;

        /// <summary>
        /// Has at most one subscriber in normal use. The subscriber is taken from lastEventHandler
        /// when the backend sends DLGT_EndOfDataTransferAndNav with p2 = 0, and is raised for p2 =
        /// 1 or 2.
        /// </summary>
        private static event EventHandler<IntEventArgs> EndOfDataTransferAndNav;
        /// <summary>
        /// The handler most recently registered and not yet unregistered. Registering only records
        /// it here; the subscription to EndOfDataTransferAndNav happens later, inside
        /// DelegateCallCSharp.
        /// </summary>
        private static EventHandler<IntEventArgs> lastEventHandler = null;
        /// <summary>
        /// Records handler as the one to subscribe at the next data-transfer start. It returns
        /// false only when an earlier handler is still subscribed and the user answers No to the
        /// German prompt. In every other case the earlier record is dropped and the method returns
        /// true.
        /// </summary>
        public static bool RegisterEndOfDataTransferEventHandler(EventHandler<IntEventArgs> handler)
        {
            if (Bootstrapper.lastEventHandler != null)
            {
                // The previous handler is recorded and still attached to the event. The user
                // decides whether to replace it; the default button is Yes.
                if (Bootstrapper.EndOfDataTransferAndNav != null)
                {
                    var result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(
                        "Fehler beim Registrieren des Eventhandlers '" + handler.Method.Name + "'.\n" +
                        "Der letzte Eventhandler '" + Bootstrapper.lastEventHandler.Method.Name + "' war noch nicht abgemeldet.\n\n" +
                        "Soll der aktuelle Prozess trotzdem fortgesetzt werden?", Captions.ApplicationName,
                        MessageBoxButton.YesNo, MessageBoxImage.Hand, MessageBoxResult.Yes);
                    if(result==MessageBoxResult.No)
                    {
                        return false;
                    }
                    // The old handler must be detached here. Otherwise the p2 = 0 branch in
                    // DelegateCallCSharp would find the event occupied and refuse to attach the
                    // new handler.
                    Bootstrapper.EndOfDataTransferAndNav -= Bootstrapper.lastEventHandler;
                    Bootstrapper.lastEventHandler = null;
                }
                else
                {
                    // The previous handler was recorded but never attached, so forgetting it is
                    // enough.
                    Bootstrapper.lastEventHandler = null;
                }
            }
            Bootstrapper.lastEventHandler = handler;
            return true;
        }

        /// <summary>
        /// Always detaches handler from the event first, whatever the record says. The record is
        /// cleared only when its method name matches handler's. If nothing is recorded, or a
        /// different method is recorded, it shows a German error and returns false, leaving the
        /// record unchanged.
        /// </summary>
        public static bool UnRegisterEndOfDataTransferEventHandler(EventHandler<IntEventArgs> handler)
        {
            var success = true;
            Bootstrapper.EndOfDataTransferAndNav -= handler;
            if (Bootstrapper.lastEventHandler == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(
                    "Fehler beim Abmelden des Eventhandlers '" + handler.Method.Name + "'.\n" +
                    "Es war kein Eventhandler angemeldet.");
                success = false;
            }else if(Bootstrapper.lastEventHandler.Method.Name != handler.Method.Name)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(
                    "Fehler beim Abmelden des Eventhandlers '" + handler.Method.Name + "'.\n" +
                    "Der letzte Eventhandler '" + Bootstrapper.lastEventHandler.Method.Name + "' war ein anderer.");
                success = false;
            }
            else
            {
                success = true;
                Bootstrapper.lastEventHandler = null;
            }
            return success;
        }

        private bool enableControlListsDirectPrinting = true;
        private static Logger Log = Logger.Get<Bootstrapper>();
        /// <summary>
        /// Separate logger named "Backend"; DelegatePC12Log writes native log lines to it.
        /// </summary>
        private static Logger backendLogger = Logger.Get("Backend");

        /// <summary>
        /// Passing true makes the Caliburn.Micro base class attach to the WPF Application, which is
        /// how OnStartup comes to run on the Startup event.
        /// </summary>
        public Bootstrapper() : base(true)
        {
        }

        /// <summary>
        /// Entry point for the host. PreInitialize runs before Initialize, and Initialize in turn
        /// leads to Configure, so subclasses can act before the backend or the container is
        /// touched.
        /// </summary>
        public virtual void Init()
        {
            PreInitialize();
            Initialize();
        }

        /// <summary>
        /// Empty hook for subclasses; it runs before the backend callbacks are installed.
        /// </summary>
        protected virtual void PreInitialize()
        {
        }

        /// <summary>
        /// Async void handler for the application Startup event. Any exception, including one from
        /// the awaited auto-login job, is logged as fatal and rethrown.
        /// </summary>
        protected override async void OnStartup(object sender, StartupEventArgs e)
        {
            try
            {
                // False means InitPrg failed or Configure threw earlier, so no service can be
                // resolved. The else branch closes the splash screen and ends the application.
                if (iocInitComplete)
                {
                    var configService = IoC.Get<IConfigurationService>();
                    // start logging service
                    Logger.UpdateFileTargetFilePath("logfile", configService.GetValue<string>("Daten", "INI", ConfigFile.Database));
                    Logger.UpdateFileTargetFilePath("updater", Path.GetDirectoryName(ProfiCash.Common.Updater.Constants.LogFile));

                    var view = new Views.Base.MainWindow();
                    // mainviewmodel
                    var viewModel = IoC.Get<IMainWindowViewModel>();
                    // The view model is initialized before it becomes the DataContext, so bindings
                    // see its initialized state when the window is shown.
                    viewModel.Init();
                    // services
                    IoC.Get<INavigationService>();

                    view.DataContext = viewModel;
                    Application.Current.MainWindow = view;
                    // The Loaded handler closes the splash screen once the window has actually
                    // loaded, not merely after Show was called.
                    Application.Current.MainWindow.Loaded += MainWindow_Loaded;
                    Application.Current.MainWindow.Show();

                    // Resolved after the window is shown. Callbacks that arrive before this line
                    // resolve the collections on their own.
                    printCollection = IoC.Get<IPrintCollection>();
                    vopNameCollection = IoC.Get<IVopNameCollection>();
                    vopRespCollection = IoC.Get<IVopRespCollection>();

                    // Gives the window message handling the main window and the collection of VoP
                    // responses it needs.
                    WindowMessageHandler.Init(Application.Current.MainWindow, vopRespCollection);

                    Application.Current.MainWindow.Activate();

                    // From here on, DelegateDataChanged forwards backend data changes to this
                    // registry.
                    notify = IoC.Get<IGlobalChangeNotifyRegistry>();
                    notify.Init();

                    bool showLogin = true;
                    //check for auto login
                    if (Application.Current.Properties.Contains("AUTOLOGIN_COMPANY") && Application.Current.Properties.Contains("AUTOLOGIN_USER"))
                    {
                        // The company number is formatted with four digits before conversion; for
                        // example, 7 becomes "0007". Both values are passed to the backend as byte
                        // arrays.
                        byte[] companyNr = ("" + ((int)Application.Current.Properties["AUTOLOGIN_COMPANY"]).ToString("0000")).AsCString(0);
                        byte[] userNr = ((string)Application.Current.Properties["AUTOLOGIN_USER"]).AsCString(0);
                        CDatabaseNative db = new CDatabaseNative();
                        Int32 status = db.Logon(companyNr, userNr);
                        // The backend reports a successful logon with status 1; any other status
                        // counts as failure.
                        if (status == 1)
                        {
                            showLogin = false;
                            await viewModel.ShowJobExecutionDFUEView(autostart:true);
                            // The null-conditional guards against the application having already
                            // gone away while the job ran.
                            Application.Current?.Shutdown();
                        }
                    }

                    if (showLogin)
                    {
                        viewModel.ShowLoginDialog();
                    }

                }
                else
                {
                    CloseSplashScreen();
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                Log.Fatal(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes itself on first use so that later Loaded events, for example after
        /// re-templating, do not close or activate anything again.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Loaded -= MainWindow_Loaded;

                CloseSplashScreen();
                Application.Current.MainWindow.Activate();
            }
        }

        /// <summary>
        /// Safe to call repeatedly. It is reached from startup failure, window load and every
        /// backend message box, and closes the splash screen only if it is still shown.
        /// </summary>
        private void CloseSplashScreen()
        {
            if (DXSplashScreen.IsActive)
            {
                DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// Caliburn.Micro routes IoC.Get to this override, so every IoC lookup in this class ends
        /// in Container.
        /// </summary>
        protected override object GetInstance(Type type, string key)
        {
            return Container.GetInstance(type, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type type)
        {
            return Container.GetAllInstances(type);
        }

        /// <summary>
        /// Failures while injecting properties into an existing instance are logged as fatal before
        /// being rethrown to Caliburn.Micro.
        /// </summary>
        protected override void BuildUp(object instance)
        {
            try
            {
                Container.BuildUp(instance);
            }
            catch (Exception ex)
            {
                Log.Fatal(ex);
                throw;
            }
        }

        /// <summary>
        /// Scans this assembly and the services assembly loaded by name. Each type that directly
        /// carries an IoCRegistrationAttribute is registered under the attribute's Interface:
        /// SingleInstance becomes a singleton and MultiInstance becomes per-request. Types with any
        /// other instantiation value are skipped. A second type claiming an interface already
        /// registered by this scan throws InvalidOperationException and stops startup.
        /// </summary>
        protected void RegisterByIoCRegistrationAttribute()
        {
            var assemblies = new List<Assembly>
            {
                Assembly.GetExecutingAssembly(),
                Assembly.Load("ProfiCash.Services")
            };

            var containerType = Container.GetType();
            // The container methods are found by name through reflection because the service and
            // implementation types are known only at run time.
            var registerPerRequestMethod = containerType.GetMethod(nameof(Container.RegisterPerRequest));
            var registerSingletonMethod = containerType.GetMethod(nameof(Container.RegisterSingleton));
            var registeredTypes = new HashSet<Type>();

            foreach (var assembly in assemblies)
            {
                foreach (var type in assembly.GetTypes())
                {
                    // The false argument ignores attributes inherited from base types, so only a
                    // class that declares the attribute itself is registered.
                    var ioCRegistrationAttribute = type.GetCustomAttribute<IoCRegistrationAttribute>(false);

                    if (ioCRegistrationAttribute is null)
                    {
                        continue;
                    }

                    if (registeredTypes.Contains(ioCRegistrationAttribute.Interface))
                    {
                        throw new InvalidOperationException($"{ioCRegistrationAttribute.Interface.Name} has already been registered in the IoC container!");
                    }

                    MethodInfo method;
                    switch (ioCRegistrationAttribute.InstantiationType)
                    {
                        case IoCInstantiationType.SingleInstance:
                            method = registerSingletonMethod;
                            break;

                        case IoCInstantiationType.MultiInstance:
                            method = registerPerRequestMethod;
                            break;

                        default:
                            continue; // continue with next type
                    }

                    // The arguments follow RegisterSingleton and RegisterPerRequest: service type,
                    // key (null, meaning no key) and implementation type.
                    method.Invoke(Container, new object[] { ioCRegistrationAttribute.Interface, null, type });
                    // Recorded only after a successful registration, so a skipped type does not
                    // block another type from claiming the same interface.
                    registeredTypes.Add(ioCRegistrationAttribute.Interface);
                }
            }
        }

        /// <summary>
        /// Called by Caliburn.Micro during Initialize. The backend callbacks are installed and
        /// InitPrg is run before anything else. Only on success is a fresh container built: first
        /// from attributes, then with the event aggregator, dialog service and window manager
        /// singletons. Then iocInitComplete is set.
        /// </summary>
        protected override void Configure()
        {
            try
            {
                InitializeDelegates();
                if (backendInitCompleted)
                {
                    Container = new SimpleContainer();
                    RegisterByIoCRegistrationAttribute();

                    // These three are registered after the scan; registeredTypes does not track
                    // them, so the duplicate check does not cover them.
                    Container.Singleton<IEventAggregator, EventAggregator>();
                    Container.Singleton<IDialogService, DialogService>();
                    Container.Singleton<IWindowManager, WindowManager>();

                    iocInitComplete = true;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal(ex);
                throw;
            }
        }

        public virtual void InitializeDelegates()
        {
            //init the delegate callback functions
            if (databaseCallbacks == null)
            {
                // Created only once, so repeated calls replace the callbacks on the same object
                // instead of creating new callback objects.
                databaseCallbacks = new CDatabaseCallbacks();
            }

            //workaround: to prevent the CLR from freeing the GC we have to store a reference.
            Bootstrapper.delegateReferences = new List<GCHandle>();

            DelegateXvtAppDestroy delegateXvtAppDestroy = DelegateXvtAppDestroy;
            var gchXvtAppDestroy = GCHandle.Alloc(delegateXvtAppDestroy);
            Bootstrapper.delegateReferences.Add(gchXvtAppDestroy);
            databaseCallbacks.SetXvtAppDestroyCallback(delegateXvtAppDestroy);

            DelegateXvtDmPostNote delegateXvtDmPostNote = DelegateXvtDmPostNote;
            var gchXvtDmPostNote = GCHandle.Alloc(delegateXvtDmPostNote);
            Bootstrapper.delegateReferences.Add(gchXvtDmPostNote);
            databaseCallbacks.SetXvtDmPostNoteCallback(delegateXvtDmPostNote);

            DelegateXvtDmPostError delegateXvtDmPostError = DelegateXvtDmPostError;
            var gchXvtDmPostError = GCHandle.Alloc(delegateXvtDmPostError);
            Bootstrapper.delegateReferences.Add(gchXvtDmPostError);
            databaseCallbacks.SetXvtDmPostErrorCallback(delegateXvtDmPostError);

            DelegateXvtDmPostAsk delegateXvtDmPostAsk = DelegateXvtDmPostAsk;
            var gchXvtDmPostAsk = GCHandle.Alloc(delegateXvtDmPostAsk);
            Bootstrapper.delegateReferences.Add(gchXvtDmPostAsk);
            databaseCallbacks.SetDelegateXvtDmPostAskCallback(delegateXvtDmPostAsk);

            DelegateXvtDmPostWarning delegateXvtDmPostWarning = DelegateXvtDmPostWarning;
            var gchDelegateXvtDmPostWarning = GCHandle.Alloc(delegateXvtDmPostWarning);
            Bootstrapper.delegateReferences.Add(gchDelegateXvtDmPostWarning);
            databaseCallbacks.SetDelegateXvtDmPostWarningCallback(delegateXvtDmPostWarning);

            DelegateGadDmPostAsk5 delegateSysatroDmPostAsk5 = DelegateSysatroDmPostAsk5;
            var gchDelegateSysatroDmPostAsk5 = GCHandle.Alloc(delegateSysatroDmPostAsk5);
            Bootstrapper.delegateReferences.Add(gchDelegateSysatroDmPostAsk5);
            databaseCallbacks.SetDelegateSysatroDmPostAsk5Callback(delegateSysatroDmPostAsk5);

            // DelegateCallCSharp is the general-purpose channel: its first integer selects an
            // action and its second carries an argument or a native string pointer.
            DelegateCallCSharp delegateCallCSharp = DelegateCallCSharp;
            var gchDelegateCallCSharp = GCHandle.Alloc(delegateCallCSharp);
            Bootstrapper.delegateReferences.Add(gchDelegateCallCSharp);
            databaseCallbacks.SetDelegateCallCSharpCallback(delegateCallCSharp);

            DelegateShowLogCallback delegateShowLog = DelegateShowLog;
            var gchDelegateShowLog = GCHandle.Alloc(delegateShowLog);
            Bootstrapper.delegateReferences.Add(gchDelegateShowLog);
            databaseCallbacks.SetShowLogCallback(delegateShowLog);

            DelegatePrintPreviewCallback delegatePrintPreview = DelegatePrintPreview;
            var gchDelegatePrintPreview = GCHandle.Alloc(delegatePrintPreview);
            Bootstrapper.delegateReferences.Add(gchDelegatePrintPreview);
            databaseCallbacks.SetPrintPreviewCallback(delegatePrintPreview);

            DelegateStatusInfoDialogCallback delegateStatusInfoDialog = DelegateStatusInfoDialog;
            var gchStatusInfoDialog = GCHandle.Alloc(delegateStatusInfoDialog);
            Bootstrapper.delegateReferences.Add(gchStatusInfoDialog);
            databaseCallbacks.SetStatusInfoDialogCallback(delegateStatusInfoDialog);

            DelegateDlg158Profi12Callback delegateDlg158Profi12 = DelegateDlg158Profi12;
            var gchDelegateDlg158Profi12 = GCHandle.Alloc(delegateDlg158Profi12);
            Bootstrapper.delegateReferences.Add(gchDelegateDlg158Profi12);
            databaseCallbacks.SetDlg158Profi12Callback(delegateDlg158Profi12);

            DelegateGadDmPostFileOpen delegateSysatroDmPostFileOpen = DelegateSysatroDmPostFileOpen;
            var gchDelegateSysatroDmPostFileOpen = GCHandle.Alloc(delegateSysatroDmPostFileOpen);
            Bootstrapper.delegateReferences.Add(gchDelegateSysatroDmPostFileOpen);
            databaseCallbacks.SetDelegateSysatroDmPostFileOpenCallback(delegateSysatroDmPostFileOpen);

            DelegateGadDmPostFileSave delegateSysatroDmPostFileSave = DelegateSysatroDmPostFileSave;
            var gchDelegateSysatroDmPostFileSave = GCHandle.Alloc(delegateSysatroDmPostFileSave);
            Bootstrapper.delegateReferences.Add(gchDelegateSysatroDmPostFileSave);
            databaseCallbacks.SetDelegateSysatroDmPostFileSaveCallback(delegateSysatroDmPostFileSave);

            DelegateXvtDmPostDirSel delegateXvtDmPostDirSel = DelegateXvtDmPostDirSel;
            var gchDelegateXvtDmPostDirSel = GCHandle.Alloc(delegateXvtDmPostDirSel);
            Bootstrapper.delegateReferences.Add(gchDelegateXvtDmPostDirSel);
            databaseCallbacks.SetXvtDmPostDirSelCallback(delegateXvtDmPostDirSel);

            DelegateGadSysmeld delegateSysatroSysmeld = DelegateSysatroSysmeld;
            var gchDelegateSysatroSysmeld = GCHandle.Alloc(delegateSysatroSysmeld);
            Bootstrapper.delegateReferences.Add(gchDelegateSysatroSysmeld);
            databaseCallbacks.SetSysatroSysmeldCallback(delegateSysatroSysmeld);

            // Forwards backend record changes to the notification registry. The registry is set
            // later in OnStartup, so earlier changes are dropped.
            DelegateDataChangedCallback delegateDataChanged = DelegateDataChanged;
            var gchDelegateDataChanged = GCHandle.Alloc(delegateDataChanged);
            Bootstrapper.delegateReferences.Add(gchDelegateDataChanged);
            databaseCallbacks.SetDelegateDataChangedCallback(delegateDataChanged);

            DelegateGadDmPostAsk128 delegateSysatroDmPostAsk128 = DelegateGagDmPostAsk128;
            var gchDelegateGagDmPostAsk128 = GCHandle.Alloc(delegateSysatroDmPostAsk128);
            Bootstrapper.delegateReferences.Add(gchDelegateGagDmPostAsk128);
            databaseCallbacks.SetDelegateSysatroDmPostAsk128Callback(delegateSysatroDmPostAsk128);

            DelegatePC12Log delegatePC12Log = DelegatePC12Log;
            var gchDelegatePC12Netlog = GCHandle.Alloc(delegatePC12Log);
            Bootstrapper.delegateReferences.Add(gchDelegatePC12Netlog);
            databaseCallbacks.SetDelegatePC12LogCallback(delegatePC12Log);

            DelegateXvtDmPostMBox delegateXvtDmPostMBox = DelegateXvtDmPostMessageBox;
            var gchDelegateXvtDmPostMBox = GCHandle.Alloc(delegateXvtDmPostMBox);
            Bootstrapper.delegateReferences.Add(gchDelegateXvtDmPostMBox);
            databaseCallbacks.SetDelegateXvtDmPostMBoxCallback(delegateXvtDmPostMBox);

            // initialize program
            byte[] appVersion = VersionHelper.ApplicationVersion.AsCString(0);
            byte[] appVersionAndTitle = VersionHelper.ApplicationTitleAndVersion.AsCString(0);
            byte[] copyright = VersionHelper.ApplicationCopyright.AsCString(0);
            CDatabaseNative db = new CDatabaseNative();
            int status = db.InitPrg(appVersion, appVersionAndTitle, copyright);
            // Any status other than 1 leaves backendInitCompleted false. Configure then skips the
            // container and OnStartup shuts the application down.
            if (status == 1)
            {
                backendInitCompleted = true;
            }
        }

        /// <summary>
        /// The backend may request shutdown from any thread. On the UI thread Shutdown runs
        /// directly; otherwise Invoke runs it on the dispatcher and blocks the caller until it has
        /// been issued.
        /// </summary>
        protected virtual void DelegateXvtAppDestroy()
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                Application.Current.Shutdown();
            }
            else
            {
                dispatcher.Invoke(() =>
                {
                    Application.Current.Shutdown();
                });
            }
        }

        /// <summary>
        /// Shared by the note, warning and error callbacks and by the status-info close path. It
        /// trims the message, then reinterprets the Encoding.Default bytes as UTF-8. The re-decoded
        /// text replaces the original only if it contains no replacement character, so text that is
        /// not valid UTF-8 is kept as received. The box is shown on the UI thread, and the calling
        /// thread waits until the user dismisses it.
        /// </summary>
        protected void ShowXvtDmPostMessageBox(string message, MessageBoxImage image)
        {
            message = message.TrimNewline();

            byte[] defaultEncodingBytes = Encoding.Default.GetBytes(message);
            string utf8String = Encoding.UTF8.GetString(defaultEncodingBytes);
            if (!utf8String.Contains('�'))
            {
                message = utf8String;
            }

            // Blocking pattern used by most dialog callbacks below. On the UI thread the action
            // runs inline. From another thread it is queued with BeginInvoke, and WaitOne holds
            // the native caller until the action calls Set after the box closes.
            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                Action action = new Action(() =>
                {
                    this.CloseSplashScreen();

                    // When a main window exists, the message appears through the main window view
                    // model; otherwise a plain WPF MessageBox is used, for example for backend
                    // messages raised during InitPrg before any window exists.
                    if (Application.MainWindow != null)
                    {
                        IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, Captions.ApplicationName, MessageBoxButton.OK, image,
                        MessageBoxResult.OK);
                    }
                    else
                    {
                        MessageBox.Show(message, Captions.ApplicationName, MessageBoxButton.OK, image,
                        MessageBoxResult.OK);
                    }
                    inputDialog.Set();
                });

                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }
            }
        }

        /// <summary>
        /// Informational message from the backend; it is shown with the Asterisk image and blocks
        /// the caller until the box is dismissed.
        /// </summary>
        protected virtual void DelegateXvtDmPostNote([MarshalAs(UnmanagedType.LPStr)] string message)
        {

            this.ShowXvtDmPostMessageBox(message, MessageBoxImage.Asterisk);

        }

        protected virtual void DelegateXvtDmPostWarning([MarshalAs(UnmanagedType.LPStr)] string message)
        {

            this.ShowXvtDmPostMessageBox(message, MessageBoxImage.Warning);

        }

        protected virtual void DelegateXvtDmPostError([MarshalAs(UnmanagedType.LPStr)] string message)
        {
            this.ShowXvtDmPostMessageBox(message, MessageBoxImage.Error);
        }

        /// <summary>
        /// A question is a three-button message box with the fixed image value 32, which
        /// DelegateXvtDmPostMessageBox casts to MessageBoxImage.
        /// </summary>
        protected virtual int DelegateXvtDmPostAsk([MarshalAs(UnmanagedType.LPStr)] string lblDefault, [MarshalAs(UnmanagedType.LPStr)] string lbl2, [MarshalAs(UnmanagedType.LPStr)] string lbl3, [MarshalAs(UnmanagedType.LPStr)] string message)
        {
            return this.DelegateXvtDmPostMessageBox(lblDefault, lbl2, lbl3, 32, message);
        }

        /// <summary>
        /// Shows a backend-defined Yes/No(/Cancel) box. The global button captions are temporarily
        /// replaced with the native labels and restored after the answer. Yes maps to
        /// DialogResult.YES, No to NO, and Cancel or any other result to CANCEL. lblDefault and
        /// lbl2 are dereferenced without a null check; only lbl3 may be null, which removes the
        /// Cancel button.
        /// </summary>
        protected virtual int DelegateXvtDmPostMessageBox([MarshalAs(UnmanagedType.LPStr)] string lblDefault, [MarshalAs(UnmanagedType.LPStr)] string lbl2, [MarshalAs(UnmanagedType.LPStr)] string lbl3, [MarshalAs(UnmanagedType.I4)]
int image, [MarshalAs(UnmanagedType.LPStr)] string message)
        {
            string oldYesText = MessageBoxButtonHelper.YesButtonText;
            string oldNoText = MessageBoxButtonHelper.NoButtonText;
            string oldCancelText = MessageBoxButtonHelper.CancelButtonText;

            // A '~' in a native label is turned into '_', which WPF uses to mark the access key.
            // Without '~', '_' is prepended. For example, "Re~try" becomes "Re_try" and "OK"
            // becomes "_OK".
            MessageBoxButtonHelper.YesButtonText = lblDefault.Contains('~') ? lblDefault.Replace('~', '_') : "_" + lblDefault;
            MessageBoxButtonHelper.NoButtonText = lbl2.Contains('~') ? lbl2.Replace('~', '_') : "_" + lbl2;

            MessageBoxButton buttons = MessageBoxButton.YesNoCancel;

            if (lbl3 == null)
            {
                buttons = MessageBoxButton.YesNo;
            }
            else
            {
                MessageBoxButtonHelper.CancelButtonText = lbl3.Contains('~') ? lbl3.Replace('~', '_') : "_" + lbl3;
            }


            // Starts as Cancel, so the mapped result is CANCEL unless the dialog sets a different
            // answer.
            MessageBoxResult result = MessageBoxResult.Cancel;
            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                Action action = new Action(() =>
                {
                    // The default button passed to both paths is Yes, which corresponds to the
                    // lblDefault label.
                    if (Application.MainWindow != null)
                    {
                        result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, Captions.ApplicationName, buttons, (MessageBoxImage)image,
                        MessageBoxResult.Yes);
                    }
                    else
                    {
                        result = MessageBox.Show(message, Captions.ApplicationName, buttons, (MessageBoxImage)image,
                        MessageBoxResult.Yes);
                    }
                    inputDialog.Set();
                });

                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }
            }
            int uResult;
            // Maps the WPF result to the backend's DialogResult codes; results such as OK or None
            // also become CANCEL.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    uResult = (int)DialogResult.YES;
                    break;
                case MessageBoxResult.No:
                    uResult = (int)DialogResult.NO;
                    break;
                case MessageBoxResult.Cancel:
                    uResult = (int)DialogResult.CANCEL;
                    break;
                default:
                    uResult = (int)DialogResult.CANCEL;
                    break;
            }

            // Restoring the captions matters because they are global: later message boxes in the
            // application would otherwise keep the backend's labels.
            MessageBoxButtonHelper.YesButtonText = oldYesText;
            MessageBoxButtonHelper.NoButtonText = oldNoText;
            MessageBoxButtonHelper.CancelButtonText = oldCancelText;

            return uResult;
        }

        /// <summary>
        /// Multiplexed callback. p1 selects a DelegateTypeEnum action, and p2 is either a plain
        /// integer argument or a native pointer to an ANSI string, depending on the action. Most
        /// actions return 1 for success and 0 for failure. Actions that end with break, and unknown
        /// p1 values, fall through to the final return 0. The three collections are resolved first
        /// so the actions that use them also work before OnStartup has run.
        /// </summary>
        private int DelegateCallCSharp(int p1, int p2)
        {
            if (printCollection == null)
            {
                printCollection = IoC.Get<IPrintCollection>();
            }
            if (vopNameCollection == null)
            {
                vopNameCollection = IoC.Get<IVopNameCollection>();
            }
            if (vopRespCollection == null)
            {
                vopRespCollection = IoC.Get<IVopRespCollection>();
            }

            switch (p1)
            {
                // Runs synchronously on the UI thread, so the backend continues only after the
                // main window view model has processed the license check.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_LOGIN_SUCCESS:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        IoC.Get<IMainWindowViewModel>()?.OnLicenseCheckPerformed();
                    });

                    return 1;

                // Unlike the other actions, this one calls the view model on the backend's thread,
                // without the dispatcher.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_LOGIN_PRE:
                    {
                        IoC.Get<IMainWindowViewModel>()?.OnBeforeLicenseCheck();
                        return 1;
                    }

                // p2 is passed through as the migration argument. A missing service (null) counts
                // as failure just like a false result. The error box runs on the UI thread, and
                // the value returned by the lambda is discarded.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_MIGRATE_MENUPERMISSIONS:
                    {
                        bool? migrateSuccessful = IoC.Get<IMenurightsService>()?.PerformMigration(p2);

                        if (migrateSuccessful.HasValue && migrateSuccessful.Value)
                        {
                            return 1;
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                return IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.MigrateMenuPermissionsError, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                            });

                            return 0;

                        }
                    }

                // p2 points to a string "id§param", for example "42§abc", which checks permission
                // 42 with parameter "abc". A plain "42" checks with a null parameter. A null
                // pointer or an empty string returns 0. The first part must be a valid integer,
                // because int.Parse throws otherwise.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_CheckPermission:
                    {
                        string param = null;
                        IntPtr p2pointer = new IntPtr(p2);
                        if (p2pointer != IntPtr.Zero)
                        {
                            var p2value = Marshal.PtrToStringAnsi(p2pointer);
                            if (!string.IsNullOrEmpty(p2value))
                            {
                                var values = p2value.Split(new char[] { '§' });
                                var permissionid = int.Parse(values[0]);
                                if (values.Length == 2 && !string.IsNullOrEmpty(values[1]))
                                {
                                    param = values[1];
                                }

                                var permissionService = IoC.Get<IAccessControlService>();
                                var hasPermission = permissionService.HasPermission(permissionid, param);

                                return (hasPermission ? 1 : 0);
                            }
                        }
                        return 0;
                    }

                // p2 points to the name of the settings to delete for the current user's company.
                // A null pointer or a failed delete shows the error box and returns 0.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_DeleteUserSettings:
                    {
                        IntPtr p2pointer = new IntPtr(p2);
                        if (p2pointer != IntPtr.Zero)
                        {
                            var p2value = Marshal.PtrToStringAnsi(p2pointer);
                            var companyNr = IoC.Get<IUserService>().GetCurrentUser().Company.Nr;
                            if (UserSettingsProvider.DeleteUserSettings(companyNr, p2value))
                            {
                                return 1;
                            }
                        }

                        IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettingsDeleteErrorMessage, Captions.ApplicationName,
                                           MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);

                        return 0;
                    }

                // p2 points to "oldName§newName". Anything other than exactly two parts, an empty
                // string or a failed rename shows the error box and returns 0.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RenameUserSettings:
                    {
                        IntPtr p2pointer = new IntPtr(p2);
                        if (p2pointer != IntPtr.Zero)
                        {
                            var p2value = Marshal.PtrToStringAnsi(p2pointer);

                            if (!string.IsNullOrEmpty(p2value))
                            {

                                string[] parameter = p2value.Split(new char[] { '§' });
                                if (parameter.Length == 2)
                                {
                                    var companyNr = IoC.Get<IUserService>().GetCurrentUser().Company.Nr;
                                    if (UserSettingsProvider.RenameUserSettings(companyNr, parameter[0], parameter[1]))
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }

                        IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettingsRenameErrorMessage, Captions.ApplicationName,
                                               MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);

                        return 0;
                    }

                // Refreshes the dashboard synchronously on the UI thread and always reports
                // success.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_UpdateDashboard:
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            IoC.Get<IMainWindowViewModel>().UpdateDashboard();
                        });

                        return 1;
                    }

                // p2 is passed to the matching helper as an integer. Each returned item becomes
                // one list document in the print collection. The case ends with break, so the
                // backend receives 0 even when documents were added.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_ProcessRtpTurnover:
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            int p1pointer = p2;
                            var l = RequestToPayTurnoverHelper.ProcessRtpTurnoverMatching(p1pointer);
                            if (l != null)
                            {
                                foreach (var rv in l)
                                {
                                    var doc = RequestToPayTurnoverHelper.CreateRtpTurnoverList(rv);
                                    printCollection.Add(doc);
                                }
                            }
                        });
                        break;
                    }

                // p2 = 0 marks the start of a transfer: it disables the ribbon and attaches the
                // recorded handler, but only if the event is empty; otherwise it shows which
                // handler is active. p2 = 1 or 2 re-enables the ribbon and either raises the event
                // with p2 or, when no handler is attached, shows the print collection. The handler
                // stays attached after being raised until it is unregistered. Every p2 returns 1.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_EndOfDataTransferAndNav:
                    {
                        switch (p2)
                        {
                            case 0: //init end of datatransfer and nav
                                IoC.Get<IMainWindowViewModel>().DisableRibbon();
                                if(Bootstrapper.EndOfDataTransferAndNav == null)
                                {
                                    if(lastEventHandler != null)
                                    {
                                        Bootstrapper.EndOfDataTransferAndNav += lastEventHandler;
                                    }
                                }else
                                {
                                    var msg = "Fehler beim Aktivieren des DataTransfer-Events!\n\nDerzeit aktiv ist Event '"+Bootstrapper.EndOfDataTransferAndNav.Method.Name+"'.";
                                    if(Bootstrapper.lastEventHandler != null)
                                    {
                                        msg += "\n  Aktiviert werden soll '"+Bootstrapper.lastEventHandler.Method.Name+"'.";
                                    }
                                    IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(msg);
                                }
                                break;
                            case 1: //enable for end query only (e.g. end of receivement)
                            case 2: //enable for end query only (e.g. end of receivement)
                                IoC.Get<IMainWindowViewModel>().EnableRibbon();
                                if (EndOfDataTransferAndNav != null)
                                {
                                    // The handler receives p2 in IntEventArgs so it can tell the
                                    // two end cases apart; the sender is always null.
                                    EndOfDataTransferAndNav(null, new IntEventArgs(p2));
                                }else
                                {
                                    printCollection.Show();
                                }

                                break;
                        }

                        return 1;
                    }

                // Opens the HBCI or EBICS foreign-order view depending on p2. Other values open
                // nothing, but 1 is still returned.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_ForeignOrderDialog:
                    {
                        switch (p2)
                        {
                            case (int)Defines.HBCI_ENGLISH_FOREIGN_PAYMENT:
                                IoC.Get<IMainWindowViewModel>().ShowHbciJob_SendForeignOrderView();
                                break;
                            case (int)Defines.EBICS_ENGLISH_FOREIGN_PAYMENT:
                                IoC.Get<IMainWindowViewModel>().ShowEbicsJob_SendForeignOrderView();
                                break;
                        }

                        return 1;
                    }

                // Answers the backend's exit-time question: 1 when the main window view model has
                // chosen to skip the database backup check.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_DB_BACKUP_ON_EXIT:
                    {
                        return IoC.Get<IMainWindowViewModel>().SkipDbBackupCheckOnExit ? 1 : 0;
                    }

                // printCollectionControl
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_PRINT_COLLECTION:
                    // PC_START and PC_START_STOP both start the print collection, passing true and
                    // false respectively. PC_SHOW displays it, and PC_CHECK reports 1 without
                    // doing anything. Any other p2 breaks out and returns 0.
                    switch (p2)
                    {
                        case (int)DatabaseCallbacks.Defines.PC_START:
                            printCollection.Start(true);
                            return 1;
                        case (int)DatabaseCallbacks.Defines.PC_SHOW:
                            printCollection.Show();
                            return 1;
                        case (int)DatabaseCallbacks.Defines.PC_START_STOP:
                            printCollection.Start(false);
                            return 1;
                        case (int)DatabaseCallbacks.Defines.PC_CHECK:
                            return 1;
                    }

                    break;

                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_CONTROLLIST_DIRECT_PRINT:
                    // Only p2 == 1 enables direct printing of control lists; any other value
                    // disables it.
                    this.enableControlListsDirectPrinting = p2 == 1;
                    return 1;

                // p2 points to a colon-separated string. Field 0 is ignored, and fields 1 to 4 are
                // user, BPD name, job number and file; for example, "X:u:b:12:f" yields job 12.
                // Fewer than five fields makes indexing throw. Each call opens a new preview tab
                // because its key is a fresh Guid.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpReceivementProgress:
                    {
                        IntPtr pmsg = new IntPtr(p2);
                        if (pmsg != IntPtr.Zero)
                        {
                            var msg = Marshal.PtrToStringAnsi(pmsg);
                            if (!string.IsNullOrEmpty(msg))
                            {
                                var parameter = msg.Split(new char[] { ':' });
                                var jobUser = parameter[1];
                                var jobBPDname = parameter[2];
                                var jobNr = int.Parse(parameter[3]);
                                var jobFile = parameter[4];

                                // Invoke returns once the async lambda reaches its first
                                // incomplete await, so the backend may continue before the tab has
                                // finished loading.
                                Application.Current.Dispatcher.Invoke(async () =>
                                {
                                    var document = RequestToPayFileHelper.createListe(jobNr, jobUser, jobBPDname, jobFile, (int)RequestToPayFileHelper.ListType.AUFTRAG);
                                    var viewmodel = IoC.Get<IMainWindowViewModel>();
                                    await viewmodel.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(
                                        vm =>
                                        {
                                            vm.DisplayName = "Kontroll-Liste Zahlungsanforderung";
                                        },
                                        (vm, exists) =>
                                        {
                                            vm.LoadData(document);
                                        },
                                        Guid.NewGuid().ToString());
                                });
                            }
                        }
                        return 1;
                    }
                // p2 points to a file path, and the XML is parsed on the calling thread. Parsed
                // data opens a preview tab; null data shows an error through the navigation
                // service. The case breaks, so 0 is returned either way.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_RtpReceivementFinanceGroup:
                    {
                        IntPtr pmsg = new IntPtr(p2);
                        if (pmsg != IntPtr.Zero)
                        {
                            var filePath = Marshal.PtrToStringAnsi(pmsg);
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                var data = FinanceGroupFileHelper.ProcessXml(filePath);
                                if (data != null)
                                {
                                    Application.Current.Dispatcher.Invoke(async () =>
                                    {
                                        var document = FinanceGroupFileHelper.CreateDocument(filePath, data);

                                        var viewmodel = IoC.Get<IMainWindowViewModel>();
                                        await viewmodel.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(
                                            vm =>
                                            {
                                                vm.DisplayName = TabLimitHelper.GetTabTitle(null, Captions.FK_DatenFinanzgruppe);
                                            },
                                            (vm, exists) =>
                                            {
                                                vm.LoadData(document);
                                            },
                                            Guid.NewGuid().ToString());
                                    });
                                }
                                else
                                {
                                    var navigationService = IoC.Get<INavigationService>();
                                    navigationService.ShowMessageBox(Captions.Finanzgruppe_NotFound, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                                }
                            }
                        }
                        break;
                    }
                // p2 points to "type:user:bpd:orderNr:file". For type "CU3" only the order is
                // marked as sent, for example "CU3:u:b:7:f" calls SetOrderStatusSent(7). Any other
                // type updates the request status with "JOBRSPSND:7". Either way 0 is returned.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpHtmlReceivement:
                    {
                        IntPtr ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            var data = Marshal.PtrToStringAnsi(ptr);
                            if (!string.IsNullOrEmpty(data))
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    var parameters = data.Split(new char[] { ':' });
                                    var orderType = parameters[0];
                                    var jobUser = parameters[1];
                                    var jobBPDname = parameters[2];
                                    var orderNr = int.Parse(parameters[3]);
                                    var jobFile = parameters[4];

                                    if ("CU3".Equals(orderType))
                                    {
                                        IRequestToPayService requestToPayService = IoC.Get<IRequestToPayService>();
                                        requestToPayService.SetOrderStatusSent(orderNr);
                                        return;
                                    }

                                    IRequestToPayRequestService requestToPayRequestService = IoC.Get<IRequestToPayRequestService>();
                                    requestToPayRequestService.UpdateStatus(string.Format("JOBRSPSND:{0}", orderNr));
                                });
                            }
                        }
                        break;
                    }
                // p2 points to "companyNr:userId". The company is looked up by its number, and the
                // user by id within that company. An unknown user returns 0; otherwise the user
                // gets its company attached, becomes the main window's user, and 1 is returned.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLGT_SetCurrentUser:
                    {
                        IntPtr ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            var data = Marshal.PtrToStringAnsi(ptr);
                            if (!string.IsNullOrEmpty(data))
                            {
                                var parameters = data.Split(new char[] { ':' });
                                var companyNr = parameters[0];
                                var userId = parameters[1];
                                ICompanyService companyService = IoC.Get<ICompanyService>();
                                IUserService userService = IoC.Get<IUserService>();
                                ICompany company = companyService.GetByPK(Convert.ToInt32(companyNr));
                                IUser user = userService.GetUser(userId, company.Nr);
                                if (user == null)
                                {
                                    return 0;
                                }

                                user.Company = company;
                                IoC.Get<IMainWindowViewModel>().User = user;
                                return 1;
                            }
                        }
                        return 0;
                    }
                // p2 points to a status command that is passed unchanged to the request service on
                // the UI thread.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpReceivementStatus:
                    {
                        var ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            var command = Marshal.PtrToStringAnsi(ptr);
                            if (!string.IsNullOrEmpty(command))
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    IRequestToPayRequestService requestToPayRequestService = IoC.Get<IRequestToPayRequestService>();
                                    requestToPayRequestService.UpdateStatus(command);
                                });
                            }
                        }
                        break;
                    }
                // p2 points to a semicolon-separated string. The string is read inside the lambda,
                // but before its first await, so the read still happens while Invoke holds the
                // native caller. "RTP" and "CU3" build a receipt list from four fields with job
                // number -1. "CD4" processes a status file, and any other type processes an RTP
                // file, both from five fields.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpReceivementAfterProcessing:
                    {
                        var ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            Application.Current.Dispatcher.Invoke(async () =>
                            {
                                var data = Marshal.PtrToStringAnsi(ptr);
                                if (!string.IsNullOrEmpty(data))
                                {
                                    var parameters = data.Split(new char[] { ';' });
                                    var jobType = parameters[0];
                                    IDocument document = null;
                                    if (jobType == "RTP" || jobType == "CU3")
                                    {
                                        var jobNr = -1;
                                        var jobUser = parameters[1];
                                        var jobBPDname = parameters[2];
                                        var jobFile = parameters[3];

                                        document = RequestToPayFileHelper.createListe(jobNr, jobUser, jobBPDname, jobFile, (int)RequestToPayFileHelper.ListType.EMPFANG);
                                    }
                                    else if (jobType == "CD4")
                                    {
                                        var jobUser = parameters[1];
                                        var jobBPDname = parameters[2];
                                        var jobNr = int.Parse(parameters[3]);
                                        var jobFile = parameters[4];
                                        document = RequestToPayStatusFileHelper.ProcessStatusFile(jobNr, jobUser, jobBPDname, jobFile);
                                    }
                                    else
                                    {
                                        var jobUser = parameters[1];
                                        var jobBPDname = parameters[2];
                                        var jobNr = int.Parse(parameters[3]);
                                        var jobFile = parameters[4];

                                        document = RequestToPayFileHelper.ProcessRtpFile(jobNr, jobUser, jobBPDname, jobFile);
                                    }
                                    var viewmodel = IoC.Get<IMainWindowViewModel>();
                                    await viewmodel.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(
                                        vm =>
                                        {
                                            // The document's own title becomes the tab name only
                                            // when it is non-empty; otherwise the view model keeps
                                            // its default name.
                                            if (!string.IsNullOrEmpty(document.DocumentTitle))
                                            {
                                                vm.DisplayName = document.DocumentTitle;
                                            }
                                        },
                                        (vm, exists) =>
                                        {
                                            vm.LoadData(document);
                                        },
                                        Guid.NewGuid().ToString());
                                }
                            });
                        }
                        break;
                    }
                // p2 points to "id;name". The new name is applied to the same id in both the
                // request-to-pay service and the request service.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpReceivementCreditorId:
                    {
                        var ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            var data = Marshal.PtrToStringAnsi(ptr);
                            if (!string.IsNullOrEmpty(data))
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    var parameters = data.Split(new char[] { ';' });
                                    var id = parameters[0];
                                    var idName = parameters[1];
                                    IRequestToPayService requestToPayService = IoC.Get<IRequestToPayService>();
                                    requestToPayService.ChangeIdName(id, idName);

                                    IRequestToPayRequestService requestToPayRequestService = IoC.Get<IRequestToPayRequestService>();
                                    requestToPayRequestService.ChangeIdName(id, idName);
                                });
                            }
                        }
                        break;
                    }
                // p2 points to "type;IBAN;optout;jobId;filename". The optout field must convert to
                // an integer. The feedback dialog is opened from these values. A
                // DlgCreateException with RC -1 shows an error box; other RC values are ignored
                // without a message.
                case (int)DatabaseCallbacks.DelegateTypeEnum.DLG_RtpReceivementCouponDataNameCheckDisplay:
                    {
                        IntPtr ptr = new IntPtr(p2);
                        if (ptr != IntPtr.Zero)
                        {
                            Application.Current.Dispatcher.Invoke(async () =>
                            {
                                var data = Marshal.PtrToStringAnsi(ptr);
                                if (!string.IsNullOrEmpty(data))
                                {
                                    var parameters = data.Split(new char[] { ';' });
                                    var jobType = parameters[0];
                                    var IBAN = parameters[1];
                                    int optout = Convert.ToInt32(parameters[2]);
                                    var jobId = parameters[3];
                                    var filename = parameters[4];

                                    try
                                    {
                                        var viewmodel = await IoC.Get<IMainWindowViewModel>().ShowDialog<IVoPFeedbackDialogViewModel>(
                                            vm =>
                                            {
                                                vm.InitFromModel(jobId, filename, IBAN, optout, "", false, 0);
                                            });
                                    }
                                    catch (DlgCreateException dce)
                                    {
                                        if (dce.RC == -1)
                                        {
                                            IoC.Get<IMainWindowViewModel>().ShowMessageBoxError("Die Daten zur Empfängerüberprüfung können aufgrund eines Fehlers nicht angezeigt werden.");
                                        }
                                    }
                                }
                            });
                        }

                        break;
                    }

                default:
                    break;
            }

            // Reached by every case that ends with break and by unknown p1 values, so the backend
            // sees 0 for them.
            return 0;
        }

        /// <summary>
        /// Opens a new log tab on the UI thread, passing the native document pointer and title to
        /// the view model; nothing happens if there is no main window. The returned task is not
        /// awaited, so the callback returns without waiting for the tab to load.
        /// </summary>
        private void DelegateShowLog(IntPtr pDoc, string win_title)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Application.MainWindow != null)
                {
                    IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<ILogViewModel>(
                        vm =>
                        {
                            vm.OnInit(pDoc, win_title);
                        },
                        null,
                        Guid.NewGuid().ToString());
                }
            });
        }

        /// <summary>
        /// Dispatches a native print document on the UI thread. No main window, or an
        /// AUTOLOGIN_ENABLED property, means nothing is shown. When too many tabs are open, only a
        /// notice appears. A null pDoc with a title starting "CU" carries request data in the title
        /// instead of a document. Otherwise the DOC header decides between direct HTML handling,
        /// file preview, the running print collection, a PDF preview or a modal preview dialog.
        /// </summary>
        private void DelegatePrintPreview(IntPtr pDoc, string win_title)
        {
            if (this.printCollection == null)
            {
                this.printCollection = IoC.Get<IPrintCollection>();
            }

            Application.Current.Dispatcher.Invoke(
            async () =>
            {
                // In an unattended auto-login run, previews are suppressed completely.
                if (Application.MainWindow != null && !Application.Current.Properties.Contains("AUTOLOGIN_ENABLED"))
                {
                    if (!TabLimitHelper.CanDisplayTab)
                    {
                        var navigator = IoC.Get<IMainWindowViewModel>();
                        navigator.ShowMessageBox(Captions.FK_OtherOpenedViews,
                                                 Captions.FK_OtherOpenedViewsTitle,
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Information,
                                                 MessageBoxResult.OK);
                        return;
                    }
                    else if (pDoc == IntPtr.Zero && win_title.StartsWith("CU"))
                    {
                        // The title has the same colon layout as the RTP callbacks: query type,
                        // user, BPD name, job number and file. "CU3" builds the control list; any
                        // other "CU" type builds the status answer list for the job.
                        var parameters = win_title.Split(new char[] { ':' });
                        var query = parameters[0];
                        var jobUser = parameters[1];
                        var jobBPDname = parameters[2];
                        var jobNr = int.Parse(parameters[3]);
                        var jobFile = parameters[4];

                        string displayname = "";
                        IDocument document;
                        if ("CU3".Equals(query))
                        {
                            document = RequestToPayFileHelper.createListe(jobNr, jobUser, jobBPDname, jobFile, (int)RequestToPayFileHelper.ListType.AUFTRAG);
                            displayname = "Kontroll-Liste Zahlungsanforderung";
                        }
                        else
                        {
                            document = RequestToPayStatusFileHelper.CreateListe(jobNr, jobUser, jobBPDname, jobFile);
                            displayname = string.Format("Job Nr. {0} Antwort Zahlungsanforderung", jobNr);
                        }
                        var viewmodel = IoC.Get<IMainWindowViewModel>();
                        await viewmodel.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(
                            vm =>
                            {
                                vm.DisplayName = displayname;
                            },
                            (vm, exists) =>
                            {
                                vm.LoadData(document);
                            },
                            Guid.NewGuid().ToString());

                        return;
                    }

                    // Copies the native DOC header only to read its type and dialog title; the
                    // handlers below still receive the original pDoc pointer.
                    var doc = (DOC)Marshal.PtrToStructure(pDoc, typeof(DOC));

                    string cname = DocumentHelper.GetDocumentName(win_title, doc.dlgbox_title);
                    // Direct printing depends only on the document type; it is used for HTML
                    // documents and for the AZV dialog branch.
                    bool isDirectPrintable = DocumentHelper.IsDirectPrintable(doc.type);
                    var previewHelper = new PrintPreviewHelper();
                    var printDocumentCreator = new PrintDocumentCreator();
                    if (doc.type == (int)DatabaseCallbacks.Defines.DOC_HTML)
                    {
                        await previewHelper.HandlePrintFile(pDoc, cname, directPrint: isDirectPrintable);
                    }
                    else if (doc.type == (int)DatabaseCallbacks.Defines.DOC_XML || doc.type == (int)DatabaseCallbacks.Defines.DOC_HTML_VM)
                    {
                        await previewHelper.HandlePrintFile(pDoc, cname);
                    }
                    else if (printCollection.IsStarted())
                    {
                        printCollection.Add(new ViewModels.Print.Document(pDoc, cname));
                    }
                    else if (doc.type == (int)DatabaseCallbacks.Defines.DOC_TG_LST)
                    {
                        var tempFile = printDocumentCreator.CreatePdf(pDoc, cname, false);
                        await previewHelper.HandlePrintFile(tempFile, cname);
                    }
                    else if (doc.type == (int)DatabaseCallbacks.Defines.DOC_AZV_SAL || doc.type == (int)DatabaseCallbacks.Defines.DOC_AZV || doc.type == (int)DatabaseCallbacks.Defines.DOC_AE2_IDX)
                    {
                        // These types are shown in a modal preview dialog named after
                        // PrintPreviewDialog, rather than in a tab. The view model is loaded from
                        // pDoc before the dialog opens.
                        var viewmodel = IoC.Get<IPdfPrintPreviewViewModel>();
                        viewmodel.DisplayName = cname;

                        await viewmodel.LoadData(pDoc, cname, isDirectPrintable);

                        IoC.Get<IMainWindowViewModel>().ShowDialog(viewmodel.DisplayName, viewmodel, nameof(PrintPreviewDialog));
                    }
                    else
                    {
                        // Fallback for all remaining document types: the document is rendered to a
                        // temporary PDF and previewed from that file.
                        var tempFile = printDocumentCreator.CreatePdf(pDoc, cname, false);
                        await previewHelper.HandlePrintFile(tempFile, cname);
                    }
                }
            });
        }

        /// <summary>
        /// Shows a dialog with up to five buttons and an optional checkbox. The native int at
        /// isChecked provides the checkbox's initial value and receives its final value; a null
        /// pointer skips both. An empty title becomes the application name. The pressed button
        /// number is returned after the dialog closes, with the native caller blocked as in the
        /// other dialog callbacks.
        /// </summary>
        protected virtual int DelegateSysatroDmPostAsk5([MarshalAs(UnmanagedType.LPStr)] string defaultButton, [MarshalAs(UnmanagedType.LPStr)] string button1, [MarshalAs(UnmanagedType.LPStr)] string button2, [MarshalAs(UnmanagedType.LPStr)] string button3, [MarshalAs(UnmanagedType.LPStr)] string button4, [MarshalAs(UnmanagedType.LPStr)] string title, [MarshalAs(UnmanagedType.LPStr)] string text, uint uType, uint uAction, [MarshalAs(UnmanagedType.LPStr)]string textcheckbox, IntPtr isChecked)
        {
            using (AutoResetEvent resetEvent = new AutoResetEvent(false))
            {
                int ret = 0;
                Action action = new Action(() =>
                {
                    int isCheckedValue = 0;
                    if (isChecked != IntPtr.Zero)
                    {
                        isCheckedValue = Marshal.ReadInt32(isChecked);
                    }
                    if (string.IsNullOrEmpty(title))
                    {
                        title = Captions.ApplicationName;
                    }
                    var viewmodel = IoC.Get<IAsk5DialogViewModel>();
                    viewmodel.Init(defaultButton, button1, button2, button3, button4, text, (int)uAction, textcheckbox, isCheckedValue);     
                    IoC.Get<IMainWindowViewModel>().ShowDialog(title, viewmodel);

                    if (isChecked != IntPtr.Zero)
                    {
                        Marshal.WriteInt32(isChecked, viewmodel.CheckBoxIsChecked);
                    }
                    ret = viewmodel.ButtonPressed;
                    resetEvent.Set();
                });
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    resetEvent.WaitOne();
                }


                return ret;
            }
        }

        /// <summary>
        /// Async void, so the native caller regains control at the first await. OPEN and UPDATE
        /// therefore do not wait for the UI. It does nothing before the container exists. An empty
        /// title falls back to the main window's title. OPEN replaces any open status dialog with a
        /// new one, UPDATE refreshes it, and CLOSE closes it.
        /// </summary>
        protected async void DelegateStatusInfoDialog(IntPtr pInfoDoc)
        {
            if (!this.iocInitComplete)
            {
                return;
            }

            var infoDoc = (DOC_INFO)Marshal.PtrToStructure(pInfoDoc, typeof(DOC_INFO));

            if (string.IsNullOrEmpty(infoDoc.titel))
            {
                infoDoc.titel = IoC.Get<IMainWindowViewModel>().Title;
            }

            switch (infoDoc.art)
            {
                case (int)DatabaseCallbacks.Defines.DOC_OPEN:
                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        if (this.statusInfoViewModel != null)
                        {
                            // Every close path sets IsCloseable before Close and then clears the
                            // field, so the next OPEN or UPDATE never reaches a closed dialog.
                            this.statusInfoViewModel.IsCloseable = true;
                            this.statusInfoViewModel.Close();
                            this.statusInfoViewModel = null;
                        }

                        statusInfoViewModel = IoC.Get<IStatusInfoViewModel>();
                        if (statusInfoViewModel != null)
                        {
                            statusInfoViewModel.Update(infoDoc);

                            IoC.Get<IMainWindowViewModel>().ShowDialog(infoDoc.titel, statusInfoViewModel);
                        }
                    }));
                    break;
                case (int)DatabaseCallbacks.Defines.DOC_UPDATE:
                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        statusInfoViewModel?.Update(infoDoc);
                    }));
                    break;
                case (int)DatabaseCallbacks.Defines.DOC_CLOSE:
                    // With resistent 0 and a positive wait value, the dialog is closed
                    // synchronously, and its text lines are then shown as a blocking note box.
                    // Otherwise only an asynchronous close is queued.
                    if (infoDoc.resistent == 0 && infoDoc.wait > 0)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            if (this.statusInfoViewModel != null)
                            {
                                this.statusInfoViewModel.IsCloseable = true;
                                this.statusInfoViewModel.Close();
                                this.statusInfoViewModel = null;
                            }
                        });

                        // Non-empty lines are joined, each followed by a newline. For example,
                        // text1 "A", an empty text2 and text3 "C" give "A", newline, "C", newline
                        // before TrimNewline is applied.
                        var text = string.Empty;
                        if (!string.IsNullOrEmpty(infoDoc.text1))
                        {
                            text += infoDoc.text1 + Environment.NewLine;
                        }

                        if (!string.IsNullOrEmpty(infoDoc.text2))
                        {
                            text += infoDoc.text2 + Environment.NewLine;
                        }

                        if (!string.IsNullOrEmpty(infoDoc.text3))
                        {
                            text += infoDoc.text3 + Environment.NewLine;
                        }

                        if (!string.IsNullOrEmpty(infoDoc.text4))
                        {
                            text += infoDoc.text4 + Environment.NewLine;
                        }

                        if (!string.IsNullOrEmpty(infoDoc.text5))
                        {
                            text += infoDoc.text5 + Environment.NewLine;
                        }

                        text = text.TrimNewline();
                        this.DelegateXvtDmPostNote(text);
                    }
                    else
                    {
                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            if (this.statusInfoViewModel != null)
                            {
                                this.statusInfoViewModel.IsCloseable = true;
                                this.statusInfoViewModel.Close();
                                this.statusInfoViewModel = null;
                            }
                        }));
                    }
                    break;
            }

        }

        /// <summary>
        /// Reads the native picklist, fills a picklist view model and shows it as a dialog. The
        /// Invoke blocks until the dialog is closed. The picklist is then written back to native
        /// memory, and 1 is returned only if the view model reports a successful pick.
        /// </summary>
        protected int DelegateDlg158Profi12(IntPtr pDocPicklist)
        {
            var picklist = (DOC_PICKLIST)Marshal.PtrToStructure(pDocPicklist, typeof(DOC_PICKLIST));

            string dlgTitle = picklist.titel;

            var viewModel = IoC.Get<IPicklistDialogViewModel>();
            viewModel.InitFromPicklist(picklist);

            Application.Current.Dispatcher.Invoke(() =>
            {
                IoC.Get<IMainWindowViewModel>().ShowDialog(dlgTitle, viewModel);
            });

            Marshal.StructureToPtr(picklist, pDocPicklist, true);

            return viewModel.PickSuccess ? 1 : 0;
        }

        /// <summary>
        /// Supplies the open-file dialog to the shared routine, which decodes the native buffers
        /// and writes the selection back.
        /// </summary>
        protected int DelegateSysatroDmPostFileOpen([MarshalAs(UnmanagedType.LPStr)] string title, IntPtr pFilter,
            IntPtr pFilename, IntPtr pPath, IntPtr pExt)
        {
            Func<string, string, string, string> func = (t, f, e) => IoC.Get<IMainWindowViewModel>().ShowOpenFileDialog(t, f, e);

            return this.DelegateSysatroDmPostFileCore(title, pFilter, pFilename, pPath, pExt, func);
        }

        /// <summary>
        /// Leading dots are removed from the default extension, for example ".csv" becomes "csv",
        /// before it is given to the save dialog together with the shared routine.
        /// </summary>
        protected int DelegateSysatroDmPostFileSave([MarshalAs(UnmanagedType.LPStr)] string title, IntPtr pFilter,
            IntPtr pFilename, IntPtr pPath, IntPtr pExt, [MarshalAs(UnmanagedType.LPStr)] string defaultExt)
        {
            if (!string.IsNullOrEmpty(defaultExt))
            {
                defaultExt = defaultExt.TrimStart(new char[] { '.' });
            }

            Func<string, string, string, string> func = (t, f, e) => IoC.Get<IMainWindowViewModel>().ShowSaveFileDialog(t, f, e, defaultExt);

            return this.DelegateSysatroDmPostFileCore(title, pFilter, pFilename, pPath, pExt, func);
        }

        /// <summary>
        /// Reads the initial file name, folder and extension from native buffers, shows the given
        /// dialog, and writes the result back into the same buffers. The start location is the
        /// folder, the folder combined with the file name, or the file name alone, depending on
        /// which are set. A selection returns ErrorCodes.Ok; an empty result returns
        /// ErrorCodes.Cancel with null values written.
        /// </summary>
        private int DelegateSysatroDmPostFileCore(string title, IntPtr pFilter,
            IntPtr pFilename, IntPtr pPath, IntPtr pExt, Func<string, string, string, string> func)
        {
            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                int ret = 0;
                Action action = new Action(() =>
                {
                    string filename = Marshal.PtrToStringAnsi(pFilename);
                    string path = Marshal.PtrToStringAnsi(pPath);
                    string ext = Marshal.PtrToStringAnsi(pExt);

                    string initDir = null;
                    if (!string.IsNullOrEmpty(path))
                    {
                        initDir = path;
                    }

                    if (!string.IsNullOrEmpty(filename))
                    {
                        if (initDir == null)
                        {
                            initDir = filename;

                        }
                        else
                        {
                            initDir = Path.Combine(initDir, filename);
                        }
                    }

                    StringBuilder filter = new StringBuilder();

                    //Decode filter
                    if (pFilter != IntPtr.Zero)
                    {
                        int i = 0;
                        // The native filter is a list of NUL-terminated strings ending in a double
                        // NUL. Each single NUL becomes '|'. For example,
                        // "Text\0*.txt\0All\0*.*\0\0" becomes "Text|*.txt|All|*.*". Each byte is
                        // converted directly to the char with the same numeric value.
                        while (true)
                        {
                            var b = Marshal.ReadByte(pFilter, i++);
                            if (b == 0)
                            {
                                // After a NUL, the next byte is only peeked at; a second NUL ends
                                // the list without being consumed.
                                if (Marshal.ReadByte(pFilter, i) == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    filter.Append('|');
                                }
                            }
                            else
                            {
                                filter.Append(Convert.ToChar(b));
                            }
                        }
                    }

                    var selectedFile = func(title, filter.ToString(), initDir);

                    if (!string.IsNullOrEmpty(selectedFile))
                    {
                        // Splits the selection for the native side. For example, "C:\data\out.csv"
                        // gives path "C:\data", file name "out.csv" and extension "csv". For
                        // "C:\x.csv" the folder "C:\" is trimmed to "C:".
                        path = Path.GetDirectoryName(selectedFile).TrimEnd(new char[] { '\\' });
                        filename = Path.GetFileName(selectedFile);
                        ext = Path.GetExtension(selectedFile).TrimStart(new char[] { '.' });
                        ret = (int)ErrorCodes.Ok;
                    }
                    else
                    {
                        path = null;
                        filename = null;
                        ext = null;
                        ret = (int)ErrorCodes.Cancel;
                    }

                    byte[] pathBytes = path.AsCString(261);
                    byte[] filenameBytes = filename.AsCString(257);
                    byte[] extBytes = ext.AsCString(256);

                    // Marshal.Copy writes each converted array in full, so the native buffers must
                    // be at least as long as those arrays.
                    Marshal.Copy(pathBytes, 0, pPath, pathBytes.Length);
                    Marshal.Copy(filenameBytes, 0, pFilename, filenameBytes.Length);
                    Marshal.Copy(extBytes, 0, pExt, extBytes.Length);

                    inputDialog.Set();
                });
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }

                return ret;
            }
        }

        /// <summary>
        /// pDir serves as both the initial folder and the output buffer. The selection is written
        /// back whether or not the dialog was cancelled, and the return value distinguishes
        /// ErrorCodes.Ok from Cancel.
        /// </summary>
        protected int DelegateXvtDmPostDirSel([MarshalAs(UnmanagedType.LPStr)] string title, IntPtr pDir)
        {
            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                int ret = 0;
                Action action = new Action(() =>
                {
                    string path = Marshal.PtrToStringAnsi(pDir);

                    var selectedPath = IoC.Get<IMainWindowViewModel>().ShowFolderBrowserDialog(path, title);

                    ret = !string.IsNullOrEmpty(selectedPath) ? (int)ErrorCodes.Ok : (int)ErrorCodes.Cancel;

                    byte[] pathBytes = selectedPath.AsCString(261);
                    Marshal.Copy(pathBytes, 0, pDir, pathBytes.Length);

                    inputDialog.Set();
                });
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }

                return ret;
            }
        }

        /// <summary>
        /// Shows a backend status message. It returns at once without an application. The event is
        /// set even when the container is not ready and nothing is shown, so a waiting native
        /// thread is always released.
        /// </summary>
        protected virtual void DelegateSysatroSysmeld([MarshalAs(UnmanagedType.LPStr)] string message)
        {
            if (Application.Current == null)
            {
                return;
            }

            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                Action action = new Action(() =>
                {
                    if (this.iocInitComplete)
                    {
                        StatusHelper.Show(message);
                    }
                    inputDialog.Set();
                });
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }
            }
        }

        /// <summary>
        /// Mode 100 suspends forwarding and mode 101 resumes it; neither raises anything itself.
        /// Any other mode is forwarded only while not suspended and once notify exists. Mode 1
        /// becomes "sadditem", 2 "schgitem", 3 "sdelitem", and any other value "sadditem". The
        /// identifier comes from ident, or from the REC at prec when ident is 0.
        /// </summary>
        private void DelegateDataChanged(int mode, IntPtr pdbf, IntPtr prec, int ident)
        {
            if (mode == 100)
            {
                this.notifyOff = true;
                return;
            }
            else if (mode == 101)
            {
                this.notifyOff = false;
            }
            else
            {
                if (!this.notifyOff)
                {
                    if (notify != null)
                    {
                        long ident1000 = ident;
                        if (ident1000 == 0)
                        {
                            REC rec = (REC)Marshal.PtrToStructure(prec, typeof(REC));
                            ident1000 = rec.ident;
                        }

                        // Identifiers below 100 are scaled by 1000, for example 14 becomes 14000,
                        // so both forms lead to the same identifier.
                        if (ident1000 < 100)
                        {
                            ident1000 *= 1000;
                        }

                        string function;

                        if (mode == 1)
                        {
                            function = "sadditem";
                        }
                        else if (mode == 2)
                        {
                            function = "schgitem";
                        }
                        else if (mode == 3)
                        {
                            function = "sdelitem";
                        }
                        else
                        {
                            function = "sadditem";
                        }

                        // For identifier 14000, an extra "item" notification carries the current
                        // position's alias, BLZ, account number, IBAN, reference and date,
                        // separated by tabs. The generic function notification follows it.
                        if (ident1000 == 14000)
                        {
                            var context = new DbContext(pdbf, prec);
                            IPositionService positionService = IoC.Get<IPositionService>();
                            IPosition position = positionService.GetCurrent(context);
                            string infos = (position.Alias ?? "") + "\t" + position.BLZ + "\t" + position.KtoNr + "\t" + position.IBAN + "\t" + position.Referenz + "\t" + position.Datum;
                            notify.RaisePropertyChanged("item", null, ident1000.ToString(), infos);
                        }
                        notify.RaisePropertyChanged(function, null, ident1000.ToString(), "");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a dialog from the native parameter string and shows it. The dialog is disposed
        /// right after it closes, and the native caller stays blocked until then.
        /// </summary>
        private void DelegateGagDmPostAsk128([MarshalAs(UnmanagedType.LPStr)] string parameter)
        {
            using (AutoResetEvent inputDialog = new AutoResetEvent(false))
            {
                Action action = new Action(() =>
                {
                    var dialog = IoC.Get<IAsk128DialogViewModel>();
                    dialog.InitFromModel(parameter);
                    IoC.Get<IMainWindowViewModel>().ShowDialog(dialog.DisplayName, dialog);
                    dialog.Dispose();
                    inputDialog.Set();
                });
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                    inputDialog.WaitOne();
                }
            }
        }

        /// <summary>
        /// Writes each native log line at Info level to the "Backend" logger.
        /// </summary>
        protected virtual void DelegatePC12Log([MarshalAs(UnmanagedType.LPStr)] string message)
        {
            backendLogger.Info(message);
        }

        /// <summary>
        /// Managed copy of the native record header, laid out sequentially with 8-byte packing.
        /// Field order and types must match the native record so that ident is read at the right
        /// offset; DelegateDataChanged reads only ident.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal struct REC
        {
            private char mark;
            private int len;
            private int felder;
            private IntPtr beschreibung;
            private IntPtr buffer;
            private int recno;
            public int ident;
        }
    }
}
