namespace ProfiCash.Interfaces.Models
{
	using System;
	using System.Collections.Generic;

	using ProfiCash.Interfaces.Models.Base;

	/// <summary>
	/// User parameter file model. Its account list may be unset, which IsUpdKontoListExisting
	/// reports.
	/// </summary>
	public interface IFileUpd : IModel, ICloneable
	{
		#region Properties

		string Filename { get; set; }

		string Version { get; set; }

		string Datum { get; set; }

		string HbciID { get; set; }

		string Benutzerkennung { get; set; }

		List<IUpdKonto> KontoList { get; set; }

		/// <summary>
		///   Gets a value indicating whether the UPD exist or not.
		/// </summary>
		bool IsUpdExisting { get; }

		/// <summary>
		///   Gets a value indicating whether the KOnto lsit exist or not.
		/// </summary>
		bool IsUpdKontoListExisting { get; }

		#endregion
	}
}
