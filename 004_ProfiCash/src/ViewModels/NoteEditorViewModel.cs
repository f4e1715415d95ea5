/*
 * Keeps the note grid in step with the note service. The grid columns come from the public
 * properties of INote. The service's change notifications cancel any running load and reload every
 * note. LoadData builds the row view models on a worker thread and then replaces the grid rows in
 * one step. New opens a blank note in the detail pane and raises OnDetailVisible. Row double-click
 * is switched off, and printing is enabled only while rows exist.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Mvvm.Native;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using ProfiCash.Helpers;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Grid editor whose rows are INoteItemViewModel instances, each built from one INote.
    /// </summary>
    [IoCRegistration(typeof(INoteEditorViewModel))]
    public class NoteEditorViewModel : BaseEditorViewModel<INoteItemViewModel, INote>, INoteEditorViewModel
    {
        #region Variables

        /// <summary>
        /// Loads, creates and deletes notes, and sends the change notifications handled by
        /// GridDataChanged.
        /// </summary>
        private INoteService _noteService;

        #endregion

        #region Events

        /// <summary>
        /// Raised with null sender and args only from New.
        /// </summary>
        public event System.EventHandler OnDetailVisible;

        #endregion

        #region Constructors

        public NoteEditorViewModel(INoteService noteService) : base(ProfiCash.Common.Resources.Captions.RibbonButton_EditNotesCaption)
        {
            _noteService = noteService;
            // OnClosed removes this listener again.
            _noteService.AddNotifyListener(GridDataChanged);
        }

        #endregion

        #region Methods

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only property names in S_NOTIFY_ALL cause a reload.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // The current load is aborted before reloading, so only one load fills
                // ItemViewModels.
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            // Unregisters first, so the service stops calling into this editor before
            // base.OnClosed runs.
            _noteService.RemoveNotifyListener(GridDataChanged);

            base.OnClosed();
        }

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                List<INoteItemViewModel> models = new List<INoteItemViewModel>();

                await Task.Run(() =>
                {
                    IEnumerable<INote> notes = _noteService.GetAll(tks.Token);

                    notes.ForEach(x =>
                    {
                        // Cancellation is checked before each note, so an aborted load stops early
                        // and never reaches ReplaceRange.
                        tks.Token.ThrowIfCancellationRequested();

                        INoteItemViewModel viewModel = IoC.Get<INoteItemViewModel>();

                        viewModel.InitFromModel(x);
                        viewModel.Parent = this;

                        models.Add(viewModel);
                    });

                }, tks.Token);

                // Without a grid service, the rows are replaced without BeginEdit/EndEdit.
                IGridControlService gridService = ServiceContainer.GetService<IGridControlService>();

                if (gridService != null)
                {
                    gridService.BeginEdit();
                }

                ItemViewModels.ReplaceRange(models);

                if (gridService != null)
                {
                    gridService.EndEdit();
                }

                // Leaves the selection null when the service returns no notes.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();

            // Columns follow reflection over INote's own public instance properties. Reflection
            // guarantees no order, so which column comes first and is sorted can vary. If INote
            // has no properties, First throws.
            string[] properties = typeof(INote).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Select(x => x.Name).ToArray();
            string firstProperty = properties.First();

            properties.ForEach((x) =>
            {
                // No date mask is applied here, so every column shows its values with default
                // formatting.
                Columns.Add(new ColumnInfo()
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Inf", x).Replace("_", ""),

                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,

                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Star),

                    MinWidth = 50,
                });
            });
        }

        public override void New()
        {
            INote model = _noteService.Create();

            INoteItemViewModel viewModel = IoC.Get<INoteItemViewModel>();

            viewModel.InitFromModel(model);
            viewModel.Parent = this;

            // The selection is cleared and the new note becomes ItemViewModelToEdit.
            // SetDeactivate(true) is called on its DataStore instead of setting IsNew.
            SelectedItemViewModel = null;
            ItemViewModelToEdit = viewModel;
            ItemViewModelToEdit.DataStore.SetDeactivate(true);

            IsDetailVisible = true;

            OnDetailVisible?.Invoke(null, null);
        }

        public override void DeleteModel(INote model)
        {
            _noteService.Delete(model);
        }

        protected override void OnRowDoubleClick()
        {
            // Discard, do nothing
        }

        protected override bool CanExecutePrintCommand()
        {
            // With zero rows, the print command is disabled.
            return ItemViewModels.Count > 0;
        }

        protected override void ExecutePrintCommand()
        {
            // The grid link is wrapped in a one-element list and printed with the note print title
            // template.
            ServiceContainer.GetService<IGridControlService>().PrintGrid((link) =>
            {
                List<DevExpress.Xpf.Printing.TemplatedLink> links = new List<DevExpress.Xpf.Printing.TemplatedLink>();
                links.Add(link);

                return AddPrintTemplate(Captions.Inf_Print_Document_Title, links);

            }, false);
        }
        #endregion
    }
}
