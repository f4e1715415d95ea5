/*
 * Holds one request record: alias, BLZ and KtoNr fields with A and Z prefixes, an amount with its
 * WKZ, four Zweck lines, dates and status text. It overrides neither Equals nor GetHashCode, so
 * unlike most models here it has no key-based identity.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class RequestToPay : Model, IRequestToPay
    {
        public long LfdNr { get; set; }
        public String AAlias { get; set; }
        public int ABLZ { get; set; }
        public long AKtoNr { get; set; }
        public String ZAlias { get; set; }
        public int ZBLZ { get; set; }
        public long ZKtoNr { get; set; }
        public String ZIBAN { get; set; }
        public String WKZ { get; set; }
        /// <summary>
        /// Betrag is a decimal, unlike the long Betrag in DataReporting.
        /// </summary>
        public decimal Betrag { get; set; }
        public String E2e_ref { get; set; }
        public String Zweck1 { get; set; }
        public String Zweck2 { get; set; }
        public String Zweck3 { get; set; }
        public String Zweck4 { get; set; }
        public DateTime Abldat { get; set; }
        public DateTime Zahldat { get; set; }
        public String Belegname { get; set; }
        public String Belegpath { get; set; }
        public Boolean Anfbeleg { get; set; }
        public Boolean Aendbetr { get; set; }
        public Boolean Aenddatum { get; set; }
        public String Zahlart { get; set; }
        public String Status { get; set; }
        public int JobNr { get; set; }
        /// <summary>
        /// UpdateDatum is a DateTime, while UpdateZeit is kept beside it as separate text.
        /// </summary>
        public DateTime UpdateDatum { get; set; }
        public String UpdateZeit { get; set; }
        public long TurnoverNumber { get; set; }
        public String OrderId { get; set; }
        public DateTime ErstDatum { get; set; }
        public String XXX { get; set; }
    }
}
