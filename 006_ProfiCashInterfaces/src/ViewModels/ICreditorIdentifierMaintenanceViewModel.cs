using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CreditorIdentifierMaintenanceViewModel.
    /// </summary>
    public interface ICreditorIdentifierMaintenanceViewModel : IBackendViewModel
    {
    }
}
