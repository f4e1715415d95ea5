/*
 * Declares the three dashboard queries, each taking a due date and an optional cancellation token.
 * They return IDashboardPaymentOrder, IDashboardForeignPaymentOrder and IDashboardJob rows
 * respectively. Unlike most services here, this interface does not extend IService.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ProfiCash.Interfaces.Models.Dashboard;

namespace ProfiCash.Interfaces.Services
{
    public interface IDashboardService
    {
        IEnumerable<IDashboardPaymentOrder> GetDuePaymentOrders(DateTime dueDate, CancellationToken cancelToken = default(CancellationToken));
        IEnumerable<IDashboardForeignPaymentOrder> GetDueForeignPaymentOrders(DateTime dueDate, CancellationToken cancelToken = default(CancellationToken));
        IEnumerable<IDashboardJob> GetDueJobs(DateTime dueDate, CancellationToken cancelToken = default(CancellationToken));
    }
}
