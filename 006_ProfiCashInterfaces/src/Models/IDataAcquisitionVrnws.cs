/*
 * Defines a cloneable model with a password, a from-server flag, and server database, login, URL
 * and port settings held as strings.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IDataAcquisitionVrnws : IModel, ICloneable
	{
		#region Properties

		string Password { get; set; }

		bool IsFromServer { get; set; }

		string ServerDbName { get; set; }

		string ServerUsername { get; set; }

		string ServerPassword { get; set; }

		string ServerUrl { get; set; }

		string ServerPort { get; set; }

		#endregion
	}
}
