/*
 * Declares a docked program update view with Init and a startup update check.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IProgramUpdateViewModel : IDockingViewModel
{
    void Init();
    void StartupUpdateCheck();
}
