/*
 * Contract for a docked list of manual account entries with an editable StartSaldo that may be
 * hidden.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common;
    using ProfiCash.Common.Datatypes;
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IManualAccountEntriesViewModel : IDockingViewModel
    {
        void InitFromModel(string t = "");

        decimal StartSaldo
        {
            get;
            set;
        }

        bool ShowStartSaldo
        {
            get;
        }

        /// <summary>
        /// Hook to call after StartSaldo has changed.
        /// </summary>
        void OnStartSaldoChanged();
    }
}
