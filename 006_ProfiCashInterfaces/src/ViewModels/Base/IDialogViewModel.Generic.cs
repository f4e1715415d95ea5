namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Dialog that edits one model of type T.
    /// </summary>
    public interface IDialogViewModel<T> : IDialogViewModel
    {
        void InitFromModel(T model);
    }
}
