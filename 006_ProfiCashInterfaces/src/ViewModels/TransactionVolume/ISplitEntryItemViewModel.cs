/*
 * Cloneable, editable row contract for one split entry model, with Required and MaxLength
 * attributes on its fields. Its edit cycle starts with InitForEdit, which ties the row to its
 * ISplitEntriesEditorViewModel, and ends with CommitEdit or CancelEdit, which CommitCommand and
 * CancelCommand expose to the view.
 */
using System;
using System.Windows.Input;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ISplitEntryItemViewModel : IBaseItemViewModel<ISplitEntry>, ICloneable
    {
        [Required, MaxLength(35)] string Alias { get; set; }
        /// <summary>
        /// MaxLength is also placed on date, integer and decimal fields, not only on strings, and
        /// decimal fields use a two-argument form such as (12, 2).
        /// </summary>
        [Required, MaxLength(8)] DateTime? BuDat { get; set; }
        [Required, MaxLength(4)] int? Zeit { get; set; }
        [Required, MaxLength(10)] long? lfdnr { get; set; }
        [Required, MaxLength(5)] int? SplLfdnr { get; set; }
        [MaxLength(3)] string WKZ { get; set; }
        [MaxLength(12, 2)] decimal? Betrag { get; set; }
        [MaxLength(1)] string SH { get; set; }
        [MaxLength(1)] string HS { get; set; }
        [MaxLength(14)] string BetragDesc { get; set; }
        [MaxLength(14)] string BetragAsc { get; set; }
        [MaxLength(70)] string Info { get; set; }
        [MaxLength(15)] string Kategorie { get; set; }
        [MaxLength(15)] string UKategorie { get; set; }
        [MaxLength(10)] long? HisLfdnr { get; set; }
        /// <summary>
        /// Declared here with MaxLength(12, 2), while ITransactionVolumeItemViewModel declares
        /// BetragVZ with (13, 2).
        /// </summary>
        [MaxLength(12, 2)] decimal? BetragVZ { get; set; }
        bool IsBetragNegative { get; }

        void InitForEdit(ISplitEntriesEditorViewModel editor);
        void CancelEdit();
        void CommitEdit();

        ICommand CommitCommand { get; }
        ICommand CancelCommand { get; }
}
}
