/*
 * Defines a cloneable model with a file name, string version and date, and string-keyed update
 * entries.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using System.Collections.Generic;

	using ProfiCash.Interfaces.Models.Base;

	public interface IFileInfoHtm : IModel, ICloneable
	{
		#region Properties

		string Filename { get; set; }

		string Version { get; set; }

		string Datum { get; set; }

		Dictionary<string, IUpdateEntry> UpdateList { get; set; }

		#endregion
	}
}
