using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ExchangeRateEditorViewModel.
    /// </summary>
    public interface IExchangeRateEditorViewModel : IBaseEditorViewModel<IExchangeRateItemViewModel, IExchangeRate>
    {
    }
}
