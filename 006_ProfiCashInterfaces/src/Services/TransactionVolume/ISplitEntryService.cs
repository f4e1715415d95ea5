/*
 * Declares lookups of split entries. Most of them map each entry through a caller-supplied
 * converter and take an optional cancellation token, so callers get their own shape without a
 * second pass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services.TransactionVolume
{
    /// <summary>
    /// Provides an interface for interacting with split entries in transaction volumes.
    /// </summary>
    public interface ISplitEntryService : IService<ISplitEntry>, IService
	{
		IList<IEnumerable<T>> GetSplitEntriesForTransactionVolumes<T>(
			IEnumerable<ITransactionVolume> transactionVolumes, Func<ISplitEntry, T> convertMethod,
			CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Picks the entries of one transaction volume by lfdnr, alias and budat, the same fields
		/// that GetByPK uses.
		/// </summary>
		IEnumerable<T> GetSplitEntriesForSpecificTransactionVolume<T>(long lfdnr, string alias, DateTime budat,
			Func<ISplitEntry, T> convertMethod, CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// Unlike the two methods above, this takes no converter and returns the entries as they
        /// are.
        /// </summary>
        IEnumerable<ISplitEntry> GetManualAccountEntries(string alias, CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// The key is the transaction volume key (alias, budat, lfdnr, zeit) plus spllfdnr, which
        /// selects one split within it.
        /// </summary>
        ISplitEntry GetByPK(string alias, DateTime budat, long lfdnr, int zeit, int spllfdnr);
    }
}
