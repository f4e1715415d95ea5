/*
 * Adds to the IStp service a lookup of one record by its iso string.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IStpService : IService<IStp>
    {
        IStp GetByPK(string iso);
    }
}
