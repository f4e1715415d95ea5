/*
 * Declares a cloneable record with Saldo and Saldo_EUR decimals and SH. Its U_-prefixed members
 * mirror the Alias, BuDat, Zeit and lfdnr members of ITransactionVolume. It also holds a long
 * H_VON_NR and H_BIS_NR pair and receiving-side account data.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.TransactionVolume
{
    public interface IVhu : IModel, ICloneable
    {
        DateTime Datum { get; set; }
        /// <summary>
        /// This lfdnr is an int, while U_lfdnr is a long like the lfdnr of ITransactionVolume.
        /// </summary>
        int lfdnr { get; set; }
        decimal Saldo { get; set; }
        decimal Saldo_EUR { get; set; }
        string SH { get; set; }
        string U_Alias { get; set; }
        DateTime U_BuDat { get; set; }
        int U_Zeit { get; set; }
        long U_lfdnr { get; set; }
        long H_VON_NR { get; set; }
        long H_BIS_NR { get; set; }
        int U_EBLZ { get; set; }
        long U_EKtoNr { get; set; }
        string U_EIBAN { get; set; }
        string Auf_ID { get; set; }
    }
}
