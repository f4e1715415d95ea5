using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Shared contract for the order editor windows: docking, saving, loading and the edited
    /// payment order.
    /// </summary>
    public interface IBaseOrderManagementViewModel : IDockingViewModel, ISaveViewModel, ILoadDataViewModel, IViewModelItemBase<IPaymentOrder>
    {
        /// <summary>
        /// Schließt das Fenster, wenn der Pay-Order mit gleicher ID, wie das aktuelle Objekt gelöscht wird.
        /// </summary>
        /// <param name="LfdNr">Die ID des aktuellen Objekts</param>
        void CloseIfDeleted(long LfdNr);
    }
}
