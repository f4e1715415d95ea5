/*
 * Adds to the ITipanetAdressen service a lookup of one record by its string absAdrId key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface ITipanetAdressenService: IService<ITipanetAdressen>
    {
        ITipanetAdressen GetByPK(string absAdrId);
    }
}
