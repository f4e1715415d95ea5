/*
 * Holds the submitter data for the central bank reports as settable properties: the submitting
 * person's login, salutation, names, email and phone, and the submitter's name, postal codes, town
 * and country.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models.generated
{
    /// <summary>
    /// Submitter data for the reports to the central bank.
    /// </summary>
    public class BubaData : Model, IBubaData
    {
        /// <summary>
        /// FrNr and LNr are the only long properties and default to 0, while each string property
        /// stays null until set.
        /// </summary>
        public long FrNr { get; set; }
        public long LNr { get; set; }
        public string Branche { get; set; }
        public string EinricherPersonNutzerkennung { get; set; }
        public string EinricherPersonAnrede { get; set; }
        public string EinricherPersonVorname { get; set; }
        public string EinricherPersonNachname { get; set; }
        public string EinricherPersonEmail { get; set; }
        public string EinricherPersonPhone { get; set; }
        public string EinricherName { get; set; }
        public string EinricherPlz { get; set; }
        public string EinricherPlzAusland { get; set; }
        public string EinricherOrt { get; set; }
        public string EinricherLand { get; set; }
    }
}
