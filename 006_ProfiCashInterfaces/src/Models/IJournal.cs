/*
 * Declares a cloneable journal entry whose Datum and Zeit are plain integers rather than DateTime,
 * alongside User, Datei, Titel and Alias strings.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IJournal : IModel, ICloneable
  {
    int Datum { get; set; }

    int Zeit { get; set; }

    string User { get; set; }

    string Datei { get; set; }

    string Titel { get; set; }

    string Alias { get; set; }
  }
}
