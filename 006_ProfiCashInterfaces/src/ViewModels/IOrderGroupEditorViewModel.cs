using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the OrderGroupEditorViewModel.
    /// </summary>
    public interface IOrderGroupEditorViewModel : IBaseEditorViewModel<IOrderGroupItemViewModel, IOrderGroup>
    {
    }
}
