/*
 * Service for request-to-pay orders with lookup by lfdnr and Init on an existing item. It lists
 * created orders and runs cancellable listings by alias or by ZAlias. A filter works by date range
 * and alias. It marks orders sent for a jobnr, looks up an order by string id, and changes an
 * alias from an old to a new name.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using IDbContext = ProfiCash.Interfaces.Services.Database.IDbContext;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IRequestToPayService : IService<IRequestToPay>
    {
        IRequestToPay GetByPK(long lfdnr);
        void Init(IRequestToPay data);
        IEnumerable<IRequestToPay> GetAllCreatedOrders();
        IEnumerable<IRequestToPay> GetByAlias(string alias, CancellationToken cancelToken = default);
        IEnumerable<IRequestToPay> GetByZAlias(string alias, CancellationToken cancelToken = default);
        /// <summary>
        /// Unlike the request service's Filter, this cancelToken has no default, so every caller
        /// must pass one.
        /// </summary>
        IEnumerable<IRequestToPay> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken);
        bool SetOrderStatusSent(int jobnr);
        IRequestToPay getOrderById(string orderId);
        bool ChangeIdName(string aliasOld, string aliasNew);
    }
}
