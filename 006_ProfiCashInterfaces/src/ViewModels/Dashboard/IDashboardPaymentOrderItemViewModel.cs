/*
 * Dashboard row over an IDashboardPaymentOrder through IBaseItemViewModel, holding display fields,
 * a read-only Typ and the underlying IPaymentOrder.
 */
using System;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDashboardPaymentOrderItemViewModel : IBaseItemViewModel<IDashboardPaymentOrder>
    {
        string AAlias { get; set; }
        string EName { get; set; }
        string WKZ { get; set; }
        Decimal? Betrag { get; set; }
        DateTime? faellig { get; set; }

        string TxtSchl { get; set; }
        string Typ { get; }

        /// <summary>
        /// DueDate and TypeAbbreviation are set separately from faellig and Typ; nothing in this
        /// contract ties the pairs together.
        /// </summary>
        DateTime? DueDate { get; set; }
        string TypeAbbreviation { get; set; }
        IPaymentOrder PaymentOrder { get; }
    }
}
