using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the RequestToPayHistoryGridViewModel.
    /// </summary>
    public interface IRequestToPayHistoryGridViewModel : IBaseEditorViewModel<IRequestToPayItemViewModel, IRequestToPay>
    {
    }
}
