/*
 * Non-generic service that returns the IFileBpd for one int blz value.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IFileBpdService : IService
    {
        IFileBpd GetBpd(int blz);
    }
}
