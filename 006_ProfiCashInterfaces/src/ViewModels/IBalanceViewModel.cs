/*
 * Declares a balance view that holds an applicant account, two balance records and a bank name.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the BalanceViewModel.
	/// </summary>
	public interface IBalanceViewModel
	{
		IApplicantAccount ApplicantAccount { get; set; }
		IBalance ValutenSaldo { get; set; }
		IBalance BuchSaldo { get; set; }
		string BankName { get; set; }
	}
}
