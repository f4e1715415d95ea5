/*
 * Declares a currency lookup by its waehkz string key and a list of all such keys.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ICurrencyService : IService<ICurrency>
    {
        ICurrency GetByPK(string waehkz);
        IEnumerable<string> GetAllWaeKz();
    }
}
