/*
 * Declares ICustomer access keyed by alias. It covers creation, deletion with three bool switches
 * and a CanDelete check. It also offers a batched id-to-name lookup and starts-with and contains
 * searches on Alias or Name.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface ICustomerService : IService<ICustomer>
    {
        ICustomer GetByPK(string alias);
        ICustomer GetNew(string alias);
        /// <summary>
        /// dc, da and dp are three independent bool arguments passed with the customer; the
        /// implementation decides what each one controls.
        /// </summary>
        void DeleteCustomer(ICustomer c, bool dc, bool da, bool dp);
        bool CanDelete(string alias);
        /// <summary>
        /// Returns a string-to-string dictionary for the given ids, with an optional cancellation
        /// token.
        /// </summary>
        IDictionary<string, string> GetCustomerNames(IEnumerable<string> customerIds, CancellationToken cancelToken = default(CancellationToken));
        IEnumerable<ICustomer> GetCustomersStartingWith(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken));
        IEnumerable<ICustomer> GetCustomersContaining(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken));
        ICustomer GetFirstByAliasAndName(string alias, string name);
    }
}
