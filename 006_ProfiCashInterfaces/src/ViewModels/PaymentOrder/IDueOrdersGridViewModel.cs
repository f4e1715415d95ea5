using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Interface for the DueOrdersGridViewModel.
    /// </summary>
    public interface IDueOrdersGridViewModel : IBaseEditorViewModel<IPaymentOrderItemViewModel, IPaymentOrder>
    {
    }
}
