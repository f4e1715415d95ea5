/*
 * View model for a docked window that matches manual account entries to one transaction as split
 * entries. Init wraps the transaction in an item view model and loads its existing split entries
 * when the user has permission. It then fills the account list and picks an account, and each
 * account selection runs LoadData to fetch that account's manual entries into ItemViewModels. The
 * create command re-keys the selected entries to the transaction, stores them and moves them into
 * the transaction's sub-items. RemainingBetragVZ shows the unmatched amount. Init must run before
 * the transaction-based properties are read, because transactionVolume stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.TransactionVolume
{
	[IoCRegistration(typeof(IManualAccountEntriesMatchingViewModel), IoCInstantiationType.PerRequest)]
	public class ManualAccountEntriesMatchingViewModel : DockingViewModel, IManualAccountEntriesMatchingViewModel, ILoadDataViewModel
	{
		private readonly ISplitEntryService splitEntryService;
		private readonly IApplicantAccountService applicantAccountService;
		/// <summary>
		/// Set only in Init; the pass-through properties below throw a NullReferenceException if
		/// read before Init.
		/// </summary>
		private ITransactionVolumeItemViewModel transactionVolume;
		private bool showLoadingPanel;
		private ObservableRangeCollection<IApplicantAccount> accounts;
		private ObservableRangeCollection<ISplitEntryItemViewModel> itemViewModels;
		private ObservableCollection<ISplitEntryItemViewModel> selectedItemViewModels;
		private ObservableCollection<IColumnInfo> columns;
		private IApplicantAccount selectedAccount;
		private ICommand createSplitEntriesCommand;

		/// <summary>
		/// Created on first access, so bindings always get the same instance; later loads change
		/// its contents with ReplaceRange instead of swapping the collection.
		/// </summary>
		public ObservableRangeCollection<IApplicantAccount> Accounts
		{
			get { return accounts ?? (accounts = new ObservableRangeCollection<IApplicantAccount>()); }
		}

		public ObservableRangeCollection<ISplitEntryItemViewModel> ItemViewModels
		{
			get { return itemViewModels ?? (itemViewModels = new ObservableRangeCollection<ISplitEntryItemViewModel>()); }
		}

		public ObservableCollection<ISplitEntryItemViewModel> SelectedItemViewModels
		{
			get { return selectedItemViewModels ?? (selectedItemViewModels = new ObservableCollection<ISplitEntryItemViewModel>()); }
		}

		public ObservableCollection<IColumnInfo> Columns
		{
			get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
		}

		public ICommand CreateSplitEntriesCommand
		{
			// The command can only run while at least one entry is selected, as checked by
			// CanExecuteCreateSplitEntries.
			get { return createSplitEntriesCommand ?? (createSplitEntriesCommand = new DelegateCommand(ExecuteCreateSplitEntries, CanExecuteCreateSplitEntries)); }
		}

		public string BuText
		{
			get { return transactionVolume.BuText; }
		}

		public DateTime? BuDat
		{
			get { return transactionVolume.BuDat; }
		}

		public string Info
		{
			get { return transactionVolume.Info; }
		}

		public string Kategorie
		{
			get { return transactionVolume.Kategorie; }
		}

		public string UKategorie
		{
			get { return transactionVolume.UKategorie; }
		}

		public bool CategorySeparatorVisible
		{
			// Uses a null-conditional access, so it returns false before Init instead of throwing.
			get { return !string.IsNullOrEmpty(transactionVolume?.UKategorie); }
		}

		public decimal? RemainingBetragVZ
		{
			get
			{
				// Enumerable.Sum over nullable decimals skips nulls and gives 0 for no sub-items,
				// so the result is null only when the transaction amount is null. Example: an
				// amount of 100.00 with sub-items of 30.00 and 20.50 leaves 49.50.
				decimal? betrag = transactionVolume.BetragVZ;
				decimal? sum = transactionVolume.SubItemViewModels.Sum(x => x.BetragVZ);
				return betrag.HasValue && sum.HasValue ? betrag.GetValueOrDefault() - sum.GetValueOrDefault() : null;
			}
		}

		public string WKZ
		{
			get { return transactionVolume.WKZ; }
		}

		public bool HasSplitEntriesPermission { get; protected set; }

		public IApplicantAccount SelectedAccount
		{
			get { return selectedAccount; }
			set
			{
				// Every assignment starts a reload through OnSelectedAccountChanged, even when the
				// same account is set again.
				selectedAccount = value;
				RaisePropertyChanged(() => SelectedAccount);
				OnSelectedAccountChanged();
			}
		}

		public bool ShowLoadingPanel
		{
			get { return showLoadingPanel; }
			set
			{
				showLoadingPanel = value;
				RaisePropertyChanged(() => ShowLoadingPanel);
			}
		}

		public ManualAccountEntriesMatchingViewModel(ISplitEntryService splitEntryService, IApplicantAccountService applicantAccountService) : base(Guid.NewGuid(), string.Empty, DevExpress.Xpf.LayoutControl.Dock.None, Orientation.Horizontal)
		{
			this.splitEntryService = splitEntryService;
			this.applicantAccountService = applicantAccountService;

			IAccessControlService accessControlService = IoC.Get<IAccessControlService>();
			IUser currentUser = IoC.Get<IUserService>().GetCurrentUser();

			// Permission is read once here and is not refreshed while the window stays open.
			HasSplitEntriesPermission = accessControlService.HasSplitEntryPermission(currentUser);

			InitializeColumns();
		}

		public void Init(ITransactionVolume transaction)
		{
			// Init must be called once per instance before the window is shown.
			DisplayName = string.Format(Captions.ManualAccountEntryMatch_TitleCaption, transaction.Alias);
			transactionVolume = IoC.Get<ITransactionVolumeItemViewModel>();
			transactionVolume.InitFromModel(transaction);

			// Without permission, existing split entries are not loaded and HasSubItems keeps the
			// value InitFromModel gave it.
			if (HasSplitEntriesPermission)
			{
				transactionVolume.SubItemViewModels.AddRange(splitEntryService.GetSplitEntriesForSpecificTransactionVolume<ISplitEntryItemViewModel>(transaction.lfdnr, transaction.Alias, transaction.BuDat, ConvertSubItemMethod));
				transactionVolume.HasSubItems = transactionVolume.SubItemViewModels.Any();
			}

			// Only accounts with the ManBu flag set can be chosen.
			Accounts.ReplaceRange(applicantAccountService.GetAll().Where(x => x.ManBu));

			// Prefers the account whose alias matches the transaction's alias and falls back to
			// the first account. If no account qualifies, the value is null and LoadData loads
			// nothing. This runs last because the setter starts loading at once.
			SelectedAccount = Accounts.FirstOrDefault(x => x.Alias == transactionVolume.Alias) ?? Accounts.FirstOrDefault();
		}

		protected void InitializeColumns()
		{
			Columns.Clear();

			ITranslationService translationService = IoC.Get<ITranslationService>();
			// Info is the first entry, so the grid starts sorted ascending by Info. The BetragVZ
			// column takes its caption from the key "Betrag".
			string[] properties = { "Info", "Kategorie", "UKategorie", "BetragVZ", "WKZ" };
			string firstProperty = properties.First();

			properties.ForEach(x => Columns.Add(new ColumnInfo
			{
				FieldName = x,
				Header = translationService.GetCaption("Spl", (x == "BetragVZ") ? "Betrag" : x),
				SortIndex = x == firstProperty ? 0 : -1,
				SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
				ReadOnly = x == "WKZ",
				EditSettingsHorizontalAlignment = x == "BetragVZ" || x == "WKZ" ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Default,
				MaskType = x == "BetragVZ" ? MaskType.Numeric : MaskType.None,
				Mask = x == "BetragVZ" ? FormatStrings.AmountMask : null,
				MinWidth = x == "BetragVZ" ? 80 : 50,
				Width = x == "BetragVZ" || x == "WKZ" ? new GridColumnWidth(80) : new GridColumnWidth(1, GridColumnUnitType.Star),
				TextWrapping = TextWrapping.NoWrap,
				CellStyleKey = x == "BetragVZ" ? "AmountCellStyle" : null,
				DisplayFormat = x == "BuDat" ? FormatStrings.DateMask : null,
				MaxLength = x == "Info" ? 35 : null,
			}));
		}

		private void ExecuteCreateSplitEntries()
		{
			List<ISplitEntryItemViewModel> markedForRemove = new List<ISplitEntryItemViewModel>();

			// Compares the remaining amount with the total of the selection. Example: with 49.50
			// remaining and selected entries of 40.00 and 9.50 the difference is 0 and no prompt
			// appears. Any other difference asks the user, and the default answer No cancels.
			decimal? betrag = RemainingBetragVZ - SelectedItemViewModels.Sum(x => x.BetragVZ);
			if (betrag != 0m)
			{
				string msg = string.Format(Captions.ManualAccountEntryMatch_CreateAmountMismatch, betrag.Value.ToString(FormatStrings.AmountMask), WKZ);
				if (IoC.Get<IMainWindowViewModel>().ShowMessageBox(msg, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
				{
					return;
				}
			}

			// Numbering continues after the highest existing split number. Existing numbers 1 and
			// 3 make the new entries 4, 5 and so on; with none, numbering starts at 1.
			int splLfdnr = transactionVolume.SubItemViewModels.Any(x => x.SplLfdnr != null) ? transactionVolume.SubItemViewModels.Where(x => x.SplLfdnr != null).Max(x => x.SplLfdnr.Value) : 0;
			// create split entry
			foreach (ISplitEntryItemViewModel selectedItem in SelectedItemViewModels)
			{
				// The clone is taken before the key fields below change, so it still holds the
				// entry's original values when it is passed to Delete after Update.
				ISplitEntry clonedModel = (ISplitEntry)selectedItem.DataStore.Model.Clone();
				selectedItem.SplLfdnr = ++splLfdnr;
				selectedItem.BuDat = transactionVolume.BuDat;
				selectedItem.lfdnr = transactionVolume.lfdnr;
				selectedItem.Alias = transactionVolume.Alias;

				// When Update or Delete fails, the loop stops. Entries handled earlier stay moved,
				// but the failing entry keeps its changed keys in memory and remains in the list.
				if (!splitEntryService.Update(selectedItem.DataStore.Model) || !splitEntryService.Delete(clonedModel))
				{
					IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
					break;
				}
				markedForRemove.Add(selectedItem);
			}
			// remove list items after split entry is created
			foreach (ISplitEntryItemViewModel selectedItem in markedForRemove)
			{
				SelectedItemViewModels.Remove(selectedItem);
				ItemViewModels.Remove(selectedItem);
				transactionVolume.SubItemViewModels.Add(selectedItem);
			}

			transactionVolume.HasSubItems = transactionVolume.SubItemViewModels.Any();

			// The remaining amount depends on the sub-items just added, so the binding is told to
			// re-read it.
			RaisePropertyChanged(() => RemainingBetragVZ);
		}

		private bool CanExecuteCreateSplitEntries()
		{
			return SelectedItemViewModels.Any();
		}

		public override bool ConfirmClose()
		{
			// A nonzero remaining amount asks whether to close anyway; the default is Yes, and
			// answering No keeps the window open.
			if (RemainingBetragVZ != 0m)
			{
				string msg = string.Format(Captions.ManualAccountEntryMatch_CloseAmountMismatch, RemainingBetragVZ.Value.ToString(FormatStrings.AmountMask), WKZ);
				if (IoC.Get<IMainWindowViewModel>().ShowMessageBox(msg, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
				{
					return false;
				}
			}

			return true;
		}

		protected override void ExecuteCancelCommand()
		{
			Close();
		}

		/// <summary>
		/// Runs from the SelectedAccount setter, which cannot await, so the load continues after
		/// the setter returns.
		/// </summary>
		private async void OnSelectedAccountChanged()
		{
			await LoadData();
		}

		public async System.Threading.Tasks.Task LoadData()
		{
			// The load work is handed to ILoadDataHelper as a delegate that receives the
			// cancellation token source also used by AbortLoading.
			await ILoadDataHelper.LoadData(this, new Func<CancellationTokenSource, System.Threading.Tasks.Task>(async (tks) =>
			{
				if (SelectedAccount != null)
				{
					List<ISplitEntryItemViewModel> tempItems = new List<ISplitEntryItemViewModel>();

					// Entries are fetched and wrapped on a worker thread into a local list, and
					// ItemViewModels is replaced only after the await. The bound collection
					// therefore changes in one step.
					await System.Threading.Tasks.Task.Run(() =>
					{
						IEnumerable<ISplitEntry> entries = splitEntryService.GetManualAccountEntries(SelectedAccount.Alias, tks.Token);
						foreach (var entry in entries)
						{
							ISplitEntryItemViewModel itemViewModel = IoC.Get<ISplitEntryItemViewModel>();
							itemViewModel.InitFromModel(entry);
							tempItems.Add(itemViewModel);
							
							// Cancellation is checked after each entry. It throws out of the task,
							// so the ReplaceRange below is skipped and the previous items stay in
							// place.
							tks.Token.ThrowIfCancellationRequested();
						}

					}, tks.Token);

					ItemViewModels.ReplaceRange(tempItems);
				}
			}));
		}

		public async System.Threading.Tasks.Task AbortLoading()
		{
			await ILoadDataHelper.AbortLoading(this);
		}

		/// <summary>
		/// Converter passed to the split entry service in Init; it turns each stored split entry
		/// into a view model.
		/// </summary>
		protected ISplitEntryItemViewModel ConvertSubItemMethod(ISplitEntry model)
		{
			ISplitEntryItemViewModel viewModel = IoC.Get<ISplitEntryItemViewModel>();
			viewModel.InitFromModel(model);
			return viewModel;
		}
	}
}
