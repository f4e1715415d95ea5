/*
 * Shows the transaction volume items of the selected account and period in a grid, building on the
 * shared transaction volume base view. The constructor turns off the start/end balance footer for
 * printing, sets the print title and subscribes to change notifications from the service. A
 * notification whose property name is in GlobalConstants.S_NOTIFY_ALL cancels any running load and
 * starts a new one. LoadData filters items on a worker task, sorts them by BuDat and replaces
 * ItemViewModels in one step. OnClosed removes the subscription.
 */
namespace ProfiCash.ViewModels.TransactionVolume
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Caliburn.Micro;
    using DevExpress.Xpf.Core;

    using ProfiCash.Common;
    using ProfiCash.Common.Attributes;
    using ProfiCash.Common.Collections;
    using ProfiCash.Common.Resources;
    using ProfiCash.Helpers;
    using ProfiCash.Interfaces;
    using ProfiCash.Interfaces.Models.TransactionVolume;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.TransactionVolume;
    using ProfiCash.Interfaces.ViewModels;
    using ProfiCash.Interfaces.ViewModels.TransactionVolume;
    using ProfiCash.ViewModels.Base;

    /// <summary>
    /// Each resolve of IReservationPositionViewModel creates a separate instance, so each open view
    /// has its own subscription and item list.
    /// </summary>
    [IoCRegistration(typeof(IReservationPositionViewModel), IoCInstantiationType.NewInstance)]
    public class ReservationPositionViewModel : TransactionVolumeBaseViewModel, IReservationPositionViewModel
    {
        public ReservationPositionViewModel(IReservationPositionService service)
            : base(Captions.Vmk_View_Caption, service)
        {
            this.PrintDocumentStartEndSaldo = false;
            this.PrintDocumentTitle = Captions.Vmk_Print_DocumentTitle;

            // The listener is registered with an empty key; OnClosed removes it with the same
            // handler and key, and the two calls must stay paired so a closed view stops receiving
            // notifications.
            transactionVolumeService.AddNotifyListener(this.GridDataChanged, "");
        }

        async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only property names listed in S_NOTIFY_ALL cause a reload; other notifications are
            // ignored.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // The running load is aborted first so that its results cannot be applied after
                // those of the new load.
                await this.AbortLoading();
                await this.LoadData();
            }
        }

        public override void OnClosed()
        {
            transactionVolumeService.RemoveNotifyListener(this.GridDataChanged, "");
            base.OnClosed();
        }

        ITransactionVolumeItemViewModel ConvertMethod(ITransactionVolume model)
        {
            // A new item view model is resolved per model and filled from it; HasSubItems is
            // forced to false because this grid shows flat rows.
            var itemViewModel = IoC.Get<ITransactionVolumeItemViewModel>();
            itemViewModel.InitFromModel(model);
            itemViewModel.HasSubItems = false;
            return itemViewModel;
        }

        public override async Task LoadData()
        {
            // Init sets isInitialized only after InitializeHeader has selected the first account,
            // so the load that account selection triggers returns here. Loads are also skipped
            // after the view is destroyed.
            if (!isInitialized || IsDestroyed)
            {
                return;
            }

            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var tempItems = new List<ITransactionVolumeItemViewModel>();

                if (this.Account != null)
                {
                    await Task.Run(() =>
                    {
                        // Filtering runs off the UI thread. The flag argument is true only when
                        // the configuration value UMS_OHNE_BEZEICHNER in section INI equals 1. The
                        // result is ordered ascending by BuDat.
                        tempItems =
                        transactionVolumeService.FilterBu(
                            this.Account.Alias,
                            this.PeriodSelectionViewModel.StartDate,
                            this.PeriodSelectionViewModel.EndDate,
                            IoC.Get<IConfigurationService>().GetValue<int>("UMS_OHNE_BEZEICHNER", "INI") == 1,
                            ConvertMethod,
                            tks.Token)
                        .OrderBy(x => x.BuDat).ToList();

                        // A cancellation that arrives after filtering throws here, so a stale
                        // result is never applied.
                        tks.Token.ThrowIfCancellationRequested();
                    }, tks.Token);
                }

                // When Account is null, tempItems stays empty and the grid is cleared.
                this.ItemViewModels.Clear();
                this.ItemViewModels.AddRange(tempItems);
            });
        }

        protected override bool CanExecutePrintCommand()
        {
            // Printing is offered only when the grid has at least one row.
            return this.ItemViewModels.Count > 0;
        }
    }
}
