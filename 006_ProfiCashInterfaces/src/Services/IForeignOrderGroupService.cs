/*
 * Foreign order group service offered in two forms: the inherited IService members, and overloads
 * of GetAll, Create, Delete, Update and GetByPK that take an explicit IDbContext. The overloads
 * let a caller run these operations against a chosen database context.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;
using IDbContext = ProfiCash.Interfaces.Services.Database.IDbContext;

namespace ProfiCash.Interfaces.Services
{
    public interface IForeignOrderGroupService : IService<IForeignOrderGroup>
    {
        IForeignOrderGroup GetByPK(int nr);
        /// <summary>
        /// GetNew builds a group for a given number, while Create takes no number.
        /// </summary>
        IForeignOrderGroup GetNew(int nr);

        IEnumerable<IForeignOrderGroup> GetAll(IDbContext ctx, CancellationToken cancelToken = default);

        IForeignOrderGroup Create(IDbContext ctx);
        bool Delete(IDbContext ctx, IForeignOrderGroup data);
        bool Update(IDbContext ctx, IForeignOrderGroup data);
        IForeignOrderGroup GetByPK(IDbContext dbContext, int nr);
    }
}
