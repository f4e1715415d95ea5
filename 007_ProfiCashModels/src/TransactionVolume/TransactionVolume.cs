/*
 * Holds one turnover record as settable auto-properties on Model, exposed through
 * ITransactionVolume, with no logic, validation or computed members. It shares Alias, BuDat, Zeit,
 * lfdnr, Betrag, SH, WKZ, HS, BetragDesc, BetragAsc, Info, Kategorie and UKategorie with
 * SplitEntry, so renaming or retyping one of these may need the same change there.
 */
using System;
using ProfiCash.Interfaces.Models.TransactionVolume;

namespace ProfiCash.Models.TransactionVolume
{
    /// <summary>
    /// One account turnover record (fields 42000 to 42063).
    /// </summary>
    public class TransactionVolume : Model, ITransactionVolume
    {
        public string Alias { get; set; }
        /// <summary>
        /// BuDat and ValDat are non-nullable, so an unset record shows default(DateTime) instead of
        /// null.
        /// </summary>
        public DateTime BuDat { get; set; }
        public DateTime ValDat { get; set; }
        public int Zeit { get; set; }
        public long lfdnr { get; set; }
        /// <summary>
        /// Betrag, BetragVZ and the string fields SH, BetragDesc and BetragAsc are each set on
        /// their own; nothing here derives one from another or keeps them consistent.
        /// </summary>
        public decimal Betrag { get; set; }
        public string SH { get; set; }
        public string WKZ { get; set; }
        public string BuSchl { get; set; }
        public string Ref { get; set; }
        public string BuText { get; set; }
        public string PriNota { get; set; }
        public string GVCode { get; set; }
        public string ABLZ { get; set; }
        public string AKTO { get; set; }
        public string TSchlErg { get; set; }
        public string GrBuNr { get; set; }
        public string AnzPos { get; set; }
        public string BtxTAN { get; set; }
        public string BnkRef { get; set; }
        public string Name { get; set; }
        public string Zusatz { get; set; }
        /// <summary>
        /// Zweck1 to Zweck14 are separate string properties, with Info declared between Zweck2 and
        /// Zweck3; each starts as null, so joining them needs null handling.
        /// </summary>
        public string Zweck1 { get; set; }
        public string Zweck2 { get; set; }
        public string Info { get; set; }
        public string Zweck3 { get; set; }
        public string Zweck4 { get; set; }
        public string Zweck5 { get; set; }
        public string Zweck6 { get; set; }
        public string Zweck7 { get; set; }
        public string Zweck8 { get; set; }
        public string Zweck9 { get; set; }
        public string Zweck10 { get; set; }
        public string Zweck11 { get; set; }
        public string Zweck12 { get; set; }
        public string Zweck13 { get; set; }
        public string Zweck14 { get; set; }
        public string Kategorie { get; set; }
        public string UKategorie { get; set; }
        public string Feld_28 { get; set; }
        public string WeitereRef { get; set; }
        public string Art { get; set; }
        public decimal BetragVZ { get; set; }
        public string HS { get; set; }
        public string BetragDesc { get; set; }
        public string BetragAsc { get; set; }
        /// <summary>
        /// CAMT is an int and CrDeSwap a bool, so an unset record reads 0 and false instead of a
        /// missing value.
        /// </summary>
        public int CAMT { get; set; }
        public string U_Name { get; set; }
        public string Name_2 { get; set; }
        public string U_Name_2 { get; set; }
        public string IBAN_2 { get; set; }
        public string GID_Cred { get; set; }
        public string Ref_E2E { get; set; }
        public string Ref_Mandat { get; set; }
        public string PurpCode { get; set; }
        public string ScheckNr { get; set; }
        public string RetCode { get; set; }
        public string RetInfo { get; set; }
        public string Ref_C54 { get; set; }
        public string PayInf_ID { get; set; }
        public string BIC_Cred { get; set; }
        public string BIC_Debt { get; set; }
        public string BankTxCode { get; set; }
        public bool CrDeSwap { get; set; }
    }
}
