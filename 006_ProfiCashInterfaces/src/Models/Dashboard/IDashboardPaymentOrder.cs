/*
 * Declares a cloneable dashboard row for a payment order, filled by InitFromPaymentOrder from an
 * IPaymentOrder. The get-only PaymentOrder property returns that order. Compared with the foreign
 * variant, it adds TxtSchl.
 */
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.Models.PaymentOrder;
using System;

namespace ProfiCash.Interfaces.Models.Dashboard
{
    public interface IDashboardPaymentOrder : IModel, ICloneable
    {
        string AAlias { get; set; }
        string EName { get; set; }
        string WKZ { get; set; }
        decimal Betrag { get; set; }
        DateTime faellig { get; set; }
        string TxtSchl { get; set; }
        DateTime DueDate { get; set; }
        string TypeAbbreviation { get; set; }

        IPaymentOrder PaymentOrder { get; }

        void InitFromPaymentOrder(IPaymentOrder paymentOrder);
    }
}
