/*
 * Backs dialog 103, whose screen state lives in a native backend. Every public member carries a
 * numeric control Id, and user actions go to the backend as calls keyed by those Ids, through
 * CallBackend with the fixed dialog number. InitFromModel must run first: it makes one backend
 * call with the incoming data, then attaches OnPropertyChanged to the list, sign and three decimal
 * input members of rows 1 to 4 and to both checkboxes. After that, a change to one of those
 * members becomes a focus, character or button call, chosen by its Id. The OK command asks the
 * backend to press button 1 and closes only when that call returns 1. Cancel closes without any
 * backend call.
 */
using System;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;
using ProfiCash.Interfaces;
using ProfiCash.Common.Attributes;
using DatabaseNative;
using ProfiCash.Common.Resources;
using ProfiCash.Common.Enums;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Exposes one member per control of dialog 103. Each member is tagged with the control Id that
    /// the backend calls and the handler switch use, so an Id here must match the backend's
    /// numbering of the same control.
    /// </summary>
    [IoCRegistration(typeof(ICollectiveInvoiceViewModel), IoCInstantiationType.InstancePerDependency)]
    public class CollectiveInvoiceViewModel : BackendViewModel, ICollectiveInvoiceViewModel
    {       
        #region dlg_103
        /// <summary>
        /// Dialog number passed to every CallBackend in this class, so each backend call made here
        /// targets the same dialog.
        /// </summary>
        private const int DLG = 103;
       
        /// <summary>
        /// The three carry-over text fields take Ids 113 to 115, outside the row blocks below. They
        /// get no handler, so this class only shows them.
        /// </summary>
        public StringMember DLG_103_TEXT_BRUTTO_UEBERTRAG { get; } = new StringMember { Id = 113 };
        public StringMember DLG_103_TEXT_SKONTOABS_UEBERTRAG { get; } = new StringMember { Id = 114 };
        public StringMember DLG_103_TEXT_ZAHLBETRAG_UEBERTRAG { get; } = new StringMember { Id = 115 };

        /// <summary>
        /// Rows 1 to 4 each hold six consecutive Ids in the order list, sign, three decimals and
        /// the row's last decimal. A label Id sits between blocks, so each row starts 7 after the
        /// previous one. For row n the list Id is 4 + 7·(n−1): row 3 gives 18, matching
        /// DLG_103_LISTEDIT_Z3.
        /// </summary>
        public EditSList2Member DLG_103_LISTEDIT_Z1 { get; } = new EditSList2Member { Id = 4 };
        public StringMember DLG_103_EDIT_VORZEICHEN1 { get; } = new StringMember { Id = 5 };
        public DecimalMember DLG_103_EDIT_BRUTTO1 { get; } = new DecimalMember{ Id = 6 };
        public DecimalMember DLG_103_EDIT_SKONTOPRO1 { get; } = new DecimalMember { Id = 7 };
        public DecimalMember DLG_103_EDIT_SKONTOABS1 { get; } = new DecimalMember { Id = 8 };
        /// <summary>
        /// The row's last decimal member is not subscribed in InitFromModel, so setting it never
        /// reaches the backend from this class.
        /// </summary>
        public DecimalMember DLG_103_TEXT_NETTO1 { get; } = new DecimalMember { Id = 9 };

        public EditSList2Member DLG_103_LISTEDIT_Z2 { get; } = new EditSList2Member { Id = 11 };
        public StringMember DLG_103_EDIT_VORZEICHEN2 { get; } = new StringMember { Id = 12 };
        public DecimalMember DLG_103_EDIT_BRUTTO2 { get; } = new DecimalMember { Id = 13 };
        public DecimalMember DLG_103_EDIT_SKONTOPRO2 { get; } = new DecimalMember { Id = 14 };
        public DecimalMember DLG_103_EDIT_SKONTOABS2 { get; } = new DecimalMember { Id = 15 };
        public DecimalMember DLG_103_TEXT_NETTO2 { get; } = new DecimalMember { Id = 16 };

        public EditSList2Member DLG_103_LISTEDIT_Z3 { get; } = new EditSList2Member { Id = 18 };
        public StringMember DLG_103_EDIT_VORZEICHEN3 { get; } = new StringMember { Id = 19 };
        public DecimalMember DLG_103_EDIT_BRUTTO3 { get; } = new DecimalMember { Id = 20 };
        public DecimalMember DLG_103_EDIT_SKONTOPRO3 { get; } = new DecimalMember { Id = 21 };
        public DecimalMember DLG_103_EDIT_SKONTOABS3 { get; } = new DecimalMember { Id = 22 };
        public DecimalMember DLG_103_TEXT_NETTO3 { get; } = new DecimalMember { Id = 23 };

        public EditSList2Member DLG_103_LISTEDIT_Z4 { get; } = new EditSList2Member { Id = 25 };
        public StringMember DLG_103_EDIT_VORZEICHEN4 { get; } = new StringMember { Id = 26 };
        public DecimalMember DLG_103_EDIT_BRUTTO4 { get; } = new DecimalMember { Id = 27 };
        public DecimalMember DLG_103_EDIT_SKONTOPRO4 { get; } = new DecimalMember { Id = 28 };
        public DecimalMember DLG_103_EDIT_SKONTOABS4 { get; } = new DecimalMember { Id = 29 };
        public DecimalMember DLG_103_TEXT_NETTO4 { get; } = new DecimalMember { Id = 30 };
      
        /// <summary>
        /// The totals are StringMember rather than DecimalMember and get no handler, so they are
        /// display-only as far as this class is concerned.
        /// </summary>
        public StringMember DLG_103_TEXT_BRUTTO_GESAMT { get; } = new StringMember { Id = 102 };
        public StringMember DLG_103_TEXT_SKONTOPRO_GESAMT { get; } = new StringMember { Id = 103 };
        public StringMember DLG_103_TEXT_SKONTOABS_GESAMT { get; } = new StringMember { Id = 104 };
        public StringMember DLG_103_TEXT_ZAHLBETRAG_GESAMT { get; } = new StringMember { Id = 105 };
        /// <summary>
        /// Both checkboxes are subscribed, and a change to either is forwarded as a button press
        /// carrying its own Id, 106 or 107.
        /// </summary>
        public CheckbuttonMember DLG_103_CHECKBOX_SKONTO { get; } = new CheckbuttonMember { Id = 106 };
        public CheckbuttonMember DLG_103_CHECKBOX_BETRAG { get; } = new CheckbuttonMember { Id = 107 };

        /// <summary>
        /// CaptionMember Ids follow the same numbering as the other controls. ExecuteOkCommand
        /// presses button 1 by literal value, so it and SaveButton's Id must stay equal.
        /// </summary>
        public CaptionMember CancelButton { get; } = new CaptionMember { Id = 2 };
        public CaptionMember SaveButton { get; } = new CaptionMember { Id = 1 };

        /// <summary>
        /// Label Ids 3, 10, 17 … 101 fill the gaps between the six-Id row blocks, which is why each
        /// row's Ids start 7 after the previous row's.
        /// </summary>
        public StringMember DLG_103_TEXT_123 { get; } = new StringMember { Id = 3 };
        public StringMember DLG_103_TEXT_129 { get; } = new StringMember { Id = 10 };
        public StringMember DLG_103_TEXT_135 { get; } = new StringMember { Id = 17 };
        public StringMember DLG_103_TEXT_141 { get; } = new StringMember { Id = 24 };
        public StringMember DLG_103_TEXT_147 { get; } = new StringMember { Id = 31 };

        /// <summary>
        /// From row 5 on, the list is an SListMember and every field is a StringMember. None of
        /// rows 5 to 14 is subscribed, so changes there send nothing to the backend from this
        /// class. The same step of 7 holds: row 14's list Id is 4 + 7·13 = 95.
        /// </summary>
        public SListMember DLG_103_LISTEDIT_Z5 { get; } = new SListMember { Id = 32 };
        public StringMember DLG_103_EDIT_VORZEICHEN5 { get; } = new StringMember { Id = 33 };
        public StringMember DLG_103_EDIT_BRUTTO5 { get; } = new StringMember { Id = 34 };
        public StringMember DLG_103_EDIT_SKONTOPRO5 { get; } = new StringMember { Id = 35 };
        public StringMember DLG_103_EDIT_SKONTOABS5 { get; } = new StringMember { Id = 36 };
        public StringMember DLG_103_TEXT_NETTO5 { get; } = new StringMember { Id = 37};

        public StringMember DLG_103_TEXT_153 { get; } = new StringMember { Id = 38 };

        public SListMember DLG_103_LISTEDIT_Z6 { get; } = new SListMember { Id = 39 };
        public StringMember DLG_103_EDIT_VORZEICHEN6 { get; } = new StringMember { Id = 40 };
        public StringMember DLG_103_EDIT_BRUTTO6 { get; } = new StringMember { Id = 41 };
        public StringMember DLG_103_EDIT_SKONTOPRO6 { get; } = new StringMember { Id = 42 };
        public StringMember DLG_103_EDIT_SKONTOABS6 { get; } = new StringMember { Id = 43 };
        public StringMember DLG_103_TEXT_NETTO6 { get; } = new StringMember { Id = 44 };
       
        public StringMember DLG_103_TEXT_159 { get; } = new StringMember { Id = 45 };

        public SListMember DLG_103_LISTEDIT_Z7 { get; } = new SListMember { Id = 46 };
        public StringMember DLG_103_EDIT_VORZEICHEN7 { get; } = new StringMember { Id = 47 };
        public StringMember DLG_103_EDIT_BRUTTO7 { get; } = new StringMember { Id = 48 };
        public StringMember DLG_103_EDIT_SKONTOPRO7 { get; } = new StringMember { Id = 49 };
        public StringMember DLG_103_EDIT_SKONTOABS7 { get; } = new StringMember { Id = 50 };
        public StringMember DLG_103_TEXT_NETTO7 { get; } = new StringMember { Id = 51 };

        public StringMember DLG_103_TEXT_165 { get; } = new StringMember { Id = 52 };

        public SListMember DLG_103_LISTEDIT_Z8 { get; } = new SListMember { Id = 53 };
        public StringMember DLG_103_EDIT_VORZEICHEN8 { get; } = new StringMember { Id = 54 };
        public StringMember DLG_103_EDIT_BRUTTO8 { get; } = new StringMember { Id = 55 };
        public StringMember DLG_103_EDIT_SKONTOPRO8 { get; } = new StringMember { Id = 56 };
        public StringMember DLG_103_EDIT_SKONTOABS8 { get; } = new StringMember { Id = 57 };
        public StringMember DLG_103_TEXT_NETTO8 { get; } = new StringMember { Id = 58 };

        public StringMember DLG_103_TEXT_171 { get; } = new StringMember { Id = 59 };

        public SListMember DLG_103_LISTEDIT_Z9 { get; } = new SListMember { Id = 60 };
        public StringMember DLG_103_EDIT_VORZEICHEN9 { get; } = new StringMember { Id = 61 };
        public StringMember DLG_103_EDIT_BRUTTO9 { get; } = new StringMember { Id = 62 };
        public StringMember DLG_103_EDIT_SKONTOPRO9 { get; } = new StringMember { Id = 63 };
        public StringMember DLG_103_EDIT_SKONTOABS9 { get; } = new StringMember { Id = 64 };
        public StringMember DLG_103_TEXT_NETTO9 { get; } = new StringMember { Id = 65 };

        public StringMember DLG_103_TEXT_177 { get; } = new StringMember { Id = 66 };

        public SListMember DLG_103_LISTEDIT_Z10 { get; } = new SListMember { Id = 67 };
        public StringMember DLG_103_EDIT_VORZEICHEN10 { get; } = new StringMember { Id = 68 };
        public StringMember DLG_103_EDIT_BRUTTO10 { get; } = new StringMember { Id = 69 };
        public StringMember DLG_103_EDIT_SKONTOPRO10 { get; } = new StringMember { Id = 70 };
        public StringMember DLG_103_EDIT_SKONTOABS10 { get; } = new StringMember { Id = 71 };
        public StringMember DLG_103_TEXT_NETTO10 { get; } = new StringMember { Id = 72 };
        
        public StringMember DLG_103_TEXT_183 { get; } = new StringMember { Id = 73 };

        public SListMember DLG_103_LISTEDIT_Z11 { get; } = new SListMember { Id = 74 };
        public StringMember DLG_103_EDIT_VORZEICHEN11 { get; } = new StringMember { Id = 75 };
        public StringMember DLG_103_EDIT_BRUTTO11 { get; } = new StringMember { Id = 76 };
        public StringMember DLG_103_EDIT_SKONTOPRO11 { get; } = new StringMember { Id = 77 };
        public StringMember DLG_103_EDIT_SKONTOABS11 { get; } = new StringMember { Id = 78 };
        public StringMember DLG_103_TEXT_NETTO11 { get; } = new StringMember { Id = 79 };

        public StringMember DLG_103_TEXT_189 { get; } = new StringMember { Id = 80 };

        public SListMember DLG_103_LISTEDIT_Z12 { get; } = new SListMember { Id = 81 };
        public StringMember DLG_103_EDIT_VORZEICHEN12 { get; } = new StringMember { Id = 82 };
        public StringMember DLG_103_EDIT_BRUTTO12 { get; } = new StringMember { Id = 83 };
        public StringMember DLG_103_EDIT_SKONTOPRO12 { get; } = new StringMember { Id = 84 };
        public StringMember DLG_103_EDIT_SKONTOABS12 { get; } = new StringMember { Id = 85 };
        public StringMember DLG_103_TEXT_NETTO12 { get; } = new StringMember { Id = 86 };

        public StringMember DLG_103_TEXT_195 { get; } = new StringMember { Id = 87 };

        public SListMember DLG_103_LISTEDIT_Z13 { get; } = new SListMember { Id = 88 };
        public StringMember DLG_103_EDIT_VORZEICHEN13 { get; } = new StringMember { Id = 89 };
        public StringMember DLG_103_EDIT_BRUTTO13 { get; } = new StringMember { Id = 90 };
        public StringMember DLG_103_EDIT_SKONTOPRO13 { get; } = new StringMember { Id = 91 };
        public StringMember DLG_103_EDIT_SKONTOABS13 { get; } = new StringMember { Id = 92 };
        public StringMember DLG_103_TEXT_NETTO13 { get; } = new StringMember { Id = 93 };

        public StringMember DLG_103_TEXT_201 { get; } = new StringMember { Id = 94 };

        public SListMember DLG_103_LISTEDIT_Z14 { get; } = new SListMember { Id = 95 };
        public StringMember DLG_103_EDIT_VORZEICHEN14 { get; } = new StringMember { Id = 96 };
        public StringMember DLG_103_EDIT_BRUTTO14 { get; } = new StringMember { Id = 97 };
        public StringMember DLG_103_EDIT_SKONTOPRO14 { get; } = new StringMember { Id = 98 };
        public StringMember DLG_103_EDIT_SKONTOABS14 { get; } = new StringMember { Id = 99 };
        public StringMember DLG_103_TEXT_NETTO14 { get; } = new StringMember { Id = 100 };

        public StringMember DLG_103_TEXT_207 { get; } = new StringMember { Id = 101 };

        /// <summary>
        /// These labels use Ids 108 to 112 and 116, after the checkboxes and around the carry-over
        /// fields. Like the other labels, they have no handler.
        /// </summary>
        public StringMember DLG_103_TEXT_118 { get; } = new StringMember { Id = 108 };
        public StringMember DLG_103_TEXT_119 { get; } = new StringMember { Id = 109 };
        public StringMember DLG_103_TEXT_120 { get; } = new StringMember { Id = 110 };
        public StringMember DLG_103_TEXT_121 { get; } = new StringMember { Id = 111 };
        public StringMember DLG_103_TEXT_122 { get; } = new StringMember { Id = 112 };
        public StringMember DLG_103_TEXT_234 { get; } = new StringMember { Id = 116 };
        #endregion

        /// <summary>
        /// Passes the ribbon caption resource to the base view model; this class does no other
        /// construction work.
        /// </summary>
        public CollectiveInvoiceViewModel() : base(Captions.RibbonButton_CollectiveInvoiceCaption) { }

        protected override void ExecuteOkCommand()
        {
            // Starts at 0 so the dialog stays open unless the backend call actually runs and
            // reports 1.
            var rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                // Sends a press of button 1 and keeps the backend's return code. Any value other
                // than 1 leaves the dialog open, for example when the backend rejects the entries.
                rc = db.dlg_button(win, 1);
            });
            if (rc == 1)
            {
                // Reached only for return code 1, after the backend has handled the press.
                Close();
            }
        }

        protected override void ExecuteCancelCommand()
        {
            // Closes directly, without telling the backend about button 2 or any pending field
            // state.
            Close();
        }

        /// <summary>
        /// Must be called once per instance. A second call would add every handler again, since C#
        /// events allow duplicate subscribers, and each change would then reach the backend twice.
        /// </summary>
        public override void InitFromModel(string data = "")
        {
            // The base receives an empty string and not data; the incoming data goes only to the
            // backend call below.
            base.InitFromModel("");
            // The callback is empty, so the call is made only for the data and the false flag it
            // hands to CallBackend. Handlers are attached after it, so changes raised while this
            // call runs reach no handler here.
            CallBackend(DLG, (db, win) =>
            {
            }, data, false);
            // Subscribes the twelve decimal inputs, four sign fields, four list edits and two
            // checkboxes. Every Id listed here must also appear as a case in OnPropertyChanged, or
            // its changes are ignored.
            DLG_103_EDIT_BRUTTO1.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_BRUTTO2.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_BRUTTO3.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_BRUTTO4.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOPRO1.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOPRO2.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOPRO3.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOPRO4.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOABS1.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOABS2.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOABS3.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_SKONTOABS4.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_VORZEICHEN1.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_VORZEICHEN2.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_VORZEICHEN3.PropertyChanged += OnPropertyChanged;
            DLG_103_EDIT_VORZEICHEN4.PropertyChanged += OnPropertyChanged;
            DLG_103_LISTEDIT_Z1.PropertyChanged += OnPropertyChanged;
            DLG_103_LISTEDIT_Z2.PropertyChanged += OnPropertyChanged;
            DLG_103_LISTEDIT_Z3.PropertyChanged += OnPropertyChanged;
            DLG_103_LISTEDIT_Z4.PropertyChanged += OnPropertyChanged;
            DLG_103_CHECKBOX_BETRAG.PropertyChanged += OnPropertyChanged;
            DLG_103_CHECKBOX_SKONTO.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Runs for any property change on a subscribed member, since the event args are never
        /// read. A member raising several property names for one edit makes one backend call per
        /// notification.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Ignores senders that are not Member, because the dispatch below needs a control Id.
            if (!(sender is Member))
            {
                return;
            }
            // The captured m keeps its Id inside the lambdas below, so each backend call names the
            // control that changed.
            var m = sender as Member;
            // Member Ids are compared with Dlg103 values; both sets of numbers must stay in
            // step or a change falls through the switch and is silently dropped.
            switch (m.Id)
            {
                // All twelve decimal inputs of rows 1 to 4 share one path, whatever column they
                // belong to.
                case (int)Enums.Dlg103.DLG_103_EDIT_BRUTTO1:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOPRO1:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOABS1:
                case (int)Enums.Dlg103.DLG_103_EDIT_BRUTTO2:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOPRO2:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOABS2:
                case (int)Enums.Dlg103.DLG_103_EDIT_BRUTTO3:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOPRO3:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOABS3:
                case (int)Enums.Dlg103.DLG_103_EDIT_BRUTTO4:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOPRO4:
                case (int)Enums.Dlg103.DLG_103_EDIT_SKONTOABS4:
                    // Sends focus-on and then focus-off for the same Id on every change. This
                    // happens whether or not the field had real UI focus, so the backend sees one
                    // complete enter-and-leave per change.
                    CallBackend(DLG, (db, win) =>
                    {
                        db.dlg_focus_on(win, m.Id);
                        db.dlg_focus_off(win, m.Id);
                    });
                    break;
                case (int)Enums.Dlg103.DLG_103_EDIT_VORZEICHEN1:
                case (int)Enums.Dlg103.DLG_103_EDIT_VORZEICHEN2:
                case (int)Enums.Dlg103.DLG_103_EDIT_VORZEICHEN3:
                case (int)Enums.Dlg103.DLG_103_EDIT_VORZEICHEN4:
                    // Sign fields send a character event, then focus-off, and no focus-on. This
                    // differs from the decimal fields, so a sign edit reaches the backend as a
                    // keystroke followed by leaving the field.
                    CallBackend(DLG, (db, win) =>
                    {
                        db.dlg_char(win, m.Id);
                        db.dlg_focus_off(win, m.Id);
                    });
                    break;
                case (int)Enums.Dlg103.DLG_103_LISTEDIT_Z1:
                case (int)Enums.Dlg103.DLG_103_LISTEDIT_Z2:
                case (int)Enums.Dlg103.DLG_103_LISTEDIT_Z3:
                case (int)Enums.Dlg103.DLG_103_LISTEDIT_Z4:
                    {
                        // List edits send only a character event, with no focus call before or
                        // after.
                        CallBackend(DLG, (db, win) =>
                        {
                            db.dlg_char(win, m.Id);
                        });
                        break;
                    }
                case (int)Enums.Dlg103.DLG_103_CHECKBOX_SKONTO:
                case (int)Enums.Dlg103.DLG_103_CHECKBOX_BETRAG:
                    {
                        // Sends the checkbox's own Id as a button press, the same call
                        // ExecuteOkCommand uses with Id 1. The return code is discarded, so
                        // nothing here closes or reacts to the result.
                        CallBackend(DLG, (db, win) =>
                        {
                            db.dlg_button(win, m.Id);
                        });
                        break;
                    }
            }
        }
    }
}
