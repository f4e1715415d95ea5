/*
 * Wraps the customer service behind ICustomerService and writes messages for saving and deleting
 * customers. The constructor passes its six services to a new inner instance, and searches,
 * lookups, events and listeners forward to it unchanged. Update and Delete pass the inner call as
 * a lambda to LogbuchHelper.InvokeFuncAndWriteMsgIfOk. Update is the only method in this file that
 * supplies a second text, carrying the customer name. DeleteCustomer writes its message only after
 * the inner call has returned.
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
    [IoCRegistration(typeof(ICustomerService))]
    public class CustomerService : ICustomerService
    {
        /// <summary>
        /// The inner service. It is set in the constructor and is the target of every forwarded
        /// call.
        /// </summary>
        private ICustomerService original;

        #region constructor

        /// <summary>
        /// The six services go to the inner constructor in the same order they arrive. The proxy
        /// keeps none of them itself.
        /// </summary>
        public CustomerService(ICustomerAccountService customerAccountService,
            IPositionService positionService,
            IPaymentOrderService paymentOrderService,
            IImputedOrderService imputedOrderService,
            IRequestToPayRequestService requestToPayRequestService,
            IRequestToPayService requestToPayService)
        {
            this.original = new ProfiCash.Services.CustomerService(customerAccountService, positionService, paymentOrderService, imputedOrderService, requestToPayRequestService, requestToPayService);
        }

        #endregion constructor

        #region ctor-based delegation methods

        /// <summary>
        /// Forwards the alias and returns the inner decision unchanged.
        /// </summary>
        public bool CanDelete(string alias)
        {
            return this.original.CanDelete(alias);
        }

        /// <summary>
        /// The inner delete runs first and the message follows, so an exception from the inner call
        /// means no message is written. The three flags are forwarded untouched, and the message
        /// text is the same whatever they are. c.Alias is read only after the deletion.
        /// </summary>
        public void DeleteCustomer(ICustomer c, bool delc, bool dela, bool delp)
        {
            this.original.DeleteCustomer(c, delc, dela, delp);

            LogbuchHelper.WriteMessage($"Zahlungsempfänger-/pflichtiger '{c.Alias}' gelöscht.");
        }

        /// <summary>
        /// Returns the inner dictionary of names as is. Unknown IDs and duplicate IDs are left to
        /// the inner service.
        /// </summary>
        public IDictionary<string, string> GetCustomerNames(IEnumerable<string> customerIds, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetCustomerNames(customerIds, cancelToken);
        }

        /// <summary>
        /// This search and the containing search both pass query, search type and token through
        /// unchanged. The result sequence is returned as the inner service produced it.
        /// </summary>
        public IEnumerable<ICustomer> GetCustomersStartingWith(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetCustomersStartingWith(query, type, cancelToken);
        }

        public IEnumerable<ICustomer> GetCustomersContaining(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetCustomersContaining(query, type, cancelToken);
        }

        public ICustomer GetFirstByAliasAndName(string alias, string name)
        {
            return this.original.GetFirstByAliasAndName(alias, name);
        }

        public ICustomer GetNew(string alias)
        {
            return this.original.GetNew(alias);
        }

        public ICustomer GetByPK(string alias)
        {
            return this.original.GetByPK(alias);
        }

        #endregion ctor-based delegation methods

        #region IService delegation methods

        /// <summary>
        /// Handlers are registered on the inner service's event, so they fire whenever that service
        /// raises it.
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

        public ICustomer Create()
        {
            return this.original.Create();
        }

        public ICustomer FromCursor(ICursor cursor)
        {
            return this.original.FromCursor(cursor);
        }

        public IEnumerable<ICustomer> GetAll(CancellationToken cancelToken = default(CancellationToken))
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
        /// The texts are built before the save runs, so Alias and Name are the values held before
        /// Update. For alias K1 and name Meyer, the first text ends in 'K1' gespeichert and the
        /// second reads mit Namen 'Meyer'.
        /// </summary>
        public bool Update(ICustomer data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Update(data),
                $"Zahlungsempfänger-/pflichtiger '{data.Alias}' gespeichert",
                $"mit Namen '{data.Name}'"
            );
        }

        /// <summary>
        /// Passes null as the second text, so no name appears for a delete. The deferred inner
        /// Delete result is returned through the helper.
        /// </summary>
        public bool Delete(ICustomer data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Delete(data),
                $"Zahlungsempfänger-/pflichtiger '{data.Alias}' gelöscht.",
                null
            );
        }

        #endregion IService logger methods


    }
} // namespace ProfiCash.Services.LogbuchServiceProxies
