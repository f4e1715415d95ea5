/*
 * Defines a cloneable depot model with int and long account numbers, a decimal price, quantity,
 * limit and value, and a string currency code for each.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IDepot : IModel, ICloneable
	{
		#region Properties

		string DepotValue { get; set; }

		string Depot_Inh { get; set; }

		int Depot_Blz { get; set; }

		long Depot_Nr { get; set; }

		long Kto_Nr { get; set; }

		string Wknr { get; set; }

		string Bezeichnung { get; set; }

		decimal Kurs { get; set; }

		string Kurs_Wkz { get; set; }

		DateTime Kurs_Datum { get; set; }

		/// <summary>
		/// Kurs_Zeit is a string kept apart from the DateTime Kurs_Datum, so this contract carries
		/// no time in that date value.
		/// </summary>
		string Kurs_Zeit { get; set; }

		decimal Stk_Nom { get; set; }

		decimal Limit { get; set; }

		string Limit_Wkz { get; set; }

		decimal Wert { get; set; }

		string Wert_Wkz { get; set; }

		string Boerse { get; set; }

		DateTime Datum { get; set; }

		string Telefon { get; set; }

		#endregion
	}
}
