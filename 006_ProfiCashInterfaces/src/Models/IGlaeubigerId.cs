/*
 * Defines a cloneable model with SEPA_LS_ID, Alias, Name and two address lines, all strings.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IGlaeubigerId : IModel, ICloneable
	{
		#region Properties

		string SEPA_LS_ID { get; set; }

		string Alias { get; set; }

		string Name { get; set; }

		string Addr1 { get; set; }

		string Addr2 { get; set; }

		#endregion
	}
}
