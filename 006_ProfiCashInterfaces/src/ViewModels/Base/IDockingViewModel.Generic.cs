namespace ProfiCash.Interfaces.ViewModels.Base
{
    using ProfiCash.Interfaces.Models.Base;

    /// <summary>
    /// Docked view model bound to a single model of type T.
    /// </summary>
    public interface IDockingViewModel<T> : IDockingViewModel, IViewModelItemBase<T> where T : IModel
    {
    }
}
