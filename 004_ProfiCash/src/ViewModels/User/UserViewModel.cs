/*
 * Implements a dialog for editing application users that mirrors a backend dialog numbered by DLG,
 * whose controls are exposed as members with numeric Ids. User actions go through CallBackend as
 * dlg_button or dlg_char calls carrying the Id of the control concerned. The view model keeps
 * snapshot fields of the selected user's values so it can detect unsaved edits when another user
 * is picked. Picking a user reloads the list of settings templates, and picking a template assigns
 * it to that user after confirmation. Saving notifies the global change registry under the key
 * "IUser", OnClosed removes the listener added in the constructor, and the backend's reply to the
 * cancel control decides whether the dialog may close.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.User;
using ProfiCash.ViewModels.Base;
using ProfiCash.Views;
using System;
using System.Security.Policy;
using System.Threading.Tasks;

namespace ProfiCash.ViewModels.User
{
    [IoCRegistration(typeof(IUserViewModel), IoCInstantiationType.Transient)]
    public class UserViewModel : BackendViewModel, IUserViewModel
    {
        #region Fields

        /// <summary>
        /// Dialog number passed to every CallBackend call in this class; it matches the DLG_123_
        /// prefix of the control members below.
        /// </summary>
        private const int DLG = 123;
        ICommand resetPasswordCommand;
        ICommand changeCommand;
        ICommand functionProfileCommand;
        ICommand accountProfileCommand;
        ICommand clearCommand;
        ICommand deleteCommand;
        ICommand saveCommand;
        /// <summary>
        /// Set in the constructor and used by DoSave and OnClosed; the same delegate and key must
        /// be passed to AddListener and RemoveListener for the listener to be removed again.
        /// </summary>
        private IGlobalChangeNotifyRegistry globalRegistry;
        private ObservableRangeCollection<string> settingslist = new ObservableRangeCollection<string>();
        /// <summary>
        /// While true, the SelectedSetting setter ignores assignments entirely, so rebuilding
        /// Settingslist cannot store a selection or start saveSettings.
        /// </summary>
        private bool blockChanging = false;

        private string selectedSetting;
        private string templateSettingInformation;
        private bool isIdEditable;
        private bool isSettingEnabled = false;
        /// <summary>
        /// Resolved once when the instance is created; RequestBox and InfoBox show all their
        /// messages through it.
        /// </summary>
        private IMainWindowViewModel mainView = IoC.Get<IMainWindowViewModel>();
        private const string BOXTITLE = "Anwender bearbeiten";
        #endregion Fields

        #region Constructor

        public UserViewModel() : base(Captions.BackstageButton_EditUser)
        {
            // The explicit base call runs the base implementation, not the override below, so the
            // handler wiring and snapshots only happen when the override is called, as
            // ShowUserDialog does.
            base.InitFromModel("");
            RegisterCustomCallback(CustomCallback);
	        globalRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
	        // Listens for "IUser" changes, the key DoSave raises; OnClosed unregisters it.
	        globalRegistry.AddListener(IUserChangedListener, "IUser");
        }

        private void IUserChangedListener(object sender, ChangeArgs args)
        {
        }

        #endregion Constructor

        #region Commands

        public ICommand ResetPasswordCommand => resetPasswordCommand ?? (resetPasswordCommand = new DelegateCommand(DoResetPassword, () => true));
        public ICommand ChangeCommand => changeCommand ?? (changeCommand = new DelegateCommand(DoChange, () => true));
        public ICommand FunctionProfileCommand => functionProfileCommand ?? (functionProfileCommand = new DelegateCommand(DoFunctionProfile, () => true));
        public ICommand AccountProfileCommand => accountProfileCommand ?? (accountProfileCommand = new DelegateCommand(DoAccountProfile, () => true));
        public ICommand ClearCommand => clearCommand ?? (clearCommand = new DelegateCommand(DoClear, () => true));
        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new DelegateCommand(DoDelete, () => true));
        /// <summary>
        /// Only Save has a real CanExecute; every other command is always enabled.
        /// </summary>
        public ICommand SaveCommand => saveCommand ?? (saveCommand = new DelegateCommand(DoSave, CanDoSave));

        private bool CanDoSave()
        {
            // Tests the userid snapshot field, not the live list control, so Save is enabled by
            // the last accepted user selection.
            return !String.IsNullOrEmpty(userid);
        }
        #endregion Commands
        public ObservableRangeCollection<string> Settingslist { get => settingslist;
            set
            {
                Set(ref settingslist, value);
            }
        }
        public string SelectedSetting
        {
            get => selectedSetting;
            set
            {
                if (blockChanging is false)
                {
                    Set(ref selectedSetting, value);
                    // A null value becomes an empty string, and only a non-empty template name
                    // leads to saveSettings.
                    var x = String.Copy(selectedSetting ?? "");
                    if (!String.IsNullOrEmpty(x))
                        saveSettings(x);
                }
            }
        }
        public String TemplateSettingInformation
        {
            get => templateSettingInformation;
            set
            {
                Set(ref templateSettingInformation, value);
            }
        }
        public bool IsIdEditable
        {
            get => isIdEditable;
            set
            {
                
                Set(ref isIdEditable, value);
            }
        }


        public bool IsSettingEnabled
        {
            get => isSettingEnabled;
            set
            {
               
                Set(ref isSettingEnabled, value);
            }
        }

        /// <summary>
        /// Each Id matches the number the command handlers pass to dlg_button or dlg_char, for
        /// example Id 1 here and dlg_button(win, 1) in DoSave.
        /// </summary>
        public CaptionMember DLG_123_PUSHBUTTON_SPEI { get; } = new CaptionMember() { Id = 1, Default = Captions.SaveCaption };
        public CaptionMember DLG_123_PUSHBUTTON_AEN { get; } = new CaptionMember() { Id = 3, Default = Captions.Apr_Umbenennen };
        public CaptionMember DLG_123_PUSHBUTTON_CLR { get; } = new CaptionMember() { Id = 4, Default = Captions.Apr_Neu };
        public CaptionMember DLG_123_PUSHBUTTON_LOE { get; } = new CaptionMember() { Id = 5, Default = Captions.Apr_Loeschen };
        public CaptionMember DLG_123_GROUPBOX_1 { get; } = new CaptionMember() { Id = 6, Default = "" };
        public StringMember DLG_123_TEXT_2 { get; } = new StringMember() { Id = 7 };
        public EditSListMember DLG_123_LISTEDIT_USERID { get; } = new EditSListMember() { Id = 8 };
        public CaptionMember DLG_123_PUSHBUTTON_MENU { get; } = new CaptionMember() { Id = 9, Default = Captions.Apr_FktZuord };
        public StringMember DLG_123_TEXT_43 { get; } = new StringMember() { Id = 10 };
        public SListMember DLG_123_LISTBUTTON_M_PROFIL { get; } = new SListMember() { Id = 11 };
        public CaptionMember DLG_123_PUSHBUTTON_KONTO { get; } = new CaptionMember() { Id = 12, Default = Captions.Apr_KtoZuord };
        public StringMember DLG_123_TEXT_44 { get; } = new StringMember() { Id = 13 };
        public SListMember DLG_123_LISTBUTTON_K_PROFIL { get; } = new SListMember() { Id = 14 };
        public CaptionMember DLG_123_GROUPBOX_2 { get; } = new CaptionMember() { Id = 15, Default = "" };
        public CaptionMember DLG_123_PUSHBUTTON_PASS { get; } = new CaptionMember() { Id = 16, Default = Captions.Apr_PassReset };
        public StringMember DLG_123_TEXT_28 { get; } = new StringMember() { Id = 17 };
        public StringMember DLG_123_EDIT_FEHLANMELDUNGEN { get; } = new StringMember() { Id = 18 };
        public StringMember DLG_123_TEXT_31 { get; } = new StringMember() { Id = 19 };
        public CheckbuttonMember DLG_123_CHECKBOX_ANWENDER_SPERREN { get; } = new CheckbuttonMember() { Id = 20 };
        public StringMember DLG_123_TEXT_35 { get; } = new StringMember() { Id = 21 };
        public StringMember DLG_123_EDIT_PASSTAGE { get; } = new StringMember() { Id = 22 };
        public StringMember DLG_123_TEXT_36 { get; } = new StringMember() { Id = 23 };
        public StringMember DLG_123_TEXT_39 { get; } = new StringMember() { Id = 24 };
        public SListMember DLG_123_LISTBUTTON_TXTSCHL { get; } = new SListMember() { Id = 25 };
        public CheckbuttonMember DLG_123_CHECKBOX_UPDATE { get; } = new CheckbuttonMember() { Id = 26 };
        public StringMember DLG_123_TEXT_23 { get; } = new StringMember() { Id = 27 };
        public StringMember DLG_123_TEXT_24 { get; } = new StringMember() { Id = 28 };
        public StringMember DLG_123_TEXT_25 { get; } = new StringMember() { Id = 29 };
        public StringMember DLG_123_TEXT_26 { get; } = new StringMember() { Id = 30 };
        public CaptionMember DLG_123_PUSHBUTTON_TOP { get; } = new CaptionMember() { Id = 31, Default = "" };
        public CaptionMember DLG_123_PUSHBUTTON_PREV { get; } = new CaptionMember() { Id = 32, Default = "" };
        public CaptionMember DLG_123_PUSHBUTTON_NEXT { get; } = new CaptionMember() { Id = 33, Default = "" };
        public CaptionMember DLG_123_PUSHBUTTON_BOT { get; } = new CaptionMember() { Id = 34, Default = "" };
        /// <summary>
        /// Hides the base member with the same name; Id 2 is the button ConfirmClose sends to the
        /// backend.
        /// </summary>
        public new CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2, Default = Captions.CancelCaption };

        #region Public Methods
        public static void ShowUserDialog(string data)
        {
            try
            {
                UserViewModel uM = new UserViewModel();
                // Initialises the instance a second time, now through the override with the
                // caller's model string, before it is shown as a dialog.
                uM.InitFromModel(data);
                var mainViewService = IoC.Get<INavigationService>();
                mainViewService.ShowDialog(Captions.RibbonButton_CashManagementParameter, uM);

            }
            catch (DlgCreateException)
            {
                // A dialog that cannot be created is dropped silently; the caller gets no signal.
                return;
            }
        }

        public override void InitFromModel(string t = "")
        {

            // An empty model string is replaced by "1148" before it reaches the backend; the
            // callback itself does nothing.
            CallBackend(DLG, (db, win) =>
            {
            }, t == string.Empty ? "1148" : t);

            DLG_123_LISTEDIT_USERID.PropertyChanged += DLG_123_LISTEDIT_USERID_PropertyChanged;
            DLG_123_LISTBUTTON_K_PROFIL.PropertyChanged += DLG_123_LISTBUTTON_K_PROFIL_PropertyChanged;
            DLG_123_LISTBUTTON_M_PROFIL.PropertyChanged += DLG_123_LISTBUTTON_M_PROFIL_PropertyChanged;
            DLG_123_LISTBUTTON_TXTSCHL.PropertyChanged += DLG_123_LISTBUTTON_TXTSCHL_PropertyChanged;
            DLG_123_CHECKBOX_ANWENDER_SPERREN.PropertyChanged += DLG_123_CHECKBOX_ANWENDER_SPERREN_PropertyChanged;
            DLG_123_CHECKBOX_UPDATE.PropertyChanged += DLG_123_CHECKBOX_UPDATE_PropertyChanged;
            // Snapshot of the values as loaded; DLG_123_LISTEDIT_USERID_PropertyChanged compares
            // against these to detect unsaved edits. Null list selections are stored as "", the
            // same form the comparison uses.
            userid = DLG_123_LISTEDIT_USERID.SelectedItem;
            kProfil = DLG_123_LISTBUTTON_K_PROFIL.SelectedItem == null ? "" : DLG_123_LISTBUTTON_K_PROFIL.SelectedItem;
            mProfil = DLG_123_LISTBUTTON_M_PROFIL.SelectedItem == null ? "" : DLG_123_LISTBUTTON_M_PROFIL.SelectedItem;
            txtSchl = DLG_123_LISTBUTTON_TXTSCHL.SelectedItem == null ? "" : DLG_123_LISTBUTTON_TXTSCHL.SelectedItem;
            anwenderSperren = DLG_123_CHECKBOX_ANWENDER_SPERREN.Checked;
            update = DLG_123_CHECKBOX_UPDATE.Checked;
            fehlanmeldungen = DLG_123_EDIT_FEHLANMELDUNGEN.Value;
            passtage = DLG_123_EDIT_PASSTAGE.Value;
            IsSettingEnabled = !string.IsNullOrEmpty(DLG_123_LISTEDIT_USERID.SelectedItem);
            // The collection is replaced under blockChanging, so any SelectedSetting assignment
            // made while the list is rebuilt is ignored.
            blockChanging = true;
            Settingslist = new ObservableRangeCollection<string>();
            Settingslist.AddRange(UserSettingsProvider.GetTemplatesNameList());
            blockChanging = false;

            // Assumes the template list has at least one entry. This assignment runs with the
            // block lifted, so a non-empty first name reaches saveSettings.
            SelectedSetting = Settingslist[0];
            TemplateSettingInformation = "";
        }
        #endregion Public Methods

        #region Eventhandling

        /// <summary>
        /// Values of the currently accepted user, refreshed after each accepted user switch. userid
        /// is also the selection restored when a switch is questioned, and it gates CanDoSave and
        /// saveSettings.
        /// </summary>
        private string userid;
        private string kProfil;
        private string mProfil;
        private string txtSchl;
        private bool anwenderSperren;
        private bool update;
        private string fehlanmeldungen;
        private string passtage;

        /// <summary>
        /// Runs on every PropertyChanged of the checkbox, whatever property changed.
        /// </summary>
        private void DLG_123_CHECKBOX_UPDATE_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                // The handler is detached while Checked is flipped back, so undoing the UI toggle
                // does not call this handler again. The box then shows its prior value when button
                // 26 is sent to the backend.
                DLG_123_CHECKBOX_UPDATE.PropertyChanged -= DLG_123_CHECKBOX_UPDATE_PropertyChanged;
                DLG_123_CHECKBOX_UPDATE.Checked = !DLG_123_CHECKBOX_UPDATE.Checked;
                DLG_123_CHECKBOX_UPDATE.PropertyChanged += DLG_123_CHECKBOX_UPDATE_PropertyChanged;
                db.dlg_button(win, 26);
            }
            );
            // IsSelected is set after the backend call for each change of this checkbox.
            IsSelected = true;
        }

        private void DLG_123_CHECKBOX_ANWENDER_SPERREN_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same pattern as the update checkbox, here for Id 20: revert the toggle without
            // re-entry, then forward the button event.
            CallBackend(DLG, (db, win) =>
            {   
                DLG_123_CHECKBOX_ANWENDER_SPERREN.PropertyChanged -= DLG_123_CHECKBOX_ANWENDER_SPERREN_PropertyChanged;
                DLG_123_CHECKBOX_ANWENDER_SPERREN.Checked = !DLG_123_CHECKBOX_ANWENDER_SPERREN.Checked;
                DLG_123_CHECKBOX_ANWENDER_SPERREN.PropertyChanged += DLG_123_CHECKBOX_ANWENDER_SPERREN_PropertyChanged;
                db.dlg_button(win, 20);
            }
            );
            IsSelected = true;
        }

        /// <summary>
        /// Any property change on a list button is forwarded as a button event with the member's Id
        /// (25, 11 or 14 in these three handlers). The local snapshot fields are left alone.
        /// </summary>
        private void DLG_123_LISTBUTTON_TXTSCHL_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 25);
            });
        }

        private void DLG_123_LISTBUTTON_M_PROFIL_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 11);
            });
        }

        private void DLG_123_LISTBUTTON_K_PROFIL_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 14);
            });
        }

        public void DLG_123_LISTEDIT_USERID_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Detached for the whole method because it assigns
            // DLG_123_LISTEDIT_USERID.SelectedItem itself; it is re-attached at the end on every
            // path.
            DLG_123_LISTEDIT_USERID.PropertyChanged -= DLG_123_LISTEDIT_USERID_PropertyChanged;
            var saveChangedValues = true;
            IsSettingEnabled = !string.IsNullOrEmpty(DLG_123_LISTEDIT_USERID.SelectedItem);
            // The unsaved-edit check runs only for SelectedItem changes. Other property changes go
            // straight to the backend call and snapshot refresh below.
            if (e.PropertyName.Equals("SelectedItem"))
            {
                // Any difference between the snapshot and the live controls counts as an unsaved
                // edit. For example, a snapshot passtage of "30" against a field now showing "45"
                // triggers the question.
                if (kProfil != (DLG_123_LISTBUTTON_K_PROFIL.SelectedItem ?? "") ||
                    mProfil != (DLG_123_LISTBUTTON_M_PROFIL.SelectedItem ?? "") ||
                    txtSchl != (DLG_123_LISTBUTTON_TXTSCHL.SelectedItem ?? "") ||
                    anwenderSperren != DLG_123_CHECKBOX_ANWENDER_SPERREN.Checked ||
                    update != DLG_123_CHECKBOX_UPDATE.Checked ||
                    fehlanmeldungen != DLG_123_EDIT_FEHLANMELDUNGEN.Value ||
                    passtage != DLG_123_EDIT_PASSTAGE.Value)
                {
                    var selectedItem = DLG_123_LISTEDIT_USERID.SelectedItem;

                    // The selection goes back to the previous user first, so the question and
                    // DoSave refer to the user whose data was edited.
                    DLG_123_LISTEDIT_USERID.SelectedItem = userid;
                    var result = RequestBox("Die Daten des Anwenders wurden geändert.\n\nDaten speichern?", MessageBoxButton.YesNoCancel);
                    if (result == MessageBoxResult.Yes)
                    {
                        // DoSave runs while the old user is selected, so both the save button and
                        // the "IUser" notification carry the old id. Afterwards the newly picked
                        // user is selected again.
                        DoSave();
                        DLG_123_LISTEDIT_USERID.SelectedItem = selectedItem;
                    }
                    else if (result == MessageBoxResult.No)
                    {
                        DLG_123_LISTEDIT_USERID.SelectedItem = selectedItem;
                    }
                    else
                    {
                        // Cancel keeps the old user selected and skips the backend call and
                        // snapshot refresh. The edited values stay as they are.
                        saveChangedValues = false;
                    }
                }
            }

            if (saveChangedValues)
            {
                CallBackend(DLG, (db, win) =>
                {
                    // Reports the user list change as a character event for the list's Id 8 before
                    // the controls are read into the snapshot.
                    db.dlg_char(win, 8);
                });

                // Re-snapshot after the backend call, so the next user switch compares against the
                // new user's values.
                userid = DLG_123_LISTEDIT_USERID.SelectedItem;
                kProfil = DLG_123_LISTBUTTON_K_PROFIL.SelectedItem ?? "";
                mProfil = DLG_123_LISTBUTTON_M_PROFIL.SelectedItem ?? "";
                txtSchl = DLG_123_LISTBUTTON_TXTSCHL.SelectedItem ?? "";
                anwenderSperren = DLG_123_CHECKBOX_ANWENDER_SPERREN.Checked;
                update = DLG_123_CHECKBOX_UPDATE.Checked;
                fehlanmeldungen = DLG_123_EDIT_FEHLANMELDUNGEN.Value;
                passtage = DLG_123_EDIT_PASSTAGE.Value;
                blockChanging = true;
                Settingslist.Clear();
                Settingslist.AddRange(UserSettingsProvider.GetTemplatesNameList());
                blockChanging = false;
                // Selecting the first template with the block lifted starts saveSettings when that
                // name is non-empty. As in InitFromModel, at least one entry is expected.
                SelectedSetting = Settingslist[0];
            }

            DLG_123_LISTEDIT_USERID.PropertyChanged += DLG_123_LISTEDIT_USERID_PropertyChanged;
        }

        /// <summary>
        /// Handles commands the backend sends up, registered in the constructor. It returns "0:"
        /// for every command, whether handled, failed or unknown.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            if (command == "open_dlg_128")
            {
                try
                {
                    var vm = IoC.Get<IAsk128DialogViewModel>();
                    vm.InitFromModel(parameter);
                    // The dialog is disposed after ShowDialog returns; if the main window view
                    // model is missing, ShowDialog is skipped and the dialog is still disposed.
                    IoC.Get<IMainWindowViewModel>()?.ShowDialog(Captions.A128_Title1, vm, null);
                    vm.Dispose();
                }
                catch (DlgCreateException)
                {
                    return "0:";
                }
            } else if (command == "open_dlg_120")
            {
                try
                {
                    // Passes this view model along as the second argument to the account profile
                    // dialog.
                    AccountProfileViewModel.ShowAccountProfileDialog(parameter, this);
                }
                catch (DlgCreateException)
                {
                    return "0:";
                }
            }
            return "0:";
        }

        #endregion EventHandling

        #region Commands
        private void DoResetPassword()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 16);
            });
        }

        public void DoFunctionProfile()
        {
            // Opens the function profile dialog only for a user IUserService already returns.
            // Otherwise it formats Apr_UserNotSavedMessage with the selected id and shows it as a
            // message.
            if (IoC.Get<IUserService>().GetUser(DLG_123_LISTEDIT_USERID.SelectedItem) != null) 
                FunctionProfileViewModel.ShowFunctionProfileDialog(DLG_123_LISTEDIT_USERID.SelectedItem, null);
            else
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(string.Format(Captions.Apr_UserNotSavedMessage, DLG_123_LISTEDIT_USERID.SelectedItem), Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
        }

        public void DoAccountProfile()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 12);
            });
        }

        public void DoClear()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 4);
                // Makes the id field editable after the backend handles button 4; DoSave turns it
                // off again.
                IsIdEditable = true;
            });
        }

        public void DoDelete()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 5);
            });
        }

        public void DoChange()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 3);
            });
        }

        public void DoSave()
        {

            CallBackend(DLG, (db, win) =>
            {
                // Order inside the callback: send the save button, notify "IUser" listeners with
                // the selected id, then lock the id field.
                db.dlg_button(win, 1);
                globalRegistry.RaisePropertyChanged("item", IUserChangedListener, "IUser", DLG_123_LISTEDIT_USERID.SelectedItem);
                IsIdEditable = false;
            });
        }
        #endregion Commands

        #region Overrides
        public override bool ConfirmClose()
        {
            // rc starts at 0, so the dialog may close only when rc holds 1 at return, the value
            // dlg_button returns for the cancel control Id 2.
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_button(win, 2);
            });
            return rc == 1;
        }

        public override void OnClosed()
        {
            // Undoes the AddListener from the constructor before the base close logic runs.
            globalRegistry.RemoveListener(IUserChangedListener, "IUser");
            base.OnClosed();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        #endregion Overrides
        private async void saveSettings(string template)
        {
            // The await yields, so the rest of the method runs after the SelectedSetting setter
            // that started it has finished.
            await Task.Delay(1);
            if (string.IsNullOrEmpty(userid))
            {
                // Without an accepted user there is nothing to assign to, and the method stops
                // after this hint.
                InfoBox("Bitte zuerst einen Benutzer auswählen.");
                return;
            }
            if (this.RequestBox("Wollen Sie die Einstellungsvorlage '" + template + "'\ndem Anwender '" + userid + "' zuordnen?\nDie Vorlage wird sofort aktiv.",
                           MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string usedTemplate = "";
             
                // usedTemplate is filled through the ref parameter and then shown in the
                // confirmation message.
                UserSettingsProvider.SaveTemplateAsUserConfig(
                    userid,
                    template, ref usedTemplate);
                this.InfoBox("Die Einstellungsvorlage '" + template + "' wurde als\n" + usedTemplate + "\ngespeichert.");
            }
            else
            {
                // Declining resets the selection to the first template.
                SelectedSetting = Settingslist[0];
            }
        }
        private MessageBoxResult RequestBox(string text, MessageBoxButton buttons)
        {
                // Question box with the dialog's fixed title and OK as its default result; callers
                // compare the return against Yes, No or OK depending on the buttons they asked
                // for.
                var result = mainView.ShowMessageBox(text, BOXTITLE, buttons, MessageBoxImage.Question, MessageBoxResult.OK);
                return result;
        }
        private MessageBoxResult InfoBox(string text)
        {
            // Informational box with a single OK button and the same title; callers ignore its
            // result.
            var result = mainView.ShowMessageBox(text, BOXTITLE, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            return result;
        }
    }
}
