/*
 * Customer picker built on the base editor over ICustomerItemViewModel and ICustomer, with a
 * settable IsForDebit flag and a read-only SelectedCustomerList of IMassOrderCustomerAccount
 * entries.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    public interface IMassOrderCustomerSelectionViewModel : IBaseEditorViewModel<ICustomerItemViewModel, ICustomer>
    {
        bool                                 IsForDebit                        { get; set; }
        IList<IMassOrderCustomerAccount>     SelectedCustomerList              { get; }
    }
}
