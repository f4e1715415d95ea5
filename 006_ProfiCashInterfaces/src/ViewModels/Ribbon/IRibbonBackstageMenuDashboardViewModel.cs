/*
 * Dashboard backstage menu with commands to open the dashboard, applicant accounts and favourites,
 * a separate DashboardCommand, a read-only IsAZVLicensed flag and lockable controls.
 */
using System.Windows.Input;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageMenuDashboardViewModel : IDockingViewModel, IRibbonBackstageTabLockableControlCollection
    {
        bool IsAZVLicensed { get; }
        ICommand OpenDashboardCommand { get; }
        ICommand OpenApplicantAccountsCommand { get; }
        
        ICommand OpenFavoritesCommand { get; }
        ICommand DashboardCommand { get; }
    }
}
