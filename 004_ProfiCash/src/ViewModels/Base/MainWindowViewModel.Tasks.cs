/*
 * Extends the main window view model with three groups of members: the status-bar download
 * indicator, the main window position restored from user settings, and the ribbon commands that
 * open docked views and dialogs. Most Show methods pass a view model interface to
 * SelectAndAddViewModelIfNotExists or to a dialog helper, sometimes with a callback that
 * initialises the view model. Each Show method has a Can guard that Caliburn.Micro can bind to the
 * matching action. Download events reach OnDownloadStatusChanged, which drives DownloadProgress
 * and DownloadProgressVisible. Switching company and the PC International data takeover first
 * close all docking views, then do their blocking work on thread-pool threads, returning to the UI
 * thread only to show dialogs.
 */
using Caliburn.Micro;
using DevExpress.Data.Extensions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Evaluations;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Models;
using ProfiCash.OnlineBanking.HBCI;
using ProfiCash.Properties;
using Settings = ProfiCash.Properties.Settings;
using ProfiCash.ViewModels.Evaluations;
using ProfiCash.Views;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using static DatabaseNative.CDatabaseNative;

namespace ProfiCash.ViewModels.Base
{
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
    {
        #region ServiceContainer and poco actions

        /// <summary>
        /// Download progress 0 .. 100
        /// </summary>
        public int DownloadProgress
        {
            get => downloadProgress;
            set
            {
                // Raises change notification on every set, even when the value is unchanged,
                // unlike DownloadProgressVisible. The value is not clamped here, so the 0 to 100
                // range comes from the download events.
                downloadProgress = value;
                RaisePropertyChanged(() => DownloadProgress);
            }
        }

        public bool DownloadProgressVisible
        {
            get => downloadProgressVisible;
            set
            {
                // Notification is raised only on a real change, so repeated Started or Finished
                // events do not re-trigger bindings.
                if (downloadProgressVisible != value)
                {
                    downloadProgressVisible = value;
                    RaisePropertyChanged(() => DownloadProgressVisible);
                }
            }
        }

        /// <summary>
        /// True only while the progress bar is shown and either the active docking view's
        /// CurrentStatus or SystemMessage has text. It reads ActiveDockingViewModel.CurrentStatus
        /// directly, so an active docking view model must be set when this is evaluated.
        /// </summary>
        public bool DownloadProgressSeparatorVisible =>
            DownloadProgressVisible == true &&
            (!string.IsNullOrEmpty(ActiveDockingViewModel.CurrentStatus) || !string.IsNullOrEmpty(SystemMessage));

        public void RestoreRibbonLayout(bool @default = false)
        {
            // Looks the service up on each call; if no IRibbonControlService is registered, the
            // null-conditional call makes this a no-op. The flag is forwarded unchanged to
            // RestoreLayout.
            var ribbonService = ServiceContainer.GetService<IRibbonControlService>();
            ribbonService?.RestoreLayout(@default);
        }

        private void OnDownloadStatusChanged(DownloadStatusMessage downloadStatusMessage, long bytesReceived,
            int percentageComplete, long totalBytesToReceive)
        {
            // Started resets the bar to 0 before showing it, so a value left from an earlier
            // download is not briefly displayed. Progress only moves the value. Finished hides the
            // bar without resetting it. Any other status value changes nothing.
            switch (downloadStatusMessage)
            {
                case DownloadStatusMessage.Started:
                    DownloadProgress = 0;
                    DownloadProgressVisible = true;
                    break;
                case DownloadStatusMessage.Finished:
                    DownloadProgressVisible = false;
                    break;
                case DownloadStatusMessage.Progress:
                    DownloadProgress = percentageComplete;
                    break;
            }

        }

        public void RefreshCompanyEnabledSettings()
        {
            // Lets the ribbon recompute which buttons are visible; does nothing while
            // RibbonViewModel is null.
            RibbonViewModel?.RefreshVisibility();
        }

        #endregion

        #region Caching

        public WindowState MainWindowState
        {
            get => mainWindowState;
            set
            {
                // The window geometry setters always notify, so each successive correction made in
                // setStartWindowLayout reaches the bound window.
                mainWindowState = value;
                RaisePropertyChanged(() => MainWindowState);
            }
        }

        public double MainWindowTop
        {
            get => mainWindowTop;
            set
            {
                mainWindowTop = value;
                RaisePropertyChanged(() => MainWindowTop);
            }
        }

        public double MainWindowLeft
        {
            get => mainWindowLeft;
            set
            {
                mainWindowLeft = value;
                RaisePropertyChanged(() => MainWindowLeft);
            }
        }

        public double MainWindowHeight
        {
            get => mainWindowHeight;
            set
            {
                mainWindowHeight = value;
                RaisePropertyChanged(() => MainWindowHeight);
            }
        }

        public double MainWindowWidth
        {
            get => mainWindowWidth;
            set
            {
                mainWindowWidth = value;
                RaisePropertyChanged(() => MainWindowWidth);
            }
        }

        private void setStartWindowLayout()
        {
            // Loads the saved bounds and state from Settings.Default, then pulls the window back
            // onto the virtual screen, which is the bounding box of all monitors. The rules run in
            // a fixed order, and the lower-bound checks for Top and Left come last so they
            // override the earlier corrections.
            MainWindowTop = Settings.Default.MainWindowTop;
            MainWindowLeft = Settings.Default.MainWindowLeft;
            MainWindowHeight = Settings.Default.MainWindowHeight;
            MainWindowWidth = Settings.Default.MainWindowWidth;
            MainWindowState = Settings.Default.MainWindowState;
            // These two checks compare against screen size only, not against VirtualScreenTop or
            // VirtualScreenLeft.
            if (MainWindowTop > SystemParameters.VirtualScreenHeight)
            {
                MainWindowTop = SystemParameters.VirtualScreenHeight;
            }
            if (MainWindowWidth > SystemParameters.VirtualScreenWidth)
            {
                MainWindowWidth = SystemParameters.VirtualScreenWidth;
            }
            // If more than half the window hangs below the bottom edge, the window is moved up
            // until its bottom meets the screen bottom. Example: VirtualScreenTop 0, height 1080,
            // saved Top 900 and Height 600 give 900 + 300 = 1200 > 1080, so Top becomes 1080 - 600
            // = 480.
            if (MainWindowTop + (MainWindowHeight / 2) >
                SystemParameters.VirtualScreenHeight + SystemParameters.VirtualScreenTop)
            {
                MainWindowTop = SystemParameters.VirtualScreenHeight + SystemParameters.VirtualScreenTop - MainWindowHeight;
            }
            // Same rule horizontally. With VirtualScreenLeft 0, width 1920, Left 1700 and Width
            // 800, 1700 + 400 = 2100 > 1920, so Left becomes 1920 - 800 = 1120.
            if (MainWindowLeft + (MainWindowWidth / 2) >
                SystemParameters.VirtualScreenWidth + SystemParameters.VirtualScreenLeft)
            {
                MainWindowLeft = SystemParameters.VirtualScreenWidth + SystemParameters.VirtualScreenLeft - MainWindowWidth;
            }
            // A window taller than the screen can get a negative Top from the step above: Height
            // 1200 on a 1080 screen gives -120. This check then pins Top to VirtualScreenTop so
            // the top edge stays on screen.
            if (MainWindowTop < SystemParameters.VirtualScreenTop)
            {
                MainWindowTop = SystemParameters.VirtualScreenTop;
            }
            // Applied last, so the left edge always ends at or to the right of the virtual
            // screen's left edge.
            if (MainWindowLeft < SystemParameters.VirtualScreenLeft)
            {
                MainWindowLeft = SystemParameters.VirtualScreenLeft;
            }
        }

        #endregion

        #region Tasks

        /// <summary>
        /// Caliburn.Micro checks guard methods named Can plus the action name to enable the bound
        /// action. Most guards here return true unconditionally, so those commands are always
        /// available.
        /// </summary>
        public bool CanNewPayment()
        {
            return true;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and exceptions from the awaited call
        /// are not returned to the caller.
        /// </summary>
        public async void NewPayment()
        {
            await CreateNewPaymentEditorView();
        }


        /// <summary>
        /// Passes no initialisation callback, like the other plain Show methods below.
        /// </summary>
        public async Task ShowPaymentOrderGrid()
        {
            await SelectAndAddViewModelIfNotExists<IPaymentOrderGridViewModel>();
        }

        public bool CanShowDueOrdersGrid()
        {
            return true;
        }

        public async Task ShowDueOrdersGrid()
        {
            await SelectAndAddViewModelIfNotExists<IDueOrdersGridViewModel>();
        }

        /// <summary>
        /// The two request-to-pay request commands call their own CreateNew methods instead of
        /// SelectAndAddViewModelIfNotExists.
        /// </summary>
        public bool CanShowRequestToPay() { return true;}
        public async Task ShowRequestToPayRequest()
        {
            await CreateNewRequestToPayView();
        }

        public bool CanShowIncomingRequestToPay() { return true; }
        public async Task ShowIncomingRequestToPayRequest()
        {
            await CreateNewRequestToPayRequestGridView();
        }

        public bool CanShowPaymentOrderGrid()
        {
            return true;
        }

        public async Task ShowRequestToPayOrdersGrid()
        {
            // The identity string keeps this request-to-pay grid apart from the history and status
            // grids opened below; its callback does nothing.
            await SelectAndAddViewModelIfNotExists<IRequestToPayGridViewModel>(vm =>
            {
                return;
            }, identity: "OrdersGrid");
        }

        public bool CanShowRequestToPayOrdersGrid()
        {
            return true;
        }

        public async Task ShowRequestToPayOrdersHistoryGrid()
        {
            // Sets the tab caption from Captions in the callback; the identity OrdersHistoryGrid
            // keeps this tab separate from the other request-to-pay grids.
            await SelectAndAddViewModelIfNotExists<IRequestToPayHistoryGridViewModel>(vm =>
            {
                vm.DisplayName = Captions.RibbonButton_ShowRequestToPayOrdersHistory;
                return;
            }, identity: "OrdersHistoryGrid");
        }

        public bool CanShowRequestToPayOrdersStatusGrid()
        {
            return true;
        }

        public async Task ShowRequestToPayOrdersStatusGrid()
        {
            // Sets the caption before calling Init, so Init runs with DisplayName already set.
            await SelectAndAddViewModelIfNotExists<IRequestToPayStatusGridViewModel>(vm =>
            {
                vm.DisplayName = Captions.RibbonButton_ShowRequestToPayOrdersStatus;
                vm.Init();
            }, identity: "OrdersStatusGrid");
        }
        public bool CanShowRequestToPayOrdersHistoryGrid()
        {
            return true;
        }



        public async Task ShowBankEditor()
        {
            await SelectAndAddViewModelIfNotExists<IBankEditorViewModel>();
        }

        public bool CanShowBankEditor()
        {
            return true;
        }

        public async Task ShowCurrencyEditor()
        {
            await SelectAndAddViewModelIfNotExists<ICurrencyEditorViewModel>();
        }

        public bool CanShowCurrencyEditor()
        {
            return true;
        }

        public async Task ShowNoteEditor()
        {
            await SelectAndAddViewModelIfNotExists<INoteEditorViewModel>();
        }

        public bool CanShowNoteEditor()
        {
            return true;
        }

        public async Task ShowCountryEditor()
        {
            await SelectAndAddViewModelIfNotExists<ICountryEditorViewModel>();
        }

        public bool CanShowCountryEditor()
        {
            return true;
        }

        public async Task ShowExchangeRateEditor()
        {
            await SelectAndAddViewModelIfNotExists<IExchangeRateEditorViewModel>();
        }

        public bool CanShowExchangeRateEditor()
        {
            return true;
        }

        public async Task ShowCategoryEditor()
        {
            try
            {
                // InitFromModel gets an empty string as its model. A DlgCreateException raised
                // while opening the editor is swallowed, so the command ends without propagating
                // it.
                await SelectAndAddViewModelIfNotExists<ICategoryEditorViewModel>(vm =>
                {
                    vm.InitFromModel("");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowCategoryEditor()
        {
            return true;
        }

        public async Task ShowPurposeEditor()
        {
            await SelectAndAddViewModelIfNotExists<IPurposeEditorViewModel>();
        }

        public bool CanShowPurposeEditor()
        {
            return true;
        }

        public async Task ShowEndToEndEditor()
        {
            await SelectAndAddViewModelIfNotExists<IEndToEndEditorViewModel>();
        }

        public bool CanShowEndToEndEditor()
        {
            return true;
        }

        public async Task ShowOrderGroupEditor()
        {
            await SelectAndAddViewModelIfNotExists<IOrderGroupEditorViewModel>();
        }

        public bool CanShowOrderGroupEditor()
        {
            return true;
        }

        public async void ShowAccountPreviewView()
        {
            await SelectAndAddViewModelIfNotExists<IAccountPreviewViewModel>();
        }

        public bool CanShowAccountPreviewView()
        {
            return true;
        }

        public async void ShowReservationPositionView()
        {
            // Passes a callback that calls Init on the view model.
            await SelectAndAddViewModelIfNotExists<IReservationPositionViewModel>(vm =>
            {
                vm.Init();
            });
        }

        public bool CanShowReservationPositionView()
        {
            return true;
        }


        public async void ShowAccountListView(bool showNewDialog = false)
        {
            // NewAccount is called on the returned view model only after the await completes and
            // only when showNewDialog is true.
            var accountListVm = await SelectAndAddViewModelIfNotExists<IAccountListViewModel>(vm =>
            {
                vm.Init();
            });
            if (showNewDialog)
            {
                accountListVm.NewAccount();
            }
        }

        public bool CanShowAccountListView()
        {
            return true;
        }

        public async void ShowRemitteeAndPayerView()
        {
            await SelectAndAddViewModelIfNotExists<IRemitteeAndPayerViewModel>();
        }

        public bool CanShowRemitteeAndPayerView()
        {
            return true;
        }

        public async void ShowHbciAdmin2()
        {
            try
            {
                // Only DlgCreateException is swallowed here; other exceptions are not caught.
                await SelectAndAddViewModelIfNotExists<IHbciAdmin2ViewModel>();
            }
            catch (DlgCreateException) { }
        }
        public bool CanShowHbciAdmin2()
        {
            return true;
        }

        public async void ShowEbicsBpdAdministrationView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IEbicsBpdAdministrationViewModel>(vm =>
                {
                    vm.InitFromModel("");
                });
            }
            catch (DlgCreateException) { }
        }
        public bool CanShowEbicsBpdAdministrationView()
        {
            return true;
        }

        public async Task ShowTransactionVolumes()
        {
            await SelectAndAddViewModelIfNotExists<ITransactionVolumeMainViewModel>(vm =>
            {
                vm.Init();
            });
        }

        public bool CanShowTransactionVolumes()
        {
            return true;
        }

        public async Task ShowTransactionVolumesAllAccounts()
        {
            await SelectAndAddViewModelIfNotExists<ITransactionVolumeAllAccountsMainViewModel>(vm =>
            {
                vm.Init();
            });
        }

        public bool CanShowTransactionVolumesAllAccounts()
        {
            return true;
        }

        public async void ShowDataTransferView()
        {
            await SelectAndAddViewModelIfNotExists<IDataTransferViewModel>(vm =>
            {
                vm.InitFromModel("");
            });
        }

        public bool CanShowDataTransferView()
        {
            return true;
        }

        /// <summary>
        /// Closes all views and shows the company login dialog
        /// </summary>
        public async void ShowCompanyLoginView()
        {
            // companyLoginOpened blocks a second run while one is in progress, and
            // CanShowCompanyLoginView reads the same flag, so the ribbon command is disabled in
            // the meantime.
            if (!companyLoginOpened)
            {
                companyLoginOpened = true;
                // The timer is disposed and cleared before anything else, and the ribbon layout is
                // saved before the views are closed.
                DfueCheckTimer?.Dispose();
                DfueCheckTimer = null;
                SaveRibbonLayout();
                var resultCloseAll = await CloseAllDockingViews();
                // If CloseAllDockingViews returns false, nothing else happens and only the flag is
                // reset below.
                if (resultCloseAll)
                {
                    // Polls Settings.Default.IsActive on a thread-pool thread, sleeping 1 ms
                    // between reads, until it reads false, so the UI thread stays responsive while
                    // waiting.
                    await Task.Run(() =>
                    {
                        while (Settings.Default.IsActive)
                            Thread.Sleep(1);
                    });
                    // ChangeCompany also runs off the UI thread. A result of 1 leads to the login
                    // dialog; any other value is only logged with its code.
                    var result = await Task.Run(() => HBCIHelper.ChangeCompany());
                    if (result == 1)
                    {
                        // Closes any open window whose DataContext is an Ask5DialogViewModel
                        // before the login dialog appears.
                        foreach (Window win in Application.Current.Windows)
                        {
                            if (win.DataContext is Ask5DialogViewModel)
                                win.Close();
                        }
                        ShowLoginDialog();
                    }
                    else
                    {
                        Log.Warn(string.Format("Could not change company - error code {0}", result));
                    }
                }
                // Reset on both the success and the failure path, so the command becomes available
                // again.
                companyLoginOpened = false;
            }
        }

        /// <summary>
        /// Returns false while a company switch is running.
        /// </summary>
        public bool CanShowCompanyLoginView()
        {
            return !companyLoginOpened;
        }

        public async void ShowInternetOptionsView()
        {
            await ShowDialog<IInternetOptionsViewModel>(vm =>
            {
                // Options are loaded for the current user's FrmNr and UserValue and passed to
                // InitFromModel inside the setup callback.
                var user = IoC.Get<IUserService>().GetCurrentUser();
                var options = IoC.Get<IInternetOptionsService>().Get(user.FrmNr, user.UserValue);
                vm.InitFromModel(options);
            });
        }

        public bool CanShowInternetOptionsView()
        {
            return true;
        }

        public async void ShowDataAcquisitionVrnwsView()
        {
            // Closes the backstage menu first. The setup callback creates the model through
            // IDataAcquisitionVrnwsService.Create and passes it to InitFromModel.
            BackstageMenuService.CloseBackstageMenu();
            await ShowDialogCloseDependencies<IDataAcquisitionVrnwsViewModel>(vm =>
            {
                var dataAcquisitionVrnws = IoC.Get<IDataAcquisitionVrnwsService>().Create();
                vm.InitFromModel(dataAcquisitionVrnws);
            });
        }

        public bool CanShowDataAcquisitionVrnwsView()
        {
            return true;
        }

        public async void ShowDataAcquisitionPcInternationalView()
        {
            // Opens no tab. It closes all docking views and, only if that succeeds, runs the
            // backend takeover on a thread-pool thread.
            BackstageMenuService.CloseBackstageMenu();
            var resultCloseAll = await CloseAllDockingViews();
            if (resultCloseAll)
            {
                await Task.Run(() =>
                {
                    // A fresh BackendHelper is created for this run and disposed after CallBackend
                    // returns.
                    var backendHelper = new BackendHelper(this, "");
                    // The custom callback receives a name and a payload. Only open_dlg_128 is
                    // acted on, and every call, handled or not, answers "0:".
                    backendHelper.RegisterCustomCallback((s, t) =>
                    {
                        if(s == "open_dlg_128")
                        {
                            var dlg = IoC.Get<IAsk128DialogViewModel>();
                            dlg.InitFromModel(t);

                            // Dispatcher.Invoke is synchronous, so the backend thread waits while
                            // the Ask128 dialog is shown on the UI thread. The dialog view model
                            // is disposed as soon as ShowDialog returns.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ShowDialog(Captions.PCI_Import_Ask128_Caption, dlg);
                                dlg.Dispose();
                            });
                        }
                        return "0:";
                    });
                    // CallBackend receives 999 and a lambda; CallBackend supplies db and win, and
                    // the lambda calls datenuebernahme_aus_AZV with win.
                    backendHelper.CallBackend(999, (db, win) =>
                    {
                        db.datenuebernahme_aus_AZV(win);
                    }, "", false);
                    backendHelper.Dispose();
                });
            }
        }

        public bool CanShowDataAcquisitionPcInternationalView()
        {
            return true;
        }

        public async void ShowContactSupportView()
        {
            await SelectAndAddViewModelIfNotExists<IContactSupportViewModel>();
        }

        public bool CanShowContactSupportView()
        {
            return true;
        }

        public async void ShowLicenseInfoView()
        {
            await ShowDialogCloseDependencies<ILicenseInfoViewModel>(vm =>
            {
                // The view model is stored in licenseVM before InitFromModel runs, so it stays
                // reachable from that field.
                licenseVM = vm;
                licenseVM.InitFromModel("");
            });
        }


        public bool CanShowLicenseInfoView()
        {
            return true;
        }

        public async void ShowLoggedInUserView()
        {
            await SelectAndAddViewModelIfNotExists<ILoggedInUserViewModel>();
        }

        public bool CanShowLoggedInUserView()
        {
            return true;
        }

        /// <summary>
        /// The log and protocol views below open with no initialisation callback.
        /// </summary>
        public async void ShowLogbuchView()
        {
            await SelectAndAddViewModelIfNotExists<ILogbuchViewModel>();
        }

        public bool CanShowLogbuchView()
        {
            return true;
        }

        public async void ShowHbciProtokollView()
        {
            await SelectAndAddViewModelIfNotExists<IHbciProtocolViewModel>();
        }

        public bool CanShowHbciProtokollView()
        {
            return true;
        }

        public async void ShowEbicsProtokollView()
        {
            await SelectAndAddViewModelIfNotExists<IEbicsProtocolViewModel>();
        }

        public bool CanShowEbicsProtokollView()
        {
            return true;
        }

        public void ShowInfoFileView()
        {
            // Opens an external URL through UrlHelper instead of a tab or dialog.
            Helpers.UrlHelper.OpenUrl(Helpers.UrlHelper.UrlID.InfoFile);
        }

        public bool CanShowInfoFileView()
        {
            return true;
        }

        public async void ShowForeignOrderGroupView()
        {
            await SelectAndAddViewModelIfNotExists<IForeignOrderGroupViewModel>();
        }

        public bool CanShowForeignOrderGroupView()
        {
            return true;
        }

        public async void ShowForeignPayerView()
        {
            await SelectAndAddViewModelIfNotExists<IForeignPayerViewModel>();
        }

        public bool CanShowForeignPayerView()
        {
            return true;
        }

        /// <summary>
        /// Shared by the due and not-due foreign order grids. It keeps calling
        /// SelectAndAddViewModelCloseDepencies until the second callback has run and cleared
        /// restart; a call that completes without invoking that callback is repeated. The identity
        /// dueOrder or notDue keeps the two grids separate.
        /// </summary>
        private async Task ForeignOrdersGridViewModel(bool isDueOrders)
        {
            var restart = true;
            while (restart)
            {
                await SelectAndAddViewModelCloseDepencies<IForeignOrdersGridViewModel>(
                    vm =>
                    {
                        vm.Init(isDueOrders);
                    },
                    (vm, vmStatusIsNew) =>
                    {
                        restart = false;
                        // The due flag is stored in foreignOrdersGridViewModelIsDueOrders only
                        // when the callback reports a newly created view model; reusing an
                        // existing grid leaves the field unchanged.
                        if (vmStatusIsNew)
                        {
                            foreignOrdersGridViewModelIsDueOrders = isDueOrders;
                        }
                    }, "", isDueOrders ? "dueOrder" : "notDue");
            }
        }

        public async Task ShowForeignOrdersGrid()
        {
            await ForeignOrdersGridViewModel(false);
        }

        public bool CanShowForeignOrdersGrid()
        {
            return true;
        }

        public async Task ShowDueForeignOrdersGrid()
        {
            await ForeignOrdersGridViewModel(true);
        }

        public bool CanShowDueForeignOrdersGrid()
        {
            return true;
        }

        public async void ShowDepotinformationView()
        {
            try
            {
                // CheckForAccounts is called from the callback, and a DlgCreateException is
                // swallowed.
                await SelectAndAddViewModelIfNotExists<IDepotinformationEditorViewModel>(vm =>
                {
                    vm.CheckForAccounts();
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowDepotinformationView()
        {
            return true;
        }

        /// <summary>
        /// The five payment job commands open the shared IJobCreationPaymentViewModel through
        /// ShowDialogCloseDependencies. They differ only in the fixed code string passed to
        /// InitFromModel.
        /// </summary>
        public async void ShowJobCreationPaymentHBCIView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm =>
                {
                    vm.InitFromModel("11");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationPaymentHBCIView()
        {
            return true;
        }

        public async void ShowJobCreationPaymentEBICSView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm =>
                {
                    vm.InitFromModel("12");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationPaymentEBICSView()
        {
            return true;
        }

        public async void ShowJobCreationPaymentSEPA_EBICSView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm =>
                {
                    vm.InitFromModel("1301");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationPaymentSEPA_EBICSView()
        {
            return true;
        }

        public async void ShowJobCreationPaymentSEPA_HBCIView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm =>
                {
                    vm.InitFromModel("1160");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationPaymentSEPA_HBCIView()
        {
            return true;
        }

        public async void ShowJobCreationPaymentDTAZVView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm =>
                {
                    vm.InitFromModel("1135");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationPaymentDTAZVView()
        {
            return true;
        }

        /// <summary>
        /// The fetch job commands use IJobCreationFetchViewModel through ShowDialog rather than
        /// ShowDialogCloseDependencies. They also differ only in the code string.
        /// </summary>
        public async void ShowJobCreationFetchHBCIView()
        {
            try
            {
                await ShowDialog<IJobCreationFetchViewModel>(vm =>
                {
                    vm.InitFromModel("1035");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationFetchHBCIView()
        {
            return true;
        }

        public async void ShowJobCreationFetchEBICSView()
        {
            try
            {
                await ShowDialog<IJobCreationFetchViewModel>(vm =>
                {
                    vm.InitFromModel("1060");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowJobCreationFetchEBICSView()
        {
            return true;
        }

        /// <summary>
        /// Uses the same fetch dialog as the two commands above, with its own code string.
        /// </summary>
        public async void ShowElectronicalAccountStatementJobView()
        {
            try
            {
                await ShowDialog<IJobCreationFetchViewModel>(vm =>
                {
                    vm.InitFromModel("1086");
                });
            }
            catch (DlgCreateException) { }
        }

        public bool CanShowElectronicalAccountStatementJobView()
        {
            return true;
        }

        #endregion
    }
}
