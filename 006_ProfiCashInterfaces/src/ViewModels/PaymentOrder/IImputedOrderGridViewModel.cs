using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Interface for the ImputedOrderGridViewModel.
    /// </summary>
    public interface IImputedOrderGridViewModel : IBaseEditorViewModel<IPaymentOrderItemViewModel, IPaymentOrder>
    {
    }
}
