/*
 * Shows payees and payers as a three-level tree of customer, bank account and position, and runs
 * their create, edit and delete actions. The list is filled by LoadData on a background thread,
 * then patched one customer at a time by refreshItem, which reloads that customer through
 * ICustomerService. The three selection fields are shared by all the actions. Assigning a non-null
 * value to one of them clears the other two, and RecalculateActions then sets the enabled flags
 * and captions of the New, Edit and Delete commands. Change notifications from the position
 * service and the global registry trigger a full reload or a single-row refresh, and OnClosed
 * removes both listeners.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Data.Extensions;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Behaviors;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

using DevExpress.Mvvm.POCO;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

using DelegateCommand = ProfiCash.Common.DelegateCommand;

#endregion

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
	[IoCRegistration(typeof(IRemitteeAndPayerViewModel), IoCInstantiationType.MultiInstance)]
	public class RemitteeAndPayerViewModel : DockingViewModel, IRemitteeAndPayerViewModel, IDragable, ILoadDataViewModel
	{
		#region Lazy Dependency Properties
		private ObservableRangeCollection2<RemitteeAndPayer> remitteeAndPayerList;

		private bool idCustomerEnabled;

		private ICustomerService customerService;

		private IPositionService positionService;

		/// <summary>
		/// Created on first read, so bindings and callers never see null; the instance is kept, so
		/// reloads clear and refill it rather than replace it.
		/// </summary>
		public ObservableRangeCollection2<RemitteeAndPayer> RemitteeAndPayerList
		{
			get { return remitteeAndPayerList ?? (remitteeAndPayerList = new ObservableRangeCollection2<RemitteeAndPayer>()); }
		}

		public bool IdCustomerEnabled
		{
			get { return idCustomerEnabled; }
			set
			{
				this.Set(ref idCustomerEnabled, value);
			}
		}
		#endregion

		/// <summary>
		/// The constructor registers PositionDataChanged twice, once with the position service and
		/// once with the global registry; OnClosed removes both with the same arguments, so any
		/// change here must be mirrored there.
		/// </summary>
		public RemitteeAndPayerViewModel(ICustomerService customerService, IPositionService positionService)
		 : base(Guid.NewGuid(), Captions.RibbonButton_PayeesPayerCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
		{
			this.customerService = customerService;
			
			this.positionService = positionService;

			this.positionService.AddNotifyListener(PositionDataChanged, "");

			IGlobalChangeNotifyRegistry globalChangeNotifyRegistry= IoC.Get<IGlobalChangeNotifyRegistry>();
			globalChangeNotifyRegistry.AddListener(PositionDataChanged, "IRemitteeAndPayer", "");

			ISettingsService settingsService = IoC.Get<ISettingsService>();
			ISettings settings = settingsService.GetSettingsCurrentUser();
			// Read once when the view model is built, so a settings change made later does not
			// reach an open window.
			this.IdCustomerEnabled = settings.IsCustomerIdEnabled(); 			
		}


		
		/// <summary>
		/// Field initializers run before the constructor body, so the main window view model is
		/// already resolved for MessageBox and RequestBox.
		/// </summary>
		private IMainWindowViewModel mainView = IoC.Get<IMainWindowViewModel>();

		/// <summary>
		/// Async void handler, so its caller cannot await it. Hint "IRemitteeAndPayer" means a full
		/// reload; any other notification with property name "item" refreshes the single customer
		/// named by the first tab-separated key of Identity.
		/// </summary>
		private async void PositionDataChanged(object sender, ChangeArgs e)
		{ 
			if (e.Hint == "IRemitteeAndPayer")
			{
				// Stops a load that is still running before a new one starts, so two loads do not
				// fill the list at once.
				await AbortLoading();

				await LoadData();
				return;
			}
			else
			{
				string identity = e.Identity;

				if ("item".Equals(e.PropertyName)) // Ist das Property, das im Items verändert wird
				{
					string[] splittedKeys = identity.Split('\t'); // Ist das Zeichen, mit dem die Keys joined worden sind
					if (splittedKeys.Length > 0)
					{
						string currentAlias = splittedKeys[0];
						string oldOrSelectedAlias = null;

						// The alias of the current selection is passed as the old alias only when
						// it names the changed customer or no customer any more (renamed to the
						// changed one), so refreshItem puts the changed item in that row. Otherwise
						// the old alias is null and the changed item replaces its own row, or is
						// added when it is not already listed.
						if (selectedRemitteeAndPayer != null)
							oldOrSelectedAlias = selectedRemitteeAndPayer.Customer.Alias;
						else if (selectedAccount != null)
							oldOrSelectedAlias = selectedAccount.Account.Alias;
						else if (selectedPosition != null)
							oldOrSelectedAlias = selectedPosition.Position.Alias;

						// Example: if "A" is selected and "B" changed while "A" still exists, the
						// old alias becomes null and B's own row is refreshed or appended. If "A"
						// no longer exists, refreshItem("B", "A") puts B into A's row.
						if (oldOrSelectedAlias != null && oldOrSelectedAlias != currentAlias && customerService.GetByPK(oldOrSelectedAlias) != null)
							oldOrSelectedAlias = null;

						refreshItem(currentAlias, oldOrSelectedAlias);
					}
				}

			}
		}

		/// <summary> Wird vom Framework aufgerufen, wenn das DockingFenster geschlossen wird. </summary>
		public override void OnClosed()
		{
			// Removes exactly the two registrations made in the constructor, before the base class
			// closes the window.
			positionService.RemoveNotifyListener(PositionDataChanged, "");
			IGlobalChangeNotifyRegistry globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
			globalChangeNotifyRegistry.RemoveListener(PositionDataChanged, "IRemitteeAndPayer", "");

			base.OnClosed();
		}

		#region Action Handling

		/// <summary>
		/// A non-null value clears the account and position fields directly, without change
		/// notification for them; null leaves them as they are. RecalculateActions runs after every
		/// assignment.
		/// </summary>
		public RemitteeAndPayer SelectedRemitteeAndPayer
		{
			get { return selectedRemitteeAndPayer; }
			set
			{
				if (value != null)
				{
					selectedAccount = null;
					selectedPosition = null;
				}
				this.Set(ref selectedRemitteeAndPayer, value);
				RecalculateActions();
			}
		}

		public RemitteeAndPayerAccount_ SelectedAccount
		{
			get { return selectedAccount; }
			set
			{
				// Setting an account clears the payee and the position.
				if (value != null)
				{
					selectedPosition = null;
					selectedRemitteeAndPayer = null;
				}
				this.Set(ref selectedAccount, value);
				RecalculateActions();
			}
		}

		public RemitteeAndPayerAccountPosition_ SelectedPosition
		{
			get { return selectedPosition; }
			set
			{
				if (value != null)
				{
					selectedAccount = null;
					selectedRemitteeAndPayer = null;
				}
				this.Set(ref selectedPosition, value);
				RecalculateActions();
			}
		}

		/// <summary>
		/// Created on first read. Its count drives the payee Edit command (exactly one) and Delete
		/// command (one or more), and a count above one triggers bulk deletion.
		/// </summary>
		public ObservableCollection<RemitteeAndPayer> SelectedRemitteeAndPayers => selectedRemitteeAndPayers ??
						  (selectedRemitteeAndPayers = new ObservableCollection<RemitteeAndPayer>());

		/// <summary>
		/// A new command instance is returned on every read.
		/// </summary>
		public ICommand SelectedItemChangedCommand
		{
			get { return new ProfiCash.Common.DelegateCommand<SelectedItemChangedEventArgs>(SelectedItemChanged, e => true); }
		}

		/// <summary> Command, um Changes an der Selection zu behandeln. Damit wird aktuell der Excel Export gesteuert. </summary>
		/// <param name="e"></param>
		private void SelectedItemChanged(SelectedItemChangedEventArgs e)
		{
			// Runs only while doExpand is set and resets it at the end. It expands the grid row of
			// the newly selected item and then every visible detail row below it.
			if (doExpand)
			{
                var gc = e.Source as GridControl;

                // The item's position in RemitteeAndPayerList is mapped to the grid's row handle,
                // because the grid's own order can differ.
                int rowHandle = gc.GetRowHandleByListIndex(RemitteeAndPayerList.IndexOf(e.NewItem as RemitteeAndPayer));

                if (!gc.IsMasterRowExpanded(rowHandle))
                {
                    // Expand the Master Row
                    gc.ExpandMasterRow(rowHandle);
                }

                // Get the Detail GridControl
                var detailGrid = (GridControl)gc.GetDetail(rowHandle);
				// GetDetail yields null when the master row has no detail view, and the inner loop
				// is then skipped.
				if (detailGrid != null)
				{
					// Expand all the detail records
					for (int i = 0; i < detailGrid.VisibleRowCount; i++)
					{
						rowHandle = detailGrid.GetRowHandleByVisibleIndex(i);
						if (!detailGrid.IsMasterRowExpanded(rowHandle))
						{
							// Expand the Master Row
							detailGrid.ExpandMasterRow(rowHandle);
						}
					}
				}

				doExpand = false;
			}
		}

        /// <summary>
        /// Always enabled; passing true makes NewItem open the wizard instead of acting on the
        /// current selection.
        /// </summary>
        public ICommand NewRemitteeAndPayerCommand => new DelegateCommand(() => NewItem(true), () => true);

		public ICommand EditRemitteeAndPayerCommand => new DelegateCommand(StartEditItem, () => canEditRemitteeAndPayerCommand);

		private bool canEditRemitteeAndPayerCommand => SelectedRemitteeAndPayers?.Count == 1;

		/// <summary>
		/// With true, an account or position selection makes DeleteItem select the owning customer
		/// and delete it first.
		/// </summary>
		public ICommand DeleteRemitteeAndPayerCommand => new DelegateCommand(() => DeleteItem(true), () => canDeleteRemitteeAndPayerCommand);

		private bool canDeleteRemitteeAndPayerCommand => SelectedRemitteeAndPayers?.Count > 0;


		/// <summary>
		/// Needs CanNewCommand and either exactly one selected payee or a selected account; a
		/// selected position sets CanNewCommand to false.
		/// </summary>
		public ICommand NewCommand => new DelegateCommand(() => NewItem(false), () => CanNewCommand && (SelectedRemitteeAndPayers?.Count == 1 || SelectedAccount != null));

		public ICommand EditCommand => new DelegateCommand(StartEditItem, () => CanEditCommand);

		/// <summary>
		/// Reads the backing field, which holds the same value as CanDeleteCommand.
		/// </summary>
		public ICommand DeleteCommand => new DelegateCommand(() => DeleteItem(), () => canDeleteCommand);

		/// <summary>
		/// A row double-click edits whatever is currently selected.
		/// </summary>
		public ICommand EditRowCommand
		{
			get { return new ProfiCash.Common.DelegateCommand<RowDoubleClickEventArgs>(e => StartEditItem(), e => true); }
		}

		public string NewCommandText
		{
			get { return newCommandText; }
			set
			{
				this.Set(ref newCommandText, value);
			}
		}

		public string EditCommandText
		{
			get { return editCommandText; }
			set
			{
				this.Set(ref editCommandText, value);
			}
		}

		public string DeleteCommandText
		{
			get { return deleteCommandText; }
			set
			{
				this.Set(ref deleteCommandText, value);
			}
		}

		public bool CanNewCommand
		{
			get { return canNewCommand; }
			set
			{
				Set(ref canNewCommand, value);
			}
		}

		public bool CanDeleteCommand
		{
			get { return canDeleteCommand; }
			set
			{
				Set(ref canDeleteCommand, value);
			}
		}

		public bool CanEditCommand
		{
			get { return canEditCommand; }
			set
			{
				Set(ref canEditCommand, value);
			}
		}

		/// <summary>
		/// Empty change callback passed to the customer dialog.
		/// </summary>
		private void RemitteeAndPayerPropertyChanged(object o, PropertyChangedEventArgs args)
		{
			
		}
		/// <summary>
		/// Empty change callback passed to the bank account dialogs.
		/// </summary>
		private void RemitteeAndPayerAccountPropertyChanged(object o, PropertyChangedEventArgs args)
		{

		}
		/// <summary>
		/// Empty change callback passed to the position dialogs.
		/// </summary>
		private void RemitteeAndPayerAccountPositionPropertyChanged(object o, PropertyChangedEventArgs args)
		{

		}

		/// <summary>
		/// Maps the selection to the action states. With no selection all three are disabled, but
		/// the captions keep their last values. A payee allows only New, which adds a bank
		/// connection. An account allows New for a position plus Edit and Delete of the account. A
		/// position allows only Edit and Delete.
		/// </summary>
		private void RecalculateActions()
		{
			if (SelectedRemitteeAndPayer == null && SelectedAccount == null && SelectedPosition == null)
			{
				CanNewCommand = false;
				CanEditCommand = false;
				CanDeleteCommand = false;
				return;
			}

			// These are separate ifs, so if several fields were set the last block wins; the
			// setters normally leave at most one non-null.
			if (selectedRemitteeAndPayer != null)
			{
				CanNewCommand = true;
				CanEditCommand = false;
				CanDeleteCommand = false;

				NewCommandText = Captions.RemPay_Bankverbindung;
				EditCommandText = "";
				DeleteCommandText = "";
			}

			if (selectedAccount != null)
			{
				CanNewCommand = true;
				CanEditCommand = true;
				CanDeleteCommand = true;

				NewCommandText = Captions.RemPay_Position;
				EditCommandText = Captions.RemPay_Bank_Edit;
				DeleteCommandText = Captions.RemPay_Bank_Delete;
			}

			if (selectedPosition != null)
			{
				CanNewCommand = false;
				CanEditCommand = true;
				CanDeleteCommand = true;

				NewCommandText = "";
				EditCommandText = Captions.RemPay_Pos_Edit;
				DeleteCommandText = Captions.RemPay_Pos_Delete;
			}
		}
		#endregion

		/// <summary>
		/// Each branch sets the selection to null and back (going through the parent customer for
		/// accounts and positions) so change notifications fire again before the dialog opens. It
		/// then opens the matching dialog and reloads the affected customer row.
		/// </summary>
		private void StartEditItem()
		{
			string currentAlias = "";
			string oldAlias = "";

			if (selectedRemitteeAndPayer != null)
			{
				var saveSelection = SelectedRemitteeAndPayer;

				currentAlias = SelectedRemitteeAndPayer.Customer.Alias;
				SelectedRemitteeAndPayer = null;
				SelectedRemitteeAndPayer = saveSelection;

				// The dialog may change the alias through its ref parameter. refreshItem then
				// loads the customer under the returned alias and puts it into the row that still
				// carries the alias from before the dialog.
				oldAlias = EditRemitteeAndPayer(currentAlias);
				refreshItem(oldAlias, currentAlias);
			}
			else if (selectedAccount != null)
			{
				var saveSelectedAccount = SelectedAccount;

				currentAlias = SelectedAccount.Account.Alias;
				SelectedAccount = null;
				// First throws if no row carries that alias, so the account's customer must
				// already be listed.
				SelectedRemitteeAndPayer = RemitteeAndPayerList.First(x => x.Customer.Alias == currentAlias);
				SelectedAccount = saveSelectedAccount;

				EditAccount();
				oldAlias = currentAlias; // Kontoalias kann nicht geändert werden! IBAN?
				// Bei Änderungen des Bankkontos wird kein Event ausgelöst, das einen Refresh der Liste bewirkt!
				refreshItem(oldAlias, currentAlias);
			}
			else if (selectedPosition != null)
			{
				var saveSelectedPosition = SelectedPosition;

				currentAlias = SelectedPosition.Position.Alias;
				SelectedPosition = null;
				SelectedRemitteeAndPayer = RemitteeAndPayerList.First(x => x.Customer.Alias == currentAlias);
				SelectedPosition = saveSelectedPosition;

				EditPosition();
				oldAlias = currentAlias;
				// Bei Änderungen der Position wird kein Event ausgelöst, das einen Refresh der Liste bewirkt!
				refreshItem(currentAlias, oldAlias);
			}
		}

		/// <summary>
		/// Reloads one customer row, or removes it when alias is null. Removal needs a row with
		/// oldAlias to exist. An unknown customer changes nothing. The row is found by oldAlias, or
		/// by alias if oldAlias is null. Example: ("B", "A") replaces A's row with B. ("C") appends
		/// C when C is not listed. ("C", "X") with no X row inserts nothing but still selects the
		/// new item.
		/// </summary>
		private void refreshItem(string alias, string oldAlias = null)
		{
			if (alias == null)
			{
				int saveIndex = RemitteeAndPayerList.FindIndex(x => x.Customer.Alias == oldAlias);
				RemitteeAndPayerList.RemoveAt(saveIndex);
				return;
			}

			ICustomer saveData = customerService.GetByPK(alias);

			if (saveData == null)
			{
				return;
			}

			RemitteeAndPayer saveItem = new RemitteeAndPayer(saveData);

			string suchAlias = oldAlias ?? alias;
			int foundIndex = RemitteeAndPayerList.FindIndex(x => x.Customer.Alias == suchAlias);

			if (oldAlias == null && foundIndex < 0)
			{
				RemitteeAndPayerList.Add(saveItem);
			}
			else if (foundIndex >= 0)
			{
				RemitteeAndPayerList[foundIndex] = saveItem;
			}

			SelectedRemitteeAndPayer = saveItem;
		}

		/// <summary>
		/// The alias travels by ref into the customer dialog, and its value after the dialog is
		/// returned; the view id is not used.
		/// </summary>
		private string EditRemitteeAndPayer(string alias)
		{
			string saveAlias = alias;

			int saveViewId = CustomerViewModel.ShowCustomerDialog(ref saveAlias, RemitteeAndPayerPropertyChanged);

			return saveAlias;
		}

		/// <summary>
		/// Copies the account's keys into locals for the dialog. Values written back through the
		/// ref parameters are not read here; the caller reloads the row instead.
		/// </summary>
		private void EditAccount()
		{
			ICustomerAccount saveAccount = selectedAccount.Account;
			string aCustomerAlias = saveAccount.Alias;
			string aBLZ = saveAccount.BLZ.ToString();
			string aAccountNo = saveAccount.KtoNr.ToString();
			string anIBAN = saveAccount.IBAN;

			int aViewId = CustomerAccountViewModel.ShowCustomerAccountDialog(aCustomerAlias, ref aBLZ, ref aAccountNo, ref anIBAN,RemitteeAndPayerAccountPropertyChanged);
		}

		/// <summary>
		/// Copies the position's fields for the mandate dialog; only reference, date and sequence
		/// type can come back by ref, and they are not read afterwards.
		/// </summary>
		private void EditPosition()
		{
			IPosition saveAccountPosition = selectedPosition.Position;
			string aCustomerAlias = saveAccountPosition.Alias;
			string aBLZ = saveAccountPosition.BLZ.ToString();
			string aAccountNo = saveAccountPosition.KtoNr.ToString();
			string anIBAN = saveAccountPosition.IBAN;
			string aReference = saveAccountPosition.Referenz;
			DateTime aDate = saveAccountPosition.Datum;
			int? aSequenceType = saveAccountPosition.Sequenz;

			int aViewId = MandatesViewModel.ShowCustomerAccountPositionDialog(aCustomerAlias, aBLZ, aAccountNo, anIBAN, ref aReference, ref aDate, ref aSequenceType, RemitteeAndPayerAccountPositionPropertyChanged);
		}

		/// <summary>
		/// A payee selection is checked first, then an account, then a position. Selecting the
		/// parent customer clears selectedAccount and selectedPosition, so the DeleteAccount or
		/// DeletePosition call that follows finds nothing selected and returns.
		/// </summary>
		private void DeleteItem(bool isRemitteeAndPayer = false)
		{
			if (selectedRemitteeAndPayer != null)
			{
				DeleteRemitteeAndPayer();

				return;
			}

			if (selectedAccount != null)
			{
				if (isRemitteeAndPayer)
				{
					string alias = selectedAccount.Account.Alias;
					SelectedRemitteeAndPayer = RemitteeAndPayerList.First(x => x.Customer.Alias == alias);
					DeleteRemitteeAndPayer();
				}

				DeleteAccount();

				return;
			}

			if (selectedPosition != null)
			{
				if (isRemitteeAndPayer)
				{
					string alias = selectedPosition.Position.Alias;
					SelectedRemitteeAndPayer = RemitteeAndPayerList.First(x => x.Customer.Alias == alias);
					DeleteRemitteeAndPayer();
				}

				DeletePosition();

				return;
			}
			MessageBox("Test: DeleteItem aber nichts ausgewählt!");
		}

		/// <summary>
		/// More than one selected payee asks one bulk question and deletes them all. Otherwise only
		/// the single focused payee is handled. If exactly one is selected but no payee row is
		/// focused, nothing happens.
		/// </summary>
		private void DeleteRemitteeAndPayer()
		{
			if (SelectedRemitteeAndPayers.Count > 1)
			{
				string message = string.Format(Captions.RemPay_DeleteMultipleQuestion, SelectedRemitteeAndPayers.Count);

				if ( RequestBox(Captions.RemPay_DeleteMultipleHeader, message))
				{
					DeleteSelectedAccounts();
				}
			}
			else if (selectedRemitteeAndPayer != null)
			{
				DeleteSelectedAccount();
			}
		}

		/// <summary>
		/// Deletion is all or nothing. Every customer is checked with CanDelete first, and the
		/// first refusal shows a message and stops without deleting anything.
		/// </summary>
		private void DeleteSelectedAccounts()
		{
			// A local service from the container is used here; it shadows the injected field.
			ICustomerService customerService = IoC.Get<ICustomerService>();

			bool result = true;

			foreach (var remitteeAndPayer in SelectedRemitteeAndPayers)
			{

				result = customerService.CanDelete(remitteeAndPayer.Customer.Alias);
				if (!result)
				{
					MessageBox(Captions.RemPay_Cust_DeleteNotPossible);

					break;
				}
			}
			if (result)
			{
				List<RemitteeAndPayer> deletedItems = new List<RemitteeAndPayer>();

				foreach (var remitteeAndPayer in SelectedRemitteeAndPayers)
				{
					// Rows are collected and removed from the displayed list only after the loop
					// over the selection has finished.
					customerService.DeleteCustomer(remitteeAndPayer.Customer, true, true, true); // Vom Kunden abhängige Kntoen,Position  mitlöschen!

					deletedItems.Add(remitteeAndPayer);
				}

				deletedItems.Apply(deletedItem =>
				{
					RemitteeAndPayerList.Remove(deletedItem);
				});

				SelectedRemitteeAndPayers.Clear();
				// RecalculateActions does not run here, so the command flags keep their previous
				// values until the selection changes again.
				selectedRemitteeAndPayer = null; // Da eigenes Setting nur aus GUI heraus notify massive Probleme machen kann.
				selectedAccount = null;
				selectedPosition = null;

				MessageBox(Captions.RemPay_DeleteMultipleOK);
			}
		}

		/// <summary>
		/// Deletes the single focused customer together with its accounts and positions, after
		/// CanDelete and a confirmation. Removing the row is left to refreshItem with a null alias.
		/// </summary>
		private void DeleteSelectedAccount()
		{
			ICustomerService customerService = IoC.Get<ICustomerService>();
			
			if ( customerService.CanDelete(selectedRemitteeAndPayer.Customer.Alias) )
			{
				string alias = selectedRemitteeAndPayer.Customer.Alias;
				string message = string.Format(Captions.RemPay_DeleteSingleQuestion, alias);

				if (RequestBox(Captions.RemPay_DeleteSingleHeader, message))
				{
					customerService.DeleteCustomer(selectedRemitteeAndPayer.Customer, true, true, true); // Vom Kunden abhängige Kntoen,Position  mitlöschen!

					MessageBox(Captions.RemPay_Cust_DeleteOK);

					selectedRemitteeAndPayer = null; // Da eigenes Setting nur aus GUI heraus notify massive Probleme machen kann.
					selectedAccount = null;
					selectedPosition = null;

					// The alias is captured before the fields are cleared, because refreshItem
					// needs it to find the row to remove.
					refreshItem(null, alias);
				}
			}
			else
			{
				MessageBox(Captions.RemPay_Cust_DeleteNotPossible);
			}
		}

		/// <summary>
		/// Deletes the selected bank account after CanDelete and a confirmation. Its alias is the
		/// owning customer's alias, so refreshItem(alias) reloads that customer's row without the
		/// account.
		/// </summary>
		private void DeleteAccount()
		{
			if (selectedAccount != null)
			{
				ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
				if ( customerAccountService.CanDelete(selectedAccount.Account) )
				{
					string alias = selectedAccount.Account.Alias;
					string account = selectedAccount.Account.KtoNr.ToString();
					string message = string.Format(Captions.RemPay_DeleteAccountQuestion, account, alias);
					
					if (RequestBox(Captions.RemPay_DeleteAccountHeader, message))
					{
						customerAccountService.DeleteCustomerAccount(selectedAccount.Account);

						MessageBox(Captions.RemPay_Acc_DeleteOK);

						selectedAccount = null;
						selectedPosition = null;

						refreshItem(alias);
					}
				}
				else
				{
					MessageBox(Captions.RemPay_Acc_DeleteNotPossible);
				}
			}
		}

		/// <summary> Einzelnes Löschen von Positionen. </summary>
		private void DeletePosition()
		{
			if (selectedPosition != null)
			{
				// Uses the injected position service, and reloads the owning customer's row after
				// the deletion; the account selection is left untouched.
				if (positionService.CanDelete(selectedPosition.Position))
				{
					string alias = selectedPosition.Position.Alias;
					string account = selectedPosition.Position.KtoNr.ToString();
					string sequence = selectedPosition.Position.Referenz;
					string message = string.Format(Captions.RemPay_DeleteMandateQuestion, sequence,account, alias);

					if (RequestBox(Captions.RemPay_DeleteMandateHeader, message))
					{
						positionService.DeletePosition(selectedPosition.Position);

						MessageBox(Captions.RemPay_Pos_DeleteOK);

						selectedPosition = null;

						refreshItem(alias);
					}
				}
				else
				{
					MessageBox(Captions.RemPay_Pos_DeleteNotPossible);
				}
			}

		}
		/// <summary>
		/// With the wizard flag a new payee is created. Otherwise a selected account gets a new
		/// position and a selected payee gets a new bank account, and a selected position only
		/// produces a message.
		/// </summary>
		private void NewItem(bool startWithWizzard)
		{
			if (startWithWizzard)
			{ 
				NewRemitteeAndPayer();
				return;
			}

			if (selectedAccount != null)
			{
				NewPosition();
				return;
			}
			if (selectedRemitteeAndPayer != null)
			{
				NewAccount();
				return;
			}
			if (selectedPosition != null)
			{
				MessageBox("Test: NewItem aber Mandate ausgewählt!");
				return;
			}
			MessageBox("Test: NewItem aber nichts ausgewählt!");
		}

	
		#region Wizzard

		/// <summary>
		/// Shared with the wizard pages. NewRemitteeAndPayer replaces it before each dialog, and
		/// ViewLoaded passes it to the first page; the pages fill in the alias, flags and child
		/// view models.
		/// </summary>
		public WizzardModel MyWizzardModel;

		private void NewRemitteeAndPayer() 
		{
			MyWizzardModel = new WizzardModel
								 {
									 Alias = "",
									 Blz = "",
									 Konto = "",
									 Iban = ""
								 };

			// Modal: returns only after the wizard dialog closes, with this view model as its data
			// context.
			MessageResult saveResult = this.ServiceContainer.GetRequiredService<IDialogService>().ShowDialog(MessageButton.OKCancel, ProfiCash.Common.Resources.Captions.RemPay_Wiz_Title, this);

            // Child view models of steps not marked closed are disposed, and the customer view
            // model is disposed whenever it was set.
            if (!MyWizzardModel.PositionClosed) 
            MyWizzardModel.customerAccountPositionViewModel.Dispose();
            if (!MyWizzardModel.AccountClosed) 
            MyWizzardModel.customerAccountViewModel.Dispose();
            if (MyWizzardModel.customerViewModel != null) 
            MyWizzardModel.customerViewModel.Dispose();

			// Cancel, or closing without a button (None), removes a customer the wizard had
			// already created, together with its dependents.
			if (saveResult == MessageResult.Cancel || saveResult == MessageResult.None)
			{
				if (MyWizzardModel.IsNewCustomer)
				{
					ICustomerService customerService = IoC.Get<ICustomerService>();
					ICustomer saveCustomer = customerService.GetByPK(MyWizzardModel.Alias);

					if (saveCustomer != null)
					{
						customerService.DeleteCustomer(saveCustomer, true, true, true);
					}
				}
			}

			// After such a removal GetByPK finds nothing and refreshItem returns at once; a kept
			// customer is appended or updated and selected.
			if (!string.IsNullOrEmpty(MyWizzardModel.Alias))
			{
				refreshItem(MyWizzardModel.Alias);
			}
		}

		/// <summary>
		/// Plain data holder passed between the wizard pages and back to this view model.
		/// </summary>
		public class WizzardModel
		{
            public string Alias;
            public string Blz;
            public string Konto;
            public string Iban;
            public string Referenz;
            public string GlaeubigerID;
            public string Datum;

            /// <summary>
            /// The Closed flags start as true, meaning there is nothing to dispose unless a page
            /// sets one to false.
            /// </summary>
            public bool CustomerClosed = true;
            public bool AccountClosed = true;
            public bool PositionClosed = true;

            public bool IsNewCustomer;
			public ICustomerAccount UnsavedAccount; // der kann evtl! nachher noch gelöscht werden

			public CustomerViewModel customerViewModel;
			public CustomerAccountViewModel customerAccountViewModel;
			public MandatesViewModel customerAccountPositionViewModel;

			public void PropertyChanged(object o, PropertyChangedEventArgs args)
			{
            }
		}

		/// <summary>
		/// Opens the bank account dialog with empty key fields for the selected payee, then reloads
		/// that payee's row so the new account shows.
		/// </summary>
		private void NewAccount()
		{
			string customerAlias = selectedRemitteeAndPayer.Customer.Alias;
			string blz = "";
			string konto = "";
			string iban = "";

			int viewId = CustomerAccountViewModel.ShowCustomerAccountDialog(customerAlias, ref blz, ref konto, ref iban,RemitteeAndPayerAccountPropertyChanged);

			refreshItem(customerAlias);
		}
		/// <summary>
		/// Opens the mandate dialog prefilled from the selected account, with a default date, then
		/// reloads the owning customer's row.
		/// </summary>
		private void NewPosition()
		{
			ICustomerAccount account = selectedAccount.Account;
			string customerAlias = account.Alias;
			string blz = account.BLZ.ToString();
			string konto = account.KtoNr.ToString();
			string iban = account.IBAN;
			string referenz = konto + " - " + blz + " -  " + iban;
			string aSEPACoreCustomerID = "";
			DateTime aValueDate = new DateTime();
			int? aSequenceType = 2;

			int viewId = MandatesViewModel.ShowCustomerAccountPositionDialog(customerAlias, blz, konto, iban, ref aSEPACoreCustomerID, ref aValueDate, ref aSequenceType, RemitteeAndPayerAccountPositionPropertyChanged);

			refreshItem(customerAlias);
		}
		#endregion
		#region Print

		#region Lazy Dependency Properties

		/// <summary>
		/// Das Ladepanel soll angezeigt werden, weil im Hintergrund die Daten geladen werden.
		/// </summary>
		private bool showLoadingPanel;

		public bool ShowLoadingPanel
		{
			get { return showLoadingPanel; }
			set
			{
				Set(ref showLoadingPanel, value);
			}
		}
		#endregion

		private static ManualResetEvent loadDataReadyEvent = new ManualResetEvent(false);

		/// <summary>
		/// Called on the background thread in LoadData, once per customer.
		/// </summary>
		public RemitteeAndPayer CreateItemViewModel(ICustomer model)
		{
			return new RemitteeAndPayer(model);
		}

		/// <summary>
		/// ILoadDataHelper runs the body with a cancellation source. Customers are read and wrapped
		/// off the UI thread into a temporary list, then the shared list is cleared and refilled in
		/// one AddRange after the await. The first item is selected, or null when the list is
		/// empty.
		/// </summary>
		public async Task LoadData()
		{
			await ILoadDataHelper.LoadData(this, async tks =>
			{
				// Die ViewModel Items werden in der temp Liste gespeichert
				List<RemitteeAndPayer> tempItems = new List<RemitteeAndPayer>();
				// Die Daten werden auf einem Background Thread geladen
				await Task.Run(() =>
				{
					IEnumerable<ICustomer> saveList = customerService.GetAll(tks.Token);
					// Model in der temp Liste speichern
					foreach (var item in saveList)
					{
						// Item wird hier zum ViewModel konvertiert
						tempItems.Add(CreateItemViewModel(item));
					}

				}, tks.Token);

				// The grid service is optional; if it is present, BeginEdit and EndEdit wrap the
				// clear and refill.
				IGridControlService gridControlService = ServiceContainer.GetService<IGridControlService>();
				gridControlService?.BeginEdit();

				RemitteeAndPayerList.Clear();
				// Dann die Liste ersetzen => UI aktualisieren
				RemitteeAndPayerList.AddRange(tempItems);

				gridControlService?.EndEdit();

				SelectedRemitteeAndPayer = RemitteeAndPayerList.FirstOrDefault();
			});
		}

		public async Task AbortLoading()
		{
			await ILoadDataHelper.AbortLoading(this);
		}

		public ICommand ViewLoadedCommand => new DelegateCommand(ViewLoaded, () => true);

		/// <summary>
		/// Starts the wizard on its "WizzardCustomer" page, passing the current wizard model as
		/// parameter.
		/// </summary>
		public void ViewLoaded()
		{
			IWizardService test = this.ServiceContainer.GetRequiredService<IWizardService>();
			test.Navigate("WizzardCustomer", null, MyWizzardModel, this);
		}

		#region Printing

		/// <summary>
		/// Ausführung des PrintCommands. Der bekannte Print-Dialog wird angezeigt, in welchem der gewünschte Bereicht für den Druck ausgewählt werden kann.
		/// Nach der Auswahl des Druckbereichs wird der PreView-Dialog geöffnet und der Endbanwender kann entweder den Druck in ein PDF-File durchführen
		/// oder direkt die Druckausgabe am Drucker vornehmen.
		/// </summary>
		protected override void ExecutePrintCommand()
		{
			// The local function receives the grid's print link and wraps it in a template that
			// carries the document title.
			ServiceContainer.GetService<IGridControlService>().PrintGrid(PrintTemplate, false);


			TemplatedLink PrintTemplate(TemplatedLink link)
			{
				List<TemplatedLink> theTemplates = new List<TemplatedLink>();
				theTemplates.Add(link);

				return AddPrintTemplate(Captions.RemPay_Print_Document_Title, theTemplates);
			}
		}

		/// <summary>
		/// Prüfung, ob der PrintCommand aktiviert oder deaktiviert werden muss.
		/// Bei einer leeren Liste, muss der PrintCommand deaktiviert werden
		/// </summary>
		/// <returns></returns>
		protected override bool CanExecutePrintCommand()
		{
			// Printing is enabled only while the list holds at least one row.
			return RemitteeAndPayerList?.Count > 0;
		}

		/// <summary>
		/// Shows an informational box with only an OK button, titled with the application name.
		/// </summary>
		private void MessageBox(string text)
		{
			mainView.ShowMessageBox(text, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
		}
		/// <summary>
		/// Returns true only when the user confirms with OK; Cancel or closing the box yields
		/// false.
		/// </summary>
		private bool RequestBox(string title, string text)
		{
			var result = mainView.ShowMessageBox(text, title, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);

			return result == MessageBoxResult.OK;
		}


		#endregion
		#region IDraggable

		/// <summary>
		/// Any item may be dragged, whatever its source.
		/// </summary>
		public bool CanDrag(object itemsSource, IDragableItem dragableItem)
		{
			return true;
		}
		#endregion

		#endregion
		#region Actual Data Fields

		private ObservableCollection<RemitteeAndPayer> selectedRemitteeAndPayers;

		private string newCommandText;

		private string editCommandText;

		private string deleteCommandText;

		private bool canNewCommand;

		private bool canDeleteCommand;

		private bool canEditCommand;

		/// <summary>
		/// Read and reset by SelectedItemChanged.
		/// </summary>
		private bool doExpand;
		#endregion

		private ColumnSortOrder sortOrder;

		public ColumnSortOrder SortOrder
		{
			get { return sortOrder; }
			set
			{
				this.Set(ref sortOrder, value);
			}
		}

		/// <summary>
		/// Backing fields of the three selection properties. Several actions clear them directly to
		/// change the selection without notification.
		/// </summary>
		private RemitteeAndPayer selectedRemitteeAndPayer;
		private RemitteeAndPayerAccount_ selectedAccount;
		private RemitteeAndPayerAccountPosition_ selectedPosition;




	}
}
