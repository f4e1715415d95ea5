/*
 * Edits import/export descriptions grouped by description type. The description types come from
 * IImportExportDescriptionService; the chosen type's stored descriptions are listed together with
 * one new placeholder entry. The selected description's database fields are split into FileFields,
 * which are placed in the file with a position and format, and DatabaseFields, which are left out.
 * Add, remove and move commands shift fields between the two lists, and each change rebuilds the
 * preview from an optional example file, parsed as fixed-length or delimited records. Positions
 * and formats are written back through the current item's indexer. Init must run first so that a
 * type, an item list and a current item exist.
 */
namespace ProfiCash.ViewModels
{
  using Base;
  using Behaviors;
  using Caliburn.Micro;
  using Common;
  using Common.Attributes;
  using Common.Collections;
  using Common.Extensions;
  using Common.Resources;
  using DevExpress.Mvvm;
  using DevExpress.Mvvm.Native;
  using DevExpress.Xpf.Editors;
  using DevExpress.Xpf.Editors.Settings;
  using DevExpress.Xpf.LayoutControl;
  using Helpers;
  using Interfaces.Behaviors;
  using Interfaces.Common;
  using Interfaces.Models;
  using Interfaces.Services;
  using Interfaces.Services.Database;
  using Interfaces.ViewModels;
  using Interfaces.ViewModels.Base;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Dynamic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  [IoCRegistrationAttribute(typeof(IImportExportDescriptionViewModel), IoCInstantiationType.ContainerDefault)]
  public partial class ImportExportDescriptionViewModel : DockingViewModel, IImportExportDescriptionViewModel
  {
    #region FIELD DECLARATIONS

    /// <summary>
    /// Passed as the dialog id to dlg_create in ExecuteListCommand and Save, together with a mask
    /// id string taken from the current description type.
    /// </summary>
    private const int DIALOG_ID = 157;
    /// <summary>
    /// Values of db_art. Only ART_FIXED_LENGTH is tested; every other value takes the delimited
    /// (CSV) path in parsing and position counting.
    /// </summary>
    private const int ART_FIXED_LENGTH = 0;
    private const int ART_CSV = 1;
    /// <summary>
    /// A format whose first character is this one marks a constant-value field. Such a field has
    /// length 0, gets no preview column and no preview data, and keeps its position during
    /// recalculation.
    /// </summary>
    private const char CONST_VALUE_INDICATOR = '!';

    private IImportExportDescriptionService ieDescriptionService;

    /// <summary>
    /// Set while this class changes item or field properties in bulk (defaults, position
    /// recalculation), so the PropertyChanged and ItemChanged handlers do not start a rebuild of
    /// positions and preview for each single change.
    /// </summary>
    private bool suspendPropertyChangedHandlers = false;

    /// <summary>
    /// The focused row of the file field grid; the move commands act on it.
    /// </summary>
    private ImportExportFileFieldDefinition selectedFileFieldDefinition;
    private IImportExportDescriptionItemViewModel currentItemViewModel;
    private IImportExportDescriptionTypeDefinition currentDescriptionTypeDefinition;
    private ObservableCollection<IImportExportDbFieldDefinition> selectedDbFieldDefinitions;
    /// <summary>
    /// Rows selected in the file field grid. Save also fills it with the fields that still have
    /// position 0.
    /// </summary>
    private ObservableCollection<ImportExportFileFieldDefinition> selectedFileFieldDefinitions;
    private ObservableCollection<IImportExportDescriptionTypeDefinition> descriptionTypes;
    /// <summary>
    /// Descriptions of the current type: the stored ones plus one entry with IsNew set. After a
    /// save that entry is kept last.
    /// </summary>
    private TrulyObservableCollection<IImportExportDescriptionItemViewModel> itemViewModels;
    /// <summary>
    /// Database fields of the type that are not part of the file layout. Inserts keep them in
    /// DbIndex order.
    /// </summary>
    private ObservableCollection<IImportExportDbFieldDefinition> databaseFields;
    /// <summary>
    /// Fields that make up the file layout. Inserts keep them in DbIndex order, while the move
    /// commands can reorder them. ItemChanged events from its items drive preview rebuilds.
    /// </summary>
    private TrulyObservableCollection<ImportExportFileFieldDefinition> fileFields;
    private ObservableRangeCollection<IColumnInfo> previewColumns;
    private List<object> previewData;

    private ICommand openExampleFileCommand;
    private ICommand addCommand;
    private ICommand addAllCommand;
    private ICommand removeCommand;
    private ICommand removeAllCommand;
    private ICommand moveUpCommand;
    private ICommand moveDownCommand;
    public ICommand saveCommand;
    public ICommand deleteCommand;
    public ICommand defaultsCommand;
    public ICommand listCommand;
    public ICommand comboboxChangingCommand;
    public ICommand comboboxChangedCommand;

    /// <summary>
    /// Lines of the last example file read. Only GeneratePreviewData reads them.
    /// </summary>
    private List<string> ExampleFileRawData = new List<string>();
    private string exampleFileName = string.Empty;


    #endregion //FIELD DECLARATIONS


    #region PROPERTY DECLARATIONS

    public ObservableCollection<IImportExportDbFieldDefinition> SelectedDbFieldDefinitions
    {
      get
      {
        return this.selectedDbFieldDefinitions ?? (this.selectedDbFieldDefinitions = new ObservableCollection<IImportExportDbFieldDefinition>());
      }
    }

    public ObservableCollection<ImportExportFileFieldDefinition> SelectedFileFieldDefinitions
    {
      get
      {
        return this.selectedFileFieldDefinitions ?? (this.selectedFileFieldDefinitions = new ObservableCollection<ImportExportFileFieldDefinition>());
      }
    }

    public ObservableCollection<IImportExportDescriptionTypeDefinition> DescriptionTypes
    {
      get
      {
        return this.descriptionTypes ?? (this.descriptionTypes = new ObservableCollection<IImportExportDescriptionTypeDefinition>());
      }
    }

    public TrulyObservableCollection<IImportExportDescriptionItemViewModel> ItemViewModels
    {
      get
      {
        return this.itemViewModels ?? (this.itemViewModels = new TrulyObservableCollection<IImportExportDescriptionItemViewModel>());
      }
    }

    public ObservableCollection<IImportExportDbFieldDefinition> DatabaseFields
    {
      get
      {
        return this.databaseFields ?? (this.databaseFields = new ObservableCollection<IImportExportDbFieldDefinition>());
      }
    }

    public TrulyObservableCollection<ImportExportFileFieldDefinition> FileFields
    {
      get
      {
        return this.fileFields ?? (this.fileFields = new TrulyObservableCollection<ImportExportFileFieldDefinition>());
      }
    }

    public ObservableRangeCollection<IColumnInfo> PreviewColumns
    {
      get
      {
        return this.previewColumns ?? (this.previewColumns = new ObservableRangeCollection<IColumnInfo>());
      }
    }

    /// <summary>
    /// The setter raises PropertyChanged, and GeneratePreviewData always assigns a new list, so the
    /// grid is handed a fresh source rather than a mutated one.
    /// </summary>
    public List<object> PreviewData
    {
      get
      {
        return this.previewData ?? (this.previewData = new List<object>());
      }
      set
      {
        this.previewData = value;
        this.RaisePropertyChanged(() => this.PreviewData);
      }
    }

    public ICommand OpenExampleFileCommand
    {
      get
      {
        return this.openExampleFileCommand ?? (this.openExampleFileCommand = new Common.DelegateCommand(this.ExecuteOpenExampleFileCommand));
      }
    }

    public ICommand AddCommand
    {
      get
      {
        return this.addCommand ?? (this.addCommand = new Common.DelegateCommand(this.ExecuteAddCommand, this.CanExecuteAddCommand));
      }
    }

    public ICommand AddAllCommand
    {
      get
      {
        return this.addAllCommand ?? (this.addAllCommand = new Common.DelegateCommand(this.ExecuteAddAllCommand, this.CanExecuteAddAllCommand));
      }
    }

    public ICommand RemoveCommand
    {
      get
      {
        return this.removeCommand ?? (this.removeCommand = new Common.DelegateCommand(this.ExecuteRemoveCommand, this.CanExecuteRemoveCommand));
      }
    }

    public ICommand RemoveAllCommand
    {
      get
      {
        return this.removeAllCommand ?? (this.removeAllCommand = new Common.DelegateCommand(this.ExecuteRemoveAllCommand, this.CanExecuteRemoveAllCommand));
      }
    }

    public ICommand MoveUpCommand
    {
      get
      {
        return this.moveUpCommand ?? (this.moveUpCommand = new Common.DelegateCommand(this.ExecuteMoveUpCommand, this.CanExecuteMoveUpCommand));
      }
    }

    public ICommand MoveDownCommand
    {
      get
      {
        return this.moveDownCommand ?? (this.moveDownCommand = new Common.DelegateCommand(this.ExecuteMoveDownCommand, this.CanExecuteMoveDownCommand));
      }
    }

    public ICommand SaveCommand
    {
      get
      {
        return this.saveCommand ?? (this.saveCommand = new Common.DelegateCommand(this.ExecuteSaveCommand, this.CanExecuteSaveCommand));
      }
    }

    public ICommand DeleteCommand
    {
      get
      {
        return this.deleteCommand ?? (this.deleteCommand = new Common.DelegateCommand(this.ExecuteDeleteCommand, this.CanExecuteDeleteCommand));
      }
    }

    public ICommand DefaultsCommand
    {
      get
      {
        return this.defaultsCommand ?? (this.defaultsCommand = new Common.DelegateCommand(this.ExecuteDefaultsCommand));
      }
    }

    public ICommand ListCommand
    {
      get
      {
        return this.listCommand ?? (this.listCommand = new Common.DelegateCommand(this.ExecuteListCommand, this.CanExecuteListCommand));
      }
    }

    public ICommand ComboboxChangingCommand
    {
      get
      {
        return this.comboboxChangingCommand ?? (this.comboboxChangingCommand = new Common.DelegateCommand<EditValueChangingEventArgs>(this.OnComboboxChanging));
      }
    }

    public ICommand ComboboxChangedCommand
    {
      get
      {
        return this.comboboxChangedCommand ?? (this.comboboxChangedCommand = new Common.DelegateCommand<EditValueChangedEventArgs>(this.OnComboboxChanged));
      }
    }

    public string ExampleFileName
    {
      get
      {
        return this.exampleFileName;
      }
      set
      {
        this.exampleFileName = value;
        this.RaisePropertyChanged(() => this.ExampleFileName);
      }
    }

    /// <summary>
    /// Changing the type also notifies IsImportDescription, which depends on it. It then reloads
    /// all descriptions of the new type, which selects the first of them.
    /// </summary>
    public IImportExportDescriptionTypeDefinition CurrentDescriptionTypeDefinition
    {
      get
      {
        return this.currentDescriptionTypeDefinition;
      }
      set
      {
        if (this.currentDescriptionTypeDefinition != value)
        {
          this.currentDescriptionTypeDefinition = value;
          this.RaisePropertyChanged(() => this.CurrentDescriptionTypeDefinition);
          this.RaisePropertyChanged(() => this.IsImportDescription);
          this.LoadDescriptionType();
        }
      }
    }

    public IImportExportDescriptionItemViewModel CurrentItemViewModel
    {
      get
      {
        return this.currentItemViewModel;
      }
      set
      {
        if (this.currentItemViewModel != value)
        {
          // Runs when db_art of the current item changes. db_startsa acts as the marker of which
          // layout defaults are in place: 1 for fixed length, 0 for delimited. The reset runs only
          // when the marker does not match, so fixed length with db_startsa already 1 keeps its
          // values. Positions are then recalculated, because fixed-length positions advance by
          // field width and delimited ones by one.
          PropertyChangedEventHandler currentViewModelPropertyChangedHandler = (sender, e) =>
          {
            if (!suspendPropertyChangedHandlers && e.PropertyName == "db_art")
            {
              if (this.CurrentItemViewModel != null)
              {
                if (this.CurrentItemViewModel.db_art == ART_FIXED_LENGTH)
                {
                  if (this.CurrentItemViewModel.db_startsa != 1)
                  {
                    this.CurrentItemViewModel.db_lenzeil = 0;
                    this.CurrentItemViewModel.db_anzzeil = 0;
                    this.CurrentItemViewModel.db_startsa = 1;
                  }
                }
                else
                {
                  if (this.CurrentItemViewModel.db_startsa != 0)
                  {
                    this.CurrentItemViewModel.db_lenzeil = 0;
                    this.CurrentItemViewModel.db_anzzeil = 0;
                    this.CurrentItemViewModel.db_startsa = 0;
                    this.CurrentItemViewModel.db_trfeld = ";";
                    this.CurrentItemViewModel.db_mitvorz = false;
                    this.CurrentItemViewModel.db_mitname = true;
                    this.CurrentItemViewModel.db_mithoch = true;
                    this.CurrentItemViewModel.db_zeisatz = 0;
                  }
                }
              }
              this.RecalculatePositions();
              this.CreatePreviewColumns();
              this.GeneratePreviewData();
              this.UpdateViewModelFields();
            }
          };

          if (this.currentItemViewModel != null)
          {
            this.currentItemViewModel.PropertyChanged -= currentViewModelPropertyChangedHandler;
          }

          // When the placeholder is selected while another item was current, the placeholder takes
          // a clone of that item's data store but keeps its own alias, and is marked clean. For
          // example, after showing description A and then the placeholder, the placeholder holds
          // A's layout under the placeholder caption.
          if (value != null && value.IsNew && this.currentItemViewModel != null)
          {
            string newAlias = value.db_alias;
            IImportExportDescriptionItemViewModel newViewModel = (IImportExportDescriptionItemViewModel)this.currentItemViewModel.Clone();

            value.DataStore = newViewModel.DataStore;
            value.db_alias = newAlias;
            value.DataStore.IsDirty = false;
          }
          this.currentItemViewModel = value;

          if (this.currentItemViewModel != null)
          {
            this.currentItemViewModel.PropertyChanged += currentViewModelPropertyChangedHandler;
          }

          // only if the entry is clicked we now can get the database field list
          // and fill the file field list with preset values, because only now
          // we have a dataset which can be used for the diverse validation routines
          this.GetDatabaseFieldList();
          // The field lists have just been refilled for the new item, so the preview columns and
          // rows are rebuilt from them before PropertyChanged tells the bindings about the new
          // item.
          this.CreatePreviewColumns();
          this.GeneratePreviewData();
          this.RaisePropertyChanged(() => this.CurrentItemViewModel);
        }
      }
    }

    public ImportExportFileFieldDefinition SelectedFileFieldDefinition
    {
      get
      {
        return this.selectedFileFieldDefinition;
      }
      set
      {
        this.selectedFileFieldDefinition = value;
        this.RaisePropertyChanged(() => this.SelectedFileFieldDefinition);
      }
    }

    /// <summary>
    /// True only for the four import types. The type is read without a null check, so a type must
    /// already be set.
    /// </summary>
    public bool IsImportDescription
    {
      get
      {
        switch (this.CurrentDescriptionTypeDefinition.Value)
        {
          case ImportExportDescriptionType.ImportCustomers:
          case ImportExportDescriptionType.ImportBanks:
          case ImportExportDescriptionType.ImportJobs:
          case ImportExportDescriptionType.ImportJobsQuick:
            return true;
          default:
            return false;
        }
      }
    }

    #endregion //PROPERTY DECLARATIONS


    #region CONSTRUCTORS

    public ImportExportDescriptionViewModel(IImportExportDescriptionService ieDescriptionService)
      : base(Guid.NewGuid(), Captions.RibbonButton_ImportExportDescriptions, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
    {
      this.ieDescriptionService = ieDescriptionService;
    }


    #endregion //CONSTRUCTORS


    #region METHOD DEFINITIONS

    /// <summary>
    /// Must be called before the view is used. First() throws InvalidOperationException when the
    /// service returns no types. Setting the type loads the descriptions and selects the first one.
    /// </summary>
    public void Init()
    {
      this.GetDescriptionTypes();
      this.CurrentDescriptionTypeDefinition = this.DescriptionTypes.First();
    }

    /// <summary>
    /// Moves database fields into the file layout. Each field's position and format come from the
    /// current item's indexer by DbIndex, and it is inserted before the first file field with a
    /// higher DbIndex. For example, with file fields at DbIndex 2 and 5, adding DbIndex 3 inserts
    /// it at list index 1. The preview and the item's stored values are updated once at the end.
    /// </summary>
    private void AddFields(IList<IImportExportDbFieldDefinition> fields)
    {
      // The list is copied first because Add All passes DatabaseFields itself, which the loop
      // removes from.
      foreach (var fieldDefinition in fields.ToList())
      {
        var descriptionInfo = this.CurrentItemViewModel[fieldDefinition.DbIndex];
        var model = this.CreateFileFieldDefinition(fieldDefinition, descriptionInfo.Item1, descriptionInfo.Item2);

        int indexToInsert = this.FileFields.IndexOf(x => x.DbFieldDefinition.DbIndex > fieldDefinition.DbIndex);
        if (indexToInsert != -1)
        {
          this.FileFields.Insert(indexToInsert, model);
        }
        else
        {
          this.FileFields.Add(model);
        }

        this.DatabaseFields.Remove(fieldDefinition);
      }

      this.CreatePreviewColumns();
      this.GeneratePreviewData();

      this.UpdateViewModelFields();
    }

    private void ExecuteAddCommand()
    {
      this.AddFields(this.SelectedDbFieldDefinitions);
    }

    /// <summary>
    /// Enabled when at least one database field is selected.
    /// </summary>
    private bool CanExecuteAddCommand()
    {
      return this.SelectedDbFieldDefinitions != null && this.SelectedDbFieldDefinitions.Any();
    }

    private void ExecuteAddAllCommand()
    {
      this.AddFields(this.DatabaseFields);
    }

    private bool CanExecuteAddAllCommand()
    {
      return this.DatabaseFields.Any();
    }

    /// <summary>
    /// Returns non-mandatory file fields to DatabaseFields in DbIndex order. Mandatory fields are
    /// skipped without notice. The list is copied because Remove All passes FileFields itself.
    /// Afterwards UpdateViewModelFields sets the removed fields' positions to 0 but keeps their
    /// formats.
    /// </summary>
    private void RemoveFields(IList<ImportExportFileFieldDefinition> fields)
    {
      foreach (var fileFieldDefinition in fields.ToList())
      {
        if (!fileFieldDefinition.DbFieldDefinition.Mandatory)
        {
          var fieldDefinition = fileFieldDefinition.DbFieldDefinition;
          int indexToInsert = this.DatabaseFields.IndexOf(x => x.DbIndex > fieldDefinition.DbIndex);
          if (indexToInsert != -1)
          {
            this.DatabaseFields.Insert(indexToInsert, fieldDefinition);
          }
          else
          {
            this.DatabaseFields.Add(fieldDefinition);
          }

          this.FileFields.Remove(fileFieldDefinition);
        }
      }

      this.CreatePreviewColumns();
      this.GeneratePreviewData();

      this.UpdateViewModelFields();
    }

    private void ExecuteRemoveCommand()
    {
      this.RemoveFields(this.SelectedFileFieldDefinitions);
    }

    /// <summary>
    /// Enabled only if the selection holds at least one non-mandatory field, since mandatory ones
    /// are never removed.
    /// </summary>
    private bool CanExecuteRemoveCommand()
    {
      return this.SelectedFileFieldDefinitions != null && this.SelectedFileFieldDefinitions.Any(x => !x.DbFieldDefinition.Mandatory);
    }

    private void ExecuteRemoveAllCommand()
    {
      this.RemoveFields(this.FileFields);
    }

    private bool CanExecuteRemoveAllCommand()
    {
      return this.FileFields.Any(x => !x.DbFieldDefinition.Mandatory);
    }

    /// <summary>
    /// Moves the focused field one row up. Only the list order changes: Position values stay as
    /// they were and UpdateViewModelFields is not called.
    /// </summary>
    private void ExecuteMoveUpCommand()
    {
      var currentIndex = this.FileFields.IndexOf(this.SelectedFileFieldDefinition);
      this.FileFields.Move(currentIndex, currentIndex - 1);

      this.CreatePreviewColumns();
      this.GeneratePreviewData();
    }

    /// <summary>
    /// Requires exactly one selected row that is not already the first one.
    /// </summary>
    private bool CanExecuteMoveUpCommand()
    {
      return this.SelectedFileFieldDefinition != null &&
             this.FileFields.IndexOf(this.SelectedFileFieldDefinition) > 0 &&
             this.SelectedFileFieldDefinitions.Count == 1;
    }

    private void ExecuteMoveDownCommand()
    {
      var currentIndex = this.FileFields.IndexOf(this.SelectedFileFieldDefinition);
      this.FileFields.Move(currentIndex, currentIndex + 1);

      this.CreatePreviewColumns();
      this.GeneratePreviewData();
    }

    /// <summary>
    /// Requires exactly one selected row that is not already the last one.
    /// </summary>
    private bool CanExecuteMoveDownCommand()
    {
      return this.SelectedFileFieldDefinition != null &&
             this.FileFields.IndexOf(this.SelectedFileFieldDefinition) < this.FileFields.Count - 1 &&
             this.SelectedFileFieldDefinitions.Count == 1;
    }

    private void ExecuteSaveCommand()
    {
      this.Save();
    }

    /// <summary>
    /// Save is offered as soon as the layout has any field; Save itself checks the positions.
    /// </summary>
    private bool CanExecuteSaveCommand()
    {
      return this.FileFields.Any();
    }

    /// <summary>
    /// The placeholder cannot be deleted. A current item must exist.
    /// </summary>
    private bool CanExecuteDeleteCommand()
    {
      return !this.CurrentItemViewModel.IsNew;
    }

    private void ExecuteDeleteCommand()
    {
      // Asks as the other editors do; after deleting, the descriptions of the type are loaded again.
      if (IoC.Get<IMainWindowViewModel>().ShowDeleteMessage() == MessageBoxResult.Yes
          && this.ieDescriptionService.Delete(this.CurrentItemViewModel.DataStore.Model))
      {
        this.LoadDescriptionType();
      }
    }

    /// <summary>
    /// Handlers are suspended while the item is reset from the type's default description, so the
    /// new db_art does not trigger the layout reset and recalculation in the PropertyChanged
    /// handler. The current alias is passed to the service and db_typ is set from LegacyType. Then
    /// the field lists, preview and stored values are rebuilt from the new values.
    /// </summary>
    private void ExecuteDefaultsCommand()
    {
      this.suspendPropertyChangedHandlers = true;
      this.CurrentItemViewModel.InitFromModel(this.ieDescriptionService.GetDefaultDescription(this.CurrentDescriptionTypeDefinition.Value, this.CurrentItemViewModel.db_alias));
      this.CurrentItemViewModel.db_typ = this.CurrentDescriptionTypeDefinition.LegacyType;
      this.CurrentItemViewModel.RaiseAllPropertiesChanged();
      this.suspendPropertyChangedHandlers = false;
      this.GetDatabaseFieldList();
      this.CreatePreviewColumns();
      this.GeneratePreviewData();
      this.UpdateViewModelFields();
    }

    /// <summary>
    /// Creates a native dialog window with DIALOG_ID and the type's MaskID as a string. It wraps
    /// the window in a text-mode DbContext for PrintList, then destroys the window.
    /// </summary>
    private void ExecuteListCommand()
    {
      IntPtr window = IntPtr.Zero;
      var databaseNative = new DatabaseNative.CDatabaseNative();
      databaseNative.dlg_create(ref window, DIALOG_ID, IntPtr.Zero, this.CurrentDescriptionTypeDefinition.MaskID.ToString());
      IDbContext context = new Services.Database.DbContext(databaseNative, DatabaseModes.Text, window);
      this.ieDescriptionService.PrintList(this.CurrentItemViewModel.DataStore.Model, context);
      context.dbNat.dlg_destroy(context.window);
    }

    private bool CanExecuteListCommand()
    {
      return true;
    }

    /// <summary>
    /// Reloads the descriptions of the current type and selects the first one. The handler rebuilds
    /// the preview and writes the item's values back only when a file field's Position or Format
    /// changes and handlers are not suspended.
    /// </summary>
    private void LoadDescriptionType()
    {
      EventHandler<ItemChangedEventArgs<ImportExportFileFieldDefinition>> itemChangedHandler = (sender, e) =>
      {
        if (!this.suspendPropertyChangedHandlers)
        {
          if (e.PropertyName == "Position" || e.PropertyName == "Format")
          {
            this.CreatePreviewColumns();
            this.GeneratePreviewData();
            this.UpdateViewModelFields();
          }
        }
      };

      this.FileFields.ItemChanged -= itemChangedHandler;

      this.ExampleFileName = null;
      this.PreviewData = new List<object>();
      // The backing field is cleared rather than the property, which skips the setter. Because the
      // field is then null, the setter's clone branch cannot fire when the first item is selected
      // below.
      this.currentItemViewModel = null;
      this.ItemViewModels.Clear();

      var currentItems = this.ieDescriptionService.GetAllByType(this.CurrentDescriptionTypeDefinition.Value);
      currentItems.ForEach(x =>
                           {
                             IImportExportDescriptionItemViewModel model = IoC.Get<IImportExportDescriptionItemViewModel>();
                             model.InitFromModel(x);
                             this.ItemViewModels.Add(model);
                           });

      // add extra description item as placeholder
      this.AddNewDescriptionPlaceholder();

      // Never null, because the placeholder is always added. With no stored descriptions the
      // placeholder is selected.
      this.CurrentItemViewModel = this.itemViewModels.FirstOrDefault();

      this.FileFields.ItemChanged += itemChangedHandler;
    }

    /// <summary>
    /// Builds one read-only preview column per file field that has Position 1 or higher and a
    /// non-empty, non-constant format, ordered by Position. For example, fields A at 5, B at 1 and
    /// C at 0 give columns B, A. Number and UnsignedNumber columns are right-aligned. ReplaceRange
    /// swaps the whole set in one step.
    /// </summary>
    private void CreatePreviewColumns()
    {
      List<IColumnInfo> columns = new List<IColumnInfo>();

      var orderedFileFileds = from p in (from x in this.FileFields
                                         select new
                                         {
                                           x,
                                           fmt = this.ConvertFieldDefinitionToLegacyFormat(x)
                                         })
                              where p.x.Position >= 1 && !string.IsNullOrEmpty(p.fmt) && p.fmt[0] != CONST_VALUE_INDICATOR
                              orderby p.x.Position
                              select p.x;

      foreach (var fileFieldDefinition in orderedFileFileds)
      {
        columns.Add(new ColumnInfo
                    {
                      FieldName = fileFieldDefinition.DbFieldDefinition.Fieldname,
                      Header = fileFieldDefinition.DbFieldDefinition.Description,
                      ReadOnly = true,
                      EditSettingsHorizontalAlignment = fileFieldDefinition.DbFieldDefinition.DataType == ImportExportDbFieldDataTypes.number || fileFieldDefinition.DbFieldDefinition.DataType == ImportExportDbFieldDataTypes.UnsignedNumber ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Left,
                      HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                      BestFit = DevExpress.Xpf.Core.BestFitMode.Smart,
                      MinWidth = 50
                    });
      }

      this.PreviewColumns.ReplaceRange(columns);
    }

    /// <summary>
    /// Builds one ExpandoObject row per record, keyed by Fieldname to match the column FieldName.
    /// Every file field gets a key, with an empty string when it has no data. Nothing is produced
    /// without a current item or example lines.
    /// </summary>
    private void GeneratePreviewData()
    {
      this.PreviewData = new List<object>();

      if (this.CurrentItemViewModel != null)
      {
        if (this.CurrentItemViewModel.db_art == ART_FIXED_LENGTH)
        {
          if (this.ExampleFileRawData.Any())
          {
            var rawFileData = new List<string>(this.ExampleFileRawData);

            var viewModels = new List<ExpandoObject>();
            foreach (var line in rawFileData)
            {
              dynamic model = new ExpandoObject();

              foreach (var fileFieldDefinition in this.FileFields)
              {
                string fieldData = string.Empty;
                string fmt = this.ConvertFieldDefinitionToLegacyFormat(fileFieldDefinition);
                var size = this.ConvertLegacyFormatToFieldLength(fmt);
                // Fixed length: a field reads format-length characters starting at its 1-based
                // Position. Position 3 with format TT.MM.JJ (8 characters) needs a line of at
                // least 10 characters and takes characters 3 to 10; shorter lines give an empty
                // value.
                if ((fileFieldDefinition.Position >= 1) && !string.IsNullOrEmpty(fmt) && (fmt[0] != CONST_VALUE_INDICATOR))
                {
                  if (line.Length >= (fileFieldDefinition.Position - 1 + size))
                  {
                    fieldData = line.Substring(fileFieldDefinition.Position.Value - 1, size);
                  }
                }

                ((IDictionary<string, object>)model)[fileFieldDefinition.DbFieldDefinition.Fieldname] = fieldData;
              }

              viewModels.Add(model);
            }

            this.PreviewData = new List<object>(viewModels);
          }
        }
        else //if art = csv
        {
          if (this.ExampleFileRawData.Any())
          {
            List<string> lines = new List<string>(this.ExampleFileRawData);

            // if "first line contains name is true, then remove first line"
            if (this.CurrentItemViewModel.db_mitname.HasValue)
            {
              if (this.CurrentItemViewModel.db_mitname.Value)
              {
                lines.RemoveAt(0);
              }
            }

            var viewModels = new List<ExpandoObject>();

            foreach (string line in lines)
            {
              string[] tokens = null;
              // A non-empty db_trsatz splits one line into several records, dropping empty pieces.
              // Otherwise the whole line is one record.
              if (!string.IsNullOrEmpty(this.CurrentItemViewModel.db_trsatz))
              {
                tokens = line.Split(new string[] { this.CurrentItemViewModel.db_trsatz }, StringSplitOptions.RemoveEmptyEntries);
              }
              else
              {
                tokens = new string[] { line };
              }

              foreach (string record in tokens)
              {
                List<string> recordData = new List<string>();
                bool fInString = false;
                bool fFirst = true;
                string sField = string.Empty;

                for (int i = 0; i < record.Length; i++)
                {
                  char c = record[i];

                  // With db_mithoch true, a quote at the start of a field enters quoted mode and
                  // any later quote leaves it; the quotes themselves are not kept. Without it,
                  // quotes are ordinary text.
                  if (c == '"')
                  {
                    if (this.CurrentItemViewModel.db_mithoch.HasValue && this.CurrentItemViewModel.db_mithoch.Value)
                    {
                      fInString = fFirst;
                    }
                    else
                    {
                      sField += c.ToString();
                    }
                    fFirst = false;
                  }
                  else if (this.CurrentItemViewModel.db_trfeld.Any() && (c == this.CurrentItemViewModel.db_trfeld[0]))
                  {
                    if (fInString == true)
                    {
                      sField += c.ToString();
                    }
                    else
                    {
                      recordData.Add(sField);
                      sField = string.Empty;
                      fFirst = true;
                    }
                  }
                  else if (((c == '\r') && ((i < record.Length - 1) && record[i + 1] == '\n')) || (c == '\n'))
                  {
                    recordData.Add(sField);
                    sField = string.Empty;
                    fFirst = true;
                  }
                  else
                  {
                    sField += c.ToString();
                    fFirst = false;
                  }
                }

                // The last field is added only if something was read after the last separator. For
                // example, a;b; and a;b both give the fields a and b.
                if (!fFirst && !string.IsNullOrEmpty(sField))
                {
                  recordData.Add(sField);
                  sField = string.Empty;
                  fFirst = true;
                }

                dynamic model = new ExpandoObject();

                foreach (var fileFieldDefinition in this.FileFields)
                {
                  string fieldData = string.Empty;
                  string fmt = this.ConvertFieldDefinitionToLegacyFormat(fileFieldDefinition);
                  var size = this.ConvertLegacyFormatToFieldLength(fmt);

                  // In delimited mode Position is the 1-based field index, so Position 3 reads
                  // recordData[2]. The value is cut to the format length: token 123456 with format
                  // nnnn becomes 1234.
                  int recordPosition = -1;
                  if (fileFieldDefinition.Position >= 1 && !string.IsNullOrEmpty(fmt) && (fmt[0] != CONST_VALUE_INDICATOR))
                  {
                    recordPosition = fileFieldDefinition.Position.Value - 1;
                  }

                  if (recordPosition != -1 && recordPosition < recordData.Count)
                  {
                    fieldData = recordData[recordPosition];

                    // Max size line
                    if (fieldData.Length > size)
                    {
                      fieldData = fieldData.Substring(0, size);
                    }

                    if (this.CurrentItemViewModel.db_mithoch.HasValue)
                    {
                      if (this.CurrentItemViewModel.db_mithoch.Value)
                      {
                        fieldData = fieldData.Trim(new char[] { '"' });
                      }
                    }
                  }

                  ((IDictionary<string, object>)model)[fileFieldDefinition.DbFieldDefinition.Fieldname] = fieldData;
                }

                viewModels.Add(model);
              }
            }

            this.PreviewData = new List<object>(viewModels);
          }
        }
      }
    }

    /// <summary>
    /// Asks for a file and reads all lines of it. The encoding is Encodings.LocalEncoding when
    /// db_zeisatz is 0, otherwise ASCII. A cancelled dialog leaves an empty name and nothing is
    /// read. A read failure is logged and reported, and the previous raw data stays as it was.
    /// </summary>
    private void ExecuteOpenExampleFileCommand()
    {
      var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
      this.ExampleFileName = mainWindowViewModel?.ShowOpenFileDialog(Captions.ImpExpDesc_ExampleFilePickerCaption, string.Empty, string.Empty);
      if (!string.IsNullOrEmpty(this.ExampleFileName))
      {
        Encoding encoding = (this.CurrentItemViewModel.db_zeisatz == 0) ? Encodings.LocalEncoding : Encoding.ASCII;
        try
        {
          this.ExampleFileRawData = new List<string>(File.ReadAllLines(this.ExampleFileName, encoding));
          this.GeneratePreviewData();
        }
        catch (Exception ex)
        {
          Log.Warn("Failed to open import preview data:", ex);
          mainWindowViewModel.ShowMessageBox(Captions.ImpExpDesc_ErrorOpeningPreviewDataFile,
                                             Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }
      }
    }

    private void GetDescriptionTypes()
    {
      this.DescriptionTypes.Clear();
      this.ieDescriptionService.GetDescriptionTypes().ForEach(x => this.DescriptionTypes.Add(x));
    }

    /// <summary>
    /// Both lists are cleared first, even without a current item. Each database field of the type
    /// goes to FileFields if the item's indexer gives a position above 0 or a format starting with
    /// the constant indicator; otherwise it goes to DatabaseFields. For example, (12, aaaa) becomes
    /// a file field at position 12, and (0, !X) becomes a constant file field at position 0. File
    /// fields are inserted in DbIndex order.
    /// </summary>
    private void GetDatabaseFieldList()
    {
      this.DatabaseFields.Clear();
      this.FileFields.Clear();

      if (this.CurrentItemViewModel != null)
      {
        var databaseFields = this.ieDescriptionService.GetDatabaseFieldList(this.CurrentDescriptionTypeDefinition.Value);
        foreach (var databaseField in databaseFields)
        {
          var descriptionInfo = this.CurrentItemViewModel[databaseField.DbIndex];
          if (descriptionInfo.Item1 > 0 ||
              (!string.IsNullOrEmpty(descriptionInfo.Item2) && descriptionInfo.Item2[0] == CONST_VALUE_INDICATOR))
          {
            var model = this.CreateFileFieldDefinition(databaseField, descriptionInfo.Item1, descriptionInfo.Item2);
            int indexToInsert = this.FileFields.IndexOf(x => x.DbFieldDefinition.DbIndex > databaseField.DbIndex);
            if (indexToInsert != -1)
            {
              this.FileFields.Insert(indexToInsert, model);
            }
            else
            {
              this.FileFields.Add(model);
            }
          }
          else
          {
            this.DatabaseFields.Add(databaseField);
          }
        }
      }
    }

    /// <summary>
    /// Wraps a database field with its stored position and format. Date and number fields keep the
    /// stored format as it is and offer predefined choices. Other types keep it only if it differs,
    /// ignoring case, from their default pattern repeated to the field length. For a text field of
    /// length 3, aaa or AAA leaves Format unset, and ConvertFieldDefinitionToLegacyFormat rebuilds
    /// the pattern. Any other data type throws NotSupportedException.
    /// </summary>
    private ImportExportFileFieldDefinition CreateFileFieldDefinition(IImportExportDbFieldDefinition dbFieldDefinition, int pos, string des)
    {
      ImportExportFileFieldDefinition model = new ImportExportFileFieldDefinition()
      {
        Position = pos,
        DbFieldDefinition = dbFieldDefinition
      };

      switch (dbFieldDefinition.DataType)
      {
        case ImportExportDbFieldDataTypes.date:
          model.PredefinedFormats.Add("TT.MM.JJJJ");
          model.PredefinedFormats.Add("TT.MM.JJ");
          model.PredefinedFormats.Add("JJJJMMTT");
          model.PredefinedFormats.Add("JJMMTT");
          model.Format = des;
          break;
        case ImportExportDbFieldDataTypes.number:
          model.PredefinedFormats.Add("n.nnn,nn");
          model.PredefinedFormats.Add("nnnn,nn");
          model.PredefinedFormats.Add("n.nnn");
          model.PredefinedFormats.Add("nnnn");
          model.Format = des;
          break;
        case ImportExportDbFieldDataTypes.boolean:
          if (des.ToLowerInvariant() != new string('L', model.DbFieldDefinition.Length).ToLowerInvariant())
          {
            model.Format = des;
          }
          break;
        case ImportExportDbFieldDataTypes.LetterNumber:
        case ImportExportDbFieldDataTypes.UnsignedNumber:
          if (des.ToLowerInvariant() != new string('n', model.DbFieldDefinition.Length).ToLowerInvariant())
          {
            model.Format = des;
          }
          break;
        case ImportExportDbFieldDataTypes.text:
        case ImportExportDbFieldDataTypes.numberformatted:
          if (des.ToLowerInvariant() != new string('a', model.DbFieldDefinition.Length).ToLowerInvariant())
          {
            model.Format = des;
          }
          break;
        default:
          throw new NotSupportedException("Unsupported data type for import/export field " + model.DbFieldDefinition.Fieldname + ": " + model.DbFieldDefinition.DataType);
      }

      return model;
    }

    /// <summary>
    /// The field width is the format length, and 0 for empty or constant formats. For example,
    /// TT.MM.JJJJ gives 10.
    /// </summary>
    private int ConvertLegacyFormatToFieldLength(string format)
    {
      if (string.IsNullOrEmpty(format))
      {
        return 0;
      }

      if (format[0] == CONST_VALUE_INDICATOR)
      {
        return 0;
      }

      return format.Length;
    }

    /// <summary>
    /// Turns a file field back into the stored format string. A constant is returned unchanged. An
    /// empty format on LetterNumber, UnsignedNumber, text or numberformatted is replaced by the
    /// default pattern of field length. Number and date return Format as it is, possibly empty. Any
    /// other data type throws NotSupportedException.
    /// </summary>
    private string ConvertFieldDefinitionToLegacyFormat(ImportExportFileFieldDefinition fieldDefinition)
    {
      // fields with a const value are like plugins and have 
      // a custom indicator, which is always the first value
      if (!string.IsNullOrEmpty(fieldDefinition.Format) && fieldDefinition.Format[0] == CONST_VALUE_INDICATOR)
      {
        return fieldDefinition.Format;
      }

      switch (fieldDefinition.DbFieldDefinition.DataType)
      {
        case ImportExportDbFieldDataTypes.boolean:
          // A boolean field always writes the default pattern of "L"s; any stored non-default format is
          // ignored, unless it is a constant.
          return new string('L', fieldDefinition.DbFieldDefinition.Length);
        case ImportExportDbFieldDataTypes.number:
        case ImportExportDbFieldDataTypes.date:
          return fieldDefinition.Format;
        case ImportExportDbFieldDataTypes.LetterNumber:
        case ImportExportDbFieldDataTypes.UnsignedNumber:
          if (string.IsNullOrEmpty(fieldDefinition.Format))
          {
            return new string('n', fieldDefinition.DbFieldDefinition.Length);
          }
          return fieldDefinition.Format;
        case ImportExportDbFieldDataTypes.text:
        case ImportExportDbFieldDataTypes.numberformatted:
          if (string.IsNullOrEmpty(fieldDefinition.Format))
          {
            return new string('a', fieldDefinition.DbFieldDefinition.Length);
          }
          return fieldDefinition.Format;
        default:
          throw new NotSupportedException("Unsupported data type for import/export field " + fieldDefinition.DbFieldDefinition.Fieldname + ": " + fieldDefinition.DbFieldDefinition.DataType);
      }
    }

    /// <summary>
    /// Walks the file fields in Position order and renumbers positioned, non-constant ones so they
    /// follow each other. Fixed length adds each field's width: widths 4 at position 1 and 8 at
    /// position 5 stay at 1 and 5. Delimited adds one, so positions 2 and 7 become 1 and 2. Fields
    /// with position 0 or none keep it. Handlers are suspended and grid edits bracketed so each
    /// Position change does not rebuild the preview. A current item and an IGridControlService are
    /// required.
    /// </summary>
    private void RecalculatePositions()
    {
      this.suspendPropertyChangedHandlers = true;

      int posValueIndicator = 1;

      IGridControlService gridControlService = ServiceContainer.GetService<IGridControlService>();

      gridControlService.BeginEdit();

      foreach (var fileFieldDefinition in this.FileFields.OrderBy(x => x.Position))
      {
        string format = this.ConvertFieldDefinitionToLegacyFormat(fileFieldDefinition);

        if (fileFieldDefinition.Position >= 1 && !string.IsNullOrEmpty(format) && format[0] != CONST_VALUE_INDICATOR)
        {
          fileFieldDefinition.Position = posValueIndicator;

          if (this.CurrentItemViewModel.db_art == ART_FIXED_LENGTH)
          {
            posValueIndicator += this.ConvertLegacyFormatToFieldLength(format);
          }
          else
          {
            posValueIndicator += 1;
          }
        }
      }

      gridControlService.EndEdit();

      this.suspendPropertyChangedHandlers = false;
    }

    /// <summary>
    /// Builds the placeholder from the type's default description, with the placeholder caption as
    /// alias, the type's LegacyType and IsNew set. Its data store is marked clean.
    /// </summary>
    private void AddNewDescriptionPlaceholder()
    {
      IImportExportDescriptionItemViewModel model = IoC.Get<IImportExportDescriptionItemViewModel>();
      model.InitFromModel(this.ieDescriptionService.GetDefaultDescription(this.CurrentDescriptionTypeDefinition.Value, null));
      model.db_alias = Captions.ImpExpDesc_NewDescriptionPlaceholderCaption;
      model.db_typ = this.CurrentDescriptionTypeDefinition.LegacyType;
      model.IsNew = true;
      model.DataStore.IsDirty = false;
      this.ItemViewModels.Add(model);
    }

    /// <summary>
    /// Returns true when there are no changes. Otherwise it asks the user. Yes returns whether Save
    /// succeeded. No undoes the edits and returns true. Cancel returns false.
    /// </summary>
    public override bool ConfirmClose()
    {
      var result = MessageBoxResult.None;
      if (this.CurrentItemViewModel.HasChanges)
      {
        var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
        result = mainWindowViewModel.ShowSaveMessage(true);
        if (result == MessageBoxResult.Yes)
        {
          return this.Save();
        }
        else if (result == MessageBoxResult.No)
        {
          // IsNew is read before Undo, and the placeholder state is set again afterwards, so the
          // entry still acts as the placeholder once its edits are discarded.
          bool isNew = this.CurrentItemViewModel.IsNew;
          this.CurrentItemViewModel.Undo();
          if (isNew)
          {
            // reset placeholder
            this.CurrentItemViewModel.IsNew = true;
            this.CurrentItemViewModel.db_alias = Captions.ImpExpDesc_NewDescriptionPlaceholderCaption;
            this.CurrentItemViewModel.DataStore.IsDirty = false;
          }
          return true;
        }
      }
      return result != MessageBoxResult.Cancel;
    }

    /// <summary>
    /// Refuses to save while any file field has position 0: those fields are put into
    /// SelectedFileFieldDefinitions, an error is shown and false is returned. A new description
    /// first needs an alias of at most 20 characters; cancelling that dialog returns false without
    /// saving.
    /// </summary>
    public bool Save()
    {
      this.SelectedFileFieldDefinitions.Clear();

      foreach (var fileFieldDefinition in this.FileFields)
      {
        if (fileFieldDefinition.Position == 0)
        {
          this.SelectedFileFieldDefinitions.Add(fileFieldDefinition);
        }
      }

      if (this.SelectedFileFieldDefinitions.Any())
      {
        IoC.Get<IMainWindowViewModel>().ShowMessageBox("Mindestens einem Feld wurde noch keine Position zugeordnet (Pos=0).", Captions.ApplicationName,
                                                       MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        return false;
      }

      if (this.CurrentItemViewModel.IsNew)
      {
        var inputDialogViewModel = IoC.Get<IInputDialogViewModel>();
        inputDialogViewModel.Label = Captions.ImpExpDesc_SaveDialogMessage;
        inputDialogViewModel.InputContext = this.CurrentDescriptionTypeDefinition.Value;
        inputDialogViewModel.MaxLength = 20;
        inputDialogViewModel.ValidateFunc = (val, ctx) =>
        {
          var descriptionService = IoC.Get<IImportExportDescriptionService>();
          // An alias is rejected when a stored description of the same type already has it,
          // ignoring case.
          if (descriptionService.GetAllByType((ImportExportDescriptionType)ctx).Any(x => x.db_alias.ToLowerInvariant() == val.ToLowerInvariant()))
          {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.ImpExpDesc_DescriptionAlreadyExistsMessage, Captions.Dialog_Error_Title,
                                                           MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            return false;
          }
          return true;
        };

        var okCommand = new UICommand(MessageBoxResult.OK, Captions.OkCaption,
                                      inputDialogViewModel.OkCommand, true, false, null, true, System.Windows.Controls.Dock.Right, DialogButtonAlignment.Right);
        var cancelCommand = new UICommand(MessageBoxResult.Cancel, Captions.CancelCaption,
                                          inputDialogViewModel.CancelCommand, false, true, null, true, System.Windows.Controls.Dock.Right, DialogButtonAlignment.Right);

        var result = IoC.Get<IMainWindowViewModel>().ShowDialog(new List<UICommand> { okCommand, cancelCommand }, Captions.ImpExpDesc_SaveDialogCaption, inputDialogViewModel);
        if (result == MessageBoxResult.OK)
        {
          this.CurrentItemViewModel.db_alias = inputDialogViewModel.InputText;
        }
        else
        {
          return false;
        }
      }

      // The mask id is passed to dlg_create as a string. New descriptions use the mask id plus
      // 9000.
      int dlgId = this.CurrentDescriptionTypeDefinition.MaskID;
      if (this.CurrentItemViewModel.IsNew)
      {
        dlgId = dlgId + 9000;
      }

      IntPtr window = IntPtr.Zero;
      var databaseNative = new DatabaseNative.CDatabaseNative();
      databaseNative.dlg_create(ref window, DIALOG_ID, IntPtr.Zero, dlgId.ToString());
      IDbContext context = new Services.Database.DbContext(databaseNative, DatabaseModes.Text, window);
      if (this.ieDescriptionService.Update(this.CurrentItemViewModel.DataStore.Model, context))
      {
        this.CurrentItemViewModel.DataStore.IsDirty = false;
        // After a successful update the list is sorted by alias. A newly saved item loses IsNew
        // and a fresh placeholder is appended. Otherwise the existing placeholder, which sorting
        // may have moved, is put back at the end. The native window is destroyed on both the
        // success and the failure path.
        this.ItemViewModels.Sort((x, y) => string.Compare(x.db_alias, y.db_alias));
        if (this.CurrentItemViewModel.IsNew)
        {
          this.CurrentItemViewModel.IsNew = false;
          this.AddNewDescriptionPlaceholder();
        }
        else
        {
          int indexOf = this.ItemViewModels.IndexOf(x => x.IsNew);
          this.ItemViewModels.Move(indexOf, this.ItemViewModels.Count - 1);
        }
        context.dbNat.dlg_destroy(context.window);

        StatusHelper.Show(Captions.DatabaseRecordSavedStatusMessage);

        return true;
      }
      else
      {
        context.dbNat.dlg_destroy(context.window);
        IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
      }

      return false;
    }

    /// <summary>
    /// Writes the layout into the current item. Each file field stores its position, 0 when none,
    /// together with its stored format; a text field of length 5 with no format is written as
    /// aaaaa. Database fields get position 0 but keep their previous format, so adding them again
    /// restores it. A current item is required.
    /// </summary>
    private void UpdateViewModelFields()
    {
      // first set all positions and field formats
      foreach (var fileFieldDefinition in this.FileFields)
      {
        this.CurrentItemViewModel[fileFieldDefinition.DbFieldDefinition.DbIndex] = new Tuple<int, string>(fileFieldDefinition.Position.GetValueOrDefault(), this.ConvertFieldDefinitionToLegacyFormat(fileFieldDefinition));
      }

      // then disable all positions of all remaining fields
      foreach (var fieldDefinition in this.DatabaseFields)
      {
        this.CurrentItemViewModel[fieldDefinition.DbIndex] = new Tuple<int, string>(0, this.CurrentItemViewModel[fieldDefinition.DbIndex].Item2);
      }
    }

    /// <summary>
    /// Cancels the combobox change when the current item has changes and ConfirmClose returns
    /// false, meaning the user cancelled or the save failed.
    /// </summary>
    private void OnComboboxChanging(EditValueChangingEventArgs e)
    {
      if (this.CurrentItemViewModel != null)
      {
        // if we changed the dataset-association and there are any changes to the selected dataset then ask, what to do
        if (this.CurrentItemViewModel.HasChanges && !this.ConfirmClose())
        {
          e.IsCancel = true;
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// One handler serves both comboboxes. A type value reloads the descriptions, and a description
    /// value selects that item through the setter.
    /// </summary>
    private void OnComboboxChanged(EditValueChangedEventArgs e)
    {
      if (e.NewValue is IImportExportDescriptionTypeDefinition)
      {
        this.CurrentDescriptionTypeDefinition = (IImportExportDescriptionTypeDefinition)e.NewValue;
      }
      else if (e.NewValue is IImportExportDescriptionItemViewModel)
      {
        this.CurrentItemViewModel = (IImportExportDescriptionItemViewModel)e.NewValue;
      }
    }

    #endregion //METHOD DEFINITIONS
  }
}
