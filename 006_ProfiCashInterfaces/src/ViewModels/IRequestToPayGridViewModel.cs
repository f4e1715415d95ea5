using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the RequestToPayGridViewModel.
    /// </summary>
    public interface IRequestToPayGridViewModel : IBaseEditorViewModel<IRequestToPayItemViewModel, IRequestToPay>
    {
    }
}
