/*
 * Menu rights service. It runs a cancellable query by user id and art, and maps a legacy menu tag
 * to function Guids. It also runs a migration chosen by mode with a bool result, and looks up a
 * record by user, art and menue.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IMenurightsService : IService<IMenurights>
    {
        IEnumerable<IMenurights> GetByUserAndType(string userId, int art, CancellationToken cancelToken = default);
        /// <summary>
        /// The result is a sequence, so one tag can yield several Guids or none.
        /// </summary>
        IEnumerable<System.Guid> GetFunctionIdByLegacyMenuTag(int tag);
        bool PerformMigration(int mode);
        IMenurights GetByPK(string user, int art, string menue);
    }
}
