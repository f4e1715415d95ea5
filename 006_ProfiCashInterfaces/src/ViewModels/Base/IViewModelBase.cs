namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Base of all view models (ProfiCash.ViewModels.Base.ViewModelBase); a row of the grid
    /// services is handed over as one.
    /// </summary>
    public interface IViewModelBase : IPropertyChangedBase
    {
    }
}
