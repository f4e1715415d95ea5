/*
 * Adds to the IGrund service a lookup of one record by its grundTxt string key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface IGrundService : IService<IGrund>
    {
        IGrund GetByPK(string grundTxt);
    }
}
