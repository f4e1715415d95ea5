/*
 * Lists either purpose texts or end-to-end references, chosen by the PurposeType fixed at
 * construction, in a read-only grid with create, delete and print support. The grid columns come
 * from reflection over IPurpose's public instance properties, except Art. The purpose service
 * supplies and deletes the data, and its change notifications cause a reload until OnClosed
 * removes the listener. Loading builds item view models on the thread pool and swaps them in
 * within a grid edit bracket. New raises OnDetailVisible after opening the detail for an unsaved
 * item.
 */
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IPurposeEditorViewModel), IoCInstantiationType.MultiInstance)]
    public class PurposeEditorViewModel : BaseEditorViewModel<IPurposeItemViewModel, IPurpose>, IPurposeEditorViewModel
    {
        /// <summary>
        /// Set once by the constructor. It decides the data source in LoadData and the Art value in
        /// New.
        /// </summary>
        private readonly PurposeType type;
        private IPurposeService purposeService;
        public event EventHandler OnDetailVisible;

        /// <summary>
        /// Chains to the three-argument constructor, which already registers GridDataChanged;
        /// registering again here adds no second listener, as the registry keeps a handler once.
        /// </summary>
        public PurposeEditorViewModel(IPurposeService purposeService)
            : this(Captions.RibbonButton_EditPurposeCaption, PurposeType.Purpose, purposeService)
        {
            this.purposeService = purposeService;
            this.purposeService.AddNotifyListener(GridDataChanged);
        }

        public PurposeEditorViewModel(
        string displayName,
        PurposeType type, IPurposeService purposeService)
        : base(displayName ?? Captions.RibbonButton_EditPurposeCaption)
        {
            this.purposeService = purposeService;
            this.purposeService.AddNotifyListener(GridDataChanged);
            this.type = type;
        }

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Reloads only for property names in S_NOTIFY_ALL, aborting any load still running
            // first.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            // Removes the notification listener before base closing runs.
            purposeService.RemoveNotifyListener(GridDataChanged);
            base.OnClosed();
        }

        public PurposeType PurposeType
        {
            get { return type; }
        }

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var models = new System.Collections.Generic.List<IPurposeItemViewModel>();
                await Task.Run(() =>
                {
                    // End2End lists end-to-end references instead of purpose texts; New
                    // sets Art to match this same choice.
                    var list = type == PurposeType.End2End ? purposeService.GetERefs() : purposeService.GetPurposes();
                    list.ForEach(x =>
                    {
                        // Checked per item so a cancelled load throws before replacing the grid
                        // contents.
                        tks.Token.ThrowIfCancellationRequested();
                        var viewModel = IoC.Get<IPurposeItemViewModel>();
                        viewModel.InitFromModel(x);
                        viewModel.Parent = this;
                        models.Add(viewModel);
                    });
                }, tks.Token);

                var service = ServiceContainer.GetService<IGridControlService>();
                // Null checks cover a view with no grid service registered.
                service?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                service?.EndEdit();

                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();
            string[] exclude = { "Art" };
            // GetProperties on an interface type returns only properties declared on IPurpose
            // itself. If Art is its only property, First below throws.
            var columns = typeof(IPurpose).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(x => x.Name)
                .Where(x => !exclude.Contains(x))
                .ToArray();
            // The first name in reflected order becomes the single ascending sort column with
            // index 0, and every other column gets -1.
            var firstProperty = columns.First();
            columns.ForEach(x =>
            {
                Columns.Add(new Common.ColumnInfo
                {
                    FieldName = x,
                    Header = DisplayName == Captions.RibbonButton_EditPurposeCaption ? translationService.GetCaption("Vwz", x).Replace("_", "") : translationService.GetCaption("Eze", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Star),
                    MinWidth = 50,
                });
            });
        }

        public override void New()
        {
            IPurpose model = purposeService.Create();
            // End2End gives Art 1, and every other type gives 0.
            model.Art = type == PurposeType.End2End ? 1 : 0;
            var itemViewModel = IoC.Get<IPurposeItemViewModel>();
            itemViewModel.InitFromModel(model);
            itemViewModel.Parent = this;
            SelectedItemViewModel = null;
            ItemViewModelToEdit = itemViewModel;
            // The selection is cleared, and the unsaved item becomes the one being edited before
            // the detail is shown.
            ItemViewModelToEdit.DataStore.SetDeactivate(true);
            IsDetailVisible = true;
            OnDetailVisible?.Invoke(null, null);
        }

        public override void DeleteModel(IPurpose model)
        {
            purposeService.Delete(model);
        }

        /// <summary>
        /// An empty override, so the base double-click handling never runs for this editor.
        /// </summary>
        protected override void OnRowDoubleClick()
        {
        }

        protected override void ExecutePrintCommand()
        {
            var gridService = ServiceContainer.GetService<IGridControlService>();
            gridService.PrintGrid(link =>
            {
                // The grid's print link is wrapped in a list and titled with the purpose document
                // caption.
                var links = new System.Collections.Generic.List<TemplatedLink> { link };
                return AddPrintTemplate(Captions.Vzw_Print_Document_Title, links);
            });
        }
    }
}
