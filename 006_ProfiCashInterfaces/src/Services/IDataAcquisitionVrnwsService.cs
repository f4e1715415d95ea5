/*
 * Declares Create for a new IDataAcquisitionVrnws model and AcquireVrnwsData, which takes such a
 * model and returns a bool.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.Services
{
    public interface IDataAcquisitionVrnwsService
    {
        bool AcquireVrnwsData(IDataAcquisitionVrnws model);

        IDataAcquisitionVrnws Create();
    }
}
