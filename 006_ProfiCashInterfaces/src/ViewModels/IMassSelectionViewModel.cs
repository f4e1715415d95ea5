/*
 * Docked backend mass-selection view, set up from a string, whose OK command callers can trigger.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IMassSelectionViewModel : IBackendViewModel, IDockingViewModel
    {
        void InitFromDocD115DatPtr(string t);

        void TriggerOkCommand();
    }
}
