/*
 * Wraps native backend dialog 112, which shows and edits one customer account, as a Caliburn view
 * model whose member properties mirror the dialog's controls by Id. Both static openers build the
 * instance, call InitFromModel with a tab-separated start string and attach the caller's
 * PropertyChanged handler. One opener shows the dialog modally through the navigation service and
 * copies bank code, account number and IBAN back to the caller; the other returns the instance
 * without command buttons. InitFromModel opens the backend dialog and subscribes field handlers
 * that forward edits by control Id, and the focus commands forward focus changes the same way.
 * Button handlers store the backend's reply in result, which Speichern, Cancel, SaveNotSuccessful
 * and the modal opener read afterwards.
 */
using Caliburn.Micro;
using DatabaseNative;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using INavigationService = ProfiCash.Interfaces.Services.Base.INavigationService;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Das Klasse ist das ViewModel für die Anzeige und Bearbeitung der Kontoeinstellungen
    /// (Bachend-Dialog 112).
    /// </summary>
    [IoCRegistrationAttribute(typeof(ICustomerAccountViewModel), IoCInstantiationType.Instance)]
    public class CustomerAccountViewModel : BackendViewModel, ICustomerAccountViewModel
    {
        #region private Attribute

        /// <summary>
        /// Backend dialog number, passed to every CallBackend call and placed first in the
        /// InitFromModel start string.
        /// </summary>
        const int DLG = 112;

        /// <summary>
        /// Caller's handler, kept so OnClosed can unsubscribe it from PropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler callback;
        #endregion

        /// <summary>
        /// Gibt an, ob sich die Maske im Editiermodus befindet (Alias und Kundenname bearbeitbar)
        /// </summary> 
        public bool InEditMode { get; set; }

        /// <summary>
        /// basierend auf Fokus-Event Feld "IBAN"
        /// </summary>  
        public ICommand FocusEventIBANCommand
        {
            get
            {
                return new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
                {
                    // 21 is the Id of DLG_112_EDIT_KTO_IBAN, so the backend learns when focus
                    // enters or leaves the IBAN field; NewValue is cast to bool, so the command
                    // expects a boolean property change.
                    OnFocusEvent((bool)e.NewValue, 21);
                });
            }
        }

        public ICommand FocusEventBICCommand
        {
            get
            {
                return new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
                {
                    // 23 is the Id of DLG_112_EDIT_KTO_SWIFT; a new command is built on every get,
                    // as for the IBAN command.
                    OnFocusEvent((bool)e.NewValue, 23);
                });
            }
        }

        /// <summary>
        /// Set to true by the field handlers on any property change of a watched field, and reset
        /// to false by both static openers once all handlers are attached.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Öffnet den Dialog "Kontanin Buchführung oder Stammdaten" per Ansteuerung über den Caliburn-Navigationsdienst.
        /// Liefert 2 oder höher bei Ok oder Anlage in der Fachlichkeit, 0 bei Abbruch.
        /// </summary>
        public static int ShowCustomerAccountDialog(string alias, ref string blz, ref string ktonr, ref string iban, PropertyChangedEventHandler callback)
        {
            int result;
            try
            {
                string header = Captions.CstAcc_Title;
                // An empty or null alias returns 0 without creating the dialog.
                if (!String.IsNullOrEmpty(alias))
                {
                    ICustomerAccountViewModel dlg = new CustomerAccountViewModel(header);
                    // Bank code, account number and IBAN are passed only when all three are
                    // non-empty; otherwise all three slots are sent blank, e.g. alias "A1" with
                    // only a bank code gives "112\tA1\t\t\t".
                    if (!string.IsNullOrEmpty(blz) && !string.IsNullOrEmpty(ktonr) && !string.IsNullOrEmpty(iban))
                    {
                        dlg.InitFromModel(DLG +
                            "\t" + alias + "\t" + blz + "\t" + ktonr + "\t" + iban);
                    }
                    else
                    {
                        dlg.InitFromModel(DLG +
                            "\t" + alias + "\t" + "" + "\t" + "" + "\t" + "");
                    }
                    ((CustomerAccountViewModel)dlg).callback = callback;
                    // The handler is attached after InitFromModel, so it does not receive property
                    // changes raised during initialisation.
                    dlg.PropertyChanged += callback;
                    dlg.IsChanged = false;

                    INavigationService navigationService = IoC.Get<INavigationService>();
                    // result is read right after ShowDialog returns, so it holds the code stored
                    // by the last button handler.
                    navigationService.ShowDialog(header, dlg);
                    result = ((CustomerAccountViewModel)dlg).result;
                    // Values are copied back only for codes above 1; for 0 or 1 the caller's ref
                    // values stay as passed.
                    if (result > 1)
                    {
                        CustomerAccountViewModel vm = (CustomerAccountViewModel)dlg;
                        blz = vm.DLG_112_EDIT_KTO_BLZ.Value;
                        // The null check avoids passing null to Regex.Replace, which throws on
                        // null input; a null account number comes back as "".
                        ktonr = vm.DLG_112_EDIT_KTO_KTONR.Value != null ? vm.EditKtoValueToInt() : "";
                        iban = vm.DLG_112_EDIT_KTO_IBAN.Value;
                    }
                }
                else
                {
                    result = 0;
                }

            }
            catch (DlgCreateException)
            {
                // DlgCreateException, thrown by InitFromModel when the backend does not reply 1,
                // becomes result 0.
                result = 0;
            }

            return result;
        }

        public List<RemitteeAndPayerAccountPosition_> PositionList { get; set; }

        public RemitteeAndPayerAccountPosition_ SelectedPosition { get; set; }

        #region LegacyBackend
        /// <summary>
        /// Erzeugt das ViewModel für den Dialog ohne Befehlsschaltflächen, ohne ihn anzuzeigen.
        /// Liefert null, wenn der Dialog nicht erzeugt werden konnte.
        /// </summary>
        public static CustomerAccountViewModel ShowCustomerAccountView(string alias, string blz, string ktonr, string iban, PropertyChangedEventHandler callback)
        {
            try
            {
                string header = Captions.CstAcc_Title;
                // Unlike ShowCustomerAccountDialog, this opener does not check the alias for
                // empty.
                CustomerAccountViewModel dlg = new CustomerAccountViewModel(header);
                if (!string.IsNullOrEmpty(blz) && !string.IsNullOrEmpty(ktonr) && !string.IsNullOrEmpty(iban))
                {
                    dlg.InitFromModel(DLG + "\t" + alias + "\t" + blz + "\t" + ktonr + "\t" + iban);
                }
                else
                {
                    dlg.InitFromModel(DLG + "\t" + alias + "\t" + "" + "\t" + "" + "\t" + "");
                }
                dlg.callback = callback;
                dlg.PropertyChanged += callback;
                // Hides the dialog's own command buttons, so saving and cancelling go through
                // Speichern, Cancel and EditPositionCommand.
                dlg.ShowCommandButtons = false;
                dlg.IsChanged = false;
                return dlg;
            }
            catch (DlgCreateException)
            {
                // null signals that the backend dialog could not be created.
                return null;
            }
        }


        /// <summary>
        /// Used for the description and number fields, which only mark the mask as changed and send
        /// nothing to the backend.
        /// </summary>
        private void DLG_112_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Only a change of Value is forwarded through dlg_char with the field's Id; any other
        /// property change still sets IsChanged.
        /// </summary>
        private void DLG_112_Field_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            StringMember field = (StringMember)sender;
            if (e.PropertyName == "Value")
            {
                CallBackend(DLG, (db, win) => db.dlg_char(win, field.Id));
            }
            IsChanged = true;
        }

        private void DLG_112_List_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same as the field handler for the country list, forwarding only SelectedItem
            // changes.
            SListMember list = (SListMember)sender;
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DLG, (db, win) => db.dlg_char(win, list.Id));
            }
            IsChanged = true;
        }

        private void OnFocusEvent(bool isFocusOn, int id)
        {
            // Focus gained calls dlg_focus_on and focus lost calls dlg_focus_off; the return code
            // is discarded.
            CallBackend(DLG, (db, win) => { int rc = isFocusOn ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id); });
        }
        #region attributes

        /// <summary>
        /// These Ids are the numbers sent to the backend, e.g. 21 and 23 by the focus commands and
        /// 1 for the save button in ExecuteOkCommand.
        /// </summary>
        public CaptionMember DLG_112_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 1, Default = "_Speichern" };
        public StringMember DLG_112_TEXT_1 { get; } = new StringMember { Id = 3 };
        public StringMember DLG_112_EDIT_KTO_ALIAS { get; } = new StringMember { Id = 4, DefaultVisibility = false };
        public StringMember DLG_112_TEXT_14 { get; } = new StringMember { Id = 5 };
        public StringMember DLG_112_EDIT_KTO_NR { get; } = new StringMember { Id = 6 };
        public StringMember DLG_112_TEXT_15 { get; } = new StringMember { Id = 7 };
        public StringMember DLG_112_EDIT_KTO_KNDNAME { get; } = new StringMember { Id = 8 };
        public StringMember DLG_112_TEXT_22 { get; } = new StringMember { Id = 9 };
        public SListMember DLG_112_LISTBUTTON_LAND { get; } = new SListMember { Id = 10 };
        public StringMember DLG_112_TEXT_3 { get; } = new StringMember { Id = 11 };
        public StringMember DLG_112_EDIT_KTO_KTONR { get; } = new StringMember { Id = 12 };
        public StringMember DLG_112_TEXT_2 { get; } = new StringMember { Id = 13 };
        public StringMember DLG_112_EDIT_KTO_BLZ { get; } = new StringMember { Id = 14 };
        public CaptionMember DLG_112_PUSHBUTTON_MEHR { get; } = new CaptionMember { Id = 15, Default = string.Empty };
        public StringMember DLG_112_TEXT_16 { get; } = new StringMember { Id = 16 };
        public StringMember DLG_112_EDIT_KTO_BNKNAME { get; } = new StringMember { Id = 17 };
        public CaptionMember DLG_112_PUSHBUTTON_BNKORT { get; } = new CaptionMember { Id = 18, Default = string.Empty };
        public StringMember DLG_112_EDIT_KTO_BNKORT { get; } = new StringMember { Id = 19 };
        public StringMember DLG_112_TEXT_24 { get; } = new StringMember { Id = 20 };
        public StringMember DLG_112_EDIT_KTO_IBAN { get; } = new StringMember { Id = 21 };
        public StringMember DLG_112_TEXT_25 { get; } = new StringMember { Id = 22 };
        public StringMember DLG_112_EDIT_KTO_SWIFT { get; } = new StringMember { Id = 23 };
        public StringMember DLG_112_TEXT_20 { get; } = new StringMember { Id = 24 };
        public StringMember DLG_112_EDIT_KTO_BEZ { get; } = new StringMember { Id = 25 };
        public CheckbuttonMember DLG_112_CHECKBOX_LS { get; } = new CheckbuttonMember { Id = 26 };
        public CaptionMember DLG_112_GROUPBOX_31 { get; } = new CaptionMember { Id = 27, Default = string.Empty };
        public SListMember DLG_112_LBOX_MANDATE { get; } = new SListMember { Id = 28 };
        public CaptionMember DLG_112_PUSHBUTTON_MND_NEU { get; } = new CaptionMember { Id = 29, Default = "_Mandat anlegen" };
        public CaptionMember DLG_112_PUSHBUTTON_MND_AENDERN { get; } = new CaptionMember { Id = 30, Default = string.Empty };
        public CaptionMember DLG_112_PUSHBUTTON_MND_LOE { get; } = new CaptionMember { Id = 31, Default = string.Empty };
        /// <summary>
        /// Id 2 is also the button number ExecuteCancelCommand sends.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };

        /// <summary>
        /// True by default; only ShowCustomerAccountView turns it off.
        /// </summary>
        public bool ShowCommandButtons { get; set; } = true;

        #endregion

        /// <summary>
        /// Last backend reply: 1 after a successful InitFromModel, then the dlg_button code from
        /// ExecuteOkCommand or ExecuteCancelCommand.
        /// </summary>
        private int result;

        public CustomerAccountViewModel(string displayName) : base(displayName)
        {

        }

        /// <summary>
        /// Registered in InitFromModel; answers every backend query with "0:" regardless of q and
        /// s.
        /// </summary>
        private string CustomCallback(string q, string s)
        {
            return "0:";
        }

        public override void InitFromModel(string t = "")
        {
            // The base gets an empty string; the real start string t goes only to CallBackend.
            base.InitFromModel("");
            RegisterCustomCallback(CustomCallback);
            result = CallBackend(DLG, (db, win) => { }, t);

            // Only reply 1 counts as created; any other code raises DlgCreateException, which both
            // static openers catch.
            if (result == 1)
            {
                // InEditMode is read only here, so it must be set before InitFromModel to affect
                // Enabled; later changes leave the fields as they are.
                DLG_112_EDIT_KTO_ALIAS.Enabled       = this.InEditMode;
                DLG_112_EDIT_KTO_KNDNAME.Enabled     = this.InEditMode;

                // Handlers are attached only after the backend call, so values set during it
                // neither trigger dlg_char nor set IsChanged.
                DLG_112_LISTBUTTON_LAND.PropertyChanged += DLG_112_List_PropertyChanged;
                DLG_112_EDIT_KTO_BNKNAME.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_BNKORT.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_KTONR.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_BLZ.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_IBAN.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_SWIFT.PropertyChanged += DLG_112_Field_PropertyChanged;
                DLG_112_EDIT_KTO_BEZ.PropertyChanged += DLG_112_PropertyChanged;
                DLG_112_EDIT_KTO_NR.PropertyChanged += DLG_112_PropertyChanged;
            }
            else
            {
                throw new DlgCreateException(0);
            }
        }

        /// <summary>
        /// Übergibt alle vom Benutzer per Schaltfläche Speichern zu schreibenden Datenfelder.
        /// Kann im Fehlerfall falsche Daten liefern, ist daher zwingend auf result zu prüfen.
        /// </summary>
        public bool Speichern(ref string alias, ref string blz, ref string konto, ref string iban)
        {
            // Sends the save button, which may also close the dialog; the fields are read
            // afterwards whatever the outcome, so the return value must be checked.
            ExecuteOkCommand();

            alias = DLG_112_EDIT_KTO_ALIAS.Value;
            blz = DLG_112_EDIT_KTO_BLZ.Value;
            konto = EditKtoValueToInt();
            iban = DLG_112_EDIT_KTO_IBAN.Value;

            // True for codes 2 and above; a reply of 1 returns false even though the ref values
            // were already overwritten.
            if (result > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Liefert ein CustomerAccount mit allen Feldern auf der Maske
        /// </summary>
        /// <returns>Unsaved Account</returns>
        public ICustomerAccount GetUnsavedAccount()
        {
            // Non-digits are stripped first; a failed parse leaves 0 for both the account number
            // and the bank code, e.g. bank code "abc" becomes 0.
            String tempKtoNr = EditKtoValueToInt();
            long outKtoNr = 0;
            long.TryParse(tempKtoNr, out outKtoNr);
            int outBlz = 0;
            int.TryParse(DLG_112_EDIT_KTO_BLZ.Value, out outBlz);
            string Alias = DLG_112_EDIT_KTO_ALIAS.Value;
            string iban = DLG_112_EDIT_KTO_IBAN.Value;

            ICustomerAccountService cas = IoC.Get<ICustomerAccountService>();
            // Looks up an existing account by alias, bank code, account number and IBAN; a new
            // unsaved CustomerAccount is returned only when none exists, otherwise null.
            ICustomerAccount ca = cas.GetByPK(Alias, outBlz, outKtoNr, iban);
            if (ca == null)
            {
                return new CustomerAccount()
                {
                    Alias = Alias,
                    BLZ = outBlz,
                    KtoNr = outKtoNr,
                    IBAN = iban
                };
            }

            return null;
        }


        /// <summary>
        /// Extrahiert nur Zahlenanteil ohne Formatierung aus DLG_112_EDIT_KTO_KTONR.Value unbd to string
        /// </summary>
        /// <returns>Kontonummer als String</returns>
        private string EditKtoValueToInt()
        {
            // Removes every character outside 0 to 9, e.g. "12 345-6" becomes "123456".
            return Regex.Replace(DLG_112_EDIT_KTO_KTONR.Value, "[^0-9]", "");
        }

        protected override void ExecuteOkCommand()
        {
            int ret = 0;
            // Button 1 is the Id of DLG_112_PUSHBUTTON_SPEI.
            CallBackend(DLG, (db, win) => { ret = db.dlg_button(win, 1); });
            // For codes above 1 the cancel button is sent as well, which can close the dialog;
            // result is then overwritten with ret, so callers see the save reply rather than the
            // cancel reply.
            if (ret > 1)
            {
                ExecuteCancelCommand();
            }
            result = ret;
        }

        protected override void ExecuteCancelCommand()
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_button(win, 2);
                // A nonzero reply closes the view; zero keeps it open.
                if (rc != 0)
                {
                    this.Close();
                }
            });
            result = rc;
        }

        public bool Cancel()
        {
            ExecuteCancelCommand();

            // True whenever the cancel reply is nonzero.
            bool isModificated = (result != 0);

            return isModificated;
        }

        /// <summary>
        /// Liefert true, wenn das Ergebnis des Dialogs 2 oder höher ist
        /// </summary>
        public bool SaveNotSuccessful()
        {
            // True for 2 or more, the same codes for which ShowCustomerAccountDialog copies values
            // back.
            return (this.result >= 2);
        }

        public override void OnClosed()
        {
            // Detaches the caller's handler that the static openers attached.
            this.PropertyChanged -= this.callback;
            base.OnClosed();
        }
        #endregion
        #region communication with containing class
        public ICommand EditPositionCommand
        {
            get
            {
                // Always executable; a new command is created on every get.
                return new DelegateCommand(EditPosition, () => { return true; });
            }
        }

        private void EditPosition()
        {
            // The backend dialog receives the cancel button before Done is raised, so listeners
            // run after the cancel reply.
            this.ExecuteCancelCommand();
            this.Done?.Invoke(this, new EventArgs());
        }

        public event EventHandler Done;
        #endregion

        public bool isAlive()
        {
            int ret = 0;

            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_alive(win);
            });

            // A dlg_alive reply of 0 is treated as alive.
            return (ret == 0);
        }

        public override void Dispose()
        {
            if (this.isAlive())
            {
                // Button 9002 is sent only while the dialog is alive, before base disposal.
                CallBackend(DLG, (db, win) => { db.dlg_button(win, 9002); });
            }
            base.Dispose();
        }
    }
}
