/*
 * Declares a cloneable split entry. It shares Alias, BuDat, Zeit, lfdnr, WKZ, Betrag, SH, HS, Info
 * and the category pair with ITransactionVolume, and adds SplLfdnr and HisLfdnr.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.TransactionVolume
{
    public interface ISplitEntry : IModel, ICloneable
    {
        string Alias { get; set; }
        DateTime BuDat { get; set; }
        int Zeit { get; set; }
        long lfdnr { get; set; }
        int SplLfdnr { get; set; }
        string WKZ { get; set; }
        decimal Betrag { get; set; }
        string SH { get; set; }
        string HS { get; set; }
        string BetragDesc { get; set; }
        /// <summary>
        /// BetragDesc and BetragAsc are strings kept next to the decimal Betrag; this contract
        /// leaves them independent of it.
        /// </summary>
        string BetragAsc { get; set; }
        string Info { get; set; }
        string Kategorie { get; set; }
        string UKategorie { get; set; }
        long HisLfdnr { get; set; }
    }
}
