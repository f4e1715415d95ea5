using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonBackstageMenuApplicationInfoViewModel.
    /// </summary>
    public interface IRibbonBackstageMenuApplicationInfoViewModel : IDockingViewModel, IRibbonBackstageTabLockableControlCollection
    {
    }
}
