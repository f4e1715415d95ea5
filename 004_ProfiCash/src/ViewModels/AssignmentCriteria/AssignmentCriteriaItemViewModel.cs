/*
 * Edits one assignment criterion in a docking view: its number, info, category and subcategory,
 * plus a list of field/value rows that a grid edits and that is also shown as one multi-line
 * summary text. InitFromModel loads a model (or InitFromTransactionVolume builds one from a
 * transaction) into row view models, and any row or list change rebuilds the summary and marks the
 * DataStore dirty. Save makes sure the category exists, asking the user before creating it. It
 * then copies the filled rows back into the model, writes it for the current user's firm number
 * and puts a fresh clone into the parent editor's item list. Closing with unsaved changes asks
 * whether to save first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Models.AssignmentCriteria;
using ProfiCash.Services.AssignmentCriteria;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.Controls;

namespace ProfiCash.ViewModels.AssignmentCriteria
{
    /// <summary>
    /// Registered in the IoC container under its interface; Clone asks the container for that
    /// interface to get the instance it returns.
    /// </summary>
    [IoCRegistration(typeof(IAssignmentCriteriaItemViewModel), IoCInstantiationType.Instanciating)]
    public class AssignmentCriteriaItemViewModel : DockingViewModel<IAssignmentCriteriaModel>, IAssignmentCriteriaItemViewModel
    {
        /// <summary>
        /// Each command is created on first access and cached in its backing field, so every later
        /// read returns the same instance.
        /// </summary>
        private ICommand _saveCommand;
        /// <summary>
        /// Saving through the command always closes the window on success; it is enabled only while
        /// CanSave returns true.
        /// </summary>
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(() =>
                                                                                           {
                                                                                               Save(true);
                                                                                           }
                                                                                         , CanSave));

        /// <summary>
        /// Close can always execute.
        /// </summary>
        private ICommand _closeCommand;
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new DelegateCommand(Close
                                                                                      , () =>
                                                                                        {
                                                                                            return true;
                                                                                        }));

        /// <summary>
        /// Removes the rows in SelectedCriteriaList, gated by CanExecuteDelete.
        /// </summary>
        private ICommand _deleteCriteriaCommand;
        public ICommand DeleteCriteriaCommand => _deleteCriteriaCommand ?? (_deleteCriteriaCommand = new DelegateCommand(DeleteCriteria, CanExecuteDelete));

        /// <summary>
        /// Adds an empty row; it is built with the DevExpress.Mvvm command type, not the
        /// unqualified DelegateCommand the other commands use.
        /// </summary>
        private ICommand _newCriteriaCommand;
        public ICommand NewCriteriaCommand => _newCriteriaCommand ?? (_newCriteriaCommand = new DevExpress.Mvvm.DelegateCommand(NewCriteria,
                                                                                                                                 () =>
                                                                                                                                    {
                                                                                                                                        return true;
                                                                                                                                    }));

        /// <summary>
        /// Editor whose ItemViewModels list receives the saved clone in saveChanges; when null,
        /// saving only persists.
        /// </summary>
        public IAssignmentCriteriaEditorViewModel Parent { get; set; }


        /// <summary>
        /// When set, a successful save replaces this entry in the parent's list; when null, the
        /// clone is appended. InitFromTransactionVolume clears it so a new criterion is added.
        /// </summary>
        public IAssignmentCriteriaItemViewModel OriginalItemViewModel { get; set; }

        public string Nr
        {
            get { return DataStore.Model?.Nr; }
            // Writes go through DataStore.SetData. They are skipped when no model is loaded or the
            // value is unchanged, so assigning the same number does not change the DataStore.
            set
            {
                if (DataStore.Model != null
                    && !Equals(DataStore.Model.Nr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Nr, value);
                }
            }
        }

        /// <summary>
        /// Read-only here; the category changes only through
        /// CategorySelectionViewModel_PropertyChanged.
        /// </summary>
        public string Category
        {
            get { return DataStore.Model?.Category; }
        }

        public string SubCategory
        {
            get { return DataStore.Model?.SubCategory; }
        }

        /// <summary>
        /// Same write rule as Nr: no model or an equal value means no SetData call.
        /// </summary>
        public string Info
        {
            get { return DataStore.Model?.Info; }
            set
            {
                if (DataStore.Model != null
                    && !Equals(DataStore.Model.Info, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Info, value);
                }
            }
        }


        /// <summary>
        /// Cached summary text; it is rebuilt after loading and after every row or list change
        /// rather than computed on each read.
        /// </summary>
        private string criteriaAsString;

        public string CriteriaAsString
        {
            get => criteriaAsString;
            set => Set(ref criteriaAsString, value);
        }

        /// <summary>
        /// Builds one line per row in list order. A row with a key gives "Caption = 'display
        /// value'", where the key formats its own value. A row without a key gives only "'value'".
        /// For two rows, one keyed with caption A and value 5, one unkeyed with value x, the result
        /// is "A = '5'", a newline, then "'x'".
        /// </summary>
        private string createCriteriaString()
        {
            var builder = new StringBuilder();

            foreach (var item in CriteriaList)
            {
                if (item.Key != null)
                {
                    builder.Append(item.Key?.Caption);
                    builder.Append(" = '");
                    builder.Append(item.Key.DisplayValue(item.Value));
                    builder.Append("'");
                }
                else
                {
                    // A row without a key has no caption or formatter, so its raw value is
                    // appended as-is.
                    builder.Append("'");
                    builder.Append(item.Value);
                    builder.Append("'");
                }
                builder.Append(Environment.NewLine);
            }

            // Every row is followed by a newline, so the last one is cut off; with no rows the
            // builder is empty and nothing is removed.
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Row view models bound to the grid. Rows here may lack a key or value; only complete rows
        /// are written to the model on save.
        /// </summary>
        private ObservableCollection<IAssignmentPropertyViewModel> criteriaList;
        public ObservableCollection<IAssignmentPropertyViewModel> CriteriaList => criteriaList ?? (criteriaList = new ObservableCollection<IAssignmentPropertyViewModel>());

        private IAssignmentPropertyViewModel selectedCriteria;
        public IAssignmentPropertyViewModel SelectedCriteria
        {
            get { return selectedCriteria; }
            set { Set(ref selectedCriteria, value); }
        }

        /// <summary>
        /// Rows currently selected in the grid; DeleteCriteria removes exactly these from
        /// CriteriaList.
        /// </summary>
        private ObservableCollection<IAssignmentPropertyViewModel> selectedCriteriaList;
        public ObservableCollection<IAssignmentPropertyViewModel> SelectedCriteriaList => selectedCriteriaList ?? (selectedCriteriaList = new ObservableCollection<IAssignmentPropertyViewModel>());

        /// <summary>
        /// Grid column definitions, filled by InitializeColumns.
        /// </summary>
        private ObservableCollection<IColumnInfo> criteriaColumns;
        public ObservableCollection<IColumnInfo> CriteriaColumns => criteriaColumns ?? (criteriaColumns = new ObservableCollection<IColumnInfo>());

        /// <summary>
        /// Note texts offered to the user, reloaded from the note service on each InitFromModel.
        /// </summary>
        private ObservableRangeCollection<string> notes;
        public ObservableRangeCollection<string> Notes => notes ?? (notes = new ObservableRangeCollection<string>());

        private INoteService noteService;
        private ICategoryAndSubcategoriesService catService;
        private IAssignmentCriteriaService assignmentCriteriaService;
        /// <summary>
        /// Each item has its own category selector; InitFromModel loads its choices and current
        /// values, and its changes are written back to the model.
        /// </summary>
        private CategorySelectionViewModel categorySelectionViewModel = new CategorySelectionViewModel();

        public CategorySelectionViewModel CategorySelectionViewModel 
        { 
            get
            {
                return categorySelectionViewModel;
            }
        }
        
        /// <summary>
        /// The base receives a new Guid, an empty string, client docking and horizontal
        /// orientation. The services are stored for loading notes, numbering and saving.
        /// </summary>
        public AssignmentCriteriaItemViewModel(INoteService noteService
                                             , ICategoryAndSubcategoriesService catService
                                             , IAssignmentCriteriaService assignmentCriteriaService)
            : base(Guid.NewGuid()
                 , string.Empty
                 , DevExpress.Xpf.LayoutControl.Dock.Client
                 , Orientation.Horizontal)
        {
            this.assignmentCriteriaService = assignmentCriteriaService;
            this.noteService = noteService;
            this.catService = catService;
        }

        /// <summary>
        /// Resets all per-model state; the steps are ordered so that loading itself does not count
        /// as an edit.
        /// </summary>
        public override void InitFromModel(IAssignmentCriteriaModel model)
        {
            base.InitFromModel(model);

            // Touching CriteriaList also creates the backing field that
            // CreateAssignmentPropertyModel adds to directly, so this must run before the rows are
            // built.
            CriteriaList.Clear();

            // A model without a criteria list yields no rows.
            model.CriteriaList?.ForEach(v => CreateAssignmentPropertyModel(v));
            // Subscribed only after the initial fill, so the rows just loaded do not each trigger
            // a summary rebuild and a dirty mark.
            CriteriaList.CollectionChanged += CriteriaList_CollectionChanged;

            Notes.Clear();
            // Only the Info text of each note is kept.
            Notes.AddRange(noteService.GetAll()
                                      .Select(note => note.Info));

            var catSrv = IoC.Get<ICategoryService>();
            categorySelectionViewModel.AllCategories = catSrv.GetAll(); 
            categorySelectionViewModel.SelectedCategory = model.Category; 
            categorySelectionViewModel.SelectedSubCategory = model.SubCategory;
            // The handler is attached after the initial category values are assigned, so those
            // assignments are not written back through SetData.
            categorySelectionViewModel.PropertyChanged += CategorySelectionViewModel_PropertyChanged;
        
            InitializeColumns();

            // The summary is built once here because the collection handler did not fire during
            // loading.
            CriteriaAsString = createCriteriaString();

            // Clears any dirty flag raised during loading, so a freshly loaded item counts as
            // unchanged.
            DataStore.IsDirty = false;
        }

        /// <summary>
        /// Copies category choices into the model through SetData. A null selection or edit text is
        /// stored as an empty string, which CanSave then rejects for the category. The selected and
        /// edited values write the same field, so whichever event comes last wins.
        /// </summary>
        private void CategorySelectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCategory")
            {
                DataStore.SetData(this, () => DataStore.Model.Category, CategorySelectionViewModel.SelectedCategory ?? string.Empty);
            }

            // Covers category text entered in the selector instead of picked from the list.
            if (e.PropertyName == "EditCategoryItem")
            {
                DataStore.SetData(this, () => DataStore.Model.Category, CategorySelectionViewModel.EditCategoryItem ?? string.Empty);
            }

            if (e.PropertyName == "SelectedSubCategory")
            {
                DataStore.SetData(this, () => DataStore.Model.SubCategory, CategorySelectionViewModel.SelectedSubCategory ?? string.Empty);
            }

            if (e.PropertyName == "EditSubCategoryItem")
            {
                DataStore.SetData(this, () => DataStore.Model.SubCategory, CategorySelectionViewModel.EditSubCategoryItem ?? string.Empty);
            }
        }

        /// <summary>
        /// Wraps one stored property in a row view model that is already wired for change tracking.
        /// </summary>
        private void CreateAssignmentPropertyModel(IAssignmentProperty model)
        {
            AssignmentPropertyViewModel vm = CreateNewCritModel();

            vm.InitFromModel(model);

            // Adds through the backing field, so CriteriaList must have been read before this runs
            // (InitFromModel clears it first).
            criteriaList.Add(vm);
        }

        /// <summary>
        /// Every row is created here so that any property change on it rebuilds the summary and
        /// marks the item dirty.
        /// </summary>
        private AssignmentPropertyViewModel CreateNewCritModel()
        {
            AssignmentPropertyViewModel vm = new AssignmentPropertyViewModel();
         
            vm.PropertyChanged += CriteriaViewModel_Changed;
            return vm;
        }

        /// <summary>
        /// Rebuilds the two grid columns from parallel name and header arrays; index i of each
        /// belongs to the same column.
        /// </summary>
        private void InitializeColumns()
        {
            CriteriaColumns.Clear();

            // The first column binds to the caption of the row's key, the second to its raw value.
            var fieldNames = new[]
                             {
                                 "Key.Caption"
                               , "Value"
                             };

            var headerNames = new[]
                              {
                                  Captions.Assignment_FieldColumn
                                , Captions.Assignment_ContentColumn
                              };

            var firstFieldName = fieldNames.First();

            // Both columns get a star width of 50, so they split the grid width evenly, each with
            // a minimum of 50.
            for (var i = 0; i < fieldNames.Length; i++)
            {
                this.CriteriaColumns.Add(new ColumnInfo
                {
                    FieldName = fieldNames[i],
                    Header = headerNames[i],
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = false,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50d, GridColumnUnitType.Star),
                    MinWidth = 50,
                });
            }
        }

        /// <summary>
        /// Runs on any add or remove in CriteriaList, including NewCriteria and DeleteCriteria.
        /// </summary>
        private void CriteriaList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CriteriaAsString = createCriteriaString();
            DataStore.IsDirty = true;
        }

        /// <summary>
        /// Runs on any property change of a row, such as the user editing its value.
        /// </summary>
        private void CriteriaViewModel_Changed(object sender, PropertyChangedEventArgs e)
        {
            CriteriaAsString = createCriteriaString();
            DataStore.IsDirty = true;
        }

        /// <summary>
        /// Returns a new instance from the container loaded with the model's clone and the same
        /// parent. It reuses no state of this view model other than Parent.
        /// </summary>
        public override object Clone()
        {
            var noteSrv = IoC.Get<INoteService>();
            var categoryAndSubcategoriesService = IoC.Get<ICategoryAndSubcategoriesService>();

            var result = IoC.Get<IAssignmentCriteriaItemViewModel>();
            // InitFromModel on the new instance leaves it not dirty.
            result.InitFromModel((IAssignmentCriteriaModel)DataStore.Model.Clone());
            result.Parent = Parent;

            return result;
        }

        /// <summary>
        /// Returns true only when the criterion was written. If GetByPK finds no category for the
        /// current category and subcategory pair, the user is asked whether to create it. Cancel
        /// returns false without saving anything.
        /// </summary>
        public bool Save(bool closeAfterSave)
        {
            var categoryService = IoC.Get<ICategoryService>();
            var cat = categoryService.GetByPK(this.Category, this.SubCategory);

            if (cat == null)
            {
                //es existiert noch keine Kategorie
                var mainViewModel = IoC.Get<IMainWindowViewModel>();
                var result = mainViewModel.ShowMessageBox(String.Format(Captions.Assignment_SaveCatQuestion, this.Category, this.SubCategory)
                                              , Captions.Assignment_SaveCatQuestionHeader
                                              , MessageBoxButton.OKCancel
                                              , MessageBoxImage.Question
                                              , MessageBoxResult.OK);

                if (result == MessageBoxResult.OK)
                {
                    // The && stops saveChanges from running when creating the category fails;
                    // either failure shows the database error message here.
                    if (SaveCategory() && saveChanges(closeAfterSave))
                    {
                        return true;
                    }
                    else
                    {
                        IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //zuordnungskriterium speichern
                if (saveChanges(closeAfterSave))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates the category and subcategory pair; its result decides whether the criterion is
        /// saved at all.
        /// </summary>
        private bool SaveCategory()
        {
            var categoryService = IoC.Get<ICategoryService>();
            return categoryService.SaveNewCat(Category, SubCategory);
        }

        /// <summary>
        /// Rebuilds the model's criteria from the rows, writes it, then hands a clone to the parent
        /// editor. Returns false and shows the database error message if the update fails.
        /// </summary>
        private bool saveChanges(bool closeAfterSave)
        {
            // The model list is rebuilt from scratch, so rows without a key or value, including
            // empty rows from NewCriteria, are dropped from what is stored.
            DataStore.Model.CriteriaList.Clear();
            CriteriaList.ToList().ForEach(x =>
                                          {
                                              if (x.Key != null 
                                               && x.Value != null)
                                              {
                                                var field = x.Key;
                                                if (field != null)
                                                {
                                                  DataStore.Model.CriteriaList.Add(new AssignmentProperty {Key = field, Value = x.Value});
                                                }
                                              }
                                          });

            // The update is scoped by the current user's firm number.
            var frmNr = GetCurrentFrmNr();

            // Nothing after this point runs unless the service reports success, so the dirty flag
            // stays set on failure.
            if (assignmentCriteriaService.Update(frmNr, DataStore.Model))
            {
                DataStore.IsDirty = false;

                // The parent gets a separate clone rather than this instance.
                var vm = Clone() as IAssignmentCriteriaItemViewModel;

                if (Parent != null)
                {
                    // Replacing keeps the edited entry's position in the parent's list; without an
                    // original item the clone is appended as a new entry.
                    if (OriginalItemViewModel != null)
                    {
                        Parent.ItemViewModels.Replace(OriginalItemViewModel, vm);
                    }
                    else
                    {
                        Parent.ItemViewModels.Add(vm);
                    }

                    Parent.SelectedItemViewModel = vm;

                }

                // Save(false) from ConfirmChanges passes false here, because the window is already
                // closing.
                if (closeAfterSave)
                {
                    Close();
                }

                return true;
            }
            else
            {
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();

                return false;
            }
        }

        /// <summary>
        /// Enabled while fewer rows are selected than exist in the list.
        /// </summary>
        private bool CanExecuteDelete()
        {
            return SelectedCriteriaList.Count < CriteriaList.Count;
        }

        /// <summary>
        /// Removes the selected rows from the grid list; each removal fires
        /// CriteriaList_CollectionChanged, which rebuilds the summary and marks the item dirty.
        /// </summary>
        private void DeleteCriteria()
        {
            // Copied first so the loop does not enumerate SelectedCriteriaList while removals
            // might change it.
            var tmpList = new List<IAssignmentPropertyViewModel>(SelectedCriteriaList);

            foreach (var item in tmpList)
            {
                // The model list is not the source of truth until save: saveChanges rebuilds it
                // from CriteriaList anyway.
                CriteriaList.Remove(item);

                if (item.Key != null)
                {
                    //Versuchen, das entsprechende Property im Model zu löschen. (wenn eines gefunden wird)
                    var modelProperty = DataStore.Model.CriteriaList.Find(v => item.Key.Equals(v.Key?.Caption));
                    if (modelProperty != null)
                    {
                        DataStore.Model.CriteriaList.Remove(modelProperty);
                        DataStore.IsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Appends an empty row to the grid and an empty property to the model. The grid addition
        /// alone already rebuilds the summary and sets the dirty flag through the collection
        /// handler.
        /// </summary>
        public void NewCriteria()
        {
            AssignmentPropertyViewModel vm = CreateNewCritModel();

            CriteriaList.Add(vm);

            // saveChanges skips this empty property unless the row gets both a key and a value
            // first.
            DataStore.Model.CriteriaList.Add(new AssignmentProperty());

            DataStore.IsDirty = true;
        }

        /// <summary>
        /// Saving needs a non-empty category, at least one row with both key and value, and no
        /// validation errors; each check runs only if the earlier ones passed.
        /// </summary>
        public bool CanSave()
        {
            var result = true;

            result = !string.IsNullOrEmpty(Category);
            result = result && CriterListContainsOneFilledEntry();
            result = result && !HasErrors;

            return result;
        }

        /// <summary>
        /// True when at least one row has both a key and a value, the same condition saveChanges
        /// uses to keep a row.
        /// </summary>
        private bool CriterListContainsOneFilledEntry()
        {
            var entry = CriteriaList.ToList().Find(vm => (vm.Key != null 
                                                       && vm.Value != null));
            return entry != null;
        }

        /// <summary>
        /// Reads the firm number from the current user on every call; used both for numbering new
        /// criteria and for saving.
        /// </summary>
        private static int GetCurrentFrmNr()
        {
            var userService = IoC.Get<IUserService>();

            var currentUser = userService.GetCurrentUser();
            var result = currentUser.FrmNr;
            return result;
        }
            /// <summary>
            /// Closes the hosting window through the DevExpress window service; if no such service
            /// is registered, nothing happens.
            /// </summary>
            public override void Close()
        {
            var windowServ = ServiceContainer.GetService<DevExpress.Mvvm.ICurrentWindowService>();
            windowServ?.Close();
        }

        /// <summary>
        /// Returning false keeps the window open.
        /// </summary>
        public override bool ConfirmClose()
        {
            return ConfirmChanges();
        }

        /// <summary>
        /// Returns true when closing may go on. Without changes the result stays None, so it
        /// returns true. Yes returns whatever Save(false) returns. No returns true without saving,
        /// and only Cancel returns false.
        /// </summary>
        private bool ConfirmChanges()
        {
            var result = MessageBoxResult.None;

            // Only when there are changes is the user asked to save them.
            if (HasChanges)
            {
                var mainViewModel = IoC.Get<IMainWindowViewModel>();

                result = mainViewModel.ShowSaveMessage(true);

                if (result == MessageBoxResult.Yes)
                {
                    return Save(false);
                }
            }

            return (result != MessageBoxResult.Cancel);
        }

        /// <summary>
        /// Builds a new criterion from a transaction: it gets the next number for the current firm,
        /// copies category, subcategory and info, and adds one row per transaction field that has a
        /// value.
        /// </summary>
        public void InitFromTransactionVolume(ITransactionVolumeItemViewModel vm)
        {
            
            var model = assignmentCriteriaService.Create();
            // The number is reserved before loading, so the new item already shows it.
            model.Nr = assignmentCriteriaService.GetNextNumber(GetCurrentFrmNr());
            model.Category = vm.Kategorie;
            model.SubCategory = vm.UKategorie;
            model.Info = vm.Info;
            // Each numeric id is turned into a field key by TransactionFields.FromId inside
            // AddToCriteriaList; the order of these calls is the order of the resulting rows.
            AddToCriteriaList(model, 42010, vm.BuText);
            AddToCriteriaList(model, 42020, vm.Name);
            AddToCriteriaList(model, 42021, vm.Zusatz);
            AddToCriteriaList(model, 42022, vm.Zweck1);
            AddToCriteriaList(model, 42023, vm.Zweck2);
            AddToCriteriaList(model, 42025, vm.Zweck3);
            AddToCriteriaList(model, 42026, vm.Zweck4);
            AddToCriteriaList(model, 42005, vm.Betrag);
            AddToCriteriaList(model, 42006, vm.SH);
            AddToCriteriaList(model, 42009, vm.Ref);
            AddToCriteriaList(model, 42051, vm.GID_Cred);
            AddToCriteriaList(model, 42052, vm.Ref_E2E);
            AddToCriteriaList(model, 42053, vm.Ref_Mandat);
            AddToCriteriaList(model, 42054, vm.PurpCode);
            AddToCriteriaList(model, 42001, vm.BuDat);
            AddToCriteriaList(model, 42002, vm.ValDat);
            AddToCriteriaList(model, 42007, vm.WKZ);
            AddToCriteriaList(model, 42008, vm.BuSchl);
            AddToCriteriaList(model, 42015, vm.TSchlErg);
            AddToCriteriaList(model, 42011, vm.PriNota);
            AddToCriteriaList(model, 42012, vm.GVCode);
            AddToCriteriaList(model, 42013, vm.ABLZ);
            AddToCriteriaList(model, 42014, vm.AKTO);
            AddToCriteriaList(model, 42019, vm.BnkRef);
            AddToCriteriaList(model, 42027, vm.Zweck5);
            AddToCriteriaList(model, 42028, vm.Zweck6);
            AddToCriteriaList(model, 42029, vm.Zweck7);
            AddToCriteriaList(model, 42030, vm.Zweck8);
            AddToCriteriaList(model, 42031, vm.Zweck9);
            AddToCriteriaList(model, 42032, vm.Zweck10);
            AddToCriteriaList(model, 42033, vm.Zweck11);
            AddToCriteriaList(model, 42034, vm.Zweck12);
            AddToCriteriaList(model, 42035, vm.Zweck13);
            AddToCriteriaList(model, 42036, vm.Zweck14);
            AddToCriteriaList(model, 42016, vm.GrBuNr);
            AddToCriteriaList(model, 42017, vm.AnzPos);
            AddToCriteriaList(model, 42018, vm.BtxTAN);
            AddToCriteriaList(model, 42039, vm.Feld_28);
            AddToCriteriaList(model, 42047, vm.U_Name);
            AddToCriteriaList(model, 42048, vm.Name_2);
            AddToCriteriaList(model, 42049, vm.U_Name_2);
            AddToCriteriaList(model, 42050, vm.IBAN_2);
            AddToCriteriaList(model, 42055, vm.ScheckNr);
            AddToCriteriaList(model, 42056, vm.RetCode);
            AddToCriteriaList(model, 42057, vm.RetInfo);
            AddToCriteriaList(model, 42058, vm.Ref_C54);
            AddToCriteriaList(model, 42059, vm.PayInf_ID);
            // Loading runs through the normal InitFromModel path, which ends by clearing the dirty
            // flag.
            InitFromModel(model);

            // With no original item, a later save adds the criterion to the parent's list instead
            // of replacing one.
            this.OriginalItemViewModel = null;

            // Set after InitFromModel cleared it, so the new, unsaved criterion counts as changed
            // and closing asks to save.
            DataStore.IsDirty = true;
        }

        /// <summary>
        /// Adds a property only when the value is present: null is skipped, an empty string is
        /// skipped, and any non-string value, including zero, is added.
        /// </summary>
        private void AddToCriteriaList(IAssignmentCriteriaModel model, int key, object value)
        {
            if (value != null)
            {
                // For example, "" is dropped, "abc" and 0 are both added.
                if (!(value is string) || (!string.IsNullOrEmpty(value as string)))
                {
                    model.CriteriaList.Add(new AssignmentProperty { Key = TransactionFields.FromId(key), Value = value });
                }
            }
        }
    }

}
