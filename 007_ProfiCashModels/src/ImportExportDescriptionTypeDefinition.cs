/*
 * Describes one import or export description type by name and enum value, with a legacy type
 * string, a mask ID and flags for import and amounts.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class ImportExportDescriptionTypeDefinition : Model, IImportExportDescriptionTypeDefinition
	{
		public string Name { get; set; }
		public ImportExportDescriptionType Value { get; set; }
		public string LegacyType { get; set; }
		public int MaskID { get; set; }
		public bool IsImport { get; set; }
		public bool HasAmounts { get; set; }
	}
}
