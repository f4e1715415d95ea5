/*
 * Backs dialog 216. Each form field below is a member with the numeric Id of a backend control.
 * InitFromModel picks the title, list headings, header icon and button visibility from a mode
 * string. It then registers a callback for requests coming back from the backend, and makes the
 * first backend call with that same mode. The commands forward button presses to the backend as
 * dlg_button(win, id), so each command's Id must match the Id of the field it acts for.
 */
#region Using

using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Windows.Input;

#endregion Using

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Resolved through the IoC container by its interface; the callback in InitFromModel resolves
    /// other view models the same way with IoC.Get.
    /// </summary>
    [IoCRegistration(typeof(IDtazvProcessingViewModel), IoCInstantiationType.Normal)]
    public class DtazvProcessingViewModel : BackendViewModel, IDtazvProcessingViewModel
    {
        /// <summary>
        /// Dialog number passed as the first argument of every CallBackend call here; it matches
        /// the DLG_216_ prefix of the form fields.
        /// </summary>
        private const int DLG = 216;
        /// <summary>
        /// Bindable wrapper around one flag. InitFromModel sets it to true for every mode, then to
        /// false for modes "3" and "4".
        /// </summary>
        public class ShowHeaderVorgaben : Base.PropertyChangedBase
        {
            private bool visible;
            public bool Visible
            {
                get { return visible; }
                set {
                    visible = value;
                    // The change notification is raised on every assignment, even when the value
                    // does not change.
                    RaisePropertyChanged(() => Visible);
                }
            }
        }

        /// <summary>
        /// Set to true only by modes "5" and "6" and never set back to false in this class, so a
        /// reused instance keeps it.
        /// </summary>
        public bool ShowAbbrechenButton { get; set; }
        /// <summary>
        /// Assigned only in InitFromModel; it stays null when the mode string matches none of the
        /// cases.
        /// </summary>
        public string HeaderIcon { get; private set; }

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached in its backing field, so the view gets
        /// the same instance every time.
        /// </summary>
        private ICommand createCommand;
        public ICommand CreateCommand
        {
            get
            {
                // The can-execute delegate always returns true, so the command itself never
                // disables the button; DoCreateJobs toggles IsEnabled instead.
                return createCommand ?? (createCommand = new DelegateCommand(DoCreateJobs, () => { return true; }));
            }
        }

        /// <summary>
        /// The radio-button commands pass no can-execute delegate; each one only forwards its
        /// control Id to the backend.
        /// </summary>
        private ICommand button1Command;
        public ICommand RadioButton1Command
        {
            get
            {
                return button1Command ?? (button1Command = new DelegateCommand(() =>
                {
                    DoRadioButton1Command();
                }));
            }
        }

        private ICommand button2Command;
        public ICommand RadioButton2Command
        {
            get
            {
                return button2Command ?? (button2Command = new DelegateCommand(() =>
                {
                    DoRadioButton2Command();
                }));
            }
        }

        private ICommand buttonEUECommand;
        public ICommand RadioButtonEUECommand
        {
            get
            {
                return buttonEUECommand ?? (buttonEUECommand = new DelegateCommand(() =>
                {
                    DoRadioButtonEUECommand();
                }));
            }
        }

        private ICommand button3Command;
        public ICommand RadioButton3Command
        {
            get
            {
                return button3Command ?? (button3Command = new DelegateCommand(() =>
                {
                    DoRadioButton3Command();
                }));
            }
        }

        /// <summary>
        /// Forwards control Id 12 through DoRadioButtonDAECommand.
        /// </summary>
        private ICommand buttonDAECommand;
        public ICommand RadioButtonDAECommand
        {
            get
            {
                return buttonDAECommand ?? (buttonDAECommand = new DelegateCommand(() =>
                {
                    DoRadioButtonDAECommand();
                }));
            }
        }

        /// <summary>
        /// Forwards control Id 31, the Id of DLG_216_PUSHBUTTON_13.
        /// </summary>
        private ICommand showOrdersCommand;
        public ICommand ShowOrdersCommand
        {
            get
            {
                return showOrdersCommand ?? (showOrdersCommand =
                    new DelegateCommand(DoShowOrders, () => { return true; }));
            }
        }

        #endregion Commands

        #region Form Fields
        
        /// <summary>
        /// These Ids are the control numbers the backend uses, and the commands send the same
        /// numbers (1, 7, 9, 11, 12, 13, 31) to dlg_button, so changing an Id here breaks its
        /// command. They are not in declaration order: PUSHBUTTON_13 is 31 while MELDUNG and COUNT
        /// are 29 and 30.
        /// </summary>
        public CaptionMember DLG_216_PUSHBUTTON_START { get; } = new CaptionMember() {
                    Id = 1,
                    Default = Captions.DtazvProcessing_BTN_CREATE
                };

        public CaptionMember DLG_216_TEXT_2 { get; } = new CaptionMember() {
                    Id = 3,
                    Default = Captions.DtazvProcessing_HEADER_INFO
                };

        /// <summary>
        /// Multi-select account list whose Headings are set per mode in InitFromModel.
        /// </summary>
        public SListTableMember DLG_216_LBOX_KTO { get; } = new SListTableMember() {
                    Id = 4,
                    MultiSelect = true
                };
        
        public CaptionMember DLG_216_GROUPBOX_10 { get; } = new CaptionMember() {
                    Id = 5,
                    Default = ""
                };
               
        public StringMember DLG_216_TEXT_32 { get; } = new StringMember() {
                    Id = 6
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_1 { get; } = new CheckbuttonMember() {
                    Id = 7,
                    Default = Captions.DtazvProcessing_CHECKS_ONLY
                };

        public StringMember DLG_216_TEXT_26 { get; } = new StringMember() {
                    Id = 8
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_2 { get; } = new CheckbuttonMember() {
                    Id = 9,
                    Default = Captions.DtazvProcessing_TRANSFERS_ONLY
                };

        public StringMember DLG_216_TEXT_27 { get; } = new StringMember() {
                    Id = 10
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_EUE { get; } = new CheckbuttonMember() {
                    Id = 11,
                    Default = Captions.DtazvProcessing_DAILY_TRANSFER
                };

        public StringMember DLG_216_TEXT_29 { get; } = new StringMember() {
                    Id = 12
                };

        /// <summary>
        /// Starts checked, so the all-orders option is selected by default.
        /// </summary>
        public CheckbuttonMember DLG_216_RADIOBUTTON_3 { get; } = new CheckbuttonMember() {
                    Id = 13,
                    Checked = true,
                    Default = Captions.DtazvProcessing_ALL_ORDERS
                };

        public CheckbuttonMember DLG_216_CHECKBOX_EINZELAUFTRAG { get; } = new CheckbuttonMember() {
                    Id = 14,
                    Default = Captions.DtazvProcessing_SENDING_SINGLE_ORDERS
                };

        public StringMember DLG_216_TEXT_30 { get; } = new StringMember() {
                    Id = 15
                };

        public CaptionMember DLG_216_TEXT_6 { get; } = new CaptionMember() {
                    Id = 16,
                    Default = Captions.DtazvProcessing_DUE_DATE
                };

        public DateMember DLG_216_EDIT_DATUM { get; } = new DateMember() {
                    Id = 17
                };

        public CaptionMember DLG_216_PUSHBUTTON_DATUM_BIS { get; } = new CaptionMember() {
                    Id = 18,
                    Default = ""
                };

        public CaptionMember DLG_216_TEXT_197 { get; } = new CaptionMember() {
                    Id = 19,
                    Default = Captions.DtazvProcessing_PROCESSING_DATE
                };

        public DateMember DLG_216_EDIT_AUSDATUM { get; } = new DateMember() {
                    Id = 20
                };

        public CaptionMember DLG_216_PUSHBUTTON_DATUM_AUSFUEHREN { get; } = new CaptionMember() {
                    Id = 21,
                    Default = ""
                };

        public CaptionMember DLG_216_GROUPBOX_19 { get; } = new CaptionMember() {
                    Id = 22,
                    Default = ""
                };

        /// <summary>
        /// Starts checked, making the running-number option the default among the options that
        /// follow.
        /// </summary>
        public CheckbuttonMember DLG_216_RADIOBUTTON_LFDNR { get; } = new CheckbuttonMember() {
                    Id = 23,
                    Checked = true,
                    Default = Captions.DtazvProcessing_LFD_NR
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_ABS { get; } = new CheckbuttonMember() {
                    Id = 24,
                    Default = Captions.DtazvProcessing_CURRENCY_SIGN
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_EMP { get; } = new CheckbuttonMember() {
                    Id = 25,
                    Default = Captions.DtazvProcessing_RECEIVER
                };

        public CheckbuttonMember DLG_216_RADIOBUTTON_FAELLIG { get; } = new CheckbuttonMember() {
                    Id = 26,
                    Default = Captions.DtazvProcessing_BY_DUE_DATE
                };

        /// <summary>
        /// Read by the open_dlg_249 callback to choose between the two dispatcher dialog titles.
        /// </summary>
        public CheckbuttonMember DLG_216_CHECKBOX_MANUELL { get; } = new CheckbuttonMember() {
                    Id = 27,
                    Default = Captions.DtazvProcessing_ORDER_PREVIEW
                };

        public CheckbuttonMember DLG_216_CHECKBOX_MIT_LISTE { get; } = new CheckbuttonMember() {
                    Id = 28,
                    Default = Captions.DtazvProcessing_PRINT_LIST
                };
        
        public CaptionMember DLG_216_PUSHBUTTON_13 { get; } = new CaptionMember() {
                    Id = 31,
                    Default = ""
                };

        /// <summary>
        /// Unlike the other fields, the message and count fields set DeferredPropertyChangeEvents
        /// to false.
        /// </summary>
        public StringMember DLG_216_MELDUNG { get; } = new StringMember() {
                    Id = 29,
                    DeferredPropertyChangeEvents = false
                };

        public StringMember DLG_216_COUNT { get; } = new StringMember() {
                    Id = 30,
                    DeferredPropertyChangeEvents = false
                };
        #endregion Form Fields

        /// <summary>
        /// The instance is fixed for the lifetime of the view model; only its Visible flag changes.
        /// </summary>
        public ShowHeaderVorgaben HeaderVorgaben { get; } = new ShowHeaderVorgaben();
        /// <summary>
        /// The base constructor receives a caption resource.
        /// </summary>
        public DtazvProcessingViewModel() : base(Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions)
        {
        }

        /// <summary>
        /// t selects the mode, "0" to "6". The default "" matches no case, so the title, headings
        /// and icon are left as they were, yet the same string is still handed to the backend
        /// below.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            // Calls the base method with its default argument, not with t.
            base.InitFromModel();
            // Reset to visible before the switch so that only modes "3" and "4" hide the header.
            HeaderVorgaben.Visible = true;
            switch (t)
            {
                case "0":
                    DisplayName = Captions.DtazvProcessing_TITLE_0;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML;
                    HeaderIcon = "32px/proforma-time_currency-dollar-usa";
                    break;
                case "1":
                    DisplayName = Captions.DtazvProcessing_TITLE_1;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML;
                    // Only mode "1" writes the start button's Value, and it uses the same caption
                    // as that field's Default.
                    DLG_216_PUSHBUTTON_START.Value = Captions.DtazvProcessing_BTN_CREATE;
                    HeaderIcon = "32px/document-color-blue-new_dtazv";
                    break;
                case "2":
                    DisplayName = Captions.DtazvProcessing_TITLE_2;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_216_LBOX_KTO_HEADINGS;
                    HeaderIcon = "32px/document-color-blue-refresh_dtazv";
                    break;
                case "3":
                    DisplayName = Captions.DtazvProcessing_TITLE_3;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_216_LBOX_KTO_HEADINGS;
                    HeaderVorgaben.Visible = false;
                    HeaderIcon = "32px/document-color-blue-cancel-2_dtazv";
                    break;
                case "4":
                    DisplayName = Captions.DtazvProcessing_TITLE_4;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_216_LBOX_KTO_HEADINGS;
                    HeaderVorgaben.Visible = false;
                    HeaderIcon = "32px/document-color-blue-trash_dtazv";
                    break;
                case "5":
                    DisplayName = Captions.DtazvProcessing_TITLE_5;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowAbbrechenButton = true;
                    break;
                case "6":
                    DisplayName = Captions.DtazvProcessing_TITLE_6;
                    DLG_216_LBOX_KTO.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowAbbrechenButton = true;
                    break;
            }

            // Registered before the first CallBackend below, so it is in place when the backend
            // calls back. Commands other than the two named ones are ignored, and the result is
            // "0:" in every case.
            RegisterCustomCallback((command, parameter) =>
            {
                switch (command)
                {
                    case "open_dlg_249":
                        // A dispatcher view model is resolved from the container and initialised
                        // with the callback parameter before it is shown.
                        var jobDispatcherViewModel = IoC.Get<IDtazvProcessingDispatcherViewModel>();
                        jobDispatcherViewModel.InitFromModel(parameter);
                        var title = DLG_216_CHECKBOX_MANUELL.Checked ? Captions.JobCreationPaymentDispatcher_TITLE_1
                                                                     : Captions.JobCreationPaymentDispatcher_TITLE_2;
                        // Because of the null-conditional call, the dialog is simply not shown
                        // when no main window view model is resolved.
                        IoC.Get<IMainWindowViewModel>()?.ShowDialog(title, jobDispatcherViewModel);
                        break;
                    case "afterdestroy":
                        // Selects the job execution view model, or adds it if none exists, and its
                        // initializer passes the callback parameter to InitFromModel.
                        IoC.Get<IMainWindowViewModel>()?.SelectAndAddViewModelIfNotExists<IJobExecutionViewModel>(vm =>
                        {
                            vm.InitFromModel(parameter);
                        });
                        break;
                }
                // string.Concat with a single argument returns that string, here "0:".
                return string.Concat("0:");
            });

            // The first backend call for this dialog, with an empty action, passes the mode string
            // t so the backend can fill the fields.
            CallBackend(DLG, (db, win) =>
                    {
                    }, t, false);

            // Removes every underscore from the header text after the backend call; for example
            // "_Info" becomes "Info".
            DLG_216_TEXT_2.Value = DLG_216_TEXT_2.Value.Replace("_", "");
        }

        /// <summary>
        /// Entering Dialog mode caps the size at 1200 by 900 before the base setter runs. Other
        /// modes leave any earlier caps in place.
        /// </summary>
        public override ViewMode ViewMode {
            get { return base.ViewMode; }
            set 
            {
                if (value == ViewMode.Dialog) {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }
                base.ViewMode = value;
            }
        }

        /// <summary>
        /// Closes the view without sending anything to the backend.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// Disables the view while the backend handles the start button (control 1), then enables
        /// it again when CallBackend returns.
        /// </summary>
        private void DoCreateJobs()
        {
            IsEnabled = false;

            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 1);
            }, "", false);

            IsEnabled = true;
        }

        /// <summary>
        /// Forwards control 31, the show-orders button, to the backend with no mode string.
        /// </summary>
        private void DoShowOrders()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 31);
            }, "", false);
        }

        /// <summary>
        /// Forwards control 7, DLG_216_RADIOBUTTON_1, so the backend can react to the checks-only
        /// selection.
        /// </summary>
        private void DoRadioButton1Command()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 7);
            }, "", false);
        }

        /// <summary>
        /// Forwards control 9, DLG_216_RADIOBUTTON_2, for the transfers-only selection.
        /// </summary>
        private void DoRadioButton2Command()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 9);
            }, "", false);
        }

        /// <summary>
        /// Forwards control 11, DLG_216_RADIOBUTTON_EUE, for the daily-transfer selection.
        /// </summary>
        private void DoRadioButtonEUECommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 11);
            }, "", false);
        }

        /// <summary>
        /// Forwards control 13, DLG_216_RADIOBUTTON_3, for the all-orders selection.
        /// </summary>
        private void DoRadioButton3Command()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 13);
            }, "", false);
        }

        /// <summary>
        /// Forwards control 12; in this class that Id belongs to the DLG_216_TEXT_29 field.
        /// </summary>
        private void DoRadioButtonDAECommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 12);
            }, "", false);
        }
    }
}
