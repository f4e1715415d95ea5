/*
 * Defines a cloneable model of an int mode and firm, two strings and a DateTime.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IDfue : IModel, ICloneable
	{
		#region Properties

		int Mode { get; set; }

		int Firma { get; set; }

		string User { get; set; }

		string Cname { get; set; }

		DateTime Zeit { get; set; }

		#endregion
	}
}
