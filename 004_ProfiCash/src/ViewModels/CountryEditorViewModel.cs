/*
 * Keeps the country grid in step with the country service. The constructor subscribes to the
 * service's change notifications. Each matching notification cancels any running load and reloads
 * every country through LoadData. LoadData builds the row view models on a worker thread, then
 * swaps them into the grid in one step and selects the first row. New, Edit and row double-click
 * put an item into the detail pane and raise OnNewItemVisible or OnEditItemVisible for the view.
 * OnClosed has to run to drop the subscription taken in the constructor.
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
    /// Lists countries as grid rows of ICountryItemViewModel, each wrapping one ICountry.
    /// </summary>
    [IoCRegistration(typeof(ICountryEditorViewModel))]
    public class CountryEditorViewModel : BaseEditorViewModel<ICountryItemViewModel, ICountry>, ICountryEditorViewModel
    {
        #region Variables

        /// <summary>
        /// Supplies the rows, creates and deletes countries, and sends the change notifications
        /// that trigger reloads.
        /// </summary>
        private ICountryService _countryService;

        #endregion

        #region Events

        /// <summary>
        /// Raised with a null sender and null args once New has put a fresh item into the detail
        /// pane.
        /// </summary>
        public event EventHandler OnNewItemVisible;

        /// <summary>
        /// Raised with a null sender and null args after Edit, or after a double-click that leaves
        /// the detail pane visible.
        /// </summary>
        public event EventHandler OnEditItemVisible;

        #endregion

        #region Constructors

        public CountryEditorViewModel(ICountryService countryService) : base(ProfiCash.Common.Resources.Captions.RibbonButton_EditCountryCaption)
        {
            _countryService = countryService;
            // The service holds this handler until OnClosed removes it, so the editor stays
            // reachable while the subscription lasts.
            _countryService.AddNotifyListener(GridDataChanged);

            IsRestrictedInEditMode = true;
        }

        #endregion

        #region Methods

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Notifications whose property name is not in S_NOTIFY_ALL are ignored.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Any load still running is cancelled first, so two loads never fill the grid at
                // once.
                await AbortLoading();
                await LoadData();
            }
        }

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                List<ICountryItemViewModel> models = new List<ICountryItemViewModel>();

                await Task.Run(() =>
                {
                    IEnumerable<ICountry> countries = _countryService.GetAll(tks.Token);

                    countries.ForEach(x =>
                    {
                        // Checked once per country, so a cancelled load stops before it builds the
                        // next row instead of finishing the whole list.
                        tks.Token.ThrowIfCancellationRequested();

                        ICountryItemViewModel viewModel = IoC.Get<ICountryItemViewModel>();

                        viewModel.InitFromModel(x);
                        // Each row gets this editor as its Parent.
                        viewModel.Parent = this;

                        models.Add(viewModel);
                    });

                }, tks.Token);

                IGridControlService gridService = ServiceContainer.GetService<IGridControlService>();

                // The grid service can be missing, and then the rows are replaced without the edit
                // bracket.
                if (gridService != null)
                {
                    gridService.BeginEdit();
                }

                // Rows are replaced in one call inside BeginEdit/EndEdit, so the grid refreshes
                // once and not once per row.
                ItemViewModels.ReplaceRange(models);

                if (gridService != null)
                {
                    gridService.EndEdit();
                }

                // With no countries, FirstOrDefault leaves the selection null.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();

            // Column order follows this array. Only LanDat gets a date mask and date display
            // format.
            string[] properties = new string[] { "LanCode", "LanIso", "LanBez", "LanKurzBez", "LanWae1", "LanWae2", "LanWae3", "LanDat" };

            // Only the first property, LanCode, is sorted (SortIndex 0, ascending). Every other
            // column gets -1 and None.
            string firstProperty = properties.First();

            properties.ForEach((x) =>
            {
                Columns.Add(new ColumnInfo()
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Lan", x).Replace("_", ""),

                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,

                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Star),

                    MaskType = x == "LanDat" ? DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret : DevExpress.Xpf.Editors.MaskType.None,
                    Mask = x == "LanDat" ? FormatStrings.DateMask : null,
                    DisplayFormat = x == "LanDat" ? FormatStrings.DateMask : null,

                    MinWidth = 50,
                });
            });
        }

        protected override void Edit()
        {
            base.Edit();

            // Raised only after base.Edit has run.
            OnEditItemVisible?.Invoke(null, null);
        }

        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // If IsDetailVisible is null or false after the base handler, no event is raised.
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
            ICountry model = _countryService.Create();
            // A new country is stamped with the current local time before it is wrapped.
            model.LanDat = DateTime.Now;

            ICountryItemViewModel viewModel = IoC.Get<ICountryItemViewModel>();

            viewModel.InitFromModel(model);
            viewModel.Parent = this;

            // The selection is cleared before the new item becomes ItemViewModelToEdit. IsNew is
            // then set on that same item, so it counts as new rather than an existing row.
            SelectedItemViewModel = null;
            ItemViewModelToEdit = viewModel;
            ItemViewModelToEdit.IsNew = true;

            IsDetailVisible = true;

            OnNewItemVisible?.Invoke(null, null);
        }

        public override void DeleteModel(ICountry model)
        {
            _countryService.Delete(model);
        }

        protected override void ExecutePrintCommand()
        {
            // The callback wraps the single grid link in a list and returns it with the country
            // print title template.
            ServiceContainer.GetService<IGridControlService>().PrintGrid((link) =>
            {
                List<DevExpress.Xpf.Printing.TemplatedLink> links = new List<DevExpress.Xpf.Printing.TemplatedLink>();
                links.Add(link);

                return AddPrintTemplate(Captions.Lan_Print_Document_Title, links);
            }, false);
        }

        public override void OnClosed()
        {
            // Removes the listener added in the constructor before the base close logic runs.
            _countryService.RemoveNotifyListener(GridDataChanged);

            base.OnClosed();
        }

        #endregion
    }
}
