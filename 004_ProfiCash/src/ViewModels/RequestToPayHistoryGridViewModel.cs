/*
 * Shows a read-only grid of all stored request-to-pay entries, leaving out only those still at
 * ORDERCREATED. The constructor hooks the inherited GlobalItemChanged handler to the service and
 * to the global change registry. LoadData builds one item view model per remaining record on a
 * worker thread. It then swaps the whole set into ItemViewModels and selects the first row.
 * InitializeColumns defines the column layout from a fixed field list, using the private mask,
 * mask-type and converter helpers per field name, and both Edit and a row double-click open the
 * selected request through the inherited OpenRequestToPay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Models;
using ProfiCash.Services;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IRequestToPayHistoryGridViewModel), IoCInstantiationType.InstancePerDependency)]
    public class RequestToPayHistoryGridViewModel : RequestToPayGridBaseViewModel, IRequestToPayHistoryGridViewModel
    {
        #region Constructor

        public RequestToPayHistoryGridViewModel(IRequestToPayService requestToPayService)
            : base(Captions.RequestToPayEntriesCaption)
        {
            this.requestToPayService = requestToPayService;

            IsDetailVisible = false;

            // The same handler is registered twice, once with the service and once with the global
            // registry under the "IRequestToPay" key, so a change reported through either path
            // reaches it.
            requestToPayService.AddNotifyListener(GlobalItemChanged);
            var changedRegistry = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            changedRegistry.AddListener(GlobalItemChanged, "IRequestToPay");

            // XtraLocalizer<GridControlStringId>.Active is static, so this replaces the grid
            // string localizer for every DevExpress grid in the process, not only this one.
            DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>.Active = new GridControlLocalizerEx();
        }

        #endregion Constructor

        #region Initialization

        public override async System.Threading.Tasks.Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<IRequestToPayItemViewModel>();

                // InitializeColumns creates JobNr hidden, and this turns it visible on each load;
                // if the columns have not been built yet, the lookup finds nothing and the step is
                // skipped.
                var jobNrColumn = Columns.FirstOrDefault(x => x.FieldName == "JobNr");
                if (jobNrColumn != null)
                {
                    jobNrColumn.IsVisible = true;
                }

                // The query and the creation of item view models run off the calling thread, and
                // the token goes to both GetAll and Task.Run. The models list is only filled
                // inside the task and is read after the await.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Only requests not yet in a job (ORDERCREATED) are excluded; cancelled requests stay in the
                    // history, unlike in the status grid.
                    var items = requestToPayService.GetAll(tks.Token).Where(rtpOrder => rtpOrder.Status != RequestToPayStatus.ORDERCREATED.ToString());
                    items.ForEach(x =>
                    {
                        // Each row gets a freshly resolved item view model whose Parent points
                        // back to this grid.
                        var itemVm = Caliburn.Micro.IoC.Get<IRequestToPayItemViewModel>();
                        itemVm.InitFromModel(x);
                        itemVm.Parent = this;
                        models.Add(itemVm);
                    });
                }, tks.Token);

                var gridService = ServiceContainer.GetService<IGridControlService>();

                // When no grid service is registered, the null-conditional calls are skipped and
                // the collection is still replaced, just without the BeginEdit/EndEdit bracket.
                gridService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridService?.EndEdit();
                // An empty result leaves the selection null.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            // Clearing first means a second call rebuilds the columns instead of appending
            // duplicates.
            Columns.Clear();

            var settingsService = Caliburn.Micro.IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            var showCustomerId = settings.IsCustomerIdEnabled();

            var translationService = Caliburn.Micro.IoC.Get<ITranslationService>();
            var columns = new List<string>
            {
                "LfdNr", "AAlias", "ABLZ", "AKtoNr", "ZAlias", "ZName", "ZBLZ", "ZKtoNr", "ZIBAN", "WKZ", "E2e_ref", "Zweck1", "Zweck2", "Zweck3", "Zweck4", "Abldat", "Zahldat",
                "Belegname", "Belegpath", "Zahlart", "Status", "Betrag", "JobNr", "UpdateDatum", "UpdateZeit", "TurnoverNumber", "OrderId", "ErstDatum"
            };

            if (!showCustomerId)
            {
                // With the customer-id setting off, the ZAlias column is not created at all, so
                // its visibility entry below never applies.
                columns.Remove("ZAlias");
            }

            var sumColumns = new List<string> { "Betrag" };

            // The list literal starts with LfdNr and only ZAlias can be removed, so LfdNr gets
            // sort index 0 ascending and every other column is unsorted (-1, None).
            var firstColumnName = columns.First();

            foreach (var column in columns)
            {
                // Betrag is the only sum column: amount cell styles, right-aligned header and
                // cell, numeric amount mask. Status gets a tooltip style and a minimum width of
                // 100 instead of 50. Twelve fields are listed as visible; all others start hidden.
                Columns.Add(new ColumnInfo()
                {
                    FieldName = column,
                    Header = translationService.GetCaption("RTP", column),
                    SortIndex = (column == firstColumnName) ? 0 : -1,
                    SortOrder = (column == firstColumnName) ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = sumColumns.Contains(column) ? "AmountDetailCellStyle" : ((column == "HasTurnover") ? "CheckmarkCellStyle" : ((column == "Status") ? "ToolTipCellStyle" : null)),
                    PrintCellStyleKey = sumColumns.Contains(column) ? "AmountDetailPrintCellStyle" : ((column == "HasTurnover") ? "CheckmarkCellStyle" : null),
                    MaskType = getMaskType(column),
                    Mask = getMask(column),
                    Converter = getConverter(column),
                    EditSettingsHorizontalAlignment = sumColumns.Contains(column) ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = sumColumns.Contains(column) ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Pixel),
                    MinWidth = (column == "Status") ? 100 : 50,
                    IsVisible = (
                        column == "AAlias"
                        || column == "ZAlias"
                        || column == "Zweck1"
                        || column == "Abldat"
                        || column == "Status"
                        || column == "Betrag"
                        || column == "ZName"
                        || column == "ZIBAN"
                        || column == "WKZ"
                        || column == "E2e_ref"
                        || column == "Zahldat"
                        || column == "ErstDatum"
                    )
                });
            }
        }

        #endregion Initialization

        #region Public

        protected override void Edit()
        {
            OpenRequestToPay();
        }

        #endregion Public

        #region Protected

        protected override void OnRowDoubleClick()
        {
            OpenRequestToPay();
        }

        #endregion Protected

        #region Private

        /// <summary>
        /// The four date fields get a DateTime mask type and Betrag a numeric one; any other field
        /// gets None.
        /// </summary>
        private static MaskType getMaskType(string columnName)
        {
            switch (columnName)
            {
                case "Abldat":
                case "Zahldat":
                case "UpdateDatum":
                case "ErstDatum":
                    return MaskType.DateTime;
                case "Betrag":
                    return MaskType.Numeric;
                default:
                    return MaskType.None;
            }
        }

        /// <summary>
        /// Only Abldat and Zahldat get the date mask here, so UpdateDatum and ErstDatum keep a
        /// DateTime mask type with a null mask string.
        /// </summary>
        private static string getMask(string columnName)
        {
            switch (columnName)
            {
                case "Betrag":
                    return FormatStrings.AmountMask;
                case "Abldat":
                case "Zahldat":
                    return FormatStrings.DateMask;
                default:
                    return null;
            }
        }

        /// <summary>
        /// ZIBAN is the only column with a converter, and a new IbanToFormattedIban instance is
        /// created per call.
        /// </summary>
        private static IValueConverter getConverter(string columnName)
        {
            switch (columnName)
            {
                case "ZIBAN":
                    return new IbanToFormattedIban();
                default:
                    return null;
            }
        }

        #endregion Private
    }
}
