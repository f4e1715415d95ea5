/*
 * Service for IForeignOrders. It looks up an order by auflfd, runs a cancellable query for all
 * orders due on a given date, and returns a type abbreviation string for one order.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IForeignOrdersService : IService<IForeignOrders>
    {
        IForeignOrders GetByPK(long auflfd);
        IEnumerable<IForeignOrders> GetAllDueOrders(DateTime dueDate, CancellationToken cancelToken = default);
        string GetTypeAbbreviationFromOrder(IForeignOrders order);
    }
}
