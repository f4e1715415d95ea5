/*
 * Defines a cloneable model with int Nr, Name, two Zweck strings, a decimal Betrag, begin and end
 * dates and string codes.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IForeignOrderGroup : IModel, ICloneable
	{
		#region Properties

		int Nr { get; set; }

		string Name { get; set; }

		string Zweck1 { get; set; }

		string Zweck2 { get; set; }

		decimal Betrag { get; set; }

		DateTime Beginn { get; set; }

		DateTime Ende { get; set; }

		string Turnus { get; set; }

		string Art { get; set; }

		string Gebzul { get; set; }

		int W1 { get; set; }

		string BelegNr { get; set; }

		/// <summary>
		/// Get-only, so the implementation supplies this value; it cannot be assigned through the
		/// interface.
		/// </summary>
		string NrAndName { get; }

		#endregion
	}
}
