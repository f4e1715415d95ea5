using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;

namespace ProfiCash.Models.PaymentOrder
{
    /// <summary>
    /// A customer, one of its accounts and the position of that account within a mass order.
    /// </summary>
    public class MassOrderCustomerAccount : Model, IMassOrderCustomerAccount
    {
        public ICustomer Customer { get; set; }
        public ICustomerAccount CustomerAccount { get; set; }
        public IPosition Position { get; set; }
    }
}
