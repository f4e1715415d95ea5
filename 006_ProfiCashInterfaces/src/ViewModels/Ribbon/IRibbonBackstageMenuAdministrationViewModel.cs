/*
 * Administration backstage menu exposing four commands for company management, data acquisition,
 * and company deletion and reorganisation, together with its lockable controls.
 */
using System.Windows.Input;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageMenuAdministrationViewModel : IDockingViewModel, IRibbonBackstageTabLockableControlCollection
    {
        ICommand CompanyManagementCommand { get; }
        ICommand DataAcquisitionVrnwsCommand { get; }
        ICommand DeleteCompanyCommand { get; }
        ICommand ReorgCompanyCommand { get; }
    }
}
