/*
 * Defines a cloneable history record with long LfdNr, A- and E-prefixed account data, fourteen
 * Zweck lines, decimal amounts, Ums link values, Fibu codes, IBAN and BIC strings and mandate
 * fields.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IHistory : IModel, ICloneable
	{
		#region Properties

		long LfdNr { get; set; }

		string AAlias { get; set; }

		int ABLZ { get; set; }

		long AKtoNr { get; set; }

		string EName { get; set; }

		int EBLZ { get; set; }

		long EKtoNr { get; set; }

		string Zweck1 { get; set; }

		string Zweck2 { get; set; }

		decimal Betrag { get; set; }

		/// <summary>
		/// faellig is lowercase, as are bank_vw, abweichAG and abweichKnd; implementations must
		/// match these names exactly because C# member names are case-sensitive.
		/// </summary>
		DateTime faellig { get; set; }

		string Turnus { get; set; }

		int Gruppe { get; set; }

		string TxtSchl { get; set; }

		string Jahr { get; set; }

		/// <summary>
		/// Brutto, Skontopro, Skontoabs, Mwstpro, Mwstabs, Netto and Betrag are independent
		/// decimals; the interface derives none of them from the others.
		/// </summary>
		decimal Brutto { get; set; }

		decimal Skontopro { get; set; }

		decimal Skontoabs { get; set; }

		/// <summary>
		/// Zweck1 to Zweck14 are fourteen fixed string slots; Zweck3 onward are declared after the
		/// amount fields.
		/// </summary>
		string Zweck3 { get; set; }

		string Zweck4 { get; set; }

		string Zweck5 { get; set; }

		string Zweck6 { get; set; }

		string Zweck7 { get; set; }

		string Zweck8 { get; set; }

		string Zweck9 { get; set; }

		string Zweck10 { get; set; }

		string Zweck11 { get; set; }

		string Zweck12 { get; set; }

		string Zweck13 { get; set; }

		string Zweck14 { get; set; }

		string Absname { get; set; }

		string Empname { get; set; }

		int Jobnr { get; set; }

		decimal Summe { get; set; }

		string BelegNr { get; set; }

		DateTime UmsBuDat { get; set; }

		/// <summary>
		/// UmsZeit is an int, held apart from the DateTime UmsBuDat.
		/// </summary>
		int UmsZeit { get; set; }

		long UmsLfdnr { get; set; }

		int SplLfdnr { get; set; }

		string Kategorie { get; set; }

		string UKategorie { get; set; }

		string Fibu { get; set; }

		decimal Mwstpro { get; set; }

		decimal Mwstabs { get; set; }

		decimal Netto { get; set; }

		string EFibu { get; set; }

		string AFibu { get; set; }

		string StFibu { get; set; }

		string SkFibu { get; set; }

		long LfdNrIZV { get; set; }

		string WKZ { get; set; }

		string EIBAN { get; set; }

		string ESwift { get; set; }

		bool bank_vw { get; set; }

		string AIBAN { get; set; }

		string ABIC { get; set; }

		string Ref_Auftr { get; set; }

		string Ref_Mandat { get; set; }

		DateTime Dat_Mandat { get; set; }

		int LS_Art { get; set; }

		string VerwSchl { get; set; }

		string abweichAG { get; set; }

		string abweichKnd { get; set; }

		#endregion
	}
}
