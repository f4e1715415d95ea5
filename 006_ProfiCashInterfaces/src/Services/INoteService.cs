/*
 * Adds to the INote service a lookup of one note by its info string.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface INoteService : IService<INote>
    {
        INote GetByPK(string info);
    }
}
