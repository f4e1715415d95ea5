/*
 * Declares the editable fields of a Bpd item, each with a maximum length. USER and BPDNAME are the
 * only required members.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Represents an item view model for a Bpd entity.
	/// </summary>
	public interface IBpdItemViewModel : IBaseItemViewModel<IBpd>, IViewModelItemBase<IBpd>
	{
		#region Properties
		[Required]
		[MaxLength(20)]
		string USER { get; set; }

		/// <summary>
		/// The limit of 18 matches the Bpd field on the applicant account item view model.
		/// </summary>
		[Required]
		[MaxLength(18)]
		string BPDNAME { get; set; }

		/// <summary>
		/// BLZ is a nullable int limited to 8 here, as it is on the bank and balance items.
		/// </summary>
		[MaxLength(8)]
		int? BLZ { get; set; }

		[MaxLength(8)]
		string UERID { get; set; }

		[MaxLength(16)]
		string PASS { get; set; }

		[MaxLength(8)]
		string SKEY_A004 { get; set; }

		[MaxLength(8)]
		string SKEY { get; set; }

		[MaxLength(1)]
		int? DFUEVERF { get; set; }

		[MaxLength(1)]
		int? ANZPINS { get; set; }

		[MaxLength(8)]
		string KNDID { get; set; }

		/// <summary>
		/// HOSTNUA and URL allow 80 characters, the longest limit in this interface.
		/// </summary>
		[MaxLength(80)]
		string HOSTNUA { get; set; }

		[MaxLength(80)]
		string URL { get; set; }

		[MaxLength(8)]
		string HOSTNAME { get; set; }

		[MaxLength(8)]
		string HOSTEBICS { get; set; }

		[MaxLength(5)]
		int? BPZ { get; set; }

		/// <summary>
		/// KOMPR_G and KOMPR_P are nullable booleans with MaxLength(1).
		/// </summary>
		[MaxLength(1)]
		bool? KOMPR_G { get; set; }

		[MaxLength(1)]
		bool? KOMPR_P { get; set; }

		[MaxLength(1)]
		string MEDIUM { get; set; }

		[MaxLength(64)]
		string MEDIUM_ID { get; set; }

		[MaxLength(1)]
		string STATUS { get; set; }

		[MaxLength(1)]
		int? EBICSVERS { get; set; }

		[MaxLength(1)]
		bool? BGLZETTEL { get; set; }

		[MaxLength(1)]
		bool? OHNE_VEU { get; set; }

		[MaxLength(2)]
		int? EU_VERSION { get; set; }

		/// <summary>
		/// LEN_A00, LEN_X00 and LEN_E00 share a limit of six.
		/// </summary>
		[MaxLength(6)]
		int? LEN_A00 { get; set; }

		[MaxLength(6)]
		int? LEN_X00 { get; set; }

		[MaxLength(6)]
		int? LEN_E00 { get; set; }

		[MaxLength(1)]
		bool? PROTOKOLL { get; set; }
		#endregion
	}
}
