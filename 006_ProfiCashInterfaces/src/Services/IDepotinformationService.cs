/*
 * Extends IService for depot information with three calls. GetByPK looks up a record by five
 * parts: alias, wprefcode, wprefart, lfdnr and status. A GetAll overload reads through a given
 * IDbContext, and a cancellable query selects by alias.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;
using IDbContext = ProfiCash.Interfaces.Services.Database.IDbContext;

namespace ProfiCash.Interfaces.Services
{
    public interface IDepotinformationService : IService<IDepotinformation>
    {
        IDepotinformation GetByPK(string alias, string wprefcode, int wprefart, long lfdnr, int status);
        IEnumerable<IDepotinformation> GetAll(IDbContext ctx);
        IEnumerable<IDepotinformation> GetByAlias(string alias, CancellationToken cancelToken = default);
    }
}
