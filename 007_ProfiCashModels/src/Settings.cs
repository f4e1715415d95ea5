/*
 * Answers feature questions by reading flags of the company passed to Init; Init must run first,
 * since every check dereferences that company. Flags named Ohne..., KundenID and KndID_AZV are
 * inverted, so OhneKat false means categories are enabled; Fibu, MitUltimat and Vopaktiv are
 * returned unchanged.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	/// <summary>
	/// Abstraction for accessing the global settings of a company.
	/// </summary>
	public class Settings : ISettings
	{
		private ICompany company;

		public void Init( ICompany company )
		{
			this.company = company;
		}

		public bool IsCategoriesEnabled()
		{
			return ! this.company.OhneKat;
		}

		public bool IsCustomerIdEnabled()
		{
			return ! this.company.KundenID;
		}

		public bool IsForeignCustomerIdEnabled()
		{
			return ! this.company.KndID_AZV;
		}

		public bool IsFibuEnabled()
		{
			return this.company.Fibu;
		}

		public bool IsSkontoEnabled()
		{
			return ! this.company.OhneSkonto;
		}

		public bool IsAlternativeCustomerEnabled()
		{
			return this.company.MitUltimat;
		}

		public bool IsOrderGrpEnabled()
		{
			return ! this.company.OhneGrp;
		}

		public bool IsMedaEnabled()
		{
			return ! this.company.OhneMeda;
		}

		public bool IsBelegNrEnabled()
		{
			return ! this.company.OhneBlgNr;
		}

		public bool IsVopEnabled()
		{
			return this.company.Vopaktiv;
		}
	}
}
