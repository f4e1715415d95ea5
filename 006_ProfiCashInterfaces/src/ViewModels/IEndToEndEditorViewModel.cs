using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the EndToEndEditorViewModel.
    /// </summary>
    public interface IEndToEndEditorViewModel : IBaseEditorViewModel<IPurposeItemViewModel, IPurpose>
    {
    }
}
