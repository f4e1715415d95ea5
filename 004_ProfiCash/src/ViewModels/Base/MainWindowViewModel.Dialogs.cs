/*
 * Hosts the main window's dialog and message handling: the login flow, file and folder pickers,
 * modal dialogs, message boxes, bookkeeping for docked views and a currency migration.
 * ShowLoginDialog hands control to the backend logon, whose callback opens the login or
 * new-company dialog on the UI thread. On success it loads the user's desktop, adds the queued
 * deferred view models through reflection and opens a follow-up view chosen by the return code.
 * Modal dialogs go through ShowDialog, which keeps dialogStack balanced around the dialog service
 * call, and the generic ShowDialog<T> lets async callers await a dialog that runs on the
 * dispatcher. Collection-change and selection handlers keep each docked view's SelectedChanged
 * subscription in step with the docking collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Security.RightsManagement;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Services;
using ProfiCash.Services.Base;
using ProfiCash.ViewModels.Dashboard;
using ProfiCash.ViewModels.Ribbon;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using Microsoft.Win32;
using System.Resources;

namespace ProfiCash.ViewModels.Base
{
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        /// <summary>
        /// The init action handed to SelectAndAddViewModelIfNotExists is Initialize;
        /// ShowFavoriteItems and ShowApplicantAccounts below use the same call with their own init
        /// action or none.
        /// </summary>
        public async Task ShowDashboard() 
            => await SelectAndAddViewModelIfNotExists<IDashboardViewModel>(vm => vm.Initialize());

        public async Task<bool> CloseDashboard() 
        {
            var ret = false;
            // Looks the dashboard up under the empty key, which is the key
            // GetInitialDockingViewModels registers it with; when none is registered the method
            // returns false and changes nothing.
            IDashboardViewModel dashboard = DockingViewModelRegistry.Instance.GetInstance<IDashboardViewModel>(typeof(IDashboardViewModel), string.Empty);
            if (dashboard!=null) {
                ret = true;
                // Loading is aborted and awaited before the view model is removed, so removal
                // happens only after its load has stopped.
                await dashboard.AbortLoading();
                RemoveViewModel(dashboard);
            }
            return ret;
        }
            

        /// <summary>
        /// The favorites view is built from the ribbon's current categories, passing false just as
        /// GetInitialDockingViewModels does.
        /// </summary>
        public async Task ShowFavoriteItems() 
            => await SelectAndAddViewModelIfNotExists<IFavoriteMenuItemsViewModel>(vm => vm.InitFromCategories(ribbonViewModel.Categories,false));

        public async Task ShowApplicantAccounts()
            => await SelectAndAddViewModelIfNotExists<IApplicantAccountMainViewModel>();

        public void ShowLoginDialog()
        {
            // Resets login state before each logon: the timer is disposed and nulled and User is
            // cleared, so nothing from a previous session keeps running while the backend shows
            // its dialogs.
            loginCompleted = false;
            DfueCheckTimer?.Dispose();
            DfueCheckTimer = null;
            User = null;

            BackendHelper helper = new BackendHelper(this);
            // The custom callback is how the backend asks the UI for work while logging on; it
            // answers "0:" to every message, and only the open_dlg_101 message opens a dialog.
            helper.RegisterCustomCallback((s, t) =>
            {
                // Dispatcher.Invoke blocks the calling thread until the modal dialog closes, so
                // the backend callback does not return before the user has finished the dialog.
                App.Current.Dispatcher.Invoke(new Action(() => { 
                    if (s == "open_dlg_101")
                    {
                        BlurEffectVisible = true;
                        var vm = IoC.Get<ILoginViewModel>();
                        vm.InitFromModel();
                        // When the login model reports that a new company must be set up, the
                        // new-company dialog is shown instead and is given the login model; each
                        // view model is disposed once its modal dialog returns.
                        if (vm.IsNeuanlageErforderlich)
                        {
                            INewCompanyViewModel nvm = IoC.Get<INewCompanyViewModel>();
                            nvm.LoginViewModel = vm;

                            ShowDialog(Captions.Login_FirmenanlageTitel, nvm);
                            nvm.Dispose();
                        }
                        else
                        {
                            string Title = Captions.Login_Title + " " + VersionHelper.ApplicationTitleAndVersion;
                            ShowDialog(Title, vm);
                        }
                        vm.Dispose();
                    }
                    }));
                return "0:";
            });
            // RC stays -1 until the logon returns; only values of 1 or more are treated as a
            // successful login.
            int RC = -1;

            Log.Debug("Open Login");
            helper.CallBackend(999, async (db, win) =>
            {
                // The backend writes the company and user identifiers into these 512-byte buffers;
                // the company text is trimmed and parsed as an integer key, while the user text is
                // used as returned.
                byte[] company = new byte[512], user = new byte[512];
                // The blocking logon runs on a worker thread so the UI thread stays free to run
                // the dialogs the callback dispatches to it.
                RC = await Task.Run(() => { return db.logon(win, company, user); });
                // The backend calls back through the helper while the logon runs (open_dlg_101),
                // so the helper is disposed only once the logon has returned.
                helper.Dispose();

                if (RC >= 1)
                {
                    var CompanyString = company.AsString().Trim();
                    var UserString = user.AsString();
                    var cService = IoC.Get<ICompanyService>();
                    var uService = IoC.Get<IUserService>();
                    var comp = cService.GetByPK(Convert.ToInt32(CompanyString));
                    var u = uService.GetUser(UserString, comp.Nr);
                    // The user record is linked to its company before logging and desktop loading
                    // use it.
                    u.Company = comp;
                    Log.setUser(u.UserValue);
                    Log.Debug("Loading Desktop");
                    await LoadDesktopForUser(u);
                    Log.Debug("Desktop loaded!");
                    // Views requested before login finished wait in deferredViewModelQueue and are
                    // added only now that the desktop exists. Because queued items have different
                    // generic types, each item's initFunc, postShowFunc and identity are read by
                    // reflection from its closed DeferredViewModel<T> type and passed to
                    // SelectAndAddViewModelIfNotExists, made generic for the stored type with
                    // MakeGenericMethod.
                    while (deferredViewModelQueue.Any())
                    {
                        var toBeLoaded = deferredViewModelQueue.Dequeue();
                        // init generic case
                        Type TDef = typeof(DeferredViewModel<>).MakeGenericType(toBeLoaded.type);
                        var init = TDef.GetProperty("initFunc").GetValue(toBeLoaded);
                        var postShow = TDef.GetProperty("postShowFunc").GetValue(toBeLoaded);
                        var identity = TDef.GetProperty("identity").GetValue(toBeLoaded);

                        // insert in desktop   
                        MethodInfo method = GetType().GetMethod("SelectAndAddViewModelIfNotExists");
                        method.MakeGenericMethod(new Type[] { toBeLoaded.type }).Invoke(this, new object[] { init, postShow, identity });
                    }
                    // The loading overlay is hidden only after all deferred views are added. The
                    // switch then opens one follow-up view for particular return codes; any other
                    // successful code leaves the desktop as loaded.
                    LoadingDecoratorVisible = false;
                    switch (RC)
                    {
                        case 1148:
                            await ShowUserManagement();
                            break;
                        case 1287:
                            ShowHbciAdmin2();
                            break;
                        case 1016:
                            ShowAccountListView(true);
                            break;
                        case 1088:
                            RestoreDatabase();
                            break;
                    }
                }
            });
            Log.Debug("Open Login ready");
        }

        public async Task LoadDesktopForUser(IUser user)
        {
            // Points the settings context at the user value and company number and reloads on a
            // worker thread, so settings read after this point come from that user's and company's
            // stored values. Only then is the desktop built and OnLoginCompleted called with true.
            await Task.Run(() =>
            {
                Properties.Settings.Default.Context["User"] = user.UserValue;
                Properties.Settings.Default.Context["Company"] = user.FrmNr;
                Properties.Settings.Default.Reload();
            });
            await LoadDesktopForUserCore(user, null);
            OnLoginCompleted(true);
        }

        public string ShowOpenFileDialog(string title = "", string filter = "", string defaultFileName="")
        {
            // A default name of four or more characters whose fourth-last character is not a dot
            // and whose last is not a backslash is treated as a folder and gets a trailing
            // backslash. For example C:\Data becomes C:\Data\, giving initial directory C:\Data
            // and an empty default file name, while C:\x\a.csv has a dot in that position and
            // stays unchanged. Shorter names are left as they are.
            if (!string.IsNullOrEmpty(defaultFileName))
            {
                if (defaultFileName.Length >= 4 && defaultFileName[defaultFileName.Length - 4]!= '.' && defaultFileName[defaultFileName.Length-1]!='\\')
                {
                    defaultFileName += "\\";
                }
            }
            var dlgService = ServiceContainer.GetService<IOpenFileDialogService>();
            dlgService.Title = title;
            if (!string.IsNullOrEmpty(filter))
            {
                dlgService.Filter = filter;
            }
            // Initial folder and name can be set only on the FileDialogServiceBase implementation;
            // the restore flags are cleared so the dialog opens in this folder and not in a
            // remembered one. The full path is returned, or null when the user cancels.
            if (dlgService is FileDialogServiceBase && !string.IsNullOrEmpty(defaultFileName))
            {
                (dlgService as FileDialogServiceBase).InitialDirectory = System.IO.Path.GetDirectoryName(defaultFileName);
                (dlgService as FileDialogServiceBase).DefaultFileName = System.IO.Path.GetFileName(defaultFileName);
                (dlgService as FileDialogServiceBase).RestoreDirectory = false;
                (dlgService as FileDialogServiceBase).RestorePreviouslySelectedDirectory = false;
            }
            if (dlgService.ShowDialog())
            {
                return dlgService.GetFullFileName();
            }
            return null;
        }

        /// <summary>
        /// Same setup as ShowOpenFileDialog but without the folder rule: defaultFilename is split
        /// as given, so C:\Data opens in C:\ with Data as the proposed name. DefaultExt is set only
        /// when one is given; null is returned on cancel.
        /// </summary>
        public string ShowSaveFileDialog(string title, string filter = "", string defaultFilename = "", string defaultExtension = "")
        {
            var dlgService = ServiceContainer.GetService<ISaveFileDialogService>();
            dlgService.Title = title;
            if (!string.IsNullOrEmpty(filter))
            {
                dlgService.Filter = filter;
            }
            if (dlgService is FileDialogServiceBase && !string.IsNullOrEmpty(defaultFilename))
            {
                (dlgService as FileDialogServiceBase).InitialDirectory = System.IO.Path.GetDirectoryName(defaultFilename);
                (dlgService as FileDialogServiceBase).DefaultFileName = System.IO.Path.GetFileName(defaultFilename);
                (dlgService as FileDialogServiceBase).RestoreDirectory = false;
                (dlgService as FileDialogServiceBase).RestorePreviouslySelectedDirectory = false;
            }
            if (!string.IsNullOrEmpty(defaultExtension))
            {
                dlgService.DefaultExt = defaultExtension;
            }

            if (dlgService.ShowDialog())
            {
                return dlgService.GetFullFileName();
            }
            return null;
        }

        public string FolderBrowserDialogDescription 
        { 
            // The setter raises change notification so a view bound to this property shows the new
            // text; ShowFolderBrowserDialog sets it before opening the dialog.
            get => folderBrowserDialogDescription;
            private set 
            {
                folderBrowserDialogDescription = value;
                RaisePropertyChanged(() => FolderBrowserDialogDescription);
            }
        }

        public string ShowFolderBrowserDialog(string startPath = "", string description = "")
        {
            var dlgService = ServiceContainer.GetService<IFolderBrowserDialogService>();
            // Without a description, the caption template is formatted with startPath and trimmed,
            // so an empty startPath leaves no stray blanks at the ends.
            if (String.IsNullOrEmpty(description))
            {
                FolderBrowserDialogDescription = string.Format(Captions.FolderBrowserDescription, startPath).Trim();
            }
            else
            {
                FolderBrowserDialogDescription = description;
            }

            // The start path is applied only when given; the chosen path is returned, or null on
            // cancel.
            if (!string.IsNullOrEmpty(startPath))
            {
                dlgService.StartPath = startPath;
            }

            if (dlgService.ShowDialog())
            {
                return dlgService.ResultPath;
            }
            return null;
        }

        public void ShowDialog(string title, IDialogViewModel viewModel, string key = null)
        {
            // Shorthand that passes no commands and discards the dialog result.
            ShowDialog(null, title, viewModel, key);
        }

        public MessageBoxResult ShowDialog(IEnumerable<UICommand> commands, string title, IDialogViewModel viewModel, string key = null)
        {
            // The view model stays on dialogStack for the duration of the modal call, so the top
            // of the stack is the innermost open dialog. It is switched to dialog mode and titled
            // before being shown.
            dialogStack.Push(viewModel);
            viewModel.ViewMode = ProfiCash.Interfaces.ViewModels.Base.ViewMode.Dialog;
            viewModel.DisplayName = title;
            var result = GetDialogService(key).ShowDialog(commands, title, viewModel)?.Id;
            dialogStack.Pop();

            // The chosen command's Id is cast to MessageBoxResult; a null command or Id gives
            // None.
            if (result == null)
            {
                return MessageBoxResult.None;
            }
            return (MessageBoxResult)result;
        }


        public async Task<T> ShowDialogCloseDependencies<T>(Action<T> initAction, string key = null) where T : IDialogViewModel
        {
            // Reads the views declared as conflicting with T. When the dependency covers all
            // views, every docked view is closed first and the dialog opens only if all of them
            // closed; otherwise default(T) is returned without showing anything.
            var dependecies = WindowDependencyHelper.GetDependecies(typeof(T));
            if (dependecies.IsAll)
            {
                // If any docked view refuses to close, the dialog is not opened.
                bool allSucc = await CloseAllDockingViews();
                if (allSucc)
                {
                    T vm = await ShowDialog<T>(initAction, key);
                    return vm;
                }
                return default(T);
            }
            else
            {
                // Collects only the conflicting views that are open, looked up with the same key;
                // captions of variant-dependent types are resolved with the key too. Entries are
                // joined with commas and the trailing comma is removed, so two views A and B give
                // "A,B".
                string captions = string.Empty;
                List<Type> needsToCloseTypes = new List<Type>();
                foreach (var item in dependecies.DependencyTypes)
                {
                    if (DockingViewModelRegistry.Instance.InstanceExists(item.DependencyType,key))
                    {
                        needsToCloseTypes.Add(item.DependencyType);
                        captions += item.HasVariant? WindowDependencyHelper.GetCaption(item.DependencyType, key) + "," : WindowDependencyHelper.GetCaption(item.DependencyType) + ",";
                    }
                }
                MessageBoxResult dialogResult = MessageBoxResult.None;
                if (needsToCloseTypes.Any())
                {
                    if (!string.IsNullOrEmpty(captions))
                    {
                        captions = captions.Remove(captions.Length - 1);
                    }
                    // The user must confirm closing the listed views; any answer other than OK
                    // returns default(T) and leaves every view open.
                    dialogResult = ShowMessageBox(string.Format(Captions.ForeignOrdersGridMessageBoxText, captions), Captions.ForeignOrdersGridMessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
                    if (dialogResult != MessageBoxResult.OK)
                    {
                        return default(T);
                    }
                }

                if (dialogResult == MessageBoxResult.OK)
                {
                    //close docking views
                    foreach (var item in needsToCloseTypes)
                    {
                        // Each instance is fetched again and closed only if it is still
                        // registered.
                        var instance = DockingViewModelRegistry.Instance.GetInstance(item, key);
                        if (instance!=null)
                        {
                            instance.Close();
                        }
                    }
                    
                    T vm = await ShowDialog<T>(initAction, key);
                    return vm;
                }
            }

            // Reached only when no open view had to be closed, so the dialog is shown directly.
            T ret = await ShowDialog<T>(initAction, key);
            return ret;
        }


        /// <summary>
        /// Use this function to show a modal dialog, typesafe using IoC container
        /// <example>
        /// MainWindowViewModel.ShowDialog<IDialogViewModel>(vm=>vm.SomeValue = 12);
        /// </example>
        /// </summary>
        /// <typeparam name="T">Based on a interface <see cref="IDialogViewModel"/> the type must resolvable to a type in the <see cref="IoC"/> container</typeparam>
        /// <param name="initAction">using a lambda you can initialize you object</param>
        /// <param name="key">use a unique identifier to also open a instance in a special mode</param>
        /// <returns>The object that can be requested in a IoC container as <typeparamref name="T"/></returns>
        public async Task<T> ShowDialog<T>(Action<T> initAction, string key = null) where T : IDialogViewModel
        {
            // The view model is resolved and initialized on the calling thread. The dialog is
            // queued on the dispatcher through the main window interface, and since it is modal,
            // evt is set only when it closes. LoadData is called on the calling thread right after
            // the dialog is queued. The wait on evt happens on a worker thread, so awaiting this
            // method does not block the UI thread that shows the dialog.
            T vm = IoC.Get<T>();
            if (vm != null)
            {
                initAction?.Invoke(vm);

                var evt = new AutoResetEvent(false);
                new Action(() =>
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        IoC.Get<IMainWindowViewModel>().ShowDialog(vm.DisplayName, vm, key);
                        evt.Set();
                    }));
                    if (vm is ILoadDataViewModel)
                    {
                        (vm as ILoadDataViewModel).LoadData();
                    }
                }).Invoke();
                await Task.Run(() =>
                {
                    evt.WaitOne();
                });
                return vm;
            }
            // Reached when the container returns null; the message names the unregistered type.
            throw new Exception(typeof(T).FullName + " is not registered in the IoC container!");
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText,
                                         string caption,
                                         MessageBoxButton buttons,
                                         MessageBoxImage icon,
                                         MessageBoxResult defaultResult = MessageBoxResult.OK)
        {

            // An empty caption falls back to the application name; any exception from the message
            // box service is logged and reported as None.
            try
            {
                return MessageBoxService.Show(messageBoxText,
                                              string.IsNullOrEmpty(caption) ? Captions.ApplicationName : caption,
                                              buttons,
                                              icon,
                                              defaultResult);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return MessageBoxResult.None;
            }
        }

        public MessageBoxResult ShowMessageBox(string yesButtonText = null,
                                               string noButtonText = null,
                                               string okButtonText = null,
                                               string cancelButtonText = null,
                                               string messageBoxText = null,
                                               string caption = null,
                                               MessageBoxButton buttons = MessageBoxButton.OK,
                                               MessageBoxImage icon = MessageBoxImage.None,
                                               MessageBoxResult defaultResult = MessageBoxResult.OK)
        {

            // Overrides the shared button captions for this call only: the current texts are saved
            // first and null arguments keep them. The finally block restores them even when
            // showing fails, so later message boxes get the usual labels again. Errors are logged
            // and give None.
            var defaultValues = (YesButtonText: MessageBoxButtonHelper.YesButtonText,
                                 NoButtonText: MessageBoxButtonHelper.NoButtonText,
                                 OkButtonText: MessageBoxButtonHelper.OkButtonText,
                                 CancelButtonText: MessageBoxButtonHelper.CancelButtonText);
            try
            {
                MessageBoxButtonHelper.YesButtonText = yesButtonText ?? defaultValues.YesButtonText;
                MessageBoxButtonHelper.NoButtonText = noButtonText ?? defaultValues.NoButtonText;
                MessageBoxButtonHelper.OkButtonText = okButtonText ?? defaultValues.OkButtonText;
                MessageBoxButtonHelper.CancelButtonText = cancelButtonText ?? defaultValues.CancelButtonText;
                var captionNew = string.IsNullOrEmpty(caption) ? Captions.ApplicationName : caption;

                var result = MessageBoxService.Show(messageBoxText,
                                              captionNew,
                                              buttons,
                                              icon,
                                              defaultResult);
 
                return result;
            }
            catch (Exception ex)
            {

                Log.Error(ex);
                return MessageBoxResult.None;
            }
            finally
            {
                MessageBoxButtonHelper.YesButtonText = defaultValues.YesButtonText;
                MessageBoxButtonHelper.NoButtonText = defaultValues.NoButtonText;
                MessageBoxButtonHelper.OkButtonText = defaultValues.OkButtonText;
                MessageBoxButtonHelper.CancelButtonText = defaultValues.CancelButtonText;
            }
        }

        public MessageBoxResult ShowMessageBoxOk(string messageBoxText)
        {
            // Information box with a single OK button under the application name.
            return ShowMessageBox(messageBoxText, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
        }

        public MessageBoxResult ShowMessageBoxError(string messageBoxText, string messageBoxTitle = null)
        {
            // A null or empty title falls back to the application name inside ShowMessageBox.
            return ShowMessageBox(messageBoxText, messageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }
        public MessageBoxResult ShowSaveMessage(bool withCancelOption = true)
        {
            // Default answer is Yes; a cancel button is offered unless withCancelOption is false.
            MessageBoxResult result = MessageBoxService.Show(Captions.Dialog_Save_Text, Captions.Dialog_Save_Title, withCancelOption ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
            return result;
        }

        public MessageBoxResult ShowDeleteMessage(int count = 1)
        {
            // A count of 1 uses the singular text; any other count, such as 3, is formatted into
            // the plural text. No is the default answer.
            var txt = count == 1 ? Captions.Dialog_Delete_Text : string.Format(Captions.Dialog_DeleteMultiple_Text,count);
            MessageBoxResult result = MessageBoxService.Show(txt, Captions.Dialog_Delete_Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            return result;
        }

        public MessageBoxResult ShowDbUpdateErrorMessage()
        {
            MessageBoxResult result = MessageBoxService.Show(Captions.DBErrorUpdateCaption, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        private void DockingViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Views removed from the docking collection are unsubscribed from SelectedChanged and
            // get OnClosed; added views are subscribed. A change with no old or new items leaves
            // all subscriptions as they are.
            IDockingViewModel[] oldViewModels = e.OldItems?.Cast<IDockingViewModel>()?.ToArray();
            if (oldViewModels != null)
            {
                foreach (IDockingViewModel vm in oldViewModels)
                {
                    vm.SelectedChanged -= SelectedChanged;
                    vm.OnClosed();
                }
            }

            IDockingViewModel[] newViewModels = e.NewItems?.Cast<IDockingViewModel>()?.ToArray();
            if (newViewModels != null)
            {
                foreach (IDockingViewModel vm in newViewModels)
                {
                    vm.SelectedChanged += SelectedChanged;
                }
            }
        }

        private void SelectedChanged(object sender, EventArgs e)
        {
            // Routes a selection change to the activated or deactivated handler according to
            // IsSelected; senders that are not docking view models are ignored.
            IDockingViewModel vm = sender as IDockingViewModel;
            if (vm != null)
            {
                if (vm.IsSelected)
                {
                    DockingViewModelActivated(vm);
                }
                else
                {
                    DockingViewModelDeactivated(vm);
                }
            }
        }

        private void DockingViewModelDeactivated(IDockingViewModel deactiveItem)
        {
        }

        private void DockingViewModelActivated(IDockingViewModel activeItem)
        {
        }

        private List<IDockingViewModel> GetInitialDockingViewModels(IEnumerable<IRibbonPageCategoryViewModel> categories)
        {
            // Builds the starting set of docked views, each registered under the empty key before
            // it is returned, with the dashboard always first.
            List<IDockingViewModel> dataset = new List<IDockingViewModel>();
            IDashboardViewModel vm = IoC.Get<IDashboardViewModel>();
            vm.InitializeContextMenu();
            DockingViewModelRegistry.Instance.Insert(typeof(IDashboardViewModel), string.Empty, vm);
            dataset.Add(vm);
            // With no saved window names, favorites and applicant accounts are both added.
            // Otherwise each saved name is looked up as a type in the interface assembly, and only
            // these two types produce a view, in the order of the saved values; names that do not
            // resolve or that name other types are skipped.
            if (Properties.Settings.Default.MainWindowItemNames == null)
            {
                IFavoriteMenuItemsViewModel vmFavoriteMenu = IoC.Get<IFavoriteMenuItemsViewModel>();
                DockingViewModelRegistry.Instance.Insert(typeof(IFavoriteMenuItemsViewModel), string.Empty, vmFavoriteMenu);
                vmFavoriteMenu.InitFromCategories(categories, false);
                dataset.Add(vmFavoriteMenu);

                IApplicantAccountMainViewModel vmApplicantAccounts = IoC.Get<IApplicantAccountMainViewModel>();
                DockingViewModelRegistry.Instance.Insert(typeof(IApplicantAccountMainViewModel), string.Empty, vmApplicantAccounts);
                vmApplicantAccounts.LoadData();
                dataset.Add(vmApplicantAccounts);
            }
            else
            {
                Assembly viewModelAssembly = Assembly.GetAssembly(typeof(IMainWindowViewModel));
                foreach (string item in Properties.Settings.Default.MainWindowItemNames.Values)
                {
                    Type toBeLoaded = viewModelAssembly.GetType(item);
                    if (toBeLoaded == typeof(IFavoriteMenuItemsViewModel))
                    {
                        IFavoriteMenuItemsViewModel vmFavoriteMenu = IoC.Get<IFavoriteMenuItemsViewModel>();
                        DockingViewModelRegistry.Instance.Insert(typeof(IFavoriteMenuItemsViewModel), string.Empty, vmFavoriteMenu);
                        vmFavoriteMenu.InitFromCategories(categories, false);
                        dataset.Add(vmFavoriteMenu);
                    }
                    else if (toBeLoaded == typeof(IApplicantAccountMainViewModel))
                    {
                        IApplicantAccountMainViewModel vmApplicantAccounts = IoC.Get<IApplicantAccountMainViewModel>();
                        DockingViewModelRegistry.Instance.Insert(typeof(IApplicantAccountMainViewModel), string.Empty, vmApplicantAccounts);
                        vmApplicantAccounts.LoadData();
                        dataset.Add(vmApplicantAccounts);
                    }
                }
            }

            return dataset;
        }
        #region Events
        /// <summary>
        /// Signals the end of login; LoadDesktopForUser passes true to OnLoginCompleted once the
        /// desktop is built.
        /// </summary>
        public event EventHandler<bool> LoginCompleted;
        #endregion

        public void checkCroatiaCurrency()
        {
            // The migration runs once the current time is past a fixed cutoff, or earlier when the
            // configuration value test equals 9. The country record with key 92 is switched to
            // EUR, with a notice, only while it still holds another currency; the scans below run
            // on every call after the cutoff.
            var c = IoC.Get<IConfigurationService>();
            var testMode = c.GetValue<string>("test");
            DateTime timeNow = DateTime.Now;
            DateTime date = new DateTime(2023, 01, 01);

            var result = DateTime.Compare(date, timeNow);
            if (result < 0 || (testMode != null && testMode == "9"))
            {
                var l = IoC.Get<ICountryService>();
                var country = l.GetByPK(92);
                if (country.LanWae1 != "EUR")
                {
                    country.LanWae1 = "EUR";
                    l.Update(country);
                    var info = "Zum 01.01.2023 hat Kroatien die Währung von Kuna (HRK) auf Euro (EUR) gewechselt\n\nProfi cash ändert daher die Währung für Kroatien auf EUR und stellt Bankverbindungen von Auslandszahlungsempfängern, die in HRK geführt werden, ebenfalls auf EUR um.";
                    var mairWindow = IoC.Get<IMainWindowViewModel>();
                    mairWindow.ShowMessageBox(info, Captions.ApplicationName,MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                }

                // Every foreign customer account still kept in HRK is rewritten to EUR and saved
                // one at a time.
                var f = new ForeignCustomerAccountsService();
                var foreigns = f.GetAll();
                foreach (var item in foreigns)
                {
                    if (item.BanWae == "HRK")
                    {
                        item.BanWae = "EUR";
                        f.Update(item);
                    }
                }
                // Foreign orders are only inspected, never changed: at the first order in HRK a
                // single notice asks the user to check them, and the loop stops.
                var fo = new ForeignOrdersService();
                var foreignOrders = fo.GetAll();
                foreach (var item in foreignOrders)
                {
                    if (item.AufWkz == "HRK")
                    {
                        var info = "Es wurden gespeicherte Auslandsaufträge mit der Währung HRK gefunden.\n\nBitte prüfen Sie diese und passen Sie die Währung und den Betrag gegebenenfalls an.";
                        var mairWindow = IoC.Get<IMainWindowViewModel>();
                        mairWindow.ShowMessageBox(info, Captions.ApplicationName,MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);                        
                        break;
                    }
                }
            }
        }
    }
}
