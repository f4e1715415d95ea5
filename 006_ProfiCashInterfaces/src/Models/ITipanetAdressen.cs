/*
 * Declares a cloneable address record identified by AbsAdrId. It holds a numeric code and an Iso
 * code, four Tip text lines, an integer LzbNr and a long FrNr.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface ITipanetAdressen : IModel, ICloneable
  {
    string AbsAdrId { get; set; }

    int AbsAdrLkz { get; set; }

    string AbsAdrIso { get; set; }

    string AbsAdrTip1 { get; set; }

    string AbsAdrTip2 { get; set; }

    string AbsAdrTip3 { get; set; }

    string AbsAdrTip4 { get; set; }

    int LzbNr { get; set; }

    long FrNr { get; set; }
  }
}
