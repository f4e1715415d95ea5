using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Dialog that changes several payment orders at once.
    /// </summary>
    public interface IMassChangePaymentOrdersViewModel : IBackendViewModel
    {
    }
}
