using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataAcquisitionVrnwsViewModel.
    /// </summary>
    public interface IDataAcquisitionVrnwsViewModel : IDockingViewModel<IDataAcquisitionVrnws>
    {
    }
}
