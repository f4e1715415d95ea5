/*
 * Defines a cloneable model with two string properties, GRUNDTXT and GRUNDLANG.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IGrund : IModel, ICloneable
	{
		#region Properties

		string GRUNDTXT { get; set; }

		string GRUNDLANG { get; set; }

		#endregion
	}
}
