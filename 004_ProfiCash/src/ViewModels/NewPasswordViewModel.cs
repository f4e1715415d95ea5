/*
 * Drives the password-reset dialog for one user and company in three states: requesting a reset,
 * waiting for approval, and setting a new password. Init picks the state from the mode, reads the
 * company number from the company text and runs Antrag(0), which fills the licence, bank,
 * customer, data-set, hotline and request-date texts through a native call and configuration
 * values. ExecuteOkCommand then either files the request through Antrag(1), which stores a reset
 * code and timestamp on the company row, or validates both password fields. Once they are valid it
 * saves the password to the user row, clears the company reset status and makes a final Antrag(3)
 * call. Passwords are held as SecureString fields and turned back into plain strings each time a
 * property is read.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using IUserService = ProfiCash.Interfaces.Services.IUserService;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(INewPasswordViewModel), IoCInstantiationType.InstancePerDependency)]
    public class NewPasswordViewModel : DockingViewModel, INewPasswordViewModel
    {
        /// <summary>
        /// Passes Guid.Empty rather than a new Guid, so every instance gets the same identifier.
        /// </summary>
        public NewPasswordViewModel()
            : base(Guid.Empty, Captions.Login_FirmenanlageTitel, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal) { }

        /// <summary>
        /// Does not call the base Dispose; it only forces a garbage collection.
        /// </summary>
        public override void Dispose()
        {
            GC.Collect();
        }

        // der Modus =1, zur Anforderung des Passwort Reset mitteilen
        // der Modus=2 zur Info, das der das Reset Passwort bereits beantragt hat
        // der Modus=3 zur Anlage eines neuen Passwortes, Reste Passwort Antrag liegt vor


        public int Init(string user, string firma, int modus)
        {
            // Init must run before any Antrag or save call, because those use Firma and the
            // firmenNr parsed here.
            User = user;
            Firma = firma;
            // The company text must start with its number followed by a space. For example, "12
            // Musterfirma" gives firmenNr 12. A first token that is not an integer makes int.Parse
            // throw.
            string[] parts = Firma.Split(' ');
            firmenNr = int.Parse(parts.GetValue(0).ToString());
            // At most one state flag becomes true. A mode other than 1, 2 or 3 leaves all three
            // false.
            IsFreigabeAnfordern = modus == 1;
            IsFreigabeAusstehend = modus == 2;
            IsPasswortErstellen = modus == 3;
            // Returns -1 when the licence field is empty, otherwise 0. The request texts are
            // filled as a side effect.
            return AntragVorbereiten();
        }

        protected override void ExecuteOkCommand()
        {
            // wenn der Button der Anforderung der Freigabe angezeigt vom Entwickler ausgelöst wird wird die Freigabe beantragt.
            if (IsFreigabeAnfordern)
            {
                // State 1: files the reset request. On success the dialog switches to the waiting
                // state without closing, so the next OK press closes it.
                int rc = 0;
                rc = Antrag(1);
                if (rc == 0)
                {
                    IsFreigabeAnfordern = false;
                    IsFreigabeAusstehend = true;
                    IsPasswortErstellen = false;
                }
                else
                {
                    RequestBox("Fehler", "Die Freigabe zur Rücksetzung des Passwortes konnte nicht erfolgreich beantragt werden.\n Versuchen Sie es später noch einmal.");
                }
                return;
            }

            // State 2 only shows the pending request, so OK just closes.
            if (IsFreigabeAusstehend)
            {
                Close();
                return;
            }

            // wenn der Button Passwort vergeben angezeigt wird dann wird das neue Passwort gespeichert.
            if (IsPasswortErstellen)
            {
                // Both fields are validated again here, because the focus-lost commands may never
                // have fired. Saving and closing happen only if no error is recorded.
                ValidatePwd();
                ValidatePwdWdh();
                if (!HasErrors)
                {
                    PasswortSpeichern();
                    Close();
                }
            }
        }

        protected override bool CanExecuteOkCommand()
        {
            // OK is disabled only in the set-password state while validation errors exist. The
            // request and waiting states can always be confirmed.
            return
                !(IsPasswortErstellen && HasErrors);
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }
        
        public bool IsFreigabeAnfordern
        {
            get { return isFreigabeAnfordern; }
            set { Set(ref isFreigabeAnfordern, value); }
        }

        public bool IsFreigabeAusstehend
        {
            get { return isFreigabeAusstehend; }
            set { Set(ref isFreigabeAusstehend, value); }
        }

        public bool IsPasswortErstellen
        {
            get { return isPasswortErstellen; }
            set { Set(ref isPasswortErstellen, value); }
        }

        public string PasswortAufbau
        {
            get { return LoginUtil.CORRECT_PWD_MESSAGE; }
        }

        /// <summary>
        /// The getter rebuilds a plain string from the SecureString on every read. The setter
        /// always replaces the stored SecureString but raises a change only when the text actually
        /// differs.
        /// </summary>
        public string PwdNeu
        {
            get { return AsString(pwdNeu); }
            set
            {
                var changed = !string.Equals(value, AsString(pwdNeu));
                pwdNeu = ToSecureString(value);
                if (changed)
                {
                    RaisePropertyChanged(() => PwdNeu);
                }
            }
        }

        /// <summary>
        /// Repeat field, stored and notified the same way as PwdNeu. ValidatePwdWdh compares the
        /// two fields.
        /// </summary>
        public string PwdWdh
        {
            get { return AsString(pwdWdh); }
            set
            {
                var changed = !string.Equals(value, AsString(pwdWdh));
                pwdWdh = ToSecureString(value);
                if (changed)
                {
                    RaisePropertyChanged(() => PwdWdh);
                }
            }
        }

        /// <summary>
        /// Created once on first access. The key-event argument is ignored and only validation
        /// runs.
        /// </summary>
        public ICommand LostNewPwdFocusCommmand
        {
            get { return lostNewPwdFocusCommmand ?? (lostNewPwdFocusCommmand = new DelegateCommand<KeyEventArgs>(LostNewPwdFocus)); }
        }

        private void LostNewPwdFocus(KeyEventArgs obj)
        {
            ValidatePwd();
        }

        public ICommand LostPwdWdhFocusCommmand
        {
            get { return lostPwdWdhFocusCommmand ?? (lostPwdWdhFocusCommmand = new DelegateCommand<KeyEventArgs>(LostPwdWdhFocus)); }
        }

        private void LostPwdWdhFocus(KeyEventArgs obj)
        {
            ValidatePwdWdh();
        }

        public string LizenzText
        {
            get { return lizenzText; }
            set { Set(ref lizenzText, value); }
        }

        public string BankText
        {
            get { return bankText; }
            set { Set(ref bankText, value); }
        }

        public string KundennummerText
        {
            get { return kundennummerText; }
            set { Set(ref kundennummerText,value); }
        }

        public string DatenbestandText
        {
            get { return datenbestandText; }
            set { Set(ref datenbestandText, value); }
        }

        /// <summary>
        /// The setter stores the value with a prefix: "X" is stored as "Hotline X " (with a
        /// trailing space). The comparison inside Set uses the formatted text.
        /// </summary>
        public string HotlineText
        {
            get { return hotlineText; }
            set { Set(ref hotlineText, String.Format("Hotline {0} ",value)); }
        }

        public string DatumAntrag
        {
            get { return datumAntrag; }
            set { Set(ref datumAntrag, value); }
        }

        public string User { get; set; }

        public string Firma { get; set; }

        /// <summary>
        /// Not set or read anywhere in this class.
        /// </summary>
        public int Return { get; set; }

        /// <summary>
        /// Mode 0 only loads the display texts. A negative result means the licence key is missing,
        /// and the user is told that no reset is possible.
        /// </summary>
        private int AntragVorbereiten()
        {
            int rc = Antrag(0);
            if (rc < 0)
            {
                RequestBox("Fehler", "Der Lizenzschlüssel fehlt.\nDas Passwort kann daher nicht zurückgesetzt werden.");
            }
            return rc;
        }
        
        private async void AntragStellen()
        {
            int rc = 0;

            await Task.Run(() =>
            {
                rc = Antrag(1);
            });

        }

        /// <summary>
        /// Calls the native request routine with two 500-byte output buffers: antrag holds the
        /// ';'-separated request data and code holds the reset code. For modes 0, 1 and 3 the
        /// native return code is replaced by this method's own checks.
        /// </summary>
        public int Antrag(int modus)
        {
            int rc = -1;
            byte[] antrag = new byte[500];
            byte[] code= new byte[500];
            CDatabaseNative cDbNatv = new CDatabaseNative();
          
            rc = cDbNatv.master_passwort_antrag(modus,Firma.AsCString(), antrag, code);
         
            if (modus == 0)
            {
                // The request data is read by position: field 0 is the licence, field 1 the bank
                // identifier and field 2 the customer number. With a non-empty licence, at least
                // three fields must be present, or parts[2] throws.
                string[] parts = antrag.AsString().Split(';');
               
                LizenzText = parts[0];
                if (lizenzText.Length == 0)
                {
                    // Stops before the other texts are filled, so they keep their earlier values.
                    return (-1);
                }
      
                KundennummerText = parts[2];

                var configrationService=IoC.Get<IConfigurationService>();
                var internetAdr=configrationService.GetValue<string>("internet", "INI", ConfigFile.ProfiCash);
              
                var mail=configrationService.GetValue<string>("email", "INI", ConfigFile.ProfiCash);
             
                HotlineText = configrationService.GetValue<string>("telefon", "INI", ConfigFile.ProfiCash);
              
                var bankName = configrationService.GetValue<string>("bankname", "INI", ConfigFile.ProfiCash);
                // Combines the configured bank name with field 1. For example, name "B" and field
                // "123" give "B (123)".
                BankText = string.Format("{0} ({1})",bankName,parts[1]);
                DatenbestandText = Firma;
                var companyService = IoC.Get<ICompanyService>();
                // Reads the stored request date, so the waiting state can show when the reset was
                // requested.
                var company = companyService.GetByPK(firmenNr);
                DatumAntrag = company.PwrDate;
                rc = 0;
            }

            if (modus == 1)
            {
                rc = -1;
                var resetCode = code.AsString();
                 // Only a reset code of exactly 25 characters counts as success. Any other length
                 // leaves the company row untouched and returns -1.
                 if (resetCode.Length == 25)
                 {
                     var companyService=IoC.Get<ICompanyService>();
                     var company = companyService.GetByPK(firmenNr);
                     company.PwrStat = 1;
                     company.PwrCode = code.AsString();
                     // Stored as text in "dd.MM.yyyy HH:mm" form and shown right away through
                     // DatumAntrag.
                     company.PwrDate = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                     companyService.Update(company);
                     DatumAntrag = company.PwrDate;
                     rc = 0;
                 }
            }
            // After the password is saved, mode 3 always returns 0 whatever the native call
            // reported.
            if (modus == 3)
            {
                rc = -1;
                var passwd = code.AsString();
                 rc = 0;
            }
            return rc;
        }
        
        /// <summary>
        /// An empty new password is marked as an error here, and the repeat field is checked as
        /// well.
        /// </summary>
        public void ValidatePwd()
        {
            if (!String.IsNullOrEmpty(PwdNeu))
            {
                // If the repeat field is already filled, it is checked again, so a mismatch error
                // appears or clears as soon as the first field changes.
                Validate("PwdNeu", LoginUtil.checkPwd(PwdNeu), LoginUtil.CORRECT_PWD_MESSAGE);
                if (!String.IsNullOrEmpty(PwdWdh))
                {
                    ValidatePwdWdh();
                
                }
            }
            else
            {
                Validate("PwdNeu", true, LoginUtil.CORRECT_PWD_MESSAGE);
                ValidatePwdWdh();
            }
        }

        public void ValidatePwdWdh()
        {
            // An error is recorded whenever the two texts differ. Two empty fields therefore count
            // as matching here.
            Validate("PwdWdh", PwdNeu != PwdWdh, Captions.Login_WrongPwdWdh);
        }


        private void PasswortSpeichern()
        {
            // The user row is updated first: new password, change time set to now, failed-attempt
            // counter reset and lock cleared. After that the company reset status and PwrFbst are
            // set back to 0.
            var userService = IoC.Get<IUserService>();
            var user = userService.GetUser(User, firmenNr);
            user.Passwort = PwdNeu;
            user.PassDatum=DateTime.Now;
            user.Anz_fehl = 0;
            user.Gesperrt = false;
            userService.Update(user);
            var companyService = IoC.Get<ICompanyService>();
            var company = companyService.GetByPK(firmenNr);
            company.PwrStat = 0;
            company.PwrFbst = 0;
            companyService.Update(company);
            // Runs the native routine in mode 3 only after both rows are updated. Its result is
            // ignored.
            Antrag(3);
        }

        /// <summary>
        /// Always shows a single OK button with an asterisk icon. Returns true only when the box
        /// reports OK.
        /// </summary>
        private bool RequestBox(string title,string text)
        {
            var main = IoC.Get<IMainWindowViewModel>();
            var wert=main.ShowMessageBox(text,title, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            return wert==MessageBoxResult.OK;
        }

        /// <summary>
        /// A null or empty text gives an empty SecureString rather than null.
        /// </summary>
        private SecureString ToSecureString(string text)
        {
            var result = new SecureString();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (var c in text)
                    result.AppendChar(c);
            }
            return result;
        }

        private string AsString(SecureString secureString)
        {
            // Null and zero-length inputs return an empty string without allocating unmanaged
            // memory.
            if (secureString == null || secureString.Length == 0)
            {
                return string.Empty;
            }

            var pointer = IntPtr.Zero;
            try
            {
                // The characters are copied into an unmanaged Unicode buffer, read back as a
                // managed string, and the buffer is zeroed and freed in the finally block even if
                // reading fails.
                pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Company number parsed in Init and used as the key for every company and user lookup.
        /// </summary>
        private int firmenNr = 0;
        private bool isFreigabeAnfordern;
        private bool isFreigabeAusstehend;
        private bool isPasswortErstellen;
        private SecureString pwdNeu = null;
        private SecureString pwdWdh = null;
        private ICommand lostNewPwdFocusCommmand;
        private ICommand lostPwdWdhFocusCommmand;
        private string lizenzText;
        private string bankText;
        private string kundennummerText;
        private string datenbestandText;
        private string hotlineText;
        private string datumAntrag;
    }
}
