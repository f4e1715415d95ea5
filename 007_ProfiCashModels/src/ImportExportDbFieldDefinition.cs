/*
 * Describes one database field for import or export: its index, name, description, data type,
 * length, decimal places and whether it is mandatory.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class ImportExportDbFieldDefinition : Model, IImportExportDbFieldDefinition
	{
		public int DbIndex { get; set; }
		public string Fieldname { get; set; }
		public string Description { get; set; }
		public ImportExportDbFieldDataTypes DataType { get; set; }
		public int Length { get; set; }
		public int Decimals { get; set; }
		public bool Mandatory { get; set; }
	}
}
