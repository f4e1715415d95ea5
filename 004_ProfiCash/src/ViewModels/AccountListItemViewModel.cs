/*
 * Backs the account editing dialog, with each edit, list, checkbox and button member mirroring a
 * control of backend dialog 114 and identified by its Id. Changes to the bound members are
 * forwarded to the backend through CallBackend as dlg_char, dlg_button or focus calls, and the
 * backend asks for sub-dialogs through CustomCallback. The static ShowAccountListItemDialog and
 * DeleteAccountListItem create an instance, call InitFromModel with "114\t" plus the alias, wire
 * the caller's PropertyChanged callback, and then show the dialog or delete. Saving presses the
 * SPEI button, then stores the Tipanet address, then may change the VA start balance through the
 * balance service in the background.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
	/// <summary>
	/// Registered under IAccountListItemViewModel as transient; the static entry points below also
	/// construct instances directly with new.
	/// </summary>
	[IoCRegistration(typeof(IAccountListItemViewModel), IoCInstantiationType.Transient)]
	public class AccountListItemViewModel : BackendViewModel, IAccountListItemViewModel, ILoadDataViewModel
	{
		/// <summary>
		/// Dialog number passed to every CallBackend call and prefixed to the init string, e.g.
		/// alias "ABC" gives "114\tABC".
		/// </summary>
		private const int DLG = 114;


		#region ILoadDataViewModel

		/// <summary>
		/// Loads nothing itself; the yield only satisfies the async interface member.
		/// </summary>
		public virtual async Task LoadData()
		{
			await Task.Yield();
		}

		public virtual async Task AbortLoading()
		{
			await ILoadDataHelper.AbortLoading(this);
		}

		#endregion

		/// <summary>
		/// Overwritten with the current alias field by ExecuteOkCommand once the backend reports a
		/// successful save (return value above 1).
		/// </summary>
		private string alias = string.Empty;
		/// <summary>
		/// Keeps the alias passed to ShowAccountListItemDialog and is not changed afterwards in
		/// this class.
		/// </summary>
		private string org_alias = string.Empty;
		/// <summary>
		/// Each member's Id is the control number sent to the backend, e.g. the SPEI Id 1 is
		/// pressed by ExecuteOkCommand and the LOE Id 64 by DoDelete.
		/// </summary>
		public CaptionMember DLG_114_PUSHBUTTON_SPEI { get; } = new CaptionMember() { Id = 1, Default = string.Empty };
		public StringMember DLG_114_TEXT_1 { get; } = new StringMember() { Id = 4 };
		public StringMember DLG_114_LISTEDIT_FKO_ALIAS { get; } = new StringMember() { Id = 5 };
		public StringMember DLG_114_TEXT_33 { get; } = new StringMember() { Id = 6 };
		public SListMember DLG_114_LISTBUTTON_KTOART { get; } = new SListMember() { Id = 7 };
		public StringMember DLG_114_TEXT_69 { get; } = new StringMember() { Id = 8 };
		public EditSListMember DLG_114_LISTEDIT_FKO_KAT { get; } = new EditSListMember() { Id = 9 };
		public CheckbuttonMember DLG_114_CHECKBOX_MANBU { get; } = new CheckbuttonMember() { Id = 10 };
		public CheckbuttonMember DLG_114_CHECKBOX_OHNE_ZV { get; } = new CheckbuttonMember() { Id = 11 };
		public CheckbuttonMember DLG_114_CHECKBOX_OHNE_AZV { get; } = new CheckbuttonMember() { Id = 12 };
		public StringMember DLG_114_TEXT_12 { get; } = new StringMember() { Id = 14 };
		public StringMember DLG_114_EDIT_FKO_INHABER { get; } = new StringMember() { Id = 15 };
		public StringMember DLG_114_TEXT_51 { get; } = new StringMember() { Id = 16 };
		public StringMember DLG_114_EDIT_FKO_ZUSATZ { get; } = new StringMember() { Id = 17 };
		public StringMember DLG_114_TEXT_54 { get; } = new StringMember() { Id = 18 };
		public StringMember DLG_114_EDIT_FKO_ADR2 { get; } = new StringMember() { Id = 19 };
		public StringMember DLG_114_TEXT_55 { get; } = new StringMember() { Id = 20 };
		public StringMember DLG_114_EDIT_FKO_ADR3 { get; } = new StringMember() { Id = 21 };
		public StringMember DLG_114_TEXT_4 { get; } = new StringMember() { Id = 23 };
		public StringMember DLG_114_EDIT_FKO_KTONR { get; } = new StringMember() { Id = 24 };
		public StringMember DLG_114_TEXT_3 { get; } = new StringMember() { Id = 25 };
		public StringMember DLG_114_EDIT_FKO_BLZ { get; } = new StringMember() { Id = 26 };
		public CaptionMember DLG_114_PUSHBUTTON_MEHR { get; } = new CaptionMember() { Id = 27, Default = string.Empty };
		public StringMember DLG_114_EDIT_FKO_WKZ { get; } = new StringMember() { Id = 28 };
		public StringMember DLG_114_TEXT_2 { get; } = new StringMember() { Id = 29 };
		public StringMember DLG_114_EDIT_FKO_NR { get; } = new StringMember() { Id = 30 };
		public StringMember DLG_114_TEXT_Bankname { get; } = new StringMember() { Id = 31 };
		public StringMember DLG_114_EDIT_FKO_BNKNAME { get; } = new StringMember() { Id = 32 };
		public CaptionMember DLG_114_PUSHBUTTON_BNKORT { get; } = new CaptionMember() { Id = 33, Default = string.Empty };
		public StringMember DLG_114_EDIT_FKO_BNKORT { get; } = new StringMember() { Id = 34 };
		public StringMember DLG_114_TEXT_60 { get; } = new StringMember() { Id = 35 };
		public StringMember DLG_114_EDIT_FKO_IBAN { get; } = new StringMember() { Id = 36 };
		public StringMember DLG_114_TEXT_61 { get; } = new StringMember() { Id = 37 };
		public StringMember DLG_114_EDIT_FKO_BIC { get; } = new StringMember() { Id = 38 };
		public CheckbuttonMember DLG_114_CHECKBOX_SEPA_EINZEL { get; } = new CheckbuttonMember() { Id = 39 };
		public CheckbuttonMember DLG_114_CHECKBOX_CAMT { get; } = new CheckbuttonMember() { Id = 40 };
		public StringMember DLG_114_TEXT_21 { get; } = new StringMember() { Id = 41 };
		public StringMember DLG_114_EDIT_FKO_FIBU { get; } = new StringMember() { Id = 42 };
		public StringMember DLG_114_TEXT_HBCI_KUERZEL { get; } = new StringMember() { Id = 44 };
		public SListMember DLG_114_LISTBUTTON_HBCI_KUERZEL { get; } = new SListMember() { Id = 45 };
		public CaptionMember DLG_114_PUSHBUTTON_HBCI { get; } = new CaptionMember() { Id = 46, Default = string.Empty };
		public StringMember DLG_114_TEXT_47 { get; } = new StringMember() { Id = 47 };
		public SListMember DLG_114_LISTBUTTON_BPD_KUERZEL { get; } = new SListMember() { Id = 48 };
		public CaptionMember DLG_114_PUSHBUTTON_BPD { get; } = new CaptionMember() { Id = 49, Default = string.Empty };
		public StringMember DLG_114_TEXT_79 { get; } = new StringMember() { Id = 51 };
		public SListMember DLG_114_LISTBUTTON_FRMNR { get; } = new SListMember() { Id = 52 };
		public CaptionMember DLG_114_PUSHBUTTON_AMS_DATEN { get; } = new CaptionMember() { Id = 53, Default = string.Empty };
		public StringMember DLG_114_TEXT_83 { get; } = new StringMember() { Id = 54 };
		public StringMember DLG_114_EDIT_KNDNR_AZV { get; } = new StringMember() { Id = 55 };
		public CaptionMember DLG_114_PUSHBUTTON_TIPANET { get; } = new CaptionMember() { Id = 56, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_TOP { get; } = new CaptionMember() { Id = 57, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_PREV { get; } = new CaptionMember() { Id = 58, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_NEXT { get; } = new CaptionMember() { Id = 59, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_BOT { get; } = new CaptionMember() { Id = 60, Default = string.Empty };
		public SListMember DLG_114_PUSHBUTTON_LISTE { get; } = new SListMember() { Id = 61 };
		public CaptionMember DLG_114_PUSHBUTTON_DATEN { get; } = new CaptionMember() { Id = 62, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_SALDO { get; } = new CaptionMember() { Id = 63, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_LOE { get; } = new CaptionMember() { Id = 64, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_CLR { get; } = new CaptionMember() { Id = 65, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_ID { get; } = new CaptionMember() { Id = 66, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_SUCHEN { get; } = new CaptionMember() { Id = 67, Default = string.Empty };
		public CaptionMember DLG_114_PUSHBUTTON_CMM { get; } = new CaptionMember() { Id = 68, Default = string.Empty };
		/// <summary>
		/// Id 2 is pressed by both ExecuteCancelCommand and ConfirmClose; it is the only caption
		/// here with a non-empty default.
		/// </summary>
		public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2, Default = Captions.Quit };
		public CaptionMember DLG_114_GROUPBOX_56 { get; } = new CaptionMember() { Id = 3, Default = string.Empty };
		public CaptionMember DLG_114_GROUPBOX_71 { get; } = new CaptionMember() { Id = 13, Default = string.Empty };
		public CaptionMember DLG_114_GROUPBOX_57 { get; } = new CaptionMember() { Id = 22, Default = string.Empty };
		public CaptionMember DLG_114_GROUPBOX_58 { get; } = new CaptionMember() { Id = 43, Default = string.Empty };
		public CaptionMember DLG_114_GROUPBOX_80 { get; } = new CaptionMember() { Id = 50, Default = string.Empty };
		public CaptionMember DLG_114_GROUPBOX_AZV { get; } = new CaptionMember() { Id = 69, Default = string.Empty };

		/// <summary>
		/// IP_ZUL (Id 70) is reported as a button press on any property change; VOP is preset from
		/// user settings only when creating a new account.
		/// </summary>
		public CheckbuttonMember DLG_114_CHECKBOX_IP_ZUL { get; } = new CheckbuttonMember() { Id = 70 };
		public CheckbuttonMember DLG_114_CHECKBOX_SIP_EXC { get; } = new CheckbuttonMember() { Id = 71 };
		public CheckbuttonMember DLG_114_CHECKBOX_VOP { get; } = new CheckbuttonMember() { Id = 72 };

		/// <summary>
		/// editMode decides in InitFromModel whether VA balances are loaded or new-account defaults
		/// are applied.
		/// </summary>
		public AccountListItemViewModel(string displayName, bool editMode)
			: base(displayName)
		{
			this.balanceService = IoC.Get<IBalanceService>();
			IsEditMode = editMode;
		}

		/// <summary>
		/// Order matters: base init, register the custom callback so backend requests for
		/// sub-dialogs can be handled, pass t to the backend, and only then attach the change
		/// handlers. The alias field is not wired here; the static entry points attach or detach
		/// it.
		/// </summary>
		public override void InitFromModel(string t = "")
		{
			base.InitFromModel("");
			RegisterCustomCallback(CustomCallback);
			// t carries the dialog number and alias, e.g. "114\tABC" in edit mode or "114\t" for a
			// new account; the action itself does nothing.
			CallBackend(DLG, (db, win) => { }, t, false);
			// register events
			DLG_114_EDIT_FKO_KTONR.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_BLZ.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_IBAN.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_BIC.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_BNKNAME.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_BNKORT.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_EDIT_FKO_WKZ.PropertyChanged += DLG_114_Field_PropertyChanged;
			DLG_114_LISTBUTTON_KTOART.PropertyChanged += DLG_114_List_PropertyChanged;
			DLG_114_LISTEDIT_FKO_KAT.PropertyChanged += DLG_114_LISTEDIT_FKO_KAT_PropertyChanged;
			// Both the owner field and the Tipanet name feed the same handler, so an empty Tipanet
			// name is filled from the owner whenever either changes.
			DLG_114_EDIT_FKO_INHABER.PropertyChanged += FKO_INHABER_vs_TipanetAdresse_Name_PropertyChanged;
			this.TipanetAdresse.PropertyChanged += FKO_INHABER_vs_TipanetAdresse_Name_PropertyChanged;

			DLG_114_CHECKBOX_CAMT.PropertyChanged += DLG_114_CHECKBOX_CAMT_PropertyChanged;
			DLG_114_CHECKBOX_IP_ZUL.PropertyChanged += DLG_114_CHECKBOX_IP_ZUL_PropertyChanged;

			// Edit mode reads the VA balances for the alias; new mode applies defaults. Since the
			// CAMT handler is already attached, checking CAMT here can send button 40 to the
			// backend.
			if (IsEditMode)
			{
				FillVaBalanceFields();
			}
			else
			{
				var setService = IoC.Get<ISettingsService>();
				var settings = setService.GetSettingsCurrentUser();
				DLG_114_CHECKBOX_VOP.Checked = settings.IsVopEnabled();
				DLG_114_CHECKBOX_CAMT.Checked = true;
			}

			// Assigned to the backing field, so no change notification is raised; true only in
			// edit mode when a last VA balance was found.
			balanceVaGroupVisible = IsEditMode && initialBalanceVa != null;
		}

		/// <summary>
		/// Refills the date list with the dates of all "V" balances of the alias, then takes the
		/// last VA balance up to now as the baseline.
		/// </summary>
		private void FillVaBalanceFields()
		{
			// Fill VA date list
			BalanceVaDateList.Clear();
			var balances = balanceService.GetBalancesByAliasAndType(DLG_114_LISTEDIT_FKO_ALIAS.Value, "V");
			balances.Apply(x => BalanceVaDateList.Add(x.Datum));

			// get last VA balance
			initialBalanceVa = balanceService.GetLastBalanceVaByDateAndAlias(DLG_114_LISTEDIT_FKO_ALIAS.Value, DateTime.Now);
			if (initialBalanceVa != null)
			{
				// Sets the backing field and raises the notification by hand so the BalanceVaDate
				// setter, which would call ReadBalanceVa again, is bypassed.
				balanceVaDate = initialBalanceVa.Datum;
				RaisePropertyChanged("BalanceVaDate");
				BalanceVaStart = initialBalanceVa.StartSldAsDecimal;
			}
		}

		/// <summary>
		/// "Value" comes from the owner member and "Name" from TipanetAdresse; the name is only
		/// filled in while it is empty, so a name typed by the user is kept.
		/// </summary>
		private void FKO_INHABER_vs_TipanetAdresse_Name_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Value" || e.PropertyName == "Name")
			{
				if (string.IsNullOrEmpty(TipanetAdresse.Name))
				{
					TipanetAdresse.Name = DLG_114_EDIT_FKO_INHABER.Value;
				}
			}
		}
		#region PropertyChanged
		// Nach Änderung den Wert ans Backend melden
		private void DLG_114_Field_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The cast assumes the handler is attached only to StringMember fields; any other
			// sender would throw here.
			var dataField = (StringMember)sender;
			if (e.PropertyName == "Value")
			{
				dlg_char(dataField.Id);
			}
		}

		private void DLG_114_List_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var dataField = (SListMember)sender;
			// Lists report both a changed Value and a changed SelectedItem to the backend under
			// the list's Id.
			if (e.PropertyName == "Value" || e.PropertyName == "SelectedItem")
			{
				dlg_char(dataField.Id);
			}
		}

		private void DLG_114_LISTEDIT_FKO_KAT_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The category list reports only selection changes, not typed values.
			if (e.PropertyName == "SelectedItem")
			{
				dlg_char(DLG_114_LISTEDIT_FKO_KAT.Id);
			}
		}

		private void DLG_114_CHECKBOX_CAMT_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a checked state is reported as button 40; unchecking sends nothing, while any
			// other property change while checked sends it again.
			if (DLG_114_CHECKBOX_CAMT.Checked)
			{
				CallBackend(DLG, (db, win) =>
				{
					db.dlg_button(win, 40);
				});
			}
		}

		private void DLG_114_CHECKBOX_IP_ZUL_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reported for every property change, regardless of the checked state.
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, 70);
			});
		}

		/// <summary>
		/// Sends the control Id of the changed field so the backend can read and check its value.
		/// </summary>
		private void dlg_char(int id)
		{
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_char(win, id);
			});
		}
		#endregion PropertyChanged

		#region Events
		public ICommand FocusEventKtonrCommand
		{
			get
			{
				// A new command is created on every get; the bool in NewValue chooses focus-on
				// (true) or focus-off (false) for the account number field.
				return new DelegateCommand<DependencyPropertyChangedEventArgs>((DependencyPropertyChangedEventArgs e) =>
				{
					DLG_114_FOCUS((bool)e.NewValue, DLG_114_EDIT_FKO_KTONR.Id);
				});
			}
		}

		public ICommand FocusEventBlzCommand
		{
			get
			{
				return new DelegateCommand<DependencyPropertyChangedEventArgs>((DependencyPropertyChangedEventArgs e) =>
				{
					DLG_114_FOCUS((bool)e.NewValue, DLG_114_EDIT_FKO_BLZ.Id);
				});
			}
		}

		public ICommand FocusEventIbanCommand
		{
			get
			{
				return new DelegateCommand<DependencyPropertyChangedEventArgs>((DependencyPropertyChangedEventArgs e) =>
				{
					DLG_114_FOCUS((bool)e.NewValue, DLG_114_EDIT_FKO_IBAN.Id);
				});
			}
		}

		public ICommand FocusEventBicCommand
		{
			get
			{
				return new DelegateCommand<DependencyPropertyChangedEventArgs>((DependencyPropertyChangedEventArgs e) =>
				{
					DLG_114_FOCUS((bool)e.NewValue, DLG_114_EDIT_FKO_BIC.Id);
				});
			}
		}

		/// <summary>
		/// The backend's return value is stored in a local and then ignored.
		/// </summary>
		private void DLG_114_FOCUS(bool isFocusOn, int id)
		{
			CallBackend(DLG, (db, win) =>
			{
				int result = isFocusOn ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id);
			});
		}

		/// <summary>
		/// The backend requests sub-dialogs by subject; unknown subjects are ignored and the reply
		/// is "0:" in every case.
		/// </summary>
		private string CustomCallback(string subject, string data)
		{
			switch (subject)
			{
				case "open_dlg_139":
					AccountListIdViewModel.ShowAccountListIdDialog(data);
					break;
				case "open_dlg_169":
					// The returned view model is kept because DoTipanetAdresse later reads and
					// saves the address through it.
					TipanetAdresseViewModel = AccountListTipanetViewModel.AccountListTipanetViewModelDialog(data);
					break;
				case "open_dlg_252":
					CashManagementParameterViewModel.ShowCashManagementDialog(data);
					break;
				case "open_dlg_318":
					DataReportingViewModel.ShowDataReportingDialog(data);
					break;
			}
			return "0:";
		}

		/// <summary>
		/// Presses the SALDO button; reached through BalanceToZeroCommand.
		/// </summary>
		private void SALDO()
		{
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, DLG_114_PUSHBUTTON_SALDO.Id);
			});
		}

		/// <summary>
		/// async void, so callers cannot await it. If other docking views besides the account list
		/// are open, the user must confirm closing them; answering No returns before the ID button
		/// reaches the backend.
		/// </summary>
		private async void editAccountId()
		{
			var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
			List<IDockingViewModel> dockingViewList = mainWindowViewModel.GetNonDefaultDockingViewModels(typeof(IAccountListViewModel)).ToList();
			if (dockingViewList.Count > 0)
			{
				if (mainWindowViewModel.ShowMessageBox("Um das Konto zu ändern, müssen alle offenen Ansichten geschlossen werden.\n\nMöchten Sie fortfahren?", Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
				{
					// close any docking view except account list item view
					await mainWindowViewModel.CloseAllDockingViews(typeof(IAccountListViewModel));
				}
				else
				{
					return;
				}
			}
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, DLG_114_PUSHBUTTON_ID.Id);
			});
		}


		private void showDataReporting()
		{
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, DLG_114_PUSHBUTTON_AMS_DATEN.Id);
			});
		}

		private void showCashManagement()
		{
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, DLG_114_PUSHBUTTON_CMM.Id);
			});
		}
		#endregion Events

		#region DialogViewModel.Base
		/// <summary>
		/// A backend return above 1 counts as saved, e.g. 2 updates alias and saves the Tipanet
		/// address, and a failed address save lowers ret to 1. The VA balance is changed only when
		/// a date, a start value and a baseline exist and the start differs, e.g. baseline 100.00
		/// edited to 120.00.
		/// </summary>
		protected override void ExecuteOkCommand()
		{
			int ret = 0;

			CallBackend(DLG, (db, win) =>
			{
				ret = db.dlg_button(win, DLG_114_PUSHBUTTON_SPEI.Id);
			});

			if (ret > 1)
			{
				alias = DLG_114_LISTEDIT_FKO_ALIAS.Value;
				if (!DoTipanetAdresse(true))
				{
					ret = 1;
				}
			}

			if (ret > 1 && BalanceVaDate.HasValue && BalanceVaStart.HasValue && initialBalanceVa != null && initialBalanceVa.StartSldAsDecimal != BalanceVaStart.Value)
			{
				// Not awaited; result is assigned before the balance change has finished.
				ChangeVaBalanceAsync();
			}

			result = ret;
		}

		/// <summary>
		/// Skipped once the view model is destroyed; the change runs on a thread pool task under
		/// the loading helper's cancellation token, with status messages before and after.
		/// </summary>
		protected virtual async void ChangeVaBalanceAsync()
		{
			if (IsDestroyed)
			{
				return;
			}

			await ILoadDataHelper.LoadData(this, async (tks) =>
			{
				await Task.Run(() =>
				{
					StatusHelper.Show(Captions.AccountListItem_Status_SavingVaBalance);

					balanceService.ChangeVaBalance(DLG_114_LISTEDIT_FKO_ALIAS.Value, BalanceVaDate.Value, BalanceVaStart.Value);

					StatusHelper.Show(Captions.AccountListItem_Status_VaBalanceDone);
				}, tks.Token);
			});
		}

		/// <summary>
		/// Closes only when the backend accepts the cancel button with a nonzero return; result is
		/// set to 0 either way.
		/// </summary>
		protected override void ExecuteCancelCommand()
		{
			CallBackend(DLG, (db, win) =>
			{
				if (db.dlg_button(win, DLG_CANCEL.Id) != 0)
				{
					Close();
				}
			});
			result = 0;
		}
		#endregion

		/// <summary>
		/// Value returned by the static entry points, written by ExecuteOkCommand,
		/// ExecuteCancelCommand and DoDelete.
		/// </summary>
		private int result;

		/// <summary>
		/// An empty or null alias opens a new account, anything else edits it. After ShowDialog
		/// returns, the ref alias receives the current alias field, which may differ from the input
		/// if it was changed.
		/// </summary>
		public static int ShowAccountListItemDialog(ref string alias, PropertyChangedEventHandler callback)
		{
			var windowName = "Auftraggeberkonto";
			var isEditMode = !string.IsNullOrEmpty(alias);

			AccountListItemViewModel VM = new AccountListItemViewModel(windowName, isEditMode);
			if (isEditMode)
			{
				VM.InitFromModel(DLG.ToString() + "\t" + alias);
				// In edit mode the alias field stays unreported; the Tipanet address is then read
				// from the backend into TipanetAdresse.
				VM.DLG_114_LISTEDIT_FKO_ALIAS.PropertyChanged -= VM.DLG_114_Field_PropertyChanged; // deactivated schon bei Aufruf InitFromModel()
				VM.DoTipanetAdresse(false);
			}
			else
			{
				VM.InitFromModel(DLG.ToString() + "\t");
				// In new mode alias changes are reported so the backend can check the alias as it
				// is entered.
				VM.DLG_114_LISTEDIT_FKO_ALIAS.PropertyChanged += VM.DLG_114_Field_PropertyChanged; // sonst von Backend die Alias Prüfung abgebrochen wird
			}

			VM.alias = alias;
			VM.org_alias = alias;
			VM.callback = callback;
			VM.PropertyChanged += callback;

			INavigationService svcNavigation = IoC.Get<INavigationService>();
			svcNavigation.ShowDialog(windowName, VM);
			alias = VM.DLG_114_LISTEDIT_FKO_ALIAS.Value;
			return VM.result;
		}

		/// <summary>
		/// Deletes without showing a window: an empty alias returns false with no backend call;
		/// otherwise the instance is initialized in edit mode, LOE is pressed, and the cancel
		/// command closes the backend dialog.
		/// </summary>
		public static bool DeleteAccountListItem(ref string alias, PropertyChangedEventHandler callback)
		{
			if (string.IsNullOrEmpty(alias))
			{
				return false;
			}

			AccountListItemViewModel VM = new AccountListItemViewModel("", true);

			VM.InitFromModel(DLG.ToString() + "\t" + alias);
			VM.DLG_114_LISTEDIT_FKO_ALIAS.PropertyChanged -= VM.DLG_114_Field_PropertyChanged; // deactivated schon bei Aufruf InitFromModel()
			VM.callback = callback;
			VM.PropertyChanged += callback;

			bool isDeleted = VM.DoDelete();
			VM.ExecuteCancelCommand();
			return isDeleted;
		}

		private bool DoDelete()
		{
			int ret = 0;

			CallBackend(DLG, (db, win) =>
			{
				ret = db.dlg_button(win, DLG_114_PUSHBUTTON_LOE.Id);
			});

			result = ret;
			// Only a backend return of exactly 2 counts as deleted; the raw value is still kept in
			// result.
			return ret == 2;
		}

		/// <summary>
		/// Detaches the caller's handler added in the static entry points.
		/// </summary>
		public override void OnClosed()
		{
			PropertyChanged -= callback;
		}

		/// <summary>
		/// The backend decides through the cancel button whether the window may close; a return of
		/// 0 or below keeps it open.
		/// </summary>
		public override bool ConfirmClose()
		{
			bool close = true;
			CallBackend(DLG, (db, win) =>
			{
				close = (db.dlg_button(win, DLG_CANCEL.Id) > 0);
			});
			return close;
		}

		#region RelayCommands
		public ICommand BalanceToZeroCommand
		{
			get
			{
				// A new command is created on every get and can always execute.
				return new DelegateCommand(new Action(balanceToZero), () => { return true; });
			}
		}

		private void balanceToZero()
		{
			SALDO();
		}
		#endregion RelayCommands

		/// <summary>
		/// Caller-supplied handler attached to PropertyChanged in the static entry points and
		/// removed again in OnClosed.
		/// </summary>
		PropertyChangedEventHandler callback;

		#region Tipanet


		/// <summary>
		/// Set by CustomCallback on "open_dlg_169"; DoTipanetAdresse dereferences it after pressing
		/// the TIPANET button.
		/// </summary>
		public AccountListTipanetViewModel TipanetAdresseViewModel { get; set; }

		private AccountListTipanetViewModel.TipanetAdresse tipanetAdresse = new AccountListTipanetViewModel.TipanetAdresse();
		public AccountListTipanetViewModel.TipanetAdresse TipanetAdresse
		{
			get { return tipanetAdresse; }
			set { Set(ref tipanetAdresse, value); }
		}

		/// <summary>
		/// With doTipanetAdresseSave set, nothing is done unless the address was changed; otherwise
		/// the TIPANET button is pressed, an empty name is filled from the owner, and the Speichern
		/// result is returned. Without it, the button is pressed and the address is read into
		/// TipanetAdresse via Lesen, always returning true.
		/// </summary>
		private bool DoTipanetAdresse(bool doTipanetAdresseSave)
		{
			if (tipanetAdresse == null)
				tipanetAdresse = new AccountListTipanetViewModel.TipanetAdresse();

			if (doTipanetAdresseSave)
			{
				if (tipanetAdresse.Changed)
				{
					CallBackend(DLG, (db, win) =>
					{
						db.dlg_button(win, DLG_114_PUSHBUTTON_TIPANET.Id);
					});

					if (string.IsNullOrEmpty(TipanetAdresse.Name))
						TipanetAdresse.Name = DLG_114_EDIT_FKO_INHABER.Value;

					return TipanetAdresseViewModel.Speichern(TipanetAdresse);
				}
				return true;
			}
			CallBackend(DLG, (db, win) =>
			{
				db.dlg_button(win, DLG_114_PUSHBUTTON_TIPANET.Id);
			});
			TipanetAdresseViewModel.Lesen(TipanetAdresse);
			return true;
		}

		#endregion


		private bool showLoadingPanel;
		public bool ShowLoadingPanel
		{
			get
			{
				return showLoadingPanel;
			}
			set
			{
				Set(ref showLoadingPanel, value);
			}
		}

		private bool balanceVaGroupVisible;
		public bool BalanceVaGroupVisible
		{
			get
			{
				return balanceVaGroupVisible;
			}
			set
			{
				Set(ref balanceVaGroupVisible, value);
			}
		}

		private DateTime? balanceVaDate;
		/// <summary>
		/// Choosing another date reloads the baseline and start value for that date through
		/// ReadBalanceVa.
		/// </summary>
		public DateTime? BalanceVaDate
		{
			get
			{
				return balanceVaDate;
			}
			set
			{
				Set(ref balanceVaDate, value);
				ReadBalanceVa(balanceVaDate);
			}
		}

		/// <summary>
		/// Public backing field of BalanceVaDateList, created on first access of the property.
		/// </summary>
		public ObservableCollection<DateTime> balanceVaDateList;

		/// <summary>
		/// Replaces the baseline used by ExecuteOkCommand. A null date or a date with no VA balance
		/// clears BalanceVaStart, which also prevents a balance change on save.
		/// </summary>
		private void ReadBalanceVa(DateTime? dateTime)
		{
			if (dateTime != null)
			{
				initialBalanceVa = balanceService.GetBalanceVaByDateAndAlias(DLG_114_LISTEDIT_FKO_ALIAS.Value, dateTime.Value);
				if (initialBalanceVa != null)
				{
					BalanceVaStart = initialBalanceVa.StartSldAsDecimal;
					return;
				}
			}
			BalanceVaStart = null;
		}

		private decimal? balanceVaStart;
		public decimal? BalanceVaStart
		{
			get
			{
				return balanceVaStart;
			}
			set
			{
				Set(ref balanceVaStart, value);
			}
		}

		private bool groupsCollapsed;
		public bool GroupsCollapsed
		{
			get
			{
				return groupsCollapsed;
			}

			set
			{
				Set(ref groupsCollapsed, value);
			}
		}

		public bool IsEditMode { get; set; }

		/// <summary>
		/// Baseline the edited start value is compared with in ExecuteOkCommand; null means no VA
		/// balance change is attempted.
		/// </summary>
		private IBalance initialBalanceVa;
		private readonly IBalanceService balanceService;
		public ObservableCollection<DateTime> BalanceVaDateList
		{
			get
			{
				return balanceVaDateList ?? (balanceVaDateList = new ObservableCollection<DateTime>());
			}
		}

		#region ICommand
		/// <summary>
		/// These commands are created once and cached, unlike the focus and balance commands above.
		/// </summary>
		private ICommand editAccountIdCommand;
		public ICommand EditAccountIdCommand
		{
			get
			{
				return editAccountIdCommand ?? (editAccountIdCommand = new DelegateCommand(editAccountId, () => { return true; }));
			}
		}

		private ICommand showDataReportingCommand;
		public ICommand ShowDataReportingCommand
		{
			get
			{
				return showDataReportingCommand ?? (showDataReportingCommand = new DelegateCommand(showDataReporting, () => { return true; }));
			}
		}

		private ICommand showCashManagementCommand;
		public ICommand ShowCashManagementCommand
		{
			get
			{
				return showCashManagementCommand ?? (showCashManagementCommand = new DelegateCommand(showCashManagement, () => { return true; }));
			}
		}

		#endregion ICommand
	}
}
