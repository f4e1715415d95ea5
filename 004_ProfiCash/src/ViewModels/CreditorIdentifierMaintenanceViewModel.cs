/*
 * Backs the maintenance dialog for creditor identifiers, which the backend drives as dialog 136.
 * Each member's numeric Id ties it to a control of that dialog, and each button command passes the
 * matching Id to db.dlg_button through CallBackend. InitFromModel opens the backend dialog, with
 * the identifier string if one is given, and then subscribes to CreditorIds so that selection
 * changes reach db.dlg_char. Saving closes the view only when the backend returns 2 and an
 * identifier was given. ConfirmClose sends the quit button unless the view is closing after such a
 * save, and it unsubscribes once closing is allowed.
 */
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ProfiCash.Interfaces.ViewModels.ICreditorIdentifierMaintenanceViewModel), IoCInstantiationType.Transient)]
    public class CreditorIdentifierMaintenanceViewModel : BackendViewModel, ICreditorIdentifierMaintenanceViewModel
    {
        #region Constants and Fields

        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_ID
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        const int DLG = 136;
        #endregion

        /// <summary>
        /// Set by ExecuteOkCommand just before Close, so ConfirmClose does not send button 2 after
        /// a successful save.
        /// </summary>
        private bool closeViaSave = false;

        /// <summary>
        /// Created on the first read of ApplicationCommand and reused afterwards.
        /// </summary>
        private ICommand applicationCommand;
        #endregion

        #region DialogCaptions
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_GLAEUBIGER_IDS
        /// <summary>
        /// Der EditSListMember für den Creditor Identifier
        /// </summary>
        public EditSListMember CreditorIds { get; } = new EditSListMember { Id = 4 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_ALIAS
        /// <summary>
        /// Die TextBox für das Alias
        /// </summary>
        public StringMember Alias { get; } = new StringMember { Id = 6 };

        public StringMember DLG_136_TEXT_1 { get; } = new StringMember { Id = 3 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_NAME
        /// <summary>
        /// Die TextBox für den Namen
        /// </summary>
        public StringMember Name { get; } = new StringMember { Id = 8 };

        public StringMember DLG_136_TEXT_2 { get; } = new StringMember { Id = 5 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_ADDRESS_1
        /// <summary>
        /// Die TextBox für die erste Adresszeile
        /// </summary>
        public StringMember Addr1 { get; } = new StringMember { Id = 10 };

        public StringMember DLG_136_TEXT_3 { get; } = new StringMember { Id = 7 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_ADDRESS_2
        /// <summary>
        /// Die TextBox für die zweite Adresszeile
        /// </summary>
        public StringMember Addr2 { get; } = new StringMember { Id = 12 };

        public StringMember DLG_136_TEXT_4 { get; } = new StringMember { Id = 9 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_POSTCODE_CITY
        /// <summary>
        /// This region has only a text member; no editable member is declared for postcode or city.
        /// </summary>
        public StringMember DLG_136_TEXT_5 { get; } = new StringMember { Id = 11 };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_APPLICATION
        /// <summary>
        /// Der Button für den Antrag-Command
        /// </summary>
        public CaptionMember Antrag { get; } = new CaptionMember { Id = 13, Default = Captions.Cim_Antrag };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_DELETE
        /// <summary>
        /// Der Button für den Löschen-Command
        /// </summary>
        public CaptionMember Loeschen { get; } = new CaptionMember { Id = 14, Default = Captions.Delete};
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_SAVE
        /// <summary>
        /// Der Button für den Speichern-Command
        /// </summary>
        public CaptionMember Speichern { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_NEW
        /// <summary>
        /// Der Button für den Neu-Command
        /// </summary>
        public CaptionMember Neu { get; } = new CaptionMember { Id = 15, Default = Captions.Cim_New };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_CLOSE
        /// <summary>
        /// Der Button für den Beenden-Command
        /// </summary>
        public CaptionMember Beenden { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        #endregion
        #region CREDITOR_IDENTIFIER_MAINTENANCE_DIALOG_GROUPBOX_MAINDATA
        /// <summary>
        /// Das Group Box Control für die Stammdaten
        /// </summary>
        public CaptionMember DLG_136_GROUPBOX_112 { get; } = new CaptionMember { Id = 16, Default = "" };
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Only hands the ribbon caption to the base; the backend dialog is not opened until
        /// InitFromModel.
        /// </summary>
        public CreditorIdentifierMaintenanceViewModel() : base(Captions.RibbonButton_CreditorIdentifierMaintenance)
        {
        }
        #endregion

        #region Command Callbacks
        /// <summary>
        /// Der Command für den "Antrag"-Button
        /// </summary>
        public ICommand ApplicationCommand
        {
            // The can-execute lambda returns true, so the button is never disabled by this
            // command.
            get { return this.applicationCommand ?? (this.applicationCommand = new DelegateCommand(this.DoApplication, () => true)); }
        }

        /// <summary>
        /// The identifier handed to InitFromModel, empty when none was given; ExecuteOkCommand
        /// closes after a save only when it is non-empty.
        /// </summary>
        private string GlaeubigerID = string.Empty;
        #endregion

        #region IViewModel implementation
        public override void InitFromModel(string t = "")
        {
            // Stored before anything else so that ExecuteOkCommand sees the same value that was
            // used to open the dialog.
            GlaeubigerID = t;
            base.InitFromModel();
            // An empty t opens dialog 136 without an extra argument; otherwise t is passed as the
            // third CallBackend argument.
            if (string.IsNullOrEmpty(t))
            {
                CallBackend(DLG, (db, win) => { });
            }
            else
            {
                CallBackend(DLG, (db, win) => { }, t);
            }

            // Subscribed after the backend call, so selection changes raised while the dialog
            // opens are not forwarded. Each call of InitFromModel adds another handler, and each
            // ConfirmClose that allows closing removes one.
            this.CreditorIds.PropertyChanged += CreditorIds_PropertyChanged;
        }

        private void CreditorIds_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The cast relies on the handler being attached only to CreditorIds, as InitFromModel
            // does.
            EditSListMember member = (EditSListMember) sender;
            if (e.PropertyName == nameof(member.SelectedItem))
            {
                // Passes the list's own Id, 4 for CreditorIds; changes to any other property are
                // ignored.
                dlg_char(member.Id);
            }
        }

        private void dlg_char(int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_char(win, id);
            });
        }

        private void DoApplication()
        {
            CallBackend(DLG, (db, win) =>
            {
                // 13 is the Id of the Antrag caption member.
                db.dlg_button(win, 13);
            });
        }

        private void DoDelete()
        {
            CallBackend(DLG, (db, win) =>
            {
                // 14 matches the Loeschen caption member.
                db.dlg_button(win, 14);
            });
        }

        private void DoNew()
        {
            CallBackend(DLG, (db, win) =>
            {
                // 15 matches the Neu caption member.
                db.dlg_button(win, 15);
            });
        }

        private ICommand deleteCommand;

        /// <summary>
        /// Der Command für den "Löschen"-Button
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return this.deleteCommand ?? (this.deleteCommand = new DelegateCommand(this.DoDelete, () => true)); }
        }
        private ICommand newCommand;

        /// <summary>
        /// Der Command für den "Neu"-Button
        /// </summary>
        public ICommand NewCommand
        {
            get { return this.newCommand ?? (this.newCommand = new DelegateCommand(this.DoNew, () => true)); }
        }

        /// <summary>
        /// Builds a new command on every read. The event's NewValue is cast to bool, so the bound
        /// property must carry a bool.
        /// </summary>
        public ICommand FocusEventCommand
        {
            get
            {
                return new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
                {
                    // 6 is the Id of the Alias member.
                    this.DLG_136_FOCUS((bool)e.NewValue, 6);
                }
                );
            }
        }

        /// <summary>
        /// Sends button 1, the Speichern Id, and reads the backend's return value.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            // Stays 0 if the lambda is not run, which keeps the view open.
            int ret = 0;
            CallBackend(DLG, (db, win) => { ret = db.dlg_button(win, 1); });
            // With ret 2 and an identifier such as "X", the view closes. With ret 2 and no
            // identifier, or with any other ret, it stays open.
            if (ret == 2 && !string.IsNullOrEmpty(GlaeubigerID))
            {
                this.closeViaSave = true;
                this.Close();
            }
        }

        protected override void ExecuteCancelCommand()
        {
            // No backend call here; ConfirmClose sends the quit button because closeViaSave is
            // still false.
            this.Close();
        }

        public override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// Without a prior save, the close goes ahead only if button 2 returns a value above 0. A
        /// return of 0 keeps the view open and the handler attached.
        /// </summary>
        public override bool ConfirmClose()
        {
            bool close = true;
            if (!closeViaSave)
            {
                CallBackend(DLG, (db, win) => { close = db.dlg_button(win, 2) > 0; });
            }

            if (close)
            {
                this.CreditorIds.PropertyChanged -= CreditorIds_PropertyChanged;
            }
            return close;
        }
        #endregion

        #region IViewController implementation
        /// <summary>
        /// The close button is shown only when the view runs in Dialog mode.
        /// </summary>
        public bool IsCloseButtonVisible { get => this.ViewMode == ViewMode.Dialog; }
        #endregion
        #region DLG-specific methods
        private void DLG_136_FOCUS(bool isFocusOn, int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                // NewValue true reports focus gained to the backend for the control, false reports
                // focus lost.
                int result = (isFocusOn) ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id);
            });
        }
        #endregion
    }
}
