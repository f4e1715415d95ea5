/*
 * Declares a cloneable per-LKZ record. It has UEB and SCH flags, each with a decimal VON and BIS
 * pair, plus LKZKURZ, WKZ, NAME and a GEB flag.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface ITipa : IModel, ICloneable
  {
    string LKZ { get; set; }

    bool UEB { get; set; }

    bool SCH { get; set; }

    /// <summary>
    /// Nothing here requires UEBVON to be at most UEBBIS, or SCHVON to be at most SCHBIS.
    /// </summary>
    decimal UEBVON { get; set; }

    decimal UEBBIS { get; set; }

    decimal SCHVON { get; set; }

    decimal SCHBIS { get; set; }

    int LKZKURZ { get; set; }

    string WKZ { get; set; }

    string NAME { get; set; }

    bool GEB { get; set; }
  }
}
