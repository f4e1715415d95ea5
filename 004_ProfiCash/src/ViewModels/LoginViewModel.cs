/*
 * A login dialog model that mirrors a native backend dialog, addressed through CallBackend with
 * DIALOG_ID. It binds the company and user lists, the password fields and the OK and cancel
 * buttons to that dialog's controls. InitFromModel must run first: it syncs with the backend,
 * subscribes to both lists' PropertyChanged events, aligns the selection indexes, applies a
 * company preselection, registers the custom callback and evaluates the password-reset state. OK
 * validates the new-password pair, then presses backend button 1 on a worker thread and closes on
 * success; cancel and close press button 2, and closeNeedsBackendCall ensures this happens at most
 * once per path. For the user "master", check_pwreset reads the selected company's record, and may
 * query and decrypt a reset-request reply, to set PasswordRequestMode.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Data.Extensions;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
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
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Security.Cryptography;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ILoginViewModel), IoCInstantiationType.PerRequest)]
    public class LoginViewModel : BackendViewModel, ILoginViewModel
    {

        /// <summary>
        /// Passed to every CallBackend call. The member Ids below are control numbers inside this
        /// dialog: OK (1) and Abbrechen (2) match the button numbers sent through dlg_button, and
        /// the company list (4) matches the dlg_char call in CompanyEditValueChanged.
        /// </summary>
        private const int DIALOG_ID = 101;

        public LoginViewModel() : base(string.Empty)
        {
        }

        #region Captions

        public CaptionMember DLG_101_PUSHBUTTON_PW_AENDERN { get; } = new CaptionMember { Id = 9, Default = "Passwort ändern" };
        public CaptionMember DLG_101_TEXT_1 { get; } = new CaptionMember { Id = 14, Default = "Profi cash" };
        public CaptionMember DLG_101_TEXT_2 { get; } = new CaptionMember { Id = 15 };
        public CaptionMember DLG_101_TEXT_3 { get; } = new CaptionMember { Id = 16 };
        public CaptionMember DLG_101_TEXT_4 { get; } = new CaptionMember { Id = 17 };
        public CaptionMember DLG_101_TEXT_5 { get; } = new CaptionMember { Id = 3, Default = "Firma" };
        public CaptionMember DLG_101_TEXT_6 { get; } = new CaptionMember { Id = 5, Default = "Anwender" };
        public CaptionMember DLG_101_TEXT_PASS { get; } = new CaptionMember { Id = 7, Default = "Passwort" };
        public CaptionMember DLG_101_TEXT_PASS_NEU { get; } = new CaptionMember { Id = 10, Default = "Neues Passwort" };
        public CaptionMember DLG_101_TEXT_PASS_WIED { get; } = new CaptionMember { Id = 12, Default = "Passwort wiederholen" };
        public CaptionMember DLG_101_TEXT_STATUS_1 { get; } = new CaptionMember { Id = 18 };
        public CaptionMember DLG_101_TEXT_STATUS_2 { get; } = new CaptionMember { Id = 19 };
        public CaptionMember DLG_OK { get; } = new CaptionMember { Id = 1, Default = "OK" };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = "Abbrechen" };

        #endregion

        #region SingleContexts
        
        /// <summary>
        /// Company entries are strings of the form "number name"; Firma, ExtractNummerFromFirmaName
        /// and check_pwreset parse the leading number from them.
        /// </summary>
        public EditSListMember DLG_101_EDIT_FRM_NR { get; } = new EditSListMember { Id = 4 };
        public EditSListMember DLG_101_LISTEDIT_USER { get; } = new EditSListMember { Id = 6 };
        
        /// <summary>
        /// The two new-password members also receive the plaintext held in PwdNeu and PwdWdh
        /// through those properties' setters.
        /// </summary>
        public SecureStringMember DLG_101_EDIT_PASS { get; } = new SecureStringMember { Id = 8 };
        public SecureStringMember DLG_101_EDIT_PASS_NEU { get; } = new SecureStringMember { Id = 11 };
        public SecureStringMember DLG_101_EDIT_PASS_WIED { get; } = new SecureStringMember { Id = 13 };

        #endregion

        #region AdditionalProperties and Commands

        private ICommand newPasswordCommand;
        /// <summary>
        /// Each command is created on first read and then cached in its backing field.
        /// </summary>
        public ICommand NewPasswordCommand => newPasswordCommand ?? (newPasswordCommand = new DelegateCommand(ExecuteNewPasswordCommand));
        
        private ICommand newCompanyCommand;
        public ICommand NewCompanyCommand => newCompanyCommand ?? (newCompanyCommand = new DelegateCommand(ExecuteNewCompanyCommand));
        
        private ICommand firmaKeyDownCommand;
        public ICommand FirmaKeyDownCommand => firmaKeyDownCommand ?? (firmaKeyDownCommand = new DelegateCommand<System.Windows.Input.KeyEventArgs>(ExecuteFirmaKeyDownCommand));

        private ICommand userKeyDownCommand;
        public ICommand UserKeyDownCommand => userKeyDownCommand ?? (userKeyDownCommand = new DelegateCommand<System.Windows.Input.KeyEventArgs>(ExecuteUserKeyDownCommand));

        private ICommand lostNewPwdFocusCommmand;
        public ICommand LostNewPwdFocusCommmand => lostNewPwdFocusCommmand ?? (lostNewPwdFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostNewPwdFocus));
        /// <summary>
        /// Bound to a focus-change event: NewValue false means focus has left the field, so
        /// validation runs on leaving it, not on entering it.
        /// </summary>
        private void LostNewPwdFocus(DependencyPropertyChangedEventArgs obj)
        {
            if (obj.NewValue.Equals(false))
            {
                ValidatePwd();
            }
        }
        
        private ICommand lostPwdWdhFocusCommmand;
        public ICommand LostPwdWdhFocusCommmand => lostPwdWdhFocusCommmand ?? (lostPwdWdhFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostPwdWdhFocus));
        private void LostPwdWdhFocus(DependencyPropertyChangedEventArgs obj)
        {
            if (obj.NewValue.Equals(false))
            {
                ValidatePwdWdh();
            }
        }

		public string BankSplashImage => BankHelper.BankSplashImageFilename;

		/// <summary>
		/// Evaluated on each read, so the result follows the file system at the time of binding.
		/// </summary>
		public bool BankSplashImageAvailable => System.IO.File.Exists(BankSplashImage);

        /// <summary>
        /// Cached name of the selected user; Login compares it with "master". UserListeChanged and
        /// InitFromModel refresh it.
        /// </summary>
        private string user;
        
        private bool newPasswordRequestVisible;
        
        public bool NewPasswordRequestVisible
        {
            get => newPasswordRequestVisible;
            set => Set(ref newPasswordRequestVisible, value);
        }

        private string newPasswordRequesttext;
        
        public string NewPasswordRequestText
        {
            get => newPasswordRequesttext;
            set => Set(ref newPasswordRequesttext, value);
        }

        private int passwordRequestMode;
        /// <summary>
        /// Drives the reset button. 0 hides it, 1 and 2 show it as "Passwort zurücksetzen", and 3
        /// shows it as "Passwort erstellen". Any other value leaves the visibility and text
        /// unchanged. The mode is also handed to the new-password dialog.
        /// </summary>
        public int PasswordRequestMode
        {
            get => passwordRequestMode;
            set
            {
                Set(ref passwordRequestMode, value);
                switch (passwordRequestMode)
                {
                    case 0:
                        NewPasswordRequestVisible = false;
                        break;
                    case 1:
                    case 2:
                        NewPasswordRequestVisible = true;
                        NewPasswordRequestText = "Passwort zurücksetzen";
                        break;
                    case 3:
                        NewPasswordRequestVisible = true;
                        NewPasswordRequestText = "Passwort erstellen";
                        break;
                }
            }
        }

        private string pwdNeu;
        public string PwdNeu
        {
            get => pwdNeu;
            // The secure member is filled before the change notification, so bindings that react
            // to it already see the new secure value.
            set
            {
                DLG_101_EDIT_PASS_NEU.FromString(value);
                Set(ref pwdNeu, value);
            }
        }

        private string pwdWdh;
        public string PwdWdh
        {
            get => pwdWdh;
            set
            {
                DLG_101_EDIT_PASS_WIED.FromString(value);
                Set(ref pwdWdh, value);
            }
        }

        public string PasswortAufbau => LoginUtil.CORRECT_PWD_MESSAGE;

        private int activeUserIndex;

        /// <summary>
        /// The inequality guard stops a loop. Writing SelectedItem raises PropertyChanged, which
        /// runs UserListeChanged, which sets this property again with the same index and then stops
        /// here. Only a non-null entry is written back, so an index of -1 leaves the backend
        /// selection alone.
        /// </summary>
        public int ActiveUserIndex
        {
            get => activeUserIndex;
            set
            {
                if(value != activeUserIndex)
                {
                    Set<int>(ref activeUserIndex, value);
                    string userAtIndex;
                    new List<string>(DLG_101_LISTEDIT_USER.AsEnumerable).TryGetValue(activeUserIndex, out userAtIndex);
                    if(userAtIndex != null)
                    {
                        DLG_101_LISTEDIT_USER.SelectedItem = userAtIndex;
                    }
                }
            }
        }

        private int activeFirmaIndex;
        /// <summary>
        /// Same guard as ActiveUserIndex: writing SelectedItem re-enters through
        /// DLG_101_EDIT_FRM_NR_PropertyChanged with an equal index, and the recursion ends there.
        /// </summary>
        public int ActiveFirmaIndex {
            get => activeFirmaIndex;
            set
            {
                if(value != activeFirmaIndex)
                {
                    Set(ref activeFirmaIndex, value);
                    string firmaAtIndex;
                    new List<string>(DLG_101_EDIT_FRM_NR.AsEnumerable).TryGetValue(activeFirmaIndex, out firmaAtIndex);
                    if (firmaAtIndex != null)
                    {
                        DLG_101_EDIT_FRM_NR.SelectedItem = firmaAtIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot of the company entries, replaced by FirmenListeChanged. Index lookups and
        /// GetAllFirmenNummern read this copy, not the live list.
        /// </summary>
        private List<string> firmenList = new List<string>();
        /// <summary>
        /// Set by NeueFirmaAnlegen and read in CustomCallback when the backend asks for
        /// "open_dlg_117" during that login.
        /// </summary>
        public string NeueFirmaName { get; set; }
        /// <summary>
        /// True when the first backend call in InitFromModel returned 2; FirmaExists then reports
        /// false for every number.
        /// </summary>
        public bool IsNeuanlageErforderlich { get; set; }
        #endregion

        /// <summary>
        /// After the login attempt, both new-password fields are cleared whether or not the login
        /// succeeded. Clearing them also empties the matching secure members through the setters.
        /// </summary>
        protected override async void ExecuteOkCommand()
        {
            await Login();
            if (!string.IsNullOrEmpty(PwdNeu))
            {
                PwdNeu = string.Empty;
            }

            if (!string.IsNullOrEmpty(PwdWdh))
            {
                PwdWdh = string.Empty;
            }
        }

        /// <summary>
        /// isLoggingIn blocks a second login while one is running, and it also disables OK through
        /// CanExecuteOkCommand.
        /// </summary>
        private bool isLoggingIn;
        private async Task Login()
        {
            if (!isLoggingIn)
            {
                // During maintenance only the user "master" may continue; everyone else gets a
                // message and no backend call is made.
                if (IsInMaintenanceMode() && !"master".Equals(user))
                {
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox("Aktuell ist der Wartungsmodus für ProfiCash aktiv.\nBitte versuchen Sie es später noch einmal.", "Wartungsmodus", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    return;
                }
                Validierung();
                if (!HasErrors)
                {
                    isLoggingIn = true;
                    // Cleared so that a Close triggered by a successful login does not make
                    // ConfirmClose press the cancel button afterwards.
                    closeNeedsBackendCall = false;
                    await Task.Run(() =>
                    {
                        // Runs on a worker thread. A dlg_button result of 1 for button 1 counts as
                        // success, and Close is marshalled to the UI thread through the
                        // dispatcher.
                        CallBackend(DIALOG_ID, (db, win) => 
                        {
                            var loginResult = db.dlg_button(win, 1) == 1;
                            
                            if (loginResult)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    Close();
                                });
                            }
                        });
                    });
                    isLoggingIn = false;
                    closeNeedsBackendCall = true;
                    // For "master", the reset state is re-evaluated after the attempt, since the
                    // backend may have changed the company record.
                    if ("master".Equals(user))
                    {
                        check_pwreset();
                    }
                }
            }
        }

        /// <summary>
        /// Reads "aktiv", "beginn" and "ende" from the WARTUNGSMODUS section, treating
        /// DateTime.MinValue as not set. The mode is active only when aktiv is above 0 and now lies
        /// within the bounds that are set. Example: aktiv = 1 with no beginn and an ende in the
        /// past returns false, while aktiv = 1 with neither bound set returns true.
        /// </summary>
        private bool IsInMaintenanceMode()
        {
            string wartungsmodus = "WARTUNGSMODUS";
            IConfigurationService conf = IoC.Get<IConfigurationService>();
            bool conf_value_active = conf.GetValue<int>("aktiv", wartungsmodus, ConfigFile.ProfiCash) > 0;
            DateTime? conf_value_beginn = conf.GetValue<DateTime>("beginn", wartungsmodus, ConfigFile.ProfiCash);
            if (conf_value_beginn == DateTime.MinValue) conf_value_beginn = null;
            DateTime? conf_value_ende = conf.GetValue<DateTime>("ende", wartungsmodus, ConfigFile.ProfiCash);
            if (conf_value_ende == DateTime.MinValue) conf_value_ende = null;

            if (!conf_value_active) return false;
            DateTime now = DateTime.Now;
            if (conf_value_beginn.HasValue && conf_value_beginn.Value > now) return false;
            if (conf_value_ende.HasValue && conf_value_ende.Value < now) return false;
            return true;
        }

        /// <summary>
        /// OK needs a selected user, a selected company and a non-empty password, and no login may
        /// already be running.
        /// </summary>
        protected override bool CanExecuteOkCommand() => !isLoggingIn && DLG_101_LISTEDIT_USER.SelectedItem != null && DLG_101_EDIT_FRM_NR.SelectedItem != null && (!string.IsNullOrEmpty(DLG_101_EDIT_PASS.AsString()));
        protected override void ExecuteCancelCommand()
        {
            // Unsubscribing first keeps backend-driven list changes during shutdown from
            // re-running the sync handlers.
            DLG_101_EDIT_FRM_NR.PropertyChanged -= DLG_101_EDIT_FRM_NR_PropertyChanged;
            DLG_101_LISTEDIT_USER.PropertyChanged -= DLG_101_LISTEDIT_USER_PropertyChanged;
            Cancel();
        }
        protected override bool CanExecuteCancelCommand() => true;

        private bool closeNeedsBackendCall = true;
        /// <summary>
        /// Always allows the close. It presses backend button 2 unless Login or Cancel has already
        /// cleared closeNeedsBackendCall for this close.
        /// </summary>
        public override bool ConfirmClose()
        {
            DLG_101_EDIT_FRM_NR.PropertyChanged -= DLG_101_EDIT_FRM_NR_PropertyChanged;
            DLG_101_LISTEDIT_USER.PropertyChanged -= DLG_101_LISTEDIT_USER_PropertyChanged;
            if (closeNeedsBackendCall)
            {
                CallBackend(DIALOG_ID, (db, win) => { db.dlg_button(win, 2); });
            }
            return true;
        }

        public void Cancel()
        {
            // Cleared before the backend call, because Close inside the callback reaches
            // ConfirmClose, which would otherwise press button 2 a second time.
            closeNeedsBackendCall = false;
            CallBackend(DIALOG_ID, (db, win) => 
            { 
                db.dlg_button(win, 2);
                closeNeedsBackendCall = false;
                Close();
            });
        }

        /// <summary>
        /// Clears the secure password values and the plaintext mirrors. The PwdNeu and PwdWdh
        /// setters also push the empty string into their secure members.
        /// </summary>
        public override void Dispose()
        {
            DLG_101_EDIT_PASS.Value?.Clear();
            DLG_101_EDIT_PASS_NEU.Value?.Clear();
            DLG_101_EDIT_PASS_WIED.Value?.Clear();
            this.PwdNeu = string.Empty;
            this.PwdWdh = string.Empty;
            GC.Collect();
        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel(t);

            // The empty callback only contacts the backend dialog; its return value of 2 marks
            // that a new company must be created first.
            int result = CallBackend(DIALOG_ID, (db, win) => { });
            if (result == 2)
            {
                IsNeuanlageErforderlich = true;
            }
            else
            {
                IsNeuanlageErforderlich = false;
            }

            // Subscriptions start only after the initial backend sync, so the handlers see an
            // already populated dialog.
            DLG_101_EDIT_FRM_NR.PropertyChanged += DLG_101_EDIT_FRM_NR_PropertyChanged;
            DLG_101_LISTEDIT_USER.PropertyChanged += DLG_101_LISTEDIT_USER_PropertyChanged;

            user = DLG_101_LISTEDIT_USER.SelectedItem;
            FirmenListeChanged();
            UserListeChanged();
            if (Application.Current.Properties.Contains("LOGIN_COMPANY_PRESELECTION"))
            {
                // The stored number is formatted to four digits, so 7 becomes "0007", and the
                // first entry starting with it is selected. That selection fires the company
                // handler like a user choice.
                string closingKey = ((Int32)Application.Current.Properties["LOGIN_COMPANY_PRESELECTION"]).ToString("0000");
                foreach (string firma in DLG_101_EDIT_FRM_NR.AsEnumerable)
                {
                    if (firma.StartsWith(closingKey))
                    {
                        DLG_101_EDIT_FRM_NR.SelectedItem = firma;
                        break;
                    }
                }
            }

            RegisterCustomCallback(CustomCallback);

            // Run last, once the selections and indexes are in place, since it parses the selected
            // company.
            check_pwreset();
        }

        private void DLG_101_EDIT_FRM_NR_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // isUpdatingFromBackend is raised around the backend notification so the user-list
            // handler ignores the changes it causes. The user state and the reset mode are then
            // synced once, explicitly.
            if (e.PropertyName == "SelectedItem")
            {
                isUpdatingFromBackend = true;
                CompanyEditValueChanged();
                ActiveFirmaIndex = firmenList.IndexOf(DLG_101_EDIT_FRM_NR.SelectedItem);
                UserListeChanged();
                check_pwreset();
                isUpdatingFromBackend = false;
            } else if (e.PropertyName == "AsEnumerable")
            {
                FirmenListeChanged();
            }
        }

        private void FirmenListeChanged()
        {
            firmenList = new List<string>(DLG_101_EDIT_FRM_NR.AsEnumerable);
            ActiveFirmaIndex = firmenList.IndexOf(DLG_101_EDIT_FRM_NR.SelectedItem);
        }

        private void DLG_101_LISTEDIT_USER_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignored while a company change is being pushed to the backend; the company handler
            // performs the same sync itself afterwards.
            if (isUpdatingFromBackend) return;
            if (e.PropertyName == "SelectedItem")
            {
                UserListeChanged();
                check_pwreset();
            }
            else if (e.PropertyName == "AsEnumerable")
            {
                UserListeChanged();
                check_pwreset();
            }
        }

        /// <summary>
        /// Recomputes the user index from the live list. IndexOf returns -1 when nothing is
        /// selected.
        /// </summary>
        private void UserListeChanged()
        {
            List<string> users = new List<string>(DLG_101_LISTEDIT_USER.AsEnumerable);
            ActiveUserIndex = users.IndexOf(DLG_101_LISTEDIT_USER.SelectedItem);
            user = DLG_101_LISTEDIT_USER.SelectedItem;
        }

        /// <summary>
        /// Only "open_dlg_117" is handled: a company management model saves the pending new company
        /// name and is closed again. Every request, handled or not, is answered with "0:".
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            if (s == "open_dlg_117")
            {
                // saving company
                using (var win = IoC.Get<ICompanyManagementViewModel>())
                {
                    win.InitFromModel();
                    win.SaveCompanyName(NeueFirmaName);
                    win.Close();
                }
            }
            return "0:";
        }

        private void Validierung()
        {
            ValidatePwd();
            ValidatePwdWdh();
        }

        public void ValidatePwd()
        {
            // The second argument of Validate flags an error, as the mismatch check in
            // ValidatePwdWdh shows. An empty new password clears the PwdNeu error, and the repeat
            // field is rechecked whenever the new password is empty or the repeat has text.
            if (!string.IsNullOrEmpty(PwdNeu))
            {
                Validate("PwdNeu", LoginUtil.checkPwd(PwdNeu), LoginUtil.CORRECT_PWD_MESSAGE);
                if (!string.IsNullOrEmpty(PwdWdh))
                {
                    ValidatePwdWdh();
                }
            } else
            {
                Validate("PwdNeu", false, "");
                ValidatePwdWdh();
            }
        }

        public void ValidatePwdWdh()
        {
            // Both fields empty, or both equal, means no error; any difference sets the repeat
            // error.
            Validate("PwdWdh", PwdNeu != PwdWdh, Captions.Login_WrongPwdWdh);
        }

        /// <summary>
        /// Fills the company, user and password members as if typed, with the same password in both
        /// the current and new fields, then runs the normal login. NeueFirmaName stays available
        /// for the backend's "open_dlg_117" callback.
        /// </summary>
        public async Task NeueFirmaAnlegen(string firmenNummer, string firmenName, string pwd, string pwdWdh, string anwender)
        {
            DLG_101_EDIT_FRM_NR.SelectedItem = firmenNummer;
            DLG_101_EDIT_PASS_NEU.FromString(pwd);
            DLG_101_EDIT_PASS.FromString(pwd);
            DLG_101_EDIT_PASS_WIED.FromString(pwdWdh);
            DLG_101_LISTEDIT_USER.SelectedItem = anwender;
            NeueFirmaName = firmenName;
            await Login();
        }

        private bool isUpdatingFromBackend;

        private void CompanyEditValueChanged()
        {
            // Reports the change of control 4, the company list, to the backend, which can then
            // refill dependent controls such as the user list.
            CallBackend(DIALOG_ID, (db, win) => { db.dlg_char(win, 4); });
        }

        /// <summary>
        /// The mode is refreshed before the dialog is opened, because Init receives it; the dialog
        /// is shown only when Init returns 0. The password field is cleared afterwards and the mode
        /// recomputed, since the request state may have changed.
        /// </summary>
        private void ExecuteNewPasswordCommand()
        {
            check_pwreset();
            INewPasswordViewModel passwordViewModel = IoC.Get<INewPasswordViewModel>();
            int passwordSuccess = passwordViewModel.Init(user, DLG_101_EDIT_FRM_NR.SelectedItem, PasswordRequestMode);
            if (passwordSuccess == 0) {
                IoC.Get<IMainWindowViewModel>()
                    .ShowDialog(string.Empty, passwordViewModel);
                passwordViewModel.Dispose();
            }
            DLG_101_EDIT_PASS.FromString(string.Empty);
            check_pwreset();
        }

        private void ExecuteNewCompanyCommand()
        {
            INewCompanyViewModel newCompanyViewModel = IoC.Get<INewCompanyViewModel>();
            // The new-company dialog gets this instance back, so it can call NeueFirmaAnlegen,
            // GetNaechsteFreieFirmennummer and FirmaExists.
            newCompanyViewModel.LoginViewModel = this;
            IoC.Get<IMainWindowViewModel>()
                .ShowDialog(Captions.Login_FirmenanlageTitel, newCompanyViewModel);
            newCompanyViewModel.Dispose();
        }

        /// <summary>
        /// Returns the smallest positive number not in use. Example: companies 1, 2 and 4 give "3",
        /// and an empty list gives "1".
        /// </summary>
        public string GetNaechsteFreieFirmennummer()
        {
            List<int> firmenNummern = GetAllFirmenNummern();

            for (int nummer = 1; nummer < Int32.MaxValue; nummer++)
            {
                if (!firmenNummern.Contains(nummer))
                {
                    return nummer.ToString();
                }
            }
            return "1";
        }

        public bool FirmaExists(string firmenNummer)
        {
            if (IsNeuanlageErforderlich) return false;
            // int.Parse throws when firmenNummer is not numeric.
            return GetAllFirmenNummern().Contains(int.Parse(firmenNummer));
        }

        private List<int> GetAllFirmenNummern()
        {
            List<int> firmenNummern = new List<int>();
            foreach (string firmenNummerName in firmenList)
            {
                int firmenNummer = ExtractNummerFromFirmaName(firmenNummerName);
                firmenNummern.Add(firmenNummer);
            }
            return firmenNummern;
        }

        /// <summary>
        /// Type-ahead search. Starting after the current selection and wrapping around, it checks
        /// at most Count entries and selects the first user whose upper-cased name starts with the
        /// pressed character. Example: with [Anna, Bert, Andi], Anna selected and A pressed, Bert
        /// and then Andi are checked, and index 2 is chosen. With no selection, IndexOf returns -1
        /// and the search starts at index 0.
        /// </summary>
        private void ExecuteUserKeyDownCommand(System.Windows.Input.KeyEventArgs eventArgs)
        {
            var key = eventArgs.Key;
            if(KeyToCharDictionary.ContainsKey(key))
            {
                string nextChar;
                KeyToCharDictionary.TryGetValue(key, out nextChar);
                List<string> userList = new List<string>(DLG_101_LISTEDIT_USER.AsEnumerable);
                int selectedIndex = userList.IndexOf(DLG_101_LISTEDIT_USER.SelectedItem);
                int nextIndex = selectedIndex + 1;
                for (int i = 0; i < userList.Count; i++)
                {
                    if(nextIndex >= userList.Count)
                    {
                        nextIndex = 0;
                    }
                    string user;
                    userList.TryGetValue(nextIndex, out user);
                    if (user.ToUpper().StartsWith(nextChar))
                    {
                        ActiveUserIndex = nextIndex;
                        return;
                    }
                    nextIndex++;
                }
            }
        }

        /// <summary>
        /// Same wrap-around search as for users, but an entry matches when either its number or its
        /// upper-cased name starts with the key. Example: pressing 1 on "12 Filiale" matches
        /// through the number.
        /// </summary>
        private void ExecuteFirmaKeyDownCommand(System.Windows.Input.KeyEventArgs eventArgs)
        {
            var key = eventArgs.Key;
            if (KeyToCharDictionary.ContainsKey(key))
            {
                string nextChar;
                KeyToCharDictionary.TryGetValue(key, out nextChar);
                List<string> firmaList = new List<string>(DLG_101_EDIT_FRM_NR.AsEnumerable);
                int selectedIndex = firmaList.IndexOf(DLG_101_EDIT_FRM_NR.SelectedItem);
                int nextIndex = selectedIndex + 1;
                for (int i = 0; i < firmaList.Count; i++)
                {
                    if (nextIndex >= firmaList.Count)
                    {
                        nextIndex = 0;
                    }
                    string firma;
                    firmaList.TryGetValue(nextIndex, out firma);
                    Firma firmaObj = new Firma(firma);
                    if (firmaObj.Nummer.ToString().StartsWith(nextChar) || firmaObj.Name.ToUpper().StartsWith(nextChar))
                    {
                        ActiveFirmaIndex = nextIndex;
                        return;
                    }
                    nextIndex++;
                }
            }
        }

        private static int ExtractNummerFromFirmaName(string nummerName)
        {
            // Takes the first space-separated token, so "12 Filiale" yields 12 and "0007 Filiale"
            // yields 7; a non-numeric token makes Int32.Parse throw.
            string nummer = nummerName.Split(new[] { ' ' }, 2)[0];
            int nummerInt = Int32.Parse(nummer);
            return nummerInt;
        }

        /// <summary>
        /// Splits a company entry at the first space into number and name. An entry without a space
        /// has no second part, and reading Name then throws.
        /// </summary>
        public class Firma
        {
            public string Name { get; set; }
            public int Nummer { get; set; }

            public Firma(string nummerName)
            {
                var firmaSplit = nummerName.Split(new[] { ' ' }, 2);
                Nummer = Int32.Parse(firmaSplit[0].Trim());
                Name = firmaSplit[1].Trim();
            }
        }

        /// <summary>
        /// Only D1 to D9 and A to Z are mapped; D0, numpad keys and all other keys are ignored by
        /// both key-down handlers.
        /// </summary>
        private static Dictionary<System.Windows.Input.Key, string> KeyToCharDictionary = new Dictionary<System.Windows.Input.Key, string>
        {
            { System.Windows.Input.Key.D1, "1" },
            { System.Windows.Input.Key.D2, "2" },
            { System.Windows.Input.Key.D3, "3" },
            { System.Windows.Input.Key.D4, "4" },
            { System.Windows.Input.Key.D5, "5" },
            { System.Windows.Input.Key.D6, "6" },
            { System.Windows.Input.Key.D7, "7" },
            { System.Windows.Input.Key.D8, "8" },
            { System.Windows.Input.Key.D9, "9" },
            { System.Windows.Input.Key.A, "A" },
            { System.Windows.Input.Key.B, "B" },
            { System.Windows.Input.Key.C, "C" },
            { System.Windows.Input.Key.D, "D" },
            { System.Windows.Input.Key.E, "E" },
            { System.Windows.Input.Key.F, "F" },
            { System.Windows.Input.Key.G, "G" },
            { System.Windows.Input.Key.H, "H" },
            { System.Windows.Input.Key.I, "I" },
            { System.Windows.Input.Key.J, "J" },
            { System.Windows.Input.Key.K, "K" },
            { System.Windows.Input.Key.L, "L" },
            { System.Windows.Input.Key.M, "M" },
            { System.Windows.Input.Key.N, "N" },
            { System.Windows.Input.Key.O, "O" },
            { System.Windows.Input.Key.P, "P" },
            { System.Windows.Input.Key.Q, "Q" },
            { System.Windows.Input.Key.R, "R" },
            { System.Windows.Input.Key.S, "S" },
            { System.Windows.Input.Key.T, "T" },
            { System.Windows.Input.Key.U, "U" },
            { System.Windows.Input.Key.V, "V" },
            { System.Windows.Input.Key.W, "W" },
            { System.Windows.Input.Key.X, "X" },
            { System.Windows.Input.Key.Y, "Y" },
            { System.Windows.Input.Key.Z, "Z" },
        };

        private void check_pwreset()
        {
            // Applies only to "master". Otherwise, or when the selected company has no record, the
            // mode is 0.
            if ("master".Equals(DLG_101_LISTEDIT_USER.SelectedItem))
            {
                int fnr = Int32.Parse(DLG_101_EDIT_FRM_NR.SelectedItem.Split(' ').GetValue(0).ToString());
                ICompanyService cs = IoC.Get<ICompanyService>();
                ICompany fbst = cs.GetByPK(fnr);
                if (fbst == null)
                {
                    PasswordRequestMode = 0;
                }
                else if (fbst.PwrFbst > 0)
                {
                    PasswordRequestMode = 1;
                    if (fbst.PwrStat == 1)
                    {
                        int pwdAntragResult = PasswortAntragPruefen();
                        if (pwdAntragResult == 0)
                        {
                            PasswordRequestMode = 2;
                        }
                        else if (pwdAntragResult == 2)
                        {
                            PasswordRequestMode = 3;
                        }
                        else
                        {
                            PasswordRequestMode = 1;
                            String nachricht = String.Format("Ihr Antrag auf Rücksetzung des Passwortes vom {0} wurde abgelehnt oder ist verfallen.\nSie können jedoch einen neuen Antrag stellen.", fbst.PwrDate);
                            RequestBox("Hinweis", nachricht);
                        }
                    } else if (fbst.PwrStat == 2)
                    {
                        PasswordRequestMode = 3;
                    } else
                    {
                        PasswordRequestMode = 1;
                    }
                }
                else
                {
                    PasswordRequestMode = 0;
                    if (fbst.PwrStat != 0) // es gibt noch eine alte Anfrage, die jetzt verfallen ist
                    {
                        fbst.PwrStat = 0;
                        cs.Update(fbst);
                    }
                }
            }
            else
            {
                PasswordRequestMode = 0;
            }
        }

        /// <summary>
        /// Asks the native layer about the pending request (mode 2) for the selected company,
        /// filling 500-byte receive and transmit buffers. A one-character reply returns 0, or 1
        /// after clearing PwrStat when the reply is "1". A longer reply is decrypted and verified,
        /// returning 2 on a match and -2 otherwise. An empty reply keeps -1.
        /// </summary>
        private int PasswortAntragPruefen()
        {
            int pwdAntragResult = -1;
            var pwdHttpRx = new byte[500];
            var pwdHttpTx = new byte[500];
            CDatabaseNative db = new CDatabaseNative();
            int ret = db.master_passwort_antrag((ushort)2, DLG_101_EDIT_FRM_NR.SelectedItem.AsCString(0), pwdHttpRx, pwdHttpTx);
            String pwdHttpTxt = pwdHttpTx.AsString();
            if (pwdHttpTxt.Length == 1)
            {
                pwdAntragResult = 0;
                if ("1".Equals(pwdHttpTxt))
                {
                    // Pwd Antrag wurde von der Fernwartungszentrale abgelehnt
                    int firmaNummer = Int32.Parse(DLG_101_EDIT_FRM_NR.SelectedItem.Split(' ').GetValue(0).ToString());
                    ICompanyService cs = IoC.Get<ICompanyService>();
                    ICompany fbst = cs.GetByPK(firmaNummer);
                    fbst.PwrStat = 0;
                    cs.Update(fbst);
                    pwdAntragResult = 1;
                }
            }
            else if (pwdHttpTxt.Length > 1)
            {
                pwdAntragResult = -2;
                // The reply must hold base64 ciphertext on its first line and the base64 IV on its
                // second; with no newline, reading teile[1] throws.
                String[] teile = pwdHttpTxt.Split('\n');
                byte[] verschluesselt = Convert.FromBase64String(teile[0]);
                byte[] IV = Convert.FromBase64String(teile[1]);
                // The key is the ASCII bytes of a constant string, used as-is.
                byte[] key = Encoding.ASCII.GetBytes("REPLACE_WITH_KEY");
                string decryptedPwdHttpTxt;
                using (Aes myAes = Aes.Create())
                {

                    // .NET Aes defaults to CBC with PKCS7 padding, so a wrong key or IV usually
                    // surfaces as a CryptographicException while reading the stream.
                    myAes.Key = key;
                    myAes.IV = IV;

                    // Create a decryptor to perform the stream transform.
                    ICryptoTransform decryptor = myAes.CreateDecryptor(myAes.Key, myAes.IV);

                    // Create the streams used for decryption.
                    using (MemoryStream msDecrypt = new MemoryStream(verschluesselt))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {
                                // Read all bytes from the stream.
                                decryptedPwdHttpTxt = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
                // The plaintext is split on ':' and its first five fields are checked against
                // known values. Fewer than five fields skip the check and return -2; extra fields
                // are ignored.
                String[] decryptedArray = decryptedPwdHttpTxt.Split(':');
                String[] knownArray = new String[5];

                if (decryptedArray.Length > 4)
                {
                    int firmaNummer = Int32.Parse(DLG_101_EDIT_FRM_NR.SelectedItem.Split(' ').GetValue(0).ToString());
                    ICompanyService cs = IoC.Get<ICompanyService>();
                    ICompany fbst = cs.GetByPK(firmaNummer);
                    // Fields 0 and 4 must equal the first and second lines of the stored PwrCode.
                    knownArray[0] = fbst.PwrCode.Split('\n')[0];

                    // Field 1 must equal the first ';'-separated part of the receive buffer with
                    // every '-' removed.
                    knownArray[1] = Regex.Replace((pwdHttpRx.AsString().Split(';'))[0], "[-]", string.Empty);

                    // Field 2 must equal PwrDate rearranged from DD.MM.YYYY into YYYYMMDD, by
                    // taking characters 6 to 9, then 3 to 4, then 0 to 1.
                    knownArray[2] = fbst.PwrDate.Substring(6, 4) + fbst.PwrDate.Substring(3, 2) + fbst.PwrDate.Substring(0, 2);

                    knownArray[3] = firmaNummer.ToString();

                    knownArray[4] = fbst.PwrCode.Split('\n')[1];

                    int j = 0;
                    foreach (String s in knownArray)
                    {
                        // The first mismatch returns -2 before the company record is touched.
                        if (ProfiCash.Common.ExtensionMethods.AreNotEqual(decryptedArray[j], s))
                        {
                            return -2;
                        }
                        j++;
                    }
                    // All five fields matched, so status 2 is stored; check_pwreset maps this to
                    // mode 3.
                    fbst.PwrStat = 2;
                    cs.Update(fbst);
                    pwdAntragResult = 2;
                }
            }

            return pwdAntragResult;
        }

        private bool RequestBox(String title, String text)
        {
            // The box offers only OK, so the result is normally true.
            var confirmResult = IoC.Get<IMainWindowViewModel>()
                .ShowMessageBox(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            return (confirmResult == MessageBoxResult.OK);
        }
    }
}
