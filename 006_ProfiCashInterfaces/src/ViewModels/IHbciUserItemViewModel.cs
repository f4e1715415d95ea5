/*
 * Editor bindings for an HBCI user over IHbciUser: a flat list of nullable value or string
 * properties, each limited by MaxLength, of which only USER and HBCIID are required.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IHbciUserItemViewModel : IBaseItemViewModel<IHbciUser>
	{
        #region Binding Properties (for editor)

		/// <summary>
		/// USER and HBCIID are the only Required fields; their limits of 20 and 18 match those on
		/// IHbciAccountItemViewModel.
		/// </summary>
		[Required, MaxLength(20)] string USER { get; set; }
		[Required, MaxLength(18)] string HBCIID { get; set; }
		[MaxLength(8)] int? BLZ { get; set; }
		[MaxLength(30)] string BENUTZER { get; set; }
		[MaxLength(30)] string KUNDENID { get; set; }
		/// <summary>
		/// PIN is an ordinary settable string, bound like the other editor fields, and its limit of
		/// 99 is its only constraint here.
		/// </summary>
		[MaxLength(99)] string PIN { get; set; }
		[MaxLength(1)] int? KOMMPARA { get; set; }
		[MaxLength(1)] int? MEDIUM { get; set; }
		[MaxLength(1)] int? VERFAHREN { get; set; }
		[MaxLength(127)] string ADRESSE_1 { get; set; }
		[MaxLength(33)] string ADRESSE_2 { get; set; }
		[MaxLength(80)] string ZUSATZ_2 { get; set; }
		/// <summary>
		/// SICHDAT is a string limited to 8, whereas MTT_DATUM further down uses DateTime? with the
		/// same limit.
		/// </summary>
		[MaxLength(8)] string SICHDAT { get; set; }
		[MaxLength(30)] string ID_SICHDAT { get; set; }
		[MaxLength(261)]string NAME_SICHD { get; set; }
		[MaxLength(1)] string FLAG { get; set; }
		[MaxLength(1)] int? OKOMMPARA { get; set; }
		[MaxLength(80)] string OADRESSE { get; set; }
		[MaxLength(80)] string OZUSATZ { get; set; }
		[MaxLength(8)] DateTime? MTT_DATUM { get; set; }
		[MaxLength(15)] long? MTT_NR { get; set; }
		[MaxLength(1)] int? MTT_STATUS { get; set; }
		[MaxLength(1)] bool? OHNE_UPD { get; set; }
		[MaxLength(2)] int? KEYNR { get; set; }
		[MaxLength(5)] int? MODLEN { get; set; }
		[MaxLength(20)] string ZSV_TLN { get; set; }
		[MaxLength(35)] string ZSV_ALIAS { get; set; }
		[MaxLength(32)] string ZSV_TANMED { get; set; }
		[MaxLength(2)] int? ZSV { get; set; }
		/// <summary>
		/// ZSV_1 to ZSV_10 are ten string slots of equal width 30.
		/// </summary>
		[MaxLength(30)] string ZSV_1 { get; set; }
		[MaxLength(30)] string ZSV_2 { get; set; }
		[MaxLength(30)] string ZSV_3 { get; set; }
		[MaxLength(30)] string ZSV_4 { get; set; }
		[MaxLength(30)] string ZSV_5 { get; set; }
		[MaxLength(30)] string ZSV_6 { get; set; }
		[MaxLength(30)] string ZSV_7 { get; set; }
		[MaxLength(30)] string ZSV_8 { get; set; }
		[MaxLength(30)] string ZSV_9 { get; set; }
		[MaxLength(30)] string ZSV_10 { get; set; }
		[MaxLength(64)] string CID { get; set; }
		[MaxLength(1)] bool? AUTO_QTG { get; set; }
		[MaxLength(1)] int? AZS { get; set; }
		[MaxLength(3)] int? AZS_1 { get; set; }

        #endregion
	}
}
