/*
 * Service for IForeignHistory records. It covers lookup by hislfd and a cancellable query between
 * two faellig dates. It also returns the most recent history order date, limited to one alias if
 * given. StepByFaellig moves forward or backward from a date across the given account aliases, and
 * GetRecordNo maps an lfdnr to a record number; both return nullable results.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IForeignHistoryService : IService<IForeignHistory>
    {
        IForeignHistory GetByPK(long hislfd);
        IEnumerable<IForeignHistory> GetByFaellig(DateTime faelligBegin, DateTime faelligEnd, CancellationToken cancelToken = default);
        DateTime? GetMostRecentHistoryOrder(string alias = null);
        DateTime? StepByFaellig(IEnumerable<string> accountAliases, DateTime currentDate, bool forward);
        int? GetRecordNo(long lfdnr);
    }
}
