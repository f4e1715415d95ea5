/*
 * Order group service: lookup by nr, building a group from a number and name, and GetAllWithEmpty,
 * a second cancellable listing beside the inherited GetAll.
 */
using System.Collections.Generic;
using System.Threading;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IOrderGroupService : IService<IOrderGroup>
    {
        IOrderGroup GetByPK(int nr);
        IOrderGroup GetNew(int number, string name);
        IEnumerable<IOrderGroup> GetAllWithEmpty(CancellationToken cancelToken = default);
    }
}
