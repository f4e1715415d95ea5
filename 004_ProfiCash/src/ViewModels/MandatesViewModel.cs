/*
 * Bridges a native backend dialog, whose id is DLG, to the UI. InitFromModel has the backend
 * create the dialog from a tab-separated init string; on success it wires change tracking onto the
 * editable members. Save, cancel, print, creditor-ID maintenance and alias selection are forwarded
 * as dlg_button calls with the matching DLG_131 id. The return code is kept in result, which Save,
 * Cancel and SaveNotSuccessful interpret. One static entry point shows the dialog and copies
 * reference, date and sequence type back through ref parameters; the other returns the instance
 * with command buttons hidden.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IMandatesViewModel), IoCInstantiationType.Transient)]
    public class MandatesViewModel : BackendViewModel, IMandatesViewModel
    {
        /// <summary>
        /// Passed as the dialog id to every CallBackend call and used as the first field of the
        /// init string.
        /// </summary>
        private const int DLG = 131;
        /// <summary>
        /// When set, InitFromModel hands it to helper, OK reloads its data, and cancel closes its
        /// editor instead of closing this view model.
        /// </summary>
        private PositionListViewModel ParentViewModel;

        public string Bankname { get; set; }

        /// <summary>
        /// Handler passed to a static factory; kept so OnClosed can unsubscribe it.
        /// </summary>
        private PropertyChangedEventHandler callback;
        /// <summary>
        /// Last backend return code: 1 after a successful init, later overwritten by the OK and
        /// cancel paths.
        /// </summary>
        private int result;
        public bool InEditMode { get; set; }
        ICommand glaeubIdCommand = null;

        public ICommand GlaeubIdCommand
        {
            get
            {
                // Created once; it can execute only while the maintenance push button member is
                // enabled.
                return glaeubIdCommand ?? (glaeubIdCommand = new DelegateCommand(OnGlaeubIdCommand, () => DLG_131_PUSHBUTTON_GID_VERWALTUNG.Enabled));
            }
        }

        private bool isChanged = false;
        /// <summary>
        /// Set true by any change on the tracked members and reset to false by the factories after
        /// init; raises no change notification itself.
        /// </summary>
        public bool IsChanged { get => isChanged; set
            {
                isChanged = value;
            } }

        /// <summary>
        /// Returns 0 for an empty alias or a failed creation. The init string fields are DLG, "0",
        /// alias, blz, ktonr, iban, referenz and the date as yyyyMMdd. For example, alias "A", blz
        /// "1", ktonr "2", iban "X" and no referenz give "131\t0\tA\t1\t2\tX\t\t". The returned
        /// value is dlg.result, the last backend code after the dialog closes.
        /// </summary>
        public static int ShowCustomerAccountPositionDialog(string alias, string blz, string ktonr, string iban, ref string referenz, ref DateTime datum, ref int? sequenz, PropertyChangedEventHandler callback)
        {
            try
            {
                string title = Captions.Mnd_Title;
                if (!string.IsNullOrEmpty(alias))
                {
                    string datum_yyyymmdd = "";
                    // The default DateTime means no date and leaves the date field empty.
                    if (datum != default(DateTime))
                    {
                        datum_yyyymmdd = datum.ToString("yyyyMMdd");
                    }
                    MandatesViewModel dlg = new MandatesViewModel(null, title);
                    // Without a reference, both the reference and date fields are sent empty, even
                    // if datum is set.
                    if (!string.IsNullOrEmpty(referenz))
                    {
                        dlg.InEditMode = true;
                        dlg.InitFromModel(DLG + "\t0\t" + alias + "\t" + blz + "\t" + ktonr + "\t" + iban + "\t" + referenz + "\t" + datum_yyyymmdd);
                    }
                    else
                    {
                        dlg.InEditMode = true;
                        dlg.InitFromModel(DLG + "\t0\t" + alias + "\t" + blz + "\t" + ktonr + "\t" + iban + "\t\t");
                    }
                    // Any code other than 1 is routed to the catch below, which returns 0.
                    if (dlg.result != 1)
                    {
                        throw new DlgCreateException(0);
                    }
                    // Subscribing after init means the caller's handler sees only later changes;
                    // IsChanged is cleared for the same reason.
                    dlg.callback = callback;
                    dlg.PropertyChanged += callback;
                    dlg.IsChanged = false;

                    var navigationService = IoC.Get<INavigationService>();
                    navigationService.ShowDialog(title, dlg);

                    // The values are copied back after ShowDialog returns, whether the user saved
                    // or cancelled; the caller has to inspect the return value.
                    referenz = dlg.DLG_131_EDIT_MND_REFERENZ.Value;
                    datum = dlg.DLG_131_EDIT_MND_DATUM.Value;
                    // One-off is checked first; if neither radio button is checked, sequenz
                    // becomes null.
                    if (dlg.DLG_131_RADIOBUTTON_EINMALIG.Checked)
                    {
                        sequenz = (int)SEPA.SEQ_ONEOFF;
                    }
                    else if (dlg.DLG_131_RADIOBUTTON_WIEDERKEHREND.Checked)
                    {
                        sequenz = (int)SEPA.SEQ_RECURRING;
                    }
                    else
                    {
                        sequenz = null;
                    }
                    return dlg.result;
                }
                return 0;
            }
            catch (DlgCreateException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the same init string as the no-reference path of the dialog factory but does not
        /// show anything. The caller drives the returned instance through Save, Cancel and Dispose.
        /// It returns null when creation fails.
        /// </summary>
        public static MandatesViewModel ShowCustomerAccountPositionView(string alias, string blz, string ktonr, string iban, PropertyChangedEventHandler callback)
        {
            try
            {
                string title = Captions.Mnd_Title;
                MandatesViewModel dlg = new MandatesViewModel(null, title);
                dlg.InEditMode = true;
                dlg.InitFromModel(DLG + "\t0\t" + alias + "\t" + blz + "\t" + ktonr + "\t" + iban + "\t\t");
                dlg.callback = callback;
                dlg.PropertyChanged += callback;
                dlg.IsChanged = false;
                dlg.ShowCommandButtons = false;
                return dlg;
            }
            catch (DlgCreateException)
            {
                return null;
            }
        }


        /// <summary>
        /// Without a title, the creditor-identifier maintenance caption is used.
        /// </summary>
        public MandatesViewModel(PositionListViewModel parentViewModel = null, string title = null) : base(title ?? Captions.RibbonButton_CreditorIdentifierMaintenance)
        {
            this.ParentViewModel = parentViewModel;
        }

        // Elemente
        public CaptionMember DLG_131_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        public StringMember DLG_131_TEXT_66 { get; } = new StringMember { Id = 3 };
        public StringMember DLG_131_EDIT_KND_ULTIMATE_KND { get; } = new StringMember { Id = 4 };
        public StringMember DLG_131_TEXT_22 { get; } = new StringMember { Id = 5 };
        public StringMember DLG_131_EDIT_MND_RANG { get; } = new StringMember { Id = 6 };
        public StringMember DLG_131_TEXT_59 { get; } = new StringMember { Id = 7 };
        public SListMember DLG_131_LISTBUTTON_GID_ALIAS { get; } = new SListMember { Id = 8 };
        public CaptionMember DLG_131_PUSHBUTTON_GID_VERWALTUNG { get; } = new CaptionMember { Id = 9, Default = "..." };
        public StringMember DLG_131_TEXT_43 { get; } = new StringMember { Id = 10 };
        public StringMember DLG_131_EDIT_MND_REFERENZ { get; } = new StringMember { Id = 11 };
        public StringMember DLG_131_TEXT_44 { get; } = new StringMember { Id = 12 };
        public DateMember DLG_131_EDIT_MND_DATUM { get; } = new DateMember { Id = 13 };
        public CaptionMember DLG_131_PUSHBUTTON_MND_DATUM { get; } = new CaptionMember { Id = 14, Default = string.Empty };
        public StringMember DLG_131_TEXT_54 { get; } = new StringMember { Id = 15 };
        public DateMember DLG_131_EDIT_MND_DATUM_LAST { get; } = new DateMember { Id = 16 };
        public CaptionMember DLG_131_PUSHBUTTON_MND_DATUM_LAST { get; } = new CaptionMember { Id = 17, Default = string.Empty };
        public StringMember DLG_131_TEXT_41 { get; } = new StringMember { Id = 18 };
        public StringMember DLG_131_EDIT_MND_BEZEICHNUNG { get; } = new StringMember { Id = 19 };
        public StringMember DLG_131_TEXT_62 { get; } = new StringMember { Id = 20 };
        public StringMember DLG_131_EDIT_ZUORDNUNG { get; } = new StringMember { Id = 21 };
        public CaptionMember DLG_131_GROUPBOX_52 { get; } = new CaptionMember { Id = 22, Default = string.Empty };
        public CheckbuttonMember DLG_131_RADIOBUTTON_WIEDERKEHREND { get; } = new CheckbuttonMember { Id = 23 };
        public CheckbuttonMember DLG_131_RADIOBUTTON_EINMALIG { get; } = new CheckbuttonMember { Id = 24 };
        public CaptionMember DLG_131_GROUPBOX_53 { get; } = new CaptionMember { Id = 25, Default = string.Empty };
        public CheckbuttonMember DLG_131_RADIOBUTTON_BASIS_LS { get; } = new CheckbuttonMember { Id = 26 };
        public CheckbuttonMember DLG_131_RADIOBUTTON_FIRMEN_LS { get; } = new CheckbuttonMember { Id = 27 };
        public CaptionMember DLG_131_PUSHBUTTON_DRUCK { get; } = new CaptionMember { Id = 28, Default = Captions.Print };
        public CaptionMember DLG_131_PUSHBUTTON_AENDERUNGEN { get; } = new CaptionMember { Id = 29, Default = string.Empty };
        public StringMember DLG_131_TEXT_20 { get; } = new StringMember { Id = 30 };
        /// <summary>
        /// The only member that starts hidden, yet its value is still returned by Save.
        /// </summary>
        public StringMember DLG_131_EDIT_KND_ALIAS { get; } = new StringMember { Id = 31, DefaultVisibility = false };
        public StringMember DLG_131_EDIT_KND_NAME { get; } = new StringMember { Id = 32 };
        public StringMember DLG_131_TEXT_37 { get; } = new StringMember { Id = 33 };
        public StringMember DLG_131_EDIT_IBAN { get; } = new StringMember { Id = 34 };
        public StringMember DLG_131_TEXT_39 { get; } = new StringMember { Id = 35 };
        public StringMember DLG_131_EDIT_BIC { get; } = new StringMember { Id = 36 };
        public StringMember DLG_131_TEXT_57 { get; } = new StringMember { Id = 37 };
        public StringMember DLG_131_EDIT_SEPA_LS_ID { get; } = new StringMember { Id = 38 };
        public StringMember DLG_131_TEXT_65 { get; } = new StringMember { Id = 39 };
        public StringMember DLG_131_TEXT_24 { get; } = new StringMember { Id = 40 };
        /// <summary>
        /// Only the view factory turns this off.
        /// </summary>
        public bool ShowCommandButtons { get; set; } = true;

        /// <summary>
        /// The base receives an empty string while t goes to the backend. The custom callback is
        /// registered before the backend call. A result other than 1 throws DlgCreateException,
        /// which both factories catch.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            if (ParentViewModel != null)
            {
                helper.ViewModel = ParentViewModel;
            }
            RegisterCustomCallback(CustomCallback);
            result = CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
            }, t);
            if (result == 1)
            {
                // The alias list gets two handlers: this one forwards selections to the backend,
                // and the one below marks the model changed.
                DLG_131_LISTBUTTON_GID_ALIAS.PropertyChanged += GID_ALIAS_PropertyChanged;
                // In edit mode, the account identity fields (IBAN, BIC, customer alias and name)
                // are locked.
                DLG_131_EDIT_IBAN.Enabled = !InEditMode;
                DLG_131_EDIT_BIC.Enabled = !InEditMode;
                DLG_131_EDIT_IBAN.Enabled = !InEditMode;
                DLG_131_EDIT_KND_ALIAS.Enabled = !InEditMode;
                DLG_131_EDIT_KND_NAME.Enabled = !InEditMode;

                // Any PropertyChanged event from these thirteen members sets IsChanged, whatever
                // property changed.
                DLG_131_EDIT_KND_ULTIMATE_KND.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_MND_RANG.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_LISTBUTTON_GID_ALIAS.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_SEPA_LS_ID.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_MND_REFERENZ.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_MND_DATUM.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_MND_DATUM_LAST.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_MND_BEZEICHNUNG.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_EDIT_ZUORDNUNG.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_RADIOBUTTON_WIEDERKEHREND.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_RADIOBUTTON_EINMALIG.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_RADIOBUTTON_BASIS_LS.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                DLG_131_RADIOBUTTON_FIRMEN_LS.PropertyChanged += new PropertyChangedEventHandler(DLG_131_PropertyChanged);
                return;
            }
            throw new DlgCreateException(0);
        }

        void DLG_131_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Handles backend requests by name, passing t to the child dialog's InitFromModel.
        /// "open_dlg_136" opens creditor identifier maintenance; "open_dlg_128" opens the ask
        /// dialog and disposes it after it is shown. Both use the Cim_Titel caption. Any other
        /// request is ignored, and "0:" is always returned.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            switch (s)
            {
                case "open_dlg_136":
                    {
                        var dlg = IoC.Get<ICreditorIdentifierMaintenanceViewModel>();
                        dlg.InitFromModel(t);
                        var navigationService = IoC.Get<INavigationService>();
                        navigationService.ShowDialog(Captions.Cim_Titel, dlg);
                    }
                    break;
                case "open_dlg_128":
                    {
                        var dlg = IoC.Get<IAsk128DialogViewModel>();
                        dlg.InitFromModel(t);
                        var navigationService = IoC.Get<INavigationService>();
                        navigationService.ShowDialog(Captions.Cim_Titel, dlg);
                        dlg.Dispose();
                    }
                    break;
            }
            return "0:";
        }

        private void GID_ALIAS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only selection changes reach the backend; other property notifications from the list
            // are ignored.
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
                {
                    db.dlg_button(win, (int)DLG_131.DLG_131_LISTBUTTON_GID_ALIAS);
                });
            }
        }

        protected override void ExecutePrintCommand()
        {
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                db.dlg_button(win, (int)DLG_131.DLG_131_PUSHBUTTON_DRUCK);
            });
        }

        private void DoNeu()
        {
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                db.dlg_button(win, (int)DLG_131.DLG_131_PUSHBUTTON_AENDERUNGEN);
            });
        }

        /// <summary>
        /// The fields are copied even when saving failed. The method returns true only when result
        /// is exactly 1. ExecuteOkCommand is async void, but everything before its await runs
        /// synchronously, so result is already updated when it is read here.
        /// </summary>
        public bool Save(ref string alias, ref string iban, ref string referenz, ref string glaeubigerId, ref string datum)
        {
            ExecuteOkCommand();
            alias = DLG_131_EDIT_KND_ALIAS.Value;
            iban = DLG_131_EDIT_IBAN.Value;
            referenz = DLG_131_EDIT_MND_REFERENZ.Value;
            glaeubigerId = DLG_131_EDIT_SEPA_LS_ID.Value;
            datum = DLG_131_EDIT_MND_DATUM.Value.ToString("yyyyMMdd");
            if (result == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A positive ret also runs the cancel path, which writes its own code to result; result =
        /// ret then overwrites it. With ret 1 the dialog closes and Save reports success. With ret
        /// 2 it closes and SaveNotSuccessful is true. With ret 0 it stays open.
        /// </summary>
        protected async override void ExecuteOkCommand()
        {
            int ret = 0;
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                ret = db.dlg_button(win, (int)DLG_131.DLG_131_PUSHBUTTON_SPEI);
            });
            if (ret > 0)
            {
                ExecuteCancelCommand();
            }
            result = ret;
            if (ParentViewModel != null)
            {
                await ParentViewModel.ReloadData();
            }
        }

        /// <summary>
        /// A non-zero rc closes the parent's editor when there is a parent, otherwise this view
        /// model; the close happens inside the backend call.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            int rc = 0;
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                rc = db.dlg_button(win, (int)DLG_131.DLG_CANCEL);
                if (rc != 0)
                {
                    if (ParentViewModel != null)
                    {
                        ParentViewModel.CloseEditor();
                    }
                    else
                    {
                        this.Close();
                    }
                }
            });
            result = rc;
        }

        public bool Cancel()
        {
            ExecuteCancelCommand();
            // True when the backend accepted the cancel with a non-zero code.
            return result != 0;
        }


        public bool SaveNotSuccessful()
        {
            // Codes of 2 and above count as a failed save; 1 is success.
            return result >= 2;
        }

        public override void OnClosed()
        {
            // Removing a null handler is a no-op, so this also works for instances not created by
            // a factory.
            PropertyChanged -= callback;
            base.OnClosed();
        }

        #region Kommandos
        public void OnGlaeubIdCommand()
        {
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                db.dlg_button(win, (int)DLG_131.DLG_131_PUSHBUTTON_GID_VERWALTUNG);
            });
        }
        #endregion Kommandos

        public bool isAlive()
        {
            int ret = 0;
            CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
            {
                ret = db.dlg_alive(win);
            });
            // The backend reports a live dialog with 0.
            return (ret == 0);
        }

        public override void Dispose()
        {
            // isAlive makes its own backend call first, so disposing a live dialog makes two
            // CallBackend calls before base disposal.
            if (isAlive()) // Abbruch Aenderung der Mandatsparameter
            {
                CallBackend(DLG, (CDatabaseNative db, IntPtr win) =>
                {
                    db.dlg_button(win, 9002);
                });
            }
            base.Dispose();
        }

    }
}
