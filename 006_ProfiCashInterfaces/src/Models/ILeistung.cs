/*
 * Declares a cloneable model with two integers, WirtKz and WirtArt, and one string, WirtBez.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface ILeistung : IModel, ICloneable
  {
    int WirtKz { get; set; }

    string WirtBez { get; set; }

    int WirtArt { get; set; }
  }
}
