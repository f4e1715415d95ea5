using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Interface for the PaymentOrderGridViewModel.
    /// </summary>
    public interface IPaymentOrderGridViewModel : IBaseEditorViewModel<IPaymentOrderItemViewModel, IPaymentOrder>
    {
    }
}
