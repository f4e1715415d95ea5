/*
 * Combines IBackendViewModel and IDropable for an international payment order view, adding
 * CloseIfDeleted, which takes a long LfdNr.
 */
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
namespace ProfiCash.Interfaces.ViewModels
{
    public interface IInternationalPaymentOrderViewModel : IBackendViewModel, IDropable
    {
        void CloseIfDeleted(long LfdNr);
    }
}
