/*
 * Holds one split row as settable auto-properties on Model, exposed through ISplitEntry, with no
 * logic or validation; SplLfdnr and HisLfdnr appear only here, the other names also occur in
 * TransactionVolume.
 */
using System;
using ProfiCash.Interfaces.Models.TransactionVolume;

namespace ProfiCash.Models.TransactionVolume
{
    /// <summary>
    /// One split part of a booked turnover.
    /// </summary>
    public class SplitEntry : Model, ISplitEntry
    {
        public string Alias { get; set; }
        public DateTime BuDat { get; set; }
        public int Zeit { get; set; }
        /// <summary>
        /// lfdnr, SplLfdnr and HisLfdnr are set independently; nothing here links them or checks
        /// them for duplicates.
        /// </summary>
        public long lfdnr { get; set; }
        public int SplLfdnr { get; set; }
        public string WKZ { get; set; }
        public decimal Betrag { get; set; }
        public string SH { get; set; }
        public string HS { get; set; }
        public string BetragDesc { get; set; }
        public string BetragAsc { get; set; }
        public string Info { get; set; }
        public string Kategorie { get; set; }
        public string UKategorie { get; set; }
        public long HisLfdnr { get; set; }
    }
}
