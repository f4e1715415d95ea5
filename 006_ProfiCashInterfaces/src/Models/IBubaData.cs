/*
 * Flat IModel with two longs, FrNr and LNr, a Branche string, and two groups of string fields:
 * EinricherPerson members and Einricher members. Branche is a string here, whereas IBranche uses
 * an int BraKz.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IBubaData : IModel
    {
        long FrNr { get; set; }
        long LNr { get; set; }
        string Branche { get; set; }
        string EinricherPersonNutzerkennung { get; set; }
        string EinricherPersonAnrede { get; set; }
        string EinricherPersonVorname { get; set; }
        string EinricherPersonNachname { get; set; }
        string EinricherPersonEmail { get; set; }
        string EinricherPersonPhone { get; set; }
        string EinricherName { get; set; }
        string EinricherPlz { get; set; }
        string EinricherPlzAusland { get; set; }
        string EinricherOrt { get; set; }
        string EinricherLand { get; set; }
    }
}
