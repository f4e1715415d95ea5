/*
 * Service for foreign customers: lookup by empid, a listing of all customers, deletion, and a
 * CanDelete check by alias. A cancellable batch call maps a set of customer ids to names in one
 * dictionary.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IForeignCustomerService : IService<IForeignCustomer>
    {
        IForeignCustomer GetByPK(string empid);
        IEnumerable<IForeignCustomer> GetCustomers();
        void DeleteCustomer(IForeignCustomer c);
        bool CanDelete(string alias);
        IDictionary<string, string> GetCustomerNames(IEnumerable<string> customerIds, CancellationToken cancelToken = default);
    }
}
