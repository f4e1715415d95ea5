using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CurrencyEditorViewModel.
    /// </summary>
    public interface ICurrencyEditorViewModel : IBaseEditorViewModel<ICurrencyItemViewModel, ICurrency>
    {
    }
}
