/*
 * Adds to the ITipa service a lookup of one record by its lkz string.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ITipaService : IService<ITipa>
    {
        ITipa GetByPK(string lkz);
    }
}
