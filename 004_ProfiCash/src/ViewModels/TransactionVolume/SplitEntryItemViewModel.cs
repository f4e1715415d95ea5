/*
 * Wraps one split entry for editing in a grid. Each model property reads from DataStore.Model and
 * writes through DataStore.SetData. InitForEdit links the item to its parent editor, listens to
 * its own property changes and fills the category, subcategory and note lists from the services.
 * Changing Kategorie refilters the subcategories and clears UKategorie, except while a cancel is
 * undoing changes. CommitEdit saves through the parent and may create a missing category after
 * asking the user; CancelEdit undoes the edit and drops an unsaved new item from the parent's
 * list.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels.TransactionVolume
{
    [IoCRegistration(typeof(ISplitEntryItemViewModel), IoCInstantiationType.PerRequest)]
    public class SplitEntryItemViewModel : BaseItemViewModel<ISplitEntry>, ISplitEntryItemViewModel
    {
        #region ctors

        /// <summary>
        /// Leaves both services unset, so InitForEdit only works on instances built with the other
        /// constructor.
        /// </summary>
        public SplitEntryItemViewModel() { }

        public SplitEntryItemViewModel(ICategoryService categoryService, INoteService noteService)
        {
            this.categoryService = categoryService;
            this.noteService = noteService;
        }

        #endregion ctors

        #region model properties

        [Required]
        [MaxLength(35)]
        public string Alias
        {
            get => DataStore.Model?.Alias;
            set
            {
                // Writes only when a model is loaded and the value differs, so assigning the
                // current value skips SetData and an assignment with no model is dropped; every
                // model property below follows this pattern.
                if (DataStore.Model != null && !Equals(DataStore.Model?.Alias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Alias, value);
                }
            }
        }

        [Required]
        [MaxLength(8)]
        public DateTime? BuDat
        {
            get => DataStore.Model?.BuDat;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BuDat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BuDat, value);
                }
            }
        }

        [Required]
        [MaxLength(4)]
        public int? Zeit
        {
            get => DataStore.Model?.Zeit;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zeit, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zeit, value);
                }
            }
        }

        [Required]
        [MaxLength(10)]
        public long? lfdnr
        {
            get => DataStore.Model?.lfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.lfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.lfdnr, value);
                }
            }
        }

        [Required]
        [MaxLength(5)]
        public int? SplLfdnr
        {
            get => DataStore.Model?.SplLfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.SplLfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.SplLfdnr, value);
                }
            }
        }

        [MaxLength(3)]
        public string WKZ
        {
            get => DataStore.Model?.WKZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.WKZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                }
            }
        }

        [MaxLength(12, 2)]
        public decimal? Betrag
        {
            get => DataStore.Model?.Betrag;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
            }
        }

        /// <summary>
        /// Uses the signed amount with null taken as zero, so a missing amount is not negative; for
        /// example Betrag 5 with SH "-" gives BetragVZ -5 and true.
        /// </summary>
        public bool IsBetragNegative => (BetragVZ ?? 0.0M) < 0.0M;

        [MaxLength(1)]
        public string SH
        {
            get => DataStore.Model?.SH;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.SH, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.SH, value);
                }
            }
        }

        [MaxLength(1)]
        public string HS
        {
            get => DataStore.Model?.HS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HS, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.HS, value);
                }
            }
        }

        [MaxLength(14)]
        public string BetragDesc
        {
            get => DataStore.Model?.BetragDesc;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BetragDesc, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BetragDesc, value);
                }
            }
        }

        [MaxLength(14)]
        public string BetragAsc
        {
            get => DataStore.Model?.BetragAsc;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BetragAsc, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BetragAsc, value);
                }
            }
        }

        [MaxLength(70)]
        public string Info
        {
            get => DataStore.Model?.Info;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Info, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Info, value);
                }
            }
        }

        [MaxLength(15)]
        public string Kategorie
        {
            get => DataStore.Model?.Kategorie;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Kategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                }
            }
        }

        [MaxLength(15)]
        public string UKategorie
        {
            get => DataStore.Model?.UKategorie;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.UKategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                }
            }
        }

        [MaxLength(10)]
        public long? HisLfdnr
        {
            get => DataStore.Model?.HisLfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisLfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.HisLfdnr, value);
                }
            }
        }

        #endregion model properties

        #region private variables

        /// <summary>
        /// categoryService and noteService are only read in InitComboboxes and CommitEdit;
        /// allcategories keeps the full sorted category list so Kategorie changes can refilter
        /// subcategories without querying the service again.
        /// </summary>
        private ICategoryService categoryService;
        private readonly INoteService noteService;
        private ObservableRangeCollection<string> categories;
        private ObservableRangeCollection<string> subcategories;
        private List<Interfaces.Models.ICategory> allcategories;
        private ObservableRangeCollection<string> notes;

        private ICommand commitCommand;
        private ICommand cancelCommand;
        /// <summary>
        /// True only while CancelEdit runs, telling OnPropertyChanged to keep the UKategorie that
        /// Undo restores.
        /// </summary>
        private bool isCancellingEdit;

        /// <summary>
        /// Set by InitForEdit; CommitEdit does nothing while it is null, and CancelEdit
        /// dereferences it without a check.
        /// </summary>
        private ISplitEntriesEditorViewModel parentEditor;

        #endregion private variables

        #region observable properties

        /// <summary>
        /// Created lazily and then kept, so bindings hold one instance whose contents are swapped
        /// with ReplaceRange.
        /// </summary>
        public ObservableRangeCollection<string> Categories => categories ?? (categories = new ObservableRangeCollection<string>());

        public ObservableRangeCollection<string> SubCategories => subcategories ?? (subcategories = new ObservableRangeCollection<string>());

        public ObservableRangeCollection<string> Notes => notes ?? (notes = new ObservableRangeCollection<string>());

        #endregion observable properties

        #region executing commands

        public ICommand CommitCommand => commitCommand ?? (commitCommand = new DelegateCommand(CommitEdit));

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(CancelEdit));

        #endregion executing commands

        #region public model properties

        [MaxLength(12, 2)]
        public decimal? BetragVZ
        {
            // Applies the sign stored in SH to the unsigned Betrag: SH "-" negates it, and any
            // other SH value, including null, keeps it positive; a null Betrag gives null. For
            // example Betrag 12.50 with SH "-" yields -12.50.
            get => Betrag * (SH == "-" ? -1 : 1);

            set
            {
                // Splits a signed value into magnitude and sign, so -7.30 stores Betrag 7.30 and
                // SH "-", while zero stores SH "+".
                if (value.HasValue)
                {
                    Betrag = Math.Abs(value.Value);
                    SH = value >= 0.0M ? "+" : "-";
                }
                else
                {
                    // Clearing the amount resets the sign to "+" so a later amount does not
                    // inherit a stale minus.
                    Betrag = null;
                    SH = "+";
                }

                // Raised for the signed value and both of its parts so bindings to any of the
                // three refresh after the combined change.
                RaisePropertyChanged(() => BetragVZ);
                RaisePropertyChanged(() => Betrag);
                RaisePropertyChanged(() => SH);
            }
        }

        #endregion public model properties

        #region public methods

        /// <summary>
        /// Must run before editing: it links the parent used by commit and cancel and loads the
        /// lists the comboboxes bind to.
        /// </summary>
        public void InitForEdit(ISplitEntriesEditorViewModel editor)
        {
            parentEditor = editor;
            PropertyChanged += OnPropertyChanged;
            InitComboboxes();
        }

        private void InitComboboxes()
        {
            // Sorting by category, then subcategory, fixes the order of both lists; when no entry
            // has an empty category, a blank one is put first so Categories offers an empty choice
            // at the top.
            allcategories = categoryService.GetAll().OrderBy(x => x.Kategorie).ThenBy(x => x.UKategorie).ToList();
            if (!allcategories.Any(x => string.IsNullOrEmpty(x.Kategorie)))
            {
                Interfaces.Models.ICategory cat = categoryService.Create();
                cat.Kategorie = string.Empty;
                allcategories.Insert(0, cat);
            }

            // Distinct keeps the first occurrence of each name, so the sorted order survives and
            // each category appears once even with many subcategories.
            Categories.ReplaceRange(allcategories.Select(x => x.Kategorie).Distinct());
            // Only subcategories whose Kategorie exactly equals the current one are listed.
            SubCategories.ReplaceRange(allcategories.Where(x => x.Kategorie == Kategorie).Select(x => x.UKategorie));
            Notes.ReplaceRange(noteService.GetAll().Select(x => x.Info));
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Kategorie changes matter here, and they are ignored once the view model is
            // destroyed.
            if (e.PropertyName == nameof(Kategorie) && !IsDestroyed)
            {
                SubCategories.ReplaceRange(allcategories.Where(x => x.Kategorie == Kategorie).Select(x => x.UKategorie));
                if (!isCancellingEdit)
                {
                    // A new category makes the old subcategory meaningless, so it is cleared;
                    // during a cancel the restored value is kept instead.
                    UKategorie = string.Empty;
                }
            }
        }

        public void CancelEdit()
        {
            // Set before Undo because restoring Kategorie fires OnPropertyChanged, which would
            // otherwise wipe the restored UKategorie.
            isCancellingEdit = true;
            // Read from the parent's selected item before Undo runs, and used afterwards to decide
            // whether that item leaves the list.
            bool isNew = parentEditor.SelectedItemViewModel.IsNew;
            Undo();
            RaiseAllPropertiesChanged();
            parentEditor.GridControlService?.CancelRow();
            if (isNew)
            {
                // An unsaved new row is removed from the parent's items and the selection is
                // cleared.
                parentEditor.ItemViewModels.Remove(parentEditor.SelectedItemViewModel);
                parentEditor.SelectedItemViewModel = null;
            }

            isCancellingEdit = false;
        }

        public void CommitEdit()
        {
            if (parentEditor != null)
            {
                // Captured before Save and used after it to decide whether the selected item is
                // added to the parent's list.
                bool isNew = IsNew;
                // When Save fails, nothing else happens: no category check, no row commit and no
                // list change.
                if (parentEditor.Save())
                {
                    if (!string.IsNullOrEmpty(Kategorie))
                    {
                        // Neue Kategorie?
                        Interfaces.Models.ICategory cat = categoryService.GetByPK(Kategorie, UKategorie);
                        // The dialog appears only when the exact Kategorie and UKategorie pair is
                        // missing, because the && skips it when a category is found; answering No
                        // keeps the entry without creating the category.
                        if (cat is null && IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreateNewCategory, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                        {
                            cat = categoryService.Create();
                            cat.Kategorie = Kategorie;
                            cat.UKategorie = UKategorie;
                            if (categoryService.Update(cat))
                            {
                                // Reloading the lists makes the new pair available at once; it
                                // also rebuilds SubCategories for the current Kategorie.
                                InitComboboxes();
                            }
                            else
                            {
                                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                            }
                        }
                    }

                    // Runs after any successful save, whatever happened with the category prompt.
                    parentEditor.GridControlService?.CommitRow();
                    if (isNew)
                    {
                        parentEditor.ItemViewModels.Add(parentEditor.SelectedItemViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Joins the parts with single spaces and keeps the spaces when a part is null or empty, so
        /// an empty UKategorie leaves two spaces between Kategorie and the amount.
        /// </summary>
        public override string ToString()
        {
            // A missing amount is shown as empty text.
            return Info + " " + Kategorie + " " + UKategorie + " " + BetragVZ?.ToString(FormatStrings.AmountMask) + " " + WKZ;
        }

        #endregion public methods
    }
}
