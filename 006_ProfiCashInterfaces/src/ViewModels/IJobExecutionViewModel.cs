/*
 * Contract for a docked, data-loading backend view that runs dashboard actions for a job.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IJobExecutionViewModel : IBackendViewModel, IDockingViewModel, ILoadDataViewModel
    {
        void ExecuteDashboardAction(int jobNr);
    }
}
