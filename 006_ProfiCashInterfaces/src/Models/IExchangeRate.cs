/*
 * Defines a cloneable model pairing string codes with a decimal rate and its DateTime.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IExchangeRate : IModel, ICloneable
	{
		#region Properties

		string KurFremd { get; set; }

		string KurLand { get; set; }

		decimal KurKurs { get; set; }

		DateTime KurDatum { get; set; }

		string KurEur { get; set; }

		#endregion
	}
}
