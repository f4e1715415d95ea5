/*
 * Adds to the ILeistung service a lookup of one record by its int wirtKz key.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface ILeistungService : IService<ILeistung>
    {
        ILeistung GetByPK(int wirtKz);
    }
}
