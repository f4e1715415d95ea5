/*
 * Backstage tab typed by a class T that must be both a dialog view model and a lockable-control
 * collection; T is exposed through the read-only ViewModel.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageTabViewModel<T> : IRibbonBackstageTabLockableControlCollection, IRibbonBackstageTabViewModel
    where T : class, IDialogViewModel, IRibbonBackstageTabLockableControlCollection
    {
        T ViewModel { get; }

        void CreateAndInitViewModel();

    }
}
