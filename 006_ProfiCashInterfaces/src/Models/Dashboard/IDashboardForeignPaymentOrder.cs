/*
 * Declares a cloneable dashboard row for a foreign order. InitFromPaymentOrder fills it from an
 * IForeignOrders instance, and the get-only PaymentOrder property returns that instance.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.Dashboard
{
    public interface IDashboardForeignPaymentOrder : IModel, ICloneable
    {
        string AAlias { get; set; }
        string EName { get; set; }
        string WKZ { get; set; }
        decimal Betrag { get; set; }
        DateTime faellig { get; set; }
        DateTime DueDate { get; set; }
        string TypeAbbreviation { get; set; }

        IForeignOrders PaymentOrder { get; }

        void InitFromPaymentOrder(IForeignOrders paymentOrder);
    }
}
