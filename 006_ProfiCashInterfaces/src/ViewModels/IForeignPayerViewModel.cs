using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Docked view of the foreign payers.
    /// </summary>
    public interface IForeignPayerViewModel : IDockingViewModel
    {
    }
}
