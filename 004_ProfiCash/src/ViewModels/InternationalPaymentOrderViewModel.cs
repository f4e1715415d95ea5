/*
 * Backs dialog 248, a form driven by a native backend. Its fields are Id-numbered members, and
 * each user edit is forwarded through CallBackend as a dlg_char, dlg_button or focus call naming
 * that control Id. InitFromModel opens the backend dialog with the caller's tab-separated
 * parameter string and picks edit or new mode from it. It then reads the sub-masks and only
 * afterwards hooks the change handlers. The modus field is set just before control 58 is pressed
 * and tells the open_dlg_211 callback which direction to move Dlg211 data. Save, delete and close
 * are backend button presses too, and save and delete announce IForeignOrders through the global
 * change registry.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Mvvm;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.DragAndDrop;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ProfiCash.Interfaces.ViewModels.ForeignAffairs;
using ProfiCash.ViewModels.ForeignAffairs;
using ProfiCash.ViewModels.InternationalPaymentOrder.Dialoge;
using System.Windows;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IInternationalPaymentOrderViewModel), IoCInstantiationType.NonSingleton)]
    public class InternationalPaymentOrderViewModel : BackendViewModel, IInternationalPaymentOrderViewModel
    {
        /// <summary>
        /// Direction flag for the Dlg211 sub-mask exchange. SubmaskenAuslesen sets LESEN and
        /// SubmaskenSpeichern sets SPEICHERN, and CustomCallback hands the current value to
        /// Dlg211_AZV_WeisungsschluesselViewModel.DatenUebertragen when the backend sends
        /// open_dlg_211.
        /// </summary>
        public enum Modus
        {
            LESEN,
            SPEICHERN
        }
        /// <summary>
        /// Written only by SubmaskenAuslesen and SubmaskenSpeichern, each time just before pressing
        /// control 58, so the value seen by the callback matches the press that caused it.
        /// </summary>
        private Modus modus;

        /// <summary>
        /// Each member's Id is the control number that backend calls take. The literals in the
        /// handlers below match these Ids: 30 is WIN_248_EDIT_BETRAG, 58 is
        /// WIN_248_PUSHBUTTON_AUFTRAG, 2 is this cancel caption. Renumbering a member without
        /// changing those literals would send events to the wrong control.
        /// </summary>
        public CaptionMember WIN_248_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.CancelCaption };

        public CaptionMember WIN_248_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = Captions.SaveChanges };

        public StringMember WIN_248_TEXT_58 { get; } = new StringMember { Id = 3 };

        public EditSListMember WIN_248_LISTEDIT_AUFID { get; } = new EditSListMember { Id = 4 };

        public StringMember WIN_248_TEXT_ABSBANKNAME { get; } = new StringMember { Id = 5 };

        public StringMember WIN_248_TEXT_BLZ { get; } = new StringMember { Id = 6 };

        public StringMember WIN_248_TEXT_4 { get; } = new StringMember { Id = 7 };

        public StringMember WIN_248_TEXT_5 { get; } = new StringMember { Id = 8 };

        public StringMember WIN_248_TEXT_219 { get; } = new StringMember { Id = 9 };

        public EditSListMember WIN_248_LISTEDIT_EMPIDNAME { get; } = new EditSListMember { Id = 10 };

        public StringMember WIN_248_TEXT_263 { get; } = new StringMember { Id = 11 };

        public StringMember WIN_248_EDIT_EMPNAME { get; } = new StringMember { Id = 12 };

        public EditSListMember WIN_248_LISTEDIT_EMPNAME { get; } = new EditSListMember { Id = 13 };

        public CaptionMember WIN_248_PUSHBUTTON_EMPID_MEHR { get; } = new CaptionMember { Id = 14, Default = Captions.More_Caption };

        public StringMember WIN_248_TEXT_195 { get; } = new StringMember { Id = 15 };

        public SListMember WIN_248_LISTBUTTON_EMPKONTO { get; } = new SListMember { Id = 16 };

        public StringMember WIN_248_TEXT_196 { get; } = new StringMember { Id = 17 };

        public StringMember WIN_248_TEXT_SWIFT { get; } = new StringMember { Id = 18 };

        public StringMember WIN_248_TEXT_198 { get; } = new StringMember { Id = 19 };

        public StringMember WIN_248_TEXT_EMPBANADR1 { get; } = new StringMember { Id = 20 };

        public StringMember WIN_248_TEXT_200 { get; } = new StringMember { Id = 21 };

        public StringMember WIN_248_TEXT_EMPBANADR2ADR3 { get; } = new StringMember { Id = 22 };

        public StringMember WIN_248_TEXT_202 { get; } = new StringMember { Id = 23 };

        /// <summary>
        /// Control 24. Gebuehr_Changed sends a dlg_button for it whenever its SelectedItem changes.
        /// </summary>
        public SListMember WIN_248_LISTBUTTON_GEB { get; } = new SListMember { Id = 24 };

        public StringMember WIN_248_TEXT_203 { get; } = new StringMember { Id = 25 };

        public StringMember WIN_248_TEXT_LAND { get; } = new StringMember { Id = 26 };

        public StringMember WIN_248_TEXT_204 { get; } = new StringMember { Id = 27 };

        public SListMember WIN_248_LISTBUTTON_WKZ { get; } = new SListMember { Id = 28 };

        public StringMember WIN_248_TEXT_205 { get; } = new StringMember { Id = 29 };

        public DecimalMember WIN_248_EDIT_BETRAG { get; } = new DecimalMember { Id = 30 };

        public StringMember WIN_248_TEXT_229 { get; } = new StringMember { Id = 31 };

        public StringMember WIN_248_EDIT_KURS { get; } = new StringMember { Id = 32 };

        public StringMember WIN_248_TEXT_211 { get; } = new StringMember { Id = 33 };

        public StringMember WIN_248_EDIT_ZWECK1 { get; } = new StringMember { Id = 34 };

        public StringMember WIN_248_EDIT_ZWECK2 { get; } = new StringMember { Id = 35 };

        public StringMember WIN_248_EDIT_ZWECK3 { get; } = new StringMember { Id = 36 };

        public StringMember WIN_248_EDIT_ZWECK4 { get; } = new StringMember { Id = 37 };

        public StringMember WIN_248_TEXT_215 { get; } = new StringMember { Id = 38 };

        public StringMember WIN_248_TEXT_ABSNAME { get; } = new StringMember { Id = 39 };

        public CaptionMember WIN_248_PUSHBUTTON_GEBKONTO { get; } = new CaptionMember { Id = 40, Default = Captions.ByAccount };

        public StringMember WIN_248_TEXT_217 { get; } = new StringMember { Id = 41 };

        public StringMember WIN_248_TEXT_KONTO { get; } = new StringMember { Id = 42 };

        public StringMember WIN_248_TEXT_255 { get; } = new StringMember { Id = 43 };

        public StringMember WIN_248_TEXT_EURGEG { get; } = new StringMember { Id = 44 };

        public CaptionMember WIN_248_GROUPBOX_257 { get; } = new CaptionMember { Id = 45, Default = Captions.InternationalPaymentOrder_GROUPBOX_257 };

        public StringMember WIN_248_TEXT_251 { get; } = new StringMember { Id = 46 };

        /// <summary>
        /// Control 47. A new selection sends dlg_char and then rereads the sub-masks, since the
        /// backend state behind control 58 may depend on it.
        /// </summary>
        public SListMember WIN_248_LISTBUTTON_ART { get; } = new SListMember { Id = 47 };

        public StringMember WIN_248_TEXT_223 { get; } = new StringMember { Id = 48 };

        /// <summary>
        /// Its Value is copied into DLG_211_EDIT_BEGINN on every property change by
        /// WIN_248_EDIT_FAELLIG_PropertyChanged, and SubmaskenSpeichern fills it from that field
        /// when it is unset.
        /// </summary>
        public DateMember WIN_248_EDIT_FAELLIG { get; } = new DateMember { Id = 49 };

        public CaptionMember WIN_248_PUSHBUTTON_DATUM_FAELLIG { get; } = new CaptionMember { Id = 50, Default = Captions.DueDateDemand };

        public CheckbuttonMember WIN_248_CHECKBOX_MELDE { get; } = new CheckbuttonMember { Id = 51 };

        public CaptionMember WIN_248_PUSHBUTTON_MELDE { get; } = new CaptionMember { Id = 52, Default = Captions.DataReporting_AZV };

        public StringMember WIN_248_TEXT_253 { get; } = new StringMember { Id = 53 };

        public SListMember WIN_248_LISTBUTTON_GRUPPE { get; } = new SListMember { Id = 54 };

        public StringMember WIN_248_TEXT_254 { get; } = new StringMember { Id = 55 };

        public StringMember WIN_248_EDIT_BELEGNR { get; } = new StringMember { Id = 56 };

        public CheckbuttonMember WIN_248_CHECKBOX_SCHECK { get; } = new CheckbuttonMember { Id = 57 };

        public CaptionMember WIN_248_PUSHBUTTON_AUFTRAG { get; } = new CaptionMember { Id = 58, Default = Captions.Por_PUSHBUTTON_AUFTRAG };

        public CaptionMember WIN_248_GROUPBOX_265 { get; } = new CaptionMember { Id = 59, Default = Captions.InternationalPaymentOrder_GROUPBOX_265 };

        public StringMember WIN_248_TEXT_266 { get; } = new StringMember { Id = 60 };

        public StringMember WIN_248_EDIT_AZV_REF_AUFTRAG { get; } = new StringMember { Id = 61 };

        public StringMember WIN_248_TEXT_268 { get; } = new StringMember { Id = 62 };

        public StringMember WIN_248_EDIT_AZV_REF_MANDAT { get; } = new StringMember { Id = 63 };

        public StringMember WIN_248_EDIT_AZV_DATUM_MANDAT { get; } = new StringMember { Id = 64 };

        public CaptionMember WIN_248_PUSHBUTTON_DATUM_LAS { get; } = new CaptionMember { Id = 65, Default = Captions.IPO_PUSHBUTTON_DATUM_LAS };

        public CaptionMember WIN_248_GROUPBOX_272 { get; } = new CaptionMember { Id = 66, Default = Captions.InternationalPaymentOrder_GROUPBOX_272 };

        public CheckbuttonMember WIN_248_RADIOBUTTON_EINMALIG { get; } = new CheckbuttonMember { Id = 67 };

        public CheckbuttonMember WIN_248_RADIOBUTTON_ERSTE { get; } = new CheckbuttonMember { Id = 68 };

        public CheckbuttonMember WIN_248_RADIOBUTTON_WIEDER { get; } = new CheckbuttonMember { Id = 69 };

        public CheckbuttonMember WIN_248_RADIOBUTTON_LETZTE { get; } = new CheckbuttonMember { Id = 70 };

        public StringMember WIN_248_TEXT_270 { get; } = new StringMember { Id = 71 };

        public CaptionMember WIN_248_PUSHBUTTON_BEARB { get; } = new CaptionMember { Id = 72, Default = Captions.Sperra_PUSHBUTTON_BEARB };

        public CaptionMember WIN_248_PUSHBUTTON_LOESCHEN { get; } = new CaptionMember { Id = 73, Default = Captions.Delete_Directive };

        public CaptionMember WIN_248_PUSHBUTTON_SUCHEN { get; } = new CaptionMember { Id = 74, Default = Captions.Search };

        public CaptionMember WIN_248_PUSHBUTTON_AENDERN { get; } = new CaptionMember { Id = 75, Default = Captions.Change_Caption };

        public CaptionMember WIN_248_PUSHBUTTON_TOP { get; } = new CaptionMember { Id = 76, Default = Captions.InternationalPaymentOrder_PUSHBUTTON_TOP };

        public CaptionMember WIN_248_PUSHBUTTON_PREV10 { get; } = new CaptionMember { Id = 77, Default = Captions.Scroll_Backward_10 };

        public CaptionMember WIN_248_PUSHBUTTON_PREV { get; } = new CaptionMember { Id = 78, Default = Captions.Scroll_Backward };

        public CaptionMember WIN_248_PUSHBUTTON_NEXT { get; } = new CaptionMember { Id = 79, Default = Captions.Scroll_Forward };

        public CaptionMember WIN_248_PUSHBUTTON_NEXT10 { get; } = new CaptionMember { Id = 80, Default = Captions.Scroll_Forward_10 };

        public CaptionMember WIN_248_PUSHBUTTON_BOT { get; } = new CaptionMember { Id = 81, Default = Captions.Scroll_End };

        public CaptionMember WIN_248_PUSHBUTTON_DUMMY { get; } = new CaptionMember { Id = 82, Default = Captions.InternationalPaymentOrder_PUSHBUTTON_DUMMY };

        public SListMember WIN_248_PUSHBUTTON_LISTE { get; } = new SListMember { Id = 83 };

        public CaptionMember WIN_248_PUSHBUTTON_REPORT { get; } = new CaptionMember { Id = 84, Default = Captions.Por_PUSHBUTTON_REPORT };

        public StringMember WIN_248_TEXT_UEB { get; } = new StringMember { Id = 85 };

        public StringMember WIN_248_TEXT_SCHECK { get; } = new StringMember { Id = 86 };

        public StringMember WIN_248_TEXT_SUMME_UEB { get; } = new StringMember { Id = 87 };

        public StringMember WIN_248_TEXT_SUMME_SCHECK { get; } = new StringMember { Id = 88 };

        public CaptionMember WIN_248_GROUPBOX_286 { get; } = new CaptionMember { Id = 89, Default = Captions.InternationalPaymentOrder_GROUPBOX_286 };

        public CaptionMember WIN_248_PUSHBUTTON_DRUCK { get; } = new CaptionMember { Id = 90, Default = Captions.Por_PUSHBUTTON_DRUCK };

        /// <summary>
        /// Passed to every CallBackend call. It matches the "248" prefix that InitFromModel and
        /// ExecuteOkCommand look for in the parameter string.
        /// </summary>
        private readonly int DIALOG_NUMBER = 248;

        /// <summary>
        /// The setter stores the value but raises no change notification, so bound views only see
        /// the value read at binding time. InitFromModel sets it to "0".
        /// </summary>
        public string SelectedValue
        {
            get => selectedValue;
            set
            {
                if (selectedValue != value)
                {
                    selectedValue = value;
                }
            }
        }

        public System.Collections.Generic.Dictionary<int, string> KeyValueDictionary1 { get => keyValueDictionary1; set => Set(ref keyValueDictionary1, value); }
        public System.Collections.Generic.Dictionary<int, string> KeyValueDictionary2 { get => keyValueDictionary2; set => Set(ref keyValueDictionary2, value); }
        public System.Collections.Generic.Dictionary<int, string> KeyValueDictionary3 { get => keyValueDictionary3; set => Set(ref keyValueDictionary3, value); }
        public System.Collections.Generic.Dictionary<int, string> KeyValueDictionary4 { get => keyValueDictionary4; set => Set(ref keyValueDictionary4, value); }

        public InternationalPaymentOrderViewModel() : base(Captions.InternationalPaymentOrder_TITLE_1)
        {
        }

        /// <summary>
        /// The parameter t is tab-separated. When it starts with "248\t1055", the form is in edit
        /// mode and the third field is the record number: "248\t1055\t17" gives lfdNr 17. A missing
        /// or non-numeric third field makes long.Parse throw. Any other prefix opens the form in
        /// new mode.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            // Kept for ExecuteOkCommand, which decides between the save button and the change
            // button by the same prefix.
            param = t;
            // The base receives an empty string, while the full parameter goes to the backend
            // through CreateDialog below.
            base.InitFromModel(string.Empty);

            if (t.StartsWith("248\t1055"))
            {
                InEditMode = true;
                string[] Params = t.Split('\t');
                lfdNr = long.Parse(Params[2]);
                DisplayName = Captions.InternationalPaymentOrder_TITLE_4;
            }
            else
            {
                InEditMode = false;
            }
            // The backend dialog must exist and the custom callback must be registered before
            // SubmaskenAuslesen presses control 58, because that press may come back through
            // CustomCallback.
            CreateDialog(t);
            IsDateRangeVisible = false;
            SubmaskenAuslesen();

            SelectedValue = "0";
            // Read after CreateDialog, so it reflects the enabled state the backend gave control
            // 52. The getter also requires InEditMode.
            IsMedaVisible = WIN_248_PUSHBUTTON_MELDE.Enabled;

            // Only one of the two recipient-name controls is meant to be shown. Drop relies on the
            // same visibility test to pick which list to set.
            if (WIN_248_EDIT_EMPNAME.Visible)
            {
                WIN_248_LISTEDIT_EMPNAME.Visible = false;
            }


            // Handlers are attached only after the initial backend fill and sub-mask read, so the
            // values loaded during opening do not echo back as dlg_char or dlg_button calls.
            WIN_248_TEXT_EURGEG.PropertyChanged += WIN_248_TEXT_EURGEG_PropertyChanged;
            WIN_248_EDIT_BETRAG.PropertyChanged += WIN_248_EDIT_BETRAG_PropertyChanged;
            WIN_248_EDIT_KURS.PropertyChanged += WIN_248_EDIT_KURS_PropertyChanged;
            WIN_248_LISTBUTTON_ART.PropertyChanged += Art_Changed;
            WIN_248_LISTEDIT_AUFID.PropertyChanged += AuftragsID_Changed;
            WIN_248_LISTEDIT_EMPIDNAME.PropertyChanged += EmpfaengerID_Changed;
            WIN_248_LISTEDIT_EMPNAME.PropertyChanged += EmpfaengerName_Changed;
            WIN_248_EDIT_EMPNAME.PropertyChanged += EMPNAME_Changed;
            WIN_248_LISTBUTTON_EMPKONTO.PropertyChanged += EmpfaengerKonto_Changed;
            WIN_248_LISTBUTTON_GEB.PropertyChanged += Gebuehr_Changed;
            WIN_248_LISTBUTTON_GRUPPE.PropertyChanged += Gruppe_Changed;
            WIN_248_LISTBUTTON_WKZ.PropertyChanged += WKZ_Changed;
            WIN_248_EDIT_FAELLIG.PropertyChanged += WIN_248_EDIT_FAELLIG_PropertyChanged;
        }

        #region Dlg211

        public string DLG_211_EDIT_STELLVERTR { get => dlg_211_EDIT_STELLVERTR; set => Set(ref dlg_211_EDIT_STELLVERTR, value); }
        public int DLG_211_EDIT_WIP_W1 { get => dlg_211_EDIT_WIP_W1; set => Set(ref dlg_211_EDIT_WIP_W1, value); }
        public int DLG_211_EDIT_WIP_W2 { get => dlg_211_EDIT_WIP_W2; set => Set(ref dlg_211_EDIT_WIP_W2, value); }
        public int DLG_211_EDIT_WIP_W3 { get => dlg_211_EDIT_WIP_W3; set => Set(ref dlg_211_EDIT_WIP_W3, value); }
        public int DLG_211_EDIT_WIP_W4 { get => dlg_211_EDIT_WIP_W4; set => Set(ref dlg_211_EDIT_WIP_W4, value); }
        public string DLG_211_EDIT_WIP_FAELLIG { get => dlg_211_EDIT_WIP_FAELLIG; set => Set(ref dlg_211_EDIT_WIP_FAELLIG, value); }
        public string DLG_211_EDIT_WIP_WZUSATZ { get => dlg_211_EDIT_WIP_WZUSATZ; set => Set(ref dlg_211_EDIT_WIP_WZUSATZ, value); }
        public DateTime DLG_211_EDIT_BEGINN { get => dlg_211_EDIT_BEGINN; set => Set(ref dlg_211_EDIT_BEGINN, value); }
        public DateTime DLG_211_EDIT_ENDE { get => dlg_211_EDIT_ENDE; set => Set(ref dlg_211_EDIT_ENDE, value); }
        public System.Collections.Generic.IEnumerable<string> DLG_211_LISTBUTTON_101 { get => dlg_211_LISTBUTTON_101; set => Set(ref dlg_211_LISTBUTTON_101, value); }
        /// <summary>
        /// Choosing an entry that starts with "e" hides the date range, and any other entry shows
        /// it. Because StartsWith is called on the new value, setting this to null after a non-null
        /// value throws.
        /// </summary>
        public string DLG_211_LISTBUTTON_101_SEL_ITEM
        {
            get => dlg_211_LISTBUTTON_101_SEL_ITEM;
            set
            {
                if (dlg_211_LISTBUTTON_101_SEL_ITEM != value)
                {
                    dlg_211_LISTBUTTON_101_SEL_ITEM = value;

                    if (dlg_211_LISTBUTTON_101_SEL_ITEM.StartsWith("e"))
                    {
                        IsDateRangeVisible = false;
                    }
                    else
                    {
                        IsDateRangeVisible = true;
                    }
                    RaisePropertyChanged(() => DLG_211_LISTBUTTON_101_SEL_ITEM);
                }
            }

        }

        #endregion

        /// <summary>
        /// Uses object.Equals on the boxed bools, so a notification is raised only when the value
        /// actually flips. InitFromModel forces it to false after the dialog is created.
        /// </summary>
        public bool IsDateRangeVisible
        {
            get
            {
                return isDateRangeVisible;
            }
            set
            {
                if (!object.Equals(isDateRangeVisible, value))
                {
                    isDateRangeVisible = value;
                    RaisePropertyChanged(() => IsDateRangeVisible);
                }
            }
        }

        public bool InEditMode
        {
            get
            {
                return inEditMode;
            }
            set
            {
                if (inEditMode != value)
                {
                    inEditMode = value;
                    RaisePropertyChanged(() => InEditMode);
                }
            }
        }

        /// <summary>
        /// The getter combines the stored flag with InEditMode, so the reporting part is never
        /// shown for a new order, whatever control 52's enabled state was. Changing InEditMode
        /// raises only InEditMode, not this property.
        /// </summary>
        public bool IsMedaVisible
        {
            get
            {
                return isMedaVisible && InEditMode;
            }
            set
            {
                Set(ref isMedaVisible, value);
            }
        }

        public long LfdNr
        {
            get
            {
                return lfdNr;
            }
            set
            {
                if (!this.Equals(lfdNr))
                {
                    lfdNr = value;
                    RaisePropertyChanged(() => lfdNr);
                }
            }
        }

        /// <summary>
        /// The command is created lazily and reused. Deletion can only run in edit mode, because
        /// CanExecute returns InEditMode.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new ProfiCash.Common.DelegateCommand(DeleteInternationalPaymentOrder, () => InEditMode));
        public System.Windows.Input.ICommand ShowChargeAccountCommand => showChargeAccountCommand ?? (showChargeAccountCommand = new ProfiCash.Common.DelegateCommand(ShowChargeAccountDialog));
        public ICommand ShowReportingCommand => showReportingCommand ?? (showReportingCommand = new ProfiCash.Common.DelegateCommand(ShowDataReporting));
        public ICommand ShowNewPayeeCommand => showNewPayeeCommand ?? (showNewPayeeCommand = new ProfiCash.Common.DelegateCommand(ShowNewPayeeDialog));

        /// <summary>
        /// A new command is built on each get. Every focus command casts NewValue to bool: true
        /// sends dlg_focus_on and false sends dlg_focus_off for the given control Id. A non-bool
        /// NewValue throws at the cast.
        /// </summary>
        public ICommand FocusEventArtCommand => new DevExpress.Mvvm.DelegateCommand<DependencyPropertyChangedEventArgs>(e => OnFocusEvent((bool)e.NewValue, WIN_248_LISTBUTTON_ART.Id));
        public ICommand FocusEventBetragCommand => new ProfiCash.Common.DelegateCommand<DependencyPropertyChangedEventArgs>(e => OnFocusEvent((bool)e.NewValue, WIN_248_EDIT_BETRAG.Id));
        public ICommand FocusEventKursCommand => new ProfiCash.Common.DelegateCommand<DependencyPropertyChangedEventArgs>(e => OnFocusEvent((bool)e.NewValue, WIN_248_EDIT_KURS.Id));
        public ICommand FocusEventGebCommand => new DevExpress.Mvvm.DelegateCommand<DependencyPropertyChangedEventArgs>(e => OnFocusEvent((bool)e.NewValue, WIN_248_LISTBUTTON_GEB.Id));
        public ICommand FocusEventWkzCommand => new DevExpress.Mvvm.DelegateCommand<DependencyPropertyChangedEventArgs>(e => OnFocusEvent((bool)e.NewValue, WIN_248_LISTBUTTON_WKZ.Id));

        /// <summary>
        /// Dispatch point for requests the backend raises by name, registered in CreateDialog. Each
        /// open_dlg case resolves a child view model, initialises it and shows it modally through
        /// the main window. Every branch, including unknown names and afterdestroy, answers "0:".
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            switch (s)
            {
                case "open_dlg_185":
                    var model4 = IoC.Get<IChargeAccountViewModel>();
                    model4.InitFromModel(data);
                    var mainWindow3 = IoC.Get<IMainWindowViewModel>();
                    // Only this branch tolerates a missing main window via the null-conditional
                    // call. The other branches call ShowDialog directly on the resolved instance.
                    mainWindow3?.ShowDialog(Captions.Charge_Account_TITLE, model4);
                    break;
                case "open_dlg_211":
                    // Passes the current modus, so the same backend request loads or stores the
                    // Dlg211 fields depending on whether SubmaskenAuslesen or SubmaskenSpeichern
                    // pressed control 58 last.
                    Dlg211_AZV_WeisungsschluesselViewModel.DatenUebertragen(this, modus, data);
                    break;
                case "open_dlg_212":
                    var model5 = IoC.Get<IForeignCustomerViewModel>();
                    // The child gets "212\t" followed by the selected recipient Id. A null
                    // selection yields just "212\t".
                    model5.InitFromModel("212\t" + WIN_248_LISTEDIT_EMPIDNAME.SelectedItem);
                    IoC.Get<IMainWindowViewModel>().ShowDialog("AZV Empfänger", model5);
                    break;
                case "open_dlg_214":
                    var model6 = IoC.Get<IForeignAccountViewModel>();
                    // Builds "214\t<recipient id>\t<account value>\t " with a trailing space in
                    // the last field.
                    model6.InitFromModel("214\t" + WIN_248_LISTEDIT_EMPIDNAME.SelectedItem + "\t" + WIN_248_LISTBUTTON_EMPKONTO.Value + "\t ");
                    IoC.Get<IMainWindowViewModel>().ShowDialog("AZV Empfänger - Bankverbindung", model6);
                    break;
                case "open_dlg_319":
                    var model7 = IoC.Get<IDataReportingInputViewModel>();
                    model7.InitFromModel(data);
                    IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.DataReporting_UebersichtMeldedaten, model7);
                    break;
                case "afterdestroy":
                    break;
            }
            return "0:";
        }

        void WIN_248_TEXT_EURGEG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Only Value changes are forwarded. Other notifications from the member, such as
                // visibility, are ignored so they do not reach the backend.
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 44); });
            }
        }

        void WIN_248_EDIT_BETRAG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 30); });
            }
        }

        void WIN_248_EDIT_FAELLIG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to any property change of the due-date member, not just Value, and always
            // copies the current Value. This keeps DLG_211_EDIT_BEGINN in step with the due date,
            // including when SubmaskenSpeichern writes it.
            DLG_211_EDIT_BEGINN = WIN_248_EDIT_FAELLIG.Value;
        }

        void WIN_248_EDIT_KURS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 32); });
            }
        }
        void Art_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                // The backend is told about the new selection first, so the sub-mask read that
                // follows sees that selection.
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 47); });
                SubmaskenAuslesen();
            }
        }
        void AuftragsID_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 4); });

                // The tooltip text is built from the account and bank name, which the backend may
                // have refreshed during the dlg_char call above.
                RaisePropertyChanged(() => TTAuftraggeber);
            }
        }
        /// <summary>
        /// This handler and EmpfaengerName_Changed guard each other. While the Id control's
        /// dlg_char runs, empIdChanged is set, so a name-list change the backend makes in response
        /// returns early instead of sending a second dlg_char back. The handler reacts to every
        /// property change of the member, not only SelectedItem.
        /// </summary>
        void EmpfaengerID_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (empNameChanged)
                return;

            var m = sender as EditSListMember;

            empIdChanged = true;
            dlg_char(m.Id);
            empIdChanged = false;

            // Sub-masks are reread only when a recipient account is already selected. An empty or
            // null account skips the read.
            if (!String.IsNullOrEmpty(WIN_248_LISTBUTTON_EMPKONTO.SelectedItem))
            {
                SubmaskenAuslesen();
            }
        }

        void EmpfaengerName_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (empIdChanged)
                return;

            var m = sender as EditSListMember;

            empNameChanged = true;
            dlg_char(m.Id);
            empNameChanged = false;

            // Unlike the Id handler, a null account passes this test and still triggers the
            // sub-mask read. Only an empty string skips it.
            if (WIN_248_LISTBUTTON_EMPKONTO.SelectedItem != "")
            {

                SubmaskenAuslesen();
            }
        }

        void EmpfaengerKonto_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                // Account, group and fee changes go through dlg_button, while amount, rate,
                // currency and name changes go through dlg_char. The same control Id is passed in
                // either case.
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 16); });
            }
        }

        void Gruppe_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 54); });
                SubmaskenAuslesen();
            }
        }

        void WKZ_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 28); });
            }
        }

        void Gebuehr_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 24); });
            }
        }

        void EMPNAME_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, 12); });
            }
        }

        private void CreateDialog(string t)
        {
            // The empty delegate only opens or attaches the backend dialog with the parameter
            // string t. The custom callback is registered right after, before any button is
            // pressed.
            CallBackend(DIALOG_NUMBER, (db, win) => { }, t);
            RegisterCustomCallback(CustomCallback);
        }

        private void SubmaskenAuslesen()
        {
            // Control 58 is pressed with modus set to LESEN, so an open_dlg_211 request triggered
            // by that press loads rather than stores.
            modus = Modus.LESEN;
            PressBackendButton(58);
        }

        private void SubmaskenSpeichern()
        {
            // DateTime(0) equals DateTime.MinValue, so "<= nullDate" means the date is unset.
            DateTime nullDate = new DateTime(0);
            DateTime por_rate_1 = WIN_248_EDIT_FAELLIG.Value;
            DateTime term_Order = DLG_211_EDIT_BEGINN;
            // Each date fills the other if it is unset, using values captured before either write.
            // For example, if FAELLIG is unset and BEGINN is 2 March, FAELLIG becomes 2 March and
            // BEGINN keeps its value. If both are unset, both stay unset.
            if (por_rate_1 <= nullDate) WIN_248_EDIT_FAELLIG.Value = term_Order;
            if (term_Order <= nullDate) DLG_211_EDIT_BEGINN = por_rate_1;

            // The mode is set to SPEICHERN only after the dates are reconciled, so the data stored
            // through control 58 includes the filled dates.
            modus = Modus.SPEICHERN;
            PressBackendButton(58);
        }

        /// <summary>
        /// Returns the code stored inside the delegate, or 0 if the delegate never ran.
        /// </summary>
        int PressBackendButton(int buttonId)
        {
            int returnCode = 0;

            CallBackend(DIALOG_NUMBER, (db, win) => { returnCode = db.dlg_button(win, buttonId); });
            return returnCode;
        }
        /// <summary>
        /// The Dlg211 sub-mask is stored first, then the main record is confirmed. Edit mode
        /// ("248\t1055") presses the change button 75 and new mode ("248\t1053") presses the save
        /// button 1. Any other prefix stores the sub-mask without pressing either. Afterwards the
        /// amount tooltip is refreshed and the IForeignOrders list is notified.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            SaveDlg211();
            if (param.StartsWith("248\t1055"))
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 75); });
            }
            else if (param.StartsWith("248\t1053"))
            {
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 1); });
            }

            RaisePropertyChanged(() => TTBetrag);

            IGlobalChangeNotifyRegistry ChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            ChangeNotifyRegistry.RaisePropertyChanged("list", null, "IForeignOrders", "", null, null);
        }
        public void SaveDlg211()
        {
            SubmaskenSpeichern();
        }
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// A form already marked deleted closes without asking. Otherwise the backend's answer to
        /// the cancel button 2 decides: a non-zero return allows the close and zero keeps the form
        /// open.
        /// </summary>
        public override bool ConfirmClose()
        {
            if (isDeleted)
                return true;

            bool ret = false;
            CallBackend(DIALOG_NUMBER, (db, win) => { ret = (db.dlg_button(win, 2) != 0 ? true : false); });
            return ret;
        }

        /// <summary>
        /// Closes this form only when its record number matches the deleted one, setting isDeleted
        /// first so ConfirmClose does not consult the backend for a record that no longer exists.
        /// </summary>
        public void CloseIfDeleted(long LfdNr)
        {
            if (this.LfdNr == LfdNr)
            {
                isDeleted = true;
                Close();
            }
        }

        private void ShowChargeAccountDialog()
        {
            PressBackendButton(40);
        }

        /// <summary>
        /// Anweisung löschen
        /// </summary>
        private void DeleteInternationalPaymentOrder()
        {
            // The backend delete (control 73) runs before Close. The global notification follows,
            // so order lists reload after the form is gone.
            PressBackendButton(73);
            Close();

            IGlobalChangeNotifyRegistry ChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            ChangeNotifyRegistry.RaisePropertyChanged("list", null, "IForeignOrders", "", null, null);
        }

        /// <summary>
        /// Runs the recipient wizard modally with this view model as the dialog's content.
        /// ViewLoaded then navigates the wizard using MyWizzardModel, which is why the model is
        /// assigned before the dialog is shown. The customer is treated as new when its country
        /// field is empty.
        /// </summary>
        private void ShowNewPayeeDialog()
        {
            MyWizzardModel = new ForeignPayerViewModel.WizzardModel();
            MyWizzardModel.Alias = string.Empty;

            MyWizzardModel.Alias = WIN_248_LISTEDIT_EMPIDNAME.SelectedItem;
            MyWizzardModel.CustomerViewModel = ForeignCustomerViewModel.ShowCustomerView(MyWizzardModel.Alias, MyWizzardModel.PropertyChanged);

            if (MyWizzardModel.CustomerViewModel != null)
            {
                MyWizzardModel.IsNewCustomer = String.IsNullOrEmpty(MyWizzardModel.CustomerViewModel.DLG_212_EDIT_LANDKZ.Value);

                var resultWizzard = ServiceContainer.GetRequiredService<IDialogService>().ShowDialog(MessageButton.OKCancel, Captions.RemPay_Wiz_Title, this);

                // On OK, the chosen alias and name are written back and control 14 is pressed.
                // After the sub-masks are reread, the Id handler is removed and re-added so
                // exactly one subscription remains, and the alias is assigned again.
                if (resultWizzard == MessageResult.OK)
                {
                    WIN_248_LISTEDIT_EMPIDNAME.SelectedItem = MyWizzardModel.Alias;
                    WIN_248_EDIT_EMPNAME.Value = MyWizzardModel.CustomerViewModel.DLG_212_EDIT_WIP_NAME.Value;
                    CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, 14); });
                    SubmaskenAuslesen();
                    WIN_248_LISTEDIT_EMPIDNAME.PropertyChanged -= EmpfaengerID_Changed;
                    WIN_248_LISTEDIT_EMPIDNAME.PropertyChanged += EmpfaengerID_Changed;
                    WIN_248_LISTEDIT_EMPIDNAME.SelectedItem = MyWizzardModel.Alias;
                }
            }


            // Both child view models are disposed whether the wizard was confirmed, cancelled or
            // never shown.
            if (MyWizzardModel.AccountViewModel != null)
            {
                MyWizzardModel.AccountViewModel.Dispose();
            }
            if (MyWizzardModel.CustomerViewModel != null)
            {
                MyWizzardModel.CustomerViewModel.Dispose();
            }
        }


        public string TTAuftraggeber
        {
            get
            {
                // The caption template carries literal backslash-n pairs, which are turned into
                // real line breaks. The same is done in TTBetrag.
                return String.Format(Captions.InternationalPaymentOrder_TTAuftraggeber, WIN_248_TEXT_KONTO.Value, WIN_248_TEXT_ABSBANKNAME.Value).Replace("\\n", "\n");
            }
        }

        public string TTBetrag
        {
            get
            {
                return String.Format(Captions.Por_TTBrutto, WIN_248_TEXT_UEB.Value, WIN_248_TEXT_SUMME_UEB.Value, WIN_248_TEXT_SCHECK.Value, WIN_248_TEXT_SUMME_SCHECK.Value).Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Forwards a dlg_char for any control Id. The recipient handlers use it with the Id of the
        /// member that raised the event.
        /// </summary>
        private void dlg_char(int id)
        {
            CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_char(win, id); });
        }

        private void ShowDataReporting()
        {
            PressBackendButton(52);
        }

        private void OnFocusEvent(bool isFocusOn, int id)
        {

            // The return code of the focus call is assigned but not used.
            CallBackend(DIALOG_NUMBER, (db, win) => { var returnCode = (isFocusOn) ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id); });
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        public ICommand ViewLoadedCommand
        {
            get
            {
                // Each get yields a new command that is always executable.
                return new ProfiCash.Common.DelegateCommand(ViewLoaded, () => true);
            }
        }

        public void ViewLoaded()
        {
            ServiceContainer.GetRequiredService<IWizardService>().Navigate("WizzardForeignCustomer", null, MyWizzardModel, this);
        }

        /// <summary>
        /// Which drag items are accepted is decided entirely by DropPredicates.
        /// </summary>
        public bool CanDrop(IDragDropItem dragDropItem)
        {
            return DropPredicates.CanDropOnInternationalPaymentEditor(dragDropItem);
        }

        public void Drop(IDragDropItem dragDropItem)
        {
            var vm = dragDropItem.SourceItemDataContext as IApplicantAccountViewModel;
            // Applicant accounts flagged OhneAZV are ignored. Setting the AUFID selection fires
            // AuftragsID_Changed, which informs the backend.
            if (vm != null && vm.ApplicantAccount != null && !vm.ApplicantAccount.OhneAZV)
            {
                WIN_248_LISTEDIT_AUFID.SelectedItem = vm.ApplicantAccount.Alias;
            }

            var customerAccountVm = dragDropItem.SourceItemDataContext as IForeignPayer;
            if (customerAccountVm != null)
            {
                // The list that is set matches the visible recipient control. FirstOrDefault
                // yields null when the dropped Id or name is not in the list, which clears the
                // selection.
                if (WIN_248_EDIT_EMPNAME.Visible)
                {
                    WIN_248_LISTEDIT_EMPIDNAME.SelectedItem = WIN_248_LISTEDIT_EMPIDNAME.AsEnumerable.FirstOrDefault(x => x == customerAccountVm.Customer.EmpId);
                }
                else
                {
                    WIN_248_LISTEDIT_EMPNAME.SelectedItem = WIN_248_LISTEDIT_EMPNAME.AsEnumerable.FirstOrDefault(x => x == customerAccountVm.Customer.EmpName);
                }
            }
        }

        #region Private member
        /// <summary>
        /// The parameter string from InitFromModel, read again by ExecuteOkCommand to choose the
        /// confirming button.
        /// </summary>
        private string param = string.Empty;
        private string selectedValue;
        public System.Collections.Generic.Dictionary<int, string> keyValueDictionary1;
        public System.Collections.Generic.Dictionary<int, string> keyValueDictionary2;
        public System.Collections.Generic.Dictionary<int, string> keyValueDictionary3;
        public System.Collections.Generic.Dictionary<int, string> keyValueDictionary4;
        #region Dlg_211
        private string dlg_211_EDIT_STELLVERTR;
        private int dlg_211_EDIT_WIP_W1;
        private int dlg_211_EDIT_WIP_W2;
        private int dlg_211_EDIT_WIP_W3;
        private int dlg_211_EDIT_WIP_W4;
        private string dlg_211_EDIT_WIP_FAELLIG;
        private string dlg_211_EDIT_WIP_WZUSATZ;
        private DateTime dlg_211_EDIT_BEGINN;
        private DateTime dlg_211_EDIT_ENDE;
        private System.Collections.Generic.IEnumerable<string> dlg_211_LISTBUTTON_101;
        private string dlg_211_LISTBUTTON_101_SEL_ITEM;
        private bool isDateRangeVisible;
        private bool inEditMode;
        private bool isMedaVisible;
        private long lfdNr;
        private ICommand deleteCommand;
        private ICommand showChargeAccountCommand;
        private ProfiCash.Common.DelegateCommand showReportingCommand;
        private ICommand showNewPayeeCommand;
        #endregion
        /// <summary>
        /// Re-entrancy guards for the recipient Id and name handlers. Each is true only while its
        /// own handler's dlg_char call runs.
        /// </summary>
        private bool empIdChanged;
        private bool empNameChanged;
        /// <summary>
        /// Set only by CloseIfDeleted, and lets ConfirmClose skip the backend cancel check.
        /// </summary>
        private bool isDeleted;
        /// <summary>
        /// Set in ShowNewPayeeDialog and read by ViewLoaded, so the wizard navigates with the model
        /// that the dialog was opened for.
        /// </summary>
        public ForeignPayerViewModel.WizzardModel MyWizzardModel;
        #endregion
    }
}
