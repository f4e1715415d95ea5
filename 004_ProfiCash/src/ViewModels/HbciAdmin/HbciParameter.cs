using System.Windows;
using ProfiCash.Common;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.Interfaces.Services;
using IoC = Caliburn.Micro.IoC;
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.ViewModels.HbciAdmin
{
    /// <summary>
    /// Holds the online banking access data edited in the dialog, with display labels and the state
    /// for the one-time warning about storing a password.
    /// </summary>
    public class HbciParameter : PropertyChangedBase
    {
        #region anlegen und starten

        /// <summary>
        /// EditLevel is set after initHbciParameter, so it is never overwritten by the defaults;
        /// without an argument it is 2.
        /// </summary>
        public HbciParameter(int editlevel = 2)
        {
            initHbciParameter();
            EditLevel = editlevel;
        }

        public HbciParameter(string hbciid, int editlevel = 2)
        {
            initHbciParameter();
            HbciId = hbciid;
            EditLevel = editlevel;
        }

        /// <summary>
        /// Must run before any Pin assignment, because the Pin setter reads
        /// HbciMedium.SicherheitsdateiChecked and would throw on a null HbciMedium.
        /// </summary>
        private void initHbciParameter()
        {
            // Starting at 0 lets the first Pin assignment pass silently, so the initial load of a
            // stored password does not show the warning.
            displayWarning = 0;
            TextBenutzerkennung = "Benutzerkennung";
            TextKundenId = "Kunden ID";
            TextPin = "PIN";
            HbciMedium = new HbciMedium();
        }

        /// <summary>
        /// Passwort Voraussetzungen
        /// </summary>
        public string PasswortAufbau
        {
            get { return LoginUtil.CORRECT_PWD_MESSAGE; }
        }

        /// <summary>
        /// Anwender ID
        /// </summary>
        private string hbciId;

        /// <summary>
        /// Anwender ID
        /// </summary>
        public string HbciId
        {
            get { return hbciId; }
            set { Set(ref hbciId, value); }
        }

        /// <summary>
        /// Bankleitzahl
        /// </summary>
        private string bankleitzahl;

        /// <summary>
        /// Bankleitzahl
        /// </summary>
        public string Bankleitzahl
        {
            get { return bankleitzahl; }
            set { Set(ref bankleitzahl, value); }
        }

        /// <summary>
        /// Anmeldename
        /// </summary>
        private string benutzerkennung;

        /// <summary>
        /// Anmeldename
        /// </summary>
        public string Benutzerkennung
        {
            get { return benutzerkennung; }
            set { Set(ref benutzerkennung, value); }
        }

        /// <summary>
        /// Kunden Id
        /// </summary>
        private string kundenId;

        /// <summary>
        /// Kunden Id
        /// </summary>
        public string KundenId
        {
            get { return kundenId; }
            set { Set(ref kundenId, value); }
        }

        /// <summary>
        /// Text Sicherheitsmedium
        /// </summary>
        private string textSicherheitsMedium;

        /// <summary>
        /// Text Sicherheitsmedium
        /// </summary>
        public string TextSicherheitsMedium
        {
            get { return textSicherheitsMedium; }
            set { Set(ref textSicherheitsMedium, value); }
        }

        /// <summary>
        /// Passwort Regel anzeigen
        /// </summary>
        private bool showPasswordRules;

        /// <summary>
        /// Passwort Regel anzeigen
        /// </summary>
        public bool ShowPasswordRules
        {
            get { return showPasswordRules; }
            set { Set(ref showPasswordRules, value); }
        }

        /// <summary>
        /// PIN
        /// </summary>
        private string pin;

        /// <summary>
        /// PIN
        /// </summary>
        public string Pin
        {
            get { return pin; }
            set
            {
                // Called on every assignment, including null; warning() itself decides whether the
                // message box appears.
                warning();
                // The password rules are shown only when checkPwd accepts the value and a security
                // file is selected as medium.
                ShowPasswordRules = LoginUtil.checkPwd(value) && HbciMedium.SicherheitsdateiChecked;
                // Set runs after warning() and the rule check, so the message box appears before
                // the new value is stored and announced.
                Set(ref pin, value);
            }
        }

        /// <summary>
        /// Zugangs Adresse
        /// </summary>
        private string zugangsAdresse;

        /// <summary>
        /// Zugangs Adresse
        /// </summary>
        public string ZugangsAdresse
        {
            get { return zugangsAdresse; }
            set { Set(ref zugangsAdresse, value); }
        }

        /// <summary>
        /// aktuelle Zugangs Adresse von der Bank (BPD)
        /// </summary>
        private string zugangsAdresseBpd;

        /// <summary>
        /// aktuelle Zugangs Adresse von der Bank (BPD)
        /// </summary>
        public string ZugangsAdresseBpd
        {
            get { return zugangsAdresseBpd; }
            set { Set(ref zugangsAdresseBpd, value); }
        }

        /// <summary>
        /// Zugangsadresse Verwendung
        /// </summary>
        private bool zugangsadresseVerwendungChecked = true;

        /// <summary>
        /// Zugangsadresse Verwendung
        /// </summary>
        public bool ZugangsadresseVerwendungChecked
        {
            get { return zugangsadresseVerwendungChecked; }
            set
            {
                Set(ref zugangsadresseVerwendungChecked, value);
                // ZugangsadresseEnabled is derived and has no setter of its own, so its change has
                // to be raised here for the view to update.
                RaisePropertyChanged("ZugangsadresseEnabled");
            }
        }

        public bool ZugangsadresseEnabled
        {
            // Editing stays possible while the bank has sent no address in ZugangsAdresseBpd, even
            // when the checkbox is cleared.
            get { return ZugangsadresseVerwendungChecked || string.IsNullOrEmpty(ZugangsAdresseBpd); }
        }

        /// <summary>
        /// Informationen zur Bank
        /// </summary>
        public BankInfo BankInfo { get; set; }

        /// <summary>
        /// Sicherheitsmedium
        /// </summary>
        public HbciMedium HbciMedium { get; set; }


        /// <summary>
        /// Umsätze vom Anfang...
        /// </summary>
        private bool updKontenAnzeigen;

        /// <summary>
        /// Umsätze vom Anfang...
        /// </summary>
        public bool UpdKontenAnzeigen
        {
            get { return updKontenAnzeigen; }
            set { Set(ref updKontenAnzeigen, value); }
        }

        /// <summary>
        /// nur eka Quittierte Anzeigen
        /// </summary>
        private bool ekaQuitiertung;

        /// <summary>
        /// nur eka Quittierte Anzeigen
        /// </summary>
        public bool EKAQuitiertung
        {
            get { return ekaQuitiertung; }
            set { Set(ref ekaQuitiertung, value); }
        }

        /// <summary>
        /// Quittiertung für alle Konten der Bank gleich
        /// </summary>
        private bool ekaQuitiertungForAll;

        /// <summary>
        /// Quittiertung für alle Konten der Bank gleich
        /// </summary>
        public bool EKAQuitiertungForAll
        {
            get { return ekaQuitiertungForAll; }
            set { Set(ref ekaQuitiertungForAll, value); }
        }

        /// <summary>
        /// TAN-Generator
        /// </summary>
        private bool secoderChecked;

        /// <summary>
        /// TAN-Generator
        /// </summary>
        public bool SecoderChecked
        {
            get { return secoderChecked; }
            set { Set(ref secoderChecked, value); }
        }

        /// <summary>
        /// zeige TAN-Generator Option
        /// </summary>
        private bool secoderAllowed;

        /// <summary>
        /// zeige TAN-Generator Option
        /// </summary>
        public bool SecoderAllowed
        {
            get { return secoderAllowed; }
            // Raises no change notification, so a bound view only sees the value that was set
            // before it bound.
            set { secoderAllowed = value; }
        }

        /// <summary>
        /// Anzeigebezeichnung um Moneywave anzupassen
        /// </summary>
        public string TextBenutzerkennung { get; set; }

        /// <summary>
        /// Anzeigebezeichnung um Moneywave anzupassen
        /// </summary>
        public string TextKundenId { get; set; }

        /// <summary>
        /// Anzeigebezeichnung um Moneywave anzupassen
        /// </summary>
        public string TextPin { get; set; }

        /// <summary>
        /// Benutzerkennung anzeigen
        /// </summary>
        public bool AllowKundenId { get; set; }

        /// <summary>
        /// hbci gbl edit level default 2
        /// </summary>
        private int editlevel;

        /// <summary>
        /// hbci gbl edit level default 2
        /// </summary>
        public int EditLevel
        {
            get { return editlevel; }
            set { Set(ref editlevel, value); }
        }

        /// <summary>
        /// Warning state: 0 = no assignment yet, 1 = one assignment seen, 2 = message shown. Public
        /// so callers can reset it to 0 and show the warning again.
        /// </summary>
        public int displayWarning;

        /// <summary>
        /// The first Pin assignment moves 0 to 1, the second shows the message and moves to 2, and
        /// every later one does nothing. The message is therefore shown at most once per instance
        /// unless displayWarning is reset.
        /// </summary>
        private void warning()
        {
            if (displayWarning == 1)
            {
                var viewModel = IoC.Get<IMainWindowViewModel>();
                // This call blocks until the user confirms, so the Pin setter that triggered it
                // waits as well.
                viewModel.ShowMessageBox("Das Abspeichern des Passworts kann ein Sicherheitsrisiko darstellen! Wenn Sie nichts speichern, wird das Passwort vor jeder Übertragung abgefragt.", "Profi cash - Warnung zum Passwort", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
                displayWarning = 2;
            }
            else
            {
                if (displayWarning == 0)
                    displayWarning = 1;
                else
                    return;
            }
        }

        /// <summary>
        /// HTTP Header Check
        /// </summary>
        private bool httpHeaderChecked;

        /// <summary>
        /// HTTP Header Check
        /// </summary>
        public bool HttpHeaderChecked
        {
            get { return httpHeaderChecked; }
            set { Set(ref httpHeaderChecked, value); }
        }
        #endregion

    }
}
