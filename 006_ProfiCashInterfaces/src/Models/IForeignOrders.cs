/*
 * Defines a cloneable model of one order with long AufLfd, Abs and Emp ids, DateTime dates,
 * decimal amounts, four Zweck lines and int and string codes; most members reappear in
 * IForeignHistory under His names.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IForeignOrders : IModel, ICloneable
	{
		#region Properties

		long AufLfd { get; set; }

		string AufAbsId { get; set; }

		string AufEmpId { get; set; }

		string AufEmpSw { get; set; }

		string AufEmpKt { get; set; }

		DateTime AufFaell { get; set; }

		string AufArt { get; set; }

		string AufZusa { get; set; }

		/// <summary>
		/// AufBetr, AufKurs, AufGeb and AufNetto are independent decimals; nothing in the contract
		/// derives AufNetto from the others.
		/// </summary>
		decimal AufBetr { get; set; }

		decimal AufKurs { get; set; }

		decimal AufGeb { get; set; }

		decimal AufNetto { get; set; }

		string AufZweck1 { get; set; }

		string AufZweck2 { get; set; }

		string AufZweck3 { get; set; }

		string AufZweck4 { get; set; }

		DateTime AufDatAus1 { get; set; }

		string AufAbsRef { get; set; }

		string AufTrCode { get; set; }

		DateTime AufDatRec1 { get; set; }

		string AufEmpRef { get; set; }

		DateTime AufDatAus2 { get; set; }

		string AufWkz { get; set; }

		bool AufMeldkz { get; set; }

		string AufMeldAnz { get; set; }

		string AufNeu { get; set; }

		string AufGebZuL { get; set; }

		int AufW1 { get; set; }

		int AufW2 { get; set; }

		int AufW3 { get; set; }

		int AufW4 { get; set; }

		string AufWText { get; set; }

		string AufOrd1 { get; set; }

		string AufOrd2 { get; set; }

		int AufLfdBan { get; set; }

		/// <summary>
		/// AufRW1 is an int, unlike the bool HisRW1 of IForeignHistory.
		/// </summary>
		int AufRW1 { get; set; }

		int AufGrp { get; set; }

		string AufTurnus { get; set; }

		DateTime AufEnde { get; set; }

		DateTime AufLAusf { get; set; }

		DateTime AufBegin { get; set; }

		/// <summary>
		/// AufNFael and AufUPD have no counterpart in IForeignHistory.
		/// </summary>
		DateTime AufNFael { get; set; }

		bool AufAbr { get; set; }

		decimal AufEurGeg { get; set; }

		string AufStell { get; set; }

		decimal AufKursEur { get; set; }

		/// <summary>
		/// AufBetr95 and AufKurs95 are second decimal amount and rate fields beside AufBetr and
		/// AufKurs.
		/// </summary>
		decimal AufBetr95 { get; set; }

		decimal AufKurs95 { get; set; }

		string AufUPD { get; set; }

		string AufBelegNr { get; set; }

		string AufAbsIdGe { get; set; }

		long AufKtoGeb { get; set; }

		int AufBLZGeb { get; set; }

		string AufWKZGeb { get; set; }

		/// <summary>
		/// AufHBCIkz and AufHBCIlkz are ints, matching HisHBCIkz and HisHBCIlkz.
		/// </summary>
		int AufHBCIkz { get; set; }

		int AufHBCIlkz { get; set; }

		string Ref_Auftr { get; set; }

		string Ref_Mandat { get; set; }

		DateTime Dat_Mandat { get; set; }

		int LS_Art { get; set; }

		#endregion
	}
}
