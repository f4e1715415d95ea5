/*
 * Service for request-to-pay requests. It looks up a request by lfdnr, filters by date range and
 * alias, and lists by requester alias, both with optional cancellation. It resets an order id by
 * rtpId and changes an alias from an old to a new name. CheckOrder takes a request and returns a
 * request. Status updates are driven by a command string with an optional request.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System;
using IDbContext = ProfiCash.Interfaces.Services.Database.IDbContext;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IRequestToPayRequestService : IService<IRequestToPayRequest>
    {
        IRequestToPayRequest GetByPK(long lfdnr);
        IEnumerable<IRequestToPayRequest> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken = default);
        IEnumerable<IRequestToPayRequest> GetByRequesterAlias(string alias, CancellationToken cancelToken = default);
        bool ResetOrderId(long rtpId);
        bool ChangeIdName(string aliasOld, string aliasNew);
        IRequestToPayRequest CheckOrder(IRequestToPayRequest order);
        bool UpdateStatus(string cmd, IRequestToPayRequest rtp = null);
    }
}
