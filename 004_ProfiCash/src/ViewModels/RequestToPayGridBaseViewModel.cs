/*
 * Shared base for grids that list payment requests and delegate row actions to the main window and
 * the request service. A derived class assigns requestToPayService and registers GlobalItemChanged
 * with that service and the global change registry, and OnClosed removes both registrations.
 * GlobalItemChanged reloads the grid when a matching change arrives. GenerateCustomSummary
 * computes the grid's custom total and group sums through the Start, Calculate and Finalize steps,
 * keeping its running totals in the fields below. Delete screens the selection before the base
 * deletion runs, and the base deletion reaches the service through DeleteModel.
 */
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PropertyChangedBase = ProfiCash.ViewModels.Base.PropertyChangedBase;

namespace ProfiCash.ViewModels
{
    public class PrintDocumentItem : PropertyChangedBase
    {
        #region public fields

        public int Id { get; set; }
        public string Title { get; set; }
        public string TabId { get; set; }
        public string TabTitle { get; set; }
        public IDocument document;

        #endregion
    }

    public abstract class RequestToPayGridBaseViewModel : BaseEditorViewModel<IRequestToPayItemViewModel, IRequestToPay>
    {
        #region public fields

        /// <summary>
        /// Running sums for group summaries, kept apart from the total-summary sums so a group pass
        /// and a total pass never reset each other's values.
        /// </summary>
        protected decimal groupTransferSum;
        protected decimal groupDebitSum;

        protected decimal transferSum;
        protected decimal debitSum;
        protected ICommand generateCustomSummaryCommand;

        #endregion

        #region public services

        /// <summary>
        /// Not set here; the derived constructor assigns it, and OnClosed and DeleteModel rely on
        /// it being non-null.
        /// </summary>
        public IRequestToPayService requestToPayService;

        #endregion

        #region constructor

        public RequestToPayGridBaseViewModel(string displayName)
            : base(displayName)
        {
        }
        #endregion

        #region public methods
        public override void OnClosed()
        {
            // Removes the same handler the derived constructor added to both the service and the
            // registry, so a closed grid no longer reloads on change notifications.
            requestToPayService.RemoveNotifyListener(GlobalItemChanged);
            var registry = IoC.Get<IGlobalChangeNotifyRegistry>();
            registry.RemoveListener(GlobalItemChanged, nameof(IRequestToPay));

            base.OnClosed();
        }

        public override void New()
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            mainWindowViewModel?.ShowRequestToPayRequest();
        }

        /// <summary>
        /// Acts only when exactly one row is selected; multi-selection and empty selection do
        /// nothing. Without isEdit the request opens read-only.
        /// </summary>
        public void OpenRequestToPay(bool isEdit = false)
        {
            var mode = isEdit ? "edit" : "show";
            if (SelectedItemViewModels.Count != 1)
            {
                return;
            }
            // The editor gets a clone rather than the grid row's own model instance.
            var requestToPay = (IRequestToPay)SelectedItemViewModel.Model.Clone();

            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            // The mode string ("edit" or "show") goes to the main window with the initializer, and
            // IsRTPEnabled is set before InitFromModel runs.
            mainWindowViewModel?.SelectAndAddViewModelIfNotExists<IRequestToPayEditorViewModel>(vm =>
            {
                vm.IsRTPEnabled = isEdit;
                vm.InitFromModel(requestToPay);
            }, null, mode);
        }

        public async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            // Reloads on any change hinted as a payment request, or on a property name listed in
            // the notify-all constants.
            if (e.Hint == nameof(IRequestToPay) ||
                GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Any running load is aborted before a new one starts, so two loads do not fill
                // the grid at once.
                await AbortLoading();
                await LoadData();
            }
        }

        #endregion

        #region commands

        protected override void ExecutePrintCommand()
        {
            var gridService = ServiceContainer.GetService<IGridControlService>();
            // The print service hands over its grid link, which is wrapped in a one-element list
            // and given the print document title.
            gridService.PrintGrid(link =>
            {
                var list = new List<DevExpress.Xpf.Printing.TemplatedLink>
                        {
                            link
                        };

                return AddPrintTemplate(Captions.RTP_Print_Document_Title, list);
            });
        }

        public ICommand GenerateCustomSummaryCommand
        {
            get
            {
                // Created lazily on first access and then reused.
                return generateCustomSummaryCommand
                    ?? (generateCustomSummaryCommand = new DelegateCommand<CustomSummaryEventArgs>(x => GenerateCustomSummary(x)));
            }
        }

        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            var si = e.Item as GridSummaryItem;
            var rtpItem = e.Row as RequestToPayItemViewModel;
            // Summary items are told apart by their Tag: Start zeroes both sums, Calculate adds
            // each row's value to the transfer sum when the tag is "Transfer" and otherwise to the
            // debit sum, and Finalize reports the sum that matches the tag. For example, rows of
            // 10 and 5 in a "Transfer" item give a total of 15.
            if (e.IsTotalSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        debitSum = 0;
                        transferSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:
                        // Any tag other than "Transfer", including a missing item, adds to the
                        // debit sum.
                        if (Equals("Transfer", si?.Tag))
                            transferSum += (decimal)e.FieldValue;
                        else
                            debitSum += (decimal)e.FieldValue;
                        break;
                    case CustomSummaryProcess.Finalize:
                        // A tag that is neither "Transfer" nor "Debit" leaves TotalValue unset.
                        switch (si.Tag)
                        {
                            case "Transfer":

                                e.TotalValue = transferSum;
                                break;
                            case "Debit":
                                e.TotalValue = debitSum;
                                break;
                        }
                        break;
                }
            }
            else if (e.IsGroupSummary)
            {
                // Same scheme as the total summary, but on the group fields, so each group gets
                // its own sums.
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        groupTransferSum = 0;
                        groupDebitSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:
                        if (Equals("Transfer", si?.Tag))
                            groupTransferSum += (decimal)e.FieldValue;
                        else
                            groupDebitSum += (decimal)e.FieldValue;
                        break;
                    case CustomSummaryProcess.Finalize:
                        switch (si?.Tag)
                        {
                            case "Debit":
                                e.TotalValue = groupDebitSum;
                                break;
                            case "Transfer":
                                e.TotalValue = groupTransferSum;
                                break;
                        }
                        break;
                }
            }
        }

        public override void Delete()
        {
            var jobsService = IoC.Get<IJobsService>();

            // removeAmount counts rows dropped from the selection; statusAmount counts rows that
            // only trigger a warning.
            var removeAmount = 0;
            var statusAmount = 0;
            // Iterates over a copy, because matching rows are removed from SelectedItemViewModels
            // inside the loop.
            foreach (var item in SelectedItemViewModels.ToList())
            {
                // A JOBCREATED row leaves the selection only when its job is found. If no job
                // matches, the row stays selected and is deleted with the rest.
                if (RequestToPayStatus.JOBCREATED.ToString().Equals(item.Status))
                {
                    var job = jobsService.GetByPK(item.JobNr.GetValueOrDefault());
                    if (job != null)
                    {
                        ++removeAmount;
                        SelectedItemViewModels.Remove(item);
                    }
                }
                else if (RequestToPayStatus.SENT.ToString().Equals(item.Status) || item.Status.StartsWith("A"))
                {
                    ++statusAmount;
                }
            }

            // The message text switches between singular and plural wording; the plural form
            // includes the count.
            if (removeAmount > 0)
            {
                var message = removeAmount == 1
                    ? "Die Zahlungsanforderung mit Status JOBCREATED kann nicht gelöscht werden, da sie bereits als Job angelegt wurde!"
                    : $"{removeAmount} Zahlungsanforderungen mit Status JOBCREATED können nicht gelöscht werden, da sie bereits als Job angelegt wurden!";
                IoC.Get<IMainWindowViewModel>()
                    .ShowMessageBoxOk(message);
            }

            if (statusAmount > 0)
            {
                var message = statusAmount == 1
                    ? $"Die bereits gesendete oder akzeptierte Zahlungsanforderung sollte nicht gelöscht werden, da noch Statusänderungen dazu erwartet werden!"
                    : $"{statusAmount} bereits gesendete oder akzeptierte Zahlungsanforderungen sollten nicht gelöscht werden, da noch Statusänderungen dazu erwartet werden!";
                message += "\n\nTrotzdem löschen?";
                // Cancelling aborts the whole deletion, including rows that needed no warning.
                if (IoC.Get<IMainWindowViewModel>()
                        .ShowMessageBox(message, Captions.ApplicationName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) != MessageBoxResult.OK)
                {
                    return;
                }
            }

            // If every selected row was dropped as JOBCREATED, nothing is deleted.
            if (SelectedItemViewModels.Count > 0)
            {
                base.Delete();
            }
        }

        public override void DeleteModel(IRequestToPay model)
        {
            requestToPayService.Delete(model);
        }

        #endregion

        #region protected
        #endregion

        #region private Methods
        #endregion
    }
}
