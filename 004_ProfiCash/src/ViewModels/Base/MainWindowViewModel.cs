/*
 * Holds the state behind the main window: the open docking tabs, the selected and active tab, the
 * theme, the logged-in user, status text and window flags. It raises change notifications so bound
 * views refresh. Tabs are opened through SelectAndAddViewModelIfNotExists, which reuses an
 * instance found in DockingViewModelRegistry or creates one through IoC, registers it, adds it to
 * DockingViewModels and loads its data. The replace and close-dependencies variants first close
 * other tabs and then call it. RemoveViewModel undoes the registry entry, the view link and the
 * collection entry, then selects a neighbouring tab.
 */
using Caliburn.Micro;
using DevExpress.Data.Extensions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Pdf;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Helpers;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Models;
using ProfiCash.Properties;
using Settings = ProfiCash.Properties.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace ProfiCash.ViewModels.Base
{
    [IoCRegistration(typeof(IMainWindowViewModel), IoCInstantiationType.SingleInstance)]
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
    {
        /// <summary>
        /// Open requests made while User is null are stored here with their type, callbacks and
        /// identity, in arrival order, instead of being shown.
        /// </summary>
        private Queue<DeferredViewModel> deferredViewModelQueue = new Queue<DeferredViewModel>();
        /// <summary>
        /// PCCustomTheme is appended in the constructor, after it has been registered.
        /// </summary>
        private readonly List<Theme> themes = new List<Theme>(new[] { Theme.Office2016Black, Theme.Office2016Colorful, Theme.Office2016White });
        /// <summary>
        /// Created lazily by the DockingViewModels getter. The constructor reads that property
        /// before subscribing, so the collection always exists when the CollectionChanged handler
        /// is attached.
        /// </summary>
        private ObservableCollection<IDockingViewModel> dockingViewModels;
        private bool blurEffectVisible;
        private bool loadingDecoratorVisible;
        private IRibbonViewModel ribbonViewModel;
        private IServiceContainer serviceContainer;
        private Theme theme;
        private IUser user;
        private string systemMessage = string.Empty;
        private int nextPrintTabNomber;
        private ObservableCollection<IFileDragAndDropZone> fileDragAndDropZones;
        private ICommand documentGroupPreviewKeyDownCommand;
        private ICommand mainWindowPreviewKeyDownCommand;
        private Stack<IDialogViewModel> dialogStack = new Stack<IDialogViewModel>();
        private string folderBrowserDialogDescription;
        private double mainWindowHeight = 768d;
        private double mainWindowWidth = 1024d;
        private ILicense currentLicense;
        private bool loginCompleted;
        private bool isAutologin = false;
        private IDockingViewModel activeDockingViewModel;
        private bool pauseDashboardUpdate;
        private int downloadProgress = 0;
        private bool downloadProgressVisible = false;
        private WindowState mainWindowState = WindowState.Normal;
        private double mainWindowTop = 0;
        private double mainWindowLeft = 0;
        private Timer dfueCheckTimer = null;
        private bool companyLoginOpened = false;
        private ILicenseInfoViewModel licenseVM;
        private bool foreignOrdersGridViewModelIsDueOrders;
        public bool SkipDbBackupCheckOnExit { get; set; } = false;

        public MainWindowViewModel()
        {
            // Without a running WPF Application the null-conditional yields null and the flag
            // falls back to false. Otherwise it is true only when the application properties
            // contain the key.
            IsAutologin = Application.Current?.Properties.Contains("AUTOLOGIN_ENABLED") ?? false;
            // An unknown or empty saved name falls back to Office2016White. The assignment goes
            // through the Theme setter, so the theme is applied app-wide, but it is not saved back
            // because User is still null here.
            Theme = Theme.Themes.FirstOrDefault(x => x.Name == Settings.Default.ThemeName) ?? Theme.Office2016White;
            DockingViewModels.CollectionChanged += DockingViewModelsCollectionChanged;

            var themeCustom = new Theme("PCCustomTheme") { AssemblyName = "DevExpress.Xpf.Themes.PCCustomTheme.v19.1" };
            // Registration is skipped when a theme of that name already exists, so the same name
            // is never registered twice.
            if (!Theme.Themes.Any(x => x.Name == themeCustom.Name))
            {
                Theme.RegisterTheme(themeCustom);
            }

            // The theme is fetched from the registry by name rather than adding themeCustom
            // itself. This way the list holds the registered object, even when an earlier
            // registration made it.
            themes.Add(Theme.FindTheme(themeCustom.Name));
        }

        /// <summary>
        /// Kept separate from the constructor. It connects OnDownloadStatusChanged to the update
        /// service so download progress reaches this view model; if no service is resolved,
        /// registration is skipped.
        /// </summary>
        public void Init()
        {
            // Register download status callback
            var currentProgramUpdateService = IoC.Get<IProgramUpdateService>();
            currentProgramUpdateService?.RegisterDownloadStatusCallback(OnDownloadStatusChanged);
        }


        /// <summary>
        /// The container is created on first access with this view model as its owner. The service
        /// lookups below search parent containers first.
        /// </summary>
        public IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        private IMessageBoxService MessageBoxService => ServiceContainer.GetService<IMessageBoxService>(ServiceSearchMode.PreferParents);

        /// <summary>
        /// A null key asks for the default dialog service; a non-null key selects a named one.
        /// </summary>
        private IDialogService GetDialogService(string key = null) => ServiceContainer.GetService<IDialogService>(key, ServiceSearchMode.PreferParents);

        public IBackstageMenuService BackstageMenuService => ServiceContainer.GetService<IBackstageMenuService>(ServiceSearchMode.PreferParents);

        public event EventHandler DockingViewModelAdded;

        public event EventHandler InitialDockingViewModelsLoaded;

        public event EventHandler PreviousDockingViewModelsUnloading;

        /// <summary>
        /// Escape without modifiers closes the selected tab, but only after ConfirmClose agrees. A
        /// running load is aborted and awaited before removal, so the tab is not removed mid-load.
        /// The key is marked handled even when nothing closes, so Escape stops here.
        /// </summary>
        public ICommand DocumentGroupPreviewKeyDownCommand => documentGroupPreviewKeyDownCommand ?? (documentGroupPreviewKeyDownCommand = new ProfiCash.Common.DelegateCommand<KeyEventArgs>(async e =>
        {
            if (e.Key == Key.Escape && Keyboard.Modifiers == ModifierKeys.None)
            {
                var selectedModel = SelectedDockingViewModel;
                if (selectedModel != null && selectedModel.ConfirmClose())
                {
                    if (selectedModel is ILoadDataViewModel)
                        await ((ILoadDataViewModel)selectedModel).AbortLoading();

                    RemoveViewModel(selectedModel);
                }

                e.Handled = true;
            }
        }));

        public ICommand MainWindowPreviewKeyDownCommand => mainWindowPreviewKeyDownCommand ?? (mainWindowPreviewKeyDownCommand = new ProfiCash.Common.DelegateCommand<KeyEventArgs>(async e =>
        {
            // F9 without modifiers opens the remote access view only when it can be shown and the
            // user holds the RemoteAccessButton permission. The key is consumed either way.
            if (e.Key == Key.F9 && Keyboard.Modifiers == ModifierKeys.None)
            {
                var accessControlService = IoC.Get<IAccessControlService>();
                if (CanShowRemoteAccessView() && accessControlService.HasPermission(FunctionIDs.RemoteAccessButton.ToString()))
                {
                    ShowRemoteAccessView();
                }

                e.Handled = true;
            }

            // The mask only tests that Control is held, so Ctrl+Shift+F4 also matches. The closing
            // steps are the same as for Escape in the document group.
            if (e.Key == Key.F4 && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                var selectedModel = SelectedDockingViewModel;
                if (selectedModel != null && selectedModel.ConfirmClose())
                {
                    if (selectedModel is ILoadDataViewModel)
                        await ((ILoadDataViewModel)selectedModel).AbortLoading();

                    RemoveViewModel(selectedModel);
                }

                e.Handled = true;
            }
        }));

        /// <summary>
        /// Selection is stored in each tab's IsSelected flag. The getter returns the first flagged
        /// tab, or null. The setter only raises the given tab's flag and ignores null, so assigning
        /// null leaves the current flags unchanged; other tabs' flags are not cleared here.
        /// </summary>
        public IDockingViewModel SelectedDockingViewModel
        {
            get
            {
                return DockingViewModels.FirstOrDefault(x => x.IsSelected);
            }

            set
            {
                if (value != null)
                {
                    value.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Write-only bridge from the docking layout. A layout item whose DataContext is not a
        /// docking view model, or a null item, clears ActiveDockingViewModel.
        /// </summary>
        public BaseLayoutItem ActiveDockItem
        {
            set
            {
                if (value != null && value.DataContext is IDockingViewModel)
                {
                    ActiveDockingViewModel = (IDockingViewModel)value.DataContext;
                }
                else
                {
                    ActiveDockingViewModel = null;
                }
            }
        }

        public IDockingViewModel ActiveDockingViewModel
        {
            get => activeDockingViewModel;

            set
            {
                // The handler is removed from the old tab before the swap and added to the new one
                // after it. Without the removal, a previously active tab would keep triggering
                // separator updates.
                if (activeDockingViewModel != null)
                {
                    activeDockingViewModel.PropertyChanged -= OnActiveDockingViewModelPropertyChanged;
                }

                Set(ref activeDockingViewModel, value);

                if (activeDockingViewModel != null)
                {
                    activeDockingViewModel.PropertyChanged += OnActiveDockingViewModelPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Only CurrentStatus changes matter here, because DownloadProgressSeparatorVisible depends
        /// on the active tab's status.
        /// </summary>
        private void OnActiveDockingViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IDockingViewModel.CurrentStatus))
            {
                RaisePropertyChanged(() => DownloadProgressSeparatorVisible);
            }
        }

        /// <summary>
        /// After construction this holds the three Office 2016 themes plus the custom theme, four
        /// entries in all.
        /// </summary>
        public IEnumerable<Theme> Themes => themes;

        public int NextPrintTabNomber
        {
            get => nextPrintTabNomber;
            set => nextPrintTabNomber = value;
        }

        public Theme Theme
        {
            get => theme;

            // The value must not be null, since its Name is read. The change is always raised, but
            // the application theme is only switched when the name differs. The choice is saved to
            // settings only once a user is set, so the constructor's initial assignment writes
            // nothing.
            set
            {
                theme = value;
                RaisePropertyChanged(() => Theme);

                if (ApplicationThemeHelper.ApplicationThemeName != value.Name)
                {
                    ApplicationThemeHelper.ApplicationThemeName = theme.Name;
                }

                if (User != null)
                {
                    Settings.Default.ThemeName = theme.Name;
                    Settings.Default.Save();
                }
            }
        }

        public IUser User
        {
            get => user;
            // Username and Companyname are derived from User, so their notifications are raised
            // along with it.
            set
            {
                user = value;
                RaisePropertyChanged(() => User);
                RaisePropertyChanged(() => Username);
                RaisePropertyChanged(() => Companyname);
            }
        }

        /// <summary>
        /// Returns null while no user is set; Companyname is also null when the user has no
        /// company.
        /// </summary>
        public string Username => User?.UserValue;

        public string Companyname => User?.Company?.DisplayName;

        public string SystemMessage
        {
            get => systemMessage;
            // Notifications fire only on a real change. The separator visibility is re-evaluated
            // too, because it depends on the message.
            set
            {
                if (systemMessage != value)
                {
                    systemMessage = value;
                    RaisePropertyChanged(() => SystemMessage);
                    RaisePropertyChanged(() => DownloadProgressSeparatorVisible);
                }
            }
        }

        public IRibbonViewModel RibbonViewModel
        {
            get => ribbonViewModel;
            set
            {
                ribbonViewModel = value;

                RaisePropertyChanged(() => RibbonViewModel);
            }
        }

        public string Title => Captions.ApplicationName;

        public ObservableCollection<IDockingViewModel> DockingViewModels => dockingViewModels ?? (dockingViewModels = new ObservableCollection<IDockingViewModel>());

        public bool BlurEffectVisible
        {
            get => blurEffectVisible;
            set
            {
                blurEffectVisible = value;
                RaisePropertyChanged(() => BlurEffectVisible);
            }
        }

        public bool LoadingDecoratorVisible
        {
            get => loadingDecoratorVisible;
            set
            {
                loadingDecoratorVisible = value;
                RaisePropertyChanged(() => LoadingDecoratorVisible);
            }
        }

        public bool IsAutologin
        {
            get => isAutologin;
            set
            {
                isAutologin = value;
                RaisePropertyChanged(() => IsAutologin);
            }
        }

        public Timer DfueCheckTimer
        {
            get => dfueCheckTimer;
            set => dfueCheckTimer = value;
        }

        public bool DockingViewModelsLoaded { get; private set; }

        public ObservableCollection<IFileDragAndDropZone> FileDragAndDropZones => fileDragAndDropZones ?? (fileDragAndDropZones = new ObservableCollection<IFileDragAndDropZone>());

        /// <summary>
        /// An existing instance of T with the same identity is removed first, so the following call
        /// normally finds no registry entry and takes the creation path, running postShowFunc with
        /// true. If User is null the request is only queued, and null is returned.
        /// </summary>
        public async Task<T> SelectAndReplaceViewModelIfExists<T>(
            Action<T> initFunc = null,
            Action<T, bool> postShowFunc = null,
            string identity = "")
            where T : class, IDockingViewModel
        {
            var instance = DockingViewModelRegistry.Instance.GetInstance<T>(typeof(T), identity: identity);
            if (instance != null)
            {
                RemoveViewModel(instance);
            }

            var instance2 = await this.SelectAndAddViewModelIfNotExists<T>(initFunc, postShowFunc, identity: identity);

            return instance2;
        }

        /// <summary>
        /// Closes the views that T depends on before opening T. When the dependency info says
        /// IsAll, every docking view is closed first. Otherwise, the open dependent views are
        /// listed and the user confirms with OK/Cancel. If the user cancels, no dependency is open,
        /// or closing all views does not succeed, control reaches the final call, which still opens
        /// T without closing anything.
        /// </summary>
        public async Task<T> SelectAndAddViewModelCloseDepencies<T>(
            Action<T> initFunc = null,
            Action<T, bool> postShowFunc = null,
            string identity = "",
            string key = ""
            )
            where T : class, IDockingViewModel
        {
            var dependencies = WindowDependencyHelper.GetDependecies(typeof(T));
            if (dependencies.IsAll)
            {
                var dependenciesClosed = await CloseAllDockingViews();

                if (dependenciesClosed == true)
                {
                    var instanceAll = await this.SelectAndAddViewModelIfNotExists<T>(initFunc, postShowFunc, identity: identity);
                    return instanceAll;
                }
            }
            else
            {
                var listCaption = string.Empty;
                var dependencyTypesWillBeClosed = new List<TypeDependency>();

                // An empty identity considers every declared dependency. Otherwise only
                // dependencies declared for that identity are checked. Existence is tested with
                // each entry's DependentIdentity.
                var dependencyTypes = identity == "" ? dependencies.DependencyTypes : dependencies.DependencyTypes.Where(x => x.Identity == identity).ToArray();
                foreach (var item in dependencyTypes)
                {
                    var instance = DockingViewModelRegistry.Instance.InstanceExists(item.DependencyType, item.DependentIdentity);
                    if (instance == true)
                    {
                        dependencyTypesWillBeClosed.Add(item);
                        // Variant dependencies take their caption through key, so the same type
                        // can show a different caption per variant.
                        if (item.HasVariant)
                        {
                            listCaption += $"{WindowDependencyHelper.GetCaption(item.DependencyType, key)},";
                        }
                        else
                        {
                            listCaption += $"{WindowDependencyHelper.GetCaption(item.DependencyType)},";
                        }
                    }
                }

                // The result stays None when no dependency is open, which skips the OK branch.
                var result = MessageBoxResult.None;
                if (dependencyTypesWillBeClosed.Any())
                {
                    if (!string.IsNullOrEmpty(listCaption))
                    {
                        // Removes the trailing separator, so "A,B," becomes "A,B" before it is put
                        // into the message.
                        listCaption = listCaption.Remove(listCaption.Length - 1);
                    }

                    result = ShowMessageBox(
                        string.Format(Captions.ForeignOrdersGridMessageBoxText, listCaption),
                        Captions.ForeignOrdersGridMessageBoxTitle,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Question,
                        MessageBoxResult.OK);
                }

                if (result == MessageBoxResult.OK)
                {
                    foreach (var item in dependencyTypesWillBeClosed)
                    {
                        // Each instance is looked up again by type and dependent identity; entries
                        // not found are skipped.
                        var kk = DockingViewModelRegistry.Instance.GetInstance(item.DependencyType, item.DependentIdentity);
                        if (kk != null)
                        {
                            kk.Close();
                        }
                    }

                    var instance = await this.SelectAndAddViewModelIfNotExists<T>(initFunc, postShowFunc, identity: identity);
                    return instance;
                }
            }

            var instance2 = await this.SelectAndAddViewModelIfNotExists<T>(initFunc, postShowFunc, identity: identity);
            return instance2;
        }

        /// <summary>
        /// Selects and activates dock view model of requested type. If view model does not yet exist, it is created and added to the view
        /// </summary>
        public async Task<T> SelectAndAddViewModelIfNotExists<T>(
          Action<T> initFunc = null,
          Action<T, bool> postShowFunc = null,
          string identity = "")
          where T : class, IDockingViewModel
        {
            // The request is queued and default (null) is returned, so callers must handle a null
            // result before login.
            if (this.User == null)
            {
                this.deferredViewModelQueue.Enqueue(new DeferredViewModel<T>()
                { type = typeof(T), initFunc = initFunc, postShowFunc = postShowFunc, identity = identity });

                return default;
            }

            // Passes the current user's name to the log before any entry is written by this
            // method.
            Log.setUser(user.UserValue);

            // Instances are keyed by type and identity, so the same type with different identities
            // gives separate tabs.
            var vmtemp = DockingViewModelRegistry.Instance.GetInstance<T>(typeof(T), identity: identity);

            if (vmtemp == null)
            {
                // If IoC returns null, nothing is registered or shown and null is returned.
                vmtemp = IoC.Get<T>();
                if (vmtemp != null)
                {
                    // The instance is registered before initialization; both catch blocks remove
                    // it again and rethrow. A failing context menu or initFunc therefore leaves no
                    // registry entry. DlgCreateException is rethrown without logging; other
                    // exceptions are logged first.
                    DockingViewModelRegistry.Instance.Insert(typeof(T), identity, vmtemp);

                    try
                    {
                        vmtemp.InitializeContextMenu();
                        initFunc?.Invoke(vmtemp);
                    }
                    catch (DlgCreateException ex)
                    {
                        DockingViewModelRegistry.Instance.Remove(vmtemp);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error in initFunc: ", ex);
                        DockingViewModelRegistry.Instance.Remove(vmtemp);
                        throw;
                    }

                    Log.Info($"View {vmtemp.DisplayName} opened.");
                    // The order is add, select, then postShowFunc with true (newly created), then
                    // data loading with the loading panel shown. postShowFunc therefore runs
                    // before LoadData has finished.
                    AddViewModel(vmtemp);
                    SelectedDockingViewModel = vmtemp;

                    postShowFunc?.Invoke(vmtemp, true);

                    if (vmtemp is ILoadDataViewModel loadDataVm)
                    {
                        loadDataVm.ShowLoadingPanel = true;
                        await loadDataVm.LoadData();
                        loadDataVm.ShowLoadingPanel = false;
                    }
                }
            }
            else
            {
                // An existing JobExecutionViewModel is not refreshed. The user is asked to close
                // that view first, yet it is still selected and postShowFunc runs.
                if (vmtemp is JobExecutionViewModel)
                {
                    IoC.Get<IMainWindowViewModel>().ShowMessageBoxOk($"Bitte schließen Sie die Ansicht '{vmtemp.DisplayName}', bevor Sie die neue Ansicht öffnen.");
                }
                else
                {
                    var timeNow = DateTime.Now;
                    // Throttles refreshes. A temporary instance is built and passed through
                    // initFunc, then handed to UpdateContent of the open tab. Example: two calls
                    // 0.4 s apart refresh only on the first; the second just selects the tab.
                    if ((timeNow - lastTime).TotalSeconds >= 1 && vmtemp is IRefreshableViewModel)
                    {
                        var vm = IoC.Get<T>();
                        initFunc?.Invoke(vm);
                        ((IRefreshableViewModel)vmtemp).UpdateContent(vm);
                    }
                }

                SelectedDockingViewModel = vmtemp;
                postShowFunc?.Invoke(vmtemp, false);
            }

            // Set on every path that reaches here, including the job-view branch and the case
            // where IoC returned null.
            lastTime = DateTime.Now;
            return vmtemp;
        }

        /// <summary>
        /// Only persistable tabs save the open-view list and raise DockingViewModelAdded; other
        /// tabs are added silently.
        /// </summary>
        private void AddViewModel(IDockingViewModel viewModel)
        {
            DockingViewModels.Add(viewModel);

            if (viewModel.IsPersistable)
            {
                SaveOpenViewModels();
                DockingViewModelAdded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tabs are matched by DisplayName, not by reference, so every open tab showing the same
        /// name as the given one is closed. For each match, the removal index is remembered before
        /// the registry entry, the view link and the collection entry are removed.
        /// </summary>
        public void RemoveViewModel(IDockingViewModel viewModel)
        {
            if (viewModel != null && DockingViewModels != null)
            {
                try
                {
                    List<IDockingViewModel> viewModelList;

                    viewModelList = DockingViewModels.Where(p => p.DisplayName == viewModel.DisplayName).ToList();

                    if (viewModelList != null && viewModelList.Count() > 0)
                    {
                        foreach (var viewModelToRemove in viewModelList)
                        {
                            if (DockingViewModels.Contains(viewModelToRemove))
                            {
                                Log.Info($"View {viewModelToRemove.DisplayName} closed.");

                                var index = DockingViewModels.FindIndex(x => x == viewModelToRemove);

                                DockingViewModelRegistry.Instance.Remove(viewModelToRemove);
                                ViewRegistry.Instance.UnlinkView(viewModelToRemove);
                                DockingViewModels.Remove(viewModelToRemove);

                                // New selection candidates exclude the favourite menu items and
                                // applicant account main tabs. With no excluded tabs open, closing
                                // B from A,B,C selects C, the tab now at index 1. Closing C at
                                // index 2 leaves two tabs, so the last one, B, is chosen.
                                var viewModels = DockingViewModels.Where(x => !(IoCRegistrationAttribute.GetInstantiationType(x) == typeof(IFavoriteMenuItemsViewModel) ||
                                IoCRegistrationAttribute.GetInstantiationType(x) == typeof(IApplicantAccountMainViewModel))).ToList();

                                if (viewModels.Any())
                                {
                                    SelectedDockingViewModel = index < viewModels.Count ? viewModels[index] : viewModels.Last();
                                }
                                else
                                {
                                    SelectedDockingViewModel = null;
                                }

                                // Only persistable tabs change the saved list of open views, so
                                // only they trigger a save.
                                if (viewModelToRemove.IsPersistable)
                                {
                                    SaveOpenViewModels();
                                }

                                viewModel = null;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    viewModel = null;
                }
            }
        }

        /// <summary>
        /// Starts AbortLoading on each loading tab whose registered type is not in exceptions. With
        /// no arguments, params gives an empty array and every loading tab is aborted. The blocking
        /// Task.WaitAll runs on a thread-pool thread, so the caller's thread is not blocked. A
        /// failing abort surfaces as an AggregateException through the await.
        /// </summary>
        public async Task CancelAllLoadingViewModels(params Type[] exceptions)
        {
            var tasks = new List<Task>();
            DockingViewModels.ForEach(x =>
                {
                    if (x is ILoadDataViewModel viewModel && !exceptions.Contains(IoCRegistrationAttribute.GetInstantiationType(viewModel)))
                    {
                        tasks.Add(viewModel.AbortLoading());
                    }
                });

            await Task.Run(() =>
            {
                Task.WaitAll(tasks.ToArray());
            });
        }

        /// <summary>
        /// Skipped while pauseDashboardUpdate is set. Otherwise the dashboard registered under the
        /// empty identity is updated; if none is open, nothing happens.
        /// </summary>
        public void UpdateDashboard()
        {
            if (!pauseDashboardUpdate)
            {
                var dashboardViewModel = DockingViewModelRegistry.Instance.GetInstance<IDashboardViewModel>(typeof(IDashboardViewModel), string.Empty);
                dashboardViewModel?.Update();
            }
        }
    }
}
