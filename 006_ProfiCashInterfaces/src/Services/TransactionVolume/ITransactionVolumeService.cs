using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services.TransactionVolume
{
    /// <summary>
    /// Provides an interface for interacting with transaction volumes.
    /// </summary>
    public interface ITransactionVolumeService : IService<ITransactionVolume>, IService
	{
		/// <summary>
		/// Retrieves a transaction volume based on the specified alias, date, identifier, and time.
		/// </summary>
		/// <param name="alias">The alias of the transaction volume.</param>
		/// <param name="budat">The date of the transaction volume.</param>
		/// <param name="lfdnr">The identifier of the transaction volume.</param>
		/// <param name="zeit">The time of the transaction volume.</param>
		/// <returns>The transaction volume.</returns>
        ITransactionVolume GetByPK(string alias, DateTime budat, long lfdnr, int zeit);

		/// <summary>
		/// Filters transaction volumes based on the specified parameters and converts them to the specified type.
		/// </summary>
		/// <typeparam name="T">The type to convert the transaction volumes to.</typeparam>
		/// <param name="alias">The alias of the transaction volume.</param>
		/// <param name="fromBudat">The start date for filtering transaction volumes.</param>
		/// <param name="toBudat">The end date for filtering transaction volumes.</param>
		/// <param name="filteredIdentifier">Specifies whether to filter the transaction volumes based on an identifier.</param>
		/// <param name="convertMethod">The method used to convert the transaction volumes.</param>
		/// <param name="cancelToken">The cancellation token used to cancel the operation.</param>
		/// <returns>The filtered and converted transaction volumes.</returns>
        IEnumerable<T> FilterBu<T>(string alias, DateTime? fromBudat, DateTime? toBudat,
			bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod,
			CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Filters transaction volumes based on the provided aliases, modification dates,
		/// and an optional identifier, then converts them to the specified type.
		/// </summary>
		/// <typeparam name="T">The type to convert the transaction volumes to.</typeparam>
		/// <param name="aliases">The list of aliases to filter by.</param>
		/// <param name="fromBudat">The minimum value date to filter by.</param>
		/// <param name="toBudat">The maximum value date to filter by.</param>
		/// <param name="filteredIdentifier">An optional identifier to filter by.</param>
		/// <param name="convertMethod">The method to convert the transaction volumes.</param>
		/// <param name="cancelToken">The cancellation token to cancel the operation.</param>
		/// <returns>The filtered and converted transaction volumes.</returns>
        IEnumerable<T> FilterBu<T>(IEnumerable<string> aliases, DateTime? fromBudat, DateTime? toBudat,
			bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod,
			CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Filters transaction volumes based on the specified parameters and converts them to the specified type.
		/// </summary>
		/// <typeparam name="T">The type to convert the transaction volumes to.</typeparam>
		/// <param name="alias">The alias of the transaction volume.</param>
		/// <param name="fromVadat">The start date for filtering transaction volumes.</param>
		/// <param name="toVadat">The end date for filtering transaction volumes.</param>
		/// <param name="filteredIdentifier">Specifies whether to filter the transaction volumes based on an identifier.</param>
		/// <param name="convertMethod">The method used to convert the transaction volumes.</param>
		/// <param name="cancelToken">The cancellation token used to cancel the operation.</param>
		/// <returns>The filtered and converted transaction volumes.</returns>
        IEnumerable<T> FilterVa<T>(string alias, DateTime? fromVadat, DateTime? toVadat,
			bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod,
			CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Filters transaction volumes based on the provided aliases, modification dates,
		/// and an optional identifier, then converts them to the specified type.
		/// </summary>
		/// <typeparam name="T">The type to convert the transaction volumes to.</typeparam>
		/// <param name="aliases">The list of aliases to filter by.</param>
		/// <param name="fromVadat">The minimum value date to filter by.</param>
		/// <param name="toVadat">The maximum value date to filter by.</param>
		/// <param name="filteredIdentifier">An optional identifier to filter by.</param>
		/// <param name="convertMethod">The method to convert the transaction volumes.</param>
		/// <param name="cancelToken">The cancellation token to cancel the operation.</param>
		/// <returns>The filtered and converted transaction volumes.</returns>
        IEnumerable<T> FilterVa<T>(IEnumerable<string> aliases, DateTime? fromVadat, DateTime? toVadat,
			bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod,
			CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// Retrieves a collection of transaction volumes for a specific account alias from a specified date.
		/// </summary>
		/// <param name="alias">The account alias.</param>
		/// <param name="fromDate">The date from which to retrieve the transaction volumes.</param>
		/// <param name="positiveAmount">Specifies whether to retrieve transaction volumes with positive amounts or all transaction volumes.</param>
		/// <returns>A collection of transaction volumes.</returns>
        IEnumerable<ITransactionVolume> getTurnovers(string alias, DateTime fromDate, bool positiveAmount = true);

        /// <summary>
        /// Takes a category string and returns applicant accounts rather than turnovers.
        /// </summary>
        IEnumerable<IApplicantAccount> GetEligibleAccounts(string category);
    }
}
