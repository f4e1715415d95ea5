/*
 * Gathers four table idents and the field ids of those tables in one class, each copied from a
 * Constants member. The idents are for opening a table, and the field ids are for a Cursor's
 * getters, setters and index keys. All of them are plain ints, so the compiler does not tell an
 * ident from a field id. Being constants, the values are compiled into callers.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Table idents and field ids of the request to pay (36000), cheque (48000), Tipanet (31000) and Tipanet address (83000) tables.
    /// </summary>
    public static class Identifier
    {
        /// <summary>
        /// For an ident of 1000 or more, DatabaseConnector.OpenTable divides it by 1000 before
        /// xdb_open, so 36000 opens native table 36; an ident below 1000 is passed unchanged.
        /// </summary>
        public const int RequestToPay = Constants.RtpIdent;
        public const int Schecks = Constants.ShkIdent;
        public const int Tipa = Constants.TipaIdent;
        public const int TipanetAdressen = Constants.AbsadrIdent;
        /// <summary>
        /// From here to RequestToPayLfdNr are the field ids of the request to pay table.
        /// </summary>
        public const int RequestToPayAAlias = Constants.RtpAalias;
        public const int RequestToPayABLZ = Constants.RtpAblz;
        public const int RequestToPayAKtoNr = Constants.RtpAktonr;
        public const int RequestToPayZAlias = Constants.RtpZalias;
        public const int RequestToPayZBLZ = Constants.RtpZblz;
        public const int RequestToPayZKtoNr = Constants.RtpZktonr;
        public const int RequestToPayZIBAN = Constants.RtpZiban;
        public const int RequestToPayWKZ = Constants.RtpWkz;
        public const int RequestToPayBetrag = Constants.RtpBetrag;
        public const int RequestToPayE2e_ref = Constants.RtpE2eRef;
        public const int RequestToPayZweck1 = Constants.RtpZweck1;
        public const int RequestToPayZweck2 = Constants.RtpZweck2;
        public const int RequestToPayZweck3 = Constants.RtpZweck3;
        public const int RequestToPayZweck4 = Constants.RtpZweck4;
        /// <summary>
        /// GetDateTime returns DateTime.MinValue when a field holds neither a DateTime nor text
        /// that parses with the invariant culture; SetDateTime drops the time of day and
        /// SetDateTime2 keeps it.
        /// </summary>
        public const int RequestToPayAbldat = Constants.RtpAbldat;
        public const int RequestToPayZahldat = Constants.RtpZahldat;
        public const int RequestToPayBelegname = Constants.RtpBelegname;
        public const int RequestToPayBelegpath = Constants.RtpBelegpath;
        public const int RequestToPayAnfbeleg = Constants.RtpAnfbeleg;
        public const int RequestToPayAendbetr = Constants.RtpAendbetr;
        public const int RequestToPayAenddatum = Constants.RtpAenddatum;
        public const int RequestToPayZahlart = Constants.RtpZahlart;
        public const int RequestToPayStatus = Constants.RtpStatus;
        public const int RequestToPayJobNr = Constants.RtpJobnr;
        public const int RequestToPayUpdateDatum = Constants.RtpUpdtdatum;
        public const int RequestToPayUpdateZeit = Constants.RtpUpdtzeit;
        public const int RequestToPayTurnoverNumber = Constants.RtpTrnonr;
        public const int RequestToPayOrderId = Constants.RtpOrderid;
        public const int RequestToPayErstDatum = Constants.RtpErstdatum;
        public const int RequestToPayLfdNr = Constants.RtpLfdnr;
        /// <summary>
        /// From here to SchecksUKategorie are the field ids of the cheque table.
        /// </summary>
        public const int SchecksJobNr = Constants.ShkJobnr;
        public const int SchecksLfdNr = Constants.ShkLfdnr;
        public const int SchecksAlias = Constants.ShkFkoalias;
        public const int SchecksDatum = Constants.ShkDatum;
        public const int SchecksSPL_Datum = Constants.ShkSplDatum;
        public const int SchecksWkz = Constants.ShkWkz;
        /// <summary>
        /// Read through GetDecimal, a text value parses with the invariant culture and any number
        /// style; unparseable text or a missing value gives 0.
        /// </summary>
        public const int SchecksBetrag = Constants.ShkBetrag;
        /// <summary>
        /// SchecksSaldo and SchecksBetrag_EUR take the ids of Constants.ShkSumdm and
        /// Constants.ShkSumeuro, so the names differ from their Constants members; trace such a
        /// field by the member on the right.
        /// </summary>
        public const int SchecksSaldo = Constants.ShkSumdm;
        public const int SchecksBetrag_EUR = Constants.ShkSumeuro;
        public const int SchecksScheck_nr = Constants.ShkSchecknr;
        public const int SchecksKtonr = Constants.ShkKtonr;
        public const int SchecksBlz = Constants.ShkBlz;
        public const int SchecksIban = Constants.ShkIban;
        public const int SchecksInfo = Constants.ShkInfo;
        public const int SchecksKategorie = Constants.ShkKategorie;
        public const int SchecksUKategorie = Constants.ShkUkategorie;
        /// <summary>
        /// From here to TipaGeb are the field ids of the Tipanet table.
        /// </summary>
        public const int TipaLkz = Constants.TipaLkz;
        public const int TipaUeb = Constants.TipaUeb;
        public const int TipaSch = Constants.TipaSch;
        public const int TipaUebVon = Constants.TipaUebvon;
        public const int TipaUebBis = Constants.TipaUebbis;
        public const int TipaSchVon = Constants.TipaSchvon;
        public const int TipaSchBis = Constants.TipaSchbis;
        public const int TipaLkzKurz = Constants.TipaLkzkurz;
        public const int TipaWkz = Constants.TipaWkz;
        public const int TipaName = Constants.TipaName;
        public const int TipaGeb = Constants.TipaGeb;
        /// <summary>
        /// These are the Tipanet address table's field ids; TipanetAdressenAbsAdrTip1 to Tip4 take
        /// the ids of Constants.AbsadrAdr1 to AbsadrAdr4.
        /// </summary>
        public const int TipanetAdressenAbsAdrId = Constants.AbsadrId;
        public const int TipanetAdressenAbsAdrLkz = Constants.AbsadrLkz;
        public const int TipanetAdressenAbsAdrIso = Constants.AbsadrIso;
        public const int TipanetAdressenAbsAdrTip1 = Constants.AbsadrAdr1;
        public const int TipanetAdressenAbsAdrTip2 = Constants.AbsadrAdr2;
        public const int TipanetAdressenAbsAdrTip3 = Constants.AbsadrAdr3;
        public const int TipanetAdressenAbsAdrTip4 = Constants.AbsadrAdr4;
        public const int TipanetAdressenLzbNr = Constants.AbsadrLzbnr;
        public const int TipanetAdressenFrNr = Constants.AbsadrFrnr;
    }
}
