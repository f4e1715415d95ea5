/*
 * Declares a cloneable model that pairs an integer Art with a Zweck text.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IPurpose : IModel, ICloneable
  {
    int Art { get; set; }

    string Zweck { get; set; }
  }
}
