/*
 * Row contract for one transaction volume model: cloneable, a master row in a grid and draggable.
 * It holds its split entries as SubItemViewModels and offers Purpose and DetailContents as
 * read-only texts. Almost every property carries a MaxLength attribute from
 * ProfiCash.Common.Attributes, and four of them (Alias, BuDat, Zeit and lfdnr) are also marked
 * Required.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ITransactionVolumeItemViewModel : IBaseItemViewModel<ITransactionVolume>, ICloneable, IMasterRowViewModel, IDragableItem
    {
        [Required, MaxLength(35)] string Alias { get; set; }
        /// <summary>
        /// BuDat, Zeit and lfdnr are nullable although marked Required; the attribute is only
        /// metadata, so it does not by itself stop a null being assigned.
        /// </summary>
        [Required, MaxLength(8)] DateTime? BuDat { get; set; }
        /// <summary>
        /// ValDat has the same type and length as BuDat but is not marked Required.
        /// </summary>
        [MaxLength(8)] DateTime? ValDat { get; set; }
        [Required, MaxLength(4)] int? Zeit { get; set; }
        [Required, MaxLength(10)] long? lfdnr { get; set; }
        /// <summary>
        /// Betrag uses MaxLength(12, 2) and BetragVZ uses (13, 2), while the split entry row
        /// declares both with (12, 2).
        /// </summary>
        [MaxLength(12, 2)] decimal? Betrag { get; set; }
        /// <summary>
        /// SH allows two characters here, but ISplitEntryItemViewModel limits it to one.
        /// </summary>
        [MaxLength(2)] string SH { get; set; }
        [MaxLength(3)] string WKZ { get; set; }
        [MaxLength(4)] string BuSchl { get; set; }
        [MaxLength(35)] string Ref { get; set; }
        [MaxLength(125)] string BuText { get; set; }
        [MaxLength(10)] string PriNota { get; set; }
        [MaxLength(3)] string GVCode { get; set; }
        [MaxLength(12)] string ABLZ { get; set; }
        [MaxLength(35)] string AKTO { get; set; }
        [MaxLength(3)] string TSchlErg { get; set; }
        [MaxLength(10)] string GrBuNr { get; set; }
        [MaxLength(5)] string AnzPos { get; set; }
        [MaxLength(12)] string BtxTAN { get; set; }
        [MaxLength(35)] string BnkRef { get; set; }
        [MaxLength(70)] string Name { get; set; }
        [MaxLength(27)] string Zusatz { get; set; }
        /// <summary>
        /// Zweck1 to Zweck14 all share MaxLength(27), and Info is declared between Zweck2 and
        /// Zweck3.
        /// </summary>
        [MaxLength(27)] string Zweck1 { get; set; }
        [MaxLength(27)] string Zweck2 { get; set; }
        [MaxLength(70)] string Info { get; set; }
        [MaxLength(27)] string Zweck3 { get; set; }
        [MaxLength(27)] string Zweck4 { get; set; }
        [MaxLength(27)] string Zweck5 { get; set; }
        [MaxLength(27)] string Zweck6 { get; set; }
        [MaxLength(27)] string Zweck7 { get; set; }
        [MaxLength(27)] string Zweck8 { get; set; }
        [MaxLength(27)] string Zweck9 { get; set; }
        [MaxLength(27)] string Zweck10 { get; set; }
        [MaxLength(27)] string Zweck11 { get; set; }
        [MaxLength(27)] string Zweck12 { get; set; }
        [MaxLength(27)] string Zweck13 { get; set; }
        [MaxLength(27)] string Zweck14 { get; set; }
        [MaxLength(15)] string Kategorie { get; set; }
        [MaxLength(15)] string UKategorie { get; set; }
        [MaxLength(15)] string Feld_28 { get; set; }
        [MaxLength(35)] string WeitereRef { get; set; }
        [MaxLength(1)] string Art { get; set; }
        [MaxLength(13, 2)] decimal? BetragVZ { get; set; }
        /// <summary>
        /// Read-only flag paired with BetragVZ; the split entry row's counterpart is
        /// IsBetragNegative.
        /// </summary>
        bool IsBetragVZNegative { get; }
        [MaxLength(1)] string HS { get; set; }
        [MaxLength(14)] string BetragDesc { get; set; }
        [MaxLength(14)] string BetragAsc { get; set; }
        /// <summary>
        /// CAMT is an int? and CrDeSwap a bool, so their MaxLength values are not string lengths.
        /// </summary>
        [MaxLength(3)] int? CAMT { get; set; }
        [MaxLength(35)] string U_Name { get; set; }
        [MaxLength(35)] string Name_2 { get; set; }
        [MaxLength(35)] string U_Name_2 { get; set; }
        [MaxLength(35)] string IBAN_2 { get; set; }
        [MaxLength(35)] string GID_Cred { get; set; }
        [MaxLength(35)] string Ref_E2E { get; set; }
        [MaxLength(35)] string Ref_Mandat { get; set; }
        [MaxLength(4)] string PurpCode { get; set; }
        [MaxLength(35)] string ScheckNr { get; set; }
        [MaxLength(4)] string RetCode { get; set; }
        [MaxLength(105)] string RetInfo { get; set; }
        [MaxLength(35)] string Ref_C54 { get; set; }
        [MaxLength(35)] string PayInf_ID { get; set; }
        [MaxLength(11)] string BIC_Cred { get; set; }
        [MaxLength(11)] string BIC_Debt { get; set; }
        [MaxLength(12)] string BankTxCode { get; set; }
        [MaxLength(1)] bool CrDeSwap { get; set; }
        /// <summary>
        /// This item's split entries; an ISplitEntriesEditorViewModel receives items of this type
        /// as its parent editor item and its original source item.
        /// </summary>
        ObservableRangeCollection<ISplitEntryItemViewModel> SubItemViewModels { get; }
        string Purpose { get; }
        string DetailContents { get; }
    }
}
