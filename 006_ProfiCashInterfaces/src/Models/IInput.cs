/*
 * Declares a cloneable model that holds four free string values, Input1 through Input4, with no
 * constraints between them.
 */
namespace ProfiCash.Interfaces.Models
{
  using ProfiCash.Interfaces.Models.Base;
  using System;

  public interface IInput : IModel, ICloneable
  {
    string Input1 { get; set; }
    string Input2 { get; set; }
    string Input3 { get; set; }
    string Input4 { get; set; }
  }
}
