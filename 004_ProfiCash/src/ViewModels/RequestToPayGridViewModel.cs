/*
 * Lists the payment requests that are still in status ORDERCREATED as a read-only grid. The
 * constructor stores the service and registers GlobalItemChanged with it and with the global
 * registry; the base OnClosed removes both registrations. LoadData builds one item view model per
 * request off the UI thread, then swaps the grid contents inside a begin/end edit pair and selects
 * the first row. InitializeColumns defines every column's caption, sort, style, mask, converter,
 * width and visibility. Edit and a row double-click both open the selected request in editable
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using static ProfiCash.Common.GridControlStyleDictionary;

namespace ProfiCash.ViewModels
{
	#region general

	[IoCRegistration(typeof(IRequestToPayGridViewModel), IoCInstantiationType.InstancePerDependency)]
	public class RequestToPayGridViewModel : RequestToPayGridBaseViewModel, IRequestToPayGridViewModel
	{
		#region contructor

		public RequestToPayGridViewModel(IRequestToPayService requestToPayService) : base(
			Captions.RequestToPayEntriesCaption)
		{
			this.requestToPayService = requestToPayService;
			// The detail area starts hidden.
			IsDetailVisible = false;

			requestToPayService.AddNotifyListener(GlobalItemChanged);
			var registry = IoC.Get<IGlobalChangeNotifyRegistry>();
			registry.AddListener(GlobalItemChanged, nameof(IRequestToPay));
			// Active is a static localizer property, so this replacement also applies beyond this
			// grid instance.
			XtraLocalizer<GridControlStringId>.Active = new GridControlLocalizerEx();
		}

		#endregion

		#region public methods

		public override async Task LoadData()
		{
			await ILoadDataHelper.LoadData(this, async tks =>
			{
				var models = new List<IRequestToPayItemViewModel>();

				// Item view models are created on a pool thread; the token cancels both the query
				// and the task.
				await Task.Run(() =>
				{
					// Only requests still in status ORDERCREATED are listed; any other status is left out
					// of this grid.
					var models2 = requestToPayService
						.GetAll(tks.Token)
						.Where(rtpOrder => rtpOrder.Status == RequestToPayStatus.ORDERCREATED.ToString());
					models2.ForEach(x =>
					{
						var itemViewModel = IoC.Get<IRequestToPayItemViewModel>();
						itemViewModel.InitFromModel(x);
						// Each item gets this grid as its Parent.
						itemViewModel.Parent = this;
						models.Add(itemViewModel);
					});
				}, tks.Token);

				var gridService = ServiceContainer.GetService<IGridControlService>();
				// The collection is replaced inside a begin/end edit pair so the grid updates
				// once. When no grid service is attached, the replacement runs without that
				// pairing.
				gridService?.BeginEdit();

				ItemViewModels.ReplaceRange(models);

				gridService?.EndEdit();

				// On an empty result this sets the selection to null.
				SelectedItemViewModel = ItemViewModels.FirstOrDefault();
			});
		}

		#endregion

		#region commands

		#endregion

		#region private

		protected override void InitializeColumns()
		{
			// Clearing first keeps a repeated call from adding duplicate columns.
			Columns.Clear();

			var settingsService = IoC.Get<ISettingsService>();

			var settings = settingsService.GetSettingsCurrentUser();
			var refCustomerIdEnabled = settings.IsCustomerIdEnabled();

			var translationService = IoC.Get<ITranslationService>();
			// There are 28 fields, and their order is the column order. "ErstDatum" is given as a
			// plain string rather than through nameof.
			var fields = new List<string>
			{
				nameof(IRequestToPay.LfdNr), nameof(IRequestToPay.AAlias), nameof(IRequestToPay.ABLZ),
				nameof(IRequestToPay.AKtoNr),
				nameof(IRequestToPay.ZAlias), nameof(IRequestToPayItemViewModel.ZName), nameof(IRequestToPay.ZBLZ),
				nameof(IRequestToPay.ZKtoNr), nameof(IRequestToPay.ZIBAN), nameof(IRequestToPay.WKZ),
				nameof(IRequestToPay.E2e_ref), nameof(IRequestToPay.Zweck1), nameof(IRequestToPay.Zweck2),
				nameof(IRequestToPay.Zweck3), nameof(IRequestToPay.Zweck4), nameof(IRequestToPay.Abldat),
				nameof(IRequestToPay.Zahldat), nameof(IRequestToPay.Belegname), nameof(IRequestToPay.Belegpath),
				nameof(IRequestToPay.Zahlart), nameof(IRequestToPay.Status), nameof(IRequestToPay.Betrag),
				nameof(IRequestToPay.JobNr), nameof(IRequestToPay.UpdateDatum), nameof(IRequestToPay.UpdateZeit),
				nameof(IRequestToPay.TurnoverNumber), nameof(IRequestToPay.OrderId), "ErstDatum"
			};
			// With the customer-id setting off, the ZAlias column is dropped entirely, leaving 27
			// columns.
			if (!refCustomerIdEnabled)
			{
				fields.Remove(nameof(IRequestToPay.ZAlias));
			}

			var alignRightFields = new List<string>
			{
				nameof(IRequestToPay.Betrag)
			};

			// The first field, LfdNr, becomes the only sorted column: index 0 and ascending. Every
			// other column gets -1 and None.
			var sortColumn = fields.First();

			foreach (var field in fields)
			{
				Columns.Add(new ColumnInfo
				{
					FieldName = field,
					Header = translationService.GetCaption("RTP", field),
					SortIndex = field == sortColumn ? 0 : -1,
					SortOrder = field == sortColumn ? DevExpress.Data.ColumnSortOrder.Ascending : ColumnSortOrder.None,
					ReadOnly = true,
					CellStyleKey = alignRightFields.Contains(field)
						? nameof(AmountDetailCellStyle)
						: field == nameof(IRequestToPay.Status)
							? nameof(ToolTipCellStyle)
							: null,
					PrintCellStyleKey = alignRightFields.Contains(field)
						? nameof(AmountDetailPrintCellStyle)
						: null,
					MaskType = new Func<string, MaskType>(columnName =>
					{
						// The date fields and Betrag get date and numeric mask types. Only Betrag,
						// Abldat and Zahldat also get a mask string; UpdateDatum and ErstDatum get
						// the date mask type with a null mask.
						switch (columnName)
						{
							case nameof(IRequestToPay.Abldat):
							case nameof(IRequestToPay.Zahldat):
							case nameof(IRequestToPay.UpdateDatum):
							case "ErstDatum":
								return MaskType.DateTime;
							case nameof(IRequestToPay.Betrag):
								return MaskType.Numeric;
							default:
								return MaskType.None;
						}
					}).Invoke(field),
					Mask = new Func<string, string>(columnName =>
					{
						switch (columnName)
						{
							case nameof(IRequestToPay.Betrag):
								return FormatStrings.AmountMask;
							case nameof(IRequestToPay.Abldat):
							case nameof(IRequestToPay.Zahldat):
								return FormatStrings.DateMask;
							default:
								return null;
						}
					}).Invoke(field),
					Converter = new Func<string, IValueConverter>(columnName =>
					{
						switch (columnName)
						{
							// Only the ZIBAN column gets a value converter, which formats the IBAN
							// for display.
							case nameof(IRequestToPay.ZIBAN):
								return new IbanToFormattedIban();
							default:
								return null;
						}
					}).Invoke(field),
					EditSettingsHorizontalAlignment = alignRightFields.Contains(field)
						? EditSettingsHorizontalAlignment.Right
						: EditSettingsHorizontalAlignment.Default,
					HorizontalHeaderContentAlignment = alignRightFields.Contains(field)
						? HorizontalAlignment.Right
						: HorizontalAlignment.Left,
					Width = new GridColumnWidth(50, GridColumnUnitType.Pixel),
					MinWidth = new Func<string, int>(columnName =>
					{
						// Every column starts 50 pixels wide; Status has a minimum width of 100
						// and the others 50.
						switch (columnName)
						{
							case nameof(IRequestToPay.Status):
								return 100;

							default:
								return 50;
						}
					}).Invoke(field),
					IsVisible = new Func<string, bool>(columnName =>
					{
						// Twelve fields are shown by default, or eleven when ZAlias has been
						// removed. The rest exist as hidden columns.
						switch (columnName)
						{
							case nameof(IRequestToPay.AAlias):
							case nameof(IRequestToPay.ZAlias):
							case nameof(IRequestToPay.Zweck1):
							case nameof(IRequestToPay.Abldat):
							case nameof(IRequestToPay.Status):
							case nameof(IRequestToPay.Betrag):
							case nameof(IRequestToPayItemViewModel.ZName):
							case nameof(IRequestToPay.ZIBAN):
							case nameof(IRequestToPay.WKZ):
							case nameof(IRequestToPay.E2e_ref):
							case nameof(IRequestToPay.Zahldat):
							case "ErstDatum":
								return true;
							default:
								return false;
						}
					}).Invoke(field),
				});
			}
		}

		protected override void Edit()
		{
			// Edit and double-click share this path and always open the editor in editable mode,
			// but only when exactly one row is selected.
			OpenRequestToPay(true);
		}

		protected override void OnRowDoubleClick()
		{
			OpenRequestToPay(true);
		}

		#endregion
	}

	#endregion
}
