/*
 * Adds to the IBranche service a lookup of one record by its int braKz key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface IBrancheService : IService<IBranche>
    {
        IBranche GetByPK(int braKz);
    }
}
