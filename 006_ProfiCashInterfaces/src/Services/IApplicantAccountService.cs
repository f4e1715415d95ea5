/*
 * Declares lookups for IApplicantAccount records on top of IService<IApplicantAccount>. Records
 * can be fetched by alias, category, KtoArt, account number or IBAN. The interface also offers
 * GetNew and GetNullObject factories and filtered lists for payment orders and the account list.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IApplicantAccountService : IService<IApplicantAccount>
    {
        IApplicantAccount GetByPK(string alias);
        IEnumerable<string> GetAllCategories();
        IEnumerable<string> GetAllAlias();
        IEnumerable<IApplicantAccount> GetByCategory(string category);
        IApplicantAccount GetByAlias(string alias);
        /// <summary>
        /// A token left at default(CancellationToken) can never be cancelled, so such a call always
        /// runs to the end.
        /// </summary>
        IEnumerable<IApplicantAccount> GetByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default(CancellationToken));
        IEnumerable<IApplicantAccount> GetByKtoArt(string KtoArt, CancellationToken cancelToken = default(CancellationToken));
        IApplicantAccount GetNullObject(string text);
        IApplicantAccount GetNew(string alias, long ktoNr, int blz);
        /// <summary>
        /// wkz is "EUR" when the caller passes no argument.
        /// </summary>
        IEnumerable<IApplicantAccount> GetAll4PaymentOrders(string wkz = "EUR");
        IEnumerable<IApplicantAccount> GetAll4AccountList(CancellationToken cancelToken = default(CancellationToken));

        IApplicantAccount GetAccountByKtoNr(long ktoNr);
        IApplicantAccount GetAccountByIban(string iban);
    }
}
