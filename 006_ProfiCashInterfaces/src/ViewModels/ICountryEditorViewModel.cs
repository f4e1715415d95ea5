using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CountryEditorViewModel.
    /// </summary>
    public interface ICountryEditorViewModel : IBaseEditorViewModel<ICountryItemViewModel, ICountry>
    {
    }
}
