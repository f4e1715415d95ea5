/*
 * Cloneable row contract for an IVhu model. Required and MaxLength attributes sit on most of its
 * fields, while Info, Verwendungszweck and Waehrung carry none.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface IVhuItemViewModel: IBaseItemViewModel<IVhu>, ICloneable
    {
        [Required, MaxLength(8)] DateTime? Datum { get; set; }
        /// <summary>
        /// lfdnr is an int? limited by MaxLength(3), whereas the transaction and split entry rows
        /// declare it as long? with MaxLength(10).
        /// </summary>
        [Required, MaxLength(3)] int? lfdnr { get; set; }
        /// <summary>
        /// Saldo and Saldo_EUR both use the two-argument form (14, 2), which is wider than the (12,
        /// 2) and (13, 2) used on the transaction amounts.
        /// </summary>
        [MaxLength(14, 2)] decimal? Saldo { get; set; }
        [MaxLength(14, 2)] decimal? Saldo_EUR { get; set; }
        [MaxLength(1)] string SH { get; set; }
        [MaxLength(35)] string U_Alias { get; set; }
        [MaxLength(8)] DateTime? U_BuDat { get; set; }
        [MaxLength(4)] int? U_Zeit { get; set; }
        [MaxLength(10)] long? U_lfdnr { get; set; }
        [MaxLength(10)] long? H_VON_NR { get; set; }
        [MaxLength(10)] long? H_BIS_NR { get; set; }
        /// <summary>
        /// U_EBLZ is an int? and U_EKtoNr a long?, while U_EIBAN is a string.
        /// </summary>
        [MaxLength(8)] int? U_EBLZ { get; set; }
        [MaxLength(10)] long? U_EKtoNr { get; set; }
        [MaxLength(35)] string U_EIBAN { get; set; }
        [MaxLength(99)] string Auf_ID { get; set; }
        string Info { get; set; }
        string Verwendungszweck { get; set; }
        string Waehrung { get; set; }
    }
}
