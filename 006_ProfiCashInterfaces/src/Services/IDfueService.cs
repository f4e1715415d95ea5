using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Data transfer (DFUE) records.
    /// </summary>
    public interface IDfueService : IService<IDfue>
    {
    }
}
