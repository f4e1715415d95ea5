/*
 * Declares a cloneable text entry with an integer Nr, a TextValue string and a KeyField string.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IText : IModel, ICloneable
  {
    int Nr { get; set; }

    string TextValue { get; set; }

    string KeyField { get; set; }
  }
}
