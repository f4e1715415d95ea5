/*
 * Declares a docked status panel updated from a DOC_INFO value, with a settable IsCloseable flag.
 */
using ProfiCash.Common.Datatypes;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IStatusInfoViewModel : IDockingViewModel
{
    bool IsCloseable { get; set; }
    void Update(DOC_INFO info);
}
