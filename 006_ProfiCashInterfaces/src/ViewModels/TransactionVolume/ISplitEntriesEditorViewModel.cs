/*
 * Editor contract for the split entries of one transaction item. It holds the entry rows, a
 * current row and a multiple selection, the grid columns and a grid service. New, Delete and Save
 * each come with a matching Can check, and HasChanges and CanEdit report the editor state. It
 * keeps two transaction item references, a parent editor item and an original source item, which
 * InitFromTransactionVolumeModels receives together with the owning details view model.
 */
using System.Collections.ObjectModel;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ISplitEntriesEditorViewModel : IPropertyChangedBase
    {
        ObservableCollection<IColumnInfo> Columns { get; }
        TrulyObservableCollection<ISplitEntryItemViewModel> ItemViewModels { get; }
        ISplitEntryItemViewModel SelectedItemViewModel { get; set; }
        ObservableRangeCollection<ISplitEntryItemViewModel> SelectedItemViewModels { get; }
        ITransactionVolumeItemViewModel ParentEditorTransactionVolumeItemViewModel { get; set; }
        ITransactionVolumeItemViewModel OriginalSourceTransactionVolumeItemViewModel { get; set; }
        IGridControlService GridControlService { get; }

        bool HasChanges { get; }
        bool Save();
        bool CanSave();

        void New();
        bool CanNew();

        void Delete();
        bool CanDelete();

        bool CanEdit { get; }

        /// <summary>
        /// Nullable, so an implementation can return null instead of a number.
        /// </summary>
        decimal? RemainingBetragVZ { get; }

        // Init
        void InitFromTransactionVolumeModels(ITransactionVolumeDetailsViewModel parentTransactionVolumeDetailsViewModel, ITransactionVolumeItemViewModel parentEditorTransactionVolumeItemViewModel, ITransactionVolumeItemViewModel originalSourceTransactionVolumeItemViewModel);
    }
}
