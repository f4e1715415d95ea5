using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Depot records.
    /// </summary>
    public interface IDepotService : IService<IDepot>
    {
    }
}
