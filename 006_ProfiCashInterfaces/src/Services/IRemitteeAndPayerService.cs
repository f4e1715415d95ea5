using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Payees and payers, each with its accounts.
    /// </summary>
    public interface IRemitteeAndPayerService : IService
    {
        IEnumerable<IRemitteeAndPayer> GetAll(CancellationToken cancelToken = default);
    }
}
