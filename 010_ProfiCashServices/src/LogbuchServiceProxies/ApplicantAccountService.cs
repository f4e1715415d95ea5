/*
 * Wraps the service for applicant accounts behind the same IApplicantAccountService interface and
 * adds message writing to its save and delete operations. The constructor builds one inner service
 * from the balance service. Every other member hands its arguments to that inner service
 * unchanged. Lookups, listings, event wiring and listener registration add nothing of their own,
 * so their results, exceptions and cancellation behaviour come from the inner service. Update and
 * Delete build message texts from the account and pass the real call as a delegate to
 * LogbuchHelper.InvokeFuncAndWriteMsgIfOk, returning its boolean result.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.LogbuchServiceProxies
{
    [IoCRegistration(typeof(IApplicantAccountService))]
    public class ApplicantAccountService : IApplicantAccountService
    {
        /// <summary>
        /// The wrapped service that does the real work. It is set once in the constructor and never
        /// replaced, so every call on this proxy reaches the same inner instance.
        /// </summary>
        private IApplicantAccountService original;

        #region constructor

        /// <summary>
        /// Creates the inner service with new instead of receiving it, so each proxy owns a private
        /// instance, and the balance service goes straight to it. Nothing is checked here, so a
        /// null balanceService reaches the inner constructor unchanged.
        /// </summary>
        public ApplicantAccountService(IBalanceService balanceService)
        {
            this.original = new ProfiCash.Services.ApplicantAccountService(balanceService);
        }

        #endregion constructor

        #region ctor-based delegation methods

        /// <summary>
        /// This lookup and the ones after it forward their arguments and return the inner result as
        /// is, without checks. A null or unknown IBAN, number or alias therefore behaves exactly as
        /// the inner service decides.
        /// </summary>
        public IApplicantAccount GetAccountByIban(string iban)
        {
            return this.original.GetAccountByIban(iban);
        }

        public IApplicantAccount GetAccountByKtoNr(long ktoNr)
        {
            return this.original.GetAccountByKtoNr(ktoNr);
        }

        public IEnumerable<IApplicantAccount> GetAll4AccountList(CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetAll4AccountList(cancelToken);
        }

        /// <summary>
        /// When the caller gives no currency code, EUR is used, and that value is forwarded as an
        /// explicit argument.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetAll4PaymentOrders(string wkz = "EUR")
        {
            return this.original.GetAll4PaymentOrders(wkz);
        }

        public IEnumerable<string> GetAllAlias()
        {
            return this.original.GetAllAlias();
        }

        public IEnumerable<string> GetAllCategories()
        {
            return this.original.GetAllCategories();
        }

        public IApplicantAccount GetByAlias(string alias)
        {
            return this.original.GetByAlias(alias);
        }

        public IEnumerable<IApplicantAccount> GetByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetByAliases(aliases, cancelToken);
        }

        public IEnumerable<IApplicantAccount> GetByCategory(string category)
        {
            return this.original.GetByCategory(category);
        }

        public IEnumerable<IApplicantAccount> GetByKtoArt(string KtoArt, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetByKtoArt(KtoArt, cancelToken);
        }

        public IApplicantAccount GetByPK(string alias)
        {
            return this.original.GetByPK(alias);
        }

        public IApplicantAccount GetNew(string alias, long ktoNr, int blz)
        {
            return this.original.GetNew(alias, ktoNr, blz);
        }

        public IApplicantAccount GetNullObject(string text)
        {
            return this.original.GetNullObject(text);
        }

        #endregion ctor-based delegation methods

        #region IService delegation methods

        /// <summary>
        /// Handlers are attached to and removed from the inner service's event, so they run
        /// whenever the inner service raises it. Removal only takes effect for a delegate equal to
        /// one that was added.
        /// </summary>
        public event EventHandler ContextChanged
        {
            add { this.original.ContextChanged += value; }
            remove { this.original.ContextChanged -= value; }
        }

        public void AddNotifyListener(ChangeHandler handler, string identity = "")
        {
            this.original.AddNotifyListener(handler, identity);
        }

        public IApplicantAccount Create()
        {
            return this.original.Create();
        }

        public IApplicantAccount FromCursor(ICursor cursor)
        {
            return this.original.FromCursor(cursor);
        }

        public IEnumerable<IApplicantAccount> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetAll(cancelToken);
        }

        public void RemoveNotifyListener(ChangeHandler handler, string identity = "")
        {
            this.original.RemoveNotifyListener(handler, identity);
        }

        #endregion IService delegation methods

        #region IService logger methods

        /// <summary>
        /// The interpolated text is built before the helper is called, so Alias and IBAN are read
        /// from the account before saving. A null data throws here, and the inner Update is never
        /// reached. The save sits inside a lambda, so the helper controls when it is invoked. The
        /// second text is null.
        /// </summary>
        public bool Update(IApplicantAccount data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Update(data),
                $"Auftraggeberkonto '{data.Alias}' gespeichert. IBAN '{data.IBAN}'",
                null
            );
        }

        /// <summary>
        /// Follows the same pattern as Update with the delete wording. The texts come from the
        /// object passed in, read before the inner Delete runs.
        /// </summary>
        public bool Delete(IApplicantAccount data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Delete(data),
                $"Auftraggeberkonto '{data.Alias}' gelöscht. IBAN '{data.IBAN}'",
                null
            );
        }

        #endregion IService logger methods


    }
} // namespace ProfiCash.Services.LogbuchServiceProxies
