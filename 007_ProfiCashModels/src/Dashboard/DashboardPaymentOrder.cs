/*
 * Turns a due domestic payment order into a dashboard row. InitFromPaymentOrder copies the alias,
 * recipient name, currency, amount, due date and TxtSchl from the order and keeps a reference to
 * the order in PaymentOrder.
 */
using System;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Models.PaymentOrder;

namespace ProfiCash.Models.Dashboard
{
    /// <summary>
    /// Dashboard row for a due domestic payment order; the caller sets DueDate and
    /// TypeAbbreviation.
    /// </summary>
    public class DashboardPaymentOrder : Model, IDashboardPaymentOrder
    {
        public string AAlias { get; set; }
        public string EName { get; set; }
        public string WKZ { get; set; }
        public decimal Betrag { get; set; }
        public DateTime faellig { get; set; }
        public string TxtSchl { get; set; }
        public DateTime DueDate { get; set; }
        public string TypeAbbreviation { get; set; }

        public IPaymentOrder PaymentOrder { get; private set; }

        /// <summary>
        /// Unlike the foreign row, EName comes from the order itself (Empname). faellig holds the
        /// order's own date, separate from the DueDate the caller sets. A null order throws after
        /// PaymentOrder has been set.
        /// </summary>
        public void InitFromPaymentOrder(IPaymentOrder paymentOrder)
        {
            PaymentOrder = paymentOrder;
            AAlias = paymentOrder.AAlias;
            EName = paymentOrder.Empname;
            WKZ = paymentOrder.WKZ;
            Betrag = paymentOrder.Betrag;
            faellig = paymentOrder.faellig;
            TxtSchl = paymentOrder.TxtSchl;
        }
    }
}
