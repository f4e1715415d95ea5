/*
 * Non-generic service that returns the IFileUpd identified by an updID string.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IFileUpdService : IService
    {
        IFileUpd GetUpd(string updID);
    }
}
