/*
 * Turns a due foreign payment order into a dashboard row. InitFromPaymentOrder copies the alias,
 * currency, amount and due date from the order and keeps a reference to the order in PaymentOrder.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;

namespace ProfiCash.Models.Dashboard
{
    /// <summary>
    /// Dashboard row for a due foreign payment order; the caller sets EName from the recipient
    /// and TypeAbbreviation.
    /// </summary>
    public class DashboardForeignPaymentOrder : Model, IDashboardForeignPaymentOrder
    {
        public string AAlias { get; set; }
        public string EName { get; set; }
        public string WKZ { get; set; }
        public decimal Betrag { get; set; }
        public DateTime faellig { get; set; }
        public DateTime DueDate { get; set; }
        public string TypeAbbreviation { get; set; }

        public IForeignOrders PaymentOrder { get; private set; }

        /// <summary>
        /// DueDate is not set here and keeps its default until the caller assigns it. A null order
        /// throws at the first field read, after PaymentOrder has already been set to null.
        /// </summary>
        public void InitFromPaymentOrder(IForeignOrders paymentOrder)
        {
            PaymentOrder = paymentOrder;
            AAlias = paymentOrder.AufAbsId;
            WKZ = paymentOrder.AufWkz;
            Betrag = paymentOrder.AufBetr;
            faellig = paymentOrder.AufFaell;
        }
    }
}
