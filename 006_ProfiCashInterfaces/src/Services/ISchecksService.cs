/*
 * Adds to the ISchecks service a lookup by jobNr and lfdnr, both int.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ISchecksService : IService<ISchecks>
    {
        ISchecks GetByPK(int jobNr, int lfdnr);
    }
}
