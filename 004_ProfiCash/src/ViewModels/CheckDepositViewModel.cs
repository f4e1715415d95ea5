/*
 * Mirrors backend dialog 192 for check deposits as bindable members, each carrying the numeric Id
 * the backend uses for that control. InitFromModel wires changes of the table, the IBAN field and
 * two list buttons to PressBackendButton, then opens the dialog through CreateDialog. Every user
 * action, whether a command, a focus change or a watched property change, ends in CallBackend with
 * dialog 192 and a native call on db for the window win. The commands check the Enabled flag of
 * the matching caption member to decide whether they can run.
 */
using DatabaseNative;
using DevExpress.Xpf.Docking;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ICheckDepositViewModel), IoCInstantiationType.NewInstance)]
    public class CheckDepositViewModel : BackendViewModel, ICheckDepositViewModel
    {
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        private const int DLG = 192;

        public CheckDepositViewModel() : base(Captions.RibbonButton_CheckSubmission)
        {
        }

        /// <summary>
        /// The Id values 1 to 24 are the numbers PressBackendButton and the focus calls send to the
        /// backend, so changing an Id changes which control the backend is told about.
        /// </summary>
        public CaptionMember DLG_192_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };
        public CaptionMember DLG_192_PUSHBUTTON_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.CloseCaption };
        public StringMember DLG_192_TEXT_KTO { get; } = new StringMember { Id = 3 };
        public SListMember DLG_192_LISTBUTTON_KONTO { get; } = new SListMember { Id = 4 };
        /// <summary>
        /// Multi-select table whose Headings join four tab-separated column titles; RowSplitter
        /// breaks a row on spaces and tabs and drops empty pieces, so "123  DE12\t5,00 EUR" yields
        /// the four cells 123, DE12, 5,00 and EUR.
        /// </summary>
        public SListTableMember DLG_192_LBOX_AKTUELL { get; } = new SListTableMember { Id = 5, MultiSelect = true, Headings = Captions.CheckDeposit_ScheckNr + "\tB|" + Captions.IbanCaption + "\t" + Captions.AmountCaption + "\t" + Captions.CurrencyCaption, RowSplitter = row => row.Split(new []{" ", "\t"}, System.StringSplitOptions.RemoveEmptyEntries) };
        public StringMember DLG_192_TEXT_11 { get; } = new StringMember { Id = 6 };
        public StringMember DLG_192_EDIT_SCHECK_NR { get; } = new StringMember { Id = 7 };
        public StringMember DLG_192_TEXT_34 { get; } = new StringMember { Id = 8 };
        public StringMember DLG_192_EDIT_IBAN { get; } = new StringMember { Id = 9 };
        public StringMember DLG_192_TEXT_14 { get; } = new StringMember { Id = 10 };
        public DecimalMember DLG_192_EDIT_BETRAG { get; } = new DecimalMember { Id = 11 };
        public StringMember DLG_192_TEXT_INFO { get; } = new StringMember { Id = 12 };
        public EditSListMember DLG_192_LISTEDIT_INFO { get; } = new EditSListMember { Id = 13 };
        public StringMember DLG_192_TEXT_KAT { get; } = new StringMember { Id = 14 };
        public EditSListMember DLG_192_LISTEDIT_KAT { get; } = new EditSListMember { Id = 15 };
        public StringMember DLG_192_TEXT_UKAT { get; } = new StringMember { Id = 16 };
        public EditSListMember DLG_192_LISTEDIT_UKAT { get; } = new EditSListMember { Id = 17 };
        public CaptionMember DLG_192_PUSHBUTTON_DRUCKEN { get; } = new CaptionMember { Id = 18, Default = Captions.Print };
        public CaptionMember DLG_192_PUSHBUTTON_AENDERN { get; } = new CaptionMember { Id = 19, Default = Captions.Change_Caption };
        public CaptionMember DLG_192_PUSHBUTTON_LOE { get; } = new CaptionMember { Id = 20, Default = Captions.Delete };
        public CaptionMember DLG_192_PUSHBUTTON_STORNO { get; } = new CaptionMember { Id = 21, Default = Captions.CancelFinancial_Caption };
        public StringMember DLG_192_TEXT_15 { get; } = new StringMember { Id = 22 };
        public StringMember DLG_192_TEXT_LAEUFE { get; } = new StringMember { Id = 23 };
        public SListMember DLG_192_LISTBUTTON_LAEUFE { get; } = new SListMember { Id = 24 };

        /// <summary>
        /// The t argument is not passed on; base.InitFromModel runs with its default.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();

            // Handlers are attached after base initialisation and before CreateDialog, so property
            // changes raised from here on are forwarded to the backend.
            DLG_192_LBOX_AKTUELL.PropertyChanged += DLG_192_LBOX_AKTUELL_Changed;
            DLG_192_EDIT_IBAN.PropertyChanged += DLG_192_EDIT_IBAN_Changed;
            DLG_192_LISTBUTTON_LAEUFE.PropertyChanged += DLG_192_LISTBUTTON_LAEUFE_Changed;
            DLG_192_LISTBUTTON_KONTO.PropertyChanged += DLG_192_LISTBUTTON_KONTO_Changed;

            CreateDialog();
        }
        /// <summary>
        /// Forwards both single and multi selection changes of the table as a press of its Id;
        /// other property names are ignored.
        /// </summary>
        private void DLG_192_LBOX_AKTUELL_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedValue" || e.PropertyName == "SelectedValues")
                PressBackendButton(DLG_192_LBOX_AKTUELL.Id);
        }
        /// <summary>
        /// Only Value changes count, so each change to the IBAN value makes a separate backend
        /// call.
        /// </summary>
        private void DLG_192_EDIT_IBAN_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                PressBackendButton(DLG_192_EDIT_IBAN.Id);
        }
        /// <summary>
        /// After forwarding the selection, hides the KONTO list button while the fixed entry tested
        /// by ModusNeueSchecks is selected and shows it otherwise; visibility is recomputed only
        /// here.
        /// </summary>
        private void DLG_192_LISTBUTTON_LAEUFE_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItems" || e.PropertyName == "SelectedItem")
            {
                PressBackendButton(DLG_192_LISTBUTTON_LAEUFE.Id);
                DLG_192_LISTBUTTON_KONTO.Visible = !ModusNeueSchecks();
            }
        }

        private void DLG_192_LISTBUTTON_KONTO_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItems" || e.PropertyName == "SelectedItem")
                PressBackendButton(DLG_192_LISTBUTTON_KONTO.Id);
        }

        /// <summary>
        /// Calls the backend for dialog 192 with an empty action, so any setup is done by
        /// CallBackend itself.
        /// </summary>
        private void CreateDialog()
        {
            CallBackend(DLG, (db, win) => { });
        }

        /// <summary>
        /// Each read of the property builds a new command; NewValue must be a bool holding the new
        /// focus state, or the cast throws.
        /// </summary>
        public ICommand FocusEventKatCommand => new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
        {
            OnFocusEvent((bool)e.NewValue, DLG_192_LISTEDIT_KAT.Id);
        });

        public ICommand FocusEventUKatCommand => new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
        {
            OnFocusEvent((bool)e.NewValue, DLG_192_LISTEDIT_UKAT.Id);
        });

        public ICommand FocusEventAmountCommand => new DelegateCommand<DependencyPropertyChangedEventArgs>(e =>
        {
            OnFocusEvent((bool)e.NewValue, DLG_192_EDIT_BETRAG.Id);
        });

        /// <summary>
        /// Chooses dlg_focus_on when focus arrives and dlg_focus_off when it leaves, for the
        /// control with the given id; the return code is not used.
        /// </summary>
        private void OnFocusEvent(bool isFocusOn, int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                var rc = isFocusOn ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id);
            });
        }

        private ICommand editCommand;
        /// <summary>
        /// Created once and cached in editCommand; CanExecute reads the AENDERN caption's Enabled
        /// flag each time it is queried.
        /// </summary>
        public ICommand EditCommand =>
            editCommand ?? (editCommand = new DelegateCommand(OnEditCommand, () => DLG_192_PUSHBUTTON_AENDERN.Enabled));
        public void OnEditCommand()
        {
            PressBackendButton(DLG_192_PUSHBUTTON_AENDERN.Id);
        }

        private ICommand deleteCommand;
        public ICommand DeleteCommand =>
            deleteCommand ?? (deleteCommand = new DelegateCommand(OnDeleteCommand, () => DLG_192_PUSHBUTTON_LOE.Enabled));
        /// <summary>
        /// Sends the delete button, then the LAEUFE list Id, the same press a selection change of
        /// that list sends.
        /// </summary>
        public void OnDeleteCommand()
        {
            PressBackendButton(DLG_192_PUSHBUTTON_LOE.Id);
            PressBackendButton(DLG_192_LISTBUTTON_LAEUFE.Id);
        }

        private ICommand stornoCommand;
        public ICommand StornoCommand =>
            stornoCommand ?? (stornoCommand = new DelegateCommand(OnStornoCommand, () => DLG_192_PUSHBUTTON_STORNO.Enabled));
        /// <summary>
        /// Same two-step sequence as delete: the STORNO press, followed by a press of the LAEUFE
        /// list Id.
        /// </summary>
        public void OnStornoCommand()
        {
            PressBackendButton(DLG_192_PUSHBUTTON_STORNO.Id);
            PressBackendButton(DLG_192_LISTBUTTON_LAEUFE.Id);
        }

        /// <summary>
        /// The base OK command maps to the SPEICHERN button of the backend dialog.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            PressBackendButton(DLG_192_PUSHBUTTON_SPEICHERN.Id);
        }
        protected override bool CanExecuteOkCommand()
        {
            return DLG_192_PUSHBUTTON_SPEICHERN.Enabled;
        }
        /// <summary>
        /// Print also follows its own press with a LAEUFE list press, as delete and storno do.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            PressBackendButton(DLG_192_PUSHBUTTON_DRUCKEN.Id);
            PressBackendButton(DLG_192_LISTBUTTON_LAEUFE.Id);
        }
        protected override bool CanExecutePrintCommand()
        {
            return DLG_192_PUSHBUTTON_DRUCKEN.Enabled;
        }
        #region helper_methods

        /// <summary>
        /// True only when the selected LAEUFE item equals this exact string, spacing included; any
        /// other entry or no selection gives false.
        /// </summary>
        private bool ModusNeueSchecks()
        {
            return DLG_192_LISTBUTTON_LAEUFE.SelectedItem == "000  neue Schecks erfassen";
        }

        /// <summary>
        /// Returns the dlg_button result written inside the callback, or 0 if that action did not
        /// run before CallBackend returned.
        /// </summary>
        private int PressBackendButton(int buttonId)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) => { rc = db.dlg_button(win, buttonId); });
            return rc;
        }

        #endregion
    }
}
