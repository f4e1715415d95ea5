/*
 * Declares ICustomerAccount access through a four-part key of alias, blz, ktonr and iban. It
 * supports per-alias and batched per-alias listing, creation from an account number and blz or
 * from an IBAN, and a CanDelete check next to DeleteCustomerAccount.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface ICustomerAccountService : IService<ICustomerAccount>
    {
        ICustomerAccount GetByPK(string alias, int blz, long ktonr, string iban);
        IEnumerable<ICustomerAccount> GetAccountsByAlias(string alias, CancellationToken cancelToken = default(CancellationToken));
        IDictionary<string, IList<ICustomerAccount>> GetAccountsByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default(CancellationToken));
        ICustomerAccount GetNew(string alias, long ktoNr, int blz);
        /// <summary>
        /// Returns a pair of strings, not the int and long types that GetNew takes for blz and
        /// ktoNr.
        /// </summary>
        Tuple<string, string> GetKtoBlzFromIban(string iban);
        ICustomerAccount GetNewByIban(string alias, string iban);
        bool CanDelete(ICustomerAccount acc);
        void DeleteCustomerAccount(ICustomerAccount acc);
    }
}
