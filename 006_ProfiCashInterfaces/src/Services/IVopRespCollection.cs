/*
 * Collects VopHbciResp entries. Show here is async and yields a list of ints, unlike the Show of
 * the name collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProfiCash.Interfaces.Services
{
    public interface IVopRespCollection
    {
        IEnumerable<VopHbciResp> GetList();
        void Create();
        void Add(VopHbciResp vopResp);
        Task<List<int>> Show();
    }
}
