/*
 * Adds to the IGlaeubigerId service a lookup of one record by its string sepaLsId key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface IGlaeubigerIdService : IService<IGlaeubigerId>
    {
        IGlaeubigerId GetByPK(string sepaLsId);
    }
}
