/*
 * Mirrors two backend-driven tables into grid-friendly row collections and forwards user actions
 * back to the backend. The backend fills each TableMember's Values as a flat list of cells, and
 * HandleCollectionChanged folds every cell into a RebookingAdvisorTableItem by dividing the cell
 * index by a fixed row length. InitFromModel must run before anything else: it builds the column
 * definitions, registers the custom callback, hooks the table listeners and then makes the first
 * backend call. Button commands, the group list, the amount field and the radio buttons each reach
 * the backend through CallBackend with the same DLG constant and the member's Id.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Common.Attributes;
using ProfiCash.ViewModels.Base;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels;
using IBackendViewModel = ProfiCash.Interfaces.ViewModels.Base.IBackendViewModel;
using DevExpress.Xpf.Editors.Settings;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered per dependency, so each resolve gets its own instance with its own tables and
    /// subscriptions.
    /// </summary>
    [IoCRegistration(typeof(IRebookingAdvisorViewModel), IoCInstantiationType.InstancePerDependency)]
    public class RebookingAdvisorViewModel : BackendViewModel, IRebookingAdvisorViewModel
    {

		/// <summary>
		/// Passed as the first argument to every CallBackend call in this class.
		/// </summary>
		private const int DLG = 251;

        /// <summary>
        /// Number of consecutive entries in WIN_251_CUSTOM_TABLE.Values that form one row of
        /// DispTableItems; used for both index-to-row mapping and selection.
        /// </summary>
        private const int DISP_TABLE_ROW_LENGTH = 3;
        /// <summary>
        /// Same as above for WIN_251_CUSTOM_TABLE_1 and SuggTableItems.
        /// </summary>
        private const int SUGG_TABLE_ROW_LENGTH = 2;

        /// <summary>
        /// Column definitions for the first grid, filled once by InitColumns; the getter creates
        /// the collection on first access so bindings never see null.
        /// </summary>
        private ObservableCollection<IColumnInfo> dispTableColumns;
        public ObservableCollection<IColumnInfo> DispTableColumns
        {
            get
            {
                return dispTableColumns ?? (dispTableColumns = new ObservableCollection<IColumnInfo>());
            }
        }

        private ObservableCollection<IColumnInfo> suggTableColumns;
        public ObservableCollection<IColumnInfo> SuggTableColumns
        {
            get
            {
                return suggTableColumns ?? (suggTableColumns = new ObservableCollection<IColumnInfo>());
            }
        }

        /// <summary>
        /// Row view of WIN_251_CUSTOM_TABLE; written only by HandleCollectionChanged, never
        /// directly by the backend.
        /// </summary>
        private ObservableRangeCollection<RebookingAdvisorTableItem> dispTableItems;
        public ObservableRangeCollection<RebookingAdvisorTableItem> DispTableItems
        {
            get
            {
                return dispTableItems ?? (dispTableItems = new ObservableRangeCollection<RebookingAdvisorTableItem>());
            }
        }

        private ObservableRangeCollection<RebookingAdvisorTableItem> suggTableItems;
        public ObservableRangeCollection<RebookingAdvisorTableItem> SuggTableItems
        {
            get
            {
                return suggTableItems ?? (suggTableItems = new ObservableRangeCollection<RebookingAdvisorTableItem>());
            }
        }

        /// <summary>
        /// The three commands are created lazily and reused; each one only forwards a button Id to
        /// the backend.
        /// </summary>
        private ICommand transferCommand;
        public ICommand TransferCommand 
        {
            get
            {
                return transferCommand ?? (transferCommand = new DelegateCommand(OnTransfer));
            }
        }

        private ICommand printPreviewCommand;
        public ICommand PrintPreviewCommand 
        {
            get
            {
                return printPreviewCommand ?? (printPreviewCommand = new DelegateCommand(OnPrintPreview));
            }
        }

        private ICommand createJobsCommand;
        public ICommand CreateJobsCommand
        {
            get
            {
                return createJobsCommand ?? (createJobsCommand = new DelegateCommand(OnCreateJobsPreview));
            }
        }

        /// <summary>
        /// Translates between the flat cell list of WIN_251_CUSTOM_TABLE and a row item, so the
        /// grid can select rows while the TableMember keeps selecting single cells.
        /// </summary>
        public RebookingAdvisorTableItem SelectedDispItem 
        {
            get
            {
                if (WIN_251_CUSTOM_TABLE.SelectedValue != null)
                {
                    // IndexOf finds the position of the selected cell in the flat list; integer
                    // division then gives its row, e.g. index 7 with three cells per row yields
                    // row 2.
                    var idx = WIN_251_CUSTOM_TABLE.Values.IndexOf(WIN_251_CUSTOM_TABLE.SelectedValue);
                    idx = idx / DISP_TABLE_ROW_LENGTH;
                    return DispTableItems[idx];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    // Going the other way, the row's first cell is selected: row 2 maps to
                    // Values[6].
                    var idx = DispTableItems.IndexOf(value);
                    WIN_251_CUSTOM_TABLE.SelectedValue = WIN_251_CUSTOM_TABLE.Values[idx * DISP_TABLE_ROW_LENGTH];
                }
                else
                {
                    WIN_251_CUSTOM_TABLE.SelectedValue = null;
                }

                // Raised in every branch, so bindings refresh even when the selection is cleared.
                RaisePropertyChanged(() => SelectedDispItem);
            }
        }

        /// <summary>
        /// Each Id is what dlg_button or dlg_char sends to the backend; the Ids are not in
        /// declaration order, so match them by value, not by position.
        /// </summary>
        public CaptionMember WIN_251_PUSHBUTTON_JOBS	     { get; } = new CaptionMember  { Id = 1,  Default = Captions.RebookingAdvisor_CreateJobs };
        public CaptionMember WIN_251_TEXT_KONTENGRUPPE		 { get; } = new CaptionMember  { Id = 3,  Default = Captions.RebookingAdvisor_AccountGroup };
        public SListMember WIN_251_LISTBUTTON_GRUPPE		 { get; } = new SListMember    { Id = 4 };
        public CaptionMember WIN_251_GROUPBOX_DISPOSITONSTABELLE { get; } = new CaptionMember  { Id = 5,  Default = Captions.RebookingAdvisor_DispositionTable };
        public CheckbuttonMember WIN_251_RADIOBUTTON_BUCH	 { get; } = new CheckbuttonMember { Id = 6,  Default = Captions.RebookingAdvisor_BalanceRadioButton_Buch }; 
		public CheckbuttonMember WIN_251_RADIOBUTTON_VAL	 { get; } = new CheckbuttonMember { Id = 7,  Default = Captions.RebookingAdvisor_BalanceRadioButton_Valuta };
        public CaptionMember WIN_251_GROUPBOX_TABLE			 { get; } = new CaptionMember  { Id = 8 };
        /// <summary>
        /// MultiSelect is off here because SelectedDispItem handles a single SelectedValue only.
        /// </summary>
        public TableMember WIN_251_CUSTOM_TABLE              { get; } = new TableMember    { Id = 9, MultiSelect = false };
        public CaptionMember WIN_251_TEXT_PLANDATEN			 { get; } = new CaptionMember  { Id = 10, Default = Captions.RebookingAdvisor_PlanningData };
        public StringMember WIN_251_EDIT_BETRAG				 { get; } = new StringMember   { Id = 11 };
        public StringMember WIN_251_EDIT_BETRAG_SH			 { get; } = new StringMember   { Id = 12 };
        public CaptionMember WIN_251_PUSHBUTTON_UEBERNEHMEN	 { get; } = new CaptionMember  { Id = 13, Default = Captions.RebookingAdvisor_TransferIntoAccount };
        public CaptionMember WIN_251_GROUPBOX_UMBUCHUNGEN	 { get; } = new CaptionMember  { Id = 15, Default = Captions.RebookingAdvisor_RebookingSuggestions };
        public CaptionMember WIN_251_GROUPBOX_TABLE_1		 { get; } = new CaptionMember  { Id = 16 };
        public TableMember WIN_251_CUSTOM_TABLE_1            { get; } = new TableMember    { Id = 17 };
        public CaptionMember WIN_251_PUSHBUTTON_LISTE		 { get; } = new CaptionMember  { Id = 18, Default = Captions.RebookingAdvisor_RebookingSuggestions_PrintPreview };
        public CaptionMember WIN_251_TEXT_T1_UE1			 { get; } = new CaptionMember  { Id = 19, Default = Captions.RebookingAdvisor_DispTable_ColA_FilterEditor_Caption }; 
		public CaptionMember WIN_251_TEXT_T1_UE2			 { get; } = new CaptionMember  { Id = 14, Default = Captions.RebookingAdvisor_DispTable_ColB_FilterEditor_Caption };
		public CaptionMember WIN_251_TEXT_T1_UE3			 { get; } = new CaptionMember  { Id = 25, Default = Captions.RebookingAdvisor_DispTable_ColC_FilterEditor_Caption };
		public CaptionMember WIN_251_TEXT_T1_UE4			 { get; } = new CaptionMember  { Id = 24, Default = Captions.RebookingAdvisor_DispTable_ColD_FilterEditor_Caption };
		public CaptionMember WIN_251_TEXT_T1_UE5			 { get; } = new CaptionMember  { Id = 23, Default = Captions.RebookingAdvisor_DispTable_ColE_FilterEditor_Caption };
		public CaptionMember WIN_251_TEXT_T2_UE1			 { get; } = new CaptionMember  { Id = 22, Default = Captions.RebookingAdvisor_SuggTable_ColA_Header };
		public CaptionMember WIN_251_TEXT_T2_UE2			 { get; } = new CaptionMember  { Id = 21, Default = Captions.RebookingAdvisor_SuggTable_ColB_Header };
		public CaptionMember WIN_251_TEXT_T2_UE3			 { get; } = new CaptionMember  { Id = 20, Default = Captions.RebookingAdvisor_SuggTable_ColC_Header };

        /// <summary>
        /// The base constructor receives the caption used as this view model's title.
        /// </summary>
        public RebookingAdvisorViewModel() : base(Captions.RibbonButton_RebookingAdviceCaption) 
		{
        }

        /// <summary>
        /// Order matters: columns and listeners are set up before the first backend call, and the
        /// field listeners are hooked only after it.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
			// Called without t; t is passed only to the first CallBackend below.
			base.InitFromModel();

            // Builds the column lists before any rows arrive, so the grids have their field names
            // ready.
            InitColumns();

            // Lets the backend call back into CustomCallback, e.g. to open another window.
            RegisterCustomCallback(CustomCallback);
            // Hooked before CallBackend so that any cells the backend adds during that call are
            // already mapped into DispTableItems.
            WIN_251_CUSTOM_TABLE.Values.CollectionChanged += (s, e) => HandleCollectionChanged(DispTableItems, DISP_TABLE_ROW_LENGTH, e, item =>
            {
                // A display-table row is highlighted only when the third slot of its ColA holds
                // exactly the text "Zielkonto"; a null or empty slot never matches.
                return !string.IsNullOrEmpty(item.ColA[2]) && item.ColA[2] == "Zielkonto";
            });
            // The suggestion table uses two cells per row and passes no predicate, so its rows are
            // never highlighted.
            WIN_251_CUSTOM_TABLE_1.Values.CollectionChanged += (s, e) => HandleCollectionChanged(SuggTableItems, SUGG_TABLE_ROW_LENGTH, e);

            // The first backend call passes t and does nothing in its callback; its effects arrive
            // through the table listeners above.
            CallBackend(DLG, (n, w) =>
            {

            }, t);

            // Hooked after the initial call, so values set while loading do not trigger backend
            // calls of their own.
            WIN_251_LISTBUTTON_GRUPPE.PropertyChanged += WIN_251_LISTBUTTON_GRUPPE_PropertyChanged;
            // Both radio buttons share one handler; it tells them apart by sender.
            WIN_251_RADIOBUTTON_BUCH.PropertyChanged += BalanceTypeChanged;
            WIN_251_RADIOBUTTON_VAL.PropertyChanged += BalanceTypeChanged;
            WIN_251_EDIT_BETRAG_SH.PropertyChanged += WIN_251_EDIT_BETRAG_SH_PropertyChanged;
        }

        /// <summary>
        /// Keeps a row collection in step with a flat cell list, where cell index n belongs to row
        /// n / rowLength and slot n % rowLength of that row.
        /// </summary>
        private void HandleCollectionChanged(ObservableRangeCollection<RebookingAdvisorTableItem> collection, int rowLength, NotifyCollectionChangedEventArgs e, Predicate<RebookingAdvisorTableItem> highlightPredicate = null)
        {
            // Each added cell fills one slot in all five column lists of its row item.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only single-cell notifications are handled; a batch add throws
                // NotSupportedException.
                if (e.NewItems.Count > 1)
                {
                    throw new NotSupportedException("Adding multiple rows at once is not supported.");
                }

                // Example with rowLength 3: NewStartingIndex 5 gives row 1 and slot 2.
                var row = e.NewStartingIndex / rowLength;
                var col = e.NewStartingIndex % rowLength;

                // A row item is only created when the cell belongs to a row index past the current
                // end of the collection.
                if (row > collection.Count - 1)
                {
                    for (var i = collection.Count; i <= row; i++)
                    {
                        // A new item gets rowLength null slots in every column list, so the slot
                        // writes below can index by col without growing the lists.
                        var item = new RebookingAdvisorTableItem();

                        for (var j = 0; j < rowLength; j++)
                        {
                            item.ColA.Add(null);
                            item.ColB.Add(null);
                            item.ColC.Add(null);
                            item.ColD.Add(null);
                            item.ColE.Add(null);
                        }

                        // The new item is inserted at index row.
                        collection.Insert(row, item);
                    }
                }

                var rowItem = collection[row];

                // The added cell carries values A to E; each goes to the same slot of ColA to
                // ColE, trimmed, with null kept as null.
                var newItem = (GenericGridRowData)e.NewItems[0];
                rowItem.ColA[col] = newItem.A.Value?.Trim();
                rowItem.ColB[col] = newItem.B.Value?.Trim();
                rowItem.ColC[col] = newItem.C.Value?.Trim();
                rowItem.ColD[col] = newItem.D.Value?.Trim();
                rowItem.ColE[col] = newItem.E.Value?.Trim();

                // Highlight is recomputed after every cell write, so it reflects the row once its
                // last relevant cell has arrived.
                rowItem.Highlight = highlightPredicate != null
                    ? highlightPredicate(rowItem) : false;

                return;
            }

            // Removing a cell clears its slot but keeps the row item, so later row indexes do not
            // shift.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // As with adding, a multi-cell removal throws NotSupportedException.
                if (e.OldItems.Count > 1)
                {
                    throw new NotSupportedException("Removing multiple rows at once is not supported.");
                }

                // The same row and slot arithmetic as for adding, using OldStartingIndex.
                var row = e.OldStartingIndex / rowLength;
                var col = e.OldStartingIndex % rowLength;

                // The indexer throws if no row item exists for the removed cell.
                var rowItem = collection[row];
                rowItem.ColA[col] = null;
                rowItem.ColB[col] = null;
                rowItem.ColC[col] = null;
                rowItem.ColD[col] = null;
                rowItem.ColE[col] = null;

                // The highlight of the row is cleared on any removal without re-running the
                // predicate.
                rowItem.Highlight = false;

                return;
            }

            // A reset empties the row collection; other actions such as Replace or Move are
            // ignored.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                collection.Clear();
            }
        }

        /// <summary>
        /// Five columns go to the display grid and three to the suggestion grid; each FieldName
        /// binds to the ColA to ColE list of a RebookingAdvisorTableItem.
        /// </summary>
        private void InitColumns()
        {
            // Display columns get a three-line header from a tuple, plus DisplayText for the
            // filter editor; all columns are read-only and unsorted.
            DispTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColA",
                Header = new CustomGridControlHeaderHelper { ViewModel = new RebookingAdvisorTupleItem<string, string, string>
                {
                    Item1 = Captions.RebookingAdvisor_DispTable_ColA_Header_Line1,
                    Item2 = Captions.RebookingAdvisor_DispTable_ColA_Header_Line2,
                    Item3 = Captions.RebookingAdvisor_DispTable_ColA_Header_Line3,
                }, DisplayText = Captions.RebookingAdvisor_DispTable_ColA_FilterEditor_Caption },
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "ColAMultilineTemplate",
				HeaderTemplateKey  = "HeaderTemplate", 
				FixedWidth = false,
                BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            // ColB's header uses this view model as its first tuple item instead of a caption
            // string and is paired with ColBHeaderTemplate instead of HeaderTemplate.
            DispTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColB",
                Header = new CustomGridControlHeaderHelper
                {
                    ViewModel = new RebookingAdvisorTupleItem<IRebookingAdvisorViewModel, string, string>
                    {
                        Item1 = this,
                        Item2 = Captions.RebookingAdvisor_DispTable_ColB_Header_Line2,
                        Item3 = Captions.RebookingAdvisor_DispTable_ColB_Header_Line3
                    },
                    DisplayText = Captions.RebookingAdvisor_DispTable_ColB_FilterEditor_Caption
                },
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "MultilineTemplate",
				HeaderTemplateKey  = "ColBHeaderTemplate",   
				FixedWidth = false,
                BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            // ColC to ColE show only one header line; the other two lines are empty strings.
            DispTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColC",
                Header = new CustomGridControlHeaderHelper
                {
                    ViewModel = new RebookingAdvisorTupleItem<string, string, string>
                    {
                        Item1 = Captions.RebookingAdvisor_DispTable_ColC_Header_Line1,
                        Item2 = string.Empty,
                        Item3 = string.Empty,
                    },
                    DisplayText = Captions.RebookingAdvisor_DispTable_ColC_FilterEditor_Caption
                },
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "MultilineTemplate",
				HeaderTemplateKey  = "HeaderTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            DispTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColD",
                Header = new CustomGridControlHeaderHelper
                {
                    ViewModel = new RebookingAdvisorTupleItem<string, string, string>
                    {
                        Item1 = Captions.RebookingAdvisor_DispTable_ColD_Header_Line1,
                        Item2 = string.Empty,
                        Item3 = string.Empty
                    },
                    DisplayText = Captions.RebookingAdvisor_DispTable_ColD_FilterEditor_Caption
                },
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "MultilineTemplate",
				HeaderTemplateKey  = "HeaderTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
				});

            DispTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColE",
                Header = new CustomGridControlHeaderHelper
                {
                    ViewModel = new RebookingAdvisorTupleItem<string, string, string>
                    {
                        Item1 = Captions.RebookingAdvisor_DispTable_ColE_Header_Line1,
                        Item2 = string.Empty,
                        Item3 = string.Empty
                    },
                    DisplayText = Captions.RebookingAdvisor_DispTable_ColE_FilterEditor_Caption
                },
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "MultilineTemplate",
				HeaderTemplateKey  = "HeaderTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            // Suggestion columns get plain headers from the caption members' Value, read once when
            // InitColumns runs.
            SuggTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColA",
                Header = WIN_251_TEXT_T2_UE1.Value,
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "ColAMultilineTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            SuggTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColB",
                Header = WIN_251_TEXT_T2_UE2.Value,
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "MultilineTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });

            SuggTableColumns.Add(new ColumnInfo
            {
                FieldName = "ColC",
                Header = WIN_251_TEXT_T2_UE3.Value,
                SortIndex = -1,
                SortOrder = DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                Width = 250,
                MinWidth = 50,
                MaskType = DevExpress.Xpf.Editors.MaskType.None,
                Mask = null,
                TextWrapping = TextWrapping.NoWrap,
                AcceptReturns = false,
                DisplayTemplateKey = "ColCMultilineTemplate", 
				FixedWidth = false,
				BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });
        }

        /// <summary>
        /// Reports a group choice to the backend by pressing the list member's Id.
        /// </summary>
        private void WIN_251_LISTBUTTON_GRUPPE_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and so is any change after the view model is
            // destroyed.
            if (e.PropertyName == nameof(WIN_251_LISTBUTTON_GRUPPE.SelectedItem)
                && !IsDestroyed)
            {
                // The backend receives the list Id via dlg_button, not the selected item; it reads
                // the selection from the member itself.
                CallBackend(DLG, (db, win) =>
                {
                    db.dlg_button(win, WIN_251_LISTBUTTON_GRUPPE.Id);
                }, "");
            }
        }

        /// <summary>
        /// Sends a character event for WIN_251_EDIT_BETRAG_SH on each change of its Value.
        /// </summary>
        private void WIN_251_EDIT_BETRAG_SH_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes count; other notifications from the member do not reach the
            // backend.
            if (e.PropertyName == nameof(StringMember.Value))
            {
                CallBackend(DLG, (db, win) =>
                {
                    db.dlg_char(win, WIN_251_EDIT_BETRAG_SH.Id);
                }, "");
            }
        }

        /// <summary>
        /// Handles requests the backend sends back to this view model; the reply is the same fixed
        /// string for every request.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            // Only this exact request is acted on; any other value of s is answered without doing
            // anything.
            if (s == "open_dlg_116")
            {
                // Invoke runs synchronously on the UI thread, so the callback returns only after
                // the other view model's InitFromModel and Dispose have finished.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var viewModel = IoC.Get<IJobCreationPaymentViewModel>();
                    try
                    {
                        // t is forwarded unchanged as the init argument of the new view model,
                        // which is disposed right after InitFromModel returns.
                        viewModel.InitFromModel(t);
                        viewModel.Dispose();
                    }
                    catch (DlgCreateException)
                    {
                        // SILENT, Window was not shown
                    }
                });
            }

            // Returned whether or not a window was opened.
            return "0:";
        }

        /// <summary>
        /// Bound to CreateJobsCommand; it presses WIN_251_PUSHBUTTON_JOBS in the backend, and a
        /// later request may come back through CustomCallback.
        /// </summary>
        private void OnCreateJobsPreview()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, WIN_251_PUSHBUTTON_JOBS.Id);
            }, "");
        }

        /// <summary>
        /// Bound to PrintPreviewCommand; sends the Id of WIN_251_PUSHBUTTON_LISTE.
        /// </summary>
        private void OnPrintPreview()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, WIN_251_PUSHBUTTON_LISTE.Id);
            }, "");
        }

        /// <summary>
        /// Bound to TransferCommand; sends the Id of WIN_251_PUSHBUTTON_UEBERNEHMEN.
        /// </summary>
        private void OnTransfer()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, WIN_251_PUSHBUTTON_UEBERNEHMEN.Id);
            }, "");
        }

        /// <summary>
        /// Shared by WIN_251_RADIOBUTTON_BUCH (Id 6) and WIN_251_RADIOBUTTON_VAL (Id 7).
        /// </summary>
        private void BalanceTypeChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Checked matter here.
            if (e.PropertyName == nameof(CheckbuttonMember.Checked))
            {
                // The cast relies on this handler being hooked only to CheckbuttonMember
                // instances, as done in InitFromModel.
                var control = (CheckbuttonMember)sender;

                // Switching from one button to the other fires twice, once for the button that
                // becomes unchecked and once for the one that becomes checked; only the newly
                // checked button is sent, so the backend gets one call per switch.
                if (control.Checked)
                {
                    CallBackend(DLG, (db, win) =>
                    {
                        db.dlg_button(win, control.Id);
                    }, "");
                }
            }
        }
    }
}
