namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Non-generic base of the docked list editors.
    /// </summary>
    public interface IBaseEditorViewModel : IDockingViewModel
    {
    }
}
