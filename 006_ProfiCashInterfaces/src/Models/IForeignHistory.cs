/*
 * Defines a cloneable history record that largely mirrors IForeignOrders with His instead of Auf
 * prefixes, but adds full HisAbs and HisEmp blocks (Na, Lk, Sw, Kt, B1 to B3), HisOption, HisJobnr
 * and HisAuflfd.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IForeignHistory : IModel, ICloneable
	{
		#region Properties

		long HisLfd { get; set; }

		string HisAbsId { get; set; }

		string HisAbsNa { get; set; }

		string HisAbsLk { get; set; }

		string HisAbsSw { get; set; }

		string HisAbsKt { get; set; }

		string HisAbsB1 { get; set; }

		string HisAbsB2 { get; set; }

		string HisAbsB3 { get; set; }

		string HisOption { get; set; }

		string HisEmpId { get; set; }

		string HisEmpNa { get; set; }

		string HisEmpLk { get; set; }

		string HisEmpSw { get; set; }

		string HisEmpKt { get; set; }

		string HisEmpB1 { get; set; }

		string HisEmpB2 { get; set; }

		string HisEmpB3 { get; set; }

		DateTime HisFaell { get; set; }

		string HisArt { get; set; }

		string HisZusa { get; set; }

		/// <summary>
		/// HisBetr, HisKurs, HisGeb and HisNetto are separate settable decimals; the interface
		/// computes none of them from the others, so the implementer or caller keeps them
		/// consistent.
		/// </summary>
		decimal HisBetr { get; set; }

		decimal HisKurs { get; set; }

		decimal HisGeb { get; set; }

		decimal HisNetto { get; set; }

		string HisZweck1 { get; set; }

		string HisZweck2 { get; set; }

		string HisZweck3 { get; set; }

		string HisZweck4 { get; set; }

		DateTime HisDatAus1 { get; set; }

		string HisAbsRef { get; set; }

		string HisTrCode { get; set; }

		DateTime HisDatRec1 { get; set; }

		string HisEmpRef { get; set; }

		DateTime HisDatAus2 { get; set; }

		string HisWkz { get; set; }

		/// <summary>
		/// HisMeldkz is a bool while HisMeldAnz is a string.
		/// </summary>
		bool HisMeldkz { get; set; }

		string HisMeldAnz { get; set; }

		string HisNeu { get; set; }

		string HisGebZuL { get; set; }

		int HisJobnr { get; set; }

		int HisW1 { get; set; }

		int HisW2 { get; set; }

		int HisW3 { get; set; }

		int HisW4 { get; set; }

		string HisWText { get; set; }

		string HisOrd1 { get; set; }

		string HisOrd2 { get; set; }

		int HisLfdBan { get; set; }

		int HisGrp { get; set; }

		string HisTurnus { get; set; }

		DateTime HisEnde { get; set; }

		DateTime HisLAusf { get; set; }

		DateTime HisBegin { get; set; }

		/// <summary>
		/// HisRW1 is bool here, while IForeignOrders declares AufRW1 as int, so copying between the
		/// two models needs a conversion.
		/// </summary>
		bool HisAbr { get; set; }

		decimal HisEurGeg { get; set; }

		string HisStell { get; set; }

		decimal HisKursEur { get; set; }

		/// <summary>
		/// The 95 suffix marks a second decimal amount and rate held beside HisBetr and HisKurs.
		/// </summary>
		decimal HisBetr95 { get; set; }

		decimal HisKurs95 { get; set; }

		bool HisRW1 { get; set; }

		/// <summary>
		/// HisAuflfd is long, the same type as AufLfd in IForeignOrders.
		/// </summary>
		long HisAuflfd { get; set; }

		string HisBelegNr { get; set; }

		string HisAbsIdGe { get; set; }

		long HisKtoGeb { get; set; }

		int HisBLZGeb { get; set; }

		string HisWKZGeb { get; set; }

		int HisHBCIkz { get; set; }

		int HisHBCIlkz { get; set; }

		/// <summary>
		/// Ref_Auftr, Ref_Mandat, Dat_Mandat and LS_Art carry the same names and types in
		/// IForeignOrders and IHistory.
		/// </summary>
		string Ref_Auftr { get; set; }

		string Ref_Mandat { get; set; }

		DateTime Dat_Mandat { get; set; }

		int LS_Art { get; set; }

		#endregion
	}
}
