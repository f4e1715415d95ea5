/*
 * Opens the main window's job-creation, job-execution and administration screens, mostly one
 * public method per screen. Each method hands a generic helper the interface of the view model to
 * use and a lambda that initializes it, usually by passing a fixed string code to InitFromModel.
 * The helpers are ShowDialog, ShowDialogCloseDependencies, SelectAndAddViewModelIfNotExists and
 * SelectAndAddViewModelCloseDepencies; the last two take one or two extra string arguments. Most
 * openers catch DlgCreateException and discard it, so the caller sees no error. Most openers have
 * a Can-prefixed companion that Caliburn.Micro treats as the action's guard; all of these return
 * true except the VOP status-report guard, which depends on the clock.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Evaluations;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;

namespace ProfiCash.ViewModels.Base
{
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
    {
        /// <summary>
        /// Declared async void so it can be bound directly as a UI action; awaiting the helper
        /// inside the try lets a DlgCreateException from the returned task land in the catch
        /// instead of leaving the method.
        /// </summary>
        public async void ShowDataFinanceGroupJobView()
        {
            try
            {
                // The screen is chosen only by the string code; the same
                // IJobCreationFetchViewModel is opened with codes 1343, 1345, 1404, 1407, 1408 and
                // 1409 further down, so the code is the only difference between these screens.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1044"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        /// <summary>
        /// Caliburn.Micro evaluates a method named Can plus the action name as that action's guard;
        /// a constant true keeps the action enabled at all times, and the same holds for every
        /// other constant-true guard in this class.
        /// </summary>
        public bool CanShowDataFinanceGroupJobView()
        {
            return true;
        }

        public async void ShowForeignExchangeJobView()
        {
            try
            {
                // Same fetch dialog and helper as the previous opener; only the code differs.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1343"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowForeignExchangeJobView()
        {
            return true;
        }

        public async void ShowProtocolJobView()
        {
            try
            {
                // Same fetch dialog again, with code 1345.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1345"), null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowProtocolJobView()
        {
            return true;
        }

        public async void ShowSepaXMLCreateView()
        {
            try
            {
                // For the SEPA XML screens, create ("1") and cancel ("3") go through
                // ShowDialogCloseDependencies, while repeat ("2") and delete ("4") go through
                // SelectAndAddViewModelIfNotExists with a key string, so one
                // IJobCreationPaymentViewModel type is reached by two routes depending on the
                // code.
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm => vm.InitFromModel("1"), null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowSepaXMLCreateView()
        {
            return true;
        }

        public async void ShowSepaXMLRepeatView()
        {
            try
            {
                // The third argument "XMLRepeatedView" and the code "2" are the only things that
                // set this call apart from the delete screen's call, which passes "XMLDeleteView"
                // and "4".
                await SelectAndAddViewModelIfNotExists<IJobCreationPaymentViewModel>(vm => vm.InitFromModel("2"),
                    null, "XMLRepeatedView");
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowSepaXMLRepeatView()
        {
            return true;
        }

        public async void ShowSepaXMLCancelView()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationPaymentViewModel>(vm => vm.InitFromModel("3"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowSepaXMLCancelView()
        {
            return true;
        }

        public async void ShowSepaXMLDeleteView()
        {
            try
            {
                // Delete screen: same helper and view model type as the repeat screen, with code
                // "4" and the key "XMLDeleteView".
                await SelectAndAddViewModelIfNotExists<IJobCreationPaymentViewModel>(vm => vm.InitFromModel("4"),
                    null, "XMLDeleteView");
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowSepaXMLDeleteView()
        {
            return true;
        }

        public async void ShowDtazvCreateView()
        {
            try
            {
                // DTAZV follows the SEPA split: create ("1") and cancel ("3") use
                // SelectAndAddViewModelCloseDepencies with two empty strings, while repeat ("2"),
                // delete ("4") and due orders ("0") use SelectAndAddViewModelIfNotExists with one
                // empty string.
                await SelectAndAddViewModelCloseDepencies<IDtazvProcessingViewModel>(vm => vm.InitFromModel("1"), null,
                    string.Empty, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowDtazvCreateView()
        {
            return true;
        }

        public async void ShowDtazvRepeatView()
        {
            try
            {
                // Repeat screen with code "2", on the same view model type as the create screen
                // but through the other helper.
                await SelectAndAddViewModelIfNotExists<IDtazvProcessingViewModel>(vm => vm.InitFromModel("2"), null,
                    string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowDtazvRepeatView()
        {
            return true;
        }

        public async void ShowDtazvCancelView()
        {
            try
            {
                // Cancel mirrors create exactly except for the code "3".
                await SelectAndAddViewModelCloseDepencies<IDtazvProcessingViewModel>(vm => vm.InitFromModel("3"), null,
                    string.Empty, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowDtazvCancelView()
        {
            return true;
        }

        public async void ShowDtazvDeleteView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IDtazvProcessingViewModel>(vm => vm.InitFromModel("4"), null,
                    string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowDtazvDeleteView()
        {
            return true;
        }

        public async void ShowDueInternationalOrdersView()
        {
            try
            {
                // Code "0" on the DTAZV view model; no other opener in this file passes this code.
                await SelectAndAddViewModelIfNotExists<IDtazvProcessingViewModel>(vm => vm.InitFromModel("0"), null,
                    string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowDueInternationalOrdersView()
        {
            return true;
        }

        public async void ShowEbicsJob_SendForeignOrderView()
        {
            try
            {
                // Foreign-order sending uses the DTAZV view model for both EBICS ("6") and HBCI
                // ("5"), but opens it through ShowDialogCloseDependencies rather than the
                // select-and-add helpers used for codes 0 to 4.
                await ShowDialogCloseDependencies<IDtazvProcessingViewModel>(vm => vm.InitFromModel("6"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowEbicsJob_SendForeignOrderView()
        {
            return true;
        }

        public async void ShowHbciJob_SendForeignOrderView()
        {
            try
            {
                // HBCI variant of the call above, with code "5".
                await ShowDialogCloseDependencies<IDtazvProcessingViewModel>(vm => vm.InitFromModel("5"), null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowHbciJob_SendForeignOrderView()
        {
            return true;
        }

        public async void ShowJobCreation_EBICS_PAYMENTREQUESTS_GET_View()
        {
            try
            {
                // Fetch dialog with code 1408; the status screen below uses 1407.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1408"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_GET_View()
        {
            return true;
        }

        public async void ShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View()
        {
            try
            {
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1407"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View()
        {
            return true;
        }

        /// <summary>
        /// The only guard here whose result can change: it is true once the local clock reaches a
        /// fixed date parsed from a string literal, or once it reaches the date returned by
        /// IVOPHelper.GetVopEnableDateFromIni.
        /// </summary>
        public bool CanShowJobCreation_EBICS_VOP_Status_Report_View()
        {
            // Because || short-circuits, IoC.Get resolves the helper and reads its date only while
            // the fixed date is still in the future; after that the guard never touches the
            // container.
            return DateTime.Now >= DateTime.Parse("05/10/2025")
                   || (DateTime.Now >= IoC.Get<IVOPHelper>().GetVopEnableDateFromIni());
        }

        public async void ShowJobCreation_EBICS_PAYMENTREQUESTS_VOP_Status_Report_View()
        {
            try
            {
                // Fetch dialog with code 1409, the same pattern as the other payment-request fetch
                // jobs.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1409"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public async void ShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View()
        {
            try
            {
                // IJobCreationExternalFileViewModel is opened through ShowDialogCloseDependencies
                // with code 1341 here and 1048 in the next opener.
                await ShowDialogCloseDependencies<IJobCreationExternalFileViewModel>(vm => vm.InitFromModel("1341"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View()
        {
            return true;
        }

        public async void ShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View()
        {
            try
            {
                await ShowDialogCloseDependencies<IJobCreationExternalFileViewModel>(vm => vm.InitFromModel("1048"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View()
        {
            return true;
        }

        public async void ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View()
        {
            try
            {
                // Despite ExternalFile in its name, this opener uses the fetch view model through
                // ShowDialog, not IJobCreationExternalFileViewModel.
                await ShowDialog<IJobCreationFetchViewModel>(vm => vm.InitFromModel("1404"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View()
        {
            return true;
        }

        public async void ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View()
        {
            try
            {
                // IJobCreationRequestToPayViewModel is opened through plain ShowDialog, with code
                // 1405 here and 1406 in the next opener.
                await ShowDialog<IJobCreationRequestToPayViewModel>(vm => vm.InitFromModel("1405"),
                    null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View()
        {
            return true;
        }

        public async void ShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View()
        {
            try
            {
                await ShowDialog<IJobCreationRequestToPayViewModel>(vm => vm.InitFromModel("1406"), null);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View()
        {
            return true;
        }

        //AdditionalProcesses
        public async void ShowPrepaidHandy2View()
        {
            try
            {
                // From here on, the administration screens pass an empty string to InitFromModel
                // instead of a code, and an empty key argument.
                await SelectAndAddViewModelIfNotExists<IPrepaidHandy2ViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowPrepaidHandy2View()
        {
            return true;
        }

        public bool CanShowEbicsKeyAdministrationView()
        {
            return true;
        }

        public async void ShowEbicsKeyAdministrationView()
        {
            try
            {
                // Same empty-code pattern as the previous opener, with the key-administration view
                // model.
                await SelectAndAddViewModelIfNotExists<IEbicsKeyAdministrationViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }
        public bool CanShowCreditorIdentifierView()
        {
            return true;
        }

        public async void ShowCreditorIdentifierView()
        {
            // Unlike most openers, this has no try/catch: a DlgCreateException or any other
            // exception from the awaited helper escapes this async void method and is rethrown on
            // the synchronization context that was current when the method started.
            await SelectAndAddViewModelIfNotExists<ICreditorIdentifierMaintenanceViewModel>(vm => vm.InitFromModel(string.Empty),
                null, string.Empty);
        }

        public bool CanShowMassDeleteView()
        {
            return true;
        }

        public async void ShowMassDeleteView()
        {
            // Also has no try/catch, so any exception from the helper leaves the method as
            // described for the creditor identifier opener.
            await ShowDialogCloseDependencies<IMassDeleteViewModel>(vm => vm.InitFromModel(string.Empty),
                null);
        }

        public bool CanShowDataReportingView()
        {
            return true;
        }

        public async void ShowDataReportingView()
        {
            await SelectAndAddViewModelIfNotExists<IDataReportingViewModel>(vm => vm.InitFromModel(string.Empty),
                null, string.Empty);
        }

        public async void ShowImportDescriptionView()
        {
            // Calls the parameterless Init instead of InitFromModel; there is no try/catch around
            // it.
            await SelectAndAddViewModelIfNotExists<IImportExportDescriptionViewModel>(vm => vm.Init(),
                null, string.Empty);
        }

        public bool CanShowImportDescriptionView()
        {
            return true;
        }

        public async void ShowCashManagementParameterView()
        {
            try
            {
                // Empty code and empty key, with DlgCreateException discarded as in the other
                // guarded openers.
                await SelectAndAddViewModelIfNotExists<ICashManagementParameterViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowCashManagementParameterView()
        {
            return true;
        }

        public async void ShowPositionListView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IPositionListViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowPositionListView()
        {
            return true;
        }


        public async void ShowCompanyManagmentView()
        {
            try
            {
                // Company management is the one administration screen opened through
                // SelectAndAddViewModelCloseDepencies, which takes two empty strings.
                await SelectAndAddViewModelCloseDepencies<ICompanyManagementViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowCompanyManagmentView()
        {
            return true;
        }

        /// <summary>
        /// Returns Task rather than void so a caller can await it. The autostart flag picks the
        /// route: false, also the default for a call with no arguments, uses
        /// SelectAndAddViewModelIfNotExists with code "1032"; true opens a dialog through
        /// ShowDialog with code "11029". Example: ShowJobExecutionDFUEView(true) awaits ShowDialog
        /// with "11029".
        /// </summary>
        public async Task ShowJobExecutionDFUEView(bool autostart = false)
        {
            try
            {
                if (!autostart)
                    await SelectAndAddViewModelIfNotExists<IJobExecutionViewModel>(vm => vm.InitFromModel("1032"),
                        null, string.Empty);
                else
                    await ShowDialog<IJobExecutionViewModel>(vm => vm.InitFromModel("11029"), null);
            }
            catch (DlgCreateException)
            {

            }
        }

        /// <summary>
        /// Takes no parameter, so the guard result does not depend on autostart.
        /// </summary>
        public bool CanShowJobExecutionDFUEView()
        {
            return true;
        }

        public async void ShowJobExecutionEUHBCIView()
        {
            try
            {
                // Same execution view model and helper as the non-autostart DFUE path, with code
                // "1070"; the EBICS opener below uses "1071".
                await SelectAndAddViewModelIfNotExists<IJobExecutionViewModel>(vm => vm.InitFromModel("1070"),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowJobExecutionEUHBCIView()
        {
            return true;
        }

        public async void ShowJobExecutionEUEBICSView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IJobExecutionViewModel>(vm => vm.InitFromModel("1071"),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {

            }
        }

        public bool CanShowJobExecutionEUEBICSView()
        {
            return true;
        }

        public async void ShowProgramUpdateView()
        {
            // Uses Init() as well; there is no try/catch, so exceptions leave the async void
            // method.
            await SelectAndAddViewModelIfNotExists<IProgramUpdateViewModel>(vm => vm.Init(),
                null, string.Empty);
        }

        public bool CanShowProgramUpdateView()
        {
            return true;
        }

        public async void ShowBalanceOverviewView()
        {
            // Passes null where every other call passes an initializer lambda, so no
            // initialization is requested from here.
            await SelectAndAddViewModelIfNotExists<IBalanceOverviewViewModel>(null, null, string.Empty);
        }

        public bool CanShowBalanceOverviewView()
        {
            return true;
        }


        public async void ShowReleaseHbciFileView()
        {
            try
            {
                // The two release screens, HBCI here and EBICS VEU below, use separate view model
                // types with the same empty-code pattern.
                await SelectAndAddViewModelIfNotExists<IReleaseHbciFileViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowReleaseHbciFileView()
        {
            return true;
        }

        public async void ShowReleaseEbicsVEUFileView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IReleaseEbicsVEUFileViewModel>(vm => vm.InitFromModel(string.Empty),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowReleaseEbicsVEUFileView()
        {
            return true;
        }

        public async void ShowDataFinanceGroupView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IDataFinanceGroupViewModel>(vm => vm.InitFromModel(""),
                    null, string.Empty);
            }
            catch (DlgCreateException)
            {
                // ignored
            }
        }

        public bool CanShowDataFinanceGroupView()
        {
            return true;
        }

        public async void ShowOverviewElectronicalAccountStatementsView()
        {
            try
            {
                // Same empty-code pattern, with DlgCreateException discarded.
                await SelectAndAddViewModelIfNotExists<IOverviewElectronicalAccountStatementsViewModel>(vm => vm.InitFromModel(String.Empty),
                    null, String.Empty);
            }
            catch (DlgCreateException)
            {
                // ignored
            }
        }

        public bool CanShowOverviewElectronicalAccountStatementsView()
        {
            return true;
        }

        public async void ShowMassOrdersView()
        {
            // Opened as a dialog with an empty code and no try/catch around the await.
            await ShowDialog<IMassOrdersViewModel>(vm => vm.InitFromModel(String.Empty), null);
        }

        public bool CanShowMassOrdersView()
        {
            return true;
        }

        public async void ShowManagementReturnableSepaDebitsView()
        {
            try
            {
                await SelectAndAddViewModelIfNotExists<IManagementReturnableSepaDebitsViewModel>(vm => vm.InitFromModel(String.Empty),
                    null, String.Empty);
            }
            catch (DlgCreateException)
            {
                // ignored
            }
        }

        public bool CanShowManagementReturnableSepaDebitsView()
        {
            return true;
        }

        public async void ShowScheduledOrderManagementView()
        {
            try
            {
                // Scheduled-order management follows the same empty-code, empty-key pattern, with
                // the exception discarded.
                await SelectAndAddViewModelIfNotExists<IScheduledOrderManagementGridViewModel>(vm => vm.InitFromModel(String.Empty), null, string.Empty);
            }
            catch (DlgCreateException)
            {
            }
        }

        public bool CanShowScheduledOrderManagementView()
        {
            return true;
        }

        /// <summary>
        /// Not a menu action: it takes the transaction-volume main view model, the item collection
        /// and the current item, and has no Can guard.
        /// </summary>
        public async void ShowTransactionVolume(ITransactionVolumeMainBaseViewModel mainViewModel,
            ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels,
            ITransactionVolumeItemViewModel currentItemViewModel
        )
        {
            // The closure captures all three arguments and passes them to
            // ITransactionVolumeDetailsViewModel.Init as they are; with no try/catch, any
            // exception from the dialog helper leaves this async void method.
            await ShowDialog<ITransactionVolumeDetailsViewModel>(vm => vm.Init(mainViewModel, itemViewModels, currentItemViewModel), null);
        }

        public async Task<IPaymentOrderEditorViewModel> CreateNewPaymentEditorView(IPaymentOrder paymentOrder)
        {
            // Returns the view model the helper yields so the caller can keep working with the
            // editor. With no try/catch, a DlgCreateException reaches the awaiting caller through
            // the returned Task. The key "new" is also used by the request-to-pay editor below,
            // but the view model types differ.
            var viewModelItem = await SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm => vm.InitFromModel(paymentOrder), null, "new");
            return viewModelItem;
        }

        public async Task<IRequestToPayEditorViewModel> CreateNewRequestToPayEditorView(IRequestToPay requestToPay)
        {
            // Same pattern for request-to-pay editors: the closure carries the given requestToPay
            // into InitFromModel, and any exception surfaces through the returned Task.
            var viewModelItem = await SelectAndAddViewModelIfNotExists<IRequestToPayEditorViewModel>(vm => vm.InitFromModel(requestToPay), null, "new");
            return viewModelItem;
        }
    }
}
