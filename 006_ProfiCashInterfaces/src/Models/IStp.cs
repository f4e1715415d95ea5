/*
 * Declares a cloneable record identified by an Iso string. It has a Name, three separate DateTime
 * values and a NotEu flag.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IStp : IModel, ICloneable
  {
    string Iso { get; set; }

    string Name { get; set; }

    DateTime Datum { get; set; }

    DateTime DatumSepa { get; set; }

    DateTime DatumEu { get; set; }

    bool NotEu { get; set; }
  }
}
