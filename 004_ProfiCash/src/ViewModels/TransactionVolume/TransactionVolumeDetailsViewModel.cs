/*
 * Edits one transaction-volume item, either in a docked detail view with navigation or as a
 * dialog, by working on a clone so the listed item stays unchanged until a save succeeds. The
 * detail-mode Init takes a main view model and its item list, while the dialog Init wraps a single
 * item in a one-element list and hides navigation. LoadItemViewModel clones the chosen item,
 * refills the subcategory list and builds a split-entries editor that sees both the clone and the
 * original. Save writes the clone through the transaction-volume service and, in detail mode,
 * swaps a fresh clone into both item lists. Stepping to another item and closing both go through
 * ConfirmChanges, which offers to save pending edits first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.TransactionVolume
{
    [IoCRegistration(typeof(ITransactionVolumeDetailsViewModel), IoCInstantiationType.InstancePerDependency)]
    public class TransactionVolumeDetailsViewModel : DockingViewModel, ITransactionVolumeDetailsViewModel
    {
        private double labelMinWidth;
        private double actualMaxWidth;
        private ICommand saveCommand;
        private ICommand newSplitEntryCommand;
        private ICommand deleteSplitEntryCommand;
        private ICommand createAssignmentCriteriaCommand;
        private ICommand stepItemCommand;
        private ITransactionVolumeItemViewModel itemViewModel;
        private ISplitEntriesEditorViewModel splitEntriesEditorViewModel;
        private ObservableRangeCollection<string> categories;
        private ObservableRangeCollection<string> subcategories;
        /// <summary>
        /// Every category/subcategory pair from the category service, sorted, plus an empty
        /// category if none exists; subcategory lists are filtered from it.
        /// </summary>
        private List<ICategory> allcategories;
        private ObservableRangeCollection<string> notes;
        private ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels;
        private ITransactionVolumeMainBaseViewModel mainViewModel;
        /// <summary>
        /// Starts as DETAIL_MODUS, the enum's default value; only the dialog Init switches it to
        /// DIALOG_MODUS.
        /// </summary>
        private Modus modus;
        private ICategoryService categoryService;
        private readonly IAccessControlService accessControlService;
        private readonly INoteService noteService;
        private bool hasSplitEntriesPermission;
        private bool showNavigationButtons = true;
        protected bool isCategoriesEnabled;

        private enum Modus
        {
            DETAIL_MODUS,
            DIALOG_MODUS
        }

        /// <summary>
        /// The instance that sits in the item lists; ItemViewModel is a clone of it that the view
        /// edits.
        /// </summary>
        public ITransactionVolumeItemViewModel OriginalItemViewModel { get; private set; }

        public ITransactionVolumeItemViewModel ItemViewModel
        {
            get
            {
                return itemViewModel;
            }
            set
            {
                // The old item is unsubscribed before the swap, so a replaced or cleared item can
                // no longer reset subcategories; OnClosed assigns null to detach the handler.
                if (itemViewModel != null)
                    itemViewModel.PropertyChanged -= ItemViewModel_PropertyChanged;

                itemViewModel = value;

                if (itemViewModel != null)
                    itemViewModel.PropertyChanged += ItemViewModel_PropertyChanged;

                RaisePropertyChanged(() => ItemViewModel);
            }
        }

        public ISplitEntriesEditorViewModel SplitEntriesEditorViewModel
        {
            get
            {
                return splitEntriesEditorViewModel;
            }
            set
            {
                splitEntriesEditorViewModel = value;
                RaisePropertyChanged(() => SplitEntriesEditorViewModel);
            }
        }

        public ObservableRangeCollection<string> Categories
        {
            get
            {
                // Created lazily and refilled with ReplaceRange, so bindings keep the same
                // collection instance.
                return categories ?? (categories = new ObservableRangeCollection<string>());
            }
        }

        public ObservableRangeCollection<string> SubCategories
        {
            get
            {
                return subcategories ?? (subcategories = new ObservableRangeCollection<string>());
            }
        }

        public ObservableRangeCollection<string> Notes
        {
            get
            {
                return notes ?? (notes = new ObservableRangeCollection<string>());
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                // Save returns a bool, which the lambda discards because the command needs a plain
                // action.
                return saveCommand ?? (saveCommand = new DelegateCommand(() => Save(), CanSave));
            }
        }

        public ICommand NewSplitEntryCommand
        {
            get
            {
                return newSplitEntryCommand ?? (newSplitEntryCommand = new DelegateCommand(AddNewSplitEntry, CanAddNewSplitEntry));
            }
        }

        public ICommand DeleteSplitEntryCommand
        {
            get
            {
                return deleteSplitEntryCommand ?? (deleteSplitEntryCommand = new DelegateCommand(DeleteSplitEntry, CanDeleteSplitEntry));
            }
        }

        public ICommand StepItemCommand
        {
            get
            {
                // The parameter is "First", "Previous", "Next" or "Last"; any other value makes
                // CanStepItem return false.
                return stepItemCommand ?? (stepItemCommand = new DelegateCommand<string>(StepItem, CanStepItem));
            }
        }

        public ICommand CreateAssignmentCriteriaCommand
        {
            get
            {
                return createAssignmentCriteriaCommand ?? (createAssignmentCriteriaCommand = new DelegateCommand(CreateNewAssignmentCriteria));
            }
        }

        #region Width-Properties
        public double LabelMinWidth
        {
            get { return labelMinWidth; }
            set
            {
                // Only grows: setting 80 and then 60 leaves 80, so the largest width reported
                // wins.
                if (labelMinWidth < value)
                {
                    labelMinWidth = value;
                    RaisePropertyChanged(() => LabelMinWidth);
                }
            }
        }

        public double ActualMaxWidth
        {
            get { return actualMaxWidth; }
            set
            {
                // Also only grows, and hands its new value to LabelMinWidth, which takes it only
                // if it is larger there as well.
                if (actualMaxWidth < value)
                {
                    actualMaxWidth = value;
                    LabelMinWidth = actualMaxWidth;
                    RaisePropertyChanged(() => ActualMaxWidth);
                }
            }
        }

        #endregion

        public bool ShowNavigationButtons
        {
            get { return showNavigationButtons; }
            set { Set(ref showNavigationButtons, value); }
        }

        public bool HasSplitEntriesPermission
        {
            get { return hasSplitEntriesPermission; }
            set { Set(ref hasSplitEntriesPermission, value); }
        }

        public bool IsCategoriesEnabled
        {
            get { return isCategoriesEnabled; }
            set
            {
                if (isCategoriesEnabled != value)
                {
                    isCategoriesEnabled = value;
                    RaisePropertyChanged(() => IsCategoriesEnabled);
                }
            }
        }

        /// <summary>
        /// Reads the current user's settings through IoC to decide whether categories are enabled,
        /// then fills the combobox lists before any item is loaded.
        /// </summary>
        public TransactionVolumeDetailsViewModel(ICategoryService categoryService, IAccessControlService accessControlService, INoteService noteService)
            : base(Guid.Empty, Captions.Ums_Caption, DevExpress.Xpf.LayoutControl.Dock.Client, System.Windows.Controls.Orientation.Horizontal)
        {
            this.categoryService = categoryService;
            this.accessControlService = accessControlService;
            this.noteService = noteService;

            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();

            IsCategoriesEnabled = settings.IsCategoriesEnabled();

            InitComboboxes();
        }

        /// <summary>
        /// The item list passed in is kept by reference; Save later replaces entries in it, and the
        /// split-entries permission is copied from the main view model.
        /// </summary>
        public void Init(ITransactionVolumeMainBaseViewModel mainViewModel, ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels, ITransactionVolumeItemViewModel currentItemViewModel)
        {
            this.mainViewModel = mainViewModel;
            this.itemViewModels = itemViewModels;
            LoadItemViewModel(currentItemViewModel);
            HasSplitEntriesPermission = this.mainViewModel.HasSplitEntriesPermission;
        }

        /// <summary>
        /// With no main view model, Save skips the list replacement; the one-element list puts the
        /// item at index 0 of count 1, so CanStepItem is false for every direction.
        /// </summary>
        public void Init(ITransactionVolumeItemViewModel itemViewModel, IUser currentUser)
        {
            mainViewModel = null;
            itemViewModels = new ObservableRangeCollection<ITransactionVolumeItemViewModel> { itemViewModel };
            LoadItemViewModel(itemViewModel);

            modus = Modus.DIALOG_MODUS;

            ShowNavigationButtons = false;

            HasSplitEntriesPermission = accessControlService.HasSplitEntryPermission(currentUser);
        }

        private void InitComboboxes()
        {
            // Sorting by Kategorie and then UKategorie keeps the later Distinct list of categories
            // in alphabetical order.
            allcategories = categoryService.GetAll().OrderBy(x => x.Kategorie).ThenBy(x => x.UKategorie).ToList();

            // Makes sure an empty category entry exists at the top so no category can be chosen;
            // the created object is only inserted into this in-memory list.
            if (!allcategories.Any(x => string.IsNullOrEmpty(x.Kategorie)))
            {
                var newCategory = categoryService.Create();
                newCategory.Kategorie = string.Empty;
                allcategories.Insert(0, newCategory);
            }

            // Distinct is needed because each category appears once per subcategory.
            Categories.ReplaceRange(allcategories.Select(x => x.Kategorie).Distinct());
            // At construction ItemViewModel is still null, so the filter compares against null;
            // LoadItemViewModel refills this list once an item is loaded.
            SubCategories.ReplaceRange(allcategories.Where(x => x.Kategorie == ItemViewModel?.Kategorie).Select(x => x.UKategorie));
            Notes.ReplaceRange(noteService.GetAll().Select(x => x.Info));
        }

        private void LoadItemViewModel(ITransactionVolumeItemViewModel itemViewModel)
        {
            // The original reference is kept for locating the item in the lists, while the clone
            // assigned to ItemViewModel receives the edits and the PropertyChanged subscription.
            OriginalItemViewModel = itemViewModel;
            ItemViewModel = (ITransactionVolumeItemViewModel)itemViewModel.Clone();
            SubCategories.ReplaceRange(allcategories.Where(x => x.Kategorie == ItemViewModel.Kategorie).Select(x => x.UKategorie));

            // A new split-entries editor is resolved for every loaded item, so entries from the
            // previously shown item are not carried over.
            var viewModel = IoC.Get<ISplitEntriesEditorViewModel>();
            viewModel.InitFromTransactionVolumeModels(this, ItemViewModel, OriginalItemViewModel);
            SplitEntriesEditorViewModel = viewModel;
        }

        void ItemViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // wenn die Kategorie wechselt, die UKategorie zurücksetzen
            // ein Wechsel der UKategorie wirkt sich nicht auf die Kategorie aus
            // und die wegen einem Commit resultierende OnPropertyChanged im View benötigt IsDestroyed, da sich der VVM bereits im closed Zustand befindet.
            if (e.PropertyName == "Kategorie" && !IsDestroyed)
            {
                // The list is refiltered before UKategorie is cleared; clearing it raises a
                // UKategorie change, which this handler ignores.
                SubCategories.ReplaceRange(allcategories.Where(x => x.Kategorie == ItemViewModel.Kategorie).Select(x => x.UKategorie));
                ItemViewModel.UKategorie = string.Empty;
            }
        }

        /// <summary>
        /// Returning false keeps the view open, which happens when the user cancels the save prompt
        /// or the save fails.
        /// </summary>
        public override bool ConfirmClose()
        {
            return ConfirmChanges();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// Without changes the result stays None and this returns true. Yes returns the outcome of
        /// Save, No returns true and drops the edits, and Cancel returns false.
        /// </summary>
        private bool ConfirmChanges()
        {
            MessageBoxResult result = MessageBoxResult.None;

            if (HasChanges)
            {
                var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                result = mainWindowViewModel.ShowSaveMessage();

                if (MessageBoxResult.Yes == result)
                {
                    return Save();
                }
            }

            return result != MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Clearing ItemViewModel before the base close unsubscribes ItemViewModel_PropertyChanged
        /// from the clone.
        /// </summary>
        public override void OnClosed()
        {
            ItemViewModel = null;
            base.OnClosed();
        }

        /// <summary>
        /// Split-entry commands forward to whichever editor LoadItemViewModel created last.
        /// </summary>
        private void AddNewSplitEntry()
        {
            SplitEntriesEditorViewModel.New();
        }

        private bool CanAddNewSplitEntry()
        {
            return SplitEntriesEditorViewModel.CanNew();
        }

        private void DeleteSplitEntry()
        {
            SplitEntriesEditorViewModel.Delete();
        }

        private bool CanDeleteSplitEntry()
        {
            return SplitEntriesEditorViewModel.CanDelete();
        }

        /// <summary>
        /// Returns true without touching the service when nothing changed; a failed update shows
        /// the database error and returns false, leaving the dirty flag set.
        /// </summary>
        private bool Save()
        {
            if (ItemViewModel.HasChanges)
            {
                var service = IoC.Get<ITransactionVolumeService>();
                if (service.Update(ItemViewModel.DataStore.Model))
                {
                    ItemViewModel.DataStore.IsDirty = false;

                    if (modus == Modus.DETAIL_MODUS)
                    {
                        // Offers to create a missing category/subcategory pair only in detail
                        // mode, with categories enabled and a non-empty Kategorie; a successful
                        // create reloads the combobox lists.
                        if (IsCategoriesEnabled && !string.IsNullOrEmpty(ItemViewModel.Kategorie))
                        {
                            var existingCategory = categoryService.GetByPK(ItemViewModel.Kategorie, ItemViewModel.UKategorie);
                            if (existingCategory == null)
                            {
                                var result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreateNewCategory, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (result == MessageBoxResult.Yes)
                                {
                                    var newCategory = categoryService.Create();
                                    newCategory.Kategorie = ItemViewModel.Kategorie;
                                    newCategory.UKategorie = ItemViewModel.UKategorie;
                                    if (categoryService.UpdateCat(newCategory))
                                        InitComboboxes();
                                    else
                                        IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                                }
                            }
                        }

                        // Selection is checked before the replacement, because afterwards the
                        // selected item would no longer equal OriginalItemViewModel.
                        bool isSelected = mainViewModel.SelectedItemViewModel == OriginalItemViewModel;

                        // ITransactionVolumeItemViewModel überschreiben
                        var clonedItemViewModel = (ITransactionVolumeItemViewModel)ItemViewModel.Clone();

                        // Both the navigation list and the main view model's list receive the same
                        // new clone in place of the old original, so the saved state appears in
                        // both.
                        this.itemViewModels.Replace(OriginalItemViewModel, clonedItemViewModel);
                        this.mainViewModel.ItemViewModels.Replace(OriginalItemViewModel, clonedItemViewModel);

                        OriginalItemViewModel = clonedItemViewModel;

                        if (isSelected)
                            mainViewModel.SelectedItemViewModel = OriginalItemViewModel;
                    }

                    // Points the split-entries editor at the new original; in dialog mode
                    // OriginalItemViewModel is unchanged, so it gets the same reference again.
                    SplitEntriesEditorViewModel.OriginalSourceTransactionVolumeItemViewModel = OriginalItemViewModel;
                }
                else
                {
                    IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                    return false;
                }
            }

            return true;
        }

        private bool CanSave()
        {
            return ItemViewModel.HasChanges;
        }

        /// <summary>
        /// Reflects only the edited clone, which is what ConfirmChanges and CanSave check.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ItemViewModel.HasChanges;
            }
        }

        private bool CanStepItem(string command)
        {
            // Works from the original's position in the list. Example: with 5 items, index 0
            // allows only Next and Last, index 4 allows only First and Previous, and -1 (not
            // found) disables all four.
            int index = itemViewModels.IndexOf(OriginalItemViewModel);
            switch (command)
            {
                case "First":
                case "Previous":
                    return index != -1 && index > 0;

                case "Next":
                case "Last":
                    return index != -1 && index < itemViewModels.Count - 1;

                default:
                    return false;
            }
        }

        /// <summary>
        /// First and Last ignore the current position, while Previous and Next recheck the bounds
        /// themselves before choosing a target.
        /// </summary>
        private void StepItem(string command)
        {
            ITransactionVolumeItemViewModel itemViewModel = null;

            switch (command)
            {
                case "First":
                    itemViewModel = itemViewModels.First();
                    break;

                case "Previous":
                    {
                        var index = itemViewModels.IndexOf(OriginalItemViewModel);
                        if (index != -1 && index > 0)
                            itemViewModel = itemViewModels[--index];
                    }
                    break;

                case "Next":
                    {
                        var index = itemViewModels.IndexOf(OriginalItemViewModel);
                        if (index != -1 && index < itemViewModels.Count - 1)
                            itemViewModel = itemViewModels[++index];
                    }
                    break;

                case "Last":
                    itemViewModel = itemViewModels.Last();
                    break;
            }

            // The target is chosen before the save prompt; if the user cancels or the save fails,
            // the current item stays loaded.
            if (itemViewModel != null && ConfirmChanges())
            {
                LoadItemViewModel(itemViewModel);
            }
        }

        protected override void ExecutePrintCommand()
        {
            // Builds a print job with a header from the item template showing the current clone.
            ServiceContainer.GetService<IGridControlService>().PrintGrid(link =>
            {
                var items = new List<DevExpress.Xpf.Printing.TemplatedLink>();

                var header = new DevExpress.Xpf.Printing.SimpleLink(ResourceHelper.GetResource<DataTemplate>("TransactionVolumeDetailsReportHeaderTemplate"), 1);
                header.CreateDetail += (s, e) => e.Data = new { Item = ItemViewModel };
                items.Add(header);

                // The grid link passed in is appended only when the user has split-entries
                // permission.
                if (HasSplitEntriesPermission)
                    items.Add(link);

                return AddPrintTemplate(Captions.Ums_Print_Detail_DocumentTitle, items);
            }, true);
        }

        /// <summary>
        /// Opens the assignment-criteria dialog filled from the edited clone, so unsaved edits are
        /// included.
        /// </summary>
        private void CreateNewAssignmentCriteria()
        {
            var viewModel = IoC.Get<IAssignmentCriteriaItemViewModel>();
            viewModel.InitFromTransactionVolume(ItemViewModel);
            IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.Assignment_EditDialogHeader, viewModel);
        }
    }
}
