/*
 * Declares a cloneable record that combines a User string and a Menue string with an integer Art.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IMenurights : IModel, ICloneable
  {
    string User { get; set; }
    
    int Art { get; set; }
    
    string Menue { get; set; }
  }
}
