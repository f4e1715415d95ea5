/*
 * A draggable payer that raises property-change notifications and holds one settable
 * IForeignCustomer.
 */
using System.ComponentModel;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IForeignPayer : IPropertyChangedBase, INotifyPropertyChanged, IDragableItem
    {
        IForeignCustomer Customer { get; set; }
    }
}
