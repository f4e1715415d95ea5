/*
 * Base grid view model for request-to-pay requests that reloads its data when a matching global
 * change notification arrives, prints the grid under a titled template and deletes requests
 * through the request service. Listeners are detached on close, so requestToPayRequestService must
 * already be set by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.Windows.Threading;
using ProfiCash.Interfaces.Common;
using DevExpress.Xpf.Bars;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using ProfiCash.Interfaces.Behaviors;
using DevExpress.Xpf.Docking;
using System.Windows.Controls;
using ProfiCash.Models;

namespace ProfiCash.ViewModels
{
    public abstract class RequestToPayRequestGridBaseViewModel: BaseEditorViewModel<IRequestToPayRequestItemViewModel, IRequestToPayRequest>
    #region Sums
    {
        protected decimal groupTransferSum = 0;
        protected decimal groupDebitSum = 0;
        protected decimal transferSum = 0;
        protected decimal debitSum = 0;
        #endregion
        public IRequestToPayRequestService requestToPayRequestService;
        public RequestToPayRequestGridBaseViewModel(string displayName) : base(displayName)
        {
        }
        public override void OnClosed()
        {
            // Both subscriptions are removed so a closed view stops reacting to changes.
            requestToPayRequestService.RemoveNotifyListener(GlobalItemChanged);
            var notifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            notifyRegistry.RemoveListener(GlobalItemChanged, "IRequestToPay", "");
            base.OnClosed();
        }
        public async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            // A reload runs either for the "IRequestToPay" hint or for any property name in the
            // notify-all set.
            if (e.Hint == "IRequestToPay" || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Any running load is aborted first, so two loads do not overlap.
                await AbortLoading();
                await LoadData();
            }
        }
        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>().PrintGrid((link) =>
            {
                var links = new List<TemplatedLink>() { link };

                // The grid's single print link is wrapped in a list and given the request-to-pay
                // document title.
                return AddPrintTemplate(Captions.RTP_Print_Document_Title, links);
            });
        }
        public override void DeleteModel(IRequestToPayRequest model)
        {
            requestToPayRequestService.Delete(model);
        }
    }
}
