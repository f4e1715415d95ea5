/*
 * Opens the main window's editor tabs and dialogs, runs file imports, conversions and HBCI/EBICS
 * job imports through a BackendHelper on thread-pool tasks, backs up and restores the database
 * through CDatabaseNative, and serves the context-menu commands. Each import follows the same
 * sequence: it may first close the docking views, then creates a BackendHelper, registers a
 * callback that shows dialogs on the UI thread when certain request strings arrive, calls
 * CallBackend with 999 and a delegate that hands the two supplied values to IImportService, and
 * finally disposes the helper. Most commands have a matching Can… method that returns true, so
 * they are always enabled. Many openers swallow DlgCreateException, so a failed view creation adds
 * nothing and reports nothing to the caller.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.Native;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.User;
using ProfiCash.Models.TransactionVolume;
using ProfiCash.ViewModels.Dashboard;

namespace ProfiCash.ViewModels.Base
{
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
    {
        /// <summary>
        /// Fügt ein neues View für eine vorhandene TransactionVolume hinzu.
        /// </summary>
        /// <param name="transactionVolume"></param>
        public async void CreateNewPaymentEditorViewFromTransactionVolume(ITransactionVolume transactionVolume)
        {
            // A DlgCreateException from creating the editor is swallowed, so nothing is opened and
            // the caller is not told. The init lambda hands the transaction volume to the new
            // editor, and "new" is passed as its identity.
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(
                    vm => vm.InitFromTransactionVolume(transactionVolume), identity: "new");
            }
            catch (DlgCreateException)
            {
            }
        }

        /// <summary>
        /// Fügt ein neues View für eine vorhandene RequestToPay hinzu.
        /// </summary>
        /// <param name="requestToPay"></param>
        public async void CreateNewPaymentEditorViewFromRTP(IRequestToPayRequestItemViewModel requestToPay)
        {
            // Same pattern as the transaction volume variant: the editor is initialised from the
            // request item with identity "new", and a DlgCreateException is ignored.
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(
                    vm => vm.InitFromRequestToPay(requestToPay), identity: "new");
            }
            catch (DlgCreateException)
            {
            }
        }

        /// <summary>
        /// Fügt ein neues View hinzu.
        /// </summary>
        public async Task<IRequestToPayEditorViewModel> CreateNewRequestToPayView()
        {
            // An editor is only opened when at least one applicant account is returned for "EUR".
            // Otherwise an error box is shown and null is returned, so callers must handle a null
            // result.
            var applicantAccountService = IoC.Get<IApplicantAccountService>();
            var apAccounts = applicantAccountService.GetAll4PaymentOrders("EUR");
            if (apAccounts.Count() == 0)
            {
                ShowMessageBoxError(Exceptions.Por_EmptyApplAccounts, "Zahlungsanforderung anlegen");
                return null;
            }

            // The new request is created and then initialised by the service before it reaches the
            // editor, so the editor always receives an initialised object.
            var requestToPayService = IoC.Get<IRequestToPayService>();
            var newRequestToPay = requestToPayService.Create();
            requestToPayService.Init(newRequestToPay);

            // The editor overload that takes a request object creates the view, and its result is
            // returned unchanged.
            var result = await CreateNewRequestToPayEditorView(newRequestToPay);

            return result;
        }

        /// <summary>
        /// Fügt ein neues View hinzu.
        /// </summary>
        public async Task<IRequestToPayRequestGridViewModel> CreateNewRequestToPayRequestGridView()
        {
            // The caption is set before Init runs. "RTPIncomingStatusGrid" is passed as the
            // identity for this grid.
            var result = await this.SelectAndAddViewModelIfNotExists<IRequestToPayRequestGridViewModel>(
                vm =>
                {
                    vm.DisplayName = ProfiCash.Common.Resources.Captions.RibbonButton_ShowRequestToPayRequestOrdersStatus;
                    vm.Init();
                }, identity: "RTPIncomingStatusGrid");

            return result;
        }

        /// <summary>
        /// Fügt ein neues View hinzu.
        /// </summary>
        public async Task<IPaymentOrderEditorViewModel> CreateNewPaymentEditorView()
        {
            // Unlike the request-to-pay path, no account check happens here: a payment order is
            // created, initialised by the service, and passed to the editor overload.
            var paymentOrderService = IoC.Get<IPaymentOrderService>();
            var newPaymentOrder = paymentOrderService.Create();
            paymentOrderService.Init(newPaymentOrder);

            var result = await CreateNewPaymentEditorView(newPaymentOrder);

            return result;
        }

        /// <summary>
        /// Öffnet ein Fenster zur Anzeige und Bearbeitung von Transkationen
        /// </summary>
        /// <param name="targetView"></param>
        /// <returns></returns>
        public async Task ShowAccountPreferenceSelectionView(string targetView)
        {
            // The generic ShowDialog creates the view model and passes targetView to its
            // Initialize method. The three dialog openers below differ only in the view model
            // type.
            await ShowDialog<IAccountPreferenceSelectionViewModel>(
                vm => vm.Initialize(targetView));
        }

        /// <summary>
        /// Öffnet ein Fenster zur Anzeige und Bearbeitung von Transaktionen, mit anschliessender Chartdarstellung.
        /// </summary>
        /// <param name="targetView"></param>
        public async Task ShowAccountPreferenceSelectionWithChartOptionsView(string targetView)
        {
            await ShowDialog<IAccountPreferenceSelectionWithChartOptionsViewModel>(
                vm => vm.Initialize(targetView));
        }

        /// <summary>
        /// Öffnet ein Fenster zur Anzeige und Bearbeitung von Zahlungsaufträgen
        /// </summary>
        /// <param name="targetView"></param>
        public async Task ShowDuePaymentPeriodPreferenceView(string targetView)
        {
            await ShowDialog<IDuePaymentPeriodPreferenceViewModel>(
                vm => vm.Initialize(targetView));
        }

        /// <summary>
        /// Einstellungen auf Standard zurück setzen
        /// </summary>
        public async void ResetDefaults()
        {
            // The default button is No, so simply confirming the box does not reset anything.
            var messageResult = MessageBoxService.ShowMessage(
                Captions.ResetDefaults_Message,
                Captions.ResetDefaults_Caption,
                MessageButton.YesNo,
                MessageIcon.Question,
                MessageResult.No);

            if (messageResult == MessageResult.Yes)
            {
                // FavoriteItemNames is read before Reset and written back afterwards, so
                // favourites survive the reset. Save then persists the remaining defaults together
                // with the kept favourites.
                var serializableStringCollectionDictionary = Properties.Settings.Default.FavoriteItemNames;
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.FavoriteItemNames = serializableStringCollectionDictionary;
                Properties.Settings.Default.Save();
                // The desktop is reloaded for the current user so the reset settings take effect,
                // and only then is the loading decorator hidden.
                await LoadDesktopForUserCore(user);

                LoadingDecoratorVisible = false;
            }
        }

        #region Datei Import

        /// <summary>
        /// Importiert eine Importdatei wie z.B. DTA, CAMT53
        /// Wenn es eine *.sav Datei ist, dann wird ein Restore der Datenbank gestartet.
        /// </summary>
        /// <param name="files"></param>
        public async void ImportFiles(StringCollection files)
        {
            // The action is chosen from the first file's extension only, compared in lower case,
            // so files must contain at least one entry. For example, "Backup.SAV" starts a restore
            // of that file and the other files are ignored.
            if (Path.GetExtension(files[0]).ToLowerInvariant() == ".sav")
            {
                RestoreDatabase(files[0]);
            }
            else
            {
                // For ".xml" the docking views are closed first. A DlgCreateException raised while
                // closing is ignored and the import still goes ahead.
                if (Path.GetExtension(files[0]).ToLowerInvariant() == ".xml")
                {
                    try
                    {
                        await CloseAllDockingViews();
                    }
                    catch (DlgCreateException)
                    {
                    }
                }

                // Each file is wrapped in its own one-element collection and imported in its own
                // backend session. The sessions run one after another because each Task.Run is
                // awaited before the next file starts.
                foreach (var file in files)
                {
                    var fileAsCollection = new StringCollection { file };
                    await Task.Run(() =>
                    {
                        var server = new BackendHelper(this);
                        // Backend requests reach this callback. Only "open_dlg_126" is handled:
                        // the mandates generation view model is built from the payload t on the UI
                        // thread. Dispatcher.Invoke waits until that delegate has run. Every
                        // request, handled or not, is answered with "0:".
                        server.RegisterCustomCallback((s, t) =>
                        {
                            if (s == "open_dlg_126")
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    var mandatesViewModel = IoC.Get<IMandatesGenerationViewModel>();
                                    mandatesViewModel.InitFromModel(t);
                                    ShowDialog(mandatesViewModel.DisplayName, mandatesViewModel);
                                });
                            }

                            return "0:";
                        });
                        // CallBackend is called with 999 and a delegate whose two arguments are
                        // passed straight to the import service. The helper is disposed once the
                        // call returns.
                        server.CallBackend(999, (_, win) =>
                        {
                            IoC.Get<IImportService>().ImportFiles(fileAsCollection, _, win);
                        });
                        server.Dispose();
                    });
                }
            }
        }

        /// <summary>
        /// The import command is always enabled, whatever files are supplied.
        /// </summary>
        public bool CanImportFiles(StringCollection files)
        {
            return true;
        }

        public async void ConvertFiles(StringCollection files)
        {
            // Unlike ImportFiles, no views are closed and the whole collection is converted in a
            // single backend session, using the same callback for "open_dlg_126".
            await Task.Run(() =>
            {
                var server = new BackendHelper(this);
                server.RegisterCustomCallback((s, t) =>
                {
                    if (s == "open_dlg_126")
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var mandatesViewModel = IoC.Get<IMandatesGenerationViewModel>();
                            mandatesViewModel.InitFromModel(t);
                            ShowDialog(mandatesViewModel.DisplayName, mandatesViewModel);
                        });
                    }

                    return "0:";
                });

                server.CallBackend(999, (db, win) =>
                {
                    IoC.Get<IImportService>().ConvertFiles(files, db, win);
                });
                server.Dispose();
            });
        }

        /// <summary>
        /// The conversion command is always enabled.
        /// </summary>
        public bool CanConvertFiles(StringCollection files)
        {
            return true;
        }

        public async void ImportJobsHBCI(StringCollection files)
        {
            // The HBCI import runs only if all docking views could be closed. Otherwise the method
            // ends silently.
            bool closeAllViewsSuccess = await CloseAllDockingViews();
            if (closeAllViewsSuccess)
            {
                bool intSuccess = await Task.Run(() =>
                {
                    var success = false;
                    var backendHelper = new BackendHelper(this);
                    backendHelper.RegisterCustomCallback((s, t) =>
                    {
                        // Here the callback reacts to "open_dlg_116" with the job creation dialog,
                        // built from the payload on the UI thread.
                        if (s == "open_dlg_116")
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var jobCreationViewModel = IoC.Get<IJobCreationPaymentViewModel>();
                                jobCreationViewModel.InitFromModel(t);
                                ShowDialog(jobCreationViewModel.DisplayName, jobCreationViewModel);
                            });
                        }

                        return "0:";
                    });
                    // pauseDashboardUpdate is set around the backend call and cleared after the
                    // helper is disposed. UpdateDashboard then runs once on the UI thread.
                    pauseDashboardUpdate = true;
                    backendHelper.CallBackend(999, (_, win) =>
                    {
                        success = IoC.Get<IImportService>().ImportJobsHBCI(files, _, win);
                    });
                    backendHelper.Dispose();
                    pauseDashboardUpdate = false;

                    Application.Current.Dispatcher.Invoke(UpdateDashboard);
                    // success is written by the delegate inside CallBackend. If the delegate never
                    // runs, the method returns the initial false.
                    return success;
                });

                // A false result from the import service shows the file import check error box.
                if (!intSuccess)
                {
                    ShowMessageBox(Captions.FileImportCheckError, Captions.Dialog_Error_Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        public bool CanImportJobsHBCI(StringCollection files)
        {
            return true;
        }

        public async void ImportJobsEBICS(StringCollection files)
        {
            // The EBICS import follows the same sequence as the HBCI import, including the close
            // check, the dashboard pause and the error box on failure.
            bool closeAllViewsSuccess = await CloseAllDockingViews();
            if (closeAllViewsSuccess)
            {

                bool intSuccess = await Task.Run(() =>
                {
                    var success = false;
                    var backendHelper = new BackendHelper(this);
                    backendHelper.RegisterCustomCallback((s, t) =>
                    {
                        // Besides "open_dlg_116", this callback also handles "open_dlg_135" by
                        // showing the external file job dialog built from the payload.
                        if (s == "open_dlg_116")
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var jobCreationViewModel = IoC.Get<IJobCreationPaymentViewModel>();
                                jobCreationViewModel.InitFromModel(t);
                                ShowDialog(jobCreationViewModel.DisplayName, jobCreationViewModel);
                            });
                        }
                        else if (s == "open_dlg_135")
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var externalFileViewModel = IoC.Get<IJobCreationExternalFileViewModel>();
                                externalFileViewModel.InitFromModel(t);
                                ShowDialog(externalFileViewModel.DisplayName, externalFileViewModel);
                            });
                        }

                        return "0:";
                    });
                    pauseDashboardUpdate = true;
                    backendHelper.CallBackend(999, (_, win) =>
                    {
                        success = IoC.Get<IImportService>().ImportJobsEBICS(files, _, win);
                    });
                    backendHelper.Dispose();
                    pauseDashboardUpdate = false;

                    Application.Current.Dispatcher.Invoke(UpdateDashboard);
                    return success;
                });

                if (!intSuccess)
                {
                    ShowMessageBox(Captions.FileImportCheckError, Captions.Dialog_Error_Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        public bool CanImportJobsEBICS(StringCollection files)
        {
            return true;
        }

        #endregion

        #region contextMenu

        public void ShowRemoteAccessView()
        {
            string phoneNumber = null;

            // The native call fills two 600-byte buffers. The second buffer, converted to a
            // string, is used as the phone number shown to the user.
            var manager = new CDatabaseNative();
            var buffer1 = new byte[600];
            var buffer2 = new byte[600];
            manager.gad_getOnlineSupportUrl(buffer1, buffer2);
            phoneNumber = buffer2.AsString();

            string message;
            // A non-empty phone number is inserted into the message that includes a phone number.
            // Otherwise the message without a phone number is used.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                message =
                    string.Format(ProfiCash.Common.Resources.Captions.RemoteAccessInfoWithPhoneMessage, phoneNumber);
            }
            else
            {
                message = ProfiCash.Common.Resources.Captions.RemoteAccessInfoWithoutPhoneMessage;
            }

            // The default button is Yes. Online support is started on the same native object only
            // when the user answers Yes.
            if (ShowMessageBox(message, ProfiCash.Common.Resources.Captions.RemoteAccessDialogCaption,
                MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                manager.gad_start_OnlineSupport();
            }
        }

        /// <summary>
        /// The command is enabled only when the native call returns 1 or more; a result of 0
        /// disables it. The native lookup runs again each time this check is evaluated.
        /// </summary>
        public bool CanShowRemoteAccessView()
        {
            var manager = new CDatabaseNative();
            var buffer1 = new byte[600];
            var buffer2 = new byte[600];
            var result = manager.gad_getOnlineSupportUrl(buffer1, buffer2);
            return result >= 1;
        }

        public void ImportCamtSwiftFile()
        {
            // The task is started and not awaited, so the command returns at once and the caller
            // does not observe failures inside the task.
            Task.Run(() => { IoC.Get<IImportService>().ImportCamtSwiftFile(); });
        }

        public bool CanImportCamtSwiftFile()
        {
            return true;
        }

        /// <summary>
        /// Whether closing the views succeeds is ignored, and only a DlgCreateException is caught;
        /// the DTA import then runs regardless.
        /// </summary>
        public async void ImportDtaFile(int tag)
        {
            try
            {
                await CloseAllDockingViews();
            }
            catch (DlgCreateException)
            {
            }

            await Task.Run(() =>
            {
                BackendHelper server = new BackendHelper(this);
                server.RegisterCustomCallback((s, t) =>
                {
                    if (s == "open_dlg_126")
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var mandatesViewModel = IoC.Get<IMandatesGenerationViewModel>();
                            mandatesViewModel.InitFromModel(t);
                            ShowDialog(mandatesViewModel.DisplayName, mandatesViewModel);
                        });
                    }

                    return "0:";
                });

                server.CallBackend(999, (_, win) =>
                {
                    // tag is passed through unchanged to the import service together with the two
                    // values supplied by CallBackend.
                    IoC.Get<IImportService>().ImportDtaFile(tag, _, win);
                });
                server.Dispose();

                // After the backend session ends, a global change notification for "list" of
                // IPaymentOrder is raised from the background task, so open payment order lists
                // can react to the imported data.
                var registry = IoC.Get<IGlobalChangeNotifyRegistry>();
                registry.RaisePropertyChanged("list", null, nameof(IPaymentOrder), string.Empty);
            });
        }

        public bool CanImportDtaFile(int tag)
        {
            return true;
        }

        public async void BackupDatabase()
        {
            // Before the backup, the backstage menu is closed and DfueCheckTimer is disposed and
            // set to null. The backup then proceeds only if all docking views were closed.
            BackstageMenuService.CloseBackstageMenu();

            DfueCheckTimer?.Dispose();
            DfueCheckTimer = null;
            bool closeAllViewsSuccess = await CloseAllDockingViews();
            if (closeAllViewsSuccess)
            {
                // daten_sichern(1) runs on the thread pool. When it returns 2, the login dialog is
                // shown; any other result leaves the UI as it is.
                int result = await Task.Run(() =>
                {
                    var dbObj = new CDatabaseNative();
                    return dbObj.daten_sichern(1);
                });

                if (result == 2)
                {
                    ShowLoginDialog();
                }
            }
        }

        public bool CanBackupDatabase()
        {
            return true;
        }

        /// <summary>
        /// filename defaults to an empty string when called from the menu. ImportFiles passes the
        /// ".sav" path here. The same timer and view cleanup as in BackupDatabase happens first.
        /// </summary>
        public async void RestoreDatabase(string filename = "")
        {
            BackstageMenuService.CloseBackstageMenu();

            DfueCheckTimer?.Dispose();
            DfueCheckTimer = null;
            bool closeAllViewsSuccess = await CloseAllDockingViews();
            if (closeAllViewsSuccess)
            {
                // daten_ruecksichern receives the name as a C string. Here a result of 1, not 2 as
                // in the backup, leads to the login dialog.
                int result = await Task.Run(() =>
                {
                    var dbObj = new CDatabaseNative();
                    return dbObj.daten_ruecksichern(1, filename.AsCString());
                });

                if (result == 1)
                {
                    ShowLoginDialog();
                }
            }

        }

        public bool CanRestoreDatabase()
        {
            return true;
        }

        /// <summary>
        /// Both DTAZV commands call get_file_name_dtazv with the same file name argument. This one
        /// passes 2 as the first argument, ShowExternalDtazvFile passes 1.
        /// </summary>
        public void ReadExternalDtazvFile(string filename = "")
        {
            var managerServer = new CDatabaseNative();
            managerServer.get_file_name_dtazv(2, filename.AsCString());
        }

        public bool CanReadExternalDtazvFile()
        {
            return true;
        }

        public void ShowExternalDtazvFile(string filename = "")
        {
            var managerServer = new CDatabaseNative();
            managerServer.get_file_name_dtazv(1, filename.AsCString());

        }

        public bool CanShowExternalDtazvFile()
        {
            return true;
        }

        public async Task ShowManualAccountEntries()
        {
            try
            {
                // The view model is initialised with an empty string, and a DlgCreateException is
                // swallowed.
                await this.SelectAndAddViewModelIfNotExists<IManualAccountEntriesViewModel>(vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowManualAccountEntries()
        {
            return true;
        }

        public async void ShowRebookingAdvisor()
        {
            try
            {
                // This advisor is opened through ShowDialogCloseDependencies instead of as a
                // docking tab. A creation failure is ignored.
                await this.ShowDialogCloseDependencies<IRebookingAdvisorViewModel>(
                    vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowRebookingAdvisor()
        {
            return true;
        }

        /// <summary>
        /// Bei Support hinterlegter Link wird im Webserver geoeffnet UrlAMS-INI
        /// </summary>
        public void OpenRegistrationPortal()
        {
            // The URL is read from the "UrlAMS" configuration value and opened on the thread pool.
            // A missing or empty value throws a LocalizableException to the caller instead of
            // opening anything.
            var configurationService = IoC.Get<IConfigurationService>();
            var urlString = configurationService.GetValue<string>("UrlAMS");
            if (!string.IsNullOrEmpty(urlString))
            {
                Task.Run(() => UrlHelper.OpenUrl(urlString));
            }
            else
            {
                throw new LocalizableException("Wert für UrlAMS fehlt in INI", "OpenUrlAMSException");
            }
        }

        public bool CanOpenRegistrationPortal()
        {
            return true;
        }

        public async Task ShowCheckDeposit()
        {
            try
            {
                // Check deposit, user, account profile, function profile and maintenance mode
                // management all open with an empty init string and ignore a DlgCreateException.
                await this.SelectAndAddViewModelIfNotExists<ICheckDepositViewModel>(vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowCheckDeposit()
        {
            return true;
        }

        public async Task ShowUserManagement()
        {
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IUserViewModel>(vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowUserManagement()
        {
            return true;
        }

        public async Task ShowAccountProfileManagement()
        {
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IAccountProfileViewModel>(vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowAccountProfileManagement()
        {
            return true;
        }

        public async Task ShowFunctionProfileManagement()
        {
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IFunctionProfileViewModel>(
                    vm => vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowFunctionProfileManagement()
        {
            return true;
        }

        public async Task ShowMaintenanceModeManagement()
        {
            try
            {
                await this.SelectAndAddViewModelIfNotExists<IMaintenanceModeViewModel>(vm =>
                    vm.InitFromModel(string.Empty));
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowMaintenanceModeManagement()
        {
            return true;
        }

        public async Task ShowAssignmentCriteriaView()
        {
            // No DlgCreateException is caught here, so a creation failure propagates to the
            // caller, unlike the neighbouring openers.
            await this.SelectAndAddViewModelIfNotExists<IAssignmentCriteriaEditorViewModel>(vm => vm.Init());
        }

        public bool CanShowAssignmentCriteriaView()
        {
            return true;
        }

        public async void ShowMassChangePaymentOrdersView()
        {
            // The mass change dialog opens only when pc12_check_upd_mwst returns 0; any other
            // result shows nothing.
            var manager = new CDatabaseNative();
            var result = manager.pc12_check_upd_mwst();
            if (result == 0)
            {
                await this.ShowDialog<IMassChangePaymentOrdersViewModel>(vm => vm.InitFromModel(string.Empty));
            }
        }

        public bool CanShowMassChangePaymentOrdersView()
        {
            return true;
        }

        public async Task<IInternationalPaymentOrderViewModel> ShowInternationalPaymentOrderView()
        {
            // This constant is passed unchanged to InitFromModel of the international payment
            // order view.
            const string interPaymentOrderInitString = "248\t1053";

            // The open docking views are searched for one whose runtime type is exactly
            // DtazvProcessingViewModel; GetType equality does not match subclasses.
            var hasNoRight =
                DockingViewModels.Where(x => x.GetType() == typeof(DtazvProcessingViewModel)).FirstOrDefault();

            if (hasNoRight != null)
            {
                // If such a view is open, the user is asked with OK as the default. OK closes that
                // view and then opens the international view; Cancel or a DlgCreateException
                // returns null.
                var messageResult1 = ShowMessageBox(
                    string.Format(Captions.ForeignOrdersGridMessageBoxText,
                        Captions.DtazvProcessing_TITLE_1),
                    Captions.ForeignOrdersGridMessageBoxTitle,
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Question,
                    MessageBoxResult.OK);

                if (messageResult1 == MessageBoxResult.OK)
                {
                    hasNoRight.Close();
                    try
                    {
                        return (await this.SelectAndAddViewModelIfNotExists<IInternationalPaymentOrderViewModel>(
                            vm => vm.InitFromModel(interPaymentOrderInitString)));
                    }
                    catch (DlgCreateException)
                    {
                    }
                }

                return null;
            }

            // With no such view open, the international view is opened directly, and a
            // DlgCreateException returns null.
            try
            {
                return (await this.SelectAndAddViewModelIfNotExists<IInternationalPaymentOrderViewModel>(vm =>
                    vm.InitFromModel(interPaymentOrderInitString)));
            }
            catch (DlgCreateException)
            {
                return null;
            }
        }

        public bool CanShowInternationalPaymentOrderView()
        {
            return true;
        }

        #endregion
    }
}
