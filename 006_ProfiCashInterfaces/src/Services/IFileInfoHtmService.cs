/*
 * Non-generic service whose one call returns the IFileInfoHtm model and takes no arguments.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IFileInfoHtmService : IService
    {
        IFileInfoHtm GetInfoHtm();
    }
}
