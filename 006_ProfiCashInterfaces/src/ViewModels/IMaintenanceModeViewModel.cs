/*
 * Contract for a docked maintenance-mode view set up from its model.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IMaintenanceModeViewModel : IDockingViewModel
    {
        void InitFromModel(string t = "");
    }
}
