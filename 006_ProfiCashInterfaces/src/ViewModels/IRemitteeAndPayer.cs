/*
 * Declares a draggable, change-notifying wrapper around a settable ICustomer with a read-only
 * HasAccounts flag.
 */
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRemitteeAndPayer : IPropertyChangedBase, IDragableItem
{
    ICustomer Customer { get; set; }
    bool HasAccounts { get; }
}
