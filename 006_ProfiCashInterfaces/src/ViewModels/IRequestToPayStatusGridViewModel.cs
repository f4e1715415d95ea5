/*
 * Declares a docked, data-loading request-to-pay status grid with an Init call.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRequestToPayStatusGridViewModel: IDockingViewModel, ILoadDataViewModel
{
    void Init();
}
