/*
 * Connects the foreign-account entry dialog to a backend dialog addressed by the DLG constant,
 * passing on user edits and button presses. A static entry point builds the view model, sets the
 * country and currency services, and calls InitFromModel with a tab-separated start string.
 * InitFromModel opens the backend dialog and reads the starting country and currency from the
 * dialog fields. It then subscribes to value changes on chosen fields, so each edit is sent on as
 * a char or focus-off event. Save and quit run through dlg_button calls and leave their outcome in
 * the shared result field. The routing-code properties split or join the bank and account parts by
 * country, and record validation messages that the indexer hands to bindings.
 */
using DatabaseWrapper;
using Caliburn.Micro;
using DevExpress.Mvvm.UI;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Models;
using ProfiCash.Services;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using ProfiCash.Interfaces.ViewModels.ForeignAffairs;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Registered as a new instance per dependency, but both static Show methods build their
    /// instances with new and set the two services by hand.
    /// </summary>
    [IoCRegistration(typeof(IForeignAccountViewModel), IoCInstantiationType.InstancePerDependency)]
    public class ForeignAccountViewModel : BackendViewModel, IForeignAccountViewModel
    {
        #region ValidationMessages
        /// <summary>
        /// Holds at most one message per property name. A property with no entry counts as valid,
        /// and Get returns null for it.
        /// </summary>
        public class ValidationMessages : ProfiCash.ViewModels.Base.PropertyChangedBase
        {
            private Dictionary<string, string> messages = new Dictionary<string, string>();

            public string Get(string propertyName)
            {
                if (!messages.ContainsKey(propertyName))
                {
                    return null;
                }
                return messages[propertyName];
            }

            /// <summary>
            /// The lambda body must be a plain member access such as () =&gt; Leitweg, or the cast
            /// throws. Passing isNotValide as true stores or replaces the message, and false drops
            /// any stored one. The return value is the negated flag, so true means valid.
            /// </summary>
            public bool Validate<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression, bool isNotValide, string message = "")
            {
                string propName = ((System.Linq.Expressions.MemberExpression)propertyExpression.Body).Member.Name;

                if (isNotValide)
                {
                    Add(propName, message);
                }
                else
                {
                    Remove(propName);
                }

                return !isNotValide;
            }

            /// <summary>
            /// Overwrites an existing entry, so a property only keeps its latest message.
            /// </summary>
            private void Add(string propertyName, string message)
            {
                if (messages.ContainsKey(propertyName))
                {
                    messages[propertyName] = message;
                    return;
                }
                messages.Add(propertyName, message);
            }

            private void Remove(string propertyName)
            {
                if (messages.ContainsKey(propertyName))
                {
                    messages.Remove(propertyName);
                }
            }

        }

        #endregion

        /// <summary>
        /// Shared by the indexer, which reads messages, and validateLeitweg, which writes them.
        /// </summary>
        private ValidationMessages validationMessages = new ValidationMessages();

        public override string Error
        {
            get
            {
                return base.Error;
            }
        }

        /// <summary>
        /// Bindings get the stored message for a property, or null when validateLeitweg last found
        /// it valid or has never checked it.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                return validationMessages.Get(propertyName);
            }
        }

        /// <summary>
        /// Passed as the first argument to every CallBackend call, and placed first in the start
        /// string built by the Show methods.
        /// </summary>
        private const int DLG = 214;

        #region callback
        /// <summary>
        /// Kept so OnClosed can detach exactly the handler the Show methods attached to
        /// PropertyChanged.
        /// </summary>
        PropertyChangedEventHandler callback;
        /// <summary>
        /// Set from CallBackend in InitFromModel, where 1 means created, and then reset to 0.
        /// DoSpeichern sets it to 1 after a save that closes the dialog, and DoBeenden sets it to
        /// the quit button's return code. ShowAccountDialog returns it.
        /// </summary>
        private int result;
        #endregion

        #region Services

        private ICountryService countryService;
        private ICurrencyService currencyService;
        #endregion


        #region Eigenschaften

        public bool InEditMode { get; set; }
        public List<ForeignAccount> AccountList { get; set; }
        public ForeignAccount SelectedAccount { get; set; }

        /// <summary>
        /// Queries the service on every read. No list is cached here.
        /// </summary>
        public IEnumerable<ICountry> CountryList { get => countryService.GetAll(); }

        private ICountry selectedCountry;

        /// <summary>
        /// A non-null country writes its LanCode into the LKZ field (Id 5). Once InitFromModel has
        /// attached the field handlers, that write can reach the backend as char and focus-off
        /// events. Setting null leaves the field as it is.
        /// </summary>
        public ICountry SelectedCountry
        {
            get
            {
                return selectedCountry;
            }
            set
            {
                Set(ref selectedCountry, value);

                if (selectedCountry != null)
                {
                    update_LKZ(selectedCountry.LanCode);
                }
            }
        }


        public IEnumerable<ICurrency> CurrencyList { get => currencyService.GetAll(); }

        private ICurrency selectedCurrency;
        /// <summary>
        /// A non-null currency writes its WaehKz into the WKZ list field (Id 10), which is watched
        /// the same way as LKZ. Setting null leaves the field unchanged.
        /// </summary>
        public ICurrency SelectedCurrency
        {
            get
            {
                return selectedCurrency;
            }
            set
            {
                Set(ref selectedCurrency, value);
                if (selectedCurrency != null)
                {
                    update_WKZ(selectedCurrency.WaehKz);
                }
            }
        }

        public bool ShowCommandButtons { get; set; } = true;

        /// <summary>
        /// Each command is built on its first read and cached. Its can-execute always returns true.
        /// </summary>
        private ICommand newIDCommand;
        public ICommand NewIDCommand
        {
            get
            {
                return this.newIDCommand ?? (this.newIDCommand = new DelegateCommand(
                    () => DoNewID(),
                    () => true));
            }
        }

        private ICommand speichernCommand;
        public ICommand SpeichernCommand
        {
            get
            {
                return this.speichernCommand ?? (this.speichernCommand = new DelegateCommand(
                    () => DoSpeichern(),
                    () => true));
            }
        }

        private ICommand beendenCommand;
        public ICommand BeendenCommand
        {
            get
            {
                return this.beendenCommand ?? (this.beendenCommand = new DelegateCommand(
                    () => DoBeenden(),
                    () => true));
            }
        }

        /// <summary>
        /// bankRoutingCode presses backend button 17, the same Id as
        /// DLG_214_PUSHBUTTON_LEItWEGMEHR.
        /// </summary>
        private ICommand bankRoutingCodeCommand;
        public ICommand BankRoutingCodeCommand
        {
            get
            {
                return this.bankRoutingCodeCommand ?? (this.bankRoutingCodeCommand = new DelegateCommand(
                    () => bankRoutingCode(),
                    () => true));
            }
        }

        #endregion


        /// <summary>
        /// Only passes the display name on. The services are not set here, and InitFromModel
        /// fetches any that are still null.
        /// </summary>
        public ForeignAccountViewModel(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Shows the dialog through the navigation service and returns result as it stands when
        /// ShowDialog comes back. It returns 0 when InitFromModel throws DlgCreateException. An
        /// lfdnum that doesn't parse as int is sent as 0: alias "A", lfdnum "x" and lkz "7" give
        /// the start string "214\tA\t0\t7".
        /// </summary>
        public static int ShowAccountDialog(string alias, string lfdnum, string lkz, PropertyChangedEventHandler callback)
        {
            try
            {
                var title = Captions.ForeignPayer_Account_Title + " " + alias;
                var vm = new ForeignAccountViewModel(title);
                // Set before InitFromModel so its null checks skip the second IoC lookup.
                vm.countryService = IoC.Get<ProfiCash.Interfaces.Services.ICountryService>();
                vm.currencyService = IoC.Get<ProfiCash.Interfaces.Services.ICurrencyService>();

                int num = 0;
                int.TryParse(lfdnum, out num);

                vm.InitFromModel(DLG + "\t" + alias + "\t" + num + "\t" + lkz);
                vm.callback = callback;
                // The same handler is stored above so that OnClosed can remove it again.
                vm.PropertyChanged += callback;

                var service = IoC.Get<ProfiCash.Interfaces.Services.Base.INavigationService>();
                service.ShowDialog(title, vm);
                return vm.result;
            }
            catch (DlgCreateException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the same view model without showing it, hides the command buttons and returns it.
        /// It returns null when creation fails. The number slot of the start string is always "0"
        /// here.
        /// </summary>
        public static ForeignAccountViewModel ShowAccountView(string alias, string lfdnum, string lkz, PropertyChangedEventHandler callback)
        {
            try
            {
                var title = "Auslands-Zahlungsempfänger Neuanlage";
                ForeignAccountViewModel vm = new ForeignAccountViewModel(title);
                vm.countryService = IoC.Get<ProfiCash.Interfaces.Services.ICountryService>();
                vm.currencyService = IoC.Get<ProfiCash.Interfaces.Services.ICurrencyService>();
                vm.InitFromModel(DLG + "\t" + alias + "\t" + "0" + "\t" + lkz);
                vm.callback = callback;
                vm.PropertyChanged += callback;
                vm.ShowCommandButtons = false;
                return vm;
            }
            catch (DlgCreateException)
            {
                return null;
            }
        }

        #region Dialog fields
        /// <summary>
        /// Each Id is the backend field number. DLG_214_PropertyChanged receives the same numbers
        /// for the fields it watches, and Ids 2 and 17 also appear as button numbers in dlg_button
        /// calls.
        /// </summary>
        public CaptionMember DLG_214_TEXT_65 { get; } = new CaptionMember() { Id = 4 };

        public StringMember DLG_214_EDIT_LKZ { get; } = new StringMember() { Id = 5 };

        public CaptionMember DLG_214_PUSHBUTTON_LKZMEHR { get; } = new CaptionMember() { Id = 6, Default = "" };

        public StringMember DLG_214_EDIT_LKZBEZ { get; } = new StringMember() { Id = 7 };

        public CaptionMember DLG_214_TEXT_100 { get; } = new CaptionMember() { Id = 9 };

        public SListMember DLG_214_LISTEDIT_WKZ { get; } = new SListMember() { Id = 10 };

        public CaptionMember DLG_214_PUSHBUTTON_WKZMEHR { get; } = new CaptionMember() { Id = 11, Default = "" };

        public CaptionMember DLG_214_TEXT_149 { get; } = new CaptionMember() { Id = 12 };

        public StringMember DLG_214_EDIT_INFO { get; } = new StringMember() { Id = 13 };

        public CaptionMember DLG_214_TEXT_103 { get; } = new CaptionMember() { Id = 15 };

        public StringMember DLG_214_EDIT_LEITWEG { get; } = new StringMember() { Id = 16 };

        public CaptionMember DLG_214_PUSHBUTTON_LEItWEGMEHR { get; } = new CaptionMember() { Id = 17, Default = "" };

        public CaptionMember DLG_214_TEXT_133 { get; } = new CaptionMember() { Id = 18 };

        public CaptionMember DLG_214_TEXT_134 { get; } = new CaptionMember() { Id = 19 };

        public CaptionMember DLG_214_TEXT_146 { get; } = new CaptionMember() { Id = 20 };

        public CaptionMember DLG_214_TEXT_147 { get; } = new CaptionMember() { Id = 21 };

        public CaptionMember DLG_214_TEXT_116 { get; } = new CaptionMember() { Id = 22 };

        public StringMember DLG_214_EDIT_BANKCODE { get; } = new StringMember() { Id = 23 };

        public CaptionMember DLG_214_TEXT_148 { get; } = new CaptionMember() { Id = 24 };

        public CaptionMember DLG_214_TEXT_128 { get; } = new CaptionMember() { Id = 25 };

        public StringMember DLG_214_EDIT_ADR1_TIP { get; } = new StringMember() { Id = 26 };

        public CaptionMember DLG_214_TEXT_132 { get; } = new CaptionMember() { Id = 27 };

        public StringMember DLG_214_EDIT_ADR2_TIP { get; } = new StringMember() { Id = 28 };

        public StringMember DLG_214_EDIT_ADR3_TIP { get; } = new StringMember() { Id = 29 };

        public StringMember DLG_214_EDIT_ADR4_TIP { get; } = new StringMember() { Id = 30 };

        public CaptionMember DLG_214_TEXT_111 { get; } = new CaptionMember() { Id = 32 };

        public StringMember DLG_214_EDIT_ADR1 { get; } = new StringMember() { Id = 33 };

        public StringMember DLG_214_EDIT_ADR2 { get; } = new StringMember() { Id = 34 };

        public StringMember DLG_214_EDIT_ADR3 { get; } = new StringMember() { Id = 35 };

        public StringMember DLG_214_EDIT_ADR4 { get; } = new StringMember() { Id = 36 };

        public CaptionMember DLG_214_TEXT_109 { get; } = new CaptionMember() { Id = 37 };

        public StringMember DLG_214_EDIT_SWIFT { get; } = new StringMember() { Id = 38 };

        public CaptionMember DLG_214_PUSHBUTTON_SWIFT_SUCHEN { get; } = new CaptionMember() { Id = 39, Default = "" };

        public CheckbuttonMember DLG_214_CHECKBOX_MONACO { get; } = new CheckbuttonMember() { Id = 40, Default = "Monaco" };

        public CaptionMember DLG_214_TEXT_118 { get; } = new CaptionMember() { Id = 41 };

        public StringMember DLG_214_EDIT_KONTO { get; } = new StringMember() { Id = 42 };

        public CaptionMember DLG_214_TEXT_120 { get; } = new CaptionMember() { Id = 43 };

        public StringMember DLG_214_EDIT_IBAN { get; } = new StringMember() { Id = 44 };

        public CaptionMember DLG_214_TEXT_183 { get; } = new CaptionMember() { Id = 45 };

        public CaptionMember DLG_214_GROUPBOX_145 { get; } = new CaptionMember() { Id = 14 };

        /// <summary>
        /// Id 2 is also the button number that DoBeenden and Dispose press.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2, Default = Captions.Quit };
        #endregion

        /// <summary>
        /// Maps the subjects "open_dlg_204", "open_dlg_205", "open_dlg_206", "open_dlg_261" and
        /// "open_dlg_262" to ShowBankRoutingCodeDialog with that number and the backend's data.
        /// Other subjects are ignored. Every subject gets the reply "0:".
        /// </summary>
        private string CustomCallback(string subject, string data)
        {
            switch (subject)
            {
                case "open_dlg_204":
                    {
                        BankRoutingCodeViewModel.ShowBankRoutingCodeDialog(204, data);
                        break;
                    }
                case "open_dlg_205":
                    {
                        BankRoutingCodeViewModel.ShowBankRoutingCodeDialog(205, data);
                        break;
                    }
                case "open_dlg_206":
                    {
                        BankRoutingCodeViewModel.ShowBankRoutingCodeDialog(206, data);
                        break;
                    }
                case "open_dlg_261":
                    {
                        BankRoutingCodeViewModel.ShowBankRoutingCodeDialog(261, data);
                        break;
                    }
                case "open_dlg_262":
                    {
                        BankRoutingCodeViewModel.ShowBankRoutingCodeDialog(262, data);
                        break;
                    }
            }
            return "0:";
        }

        /// <summary>
        /// The argument t goes to CallBackend, while the base receives an empty string. Any backend
        /// result other than 1 throws DlgCreateException, which both Show methods catch.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            if (countryService == null)
            {
                countryService = IoC.Get<ProfiCash.Interfaces.Services.ICountryService>();
            }
            if (currencyService == null)
            {
                currencyService = IoC.Get<ProfiCash.Interfaces.Services.ICurrencyService>();
            }

            // Registered before the first CallBackend so the custom callback is already in place
            // during dialog creation.
            RegisterCustomCallback(new Func<string, string, string>(CustomCallback));
            result = CallBackend(DLG, (db, win) =>
            {

            }, t);
            // The starting country and currency are applied before the handlers below are
            // attached, so these assignments send no char or focus-off events. The LKZ field must
            // hold integer text here for int.Parse.
            if (result == 1)
            {
                int code = int.Parse(DLG_214_EDIT_LKZ.Value);
                this.SelectedCountry = countryService.GetByPK(code);
                string waehKz = DLG_214_LISTEDIT_WKZ.SelectedItem;
                this.SelectedCurrency = currencyService.GetByPK(waehKz);
                // Each lambda passes its field's own Id, so one method can route all nine fields.
                DLG_214_EDIT_LEITWEG.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 16);
                DLG_214_EDIT_SWIFT.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 38);
                DLG_214_EDIT_LKZ.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 5);
                DLG_214_LISTEDIT_WKZ.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 10);
                DLG_214_EDIT_IBAN.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 44);
                DLG_214_EDIT_ADR1_TIP.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 26);
                DLG_214_EDIT_ADR2_TIP.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 28);
                DLG_214_EDIT_ADR3_TIP.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 29);
                DLG_214_EDIT_ADR4_TIP.PropertyChanged += (s, e) => DLG_214_PropertyChanged(e, 30);
                // Cleared after creation so that the value returned later reflects only save or
                // quit.
                result = 0;
            }
            else
            {
                throw new DlgCreateException(0);
            }
        }


        /// <summary>
        /// Reacts only to "Value" changes. The id chooses which backend events are sent for that
        /// field.
        /// </summary>
        private void DLG_214_PropertyChanged(PropertyChangedEventArgs e, int id)
        {
            if (e.PropertyName == "Value")
            {
                switch (id)
                {
                    case 5:
                    case 10:
                    case 16:
                    case 44:
                        {
                            dlgChar(id);
                            break;
                        }
                }
                // Fields 5, 10 and 16 get both events, char first. Field 44 gets only char, and
                // fields 26, 28, 29, 30 and 38 get only focus-off.
                if (id == 16 || id == 26 || id == 28 || id == 29 || id == 30 || id == 38 || id == 5 || id == 10)
                {
                    dlgFocusOff(id);
                }
            }
        }

        private void update_LKZ(int code)
        {
            DLG_214_EDIT_LKZ.Value = code.ToString();
        }

        private void update_WKZ(string code)
        {
            DLG_214_LISTEDIT_WKZ.Value = code;
        }


        /// <summary>
        /// rc starts at 0, so the result stays true unless dlg_char returns a negative code.
        /// </summary>
        private bool dlgChar(int id)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_char(win, id);
            }, "");
            return (rc >= 0);
        }

        /// <summary>
        /// validateLeitweg uses this result as its verdict on the routing code. rc starts at 0 as
        /// in dlgChar.
        /// </summary>
        private bool dlgFocusOff(int id)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_focus_off(win, id);
            }, "");
            return (rc >= 0);
        }

        private void bankRoutingCode()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 17);
            }, "");
        }

        /// <summary>
        /// Presses backend button 48.
        /// </summary>
        private void DoNewID()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 48);
            }, "");
        }

        /// <summary>
        /// Returns true only when the save closed the dialog and set result to 1.
        /// </summary>
        public bool Speichern()
        {
            DoSpeichern();
            return result != 0;
        }

        /// <summary>
        /// result is cleared before the check, so a failed save reports 0 even after an earlier
        /// success. Only a return of 2 from button 1 closes the view and sets result to 1.
        /// </summary>
        private void DoSpeichern()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_button(win, 1);
            }, "");
            result = 0;
            if (ret == 2)
            {
                this.Close();
                result = 1;
            }
        }

        /// <summary>
        /// Returns true when the quit button's return code was nonzero.
        /// </summary>
        public bool Beenden()
        {
            DoBeenden();
            return result != 0;
        }

        /// <summary>
        /// Closes the view only when isAlive reports that the backend dialog is gone. result takes
        /// the raw code from button 2.
        /// </summary>
        private void DoBeenden()
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_button(win, 2);
            }, "");
            if (!isAlive())
            {
                this.Close();
            }
            result = rc;
        }

        /// <summary>
        /// Removes the handler added by the Show methods before the base close logic runs.
        /// </summary>
        public override void OnClosed()
        {
            this.PropertyChanged -= callback;
            base.OnClosed();
        }

        /// <summary>
        /// dlg_alive returning 0 means the backend dialog still exists.
        /// </summary>
        public bool isAlive()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_alive(win);
            }, "");
            return (ret == 0);
        }

        /// <summary>
        /// A still-living backend dialog is first sent button 2, the same press as quit, before the
        /// base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            if (isAlive())
            {
                CallBackend(DLG, (db, win) =>
                {
                    db.dlg_button(win, 2);
                }, "");
            }
            base.Dispose();
        }

        /// <summary>
        /// The text and max-length properties below notify through Set. The lengths start at 6 and
        /// 17.
        /// </summary>
        public string LeitwegBanknummerText
        {
            get => leitwegBanknummerText;
            set => Set(ref leitwegBanknummerText, value);
        }
        public string LeitwegKontonummerText
        {
            get => leitwegKontonummerText;
            set => Set(ref leitwegKontonummerText, value);
        }
        public int LeitwegBanknummerMaxLenght
        {
            get => leitwegBanknummerMaxLenght;
            set => Set(ref leitwegBanknummerMaxLenght, value);
        }
        public int LeitwegKontonummerMaxLenght
        {
            get => leitwegKontonummerMaxLenght;
            set => Set(ref leitwegKontonummerMaxLenght, value);
        }
        private string leitwegBanknummerText;
        private string leitwegKontonummerText;
        private int leitwegBanknummerMaxLenght = 6;
        private int leitwegKontonummerMaxLenght = 17;

        /// <summary>
        /// Backing fields for the routing properties. The Leitweg getter reads the LEITWEG field,
        /// not leitweg, so the two can differ after the backend changes that field.
        /// </summary>
        public string leitweg, leitwegBanknummer, leitwegKontonummer;
        public string Leitweg
        {
            get => DLG_214_EDIT_LEITWEG.Value;
            // Runs only when the value changes. It mirrors the value into the LEITWEG field, then
            // validates the whole routing code and records the result under Leitweg.
            set
            {
                if (Set(ref leitweg, value))
                {
                    DLG_214_EDIT_LEITWEG.Value = leitweg;
                    validateLeitweg(0);
                }
            }
        }
        /// <summary>
        /// Validates and records under LeitwegBanknummer but writes no dialog field. updateLeitweg
        /// writes the bank code field itself.
        /// </summary>
        public string LeitwegBanknummer
        {
            get => leitwegBanknummer;
            set
            {
                if (Set(ref leitwegBanknummer, value))
                {
                    validateLeitweg(1);
                }
            }
        }
        /// <summary>
        /// Mirrors the account part into the KONTO field before validating.
        /// </summary>
        public string LeitwegKontonummer
        {
            get => leitwegKontonummer;
            set
            {
                if (Set(ref leitwegKontonummer, value))
                {
                    DLG_214_EDIT_KONTO.Value = leitwegKontonummer;
                    validateLeitweg(2);
                }
            }
        }

        private bool isLeitwegChecked;
        /// <summary>
        /// Changing this to true joins the bank and account parts into the routing code. Changing
        /// it to false splits the routing code into the two parts.
        /// </summary>
        public bool IsLeitwegChecked
        {
            get => isLeitwegChecked;
            set
            {
                if (Set(ref isLeitwegChecked, value))
                {
                    updateLeitweg(isLeitwegChecked);
                }
            }
        }

        /// <summary>
        /// The LKZ value picks a prefix and a bank-part width. For any value outside the five
        /// cases, nothing changes. For 39 the prefix is "SW" and the width is 6.
        /// </summary>
        public void updateLeitweg(bool updateLeitweg)
        {
            string BKZ;
            int bankCodeMaxLenght;
            switch (int.Parse(DLG_214_EDIT_LKZ.Value))
            {
                case 6:
                    BKZ = "??";
                    bankCodeMaxLenght = 6;
                    break;
                case 39:
                    BKZ = "SW";
                    bankCodeMaxLenght = 6;
                    break;
                case 61:
                    BKZ = "??";
                    bankCodeMaxLenght = 11;
                    break;
                case 400:
                    BKZ = "FW";
                    bankCodeMaxLenght = 9;
                    break;
                case 404:
                    BKZ = "";
                    bankCodeMaxLenght = 9;
                    break;
                default:
                    return;
            }
            if (updateLeitweg)
            {
                string FCTPKZLW_BK;
                // PadLeft fills to the width and never cuts: for 39, "123" becomes "000123", and a
                // longer value stays as it is. A null bank number stays null, and the
                // concatenations below treat it as empty.
                FCTPKZLW_BK = leitwegBanknummer?.PadLeft(bankCodeMaxLenght, '0');

                DLG_214_EDIT_BANKCODE.Value = BKZ + FCTPKZLW_BK;
                // The Leitweg setter validates only when the value changes, so validateLeitweg(0)
                // runs again to record the result in every case.
                Leitweg = FCTPKZLW_BK + DLG_214_EDIT_KONTO.Value;
                validateLeitweg(0);
            }
            else
            {
                // A routing code shorter than the bank code width for the country, for example
                // fewer than 9 characters for country 400, goes entirely into the bank number.
                string lw = DLG_214_EDIT_LEITWEG.Value ?? "";
                // For width 6, "123456789012" splits into bank "123456" and account "789012", and
                // the account write also fills KONTO.
                int split = Math.Min(bankCodeMaxLenght, lw.Length);
                LeitwegBanknummer = lw.Substring(0, split);
                LeitwegKontonummer = lw.Substring(split);

                DLG_214_EDIT_BANKCODE.Value = BKZ + LeitwegBanknummer;

                // The account part is checked only when the bank part passes, so at most one of
                // the two gets a message from this step.
                if (validateLeitweg(1))
                {
                    validateLeitweg(2);
                }
            }
        }


        /// <summary>
        /// Each call sends char and focus-off for field 16, whatever nr is. The focus-off result is
        /// the verdict, and nr picks which property the message is stored under: 0 for Leitweg, 1
        /// for the bank part, 2 for the account part. Any other nr returns the verdict without
        /// recording it.
        /// </summary>
        private bool validateLeitweg(int nr)
        {
            dlgChar(16);
            bool isValideLeitweg = dlgFocusOff(16);

            switch (nr)
            {
                case 0:
                    validationMessages.Validate(() => Leitweg, !isValideLeitweg, "Der Bankleitweg ist nicht korrekt");
                    // Raised so bindings read the indexer again and show or clear the message.
                    RaisePropertyChanged(() => Leitweg);
                    break;
                case 1:
                    validationMessages.Validate(() => LeitwegBanknummer, !isValideLeitweg, "Der Bankleitweg ist nicht korrekt");
                    RaisePropertyChanged(() => LeitwegBanknummer);
                    break;
                case 2:
                    validationMessages.Validate(() => LeitwegKontonummer, !isValideLeitweg, "Der Bankleitweg ist nicht korrekt");
                    RaisePropertyChanged(() => LeitwegKontonummer);
                    break;
                default:
                    break;
            }

            return isValideLeitweg;
        }

        /// <summary>
        /// Uses the same widths as updateLeitweg but adds no prefix. The bank part goes through its
        /// property and is validated, while the account part is written straight to KONTO without
        /// the LeitwegKontonummer setter.
        /// </summary>
        public void updateLeitwegDetails()
        {
            int bankCodeMaxLenght;
            switch (int.Parse(DLG_214_EDIT_LKZ.Value))
            {
                case 6:
                case 39:
                    bankCodeMaxLenght = 6;
                    break;
                case 61:
                    bankCodeMaxLenght = 11;
                    break;
                case 400:
                case 404:
                    bankCodeMaxLenght = 9;
                    break;
                default:
                    return;
            }
            LeitwegBanknummer = DLG_214_EDIT_LEITWEG.Value.Substring(0, bankCodeMaxLenght);
            DLG_214_EDIT_KONTO.Value = DLG_214_EDIT_LEITWEG.Value.Substring(bankCodeMaxLenght);
        }

        /// <summary>
        /// Unlike the cached commands above, a new command is built on every read.
        /// </summary>
        public ICommand FocusEventLeitwegCommand
        {
            get =>
                new DelegateCommand<DependencyPropertyChangedEventArgs>
                (
                    e =>
                    {
                        FocusEventLeitweg(e);
                    }
                );
        }

        private void FocusEventLeitweg(DependencyPropertyChangedEventArgs e)
        {
        }

    }
}
