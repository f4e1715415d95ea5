/*
 * Declares IBpd lookup by user and bpdname, and a list query filtered by a set of int EBICS
 * versions with an optional cancellation token.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IBpdService : IService<IBpd>
    {
        IBpd GetByPK(string user, string bpdname);
        IList<IBpd> GetBpdForEbicsWithMedium(IEnumerable<int> ebicsVersions, CancellationToken cancelToken = default(CancellationToken));
    }
}
