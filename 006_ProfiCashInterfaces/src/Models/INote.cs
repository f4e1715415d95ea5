/*
 * Declares a cloneable model holding a single Info string.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface INote : IModel, ICloneable
  {
    string Info { get; set; }
  }
}
