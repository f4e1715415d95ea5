/*
 * Edits the split entries of one transaction volume item in a grid. It loads editable copies of
 * the parent item's sub items, lets the user add, delete and change entries, and writes changed
 * entries back through ISplitEntryService. InitFromTransactionVolumeModels must run before Save,
 * New, CanSave or RemainingBetragVZ are used, because they dereference the parent items it sets.
 * After a save or delete, SyncParentSubItemViewModels pushes clones of the current entries into
 * the original source item. Change events subscribed in the constructor keep RemainingBetragVZ and
 * CanEdit notifications current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ICollectionExtension = ProfiCash.Common.Extensions.ICollectionExtension;

namespace ProfiCash.ViewModels.TransactionVolume
{
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using System.Windows.Threading;
    using ProfiCash.Common.Collections;
    using ProfiCash.Services;

    [IoCRegistration(typeof(ISplitEntriesEditorViewModel), IoCInstantiationType.Transient)]
    public class SplitEntriesEditorViewModel : ProfiCash.ViewModels.Base.PropertyChangedBase, ISplitEntriesEditorViewModel
    {
        /// <summary>
        /// While false, assigning SelectedItemViewModel stores the value without raising
        /// PropertyChanged. New clears it only around selecting the row it just created.
        /// </summary>
        private bool    changeEventTest = true;
        /// <summary>
        /// Set by InitFromTransactionVolumeModels and null before that. Its service container
        /// supplies the grid service; New dereferences it without a null check.
        /// </summary>
        private ITransactionVolumeDetailsViewModel parentTransactionVolumeDetailsViewModel;

        /// <summary>
        /// Lazily created, so the constructor can subscribe to it. It holds the rows currently
        /// selected in the grid, and each change of its contents re-raises CanEdit.
        /// </summary>
        public ObservableRangeCollection<ISplitEntryItemViewModel> SelectedItemViewModels
        {
            get { return selectedItemViewModels ?? (selectedItemViewModels = new ObservableRangeCollection<ISplitEntryItemViewModel>()); }
        }

        public ObservableCollection<IColumnInfo> Columns
        {
            get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
        }

        /// <summary>
        /// Lazily created. Its ItemChanged event reports property changes of the contained entries,
        /// which is how edits to an entry's BetragVZ reach RemainingBetragVZ.
        /// </summary>
        public TrulyObservableCollection<ISplitEntryItemViewModel> ItemViewModels
        {
            get { return itemViewModels ?? (itemViewModels = new TrulyObservableCollection<ISplitEntryItemViewModel>()); }
        }

        /// <summary>
        /// The item whose amount the entries divide. Save copies its alias, date, time and lfdnr
        /// onto each changed entry.
        /// </summary>
        public ITransactionVolumeItemViewModel ParentEditorTransactionVolumeItemViewModel { get; set; }
        /// <summary>
        /// Receives cloned entries and HasSubItems after each save or delete.
        /// </summary>
        public ITransactionVolumeItemViewModel OriginalSourceTransactionVolumeItemViewModel { get; set; }

        public ISplitEntryItemViewModel SelectedItemViewModel
        {
            get { return selectedItemViewModel; }
            set
            {
                if (selectedItemViewModel != value)
                {
                    selectedItemViewModel = value;
                    if ( changeEventTest )
                        RaisePropertyChanged(() => SelectedItemViewModel);
                }
            }
        }

        /// <summary>
        /// Parent amount minus the sum of entry amounts; LINQ's nullable Sum skips null entries.
        /// Example: parent 100, entries 30, 50 and null gives 20. A null parent BetragVZ gives
        /// null.
        /// </summary>
        public decimal? RemainingBetragVZ
        {
            get
            {
                return ParentEditorTransactionVolumeItemViewModel.BetragVZ -
                        ItemViewModels.Sum(x => x.BetragVZ);
            }
        }

        public bool    HasChanges
        {
            get => ItemViewModels.Any(x => x.HasChanges);
        }
        public bool    CanEdit
        {
            // Editing is offered only when exactly one row is selected.
            get => SelectedItemViewModels.Count() == 1;
        }

        public IGridControlService GridControlService
        {
            // Null when the parent details view model is unset or has no service container; a
            // non-null parent must implement ISupportServices for the cast to succeed.
            get => ((ISupportServices)parentTransactionVolumeDetailsViewModel)?.ServiceContainer?.GetService<IGridControlService>();
        }

        public SplitEntriesEditorViewModel()
        {
            // Read once per instance. IsCategoriesEnabled must be set before InitializeColumns,
            // because the columns take their visibility from it at build time and are not rebuilt
            // when it changes later.
            var settingsService = IoC.Get<ISettingsService>();
            var settings        = settingsService.GetSettingsCurrentUser();
            
            IsCategoriesEnabled = settings.IsCategoriesEnabled();

            InitializeColumns();
            SelectedItemViewModels.CollectionChanged += SelectedItemViewModels_CollectionChanged;
            ItemViewModels.ItemChanged               += ItemViewModels_ItemChanged;
            ItemViewModels.CollectionChanged         += ItemViewModels_CollectionChanged;
        }

        /// <summary>
        /// Creates one editable entry per sub item of the parent editor item, from that sub item's
        /// model. Existing entries are not cleared, so a second call appends to them.
        /// </summary>
        public void InitFromTransactionVolumeModels(ITransactionVolumeDetailsViewModel parentTransactionVolumeDetailsViewModel, ITransactionVolumeItemViewModel parentEditorTransactionVolumeItemViewModel, ITransactionVolumeItemViewModel originalSourceTransactionVolumeItemViewModel)
        {
            this.parentTransactionVolumeDetailsViewModel = parentTransactionVolumeDetailsViewModel;
            ParentEditorTransactionVolumeItemViewModel = parentEditorTransactionVolumeItemViewModel;

            ParentEditorTransactionVolumeItemViewModel.SubItemViewModels.ForEach(x =>
                                                                                 {
                                                                                     var itemViewModel = IoC.Get<ISplitEntryItemViewModel>();
                                                                                     itemViewModel.InitFromModel(x.DataStore.Model);
                                                                                     // Initialization from the model comes first;
                                                                                     // InitForEdit then binds the entry to this editor.
                                                                                     itemViewModel.InitForEdit(this);
                                                                                     ItemViewModels.Add(itemViewModel);
                                                                                 });
            // Must be set before Save or Delete, because SyncParentSubItemViewModels writes to it
            // without a null check.
            OriginalSourceTransactionVolumeItemViewModel = originalSourceTransactionVolumeItemViewModel;
        }

        protected void InitializeColumns()
        {
            Columns.Clear();
            var translationService=IoC.Get<ITranslationService>();
            // Field names of the five grid columns. The first, "Info", is the only one given sort
            // index 0 with ascending order, so the grid sorts by it initially.
            List<string> properties = new List<string> { "Info", "Kategorie", "UKategorie", "BetragVZ", "WKZ" };
            var firstProperty=properties.First();
            // Only BetragVZ gets a numeric amount mask, amount cell styles and a minimum width of
            // 80. BetragVZ and WKZ are right-aligned at a fixed width of 80. The other columns
            // share the remaining width as star columns. WKZ is read-only, and Info is limited to
            // 35 characters.
            properties.ForEach(x => Columns.Add(new ColumnInfo()
                                                {
                                                   FieldName = x,
                                                   Header = translationService.GetCaption("Spl", x == "BetragVZ" ? "Betrag" : x),
                                                   SortIndex = x==firstProperty ? 0 : -1,
                                                   SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                                                   ReadOnly = x == "WKZ",
                                                   EditSettingsHorizontalAlignment = x == "BetragVZ" || x == "WKZ" ? DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right : DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                                   MaskType = x == "BetragVZ" ? DevExpress.Xpf.Editors.MaskType.Numeric : DevExpress.Xpf.Editors.MaskType.None,
                                                   Mask = x == "BetragVZ" ? ProfiCash.Common.Resources.FormatStrings.AmountMask : null,
                                                   MinWidth = x == "BetragVZ" ? 80.0 : 50.0,
                                                   Width = x == "BetragVZ" || x == "WKZ" ? new DevExpress.Xpf.Grid.GridColumnWidth(80.0) : new DevExpress.Xpf.Grid.GridColumnWidth(1.0, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                                                   TextWrapping = System.Windows.TextWrapping.NoWrap,
                                                   CellStyleKey = x == "BetragVZ" ? "AmountCellStyle" : null,
                                                   PrintCellStyleKey = x == "BetragVZ" ? "AmountDetailPrintCellStyle" : null,
                                                   DisplayFormat = x == "BuDat" ? ProfiCash.Common.Resources.FormatStrings.DateMask : null,
                                                   MaxLength = x == "Info" ? 35 : null,
                                                   EditFormTemplateKey = new Func<string, string>(columnName =>
                                                                          {
                                                                              // Maps each column to the key of its edit-form
                                                                              // template; an unknown column gets null.
                                                                              switch (columnName)
                                                                              {
                                                                                  case "Info":
                                                                                      return "InfoEditorTemplate";
                                                                                  case "Kategorie":
                                                                                      return "CategoryEditorTemplate";
                                                                                  case "UKategorie":
                                                                                      return "SubCategoryEditorTemplate";
                                                                                  case "BetragVZ":
                                                                                      return "AmountEditorTemplate";
                                                                                  case "WKZ":
                                                                                      return "CurrencyEditorTemplate";
                                                                              }
                                                                              return null;
                                                                          })(x),
                                                   IsVisible = new Func<string, bool>(columnName => (columnName != "Kategorie" && columnName != "UKategorie") || IsCategoriesEnabled)(x),
                                                   ShowInColumnChooser = new Func<string, bool>(columnName => (columnName != "Kategorie" && columnName != "UKategorie") || IsCategoriesEnabled)(x)
                                               }));
        }

        /// <summary>
        /// Returns false if any service update failed. The loop still continues with the remaining
        /// items, and the parent sync still runs. Without changes it does nothing and returns true.
        /// The parent's BuDat and lfdnr are read with .Value, so CanSave's checks must hold first.
        /// </summary>
        public bool Save()
        {
            var failed = false;

            if (HasChanges)
            {
                var service   = IoC.Get<ISplitEntryService>();
                // Highest existing sequence number, or 0 if no entry has one. Example: stored
                // entries numbered 1 and 3 plus two new entries give the new ones 4 and 5.
                var maxSplLfdnr = ItemViewModels.Any(x => x.SplLfdnr != null) ? ItemViewModels.Where(x => x.SplLfdnr != null).Max(x => x.SplLfdnr.Value) : 0;
                // Materialized before the loop, so the set of items to save is fixed before any
                // model is updated or refreshed.
                var itemsToSave = ItemViewModels.Where(x => x.HasChanges).ToArray();
                
                
                itemsToSave.ForEach(x =>
                                    {
                                        x.DataStore.Model.Alias     = ParentEditorTransactionVolumeItemViewModel.Alias;
                                        x.DataStore.Model.BuDat     = ParentEditorTransactionVolumeItemViewModel.BuDat.Value;
                                        // A missing parent time becomes the default TimeSpan
                                        // rather than failing.
                                        x.DataStore.Model.Zeit      = ParentEditorTransactionVolumeItemViewModel.Zeit.GetValueOrDefault();
                                        x.DataStore.Model.lfdnr     = ParentEditorTransactionVolumeItemViewModel.lfdnr.Value;
                                        if ( x.IsNew )
                                            x.DataStore.Model.SplLfdnr  = ++maxSplLfdnr;
                                        
                                        if (service.Update(x.DataStore.Model))
                                        {
                                            // Only successfully updated entries have their data
                                            // store refreshed from the model.
                                            x.DataStore.Refresh(x.DataStore.Model);
                                        }
                                        else
                                        {
                                            failed = true;
                                        }
                                    });

                SyncParentSubItemViewModels();
            }

            return !failed;
        }
        public bool CanSave()
        {
            // Saving needs at least one changed entry and a parent with a booking date, a
            // non-empty alias and an lfdnr. These are the values Save copies onto each entry.
            if (ItemViewModels.Any(x => x.HasChanges))
            {
                if (ParentEditorTransactionVolumeItemViewModel.BuDat.HasValue && !string.IsNullOrEmpty(ParentEditorTransactionVolumeItemViewModel.Alias))
                {
                    if (ParentEditorTransactionVolumeItemViewModel.lfdnr != null)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prefills the new entry with the unassigned amount. Example: parent BetragVZ 100 with
        /// entries 60 and null gives 40; with no entries it gets the full parent amount. The same
        /// value goes into both Betrag and BetragVZ, and the currency comes from the parent.
        /// </summary>
        public void New()
        {
            var model    = IoC.Get<ISplitEntryService>().Create();
            var itemViewModel =  IoC.Get<ISplitEntryItemViewModel>();
            itemViewModel.InitFromModel(model);
            itemViewModel.InitForEdit(this);
            itemViewModel.IsNew = true;
            decimal? betrag = ParentEditorTransactionVolumeItemViewModel?.BetragVZ;
            if ( ItemViewModels.Any() )
            {
                betrag = ParentEditorTransactionVolumeItemViewModel?.BetragVZ - ItemViewModels.Where(x => x.BetragVZ.HasValue).Sum(x => x.BetragVZ);
            }
            itemViewModel.WKZ = ParentEditorTransactionVolumeItemViewModel?.WKZ;
            itemViewModel.Betrag = betrag;
            itemViewModel.BetragVZ = betrag;

            // A pending edit on the currently selected entry is cancelled before the new row is
            // handed to the grid.
            if (SelectedItemViewModel != null && SelectedItemViewModel.HasChanges)
                SelectedItemViewModel.CancelEdit();

            var gridService = parentTransactionVolumeDetailsViewModel.ServiceContainer.GetService<IGridControlService>();
            gridService.NewRow(itemViewModel);
            
            // The selection switches to the new entry without raising PropertyChanged for
            // SelectedItemViewModel.
            changeEventTest = false;
            SelectedItemViewModel=itemViewModel;
            changeEventTest = true;
        }

        /// <summary>
        /// False when the parent Betrag is null, or when nothing is left to split. Example: parent
        /// 100 with entries 70 and 30 leaves 0, so false. With no entries the check uses Betrag;
        /// otherwise it uses BetragVZ minus the entry amounts. A null result counts as not zero.
        /// </summary>
        public bool CanNew()
        {

            if (!(ParentEditorTransactionVolumeItemViewModel?.Betrag).HasValue)
                return false;

            decimal? betrag = ParentEditorTransactionVolumeItemViewModel?.Betrag.Value;
            if ( ItemViewModels.Any() )
            {
                betrag = ParentEditorTransactionVolumeItemViewModel?.BetragVZ - ItemViewModels.Where(x => x.BetragVZ.HasValue).Sum(x => x.BetragVZ);
            }
            return betrag != 0;
        }

        public void Delete()
        {
            // Runs only after the main window's delete prompt, given the number of selected rows,
            // returns Yes. A missing main window view model yields no deletion.
            if (MessageBoxResult.Yes == IoC.Get<IMainWindowViewModel>()?.ShowDeleteMessage(SelectedItemViewModels.Count))
            {
                // The loop ends only once SelectedItemViewModels is empty. Nothing here removes
                // from it directly, so termination depends on the removal from ItemViewModels
                // being reflected in the selection.
                while (SelectedItemViewModels.FirstOrDefault() != null)
                {
                    var itemViewModel = SelectedItemViewModels.FirstOrDefault();

                    ItemViewModels.Remove(itemViewModel);
                    // The data store is undone before its model is handed to the service for
                    // deletion.
                    itemViewModel.DataStore.Undo();

                    DeleteModel(itemViewModel.DataStore.Model);
                }

                // Deletions are passed straight to the service; this sync then updates the source
                // item without a separate Save.
                SyncParentSubItemViewModels();
                
                // Selects the first remaining entry, or null if none are left.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            }
        }

        public bool CanDelete()
        {
            return SelectedItemViewModels.Count > 0;
        }

        /// <summary>
        /// Every model passed here goes to the service, including entries created by New that have
        /// never been saved.
        /// </summary>
        public void DeleteModel(ISplitEntry model)
        {
            var service = IoC.Get<ISplitEntryService>();
            
            service.Delete(model);
        }

        private void SyncParentSubItemViewModels()
        {
            // The source item is flagged as having sub items only while at least one entry
            // remains.
            OriginalSourceTransactionVolumeItemViewModel.HasSubItems = ItemViewModels.Any();
                    
            var templist=new List<ISplitEntryItemViewModel>();
            // Clones are passed on, so the source item never shares entry instances with this
            // editor.
            ItemViewModels.ForEach(x => templist.Add((ISplitEntryItemViewModel)x.Clone()));

            OriginalSourceTransactionVolumeItemViewModel.SubItemViewModels.ReplaceRange(templist);
            
            var registry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // Raises an "IsExpanded" change with "UpdateExpanded" through the global registry,
            // keyed to the source item's model.
            registry.RaisePropertyChanged("IsExpanded", null, "UpdateExpanded", string.Empty, null, OriginalSourceTransactionVolumeItemViewModel.DataStore.Model);
        }

        protected bool    isCategoriesEnabled;
        private ObservableRangeCollection<ISplitEntryItemViewModel>   selectedItemViewModels;
        private ISplitEntryItemViewModel selectedItemViewModel;
        private ObservableCollection<IColumnInfo> columns;
        private TrulyObservableCollection<ISplitEntryItemViewModel> itemViewModels;

        /// <summary>
        /// Notifies only on an actual change. The columns keep the visibility they were built with.
        /// </summary>
        public bool    IsCategoriesEnabled
        {
            get => isCategoriesEnabled;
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
        /// Adding or removing entries changes the unassigned amount.
        /// </summary>
        private void ItemViewModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => RemainingBetragVZ);
        }
        private void ItemViewModels_ItemChanged(object sender, Common.Collections.ItemChangedEventArgs<ISplitEntryItemViewModel> e)
        {
            // Only changes to an entry's BetragVZ affect the remainder; other property changes are
            // ignored.
            if (e.PropertyName == nameof(ISplitEntryItemViewModel.BetragVZ))
                RaisePropertyChanged(() => RemainingBetragVZ);
        }
        private void SelectedItemViewModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The selection count decides CanEdit, so every selection change re-raises it.
            RaisePropertyChanged(() => CanEdit);
        }
    }
}
