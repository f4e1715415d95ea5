/*
 * Wraps the service for incoming requests to pay behind IRequestToPayRequestService and writes
 * messages when a request is saved or deleted. The constructor builds a new inner service from the
 * company and user services, and lookups, filters, status changes, events and listeners forward to
 * it unchanged. Update and Delete pass the inner call as a lambda to
 * LogbuchHelper.InvokeFuncAndWriteMsgIfOk. Each supplies two texts, one with the request number
 * and account alias, and one with IBAN, amount and status.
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
    [IoCRegistration(typeof(IRequestToPayRequestService))]
    public class RequestToPayRequestService : IRequestToPayRequestService
    {
        /// <summary>
        /// The inner service. It is assigned once and used by every member.
        /// </summary>
        private IRequestToPayRequestService original;

        #region constructor

        /// <summary>
        /// Creates a private inner instance from the two services. Neither service is kept or
        /// checked here.
        /// </summary>
        public RequestToPayRequestService(ICompanyService companyService,
            IUserService userService)
        {
            this.original = new ProfiCash.Services.RequestToPayRequestService(companyService, userService);
        }

        #endregion constructor

        #region ctor-based delegation methods

        public bool ChangeIdName(string aliasOld, string aliasNew)
        {
            return this.original.ChangeIdName(aliasOld, aliasNew);
        }

        /// <summary>
        /// Returns whatever request object the inner check produces, unchanged.
        /// </summary>
        public IRequestToPayRequest CheckOrder(IRequestToPayRequest order)
        {
            return this.original.CheckOrder(order);
        }

        public IEnumerable<IRequestToPayRequest> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken)
        {
            return this.original.Filter(startDate, endDate, alias, cancelToken);
        }

        public IEnumerable<IRequestToPayRequest> GetByRequesterAlias(string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.original.GetByRequesterAlias(alias, cancelToken);
        }

        /// <summary>
        /// The two overloads are chosen by the argument type at compile time. An int such as
        /// GetByPK(5) goes to the jobnr overload, and a long variable goes to the lfdnr overload.
        /// </summary>
        public IRequestToPayRequest GetByPK(int jobnr)
        {
            return this.original.GetByPK(jobnr);
        }

        public IRequestToPayRequest GetByPK(long lfdnr)
        {
            return this.original.GetByPK(lfdnr);
        }

        public bool ResetOrderId(long rtpId)
        {
            return this.original.ResetOrderId(rtpId);
        }

        /// <summary>
        /// rtp defaults to null and is forwarded even when null. Status changes made here write no
        /// message.
        /// </summary>
        public bool UpdateStatus(string cmd, IRequestToPayRequest rtp = null)
        {
            return this.original.UpdateStatus(cmd, rtp);
        }

        #endregion ctor-based delegation methods

        #region IService delegation methods

        /// <summary>
        /// Subscriptions are forwarded, so only the inner service raises this event.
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

        public IRequestToPayRequest Create()
        {
            return this.original.Create();
        }

        public IRequestToPayRequest FromCursor(ICursor cursor)
        {
            return this.original.FromCursor(cursor);
        }

        public IEnumerable<IRequestToPayRequest> GetAll(CancellationToken cancelToken = default(CancellationToken))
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
        /// LfdNr is tested before the save, so a request that Update numbers still shows as neu.
        /// For example, LfdNr 0 gives 'neu' … gespeichert, and LfdNr 42 gives '42' … aktualiert.
        /// For a numeric Betrag, the N2 format writes two decimals with current-culture grouping,
        /// so 1234.5 becomes 1.234,50 under German culture.
        /// </summary>
        public bool Update(IRequestToPayRequest data)
        {
            string nr = (data.LfdNr == 0) ? "neu" : $"{data.LfdNr}";
            string msg = (data.LfdNr == 0) ? "gespeichert" : "aktualiert";
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Update(data),
                $"RTP1 Eingehende Zahlungsanforderung '{nr}' für Konto '{data.AAlias}' {msg}.",
                $"RTP2 Zahlungsempf. '{data.ZIBAN}' Betrag '{data.Betrag:N2}' Status '{data.Status}'"
            );
        }

        /// <summary>
        /// The LfdNr is written as stored, without the zero test, so an unsaved request shows '0'.
        /// The second text has the same layout as in Update.
        /// </summary>
        public bool Delete(IRequestToPayRequest data)
        {
            return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(
                () => this.original.Delete(data),
                $"RTP1 Eingehende Zahlungsanforderung '{data.LfdNr}' für Konto '{data.AAlias}' gelöscht.",
                $"RTP2 Zahlungsempf. '{data.ZIBAN}' Betrag '{data.Betrag:N2}' Status '{data.Status}'"
            );
        }

        #endregion IService logger methods


    }
} // namespace ProfiCash.Services.LogbuchServiceProxies
