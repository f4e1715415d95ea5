/*
 * Shows exchange rates in a read-only grid and drives creating, editing, deleting and printing
 * them through the base editor. The exchange-rate service feeds data, and its change notifications
 * trigger a reload until OnClosed unsubscribes. LoadData builds item view models off the UI thread
 * and then swaps them into ItemViewModels inside a grid edit bracket. The auto-import flag is
 * persisted to the configuration service each time it changes, and its visibility depends on
 * module licences. New, Edit and qualifying double-clicks raise events so the view can react to
 * the detail pane opening.
 */
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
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
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using Caliburn.Micro;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IExchangeRateEditorViewModel), IoCInstantiationType.MultiInstance)]
    public class ExchangeRateEditorViewModel : BaseEditorViewModel<IExchangeRateItemViewModel, IExchangeRate>, IExchangeRateEditorViewModel
    {
        /// <summary>
        /// Configuration section and entry under which the auto-import flag is stored as an
        /// integer.
        /// </summary>
        private const string ConfigSection = "D197";
        private const string ConfigEntry = "DKI";

        public event EventHandler OnNewItemVisible;
        public event EventHandler OnEditItemVisible;

        private IExchangeRateService exchangeRateService;
        private readonly IConfigurationService configurationService;

        private readonly IAccessControlService accessControlService;
        private bool isAutoImportChecked;

         
        public bool IsAutoImportChecked
        {
            get => isAutoImportChecked;
            set 
            {
                // Only a real change is written, so re-setting the same value causes no
                // configuration write and no notification.
                if (isAutoImportChecked != value)
                {
                    isAutoImportChecked = value;
                    // The bool is stored as 1 for true and 0 for false.
                    configurationService.PutIntToEinstellIni(ConfigSection, ConfigEntry, Convert.ToInt32(value));
                    RaisePropertyChanged(() => IsAutoImportChecked);
                }
            }
        }

        public bool IsAutoImportVisible
        {
            // Evaluated on every read and never raised as changed, so a licence change shows only
            // when the binding rereads it.
            get => accessControlService.IsLicensed(ModuleLicenseFlag.IsBankingModuleLicensed) ||
                  accessControlService.IsLicensed(ModuleLicenseFlag.IsFinanceManagementLicensed);
        }


        public ExchangeRateEditorViewModel(IExchangeRateService exchangeRateService, IConfigurationService configurationService, IAccessControlService accessControlService)
            : base(Captions.RibbonButton_EditExchangeRateCaption)
        {
            this.exchangeRateService = exchangeRateService;
            this.configurationService = configurationService;
            this.accessControlService = accessControlService;
            // The listener stays registered for the life of the view model and is removed in
            // OnClosed.
            this.exchangeRateService.AddNotifyListener(GridDataChanged);
            // The default of Convert.ToInt32(true), which is 1, means a missing entry reads as
            // checked, and any stored non-zero reads as true. The backing field is set directly so
            // that loading does not write the value back or raise a notification.
            isAutoImportChecked = Convert.ToBoolean(this.configurationService.GetIntFromEinstellIni(ConfigSection, ConfigEntry, Convert.ToInt32(true)));
        }

        async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only property names listed in S_NOTIFY_ALL cause a reload. The running load is
            // aborted before a new one starts.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await AbortLoading();
                await LoadData();
            }
        }


        public override void OnClosed()
        {
            // Unsubscribes before base closing so that no reload is triggered for a closed editor.
            exchangeRateService.RemoveNotifyListener(GridDataChanged);
            base.OnClosed();
        }

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var models = new System.Collections.Generic.List<IExchangeRateItemViewModel>();
                // Items are built on the thread pool, and the token is checked per item, so a
                // cancelled load stops midway and never reaches ReplaceRange.
                await Task.Run(() =>
                {
                    var list = exchangeRateService.GetAll(tks.Token);
                    list.ForEach(x =>
                    {
                        tks.Token.ThrowIfCancellationRequested();
                        var viewModel = IoC.Get<IExchangeRateItemViewModel>();
                        viewModel.InitFromModel(x);
                        viewModel.Parent = this;
                        models.Add(viewModel);
                    });
                }, tks.Token);

                var service = ServiceContainer.GetService<IGridControlService>();
                // The grid service may be absent, hence the null checks. Bracketing ReplaceRange
                // lets the grid take the whole swap as one update.
                service?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                service?.EndEdit();

                // Selects the first row, or null when the list is empty.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();
            // Fixed column order. The first entry, KurFremd, gets SortIndex 0 and ascending order,
            // and every other column gets -1 and no sort.
            string[] includes = { "KurFremd", "KurLand", "KurEurAsDecimal", "KurDatum" };
            var firstProperty = includes.First();
            includes.ForEach(x =>
            {
                // Each column gets an equal star share of width 50 with a minimum of 50.
                // KurEurAsDecimal is right-aligned with the percentage mask, KurDatum uses the
                // date mask with advancing caret, and the rest are unmasked. Underscores are
                // removed from the translated headers.
                Columns.Add(new ColumnInfo
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Kur", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = x == "KurEurAsDecimal" ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Left,
                    MaskType = x == "KurDatum" ?
                        MaskType.DateTimeAdvancingCaret : MaskType.None,
                    Mask = x == "KurEurAsDecimal" ? FormatStrings.PercentageMask
                                       : x == "KurDatum" ? FormatStrings.DateMask : null,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Star),
                    MinWidth = 50
                });
            });
        }

        protected override void Edit()
        {
            base.Edit();
            OnEditItemVisible?.Invoke(null, null);
        }

        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();
            // A null IsDetailVisible counts as not visible, so the event fires only after base
            // handling has left the detail explicitly shown.
            if (IsDetailVisible.HasValue &&
                IsDetailVisible.Value)
            {
                OnEditItemVisible?.Invoke(null, null);
            }
        }

        public override void New()
        {
            // Defaults are set on the model before InitFromModel so the new item view model starts
            // with today's date, "EUR" and the "0,000" rate text.
            IExchangeRate model = exchangeRateService.Create();
            var itemViewModel = IoC.Get<IExchangeRateItemViewModel>();
            model.KurDatum = DateTime.Now;
            model.KurLand = "EUR";
            model.KurEur = "0,000";
            itemViewModel.InitFromModel(model);
            itemViewModel.Parent = this;
            // Clears the grid selection so the unsaved item is edited on its own, then opens the
            // detail and notifies the view.
            SelectedItemViewModel = null;
            ItemViewModelToEdit = itemViewModel;
            ItemViewModelToEdit.DataStore.SetDeactivate(true);
            IsDetailVisible = true;
            OnNewItemVisible?.Invoke(null, null);
        }

        public override void DeleteModel(IExchangeRate model)
        {
            exchangeRateService.Delete(model);
        }

        

        protected override void ExecutePrintCommand()
        {
            var gridService = ServiceContainer.GetService<IGridControlService>();
            gridService.PrintGrid(link =>
            {
                // The grid's single print link is wrapped in a list and given the exchange-rate
                // document title.
                var links = new System.Collections.Generic.List<TemplatedLink> { link };
                return AddPrintTemplate(Captions.Kur_Print_Document_Title, links);
            });
        }
    }
}
