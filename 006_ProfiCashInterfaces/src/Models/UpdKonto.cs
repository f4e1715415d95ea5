/*
 * Declares two plain, non-cloneable contracts. IUpdKonto describes an account whose fields,
 * including BLZ and Tageslimit, are all strings, and it owns a list of IUpdGv entries. Each IUpdGv
 * is a Bezeichnung with an integer Unterschriften count.
 */
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Models
{
  public interface IUpdGv
  {
    string Bezeichnung { get; set; }

    int Unterschriften { get; set; }
  }

  public interface IUpdKonto
  {
    /// <summary>
    /// ExistAsProficashAccount is a settable flag that is not computed from the other members.
    /// </summary>
    bool ExistAsProficashAccount { get;  set; }
    string KontoBezeichnung { get; set; }

    string KontoNummer { get; set; }

    string BLZ { get; set; }

    string KundenID { get; set; }

    string KontoWaehrung { get; set; }

    string KontoInhaber { get; set; }

    string Tageslimit { get; set; }

    List<IUpdGv> GvList { get; set; }
  }
}
