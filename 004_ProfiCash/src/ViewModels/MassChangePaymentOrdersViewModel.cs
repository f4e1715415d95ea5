using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Dialog changing several payment orders at once (MassChangePaymentOrdersView). The main
    /// window opens it with InitFromModel(string.Empty) after the backend's pc12_check_upd_mwst
    /// allowed it; InitFromModel of the base prepares the backend connection.
    /// </summary>
    [IoCRegistration(typeof(IMassChangePaymentOrdersViewModel), IoCInstantiationType.PerRequest)]
    public class MassChangePaymentOrdersViewModel : BackendViewModel, IMassChangePaymentOrdersViewModel
    {
        public MassChangePaymentOrdersViewModel() : base(Captions.MassChangePaymentOrders_TITLE)
        {
        }
    }
}
