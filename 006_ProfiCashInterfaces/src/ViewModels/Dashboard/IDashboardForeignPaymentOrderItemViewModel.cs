/*
 * Dashboard row over an IDashboardForeignPaymentOrder. Betrag, faellig and DueDate are nullable,
 * so a missing amount or date is null rather than zero or DateTime.MinValue. PaymentOrder is
 * get-only and exposes the IForeignOrders entry.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.ViewModels.Base;
using System;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDashboardForeignPaymentOrderItemViewModel : IBaseItemViewModel<IDashboardForeignPaymentOrder>
    {
        #region Properties
        string AAlias { get; set; }
        string EName { get; set; }
        string WKZ { get; set; }
        decimal? Betrag { get; set; }
        DateTime? faellig { get; set; }
        DateTime? DueDate { get; set; }
        string TypeAbbreviation { get; set; }

        #endregion

        #region Getter
        IForeignOrders PaymentOrder { get; }
        #endregion

    }
}
