/*
 * Defines a cloneable model with one wide set of uppercase read-write properties: an alias and
 * long LFDNR, totals with currency strings, name and reference fields, and decimal, int, DateTime
 * and bool values.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IDepotinformation : IModel, ICloneable
	{
		#region Properties

		string ALIAS { get; set; }

		long LFDNR { get; set; }

		decimal GESAMTWERT { get; set; }

		string GESAMTWKZ { get; set; }

		DateTime STICHTAG { get; set; }

		string WPNAME { get; set; }

		string WPREFCODE { get; set; }

		int WPREFART { get; set; }

		decimal WPANZAHL { get; set; }

		decimal WPKURS { get; set; }

		string KURSWKZ { get; set; }

		DateTime KURSDATUM { get; set; }

		/// <summary>
		/// The _N and _P suffixes form two parallel triples (STCKZINS decimal, ZINSTAGE int,
		/// ZINSWKZ string) that the contract keeps independent of each other.
		/// </summary>
		decimal STCKZINS_N { get; set; }

		int ZINSTAGE_N { get; set; }

		string ZINSWKZ_N { get; set; }

		decimal STCKZINS_P { get; set; }

		int ZINSTAGE_P { get; set; }

		string ZINSWKZ_P { get; set; }

		decimal DEVKURS { get; set; }

		decimal WPWERT { get; set; }

		string WERTWKZ { get; set; }

		string CODEWORT { get; set; }

		string DEPOTWKZ { get; set; }

		int WPART { get; set; }

		int ABRECHART { get; set; }

		string LAGERLAND { get; set; }

		int VERWAHRART { get; set; }

		int BRANCHE { get; set; }

		string EMITLAND { get; set; }

		int EMITKEY { get; set; }

		DateTime SPERRE { get; set; }

		string SPERRTEXT { get; set; }

		DateTime FAELLIG { get; set; }

		string SYMBOL { get; set; }

		string SCHLUESSEL { get; set; }

		/// <summary>
		/// VERFALL is a string, while FAELLIG above is a DateTime.
		/// </summary>
		string VERFALL { get; set; }

		decimal BASISPREIS { get; set; }

		string BASISWKZ { get; set; }

		int BUCHVERS { get; set; }

		string UNIT { get; set; }

		string UNDERLYING { get; set; }

		/// <summary>
		/// KAUFKURS_J is a bool set apart from KAUFSUMME and KAUFDATUM.
		/// </summary>
		bool KAUFKURS_J { get; set; }

		decimal KAUFSUMME { get; set; }

		DateTime KAUFDATUM { get; set; }

		string KAT { get; set; }

		string UKAT { get; set; }

		string INFO { get; set; }

		int STATUS { get; set; }

		#endregion
	}
}
