/*
 * Declares IBank access keyed by an int blz. Overloads take an explicit IDbContext, so callers can
 * run lookup, paging, create, update and delete on a context they supply.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IBankService : IService<IBank>
    {
        IBank GetByPK(int blz);
        IBank GetByPK(IDbContext dbContext, int blz);
        /// <summary>
        /// defaultName is null when omitted.
        /// </summary>
        string GetBankName(int blz, string defaultName = null);
        IBank GetNew(int blz);
        IEnumerable<IBank> GetAll(IDbContext ctx, CancellationToken cancelToken = default(CancellationToken));
        /// <summary>
        /// startIndex and count let callers read banks in slices from the given context.
        /// </summary>
        IEnumerable<IBank> GetBanks(IDbContext ctx, int startIndex, int count);
        IBank Create(IDbContext ctx);
        bool Delete(IDbContext ctx, IBank data);
        bool Update(IDbContext ctx, IBank data);

        IEnumerable<IBank> GetBanks(IEnumerable<int> blzs, CancellationToken cancelToken = default(CancellationToken));
    }
}
