using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataTransferViewModel, the data transfer (DFUE) screen; while it is
    /// shown, the other views are disabled.
    /// </summary>
    public interface IDataTransferViewModel : IBackendViewModel
    {
    }
}
