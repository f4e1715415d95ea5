/*
 * Contract for a disposable modal login dialog that can create a new Firma, suggest the next free
 * Firma number, check whether one exists and be cancelled.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using System;
    using System.Threading.Tasks;

    using ProfiCash.Interfaces.ViewModels.Base;

    public interface ILoginViewModel : IBackendModalDialogViewModel, IDisposable
    {
        /// <summary>
        /// Returns a Task, so callers await it before relying on the new Firma.
        /// </summary>
        Task NeueFirmaAnlegen(string firmenNummer, string firmenName, string pwd, string pwdWdh, string anwender);

        bool IsNeuanlageErforderlich
        {
            get;
        }

        string GetNaechsteFreieFirmennummer();

        void Cancel();

        /// <summary>
        /// Checks if a Firma exists.
        /// </summary>
        bool FirmaExists(string firmenNummer);
    }
}
