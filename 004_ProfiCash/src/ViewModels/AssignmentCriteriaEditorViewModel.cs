/*
 * Shows the company's assignment criteria in a grid with new, edit, delete and print commands.
 * Init has to run first: it builds the five read-only columns, then LoadData fetches the rules
 * through ILoadDataHelper, which supplies the cancellation token that AbortLoading uses. Each rule
 * becomes an item view model whose Parent is this list. Edit works on SelectedItemViewModel, while
 * Delete works on the grid's multiple selection in SelectedItemViewModels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Docked list of the assignment criteria (the rules that file turnovers under a category) of
    /// the current user's company. A rule is edited on a copy in the dialog of
    /// AssignmentCriteriaItemViewModel; saving there puts the copy into ItemViewModels in place of
    /// OriginalItemViewModel, or adds it when the rule is new.
    /// </summary>
    [IoCRegistration(typeof(IAssignmentCriteriaEditorViewModel), IoCInstantiationType.MultiInstance)]
    public class AssignmentCriteriaEditorViewModel : DockingViewModel, IAssignmentCriteriaEditorViewModel
    {
        private readonly IAssignmentCriteriaService assignmentCriteriaService;
        private readonly IUserService userService;
        private ObservableRangeCollection<IAssignmentCriteriaItemViewModel> itemViewModels;
        private ObservableRangeCollection<IAssignmentCriteriaItemViewModel> selectedItemViewModels;
        private ObservableCollection<IColumnInfo> columns;
        private IAssignmentCriteriaItemViewModel selectedItemViewModel;
        private bool showLoadingPanel;

        public AssignmentCriteriaEditorViewModel(IAssignmentCriteriaService assignmentCriteriaService, IUserService userService)
            : base(Guid.NewGuid(), Captions.RibbonButton_AssignmentCriteria, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            this.assignmentCriteriaService = assignmentCriteriaService;
            this.userService = userService;
        }

        /// <summary>
        /// Created lazily on first read, so the backing fields stay null until then and the getters
        /// never return null.
        /// </summary>
        public ObservableRangeCollection<IAssignmentCriteriaItemViewModel> ItemViewModels => itemViewModels ?? (itemViewModels = new ObservableRangeCollection<IAssignmentCriteriaItemViewModel>());

        public ObservableRangeCollection<IAssignmentCriteriaItemViewModel> SelectedItemViewModels => selectedItemViewModels ?? (selectedItemViewModels = new ObservableRangeCollection<IAssignmentCriteriaItemViewModel>());

        public IAssignmentCriteriaItemViewModel SelectedItemViewModel
        {
            get => selectedItemViewModel;
            set => Set(ref selectedItemViewModel, value);
        }

        public ObservableCollection<IColumnInfo> Columns => columns ?? (columns = new ObservableCollection<IColumnInfo>());

        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set => Set(ref showLoadingPanel, value);
        }

        /// <summary>
        /// Each read of a command property builds a new DelegateCommand. Edit is enabled only while
        /// SelectedItemViewModel is set, and Delete only while at least one row is selected.
        /// </summary>
        public ICommand NewCommand => new DelegateCommand(New, () => true);

        public ICommand EditCommand => new DelegateCommand(Edit, () => SelectedItemViewModel != null);

        public ICommand DeleteCommand => new DelegateCommand(Delete, () => SelectedItemViewModels.Any());

        /// <summary>
        /// Sets up the columns and loads the rules.
        /// </summary>
        public async void Init()
        {
            InitializeColumns();
            await LoadData();
        }

        public async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var frmNr = userService.GetCurrentUser().FrmNr;
                // The query runs on a thread-pool task. The token passed to Task.Run only stops a
                // task that has not started yet, not a GetAll call already in progress.
                var models = await Task.Run(() => assignmentCriteriaService.GetAll(frmNr), tks.Token);

                // ToList builds every item once before ReplaceRange swaps the whole list, so the
                // grid sees a single replacement rather than one change per rule.
                ItemViewModels.ReplaceRange(models.Select(model =>
                {
                    var viewModel = IoC.Get<IAssignmentCriteriaItemViewModel>();
                    viewModel.InitFromModel(model);
                    viewModel.Parent = this;
                    return viewModel;
                }).ToList());
                // With no rules this is null, which disables Edit.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// A new rule gets the next free number of the company.
        /// </summary>
        private void New()
        {
            var model = assignmentCriteriaService.Create();
            // Only the model is created and numbered here. No OriginalItemViewModel is set and
            // nothing is added to ItemViewModels.
            model.Nr = assignmentCriteriaService.GetNextNumber(userService.GetCurrentUser().FrmNr);

            var viewModel = IoC.Get<IAssignmentCriteriaItemViewModel>();
            viewModel.InitFromModel(model);
            viewModel.Parent = this;
            IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.Assignment_EditDialogHeader, viewModel);
        }

        private void Edit()
        {
            // The dialog edits a clone, so the grid row keeps its old values until the copy is
            // saved. The disabled command guarantees SelectedItemViewModel is not null here.
            var viewModel = (IAssignmentCriteriaItemViewModel)SelectedItemViewModel.Clone();
            viewModel.OriginalItemViewModel = SelectedItemViewModel;
            IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.Assignment_EditDialogHeader, viewModel);
        }

        /// <summary>
        /// The service deletes a rule by its number; a rule it could not delete stays in the list.
        /// </summary>
        private void Delete()
        {
            // The prompt is given the number of selected rules, and any answer other than Yes
            // cancels the whole delete.
            if (IoC.Get<IMainWindowViewModel>().ShowDeleteMessage(SelectedItemViewModels.Count) != MessageBoxResult.Yes)
            {
                return;
            }

            var frmNr = userService.GetCurrentUser().FrmNr;
            // Iterates over a snapshot, so removing rows cannot disturb the loop even if the
            // selection changes meanwhile.
            foreach (var viewModel in SelectedItemViewModels.ToArray())
            {
                // A fresh model carrying only the rule's number is all the service is given for
                // the delete.
                var model = assignmentCriteriaService.Create();
                model.Nr = viewModel.Nr;
                if (assignmentCriteriaService.Delete(frmNr, model))
                {
                    ItemViewModels.Remove(viewModel);
                }
            }

            // For example, after deleting two of five rules the first of the remaining three
            // becomes selected; if none remain it is null.
            SelectedItemViewModel = ItemViewModels.FirstOrDefault();
        }

        protected override void ExecutePrintCommand()
        {
            var gridControlService = ServiceContainer.GetService<IGridControlService>();
            // The grid supplies its print link, which is wrapped in a one-element list and given
            // the document title and template.
            gridControlService.PrintGrid(link =>
            {
                var linksList = new List<TemplatedLink>();
                linksList.Add(link);
                return AddPrintTemplate(Captions.Assignment_Print_Document_Title, linksList);
            });
        }

        private void InitializeColumns()
        {
            Columns.Clear();

            // The two arrays pair by index, so they must have the same length and order;
            // fieldNames are the item view model properties each column binds to.
            var fieldNames = new[] { "Nr", "Category", "SubCategory", "Info", "CriteriaAsString" };
            var headerNames = new[] { Captions.Assignment_NumberColumn, Captions.Assignment_Category, Captions.Assignment_SubCategory, Captions.Assignment_Info, Captions.Assignment_Criteria };

            for (var i = 0; i < fieldNames.Length; i++)
            {
                // Only the first column, Nr, sorts ascending. Every column gets star width 50, so
                // all five share the grid's width equally and never get narrower than 50.
                Columns.Add(new ColumnInfo
                {
                    FieldName = fieldNames[i],
                    Header = headerNames[i],
                    SortIndex = i == 0 ? 0 : -1,
                    SortOrder = i == 0 ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50d, GridColumnUnitType.Star),
                    MinWidth = 50,
                });
            }
        }
    }
}
