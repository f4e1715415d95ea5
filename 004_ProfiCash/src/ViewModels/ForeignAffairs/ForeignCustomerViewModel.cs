/*
 * Drives a native backend dialog that creates, edits and deletes foreign customer records and
 * their accounts from a view model. Each action calls CallBackend with DLG and a delegate that
 * sends a char or button event to the native dialog; results come back through the Member
 * properties, whose Ids match the control numbers sent. The static entry points build an instance,
 * set countryService and InEditMode, call InitFromModel with a "212<tab>key" string, then wire the
 * caller's PropertyChanged handler. SelectedCountry and the code field keep each other in sync
 * through update_WIP_CODE and the LANDKZ handler. After a save or cancel, refreshCustomer copies
 * the stored record into the caller's customer object.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.ForeignAffairs;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.ViewModels.Base;
using ProfiCash.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using ProfiCash.Common.Attributes;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Registered as transient, so each resolve from the container yields a new instance; the
    /// static helpers below construct instances directly instead.
    /// </summary>
    [IoCRegistration(typeof(IForeignCustomerViewModel), IoCInstantiationType.Transient)]

    public class ForeignCustomerViewModel : BackendViewModel, IForeignCustomerViewModel
    {
        /// <summary>
        /// Passed to every CallBackend call and put in front of the InitFromModel key, e.g. alias
        /// "X" gives "212\tX".
        /// </summary>
        const int DLG = 212;
        /// <summary>
        /// Set by the static helpers and kept so OnClosed can detach the same handler from
        /// PropertyChanged.
        /// </summary>
        PropertyChangedEventHandler callback;

        /// <summary>
        /// Key of the record in the dialog; set by the static helpers, taken from the ID field
        /// after a successful save or any cancel, and used by refreshCustomer for the lookup.
        /// </summary>
        private string alias = "";
        /// <summary>
        /// Key as it was when the dialog opened; written only by the static helpers and not changed
        /// by save or cancel.
        /// </summary>
        private string org_alias = "";

        /// <summary>
        /// Caller's object from ShowCustomerDialog, updated in place by refreshCustomer; it stays
        /// null for the other entry points, which makes refreshCustomer do nothing.
        /// </summary>
        private IForeignCustomer customer;
        private bool isIdEnabled;

        /// <summary>
        /// Must be set before InitFromModel, which reads it to decide whether the ID field is
        /// enabled.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return inEditMode;
            }
            set
            {
                Set(ref inEditMode, value);
            }
        }
        private bool inEditMode;

        public string Alias
        {
            get { return alias; }
        }

        public List<ForeignAccount> AccountList { set; get; }
        public ForeignAccount SelectedAccount { set; get; }

        /// <summary>
        /// Each member mirrors a control of the backend dialog, and its Id is the control number
        /// used in dlg_char and dlg_button calls, e.g. Id 1 here is the button DoSpeichern presses
        /// and Id 24 below is the one DoNewID presses.
        /// </summary>
        public CaptionMember DLG_212_PUSHBUTTON_WIP_SPEI { get; } = new CaptionMember { Id = 1, Default = "" };

        public CaptionMember DLG_212_TEXT_1 { get; } = new CaptionMember { Id = 3, Default = "ID" };

        public StringMember DLG_212_EDIT_IDNAME_NAME { get; } = new StringMember { Id = 4 };
        public StringMember DLG_212_EDIT_IDNAME { get; } = new StringMember { Id = 5 };

        public CaptionMember DLG_212_TEXT_4 { get; } = new CaptionMember { Id = 6, Default = " " };
        public StringMember DLG_212_EDIT_WIP_CODE { get; } = new StringMember { Id = 7 };

        public CaptionMember DLG_212_PUSHBUTTON_LAN_EMP_L { get; } = new CaptionMember { Id = 8, Default = "" };
        public StringMember DLG_212_EDIT_LANDKZ { get; } = new StringMember { Id = 9 };

        public CaptionMember DLG_212_TEXT_2 { get; } = new CaptionMember { Id = 11, Default = " " };
        public StringMember DLG_212_EDIT_WIP_NAME { get; } = new StringMember { Id = 12 };

        public CaptionMember DLG_212_TEXT_ADR2 { get; } = new CaptionMember { Id = 13, Default = " " };
        public CaptionMember DLG_212_EDIT_WIP_ADR1 { get; } = new CaptionMember { Id = 14, Default = " " };

        public CaptionMember DLG_212_TEXT_ADR3 { get; } = new CaptionMember { Id = 15, Default = " " };
        public StringMember DLG_212_EDIT_WIP_ADR2 { get; } = new StringMember { Id = 16 };

        public CaptionMember DLG_212_TEXT_ADR4 { get; } = new CaptionMember { Id = 17, Default = " " };
        public StringMember DLG_212_EDIT_WIP_ADR3 { get; } = new StringMember { Id = 18 };
        public CaptionMember DLG_212_TEXT_68 { get; } = new CaptionMember { Id = 19, Default = " " };
        public SListMember DLG_212_LISTBUTTON_GRUPPE { get; } = new SListMember { Id = 20 };

        public CaptionMember DLG_212_PUSHBUTTON_WIP_LOEa { get; } = new CaptionMember { Id = 21, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_WIP_CLEAR { get; } = new CaptionMember { Id = 22, Default = "" };

        public SListMember DLG_212_PUSHBUTTON_WIP_LISTE { get; } = new SListMember { Id = 23 };

        public CaptionMember DLG_212_PUSHBUTTON_ID { get; } = new CaptionMember { Id = 24, Default = "I_D ändern" };

        public StringMember DLG_212_LBOX_6 { get; } = new StringMember { Id = 26 };

        public CaptionMember DLG_212_PUSHBUTTON_WIP_NEU { get; } = new CaptionMember { Id = 27, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_WIP_AEN { get; } = new CaptionMember { Id = 28, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_WIP_LOE { get; } = new CaptionMember { Id = 29, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_TOP { get; } = new CaptionMember { Id = 30, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_PREV10 { get; } = new CaptionMember { Id = 31, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_PREV { get; } = new CaptionMember { Id = 32, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_NEXT { get; } = new CaptionMember { Id = 33, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_NEXT10 { get; } = new CaptionMember { Id = 34, Default = "" };
        public CaptionMember DLG_212_PUSHBUTTON_BOT { get; } = new CaptionMember { Id = 35, Default = "" };

        /// <summary>
        /// Id 2 is the button pressed by CancelAndRefreshCustomer and by Dispose.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };

        /// <summary>
        /// Left true by ShowCustomerDialog; ShowCustomerView sets it to false because its caller
        /// hosts the view.
        /// </summary>
        public bool ShowCommandButtons { set; get; } = true;

        /// <summary>
        /// Fetched from countryService on every read with a token that can never be cancelled, so
        /// countryService must be set before this is read.
        /// </summary>
        public IEnumerable<ICountry> CountryList
        {
            get
            {
                return countryService.GetAll(new CancellationToken());
            }
        }

        private ICountryService countryService;

        ICountry selectedCountry;

        /// <summary>
        /// A non-null country pushes its LanCode into the code field through update_WIP_CODE; null
        /// only clears the selection and leaves the field as it is.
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
                    update_WIP_CODE(selectedCountry.LanCode);
                }
            }
        }

        private bool idNameEnabled;

        /// <summary>
        /// Set by the static helpers to the inverse of InEditMode, so the ID name is editable only
        /// for a new record.
        /// </summary>
        public bool IDNameEnabled
        {
            get
            {
                return idNameEnabled;
            }
            set
            {
                Set(ref idNameEnabled, value);
            }
        }

        /// <summary>
        /// Does no setup of its own; callers set countryService or let InitFromModel resolve it,
        /// and InitFromModel must run before any backend action.
        /// </summary>
        public ForeignCustomerViewModel(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Registered with the backend in InitFromModel; the subject "open_dlg_213" opens the
        /// customer ID dialog with the passed data, any other subject is ignored, and the reply is
        /// "0:" in every case.
        /// </summary>
        private string CustomCallback(string subject, string data)
        {
            if (subject == "open_dlg_213")
            {
                ForeignCustomerIDViewModel.ShowCustomerIDDialog(data);
            }

            return "0:";

        }

        /// <summary>
        /// Opens backend dialog DLG with key string t, e.g. "212\t" for a new record or "212\tX"
        /// for record X; a CallBackend result of 1 counts as success, and any other result raises
        /// DlgCreateException(0), which ShowCustomerDialog and ShowCustomerView turn into a null
        /// return.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            // The base gets an empty string; the key in t goes only to CallBackend.
            base.InitFromModel("");

            // Resolved here only when a static helper has not set it already.
            if (countryService == null)
            {
                countryService = IoC.Get<ICountryService>();
            }

            RegisterCustomCallback(CustomCallback);

            int ret = CallBackend(DLG,
                delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                {
                }, t);

            if (ret == 1)
            {
                // Reads InEditMode, which is why the helpers set it before calling InitFromModel.
                DLG_212_EDIT_IDNAME.Enabled = !InEditMode;

                // The code field must hold an integer at this point; otherwise int.Parse throws a
                // FormatException, which the helpers' DlgCreateException handlers do not catch.
                int code = int.Parse(DLG_212_EDIT_WIP_CODE.Value);

                // Setting SelectedCountry calls update_WIP_CODE, which sends no backend event when
                // the field already holds that country's LanCode.
                SelectedCountry = countryService.GetByPK(code);

                // Attached only after the initial values are read, so only later changes of these
                // fields send their Id (5 or 4) to dlg_char.
                DLG_212_EDIT_IDNAME.PropertyChanged += delegate (object sender, PropertyChangedEventArgs e)
                {
                    DLG_212_Char_PropertyChanged(e, 5);
                };

                DLG_212_EDIT_IDNAME_NAME.PropertyChanged += delegate (object sender, PropertyChangedEventArgs e)
                {
                    DLG_212_Char_PropertyChanged(e, 4);
                };

                // Any change of LANDKZ re-derives SelectedCountry from the code field.
                DLG_212_EDIT_LANDKZ.PropertyChanged += DLG_212_EDIT_LANDKZ_PropertyChanged;
            }
            else
            {
                throw new DlgCreateException(0);
            }
        }

        /// <summary>
        /// Compares each country's LanCode as text with the code field, e.g. field "7" matches
        /// LanCode 7; with no match SelectedCountry becomes null and the field is left alone.
        /// </summary>
        private void DLG_212_EDIT_LANDKZ_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SelectedCountry = CountryList.FirstOrDefault(x => x.LanCode.ToString().Equals(DLG_212_EDIT_WIP_CODE.Value));
        }

        /// <summary>
        /// Sends a char event with the member's control Id to the backend, whichever property of
        /// the member changed.
        /// </summary>
        private void DLG_212_Char_PropertyChanged(PropertyChangedEventArgs e, int id)
        {
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        db.dlg_char(win, id);
                    });
        }

        /// <summary>
        /// Skips both the field write and the dlg_char event when the value is unchanged, e.g.
        /// lancode 7 with field "7" returns at once, so re-selecting the current country costs no
        /// backend call.
        /// </summary>
        private void update_WIP_CODE(int lancode)
        {
            if (lancode.ToString().Equals(DLG_212_EDIT_WIP_CODE.Value))
            {
                return;
            }

            DLG_212_EDIT_WIP_CODE.Value = lancode.ToString();

            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        db.dlg_char(win, 7);
                    });
        }

        ICommand newIDCommand;
        public ICommand NewIDCommand
        {
            get
            {
                // Created on first read and cached; it can always execute.
                return newIDCommand ?? (newIDCommand = new DelegateCommand(DoNewID, () => true));
            }
        }

        /// <summary>
        /// Presses control 24, the Id of DLG_212_PUSHBUTTON_ID, and ignores the backend's result.
        /// </summary>
        void DoNewID()
        {
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        db.dlg_button(win, 24);
                    });
        }

        ICommand speichernCommand;
        public ICommand SpeichernCommand
        {
            get
            {
                // Saves and also closes the view when the save succeeds.
                return speichernCommand ?? (speichernCommand = new DelegateCommand(() => DoSpeichern(true), () => true));
            }
        }

        /// <summary>
        /// Saves without closing; on success (1 for an existing record, 2 for a new one) the ID
        /// field and code field are written to the ref arguments, otherwise 0 is returned and both
        /// stay untouched.
        /// </summary>
        public int Speichern(ref string alias, ref string lkz)
        {
            int result = DoSpeichern(false);
            if (result > 0)
            {
                alias = DLG_212_EDIT_IDNAME.Value;
                lkz = DLG_212_EDIT_WIP_CODE.Value;
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Gives 0 when the backend rejects the save, 1 when an existing record was saved and 2
        /// when a new one was created.
        /// </summary>
        private int DoSpeichern(bool closeAfterSave)
        {
            int ret = 0;
            var fsvc = IoC.Get<IForeignCustomerService>();

            // new customer?
            bool isnewcustomer = (fsvc.GetByPK(DLG_212_EDIT_IDNAME.Value) == null);

            // The existence check above must run before button 1 is pressed; after a successful
            // save the record exists and every save would count as an update.
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        ret = db.dlg_button(win, 1);
                    });

            // Button 1 reports success with 0; the alias is then taken from the ID field so
            // refreshCustomer loads the record under the key just saved.
            if (ret == 0)
            {
                alias = DLG_212_EDIT_IDNAME.Value;

                refreshCustomer();

                // Close runs before the result is chosen, and the result is still handed back to
                // the caller.
                if (closeAfterSave)
                    Close();

                if (!isnewcustomer)
                {
                    return 1;
                }

                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Copies the stored record for alias field by field into the caller's customer object, so
        /// ShowCustomerDialog returns the same instance with the saved values; nothing changes when
        /// customer is null or no record has that key.
        /// </summary>
        void refreshCustomer()
        {
            if (null == customer)
            {
                return;
            }

            var customerService = IoC.Get<IForeignCustomerService>();

            var localCustomer = customerService.GetByPK(alias);

            if (localCustomer != null)
            {
                customer.EmpId = localCustomer.EmpId;
                customer.EmpName = localCustomer.EmpName;
                customer.EmpAdr1 = localCustomer.EmpAdr1;
                customer.EmpAdr2 = localCustomer.EmpAdr2;
                customer.EmpAdr3 = localCustomer.EmpAdr3;
                customer.EmpCode = localCustomer.EmpCode;
                customer.EmpGrp = localCustomer.EmpGrp;
                customer.EmpIso = localCustomer.EmpIso;
            }

        }

        ICommand beendenCommand;
        public ICommand BeendenCommand
        {
            get
            {
                // Only closes the view model; it sends nothing to the backend itself.
                return beendenCommand ?? (beendenCommand = new DelegateCommand(CloseViewModel, () => true));
            }
        }

        /// <summary>
        /// Presses control 2, the Id of DLG_CANCEL, and returns its result; alias is taken from the
        /// ID field even when rc is 0, but the customer is refreshed only for a positive rc.
        /// </summary>
        int CancelAndRefreshCustomer()
        {
            int rc = 0;

            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        rc = db.dlg_button(win, 2);

                    });

            alias = DLG_212_EDIT_IDNAME.Value;

            if (rc > 0)
            {
                refreshCustomer();
            }

            return rc;
        }

        void CloseViewModel()
        {
            Close();
        }

        /// <summary>
        /// The key is EmpId when isIdEnabled, else EmpName; a non-empty key opens that record in
        /// edit mode and an empty one opens a new record. customer must not be null. Gives back the
        /// same customer object after the dialog, or null when the backend dialog cannot be
        /// created.
        /// </summary>
        public static IForeignCustomer ShowCustomerDialog(IForeignCustomer customer, bool isIdEnabled, PropertyChangedEventHandler callback)
        {
            try
            {
                var displayName = "Auslands-Zahlungsempfänger";

                var dm = new ForeignCustomerViewModel(displayName);

                dm.countryService = IoC.Get<ICountryService>();

                dm.customer = customer;
                dm.isIdEnabled = isIdEnabled;

                string pk = isIdEnabled ? customer.EmpId : customer.EmpName;

                if (!String.IsNullOrEmpty(pk))
                {
                    // Set before InitFromModel because InitFromModel reads it.
                    dm.InEditMode = true;

                    dm.InitFromModel(DLG + "\t" + pk);
                }
                else
                {
                    dm.InEditMode = false;

                    dm.InitFromModel(DLG + "\t");
                }

                dm.IDNameEnabled = !dm.InEditMode;

                // Assigned after InitFromModel so refreshCustomer looks up this key after a save
                // or cancel.
                dm.alias = pk;
                dm.org_alias = pk;

                dm.callback = callback;

                // The caller's handler receives every property change of this view model until
                // OnClosed detaches it.
                dm.PropertyChanged += callback;

                dm.ShowCommandButtons = true;

                var navigationService = IoC.Get<ProfiCash.Interfaces.Services.Base.INavigationService>();
                navigationService.ShowDialog(displayName, dm);

                return dm.customer;
            }
            catch (DlgCreateException)
            {
                return null;
            }
        }

        /// <summary>
        /// Same setup as ShowCustomerDialog but keyed by alias, with no customer object to refresh
        /// and command buttons hidden; the view model is returned unshown for the caller to host,
        /// or null when the backend dialog cannot be created.
        /// </summary>
        public static ForeignCustomerViewModel ShowCustomerView(string alias, PropertyChangedEventHandler callback)
        {

            try
            {
                var displayName = "Auslands-Zahlungsempfänger Neuanlage";

                var dm = new ForeignCustomerViewModel(displayName);

                dm.countryService = IoC.Get<ICountryService>();

                if (!String.IsNullOrEmpty(alias))
                {
                    dm.InEditMode = true;

                    dm.InitFromModel(DLG + "\t" + alias);
                }
                else
                {
                    dm.InEditMode = false;

                    dm.InitFromModel(DLG + "\t");
                }

                dm.IDNameEnabled = !dm.InEditMode;

                dm.alias = alias;
                dm.org_alias = alias;

                dm.callback = callback;

                dm.PropertyChanged += callback;

                dm.ShowCommandButtons = false;
                return dm;
            }
            catch (DlgCreateException)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the backend dialog for alias without showing it, deletes through DoDeleteCustomer
        /// and closes again. An empty alias gives false with no backend call, and a
        /// DlgCreateException from InitFromModel is not caught here.
        /// </summary>
        public static bool DeleteCustomerDialog(string alias, PropertyChangedEventHandler callback)
        {
            if (String.IsNullOrEmpty(alias))
            {
                return false;
            }

            var dm = new ForeignCustomerViewModel("");

            dm.countryService = IoC.Get<ICountryService>();

            dm.InitFromModel(DLG + "\t" + alias);

            dm.callback = callback;
            dm.PropertyChanged += callback;

            bool ret = dm.DoDeleteCustomer();

            dm.CloseViewModel();

            return ret;
        }

        /// <summary>
        /// Works like DeleteCustomerDialog but removes one account row; the callback is also
        /// attached to both ID members, so the caller sees their changes while the delete runs.
        /// </summary>
        public static bool DeleteAccountDialog(string alias, string lfdnr, PropertyChangedEventHandler callback)
        {
            if (String.IsNullOrEmpty(alias))
            {
                return false;
            }

            var dm = new ForeignCustomerViewModel("");

            dm.countryService = IoC.Get<ICountryService>();

            dm.InitFromModel(DLG + "\t" + alias);

            dm.callback = callback;
            dm.PropertyChanged += callback;
            dm.DLG_212_EDIT_IDNAME.PropertyChanged += dm.callback;
            dm.DLG_212_EDIT_IDNAME_NAME.PropertyChanged += dm.callback;

            bool ret = dm.DoDeleteAccount(lfdnr);

            dm.CloseViewModel();

            return ret;
        }

        /// <summary>
        /// Presses control 21, the Id of DLG_212_PUSHBUTTON_WIP_LOEa; only a backend result of 0
        /// counts as success.
        /// </summary>
        bool DoDeleteCustomer()
        {
            int ret = 0;
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        ret = db.dlg_button(win, 21);
                    });

            return (0 == ret);
        }

        /// <summary>
        /// Selects the row by writing lfdnr into the list member before pressing control 29; for
        /// this button only a result of 2 counts as success, unlike 0 for the customer delete.
        /// </summary>
        bool DoDeleteAccount(string lfdnr)
        {
            DLG_212_LBOX_6.Value = lfdnr;   // Auswahl Zeile setzen
            int ret = 0;
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        ret = db.dlg_button(win, 29);
                    });

            return (2 == ret);
        }

        // MDI: cancel and refresh
        public override bool ConfirmClose()
        {
            // Closing is confirmed only when the backend cancel returns a nonzero result.
            int rc = CancelAndRefreshCustomer();
            return (rc != 0);
        }

        public override void OnClosed()
        {
            // Detaches the caller's handler; with no callback set, removing null from the event
            // does nothing.
            PropertyChanged -= callback;
            base.OnClosed();

        }

        /// <summary>
        /// ist Dlg valide
        /// </summary>
        public bool isAlive()
        {
            // A dlg_alive result of 0 means the dialog is still open, and isAlive then gives true.
            int ret = 0;
            CallBackend(DLG,
                    delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                    {
                        ret = db.dlg_alive(win);
                    });

            return (0 == ret);
        }

        /// <summary>
        /// While the backend dialog is still open, control 2 is pressed before base disposal, the
        /// same button the cancel path uses.
        /// </summary>
        public override void Dispose()
        {
            // close low-level-dialog if still openend
            if( isAlive())
            {
                CallBackend(DLG,
                        delegate (DatabaseNative.CDatabaseNative db, IntPtr win)
                        {
                            db.dlg_button(win, 2);
                        });
            
            }

            // close MDI
            base.Dispose();

        }
    }

    /// <summary>
    /// Wraps one account record for list display; Country is computed on each read from BanCode and
    /// gives "LanIso - LanBez", or a fallback text holding the code when no country matches.
    /// </summary>
    public class ForeignAccount : ProfiCash.ViewModels.Base.PropertyChangedBase
    {
        /// <summary>
        /// Resolved once when the type is first used, so the IoC container must be configured
        /// before any ForeignAccount is created.
        /// </summary>
        private static ICountryService countryService = IoC.Get<ICountryService>();

        private IForeignCustomerAccounts account;

        public string Country
        {
            get
            {
                var code = account.BanCode;
                var country = countryService.GetByPK(code);
                var ret = (country != null) ? (country.LanIso + " - " + country.LanBez) : string.Format("Land unbekannt mit Code {0}", code);
                return ret;
            }
        }

        public IForeignCustomerAccounts Account
        {
            get
            {
                return account;
            }
            set
            {
                Set(ref account, value);
            }
        }

        public ForeignAccount(IForeignCustomerAccounts account)
        {
            this.account = account;
        }

    }


}
