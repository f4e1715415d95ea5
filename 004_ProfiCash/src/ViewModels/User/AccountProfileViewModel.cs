/*
 * Runs the account-profile dialog DLG by forwarding each command and control change through
 * CallBackend as a db.dlg_button press on the control's Id. A UserViewModel in Dlg_123 supplies
 * the selected user. It is built here when Standalone is true, or passed in by
 * ShowAccountProfileDialog. Its callback commands "open_dlg_128" and "open_dlg_120" open dialog
 * 128 or reload DLG. Saving in edit mode snapshots the accounts in DLG_120_LBOX_ERLAUBT, saves
 * through Dlg_123, reselects the user and moves those accounts back from DLG_120_LBOX_VERBOTEN.
 * Menu and Page form a two-level permission tree in which a page's IsAllowed sums up its menus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.User;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.User
{
	[IoCRegistration(
		typeof(IAccountProfileViewModel),
		IoCInstantiationType.Transient)]
	public class AccountProfileViewModel : BackendViewModel, IAccountProfileViewModel
	{
		/// <summary>
		/// Dialog number passed as the first argument of every CallBackend call in this class.
		/// </summary>
		const int DLG = 120;
		public bool Standalone
		{
			get;
			set;
		}

		public CaptionMember DLG_120_PUSHBUTTON_SPEI { get; } = new CaptionMember()
		{
			Id = 1,
			Default = Captions.Kpr_Speichern,
		};

		public StringMember DLG_120_TEXT_31 { get; } = new StringMember()
		{
			Id = 3,
		};

		public SListMember DLG_120_LISTBUTTON_ANWENDER { get; } = new SListMember()
		{
			Id = 4,
		};

		public CheckbuttonMember DLG_120_CHECKBOX_NEUE_KONTEN { get; } = new CheckbuttonMember()
		{
			Id = 5,
		};

		public StringMember DLG_120_TEXT_35 { get; } = new StringMember()
		{
			Id = 6,
		};

		public SListTableMember DLG_120_LBOX_ERLAUBT { get; } = new SListTableMember()
		{
			Id = 7,
			Headings = Captions.Kpr_LstHeadings,
		};

		public CaptionMember DLG_120_PUSHBUTTON_HINZU { get; } = new CaptionMember()
		{
			Id = 8,
			Default = String.Empty,
		};

		public CaptionMember DLG_120_PUSHBUTTON_ENTFERNEN { get; } = new CaptionMember()
		{
			Id = 9,
			Default = String.Empty,
		};

		public StringMember DLG_120_TEXT_36 { get; } = new StringMember()
		{
			Id = 10,
		};

		public SListTableMember DLG_120_LBOX_VERBOTEN { get; } = new SListTableMember()
		{
			Id = 11,
			Headings = Captions.Kpr_LstHeadings,
		};

		public CaptionMember DLG_120_GROUPBOX_39 { get; } = new CaptionMember()
		{
			Id = 12,
			Default = String.Empty,
		};

		public SListMember DLG_120_LISTBUTTON_VON_ANWENDER { get; } = new SListMember()
		{
			Id = 13,
		};

		public CaptionMember DLG_CANCEL { get; } = new CaptionMember()
		{
			Id = 2,
			Default = Captions.CancelCaption,
		};

		/// <summary>
		/// Each command is created on first get and cached in its field; canExecute always returns
		/// true, so none of them ever disables itself.
		/// </summary>
		ICommand addAllAccountsCommand;
		public ICommand AddAllAccountsCommand
		{
			get => addAllAccountsCommand ?? (addAllAccountsCommand = new DelegateCommand(DoAddAllAccounts, () => true));
		}

		ICommand addAccountCommand;
		public ICommand AddAccountCommand
		{
			get => addAccountCommand ?? (addAccountCommand = new DelegateCommand(DoAddAccount, () => true));
		}

		ICommand removeAccountCommand;
		public ICommand RemoveAccountCommand
		{
			get => removeAccountCommand ?? (removeAccountCommand = new DelegateCommand(DoRemoveAccount, () => true));
		}

		ICommand removeAllAccountsCommand;
		public ICommand RemoveAllAccountsCommand
		{
			get => removeAllAccountsCommand ?? (removeAllAccountsCommand = new DelegateCommand(DoRemoveAllAccounts, () => true));
		}

		ICommand changeCommand;
		public ICommand ChangeCommand
		{
			get => changeCommand ?? (changeCommand = new DelegateCommand(DoChange, () => true));
		}

		ICommand clearCommand;
		public ICommand ClearCommand
		{
			get => clearCommand ?? (clearCommand = new DelegateCommand(DoClear, () => true));
		}

		ICommand deleteCommand;
		public ICommand DeleteCommand
		{
			get => deleteCommand ?? (deleteCommand = new DelegateCommand(DoDelete, () => true));
		}

		ICommand saveCommand;
		public ICommand SaveCommand
		{
			get => saveCommand ?? (saveCommand = new DelegateCommand(DoSave, () => true));
		}

		ICommand rowClick1Command;
		public ICommand RowClick1Command
		{
			get => rowClick1Command ?? (rowClick1Command = new DelegateCommand(DoRow1Click, () => true));
		}

		ICommand rowDoubleClick1Command;
		public ICommand RowDoubleClick1Command
		{
			get => rowDoubleClick1Command ?? (rowDoubleClick1Command = new DelegateCommand(DoRowDouble1Click, () => true));
		}

		ICommand rowClick2Command;
		public ICommand RowClick2Command
		{
			get => rowClick2Command ?? (rowClick2Command = new DelegateCommand(DoRow2Click, () => true));
		}

		ICommand rowDoubleClick2Command;
		public ICommand RowDoubleClick2Command
		{
			get => rowDoubleClick2Command ?? (rowDoubleClick2Command = new DelegateCommand(DoRowDouble2Click, () => true));
		}

		/// <summary>
		/// Calls the base InitFromModel rather than the override, so the Dlg_123 setup and the
		/// standalone handler wiring do not run from the constructor.
		/// </summary>
		public AccountProfileViewModel() : base(Captions.BackstageButton_EditAccountProfile)
		{
			Standalone = true;
			base.InitFromModel("");
			RegisterCustomCallback(CustomCallback);
		}

		/// <summary>
		/// Non-standalone entry point: the caller becomes Dlg_123, and both list-button handlers
		/// are attached before InitFromModel(data) so later changes reach the backend. If a
		/// DlgCreateException is thrown, no dialog is shown and nothing is reported.
		/// </summary>
		public static void ShowAccountProfileDialog(string data, UserViewModel caller)
		{
			try
			{
				var AccD = new AccountProfileViewModel()
				{
					Standalone = false,
					Dlg_123 = caller
				};
				AccD.DLG_120_LISTBUTTON_ANWENDER.PropertyChanged += AccD.DLG_120_LISTBUTTON_ANWENDER_PropertyChanged;
				AccD.DLG_120_LISTBUTTON_VON_ANWENDER.PropertyChanged += AccD.DLG_120_LISTBUTTON_VON_ANWENDER_PropertyChanged;
				AccD.InitFromModel(data);

				var svc = IoC.Get<Interfaces.Services.Base.INavigationService>();
				svc.ShowDialog(Captions.BackstageButton_EditAccountProfile, AccD);
			}
			catch (DlgCreateException)
			{
			}

		}

		public UserViewModel Dlg_123 { get; set; }

		private bool isTexteditFocused = false;
		public bool IsTexteditFocused
		{
			get => isTexteditFocused;
			set => Set(ref isTexteditFocused, value);
		}

		private bool isKontenprofilEditable = false;
		public bool IsKontenprofilEditable
		{
			get => isKontenprofilEditable;
			set
			{
				if (Set(ref isKontenprofilEditable, value))
				{
					RaisePropertyChanged(() => IsKprofilEditVisible);
					RaisePropertyChanged(() => IsKprofilListVisible);
				}
			}
		}

		/// <summary>
		/// When Standalone is false, both visibility properties are false; otherwise exactly one of
		/// them is true, depending on IsKontenprofilEditable.
		/// </summary>
		public bool IsKprofilEditVisible => isKontenprofilEditable && Standalone;

		public bool IsKprofilListVisible => !isKontenprofilEditable && Standalone;

		/// <summary>
		/// Always leaves edit mode first. Standalone builds and wires its own Dlg_123; otherwise
		/// only t is handed to the backend with DLG.
		/// </summary>
		public override void InitFromModel(string t = "")
		{
			IsKontenprofilEditable = false;

			if (Standalone)
			{
				//init DLG_123 as a dependency
				Dlg_123 = new UserViewModel();
				Dlg_123.RegisterCustomCallback(CustomCallback123);
				Dlg_123.InitFromModel("1361");                  //init DLG_123 in edit mode
				Dlg_123.DoAccountProfile();                     //transition to account profile mode (NO IF!)
				Dlg_123.DLG_123_LISTEDIT_USERID.PropertyChanged += DLG_123_LISTEDIT_USERID_PropertyChanged;

				DLG_120_LISTBUTTON_VON_ANWENDER.PropertyChanged += DLG_120_LISTBUTTON_VON_ANWENDER_PropertyChanged;
				DLG_120_CHECKBOX_NEUE_KONTEN.PropertyChanged += DLG_120_CHECKBOX_NEUE_KONTEN_PropertyChanged;
			}
			else
			{
				// The action is empty, so no control is pressed; the call only carries t for
				// dialog DLG.
				CallBackend(DLG,
					(CDatabaseNative db, IntPtr win) =>
					{
					},
					t, false
				);
			}
		}

		private void DLG_120_LISTBUTTON_ANWENDER_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!this.IsDestroyed)
			{
				CallBackend(DLG,
					(CDatabaseNative db, IntPtr win) =>
					{
						db.dlg_button(win, DLG_120_LISTBUTTON_ANWENDER.Id);
					},
					"", false
				);
			}
		}

		private void DLG_120_LISTBUTTON_VON_ANWENDER_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!this.IsDestroyed)
			{
				CallBackend(DLG,
					(CDatabaseNative db, IntPtr win) =>
					{
						// A user must be selected ...
						if (!String.IsNullOrEmpty(DLG_120_LISTBUTTON_VON_ANWENDER.SelectedItem))
						{
							// ... to trigger the custom callback to 128 in which a password must be specified
							db.dlg_button(win, DLG_120_LISTBUTTON_VON_ANWENDER.Id);
						}
					},
					"", false
				);
			}
		}

		/// <summary>
		/// Detaches itself while DoAccountProfile runs, so USERID changes raised during that call
		/// do not re-enter. isSaveCommandPending makes the resulting "open_dlg_120" callback use
		/// Reinit. Changes are ignored while the profile is editable.
		/// </summary>
		private void DLG_123_LISTEDIT_USERID_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			Dlg_123.DLG_123_LISTEDIT_USERID.PropertyChanged -= DLG_123_LISTEDIT_USERID_PropertyChanged;
			if (!this.IsDestroyed && !IsKontenprofilEditable)
			{
				isSaveCommandPending = true;
				Dlg_123.DoAccountProfile();
				isSaveCommandPending = false;
			}
			Dlg_123.DLG_123_LISTEDIT_USERID.PropertyChanged += DLG_123_LISTEDIT_USERID_PropertyChanged;
		}

		private string backendParam;

		/// <summary>
		/// Handles callbacks raised by Dlg_123 and returns "0:" for every command, including
		/// unknown ones.
		/// </summary>
		private string CustomCallback123(string command, string parameter)
		{
			if (command == "open_dlg_128")
			{
				try
				{
					var willing_to_use128D = IoC.Get<IAsk128DialogViewModel>();
					willing_to_use128D.InitFromModel(parameter);

					var mainWindow = IoC.Get<IMainWindowViewModel>();
					mainWindow?.ShowDialog(
						Captions.A128_Title1, willing_to_use128D
					);
					// ShowDialog has returned by this point, so the dialog view model is disposed
					// once it has been shown.
					willing_to_use128D.Dispose();
				}
				catch (DlgCreateException)
				{
				}
			}
			if (command == "open_dlg_120")
			{
				backendParam = parameter;
				// With no save pending, DLG is opened through CallBackend with the parameter;
				// during a save or a user switch, Reinit is used instead.
				if (!isSaveCommandPending)
				{
					CallBackend(DLG,
						(CDatabaseNative db, IntPtr win) =>
						{
						},
						parameter, false
						);
				}
				else
				{
					Reinit(DLG, parameter);
				}
			}
			return "0:";
		}

		/// <summary>
		/// Registered with the base; it ignores both arguments and answers "0:".
		/// </summary>
		private string CustomCallback(string s, string t)
		{
			return "0:";
		}

		private void DLG_120_CHECKBOX_NEUE_KONTEN_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			IsSelected = true;
		}
		#region Commands
		/// <summary>
		/// Moves every row of DLG_120_LBOX_VERBOTEN one at a time: select the first row, report the
		/// row click, then press the add button. The loop ends only when the backend's add removes
		/// that row from Values.
		/// </summary>
		private void DoAddAllAccounts()
		{
			while (DLG_120_LBOX_VERBOTEN.Values.Count > 0)
			{
				var row = DLG_120_LBOX_VERBOTEN.Values[0];
				DLG_120_LBOX_VERBOTEN.SelectedValues.Clear();
				DLG_120_LBOX_VERBOTEN.SelectedValues.Add(row);
				DoRow2Click();
				DoAddAccount();
			}
		}
		/// <summary>
		/// Needs a preceding DoRow2Click so the backend knows which row to add.
		/// </summary>
		private void DoAddAccount()
		{
			CallBackend(DLG,
				(CDatabaseNative db, IntPtr win) =>
				{
					db.dlg_button(win, DLG_120_PUSHBUTTON_HINZU.Id);
				},
				"", false
			);
		}

		private void DoRemoveAccount()
		{
			CallBackend(DLG,
				(CDatabaseNative db, IntPtr win) =>
				{
					db.dlg_button(win, DLG_120_PUSHBUTTON_ENTFERNEN.Id);
				},
				"", false
			);
		}

		/// <summary>
		/// Mirror of DoAddAllAccounts for DLG_120_LBOX_ERLAUBT, ending only when each remove
		/// empties the list.
		/// </summary>
		private void DoRemoveAllAccounts()
		{
			while (DLG_120_LBOX_ERLAUBT.Values.Count > 0)
			{
				var row = DLG_120_LBOX_ERLAUBT.Values[0];
				DLG_120_LBOX_ERLAUBT.SelectedValues.Clear();
				DLG_120_LBOX_ERLAUBT.SelectedValues.Add(row);
				DoRow1Click();
				DoRemoveAccount();
			}
		}

		/// <summary>
		/// Pressing the list's own Id reports the current row selection to the backend, so add and
		/// remove act on that row.
		/// </summary>
		private void DoRow1Click()
		{
			CallBackend(DLG,
				(CDatabaseNative db, IntPtr win) =>
				{
					db.dlg_button(win, DLG_120_LBOX_ERLAUBT.Id);
				},
				"", false
			);
		}

		private void DoRowDouble1Click()
		{
			DoRow1Click();
		}

		private void DoRow2Click()
		{
			CallBackend(DLG,
				(CDatabaseNative db, IntPtr win) =>
				{
					db.dlg_button(win, DLG_120_LBOX_VERBOTEN.Id);
				},
				"", false
			);
		}

		private void DoRowDouble2Click()
		{
			DoRow2Click();
		}

		/// <summary>
		/// Enters edit mode and empties the account list. Setting the focus flag false and then
		/// true raises a change even if it was already true, because Set raises only on an actual
		/// change.
		/// </summary>
		private void DoClear()
		{
			IsKontenprofilEditable = true;
			Dlg_123.DoClear();
			DoRemoveAllAccounts();
			IsTexteditFocused = false;
			IsTexteditFocused = true;
		}

		/// <summary>
		/// After the delete, the selected user is set to null and then back, which makes the setter
		/// fire and reload that user. With no user selected, the account list is cleared.
		/// </summary>
		private void DoDelete()
		{
			IsKontenprofilEditable = false;
			Dlg_123.DoDelete();
			string tmp = Dlg123SelectedUserProxy;
			if (tmp != null)
			{
				Dlg123SelectedUserProxy = null;
				Dlg123SelectedUserProxy = tmp;
			}
			else
			{
				DoRemoveAllAccounts();
			}
		}

		private void DoChange()
		{
			IsKontenprofilEditable = false;
			Dlg_123.DoChange();
		}

		private bool isSaveCommandPending = false;
		/// <summary>
		/// In edit mode the accounts and the user are read before Dlg_123.DoSave, because the save
		/// reloads DLG and empties the lists. Outside edit mode, the backend's save button is
		/// pressed.
		/// </summary>
		private void DoSave()
		{
			if (IsKontenprofilEditable)
			{
				var s = GetAssociatedAccounts();
				var user = Dlg123SelectedUserProxy;

				// Makes the "open_dlg_120" callback raised during the save call Reinit instead of
				// CallBackend.
				isSaveCommandPending = true;
				IsKontenprofilEditable = false;
				Dlg_123.DoSave();
				isSaveCommandPending = false;

				// Setting null first guarantees the second assignment differs from the current
				// value, so the user is reselected and the change is raised.
				Dlg123SelectedUserProxy = null;
				Dlg123SelectedUserProxy = user;

				ReSelectAssociatedAccounts(s);
			}
			else
			{
				CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
				{
					db.dlg_button(win, DLG_120_PUSHBUTTON_SPEI.Id);
				}, "", false);
			}
		}

		/// <summary>
		/// Reads one (Blz, Kto, Bezeichnung) tuple per row of DLG_120_LBOX_ERLAUBT. Column
		/// positions are found by header text, and a header that is missing leaves its index at 0.
		/// Blz cells are read as int?, the other two as string.
		/// </summary>
		private List<Tuple<int?, string, string>> GetAssociatedAccounts()
		{
			var associatedAccounts = new List<Tuple<int?, string, string>>();

			//1. Find column indices
			int indexBlz = 0, indexKto = 0, indexBez = 0;
			for (int i = 0; i < DLG_120_LBOX_ERLAUBT.Columns.Count; i++)
			{
				var col = DLG_120_LBOX_ERLAUBT.Columns[i];
				switch (col.Header as string)
				{
					case "Blz": indexBlz = i; break;
					case "Kto": indexKto = i; break;
					case "Bezeichnung": indexBez = i; break;
				}
			}

			//2. Find the indices given in the rows
			foreach (var row in DLG_120_LBOX_ERLAUBT.Values)
			{
				var cv = row.CellValues;
				int? blz = ((GridCellValue<int?>)cv[indexBlz]).Value;
				string kto = ((GridCellValue<string>)cv[indexKto]).Value;
				string bez = ((GridCellValue<string>)cv[indexBez]).Value;
				associatedAccounts.Add(new Tuple<int?, string, string>(blz, kto, bez));
			}
			return associatedAccounts;
		}

		/// <summary>
		/// For each tuple, finds the first DLG_120_LBOX_VERBOTEN row whose three cells match
		/// exactly (ordinal strings, null-aware Blz) and adds it with a row click plus the add
		/// button. Tuples with no match are skipped.
		/// </summary>
		private void ReSelectAssociatedAccounts(List<Tuple<int?, string, string>> associatedAccounts)
		{
			//1. Find column indices
			int indexBlz = 0, indexKto = 0, indexBez = 0;
			for (int i = 0; i < DLG_120_LBOX_VERBOTEN.Columns.Count; i++)
			{
				var col = DLG_120_LBOX_VERBOTEN.Columns[i];
				switch (col.Header as string)
				{
					case "Blz": indexBlz = i; break;
					case "Kto": indexKto = i; break;
					case "Bezeichnung": indexBez = i; break;
				}
			}

			//2. Find the rows with the indices given in the tuple
			foreach (var tup in associatedAccounts)
			{
				GenericGridRowData row = null;
				foreach (var r in DLG_120_LBOX_VERBOTEN.Values)
				{
					var cv = r.CellValues;
					int? blz = ((GridCellValue<int?>)cv[indexBlz]).Value;
					string kto = ((GridCellValue<string>)cv[indexKto]).Value;
					string bez = ((GridCellValue<string>)cv[indexBez]).Value;

					if (Object.Equals(tup.Item1, blz) && String.Equals(tup.Item2, kto, StringComparison.Ordinal) && String.Equals(tup.Item3, bez, StringComparison.Ordinal))
					{
						row = r;
						break;
					}
				}
				if (row != null)
				{
					DLG_120_LBOX_VERBOTEN.SelectedValues.Clear();
					DLG_120_LBOX_VERBOTEN.SelectedValues.Add(row);
					DoRow2Click();
					DoAddAccount();
				}
			}
			// The save button is pressed once for any non-empty input, even if no row matched.
			if (associatedAccounts.Count > 0)
			{
				CallBackend(DLG,
					(CDatabaseNative db, IntPtr win) =>
					{
						db.dlg_button(win, DLG_120_PUSHBUTTON_SPEI.Id);
					},
					"", false
				);
			}
		}
		#endregion

		/// <summary>
		/// Sends the cancel press to the backend; the dialog may close only when dlg_button returns
		/// 1, so any other value or no call keeps it open.
		/// </summary>
		public override bool ConfirmClose()
		{
			int rc = 0;
			CallBackend(
				DLG, (CDatabaseNative db, IntPtr win) =>
				{
					rc = db.dlg_button(win, DLG_CANCEL.Id);
				},
				"", false
			);
			return rc == 1;
		}

		public override void OnClosed()
		{
			base.OnClosed();
			if (Standalone)
			{
				Dlg_123.OnClosed();
			}
		}

		protected override void ExecuteCancelCommand()  //CancelCommand must be overridden as dlg_cancel does not work in SDI mode
		{
			Close();
		}

		/// <summary>
		/// Only a switch to Dialog changes the size limits, and they are set before the base takes
		/// the new mode.
		/// </summary>
		public override ViewMode ViewMode
		{
			get => base.ViewMode;
			set
			{
				var scalingFactor = GetWindowsScreenScalingFactor();

				if (value == ViewMode.Dialog)
				{
					// The dialog limits of 900×1200 are divided by the DPI scale, so at 125% the
					// result is 720×960.
					MaxHeight = 900 / scalingFactor;
					MaxWidth = 1200 / scalingFactor;
				}
				base.ViewMode = value;
			}
		}

		/// <summary>
		/// A zero window handle gives a Graphics for the whole screen. Its horizontal DPI is
		/// divided by 96, so 144 dpi yields 1.5.
		/// </summary>
		public static double GetWindowsScreenScalingFactor()
		{
			var gr = Graphics.FromHwnd(IntPtr.Zero);
			float dpiX = gr.DpiX;
			return dpiX / 96d; // 1.25 = 125%
		}

		/// <summary>
		/// Reads and writes the user selection of Dlg_123. Assigning the value already selected, or
		/// assigning after destruction, does nothing and raises nothing.
		/// </summary>
		public string Dlg123SelectedUserProxy
		{
			get => Dlg_123.DLG_123_LISTEDIT_USERID.SelectedItem;
			set
			{
				if (!this.IsDestroyed && Dlg_123.DLG_123_LISTEDIT_USERID.SelectedItem != value)
				{
					Dlg_123.DLG_123_LISTEDIT_USERID.SelectedItem = value;
					RaisePropertyChanged(() => Dlg123SelectedUserProxy);
				}
			}
		}
	}

	/// <summary>
	/// One permission entry under a Page. An ac that is present matches IsAllowed false, and
	/// IsDirty reports a difference from that.
	/// </summary>
	public class Menu : Base.PropertyChangedBase
	{
		public Page parent { get; set; }  //manually bound in CreateMenuTree
		public string Name { get; set; }
		public string Key { get; set; }

		public Interfaces.Models.IAccessControl ac;
		/// <summary>
		/// Truth table: ac null and allowed is clean, ac null and disallowed is dirty, ac set and
		/// disallowed is clean, ac set and allowed is dirty.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return !((ac == null) == isAllowed);
			}
		}

		private bool isAllowed = true;
		public bool IsAllowed
		{
			get
			{
				return isAllowed;
			}

			set
			{
				// Writing the parent's own value back makes it raise IsAllowed again. The value is
				// read before the write, so it is unchanged or null, and the children are not
				// reset. parent must be set before this runs.
				if (Set(ref isAllowed, value))
				{
					parent.IsAllowed = parent.IsAllowed;
				}
			}
		}
		
		private bool isEnabled = true;
		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}

			set
			{
				Set(ref isEnabled, value);
			}
		}
	}

	public class Page : Base.PropertyChangedBase
	{
		public string Name { get; set; }
		public ObservableCollection<Menu> Children { get; set; }

		public bool IsDirty
		{
			get
			{
				return Children?.FirstOrDefault(c => c.IsDirty) != null;
			}
		}

		/// <summary>
		/// Tri-state summary: true when no child is disallowed (including null or empty Children),
		/// false when no child is allowed, and null when the children are mixed. For example,
		/// children [true, false] give null.
		/// </summary>
		public bool? IsAllowed
		{
			get
			{
				if (Children?.FirstOrDefault(i => !i.IsAllowed) == null)
				{
					return true;
				}
				if (Children?.FirstOrDefault(i => i.IsAllowed) == null)
				{
					return false;
				}
				return null;
			}

			// A null value, or a value equal to the current summary, skips the loop but still
			// raises the change. Otherwise each child is set, and each changed child refreshes
			// this page again.
			set
			{
				if (IsAllowed != value && value.HasValue)
				{
					foreach (var item in Children)
					{
						item.IsAllowed = value.Value;
					}
				}
				RaisePropertyChanged(() => IsAllowed);
			}
		}
	}
}
