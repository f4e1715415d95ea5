/*
 * Declares a country lookup by its int lancode key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ICountryService : IService<ICountry>
    {
        ICountry GetByPK(int lancode);
    }
}
