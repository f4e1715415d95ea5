/*
 * Adds to the IJournal service a lookup by a pair of int values, datum and zeit.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IJournalService : IService<IJournal>
    {
        IJournal GetByPK(int datum, int zeit);
    }
}
