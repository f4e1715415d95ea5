/*
 * Holds one field mapping for an import or export file: an optional position, a chosen format and
 * a list of predefined formats, tied to a database field definition. Position and Format notify
 * bindings on every set, even when the value does not change.
 */
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
   public class ImportExportFileFieldDefinition : PropertyChangedBase
   {
      private int? position;
      private string format;
      private ObservableCollection<string> predefinedFormats;

      public int? Position
      {
         get { return position; }
         set
         {
            position = value;
            RaisePropertyChanged(() => Position);
         }
      }

      public string Format
      {
         get { return format; }
         set
         {
            format = value;
            RaisePropertyChanged(() => Format);
         }
      }

      /// <summary>
      /// Created on first read and kept afterwards, so this property never returns null.
      /// </summary>
      public ObservableCollection<string> PredefinedFormats
         => predefinedFormats ?? (predefinedFormats = new ObservableCollection<string>());

      public IImportExportDbFieldDefinition DbFieldDefinition { get; set; }
   }
}
