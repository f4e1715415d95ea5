/*
 * Declares the cloneable item view model for one company record, built on
 * IBaseItemViewModel<ICompany> and ICloneable, as a flat list of mostly nullable properties. Every
 * property after the first four carries a MaxLength attribute whose second argument is nonzero
 * only on the three decimal properties. Nr is the only property also marked Required.
 * ICloneable.Clone returns object, so a caller copying an item must cast the result back to this
 * interface.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICompanyItemViewModel : IBaseItemViewModel<ICompany>, ICloneable
    {
		/// <summary>
		/// PwrStat, PwrCode, PwrDate and PwrFbst sit outside the region and carry no attributes, so
		/// no width or required rule is declared for them.
		/// </summary>
		Nullable<Int32> PwrStat { get; set; }

		String PwrCode { get; set; }

		/// <summary>
		/// PwrDate is a String, unlike LastSich and DtaDat below, which are
		/// Nullable&lt;DateTime&gt;.
		/// </summary>
		String PwrDate { get; set; }

		Nullable<Int32> PwrFbst { get; set; }

        #region ProfiCashDB.X_Firma

		/// <summary>
		/// Nullable&lt;Boolean&gt; properties take a width of 1 here and below, and null leaves
		/// such a flag unset rather than false.
		/// </summary>
		[MaxLength(1, 0)]
		Nullable<Boolean> Saldenausgabe { get; set; }

		[MaxLength(261, 0)]
		String Saldenagvzs { get; set; }

		[MaxLength(35, 0)]
		String Saldenadatei { get; set; }

		[MaxLength(35, 0)]
		String Saldensbsng { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> Vopaktiv { get; set; }

		/// <summary>
		/// Nr is Nullable&lt;Int32&gt;, so the type alone still allows null even though the
		/// property is marked Required.
		/// </summary>
		[Required]
		[MaxLength(4, 0)]
		Nullable<Int32> Nr { get; set; }

		[MaxLength(27, 0)]
		String Name { get; set; }

		[MaxLength(35, 0)]
		String Zusatz { get; set; }

		[MaxLength(35, 0)]
		String Addr1 { get; set; }

		[MaxLength(35, 0)]
		String Addr2 { get; set; }

		/// <summary>
		/// Ten-digit numbers use Nullable&lt;Int64&gt; because a value such as 9999999999 exceeds
		/// Int32.MaxValue, 2147483647. The same applies to KalkNr, MgeNr, MgeDNr and AzvNr.
		/// </summary>
		[MaxLength(10, 0)]
		Nullable<Int64> IzvNr { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> DtaNr { get; set; }

		[MaxLength(261, 0)]
		String Disk_Lw { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> Anz_B_Z { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> Vorbelg { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> VorbelgAZV { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> Fibu { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> Kurzprot { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> KundenID { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> KndID_AZV { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> DATEVMT940 { get; set; }

		[MaxLength(3, 0)]
		String TORDEREL_EXT { get; set; }

		[MaxLength(261, 0)]
		String TORDEREL_Pfad { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> TORDERELAscii { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> TORDEREL_ZS { get; set; }

		[MaxLength(10, 0)]
		Nullable<Int64> KalkNr { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> Stkrz { get; set; }

		[MaxLength(10, 0)]
		String Skertrag { get; set; }

		[MaxLength(10, 0)]
		String Skaufwand { get; set; }

		/// <summary>
		/// St1 to St3 are the only decimal properties and the only ones whose second MaxLength
		/// argument is 2 instead of 0.
		/// </summary>
		[MaxLength(4, 2)]
		Nullable<Decimal> St1 { get; set; }

		[MaxLength(4, 2)]
		Nullable<Decimal> St2 { get; set; }

		[MaxLength(4, 2)]
		Nullable<Decimal> St3 { get; set; }

		/// <summary>
		/// Vstkto1 to Vstkto3 and Ustkto1 to Ustkto3 form two triples of 10-character strings,
		/// numbered like St1 to St3, though the interface declares no link between them.
		/// </summary>
		[MaxLength(10, 0)]
		String Vstkto1 { get; set; }

		[MaxLength(10, 0)]
		String Vstkto2 { get; set; }

		[MaxLength(10, 0)]
		String Vstkto3 { get; set; }

		[MaxLength(10, 0)]
		String Ustkto1 { get; set; }

		[MaxLength(10, 0)]
		String Ustkto2 { get; set; }

		[MaxLength(10, 0)]
		String Ustkto3 { get; set; }

		[MaxLength(10, 0)]
		Nullable<Int64> MgeNr { get; set; }

		[MaxLength(10, 0)]
		Nullable<Int64> MgeDNr { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneFrage { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneKat { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneSkonto { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneGrp { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneFUeb { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneBlgNr { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> K_Liste { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> PtkLoesch { get; set; }

		[MaxLength(4, 0)]
		Nullable<Int32> HisLoesch { get; set; }

		[MaxLength(4, 0)]
		Nullable<Int32> UmsLoesch { get; set; }

		[MaxLength(5, 0)]
		Nullable<Int32> RNummer { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> VmkLoesch { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> SichAlle { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneSich { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> SichTurn { get; set; }

		/// <summary>
		/// LastSich and DtaDat are the only DateTime properties in this interface, and both take a
		/// width of 8.
		/// </summary>
		[MaxLength(8, 0)]
		Nullable<DateTime> LastSich { get; set; }

		[MaxLength(35, 0)]
		String SEPALSID { get; set; }

		[MaxLength(64, 0)]
		String Disk_Name { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> MitAssist { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> Printtext { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> VMK2UMS { get; set; }

		[MaxLength(261, 0)]
		String Key_Dir { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> DTA_Crypt { get; set; }

		[MaxLength(3, 0)]
		String TxtSchl { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> TORDEREL_DATS { get; set; }

		[MaxLength(35, 0)]
		String DATEVDATEI { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> VDO2KTO { get; set; }

		[MaxLength(2, 0)]
		Nullable<Int32> ZE_Sepa_LS { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> OhneMeda { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> SEPA_Anz { get; set; }

		[MaxLength(1, 0)]
		Nullable<Int32> OhneRueckF { get; set; }

		[MaxLength(10, 0)]
		Nullable<Int64> AzvNr { get; set; }

		[MaxLength(8, 0)]
		Nullable<DateTime> DtaDat { get; set; }

		[MaxLength(2, 0)]
		Nullable<Int32> DtaLtNr { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> CAMTexport { get; set; }

		[MaxLength(261, 0)]
		String CAMT_Pfad { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> MitUltimat { get; set; }

		[MaxLength(2, 0)]
		Nullable<Int32> KursTage { get; set; }

        #endregion
    }
}
