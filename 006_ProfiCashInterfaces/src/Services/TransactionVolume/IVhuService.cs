using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services.TransactionVolume
{
    /// <summary>
    /// Provides an interface for interacting with IVhu service.
    /// </summary>
    public interface IVhuService : IService<IVhu>, IService
	{
		/// <summary>
		/// Retrieves a collection of VHU entries based on the specified alias.
		/// </summary>
		/// <param name="alias">The alias used to filter the VHU entries.</param>
		/// <returns>A collection of VHU entries.</returns>
		IEnumerable<IVhu> GetByAlias(string alias, CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Retrieves a VHU entry based on the specified date and identifier.
		/// </summary>
		/// <param name="datum">The date of the VHU.</param>
		/// <param name="lfdnr">The number of the VHU.</param>
		/// <returns>The VHU entry.</returns>
		IVhu GetByPK(System.DateTime datum, int lfdnr);
	}
}
