/*
 * Dockable details view for transaction items, with commands for saving, creating and deleting
 * split entries, stepping between items and creating assignment criteria. It has two Init
 * overloads: one takes the main view model, its item list and the current item, and the other
 * takes a single item and a user.
 */
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ITransactionVolumeDetailsViewModel: IDockingViewModel
    {
        ICommand CreateAssignmentCriteriaCommand { get; }
        ICommand SaveCommand { get; }
        ICommand NewSplitEntryCommand { get; }
        ICommand DeleteSplitEntryCommand { get; }
        ICommand StepItemCommand { get; }
        double LabelMinWidth { get; set; }
        double ActualMaxWidth { get; set; }
        bool ShowNavigationButtons { get; set; }
        /// <summary>
        /// Has a setter here, while ITransactionVolumeMainBaseViewModel exposes
        /// HasSplitEntriesPermission as read-only.
        /// </summary>
        bool HasSplitEntriesPermission { get; set; }
        void Init(ITransactionVolumeMainBaseViewModel mainViewModel, ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels, ITransactionVolumeItemViewModel currentItemViewModel);
        void Init(ITransactionVolumeItemViewModel itemViewModel, IUser currentUser);
    }
}
