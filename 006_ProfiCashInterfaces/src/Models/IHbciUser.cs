/*
 * Defines a cloneable user record with string USER and HBCIID, int BLZ, string login fields, int
 * mode codes, address and SICHDAT strings, and numbered ZSV and AZS slots.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IHbciUser : IModel, ICloneable
	{
		#region Properties

		string USER { get; set; }

		string HBCIID { get; set; }

		int BLZ { get; set; }

		string BENUTZER { get; set; }

		string KUNDENID { get; set; }

		string PIN { get; set; }

		int KOMMPARA { get; set; }

		int MEDIUM { get; set; }

		int VERFAHREN { get; set; }

		string ADRESSE_1 { get; set; }

		string ADRESSE_2 { get; set; }

		string ZUSATZ_2 { get; set; }

		string SICHDAT { get; set; }

		string ID_SICHDAT { get; set; }

		string NAME_SICHD { get; set; }

		string FLAG { get; set; }

		/// <summary>
		/// OKOMMPARA, OADRESSE and OZUSATZ repeat the types of KOMMPARA, ADRESSE and ZUSATZ under
		/// an O prefix as separate, independently settable values.
		/// </summary>
		int OKOMMPARA { get; set; }

		string OADRESSE { get; set; }

		string OZUSATZ { get; set; }

		/// <summary>
		/// The MTT_ members group a DateTime, a long and an int.
		/// </summary>
		DateTime MTT_DATUM { get; set; }

		long MTT_NR { get; set; }

		int MTT_STATUS { get; set; }

		bool OHNE_UPD { get; set; }

		int KEYNR { get; set; }

		int MODLEN { get; set; }

		string ZSV_TLN { get; set; }

		string ZSV_ALIAS { get; set; }

		string ZSV_TANMED { get; set; }

		int ZSV { get; set; }

		/// <summary>
		/// ZSV_1 to ZSV_10 are ten separate string slots, not a collection, so adding another one
		/// needs a new property.
		/// </summary>
		string ZSV_1 { get; set; }

		string ZSV_2 { get; set; }

		string ZSV_3 { get; set; }

		string ZSV_4 { get; set; }

		string ZSV_5 { get; set; }

		string ZSV_6 { get; set; }

		string ZSV_7 { get; set; }

		string ZSV_8 { get; set; }

		string ZSV_9 { get; set; }

		string ZSV_10 { get; set; }

		string CID { get; set; }

		bool AUTO_QTG { get; set; }

		int AZS { get; set; }

		int AZS_1 { get; set; }

		#endregion
	}
}
