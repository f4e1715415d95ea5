/*
 * Adds to the IExchangeRate service a lookup of one rate by its kurfremd string key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IExchangeRateService : IService<IExchangeRate>
    {
        IExchangeRate GetByPK(string kurfremd);
    }
}
