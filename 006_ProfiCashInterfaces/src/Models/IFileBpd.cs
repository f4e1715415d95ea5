namespace ProfiCash.Interfaces.Models
{
	using System;
	using System.Collections.Generic;

	using ProfiCash.Interfaces.Models.Base;

	/// <summary>
	/// Bank parameter file model. Version and Datum are plain strings and are not parsed as dates
	/// here.
	/// </summary>
	public interface IFileBpd : IModel, ICloneable
	{
		#region Properties

		string Filename { get; set; }

		string BLZ { get; set; }

		string Name { get; set; }

		string Version { get; set; }

		string Datum { get; set; }

		/// <summary>
		/// The full entries and the bare name list are two separate collections, and either one may
		/// be unset.
		/// </summary>
		List<IBpdGv> BpdGvList { get; set; }

		List<string> GvList { get; set; }

		string HbciVersion { get; set; }

		string PinTanAdresse { get; set; }

		string HbciAdresse { get; set; }

		string Sicherheitsverfahren { get; set; }

		/// <summary>
		/// This property name is spelled as it stands; implementations and bindings must use the
		/// same spelling.
		/// </summary>
		string TanVerfahen { get; set; }

		/// <summary>
		/// This flag is set from outside and is not derived from the address or procedure fields.
		/// </summary>
		bool PinTanPossible { get; set; }

		/// <summary>
		///   Gets a value indicating whether the BPD exist or not.
		/// </summary>
		bool IsBpdExisting { get; }

		/// <summary>
		///   Gets a value indicating whether the GV lsit exist or not.
		/// </summary>
		bool IsBpdGvListExisting { get; }

		#endregion
	}
}
