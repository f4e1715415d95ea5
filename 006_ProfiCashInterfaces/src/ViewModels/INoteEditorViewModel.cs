using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the NoteEditorViewModel.
    /// </summary>
    public interface INoteEditorViewModel : IBaseEditorViewModel<INoteItemViewModel, INote>
    {
    }
}
