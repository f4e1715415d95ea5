using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the BankEditorViewModel.
    /// </summary>
    public interface IBankEditorViewModel : IBaseEditorViewModel<IBankItemViewModel, IBank>
    {
    }
}
