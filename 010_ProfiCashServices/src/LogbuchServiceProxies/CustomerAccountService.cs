/*
 * Wraps the customer account service behind ICustomerAccountService and writes messages when
 * accounts are saved or deleted. The constructor passes its three services to a new inner
 * instance, and most members simply forward to it. Update and Delete hand the inner call as a
 * lambda to LogbuchHelper.InvokeFuncAndWriteMsgIfOk, together with a text built from account
 * number, IBAN and alias. DeleteCustomerAccount instead writes its message directly before
 * deleting, so the two delete paths differ in ordering.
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
using ProfiCash.Interfaces.Services.PaymentOrder;

namespace ProfiCash.Services.LogbuchServiceProxies
{
    [IoCRegistration(typeof(ICustomerAccountService))]
    public class CustomerAccountService : ICustomerAccountService
    {
        /// <summary>
        /// The inner service. It is assigned only in the constructor and is used by every member.
        /// </summary>
        private ICustomerAccountService original;

        #region constructor

        /// <summary>
        /// The position, payment order and imputed order services are passed on in the same order
        /// to a newly created inner service that only this proxy holds.
        /// </summary>
        public CustomerAccountService(IPositionService positionService,
            IPaymentOrderService paymentOrderService,
            IImputedOrderService imputedOrderService)
        {
            this.original = new ProfiCash.Services.CustomerAccountService(positionService, paymentOrderService, imputedOrderService);
        }

        #endregion constructor

        #region ctor-based delegation methods

        /// <summary>
        /// Returns the inner answer unchanged. No rule of its own is added here.
        /// </summary>
        public bool CanDelete(ICustomerAccount acc)
        {
            return this.original.CanDelete(acc);
        }

        public IEnumerable<ICustomerAccount> GetAccountsByAlias(string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetAccountsByAlias(alias, cancelToken);
        }
        /// <summary>
        /// Returns the inner dictionary as is, keyed by string with a list of accounts per key.
        /// Missing aliases and duplicate aliases are handled only by the inner service.
        /// </summary>
        public IDictionary<string, IList<ICustomerAccount>> GetAccountsByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetAccountsByAliases(aliases, cancelToken);
        }

        /// <summary>
        /// The message is written before the inner delete, so it stays written even if the deletion
        /// then throws. A null acc fails while the text is built, before anything is deleted. This
        /// path does not use InvokeFuncAndWriteMsgIfOk, unlike Delete.
        /// </summary>
        public void DeleteCustomerAccount(ICustomerAccount acc)
        {
            LogbuchHelper.WriteMessage($"Konto mit Kontonummer '{acc.KtoNr}', Iban '{acc.IBAN}' des Zahlungsempfängers-/pflichtigen '{acc.Alias}' gelöscht.");

            this.original.DeleteCustomerAccount(acc);
        }

        public ICustomerAccount GetByPK(string alias, int blz, long ktonr, string iban)
        {
            return this.original.GetByPK(alias, blz, ktonr, iban);
        }

        public ICustomerAccount GetNew(string alias, long ktoNr, int blz)
        {
            return this.original.GetNew(alias, ktoNr, blz);
        }

        /// <summary>
        /// Forwards the IBAN and returns the inner tuple without looking at or changing it.
        /// </summary>
        public Tuple<string, string> GetKtoBlzFromIban(string iban)
        {
            return this.original.GetKtoBlzFromIban(iban);
        }

        public ICustomerAccount GetNewByIban(string alias, string iban)
        {
            return this.original.GetNewByIban(alias, iban);
        }

        #endregion ctor-based delegation methods

        #region IService delegation methods

        /// <summary>
        /// Event subscriptions go straight to the inner service, so this proxy never raises the
        /// event itself.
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

        public ICustomerAccount Create()
        {
            return this.original.Create();
        }

        public ICustomerAccount FromCursor(ICursor cursor)
        {
            return this.original.FromCursor(cursor);
        }

        public IEnumerable<ICustomerAccount> GetAll(CancellationToken cancelToken = default(CancellationToken))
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
        /// KtoNr, IBAN and Alias are read into the text before the helper receives the deferred
        /// save, so a null data throws before the inner Update runs. The second text is null.
        /// </summary>
        public bool Update(ICustomerAccount data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Update(data),
                $"Konto mit Kontonummer '{data.KtoNr}', Iban '{data.IBAN}' des Zahlungsempfängers-/pflichtigen '{data.Alias}' gespeichert.",
                null
            );
        }

        /// <summary>
        /// Uses the same text layout as Update with the delete wording. The inner Delete is wrapped
        /// in a lambda and its result is returned through the helper.
        /// </summary>
        public bool Delete(ICustomerAccount data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Delete(data),
                $"Konto mit Kontonummer '{data.KtoNr}', Iban '{data.IBAN}' des Zahlungsempfängers-/pflichtigen '{data.Alias}' gelöscht.",
                null
            );
        }

        #endregion IService logger methods

    }
} // namespace ProfiCash.Services.LogbuchServiceProxies
