/*
 * Holds an applicant account, two balances and a bank name for display. Each setter goes through
 * the base class's Set so that bound views are notified; there is no logic beyond that.
 */
using DevExpress.Mvvm.DataAnnotations;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
	[IoCRegistration(typeof(IBalanceViewModel), IoCInstantiationType.InstancePerDependency)]
	public class BalanceViewModel : ViewModelBase, IBalanceViewModel
	{
		private IApplicantAccount applicantAccount;
		private IBalance valutenSaldo;
		private IBalance buchSaldo;
		private string bankName;

		public IApplicantAccount ApplicantAccount
		{
			get => applicantAccount;
			set => Set(ref applicantAccount, value);
		}

		public IBalance ValutenSaldo
		{
			get => valutenSaldo;
			set => Set(ref valutenSaldo, value);
		}

		public IBalance BuchSaldo
		{
			get => buchSaldo;
			set => Set(ref buchSaldo, value);
		}

		public string BankName
		{
			get => bankName;
			set => Set(ref bankName, value);
		}

		/// <summary>
		/// Nothing is initialised here, so every property stays null until a caller assigns it.
		/// </summary>
		public BalanceViewModel()
		{
		}
	}
}
