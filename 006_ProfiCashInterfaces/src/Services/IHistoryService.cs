/*
 * Service for IHistory records. Its cancellable query runs between two faellig dates over
 * alliasList, optionally narrowed to one account alias. Lookups work by lfdnr alone or by lfdnr
 * and alias, and another call returns the last item for an ename and alias. It also offers the
 * same nullable date stepping and record-number mapping as the foreign history service, and
 * printing of one item.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IHistoryService : IService<IHistory>
    {
        IEnumerable<IHistory> GetByFaellig(DateTime faelligBegin, DateTime faelligEnd, List<string> alliasList, string accountAlias = null, CancellationToken cancelToken = default);
        IHistory GetByLfdNrAndAlias(long lfdnr, string alias);
        DateTime? GetMostRecentHistoryOrder(string alias = null);
        DateTime? StepByFaellig(IEnumerable<string> accountAliases, DateTime currentDate, bool forward);
        IHistory GetLastHistoryItem(string ename, string alias);
        int? GetRecordNo(long lfdnr);
        /// <summary>
        /// Takes the item, a database context and the lfdnr, plus an untyped hlp object and a
        /// callback that receives an object.
        /// </summary>
        void PrintHistoryItem(IHistory data, IDbContext dbContext, long lfdnr, object hlp, Action<object> func);
        IHistory GetByPK(long lfdnr);
    }
}
