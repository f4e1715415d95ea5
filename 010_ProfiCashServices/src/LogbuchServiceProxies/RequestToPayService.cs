/*
 * Wraps the service for outgoing requests to pay behind IRequestToPayService and writes messages
 * when such a request is saved or deleted. A new inner service is built from the company and user
 * services. Lookups, filters, Init, status changes, events and listeners forward to it unchanged.
 * Update and Delete pass the inner call as a lambda to LogbuchHelper.InvokeFuncAndWriteMsgIfOk,
 * with two texts. Those texts mirror the incoming-request proxy but use the Ausgehende and Zahler
 * wording.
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
    [IoCRegistration(typeof(IRequestToPayService))]
    public class RequestToPayService : IRequestToPayService
    {
        /// <summary>
        /// The inner service. It is set in the constructor and never reassigned.
        /// </summary>
        private IRequestToPayService original;

        #region constructor

        /// <summary>
        /// Passes both services to a newly created inner instance that is owned by this proxy
        /// alone.
        /// </summary>
        public RequestToPayService(ICompanyService companyService,
            IUserService userService)
        {
            this.original = new ProfiCash.Services.RequestToPayService(companyService, userService);
        }

        #endregion constructor

        #region ctor-based delegation methods

        public bool ChangeIdName(string aliasOld, string aliasNew)
        {
            return this.original.ChangeIdName(aliasOld, aliasNew);
        }

        public IEnumerable<IRequestToPay> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken)
        {
            return this.original.Filter(startDate, endDate, alias, cancelToken);
        }

        /// <summary>
        /// Returns the inner sequence as is. Which orders count as created is decided only by the
        /// inner service.
        /// </summary>
        public IEnumerable<IRequestToPay> GetAllCreatedOrders()
        {
            return this.original.GetAllCreatedOrders();
        }

        public IEnumerable<IRequestToPay> GetByAlias(string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetByAlias(alias, cancelToken);
        }

        public IEnumerable<IRequestToPay> GetByZAlias(string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetByZAlias(alias, cancelToken);
        }

        /// <summary>
        /// Overload resolution picks between the two: an int argument such as 7 reaches the jobnr
        /// overload, and a long reaches the lfdnr overload.
        /// </summary>
        public IRequestToPay GetByPK(int jobnr)
        {
            return this.original.GetByPK(jobnr);
        }

        public IRequestToPay GetByPK(long lfdnr)
        {
            return this.original.GetByPK(lfdnr);
        }

        /// <summary>
        /// Forwards the order ID string unchanged. A null or unknown ID is handled by the inner
        /// service.
        /// </summary>
        public IRequestToPay getOrderById(string orderId)
        {
            return this.original.getOrderById(orderId);
        }

        /// <summary>
        /// Forwards the object for initialisation. No message is written, even though the object
        /// may change.
        /// </summary>
        public void Init(IRequestToPay data)
        {
            this.original.Init(data);
        }

        /// <summary>
        /// Marks the job as sent through the inner service. This status change writes no message.
        /// </summary>
        public bool SetOrderStatusSent(int jobnr)
        {
            return this.original.SetOrderStatusSent(jobnr);
        }

        #endregion ctor-based delegation methods

        #region IService delegation methods

        public event EventHandler ContextChanged
        {
            add { this.original.ContextChanged += value; }
            remove { this.original.ContextChanged -= value; }
        }

        public void AddNotifyListener(ChangeHandler handler, string identity = "")
        {
            this.original.AddNotifyListener(handler, identity);
        }

        public IRequestToPay Create()
        {
            return this.original.Create();
        }

        public IRequestToPay FromCursor(ICursor cursor)
        {
            return this.original.FromCursor(cursor);
        }

        public IEnumerable<IRequestToPay> GetAll(CancellationToken cancelToken = default(CancellationToken))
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
        /// Both strings depend on LfdNr before saving. A zero number yields 'neu' and gespeichert,
        /// and any other number, for example 17, yields '17' and aktualiert. A null data throws
        /// while the texts are built, before Update.
        /// </summary>
        public bool Update(IRequestToPay data)
        {
            string nr = (data.LfdNr == 0) ? "neu" : $"{data.LfdNr}";
            string msg = (data.LfdNr == 0) ? "gespeichert" : "aktualiert";
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Update(data),
                $"RTP1 Ausgehende Zahlungsanforderung '{nr}' für Konto '{data.AAlias}' {msg}.",
                $"RTP2 Zahler '{data.ZIBAN}' Betrag '{data.Betrag:N2}' Status '{data.Status}'"
            );
        }

        /// <summary>
        /// Uses LfdNr as is, without the zero test. ZIBAN, Betrag and Status are read before the
        /// deferred inner Delete, so they show the values passed in.
        /// </summary>
        public bool Delete(IRequestToPay data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Delete(data),
                $"RTP1 Ausgehende Zahlungsanforderung '{data.LfdNr}' für Konto '{data.AAlias}' gelöscht.",
                $"RTP2 Zahler '{data.ZIBAN}' Betrag '{data.Betrag:N2}' Status '{data.Status}'"
            );
        }

        #endregion IService logger methods

    }
} // namespace ProfiCash.Services.LogbuchServiceProxies
