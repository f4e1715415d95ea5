/*
 * Position service with lookup by a six-part key. It gets and clears a current position through a
 * given IDbContext and lists positions per alias and account with optional cancellation. Deletion
 * comes with CanDelete checks, by object or by key fields.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IPositionService : IService<IPosition>
    {
        IPosition GetByPK(string alias, int blz, long ktonr, string iban, string referenz, DateTime datum);
        IPosition GetCurrent(IDbContext ctx);
        void ClearCurrent(IDbContext ctx);
        IEnumerable<IPosition> GetPositionsByAliasAndAccount(string alias, int blz, long ktoNr, string iban, CancellationToken cancelToken = default);
        void DeletePosition(IPosition p);
        bool CanDelete(IPosition p);
        /// <summary>
        /// Uses the same six fields as GetByPK, with the date as a DateTime.
        /// </summary>
        bool CanDelete(string alias, int blz, long ktoNr, string iban, string referenz, System.DateTime date);
    }
}
