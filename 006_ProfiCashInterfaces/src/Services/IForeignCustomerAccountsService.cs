/*
 * Service for foreign customer accounts. It looks up an account by banid and banlfdnr and lists
 * accounts by alias with optional cancellation. GetNew builds an account from an alias, account
 * number and blz, and GetNewByIban builds one from an alias and IBAN. CanDelete checks sit beside
 * a separate DeleteCustomerAccount.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IForeignCustomerAccountsService : IService<IForeignCustomerAccounts>
    {
        IForeignCustomerAccounts GetByPK(string banid, int banlfdnr);
        IForeignCustomerAccounts GetByCategory();
        IEnumerable<IForeignCustomerAccounts> GetAccountsByAlias(string alias, CancellationToken cancelToken = default);
        IForeignCustomerAccounts GetNew(string alias, int ktoNr, int blz);
        IForeignCustomerAccounts GetNewByIban(string alias, string iban);
        bool CanDelete(IForeignCustomerAccounts acc);
        /// <summary>
        /// This overload checks by key fields instead of an account object. ktonr is a long here
        /// but an int in GetNew.
        /// </summary>
        bool CanDelete(string alias, int blz, long ktonr, string iban);
        void DeleteCustomerAccount(IForeignCustomerAccounts acc);
    }
}
