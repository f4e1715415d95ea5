/*
 * Defines a cloneable model of three strings, KTOID, USER and HBCIID; the last two share names
 * with IHbciUser.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IHbciAccount : IModel, ICloneable
	{
		#region Properties

		string KTOID { get; set; }

		string USER { get; set; }

		string HBCIID { get; set; }

		#endregion
	}
}
