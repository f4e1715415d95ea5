/*
 * Adds to the IHbciAccount service a lookup by ktoid and user. It also returns the HBCI id for a
 * ktoid, taking a defaultHbciId that is null unless passed.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IHbciAccountService : IService<IHbciAccount>
    {
        IHbciAccount GetByPK(string ktoid, string user);
        string GetHbciIdFromKtoId(string ktoid, string defaultHbciId = default);
    }
}
