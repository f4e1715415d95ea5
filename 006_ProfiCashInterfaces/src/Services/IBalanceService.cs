/*
 * Declares IBalance lookups by alias and date in parallel Bu and Va variants. Each variant has an
 * exact-date and a last-by-date form, either single or batched into a dictionary. The interface
 * also covers date stepping, a Va start value change and listing by alias and type.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IBalanceService : IService<IBalance>
    {
        /// <summary>
        /// The primary key has three parts: alias, the sort string and the date.
        /// </summary>
        IBalance GetByPK(string alias, string sort, DateTime datum);
        IBalance GetBalanceBuByDateAndAlias(string alias, DateTime date);
        IBalance GetBalanceVaByDateAndAlias(string alias, DateTime date);
        IBalance GetLastBalanceBuByDateAndAlias(string alias, DateTime date);
        IBalance GetLastBalanceVaByDateAndAlias(string alias, DateTime date);
        /// <summary>
        /// The batched forms return a string-keyed dictionary instead of one IBalance per call.
        /// </summary>
        IDictionary<string, IBalance> GetLastBalancesBuByDateAndAliases(IEnumerable<string> aliases, DateTime date, CancellationToken cancelToken = default(CancellationToken));
        IDictionary<string, IBalance> GetLastBalancesVaByDateAndAliases(IEnumerable<string> aliases, DateTime date, CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// The return type is nullable, so callers must handle a null result; forward chooses the
        /// stepping direction.
        /// </summary>
        DateTime? StepBuDate(IEnumerable<string> aliases, DateTime currentDate, bool forward);

        void ChangeVaBalance(string alias, DateTime date, decimal newStartSaldo);

        IEnumerable<IBalance> GetBalancesByAliasAndType(string alias, string type, CancellationToken cancelToken = default(CancellationToken));
    }
}
