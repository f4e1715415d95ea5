/*
 * A view model for a modal dialog that takes a bank routing code, a bank number plus an account
 * number, for one of five countries, driven by a native backend dialog. The static
 * ShowBankRoutingCodeDialog chooses the caption, field lengths and labels from the dialog number.
 * It then opens the backend dialog with the given data through InitFromModel and shows the view
 * through the navigation service. The Save and Quit commands pass button ids 1 and 2 to the
 * backend and close the view once the backend dialog has ended. The last backend return code, kept
 * in result, is what the caller gets back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.ForeignAffairs;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    [IoCRegistration(typeof(IBankRoutingCodeViewModel), IoCInstantiationType.eMultiInstance)]
    public class BankRoutingCodeViewModel : BackendViewModel, IBankRoutingCodeViewModel
    {
        /// <summary>
        /// Dialog number used for every backend call and for choosing the account member. It stays
        /// 0 until ShowBankRoutingCodeDialog sets it.
        /// </summary>
        private int DLG = 0;
        /// <summary>
        /// InitFromModel sets this to 1 on success, and each button press overwrites it with that
        /// button's backend return code.
        /// </summary>
        private int result;

        public override string Error => base.Error;

        /// <summary>
        /// Returns the recorded validation message for the property, or null when none is stored.
        /// </summary>
        public override string this[string propertyName] => validationMessages.Get(propertyName);

        private ICommand speichernCommand;

        /// <summary>
        /// Created once on first access and always executable.
        /// </summary>
        public ICommand SpeichernCommand =>
            speichernCommand ??
            (speichernCommand = new DelegateCommand(DoSpeichern, () => true));

        private ICommand beendenCommand;

        public ICommand BeendenCommand =>
            beendenCommand ??
            (beendenCommand = new DelegateCommand(DoBeenden, () => true));
        /// <summary>
        /// Returns 0 for an unsupported dialog number or when creation throws DlgCreateException.
        /// Otherwise it returns result after ShowDialog returns. For example, 206 gives the caption
        /// "Bankleitweg für USA".
        /// </summary>
        public static int ShowBankRoutingCodeDialog(int dlg, string data)
        {
            try
            {

                String caption = "Bankleitweg";
                switch (dlg)
                {
                    case 204: caption += " für Kanada"; break;
                    case 205: caption += " für Schweiz"; break;
                    case 206: caption += " für USA"; break;
                    case 261: caption += " für Großbritannien"; break;
                    case 262: caption += " für Tschechien"; break;
                    // Unsupported numbers return here before any view model exists, so the default
                    // in the second switch cannot be reached by them.
                    default: return 0;
                }

                BankRoutingCodeViewModel vm = new BankRoutingCodeViewModel(caption);

                // DLG must be set before InitFromModel, because the backend calls made there use
                // it.
                vm.DLG = dlg;

                switch (dlg)
                {
                    case 204:
                        // Each case sets both length limits and labels. For example, 205 allows a
                        // 6-character SIC number and a 35-character account, and 262 labels the
                        // account field "IBAN" with a limit of 24.
                        vm.LeitwegBanknummerMaxLenght = 9;
                        vm.LeitwegKontonummerMaxLenght = 12;
                        vm.LeitwegBanknummerText = "Banknummer";
                        vm.LeitwegKontonummerText = "Kontonummer";
                        break;
                    case 205:
                        vm.LeitwegBanknummerMaxLenght = 6;
                        vm.LeitwegKontonummerMaxLenght = 35;
                        vm.LeitwegBanknummerText = "SIC-Nr";
                        vm.LeitwegKontonummerText = "Kontonummer";
                        break;
                    case 206:
                        vm.LeitwegBanknummerMaxLenght = 9;
                        vm.LeitwegKontonummerMaxLenght = 17;
                        vm.LeitwegBanknummerText = "ABA (FEDWIRE)";
                        vm.LeitwegKontonummerText = "Kontonummer";
                        break;
                    case 261:
                        vm.LeitwegBanknummerMaxLenght = 6;
                        vm.LeitwegKontonummerMaxLenght = 8;
                        vm.LeitwegBanknummerText = "Sortcode";
                        vm.LeitwegKontonummerText = "Kontonummer";
                        break;
                    case 262:
                        vm.LeitwegBanknummerMaxLenght = 11;
                        vm.LeitwegKontonummerMaxLenght = 24;
                        vm.LeitwegBanknummerText = "Bankcode";
                        vm.LeitwegKontonummerText = "IBAN";
                        break;
                    default: return 0;
                }

                // Throws DlgCreateException when the backend does not return 1; the catch below
                // turns that into 0.
                vm.InitFromModel(data);

                var navService = IoC.Get<INavigationService>();
                navService.ShowDialog(caption, vm);
                return vm.result;
            }
            catch (DlgCreateException)
            {
                return 0;
            }
        }
        public string LeitwegBanknummerText { get; set; }
        public string LeitwegKontonummerText { get; set; }
        public int LeitwegBanknummerMaxLenght { get; set; }
        public int LeitwegKontonummerMaxLenght { get; set; }
        /// <summary>
        /// One bank number member serves all five countries.
        /// </summary>
        public String LeitwegBanknummer
        {
            get => DLG_BankNummer.Value;
            set
            {
                DLG_BankNummer.Value = value;
                RaisePropertyChanged(() => LeitwegBanknummer);
            }
        }
        public String LeitwegKontonummer
        {
            // Switzerland (205) stores the account in the member with Id 7, and every other
            // country uses Id 9. A value is therefore read from the same member it was written to
            // only under the same dialog number.
            get => DLG == 205 ? DLG_KontoNummer_CH.Value : DLG_KontoNummer_CA_US.Value;
            set
            {
                if (DLG == 205)
                {
                    DLG_KontoNummer_CH.Value = value;
                }
                else
                {
                    DLG_KontoNummer_CA_US.Value = value;
                }
                RaisePropertyChanged(() => LeitwegKontonummer);
            }
        }
        /// <summary>
        /// These members carry the numeric Ids 5, 7 and 9 that the caption members' Ids sit
        /// between.
        /// </summary>
        public StringMember DLG_BankNummer { get; } = new StringMember() { Id = 5 };
        public StringMember DLG_KontoNummer_CH { get; } = new StringMember() { Id = 7 };
        public StringMember DLG_KontoNummer_CA_US { get; } = new StringMember() { Id = 9 };


        public CaptionMember DLG_TEXT_1 { get; } = new CaptionMember() { Id = 4 };
        public CaptionMember DLG_TEXT_1c { get; } = new CaptionMember() { Id = 6 };
        public CaptionMember DLG_TEXT_1d { get; } = new CaptionMember() { Id = 8 };
        public CaptionMember DLG_GROUPBOX { get; } = new CaptionMember() { Id = 3 };

        /// <summary>
        /// The OK and Cancel captions fall back to the shared Save and Quit texts.
        /// </summary>
        public CaptionMember DLG_OK { get; } = new CaptionMember() { Id = 1, Default = Captions.SaveCaption };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2, Default = Captions.Quit };

        private ValidationMessages validationMessages = new ValidationMessages();
        public BankRoutingCodeViewModel(String displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Ignores both arguments and always answers "0:".
        /// </summary>
        private string CustomCallback(String subject, String data)
        {
            return "0:";
        }
        /// <summary>
        /// Passes t to CallBackend as the dialog's initial data. The empty lambda makes no dialog
        /// call during creation, so only the returned code matters.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            RegisterCustomCallback(CustomCallback);
            result = CallBackend(DLG, (db, win) =>
             {
             }, t);
            if (result != 1)
            {
                throw new DlgCreateException(0);
            }
        }

        private bool dlgChar(int id)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_char(win, id);
            });
            // A negative backend code means the character was rejected.
            return (rc >= 0);
        }
        private bool dlgFocusOff(int id)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
             {
                 rc = db.dlg_focus_off(win, id);
             });
            // A negative backend code means leaving the field was refused.
            return (rc >= 0);
        }

        /// <summary>
        /// Presses backend button 1 (save). The view closes only if the backend dialog has ended,
        /// and the button's code becomes the value returned to the caller.
        /// </summary>
        private void DoSpeichern()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_button(win, 1);
            });
            if (!isAlive())
            {
                Close();
            }
            result = ret;
        }
        /// <summary>
        /// Same flow as DoSpeichern, but for backend button 2 (quit).
        /// </summary>
        private void DoBeenden()
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_button(win, 2);
            });
            if (!isAlive())
            {
                Close();
            }
            result = rc;
        }
        public override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// The backend dialog counts as still running only when dlg_alive returns 0.
        /// </summary>
        public Boolean isAlive()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_alive(win);
            });
            return ret == 0;
        }
        /// <summary>
        /// Keeps at most one message per property name and is used by the view model's indexer.
        /// </summary>
        public class ValidationMessages : Base.PropertyChangedBase
        {
            private Dictionary<string, string> messages = new Dictionary<string, string>();

            public String Get(string propertyName)
            {
                if (!messages.ContainsKey(propertyName)) return null;
                return messages[propertyName];
            }
            /// <summary>
            /// Function to validate any property
            /// </summary>
            /// <typeparam name="T">the type of the property</typeparam>
            /// <param name="propertyExpression">the expression to get the name of the property</param>
            /// <param name="isNotValide">this expression is true if the property is not valid</param>
            public bool Validate<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression, bool isNotValide, string message = "")
            {
                // The cast throws InvalidCastException when the lambda body is not a plain member
                // access, such as () => X + 1.
                var memberExpression = (System.Linq.Expressions.MemberExpression)propertyExpression.Body;
                var propertyName = memberExpression.Member.Name;
                if (isNotValide)
                {
                    Add(propertyName, message);
                }
                else
                {
                    Remove(propertyName);
                }
                // True means the property passed and its message was removed.
                return !isNotValide;
            }

            /// <summary>
            /// Overwrites an existing message so the dictionary never gets a duplicate-key error.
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

            /// <summary>
            /// Removing a name that was never added does nothing.
            /// </summary>
            private void Remove(string propertyName)
            {
                if (messages.ContainsKey(propertyName))
                {
                    messages.Remove(propertyName);
                }
            }
        }
    }

}
