using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonBackstageMenuBackupViewModel.
    /// </summary>
    public interface IRibbonBackstageMenuBackupViewModel : IDockingViewModel, IRibbonBackstageTabLockableControlCollection
    {
    }
}
