using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ForeignOrderGroupViewModel.
    /// </summary>
    public interface IForeignOrderGroupViewModel : IBaseEditorViewModel<IForeignOrderGroupItemViewModel, IForeignOrderGroup>
    {
    }
}
