/*
 * Dockable view model that is set up from a single transaction through Init.
 */
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface IManualAccountEntriesMatchingViewModel : IDockingViewModel
    {
        void Init(ITransactionVolume transaction);
    }
}
