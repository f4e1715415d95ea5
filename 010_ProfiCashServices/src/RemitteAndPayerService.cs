/*
 * Builds a lazily enumerated tree of customers, each customer's accounts (looked up by alias) and
 * each account's positions, from three injected services. One account query runs per customer and
 * one position query per account. Cancellation is checked after each position, account and
 * customer.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Services;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Models;
using System.Threading;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;

namespace ProfiCash.Services
{
	/// <summary>
	/// A new instance is created per resolution.
	/// </summary>
	[IoCRegistration(typeof(IRemitteeAndPayerService), IoCInstantiationType.Transient)]
	public class RemitteAndPayerService : Service, IRemitteeAndPayerService
	{
		private ICustomerAccountService customerAccountService;
		private ICustomerService customerService;
		private IPositionService positionService;

		public RemitteAndPayerService(ICustomerService customerService, ICustomerAccountService customerAccountService,
			IPositionService positionService)
		{
			this.customerService = customerService;
			this.customerAccountService = customerAccountService;
			this.positionService = positionService;
		}

		/// <summary>
		/// Each customer's accounts are all loaded before that customer is yielded. The explicit
		/// cast requires every element from customerService to be a Customer at runtime.
		/// </summary>
		public IEnumerable<IRemitteeAndPayer> GetAll(CancellationToken cancelToken = default(CancellationToken))
		{
			var customers = customerService.GetAll(cancelToken);
			foreach (Customer customer in customers)
			{
				// The list is filled first so that HasAccounts can be set from its count.
				var accounts = new List<RemitteeAndPayerAccount>();
				foreach (RemitteeAndPayerAccount remitteeAndPayerAccount in getRemitteeAndPayerAccounts(customer.Alias, cancelToken))
				{
					accounts.Add(remitteeAndPayerAccount);
					cancelToken.ThrowIfCancellationRequested();
				}
				yield return new RemitteeAndPayer
				{
					RemitteeAndPayerAccounts = accounts,
					HasAccounts = accounts.Count > 0,
					Alias = customer.Alias,
					Name = customer.Name,
					Zusatz = customer.Zusatz,
					Addr1 = customer.Addr1,
					Addr2 = customer.Addr2,
					Kndnr = customer.Kndnr,
					Fibu = customer.Fibu,
					StKnd = customer.StKnd,
					LS = customer.LS,
					Skonto = customer.Skonto,
					Zweck = customer.Zweck,
					Zweck2 = customer.Zweck2,
					Zweck3 = customer.Zweck3,
					Zweck4 = customer.Zweck4,
					Gruppe = customer.Gruppe,
					Kategorie = customer.Kategorie,
					UKategorie = customer.UKategorie,
					ZahlgsZiel = customer.ZahlgsZiel,
					Referenz = customer.Referenz
				};
				// The check also runs between yielded customers, so a cancellation is seen on the
				// next MoveNext.
				cancelToken.ThrowIfCancellationRequested();
			}
		}

		/// <summary>
		/// Like GetAll, it fills each account's positions into a list before yielding, so
		/// HasPositions reflects the count.
		/// </summary>
		private IEnumerable<IRemitteeAndPayerAccount> getRemitteeAndPayerAccounts(String alias, CancellationToken cancelToken)
		{
			var accounts = customerAccountService.GetAccountsByAlias(alias, cancelToken);
			foreach (var account in accounts)
			{
				var positions = new List<IPosition>();
				foreach (var position in getPositions(account.Alias, account.BLZ, account.KtoNr, account.IBAN, cancelToken))
				{
					positions.Add(position);
					cancelToken.ThrowIfCancellationRequested();
				}
				yield return new RemitteeAndPayerAccount
				{
					Positions = positions,
					HasPositions = positions.Count > 0,
					Alias = account.Alias,
					Bezeichng = account.Bezeichng,
					BLZ = account.BLZ,
					IBAN = account.IBAN,
					IBAN_ok = account.IBAN_ok,
					ISOLKZ = account.ISOLKZ,
					KtoNr = account.KtoNr,
					LS = account.LS,
					Nr = account.Nr,
					Swift = account.Swift
				};
				cancelToken.ThrowIfCancellationRequested();
			}
		}

		/// <summary>
		/// Positions are matched by alias, bank code, account number and IBAN together.
		/// </summary>
		private IEnumerable<IPosition> getPositions(String alias, int blz, long ktoNr, String iban, CancellationToken cancelToken)
		{

			return positionService.GetPositionsByAliasAndAccount(alias, blz, ktoNr, iban, cancelToken);
		}
	}
}
