/*
 * Keeps the currency grid in step with the currency service. Change notifications from the service
 * cancel any running load and reload all currencies. LoadData builds one item view model per
 * currency on a worker thread, replaces the grid rows in one step, and selects the first row. New,
 * Edit and row double-click route items to the detail pane and tell the view through
 * OnNewItemVisible or OnEditItemVisible. OnClosed unregisters the listener the constructor added,
 * so the two must stay paired.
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
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.Helpers;
using System;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Grid editor whose rows are ICurrencyItemViewModel instances built from ICurrency models.
    /// </summary>
    [IoCRegistration(typeof(ICurrencyEditorViewModel))]
    public class CurrencyEditorViewModel : BaseEditorViewModel<ICurrencyItemViewModel, ICurrency>, ICurrencyEditorViewModel
    {
        #region Variables

        /// <summary>
        /// Source of all currency data and of the notifications handled by GridDataChanged.
        /// </summary>
        private ICurrencyService _currencyService;

        #endregion

        #region Events

        /// <summary>
        /// Fired with null sender and args after New shows the detail pane for a blank currency.
        /// </summary>
        public event EventHandler OnNewItemVisible;

        /// <summary>
        /// Fired with null sender and args after Edit, or after a double-click that leaves the
        /// detail pane shown.
        /// </summary>
        public event EventHandler OnEditItemVisible;

        #endregion

        #region Constructors

        public CurrencyEditorViewModel(ICurrencyService currencyService) : base(ProfiCash.Common.Resources.Captions.RibbonButton_EditCurrenciesCaption)
        {
            _currencyService = currencyService;
            // Paired with RemoveNotifyListener in OnClosed.
            _currencyService.AddNotifyListener(GridDataChanged);

            IsRestrictedInEditMode = true;
        }

        #endregion

        #region Methods

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Reloads only for property names listed in S_NOTIFY_ALL.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // The running load is aborted before the new one starts, so rows from an old load
                // are not mixed with the new ones.
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            // Unsubscribes before base.OnClosed, so no reload is started for an editor that is
            // closing.
            _currencyService.RemoveNotifyListener(GridDataChanged);

            base.OnClosed();
        }

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                List<ICurrencyItemViewModel> models = new List<ICurrencyItemViewModel>();

                // Task.Run gets no token here, so cancellation shows up only inside GetAll and in
                // the per-item check below.
                await Task.Run(() =>
                {
                    IEnumerable<ICurrency> currencies = _currencyService.GetAll(tks.Token);

                    currencies.ForEach(x =>
                    {
                        // Throws at the next currency once the load is cancelled, so a partial
                        // list never reaches ItemViewModels.
                        tks.Token.ThrowIfCancellationRequested();

                        ICurrencyItemViewModel viewModel = IoC.Get<ICurrencyItemViewModel>();

                        viewModel.InitFromModel(x);
                        viewModel.Parent = this;

                        models.Add(viewModel);
                    });

                });

                // BeginEdit and EndEdit are skipped when no grid service is registered.
                IGridControlService gridService = ServiceContainer.GetService<IGridControlService>();

                if (gridService != null)
                {
                    gridService.BeginEdit();
                }

                // One ReplaceRange inside the edit bracket refreshes the grid once for the whole
                // list.
                ItemViewModels.ReplaceRange(models);

                if (gridService != null)
                {
                    gridService.EndEdit();
                }

                // Selects the first row, or null when there are no currencies.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();

            // WaehKz is first, so it is the only sorted column (index 0, ascending).
            string[] properties = new string[] { "WaehKz", "WaehBez", "WaehNk", "WaehDat" };

            string firstProperty = properties.First();

            properties.ForEach((x) =>
            {
                Columns.Add(new ColumnInfo()
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Wae", x).Replace("_", ""),

                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,

                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Star),

                    MaskType = x == "WaehDat" ? DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret : DevExpress.Xpf.Editors.MaskType.None,
                    DisplayFormat = x == "WaehDat" ? FormatStrings.DateMask : null,

                    MinWidth = 50,
                });
            });
        }

        protected override void Edit()
        {
            base.Edit();

            // Notifies the view only after base.Edit has finished.
            OnEditItemVisible?.Invoke(null, null);
        }

        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // The event is raised only when the base handler leaves IsDetailVisible set to true.
            if (IsDetailVisible.HasValue)
            {
                if (IsDetailVisible.Value)
                {
                    OnEditItemVisible?.Invoke(null, null);
                }
            }
        }
        public override void New()
        {
            ICurrency model = _currencyService.Create();
            // New currencies start with the current local date and time in WaehDat.
            model.WaehDat = DateTime.Now;
            ICurrencyItemViewModel viewModel = IoC.Get<ICurrencyItemViewModel>();

            viewModel.InitFromModel(model);
            viewModel.Parent = this;

            // Selection is cleared and the new item is marked IsNew before the detail pane is
            // shown.
            SelectedItemViewModel = null;
            ItemViewModelToEdit = viewModel;
            ItemViewModelToEdit.IsNew = true;

            IsDetailVisible = true;

            OnNewItemVisible?.Invoke(null, null);
        }

        public override void DeleteModel(ICurrency model)
        {
            _currencyService.Delete(model);
        }

        protected override void ExecutePrintCommand()
        {
            // The callback returns the grid link, in a one-element list, combined with the
            // currency print title template.
            ServiceContainer.GetService<IGridControlService>().PrintGrid((link) =>
            {
                List<DevExpress.Xpf.Printing.TemplatedLink> links = new List<DevExpress.Xpf.Printing.TemplatedLink>();
                links.Add(link);

                return AddPrintTemplate(Captions.Wae_Print_Document_Title, links);

            }, false);
        }

        #endregion
    }
}
