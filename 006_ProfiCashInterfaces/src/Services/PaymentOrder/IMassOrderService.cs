/*
 * Returns the customer accounts for mass orders. The forDebit flag selects debit or the other
 * side, and cancellation is optional.
 */
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services.PaymentOrder
{
    public interface IMassOrderService : IService
    {
        IEnumerable<IMassOrderCustomerAccount> GetMassOrderCustomerAccounts(bool forDebit, CancellationToken cancelToken = default);
    }
}
