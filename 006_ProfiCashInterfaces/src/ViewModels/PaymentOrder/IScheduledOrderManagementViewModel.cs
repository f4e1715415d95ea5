/*
 * Order management view model that also exposes a settable IDbContext and an AbortSave flag.
 */
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    public interface IScheduledOrderManagementViewModel : IBaseOrderManagementViewModel
    {
        IDbContext DbContext { get; set; }
        bool AbortSave { get; set; }
    }
}
