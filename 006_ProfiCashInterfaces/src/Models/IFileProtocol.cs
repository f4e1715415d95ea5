/*
 * Defines a cloneable model with file name, string date, type and extension strings, and a list of
 * protocol entries.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using System.Collections.Generic;

	using ProfiCash.Interfaces.Models.Base;

	public interface IFileProtocol : IModel, ICloneable
	{
		#region Properties

		string Filename { get; set; }

		string Datum { get; set; }

		string Typ { get; set; }

		string Ext { get; set; }

		List<IProtocolEntry> ProtocolLines { get; set; }

		#endregion
	}
}
