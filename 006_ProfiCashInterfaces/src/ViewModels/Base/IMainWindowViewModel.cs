/*
 * Declares what the main shell view model must offer: it opens, docks and closes the program's
 * tool views, shows dialogs, message boxes and file pickers, and exposes window, ribbon, theme,
 * user and login state. Most actions come as pairs, where a bool Can method says whether the
 * action may run now and its partner performs it. Task-returning actions can be awaited; void ones
 * cannot. Docked views live in DockingViewModels and are added, reused or removed through the
 * generic select methods, while events let other code react when views are added, loaded or about
 * to unload and when login completes.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Because this is an interface, adding a member here breaks every implementing class until
    /// that class defines the member too.
    /// </summary>
    public interface IMainWindowViewModel 
    {
        #region Commands
        /// <summary>
        /// In each pair the Can method takes the same arguments as its action (none here), so a
        /// command built from the pair can disable its control while the Can method returns false.
        /// </summary>
        bool CanNewPayment();
        void NewPayment();

        /// <summary>
        /// Show methods that return Task can be awaited until they finish; the void ones give the
        /// caller no completion signal.
        /// </summary>
        Task ShowPaymentOrderGrid();
        bool CanShowPaymentOrderGrid();

        bool CanShowDueOrdersGrid();
        Task ShowDueOrdersGrid();

        Task ShowBankEditor();
        bool CanShowBankEditor();

        Task ShowCurrencyEditor();
        bool CanShowCurrencyEditor();

        Task ShowNoteEditor();
        bool CanShowNoteEditor();

        Task ShowCountryEditor();
        bool CanShowCountryEditor();

        Task ShowExchangeRateEditor();
        bool CanShowExchangeRateEditor();

        Task ShowCategoryEditor();
        bool CanShowCategoryEditor();

        Task ShowPurposeEditor();
        bool CanShowPurposeEditor();

        Task ShowEndToEndEditor();
        bool CanShowEndToEndEditor();

        Task ShowOrderGroupEditor();
        bool CanShowOrderGroupEditor();

        void ShowHbciAdmin2();
        bool CanShowHbciAdmin2();

        void ShowEbicsBpdAdministrationView();
        bool CanShowEbicsBpdAdministrationView();

        Task ShowTransactionVolumes();
        bool CanShowTransactionVolumes();

        Task ShowTransactionVolumesAllAccounts();
        bool CanShowTransactionVolumesAllAccounts();

        void ShowDataTransferView();
        bool CanShowDataTransferView();

        void ShowCompanyLoginView();
        bool CanShowCompanyLoginView();

        void ShowInternetOptionsView();
        bool CanShowInternetOptionsView();

        void ShowDataAcquisitionVrnwsView();
        bool CanShowDataAcquisitionVrnwsView();

        void ShowDataAcquisitionPcInternationalView();
        bool CanShowDataAcquisitionPcInternationalView();

        void ShowContactSupportView();
        bool CanShowContactSupportView();

        void ShowLicenseInfoView();
        bool CanShowLicenseInfoView();

        void ShowInfoFileView();
        bool CanShowInfoFileView();

        void ShowHbciProtokollView();
        bool CanShowHbciProtokollView();

        void ShowEbicsProtokollView();
        bool CanShowEbicsProtokollView();

        void ShowLogbuchView();
        bool CanShowLogbuchView();

        void ShowLoggedInUserView();
        bool CanShowLoggedInUserView();

        void ShowForeignOrderGroupView();
        bool CanShowForeignOrderGroupView();

        void ShowForeignPayerView();
        bool CanShowForeignPayerView();

        Task ShowForeignOrdersGrid();
        bool CanShowForeignOrdersGrid();

        Task ShowDueForeignOrdersGrid();
        bool CanShowDueForeignOrdersGrid();

        void ShowDepotinformationView();
        bool CanShowDepotinformationView();

        #region Jobs Ebics
        /// <summary>
        /// Every Show method in this region is void, so callers cannot await any of these views.
        /// </summary>
        bool CanShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View();
        void ShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View();

        bool CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View();
        void ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View();

        bool CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View();
        void ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View();

        bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View();
        void ShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View();

        bool CanShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View();
        void ShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View();

        bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View();
        void ShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View();

        /// <summary>
        /// Pairs with the Show method on the next line, whose name has an extra segment, so a
        /// rename or search must cover both names.
        /// </summary>
        bool CanShowJobCreation_EBICS_VOP_Status_Report_View();
        void ShowJobCreation_EBICS_PAYMENTREQUESTS_VOP_Status_Report_View();

        bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_GET_View();
        void ShowJobCreation_EBICS_PAYMENTREQUESTS_GET_View();
        #endregion

        bool CanShowPrepaidHandy2View();
        void ShowPrepaidHandy2View();

        bool CanShowEbicsKeyAdministrationView();
        void ShowEbicsKeyAdministrationView();

        bool CanShowCreditorIdentifierView();
        void ShowCreditorIdentifierView();

        bool CanShowMassDeleteView();
        void ShowMassDeleteView();

        bool CanShowJobCreationPaymentHBCIView();
        void ShowJobCreationPaymentHBCIView();

        bool CanShowJobCreationPaymentEBICSView();
        void ShowJobCreationPaymentEBICSView();

        bool CanShowJobCreationPaymentSEPA_EBICSView();
        void ShowJobCreationPaymentSEPA_EBICSView();

        bool CanShowJobCreationPaymentSEPA_HBCIView();
        void ShowJobCreationPaymentSEPA_HBCIView();

        bool CanShowJobCreationPaymentDTAZVView();
        void ShowJobCreationPaymentDTAZVView();

        bool CanShowJobCreationFetchHBCIView();
        void ShowJobCreationFetchHBCIView();

        bool CanShowJobCreationFetchEBICSView();
        void ShowJobCreationFetchEBICSView();

        bool CanShowElectronicalAccountStatementJobView();
        void ShowElectronicalAccountStatementJobView();

        bool CanShowDataFinanceGroupJobView();
        void ShowDataFinanceGroupJobView();

        bool CanShowOverviewElectronicalAccountStatementsView();
        void ShowOverviewElectronicalAccountStatementsView();

        bool CanShowManagementReturnableSepaDebitsView();
        void ShowManagementReturnableSepaDebitsView();

        bool CanShowScheduledOrderManagementView();
        void ShowScheduledOrderManagementView();

        bool CanShowForeignExchangeJobView();
        void ShowForeignExchangeJobView();

        bool CanShowProtocolJobView();
        void ShowProtocolJobView();

        bool CanShowSepaXMLCreateView();
        void ShowSepaXMLCreateView();

        bool CanShowSepaXMLRepeatView();
        void ShowSepaXMLRepeatView();

        bool CanShowSepaXMLCancelView();
        void ShowSepaXMLCancelView();

        bool CanShowSepaXMLDeleteView();
        void ShowSepaXMLDeleteView();

        bool CanShowDtazvCreateView();
        void ShowDtazvCreateView();

        bool CanShowDtazvRepeatView();
        void ShowDtazvRepeatView();

        bool CanShowDtazvCancelView();
        void ShowDtazvCancelView();

        bool CanShowDtazvDeleteView();
        void ShowDtazvDeleteView();

        bool CanShowDueInternationalOrdersView();
        void ShowDueInternationalOrdersView();

        bool CanShowHbciJob_SendForeignOrderView();
        void ShowHbciJob_SendForeignOrderView();

        bool CanShowEbicsJob_SendForeignOrderView();
        void ShowEbicsJob_SendForeignOrderView();

        bool CanShowDataReportingView();
        void ShowDataReportingView();

        void ShowImportDescriptionView();
        bool CanShowImportDescriptionView();

        void ShowCashManagementParameterView();
        bool CanShowCashManagementParameterView();

        void ShowPositionListView();
        bool CanShowPositionListView();

        void ShowCompanyManagmentView();
        bool CanShowCompanyManagmentView();

        /// <summary>
        /// autostart defaults to false, so a call with no argument is the same as passing false;
        /// pass true explicitly to change that.
        /// </summary>
        Task ShowJobExecutionDFUEView(bool autostart = false);
        bool CanShowJobExecutionDFUEView();

        void ShowJobExecutionEUHBCIView();
        bool CanShowJobExecutionEUHBCIView();

        void ShowJobExecutionEUEBICSView();
        bool CanShowJobExecutionEUEBICSView();

        void ShowRemitteeAndPayerView();
        bool CanShowRemitteeAndPayerView();

        /// <summary>
        /// showNewDialog is optional and defaults to false.
        /// </summary>
        void ShowAccountListView(bool showNewDialog = false);
        bool CanShowAccountListView();

        void ShowAccountPreviewView();
        bool CanShowAccountPreviewView();

        void ShowReservationPositionView();
        bool CanShowReservationPositionView();

        void ShowProgramUpdateView();
        bool CanShowProgramUpdateView();

        void ShowBalanceOverviewView();
        bool CanShowBalanceOverviewView();

        void ShowReleaseHbciFileView();
        bool CanShowReleaseHbciFileView();

        void ShowReleaseEbicsVEUFileView();
        bool CanShowReleaseEbicsVEUFileView();

        void ShowDataFinanceGroupView();
        bool CanShowDataFinanceGroupView();

        bool CanShowMassOrdersView();
        void ShowMassOrdersView();

        /// <summary>
        /// Takes the owning main view model, the whole item list and the item to start on. Neither
        /// this method nor the four creation methods below has a Can partner on the interface.
        /// </summary>
        void ShowTransactionVolume(ITransactionVolumeMainBaseViewModel mainViewModel, ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels, ITransactionVolumeItemViewModel currentItemViewModel);
        /// <summary>
        /// One overload starts from a given IPaymentOrder and the other from nothing. Both hand
        /// back the editor view model when the Task completes, so the caller can keep working with
        /// it.
        /// </summary>
        Task<IPaymentOrderEditorViewModel> CreateNewPaymentEditorView(IPaymentOrder paymentOrder);
        /// <summary>
        /// These two return void, so unlike CreateNewPaymentEditorView the caller gets no editor
        /// instance back.
        /// </summary>
        void CreateNewPaymentEditorViewFromTransactionVolume(ITransactionVolume transactionVolume);
        void CreateNewPaymentEditorViewFromRTP(IRequestToPayRequestItemViewModel requestToPay);
        Task<IPaymentOrderEditorViewModel> CreateNewPaymentEditorView();

        bool CanShowRequestToPay();
        /// <summary>
        /// Its Can partner is CanShowRequestToPay, one line above, which does not repeat the
        /// Request suffix.
        /// </summary>
        Task ShowRequestToPayRequest();

        bool CanShowIncomingRequestToPay();
        Task ShowIncomingRequestToPayRequest();

        bool CanShowRequestToPayOrdersGrid();
        Task ShowRequestToPayOrdersGrid();

        bool CanShowRequestToPayOrdersHistoryGrid();
        Task ShowRequestToPayOrdersHistoryGrid();

        bool CanShowRequestToPayOrdersStatusGrid();
        Task ShowRequestToPayOrdersStatusGrid();

        /// <summary>
        /// targetView is a string of the same type that Initialize on
        /// IAccountPreferenceSelectionViewModel and its chart variant accept; none of these three
        /// methods has a Can partner.
        /// </summary>
        Task ShowAccountPreferenceSelectionView(string targetView);
        Task ShowAccountPreferenceSelectionWithChartOptionsView(string targetView);
        Task ShowDuePaymentPeriodPreferenceView(string targetView);

        void ResetDefaults();
        /// <summary>
        /// The four file actions take a StringCollection, the type WPF's DataObject.GetFileDropList
        /// returns. Each Can partner receives the same list, so whether an action is allowed can
        /// depend on which files are passed.
        /// </summary>
        void ImportFiles(System.Collections.Specialized.StringCollection files);
        bool CanImportFiles(System.Collections.Specialized.StringCollection files);
        void ConvertFiles(System.Collections.Specialized.StringCollection files);
        bool CanConvertFiles(System.Collections.Specialized.StringCollection files);
        void ImportJobsHBCI(System.Collections.Specialized.StringCollection files);
        bool CanImportJobsHBCI(System.Collections.Specialized.StringCollection files);
        void ImportJobsEBICS(System.Collections.Specialized.StringCollection files);
        bool CanImportJobsEBICS(System.Collections.Specialized.StringCollection files);
        void ShowRemoteAccessView();
        bool CanShowRemoteAccessView();
        void ImportCamtSwiftFile();
        bool CanImportCamtSwiftFile();
        /// <summary>
        /// The Can partner takes the same tag, so one tag value may be allowed while another is
        /// refused.
        /// </summary>
        void ImportDtaFile(int tag);
        bool CanImportDtaFile(int tag);
        void BackupDatabase();
        bool CanBackupDatabase();
        /// <summary>
        /// RestoreDatabase, ShowExternalDtazvFile and ReadExternalDtazvFile take an optional
        /// filename, but their Can partners take none, so the answer cannot depend on the file
        /// passed.
        /// </summary>
        void RestoreDatabase(string filename = "");
        bool CanRestoreDatabase();
        void ShowExternalDtazvFile(string filename = "");
        bool CanShowExternalDtazvFile();
        void ReadExternalDtazvFile(string filename = "");
        bool CanReadExternalDtazvFile();
        Task ShowManualAccountEntries();
        bool CanShowManualAccountEntries();
        void ShowRebookingAdvisor();
        bool CanShowRebookingAdvisor();
        void OpenRegistrationPortal();
        bool CanOpenRegistrationPortal();
        Task ShowCheckDeposit();
        bool CanShowCheckDeposit();
        Task ShowUserManagement();
        bool CanShowUserManagement();
        Task ShowAccountProfileManagement();
        bool CanShowAccountProfileManagement();
        Task ShowFunctionProfileManagement();
        bool CanShowFunctionProfileManagement();
        Task ShowMaintenanceModeManagement();
        bool CanShowMaintenanceModeManagement();

        Task ShowAssignmentCriteriaView();
        bool CanShowAssignmentCriteriaView();

        bool CanShowMassChangePaymentOrdersView();
        void ShowMassChangePaymentOrdersView();

        void ShowMassIbanBicUpdateView();
        bool CanShowMassIbanBicUpdateView();

        void ShowMassChangeCategoriesView();
        bool CanShowMassChangeCategoriesView();

        /// <summary>
        /// Unlike most Show methods, this one hands back the view model it shows once the Task
        /// completes.
        /// </summary>
        Task<IInternationalPaymentOrderViewModel> ShowInternationalPaymentOrderView();
        bool CanShowInternationalPaymentOrderView();

        void ExportDbaseFile();
        bool CanExportDbaseFile();

        Task ShowHistoricalOrderGrid();
        bool CanShowHistoricalOrderGrid();

        Task ShowForeignHistoricalOrderGrid();
        bool CanShowForeignHistoricalOrderGrid();

        /// <summary>
        /// As with ImportDtaFile, the Can partner receives the same tag, so the answer may differ
        /// per tag.
        /// </summary>
        void ShowMassSelectionView(string tag);
        bool CanShowMassSelectionView(string tag);

        bool CanShowDataReportingGridView();
        void ShowDataReportingGridView();

        bool CanCreateImputedOrder();
        void CreateImputedOrder();

        bool CanEditImputedOrders();
        void EditImputedOrders();

        /// <summary>
        /// The callback receives a bool and two strings; the Task yields the credentials view
        /// model. No Can partner is declared for it.
        /// </summary>
        Task<IProxyCredentialsViewModel> ShowProxyCredentialsView(Action<bool, string, string> credentialsEnteredCallback);
        bool CanShowPrinterSettingsDialog();
        void ShowPrinterSettingsDialog();

        #endregion

        void Init();

        #region Properties
        /// <summary>
        /// Because this is an ObservableCollection, adding or removing an entry raises
        /// CollectionChanged for any bound view. With no setter, the collection instance cannot be
        /// replaced through the interface.
        /// </summary>
        ObservableCollection<IDockingViewModel> DockingViewModels { get; }
        /// <summary>
        /// exclude is a params array: a call with no arguments passes an empty array, and a call
        /// with typeof(A) and typeof(B) passes a two-element array.
        /// </summary>
        IEnumerable<IDockingViewModel> GetNonDefaultDockingViewModels(params Type[] exclude);
        string Title { get; }
        int NextPrintTabNomber { get; set; }
        IUser User { get; set; }
        /// <summary>
        /// BlurEffectVisible can only be read, while LoadingDecoratorVisible can also be set from
        /// outside.
        /// </summary>
        bool BlurEffectVisible { get; }
        bool LoadingDecoratorVisible { get; set; }
        bool DockingViewModelsLoaded { get; }
        
        bool IsAutologin { get; }
        bool SkipDbBackupCheckOnExit { get; set; }

        /// <summary>
        /// Get-only observable collection, so zones are added to or removed from the existing
        /// instance rather than by swapping the property.
        /// </summary>
        ObservableCollection<IFileDragAndDropZone> FileDragAndDropZones { get; }

        IRibbonViewModel RibbonViewModel { get; set; }


        /// <summary>
        /// Theme is the DevExpress.Xpf.Core type, and Themes lists the values a caller may pick
        /// from.
        /// </summary>
        Theme Theme { get; set; }
        IEnumerable<Theme> Themes { get; }  

        #endregion

        #region Setter
        /// <summary>
        /// Set-only: the active DevExpress BaseLayoutItem can be pushed in but not read back
        /// through the interface. ActiveDockingViewModel is the readable property.
        /// </summary>
        BaseLayoutItem ActiveDockItem { set; }
        IDockingViewModel ActiveDockingViewModel { get; set; }
        string SystemMessage { get; set; }
        #endregion

        #region Getter
        string Username { get; }
        string Companyname { get; }
        #endregion

        #region DockingViewModel Handling
        /// <summary>
        /// Both generic methods yield a T, which must be a reference type implementing
        /// IDockingViewModel. initFunc, postShowFunc and identity are all optional, so
        /// SelectAndReplaceViewModelIfExists&lt;IFoo&gt;() alone is a valid call; postShowFunc
        /// receives the view model plus a bool.
        /// </summary>
        Task<T> SelectAndReplaceViewModelIfExists<T>(Action<T> initFunc = null, Action<T, bool> postShowFunc = null, string identity = "")
            where T : class, IDockingViewModel;

        Task<T> SelectAndAddViewModelIfNotExists<T>(Action<T> initFunc = null, Action<T, bool> postShowFunc = null, string identity = "")
            where T : class, IDockingViewModel;

        void RemoveViewModel(IDockingViewModel viewModel);
        /// <summary>
        /// exceptions is a params Type array; with no arguments it is empty. CloseAllDockingViews
        /// below takes a list of the same shape.
        /// </summary>
        Task CancelAllLoadingViewModels(params Type[] exceptions);

        #endregion

        #region Dashboard


        /// <summary>
        /// UpdateDashboard is synchronous, while ShowDashboard can be awaited and CloseDashboard
        /// yields a bool the caller can test after awaiting.
        /// </summary>
        void UpdateDashboard();

        Task ShowDashboard();
        Task<bool> CloseDashboard();
        #endregion

        #region FavoriteItems
        Task ShowFavoriteItems();
        #endregion

        #region DashboardBanking
        Task ShowApplicantAccounts();
        #endregion

        /// <summary>
        /// LoginCompleted below carries a bool to its handlers, and LoadDesktopForUser takes the
        /// IUser whose desktop should be loaded.
        /// </summary>
        void ShowLoginDialog();

        Task LoadDesktopForUser(IUser user);

        #region File-Handling
        /// <summary>
        /// All three pickers return a string. Every parameter is optional except the title of
        /// ShowSaveFileDialog.
        /// </summary>
        string ShowOpenFileDialog(string title = "", string filter = "", string defaultFileName = "");
        string ShowSaveFileDialog(string title, string filter = "", string defaultFilename = "", string defaultExtension = "");
        string FolderBrowserDialogDescription { get; }
        string ShowFolderBrowserDialog(string startPath = "", string description = "");
        #endregion


        #region DialogHandling

        /// <summary>
        /// Three ways to show an IDialogViewModel: without a result, with a list of DevExpress
        /// UICommand buttons that yields a MessageBoxResult, or generically, where initAction
        /// receives the T before the Task completes. key defaults to null in all three.
        /// </summary>
        void ShowDialog(string title, IDialogViewModel viewModel, string key = null);
        MessageBoxResult ShowDialog(IEnumerable<DevExpress.Mvvm.UICommand> commands, string title, IDialogViewModel viewModel, string key = null);


        Task<T> ShowDialog<T>(Action<T> initAction, string key = null) where T : IDialogViewModel;

        #region MessageBoxes
        /// <summary>
        /// Results are WPF MessageBoxResult values. ShowDeleteMessage's count defaults to 1, and
        /// ShowSaveMessage offers a cancel choice unless false is passed.
        /// </summary>
        MessageBoxResult ShowSaveMessage(bool withCancelOption = true);
        MessageBoxResult ShowDeleteMessage(int count = 1);
        MessageBoxResult ShowDbUpdateErrorMessage();
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.OK);
        /// <summary>
        /// Every parameter is optional, so named arguments pick the ones to set. For example,
        /// ShowMessageBox(messageBoxText: "x") gets the declared defaults: an OK button, no icon
        /// and OK as the default result. A call with no arguments also binds here, because the
        /// overload above requires four.
        /// </summary>
        MessageBoxResult ShowMessageBox(string yesButtonText = null, string noButtonText = null, string okButtonText = null, string cancelButtonText = null, string messageBoxText = null, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.OK);
        MessageBoxResult ShowMessageBoxOk(string messageBoxText);
        MessageBoxResult ShowMessageBoxError(string messageBoxText, string messageBoxTitle = null);
        #endregion

        #endregion

        IBackstageMenuService BackstageMenuService { get; }
        /// <summary>
        /// Four events for other code to subscribe to: DockingViewModelAdded, LoginCompleted with a
        /// bool argument, InitialDockingViewModelsLoaded and PreviousDockingViewModelsUnloading.
        /// </summary>
        event EventHandler DockingViewModelAdded;
        event EventHandler<bool> LoginCompleted;
        event EventHandler InitialDockingViewModelsLoaded;
        event EventHandler PreviousDockingViewModelsUnloading;
        /// <summary>
        /// Yields a bool once closing finishes, and takes the same params Type list shape as
        /// CancelAllLoadingViewModels.
        /// </summary>
        Task<bool> CloseAllDockingViews(params Type[] exceptions);
        void OnBeforeLicenseCheck();
        void OnLicenseCheckPerformed();
        void Close();
        void DisableRibbon();
        void EnableRibbon();
        void SaveRibbonLayout();
        void RestoreRibbonLayout(bool @default = false);
        void RefreshCompanyEnabledSettings();
        /// <summary>
        /// Get or sets the Main Window's state
        /// </summary>
        WindowState MainWindowState { get; set; }
        /// <summary>
        /// Get or sets the Top propert of the Main Window. Note: when the window is in WindowState Normal, the Left, Top, Height and Width properties are the same as the Normal position values.
        /// </summary>
        double MainWindowTop { get; set; }
        /// <summary>
        /// Get or sets the Left propert of the Main Window. Note: when the window is in WindowState Normal, the Left, Top, Height and Width properties are the same as the Normal position values.
        /// </summary>
        double MainWindowLeft { get; set; }
        /// <summary>
        /// Get or sets the Height propert of the Main Window. Note: when the window is in WindowState Normal, the Left, Top, Height and Width properties are the same as the Normal position values.
        /// </summary>
        double MainWindowHeight { get; set; }
        /// <summary>
        /// Get or sets the Widtht propert of the Main Window. Note: when the window is in WindowState Normal, the Left, Top, Height and Width properties are the same as the Normal position values.
        /// </summary>
        double MainWindowWidth { get; set; }

        /// <summary>
        /// A System.Threading.Timer runs its callbacks on thread-pool threads, so any UI change
        /// they trigger must be dispatched to the UI thread. Because the property has a setter, the
        /// timer instance can be replaced from outside.
        /// </summary>
        System.Threading.Timer DfueCheckTimer { get; set; }
    } 
}
