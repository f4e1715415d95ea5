/*
 * Defines a cloneable field definition with int DbIndex, name and description strings, an
 * ImportExportDbFieldDataTypes value, int Length and Decimals, and a Mandatory flag.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IImportExportDbFieldDefinition : IModel, ICloneable
	{
		#region Properties

		int DbIndex { get; set; }

		string Fieldname { get; set; }

		string Description { get; set; }

		ImportExportDbFieldDataTypes DataType { get; set; }

		int Length { get; set; }

		int Decimals { get; set; }

		bool Mandatory { get; set; }

		#endregion
	}
}
