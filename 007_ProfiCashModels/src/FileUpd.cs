/*
 * Holds a parsed file's header strings plus KontoList. Each UpdKonto carries text fields and its
 * own GvList of UpdGv entries, each with a Bezeichnung and an int Unterschriften.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class FileUpd : Model, IFileUpd
    {
        public string Filename { get; set; }
        public string Version { get; set; }
        public string Datum { get; set; }
        public string HbciID { get; set; }
        public string Benutzerkennung { get; set; }
        public List<IUpdKonto> KontoList { get; set; }
        /// <summary>
        /// True whenever Version is non-null, even if it is empty text.
        /// </summary>
        public bool IsUpdExisting { get { return this.Version != null; } }
        /// <summary>
        /// The null check runs first and short-circuits, so a null KontoList gives false without
        /// touching Count; an empty list also gives false.
        /// </summary>
        public bool IsUpdKontoListExisting { get { return this.KontoList != null && this.KontoList.Count > 0; } }
    }

    public class UpdKonto : IUpdKonto
    {
        public bool ExistAsProficashAccount { get; set; }
        public string KontoBezeichnung { get; set; }
        public string KontoNummer { get; set; }
        public string BLZ { get; set; }
        public string KundenID { get; set; }
        public string KontoWaehrung { get; set; }
        public string KontoInhaber { get; set; }
        public string Tageslimit { get; set; }
        public List<IUpdGv> GvList { get; set; }
    }

    public class UpdGv : IUpdGv
    {
        public string Bezeichnung { get; set; }
        public int Unterschriften { get; set; }
    }
}
