/*
 * Drives native customer dialog 102 from WPF by binding each control to a typed member with a
 * numeric Id and forwarding user actions to the backend through CallBackend, which hands each
 * lambda a db handle and the dialog window. ShowCustomerDialog shows the view model modally and
 * returns its result code. ShowCustomerView returns the instance with its command buttons hidden,
 * so that a caller can drive it through Save and Cancel. Both entry points call InitFromModel
 * first. InitFromModel opens the backend dialog and throws DlgCreateException unless the backend
 * returns 1. Init, save and cancel each overwrite the shared result field, and the public alias
 * field carries the alias in and out.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Resolved through the IoC registration for ICustomerViewModel, with a new instance created
    /// for each use.
    /// </summary>
    [IoCRegistration(typeof(ICustomerViewModel), IoCInstantiationType.InstancePerUse)]
    public class CustomerViewModel : BackendViewModel, ICustomerViewModel
    {
        #region Dialog 102

        /// <summary>
        /// Dialog number passed to every CallBackend call and used as the prefix of the init
        /// string, e.g. "102\t" followed by the alias.
        /// </summary>
        private const int DLG = 102;

        public string DLG_102_EDIT_KND_ALIAS_TEXT
        {
            get => dlg_102_EDIT_KND_ALIAS_TEXT;
            // Every "~" is stripped before the value is stored, so "A~B" becomes "AB"; a null
            // value stays null and is still passed to Set.
            set
            {
                var short_alais = value?.Replace("~", "");
                Set(ref dlg_102_EDIT_KND_ALIAS_TEXT, short_alais);
            }
        }

        /// <summary>
        /// Kept so that OnClosed can unsubscribe the same handler that the static entry points
        /// attached.
        /// </summary>
        private PropertyChangedEventHandler callback;

        #endregion Dialog 102

        /// <summary>
        /// Last backend return code: 1 after a successful init, then replaced by the save or cancel
        /// button result that Save and Cancel inspect.
        /// </summary>
        private int result;
        private string dlg_102_EDIT_KND_ALIAS_TEXT;
        private ICommand newIDCommand;

        public bool InEditMode { get; set; } = false;

        public List<RemitteeAndPayerAccount_> AccountList { get; set; }

        public RemitteeAndPayerAccount_ SelectedAccount { get; set; }

        /// <summary>
        /// Created on first access and always executable; each execution presses control 48 in the
        /// backend.
        /// </summary>
        public ICommand NewIDCommand => newIDCommand ?? (newIDCommand = new DelegateCommand(DoNewID, () => true));

        /// <summary>
        /// A non-empty alias opens an existing customer in edit mode, and an empty or null one
        /// opens a new customer. After ShowDialog returns, the possibly changed alias is written
        /// back through the ref parameter and the last result code is returned. If the dialog
        /// cannot be created, the method returns 0 and leaves alias unchanged.
        /// </summary>
        public static int ShowCustomerDialog(ref string alias, PropertyChangedEventHandler callback)
        {
            try
            {
                var displayName = Captions.Cust_Title;
                var customerViewModel = new CustomerViewModel(displayName);
                if (!String.IsNullOrEmpty(alias))
                {
                    customerViewModel.InEditMode = true;
                    customerViewModel.InitFromModel(DLG + "\t" + alias);
                }
                else
                {
                    customerViewModel.InEditMode = false;
                    customerViewModel.InitFromModel(DLG + "\t");
                }
                // The alias field is set after InitFromModel has run.
                customerViewModel.alias = alias;
                customerViewModel.org_alias = alias;
                customerViewModel.callback = callback;
                // The caller's handler now receives every property change of this view model until
                // OnClosed removes it.
                customerViewModel.PropertyChanged += callback;

                var navigationService = IoC.Get<ProfiCash.Interfaces.Services.Base.INavigationService>();
                navigationService.ShowDialog(displayName, customerViewModel);
                alias = customerViewModel.alias;
                return customerViewModel.result;
            }
            catch (DlgCreateException)
            {
            }

            return 0;
        }

        /// <summary>
        /// Runs the same setup as ShowCustomerDialog but shows nothing. It returns null when dialog
        /// creation throws DlgCreateException.
        /// </summary>
        public static CustomerViewModel ShowCustomerView(string alias, string blz, string konto, string iban, PropertyChangedEventHandler callback)
        {
            try
            {
                var displayName = Captions.Cust_Title;
                var customerViewModel = new CustomerViewModel(displayName);
                if (!String.IsNullOrEmpty(alias))
                {
                    customerViewModel.InEditMode = true;
                    customerViewModel.InitFromModel(DLG + "\t" + alias);
                }
                else
                {
                    customerViewModel.InEditMode = false;
                    customerViewModel.InitFromModel(DLG + "\t");
                }
                customerViewModel.alias = alias;
                customerViewModel.org_alias = alias;
                customerViewModel.callback = callback;
                customerViewModel.PropertyChanged += callback;
                customerViewModel.ShowCommandButtons = false;
                return customerViewModel;
            }
            catch (DlgCreateException)
            {
            }

            return null;
        }

        public string alias = String.Empty;
        private string org_alias = String.Empty;

        /// <summary>
        /// Each member's Id is the control number the backend uses: Id 1 here is pressed by
        /// ExecuteOkCommand, Id 2 (DLG_CANCEL) by ExecuteCancelCommand, and Id 48 by DoNewID.
        /// </summary>
        public CaptionMember DLG_102_PUSHBUTTON_SPEI { get; } = new CaptionMember
        {
            Id = 1,
            Default = "_Speichern"
        };

        public StringMember DLG_102_TEXT_2 { get; } = new StringMember
        {
            Id = 3
        };

        /// <summary>
        /// Alias field with control 4. Any change to it notifies the backend through dlg_char. It
        /// is disabled in edit mode, and its Value is copied into alias on save and cancel.
        /// </summary>
        public StringMember DLG_102_EDIT_KND_ALIAS { get; } = new StringMember
        {
            Id = 4
        };

        public StringMember DLG_102_TEXT_3 { get; } = new StringMember
        {
            Id = 5
        };

        public StringMember DLG_102_EDIT_KND_NAME { get; } = new StringMember
        {
            Id = 6
        };

        public StringMember DLG_102_TEXT_73 { get; } = new StringMember
        {
            Id = 7
        };

        public StringMember DLG_102_EDIT_KND_ZUSATZ { get; } = new StringMember
        {
            Id = 8
        };

        public StringMember DLG_102_TEXT_12 { get; } = new StringMember
        {
            Id = 9
        };

        public StringMember DLG_102_EDIT_KND_ADDR1 { get; } = new StringMember
        {
            Id = 10
        };

        public StringMember DLG_102_EDIT_KND_ADDR2 { get; } = new StringMember
        {
            Id = 11
        };

        public StringMember DLG_102_TEXT_20 { get; } = new StringMember
        {
            Id = 12
        };

        public StringMember DLG_102_EDIT_KND_KNDNR { get; } = new StringMember
        {
            Id = 13
        };

        public CheckbuttonMember DLG_102_CHECKBOX_19 { get; } = new CheckbuttonMember
        {
            Id = 14
        };

        public CheckbuttonMember DLG_102_CHECKBOX_18 { get; } = new CheckbuttonMember
        {
            Id = 15
        };

        public StringMember DLG_102_TEXT_FIBU { get; } = new StringMember
        {
            Id = 16
        };

        public StringMember DLG_102_EDIT_KND_FIBU_KREDITOR { get; } = new StringMember
        {
            Id = 17
        };

        public StringMember DLG_102_TEXT_GRP { get; } = new StringMember
        {
            Id = 18
        };

        public SListMember DLG_102_LISTBUTTON_GRP { get; } = new SListMember
        {
            Id = 19
        };

        public StringMember DLG_102_TEXT_37 { get; } = new StringMember
        {
            Id = 20
        };

        public DecimalMember DLG_102_EDIT_SKONTO_PROZ { get; } = new DecimalMember
        {
            Id = 21
        };

        public StringMember DLG_102_TEXT_81 { get; } = new StringMember
        {
            Id = 22
        };

        public StringMember DLG_102_EDIT_ZAHLUNGSZIEL { get; } = new StringMember()
        {
            Id = 23
        };

        public StringMember DLG_102_TEXT_85 { get; } = new StringMember()
        {
            Id = 24
        };

        public EditSListMember DLG_102_LISTEDIT_REFERENZ { get; } = new EditSListMember
        {
            Id = 25
        };

        public StringMember DLG_102_TEXT_39 { get; } = new StringMember
        {
            Id = 26
        };

        public EditSListMember DLG_102_LISTEDIT_ZWECK { get; } = new EditSListMember
        {
            Id = 27
        };

        public EditSListMember DLG_102_LISTEDIT_ZWECK2 { get; } = new EditSListMember
        {
            Id = 28
        };

        public EditSListMember DLG_102_LISTEDIT_ZWECK3 { get; } = new EditSListMember
        {
            Id = 29
        };

        public EditSListMember DLG_102_LISTEDIT_ZWECK4 { get; } = new EditSListMember
        {
            Id = 30
        };

        public StringMember DLG_102_TEXT_KATEGORIE { get; } = new StringMember
        {
            Id = 31
        };

        /// <summary>
        /// Controls 32 and 33 are the ones whose focus changes FocusEventKATCommand and
        /// FocusEventUKATCommand report to the backend.
        /// </summary>
        public EditSListMember DLG_102_LISTEDIT_KAT { get; } = new EditSListMember
        {
            Id = 32
        };

        public EditSListMember DLG_102_LISTEDIT_UKAT { get; } = new EditSListMember
        {
            Id = 33
        };

        public SListMember DLG_102_LBOX_22 { get; } = new SListMember
        {
            Id = 34
        };

        public CaptionMember DLG_102_PUSHBUTTON_23 { get; } = new CaptionMember
        {
            Id = 35,
            Default = "_Konto anlegen"
        };

        public CaptionMember DLG_102_PUSHBUTTON_24 { get; } = new CaptionMember
        {
            Id = 36,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_25 { get; } = new CaptionMember
        {
            Id = 37,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_TOP { get; } = new CaptionMember
        {
            Id = 38,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_PREV10 { get; } = new CaptionMember
        {
            Id = 39,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_PREV { get; } = new CaptionMember
        {
            Id = 40,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_NEXT { get; } = new CaptionMember
        {
            Id = 41,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_NEXT10 { get; } = new CaptionMember
        {
            Id = 42,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_BOT { get; } = new CaptionMember
        {
            Id = 43,
            Default = string.Empty
        };

        public SListMember DLG_102_PUSHBUTTON_LISTE { get; } = new SListMember
        {
            Id = 44
        };

        public CaptionMember DLG_102_PUSHBUTTON_LOE { get; } = new CaptionMember
        {
            Id = 45,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_CLR { get; } = new CaptionMember
        {
            Id = 46,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_FIND { get; } = new CaptionMember
        {
            Id = 47,
            Default = string.Empty
        };

        public CaptionMember DLG_102_PUSHBUTTON_ID { get; } = new CaptionMember
        {
            Id = 48,
            Default = Captions.RemPay_IDAendern
        };

        public CaptionMember DLG_102_GROUPBOX_26 { get; } = new CaptionMember
        {
            Id = 49,
            Default = string.Empty
        };

        public StringMember DLG_102_TEXT_82 { get; } = new StringMember
        {
            Id = 50
        };

        public CaptionMember DLG_102_GROUPBOX_86 { get; } = new CaptionMember
        {
            Id = 51,
            Default = string.Empty
        };

        public CaptionMember DLG_102_GROUPBOX_89 { get; } = new CaptionMember
        {
            Id = 52,
            Default = string.Empty
        };

        public CaptionMember DLG_CANCEL { get; } = new CaptionMember
        {
            Id = 2,
            Default = Captions.Quit
        };

        /// <summary>
        /// Set to false by ShowCustomerView. Otherwise it stays true.
        /// </summary>
        public bool ShowCommandButtons { get; set; } = true;

        #region constructors

        /// <summary>
        /// Keeps DLG_102_EDIT_KND_ALIAS_TEXT in step with the Value of control 3.
        /// </summary>
        public CustomerViewModel(string displayName) : base(displayName)
        {
            DLG_102_TEXT_2.PropertyChanged += DLG_102_TEXT_2_Changed;
        }

        private void DLG_102_TEXT_2_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes are copied, and they pass through the setter that removes "~".
            if (e.PropertyName == "Value")
                DLG_102_EDIT_KND_ALIAS_TEXT = DLG_102_TEXT_2.Value;
        }
        #endregion

        /// <summary>
        /// Handles backend requests: the subject "open_dlg_144" opens the customer ID dialog with
        /// the given data. Every subject, handled or not, is answered with "0:".
        /// </summary>
        private string CustomCallback(string subject, string data)
        {
            if (subject == "open_dlg_144")
            {
                CustomerIDViewModel.ShowCustomerIDDialog(data);
            }
            return "0:";
        }

        /// <summary>
        /// The custom callback is registered before the backend call that opens the dialog, so that
        /// it is in place for requests raised while opening. Any result other than 1 throws
        /// DlgCreateException carrying that code, which the static entry points catch.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            RegisterCustomCallback(CustomCallback);
            result = CallBackend(DLG, (db, win) => { }, t);
            if (result == 1)
            {
                DLG_102_EDIT_KND_ALIAS.PropertyChanged += DLG_102_EDIT_KND_ALIAS_PropertyChanged;
                // Because the handler is attached one line earlier, setting Enabled here can
                // already reach the backend if the member raises PropertyChanged for it.
                DLG_102_EDIT_KND_ALIAS.Enabled = !InEditMode;
            }
            else
                throw new DlgCreateException(result);
        }

        /// <summary>
        /// Reacts to any property of the alias member, not only Value, by sending dlg_char for
        /// control 4.
        /// </summary>
        private void DLG_102_EDIT_KND_ALIAS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_char(win, 4);
            }, "");
        }

        /// <summary>
        /// Each get builds a new command. The event's NewValue is cast to bool, so gaining focus
        /// sends dlg_focus_on and losing it sends dlg_focus_off for the given control.
        /// </summary>
        public ICommand FocusEventKATCommand => new DelegateCommand<DependencyPropertyChangedEventArgs>(e => DLG_102_FOCUS((bool)e.NewValue, 32));
        public ICommand FocusEventUKATCommand => new DelegateCommand<DependencyPropertyChangedEventArgs>(e => DLG_102_FOCUS((bool)e.NewValue, 33));
        private void DLG_102_FOCUS(bool isFocusOn, int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                // The backend's return code is stored in a local and not used.
                var r = isFocusOn
                    ? db.dlg_focus_on(win, id)
                    : db.dlg_focus_off(win, id);
            }, "");
        }

        private void GetNewId()
        {
        }

        private void DoNewID()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, DLG_102_PUSHBUTTON_ID.Id);
            }, "");
        }

        /// <summary>
        /// Runs the OK path and hands back the alias. A result above 1 counts as saved, e.g. 2
        /// returns true, while 0 or 1 returns false.
        /// </summary>
        public bool Save(ref string alias)
        {
            // main saving procedure is always called using OK (maybe some else e.g. ESC abort this procedure). 
            ExecuteOkCommand();

            alias = this.alias;

            if (result > 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Presses the save button (Id 1). A return above 1 takes the alias from control 4 and runs
        /// the cancel path to close the dialog. result is assigned after that call, so the save
        /// code replaces the one the cancel path stored.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_button(win, DLG_102_PUSHBUTTON_SPEI.Id);
            }, "");

            if (ret > 1)
            {
                alias = DLG_102_EDIT_KND_ALIAS.Value;
                ExecuteCancelCommand();
            }
            result = ret;
        }

        /// <summary>
        /// Presses the cancel button (Id 2) and closes the view only when the backend returns
        /// non-zero. The alias is read from control 4 in every case.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            int rc = 0;
            CallBackend(DLG, (db, win) =>
            {
                rc = db.dlg_button(win, DLG_CANCEL.Id);
                if (rc != 0)
                    Close();
            }, "");
            alias = DLG_102_EDIT_KND_ALIAS.Value;
            result = rc;
        }

        /// <summary>
        /// Returns true for any non-zero cancel code. The ref alias is updated only when the code
        /// is exactly 1.
        /// </summary>
        public bool Cancel(ref string alias)
        {
            ExecuteCancelCommand();
            if (result == 1)
                alias = this.alias;
            return result != 0;
        }

        /// <summary>
        /// Detaches the handler added by the static entry points before base cleanup runs.
        /// </summary>
        public override void OnClosed()
        {
            PropertyChanged -= callback;
            base.OnClosed();
        }
        /// <summary>
        /// dlg_alive returning 0 is read as the dialog still being open.
        /// </summary>
        public bool isAlive()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_alive(win);
            }, "");
            return ret == 0;
        }

        /// <summary>
        /// While the backend dialog is still alive, control 9002 is pressed before base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (isAlive())
            {
                CallBackend(DLG, (db, win) =>
                {
                    db.dlg_button(win, 9002);
                }, "");
            }
            base.Dispose();
        }

        /// <summary>
        /// Looks up the current alias through ICustomerService; no stored customer under that key
        /// means a new customer.
        /// </summary>
        public bool IsNewCustomer()
        {
            var customerService = IoC.Get<ICustomerService>();
            var customer = customerService.GetByPK(DLG_102_EDIT_KND_ALIAS.Value);
            return customer == null;
        }
    }
}
