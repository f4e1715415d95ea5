/*
 * Contract for a docked backend view of one manual entry, with a read-only Betrag and a StartSaldo
 * that can be changed and saved.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IManualAccountEntryViewModel : IBackendViewModel, IDockingViewModel
    {
        decimal StartSaldo
        {
            get;
            set;
        }

        decimal Betrag
        {
            get;
        }

        /// <summary>
        /// Lets callers decide whether SaveStartSaldo is needed.
        /// </summary>
        bool StartSaldoHasChanged
        {
            get;
        }

        int SaveStartSaldo();
    }
}
