/*
 * Drives payment-job creation for the native backend dialog 116, using stored orders or, in some
 * modes, an external SEPA file. InitFromModel takes a mode string that selects title, list
 * headings and icon, wires change handlers and opens the backend dialog with that mode. It then
 * derives the booking-mode checkboxes and the VOP checkbox from the selected list row, the INI
 * file and the mode. Later user actions are forwarded to the backend as dlg_button or dlg_char
 * calls carrying member Ids, while selection and checkbox changes recompute the booking and VOP
 * state. The backend answers through CustomCallback, which opens a dispatcher dialog, switches to
 * the job execution view or reports completion.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// A new instance is created for each resolution, so every dialog gets its own handlers, mode
    /// and gvType.
    /// </summary>
    [IoCRegistration(typeof(IJobCreationPaymentViewModel), IoCInstantiationType.InstancePerDependency)]
    public class JobCreationPaymentViewModel : BackendViewModel, IJobCreationPaymentViewModel
    {
        /// <summary>
        /// Backend dialog number used for every CallBackend call; prefixed with "D" it also gives
        /// the INI group name, so "D" + 116 reads and writes under "D116".
        /// </summary>
        private const int DLG = 116;
        /// <summary>
        /// Mode string passed to InitFromModel. It selects the title, the INI keys for the booking
        /// defaults and the VOP rules. Values "1" to "4" turn the VOP checkbox off entirely, and
        /// "1160" and "1301" take VOP from the loaded file.
        /// </summary>
        private string DialogMode { get; set; }
        public bool ShowCancelButton { get; set; }
        public string HeaderIcon { get; private set; }
        /// <summary>
        /// Set from whichever radio button is checked (1, 2, 0, 4 or 5) and copied into VOPParams;
        /// setGvType and the radio commands must keep the same mapping.
        /// </summary>
        private int gvType;

        /// <summary>
        /// Observable flag bound to the header area; InitFromModel turns it off for modes "3" and
        /// "4" only.
        /// </summary>
        public class ShowHeaderVorgaben : ProfiCash.ViewModels.Base.PropertyChangedBase
        {
            private bool visible;

            public bool Visible
            {
                get { return visible; }
                set
                {
                    visible = value;
                    RaisePropertyChanged(() => Visible);
                }
            }
        }

        #region DialogMembers

        /// <summary>
        /// Each member's Id identifies its control to the backend: the command methods pass these
        /// Ids to dlg_button and dlg_char, and the checkbox handler tells Id 13 and Id 50 apart.
        /// The Ids must therefore match the backend dialog definition.
        /// </summary>
        public CaptionMember DLG_116_PUSHBUTTON_START { get; } = new CaptionMember
        {
            Id = 1,
            Default = ""
        };

        // Visible: False
        public CaptionMember DLG_116_PUSHBUTTON_DTADATEI { get; } = new CaptionMember
        {
            Id = 3,
            Visible = false,
            Default = Captions.JobCreationPayment_DTAZV_DATEI
        };

        // Visible: False
        public StringMember DLG_116_EDIT_DTADATEI { get; } = new StringMember
        {
            Id = 4,
            Visible = false,
        };

        public CaptionMember DLG_116_TEXT_LB { get; } = new CaptionMember
        {
            Id = 5,
            Default = Captions.JobCreationFetch_HEADER_INFO
        };

        /// <summary>
        /// Multi-select list of account rows. Each row's Text is tab-separated: a first part of
        /// "99999999" marks the dummy row, and the third part is the alias looked up by
        /// GetSelectedAccount and getVopBasedOnOrders.
        /// </summary>
        public SListTableMember DLG_116_LBOX { get; } = new SListTableMember
        {
            Id = 6,
            MultiSelect = true
        };

        public CaptionMember DLG_116_GROUPBOX_9 { get; } = new CaptionMember
        {
            Id = 7,
            Default = ""
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_1 { get; } = new CheckbuttonMember
        {
            Id = 8,
            Default = Captions.JobCreationPayment_UEBERWEISUNG
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_2 { get; } = new CheckbuttonMember
        {
            Id = 9,
            Default = Captions.JobCreationPayment_LASTSCHRIFT
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_3 { get; } = new CheckbuttonMember
        {
            Id = 10,
            Default = Captions.JobCreationPayment_ÜBERWEISUNG_LASTSCHRIFT
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_TUE { get; } = new CheckbuttonMember
        {
            Id = 11,
            Default = Captions.JobCreationPayment_TERMIN_UEBERWEISUNG
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_DAE { get; } = new CheckbuttonMember
        {
            Id = 12,
            Default = Captions.JobCreationPayment_DAUERAUFTRAEGE
        };

        /// <summary>
        /// Id 13 is checked for in CHECKBOX_EINZELAUFTR_BATCHBOOKING_Changed; checking this box
        /// clears and disables the batch-booking box.
        /// </summary>
        public CheckbuttonMember DLG_116_CHECKBOX_EINZELAUFTR { get; } = new CheckbuttonMember
        {
            Id = 13,
            Default = Captions.JobCreationPayment_EINZELAUFTRAEGE
        };

        /// <summary>
        /// Id 50 is checked for in the same handler; checking it clears and disables the
        /// single-order box.
        /// </summary>
        public CheckbuttonMember DLG_116_CHECKBOX_BATCHBOOKING { get; } = new CheckbuttonMember
        {
            Id = 50,
            Default = Captions.JobCreationPayment_BATCHBOOKING
        };

        public CheckbuttonMember DLG_116_CHECKBOX_AusnVerarb { get; } = new CheckbuttonMember
        {
            Id = 49,
            Default = Captions.JobCreationPayment_AUSNVERARB
        };

        public CheckbuttonMember DLG_116_CHECKBOX_EINZEL_PAYINF { get; } = new CheckbuttonMember
        {
            Id = 14,
            Default = Captions.JobCreationPayment_NICHT_JOB_ZUSAMMENFASSEN
        };

        public CaptionMember DLG_116_TEXT_DATUM { get; } = new CaptionMember
        {
            Id = 15,
            Default = Captions.JobCreationPayment_VERSANDDATUM
        };

        public DateMember DLG_116_EDIT_DATUM { get; } = new DateMember
        {
            Id = 16,
        };

        public CaptionMember DLG_116_PUSHBUTTON_DATUM { get; } = new CaptionMember
        {
            Id = 17,
            Default = ""
        };

        public CaptionMember DLG_116_TEXT_AUSF_DATUM1 { get; } = new CaptionMember
        {
            Id = 18,
            Default = Captions.JobCreationPayment_AUSFUEHRUNGSDATUM
        };

        public DateMember DLG_116_EDIT_AUSF_DATUM { get; } = new DateMember
        {
            Id = 19,
        };

        public CaptionMember DLG_116_PUSHBUTTON_DATUM_AUSF { get; } = new CaptionMember
        {
            Id = 20,
            Default = ""
        };

        // Visible: False
        public CheckbuttonMember DLG_116_CHECKBOX_CHG_AUSDATUM { get; } = new CheckbuttonMember
        {
            Id = 21,
            Visible = false,
            Default = Captions.JobCreationPayment_AENDERN
        };

        public CaptionMember DLG_116_GROUPBOX_17 { get; } = new CaptionMember
        {
            Id = 22,
            Default = ""
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_LFDNR { get; } = new CheckbuttonMember
        {
            Id = 23,
            Default = Captions.JobCreationPayment_NUMMER
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_AALIAS { get; } = new CheckbuttonMember
        {
            Id = 24,
            Default = Captions.JobCreationPayment_KONTO_KUERZEL
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_IDKND { get; } = new CheckbuttonMember
        {
            Id = 25,
            Default = Captions.JobCreationPayment_ID_ZAHLUNG
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_BLZKTO_KND { get; } = new CheckbuttonMember
        {
            Id = 26,
            Default = Captions.JobCreationPayment_BLZ_KONTONR
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_BETRAG { get; } = new CheckbuttonMember
        {
            Id = 27,
            Default = Captions.JobCreationPayment_NETTOBETRAG
        };

        public CheckbuttonMember DLG_116_RADIOBUTTON_FAELLIG { get; } = new CheckbuttonMember
        {
            Id = 28,
            Default = Captions.JobCreationPayment_FAELLIGKEIT
        };

        public CheckbuttonMember DLG_116_CHECKBOX_GRUPPE { get; } = new CheckbuttonMember
        {
            Id = 29,
        };

        /// <summary>
        /// Hidden at start in InitFromModel; its Enabled, Visible and Checked state is always
        /// assigned by SetupVopCheckbox, and CustomCallback passes a snapshot of it to the
        /// dispatcher.
        /// </summary>
        public CheckbuttonMember DLG_116_CHECKBOX_VOP { get; } = new CheckbuttonMember
        {
            Id = 51,
        };

        public CaptionMember DLG_116_TEXT_VONGRP { get; } = new CaptionMember
        {
            Id = 30,
            Default = Captions.JobCreationPayment_AUFTRAGSGRUPPE_VON
        };

        public StringMember DLG_116_EDIT_VONGRP { get; } = new StringMember
        {
            Id = 31
        };

        public StringMember DLG_116_TEXT_BISGRP { get; } = new StringMember
        {
            Id = 32
        };

        public StringMember DLG_116_EDIT_BISGRP { get; } = new StringMember
        {
            Id = 33
        };

        public CheckbuttonMember DLG_116_CHECKBOX_MANUELL { get; } = new CheckbuttonMember
        {
            Id = 34,
            Default = Captions.JobCreationPayment_MANUELL_VERTEILEN
        };

        public CheckbuttonMember DLG_116_CHECKBOX_MIT_LISTE { get; } = new CheckbuttonMember
        {
            Id = 35,
            Default = Captions.JobCreationPayment_LISTE_DRUCKEN
        };

        public CaptionMember DLG_116_PUSHBUTTON_ANZEIGE { get; } = new CaptionMember
        {
            Id = 36,
            Visible = false,
            Default = ""
        };

        public StringMember DLG_116_TEXT_ANZUEB { get; } = new StringMember
        {
            Id = 37,
            DeferredPropertyChangeEvents = false
        };

        /// <summary>
        /// Its PropertyChanged event is subscribed by aktuelleJobsInformationen, which pops up the
        /// text as a message box when it mentions "Job".
        /// </summary>
        public StringMember DLG_116_TEXT_ANZLAST { get; } = new StringMember
        {
            Id = 39,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_TEXT_SUM_UEB { get; } = new StringMember
        {
            Id = 43,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_TEXT_SUM_LAST { get; } = new StringMember
        {
            Id = 45,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_TEXT_EUR { get; } = new StringMember
        {
            Id = 47,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_TEXT_EUR2 { get; } = new StringMember
        {
            Id = 48,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_ANZUEB { get; } = new StringMember
        {
            Id = 38,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_ANZLAST { get; } = new StringMember
        {
            Id = 40,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_MELDUNG { get; } = new StringMember
        {
            Id = 41,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_COUNT { get; } = new StringMember
        {
            Id = 42,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_SUM_UEB { get; } = new StringMember
        {
            Id = 44,
            DeferredPropertyChangeEvents = false
        };

        public StringMember DLG_116_SUM_LAST { get; } = new StringMember
        {
            Id = 46,
            DeferredPropertyChangeEvents = false
        };

        /// <summary>
        /// Turned off by InitFromModel for modes "3" and "4"; every other mode leaves it visible.
        /// </summary>
        public ShowHeaderVorgaben HeaderVorgaben { get; } = new ShowHeaderVorgaben();

        #endregion DialogMembers

        #region CommandProperties

        private System.Windows.Input.ICommand showOrdersCommand;
        /// <summary>
        /// Commands are created on first access and cached in the backing field; CanExecute always
        /// returns true.
        /// </summary>
        public System.Windows.Input.ICommand ShowOrdersCommand => showOrdersCommand ?? (showOrdersCommand = new DelegateCommand(DoShowOrders, () => true));

        private System.Windows.Input.ICommand createJobsCommand;
        public System.Windows.Input.ICommand CreateJobsCommand => createJobsCommand ?? (createJobsCommand = new DelegateCommand(DoCreateJobs, () => true));

        private System.Windows.Input.ICommand openFileCommand;
        /// <summary>
        /// Lets the user pick a SEPA XML file; the chosen path goes into DLG_116_EDIT_DTADATEI and
        /// is parsed at once.
        /// </summary>
        public System.Windows.Input.ICommand OpenFileCommand => openFileCommand ?? (openFileCommand = new DelegateCommand(ShowFileDialog));

        private System.Windows.Input.ICommand button1Command;

        public System.Windows.Input.ICommand RadioButton1Command
        {
            get
            {
                // The click goes to the backend first, as button Id 8. gvType must then be set
                // before SetupVopCheckbox, because that method copies gvType into VOPParams.
                return button1Command ?? (button1Command = new DelegateCommand(() =>
                {
                    DoRadioButton1Command();
                    gvType = 1;
                    SetupVopCheckbox();
                }));
            }
        }

        private System.Windows.Input.ICommand button2Command;

        public System.Windows.Input.ICommand RadioButton2Command
        {
            get
            {
                return button2Command ?? (button2Command = new DelegateCommand(() =>
                {
                    DoRadioButton2Command();
                    gvType = 2;
                    SetupVopCheckbox();
                }));
            }
        }

        private System.Windows.Input.ICommand button3Command;

        public System.Windows.Input.ICommand RadioButton3Command
        {
            get
            {
                return button3Command ?? (button3Command = new DelegateCommand(() =>
                {
                    DoRadioButton3Command();
                    // The third radio button maps to 0, not 3; setGvType uses the same mapping.
                    gvType = 0;
                    SetupVopCheckbox();
                }));
            }
        }

        private System.Windows.Input.ICommand buttonTUECommand;

        public System.Windows.Input.ICommand RadioButtonTUECommand
        {
            get
            {
                return buttonTUECommand ?? (buttonTUECommand = new DelegateCommand(() =>
                {
                    DoRadioButtonTUECommand();
                    gvType = 4;
                    SetupVopCheckbox();
                }));
            }
        }

        private System.Windows.Input.ICommand buttonDAECommand;

        public System.Windows.Input.ICommand RadioButtonDAECommand
        {
            get
            {
                return buttonDAECommand ?? (buttonDAECommand = new DelegateCommand(() =>
                {
                    DoRadioButtonDAECommand();
                    gvType = 5;
                    SetupVopCheckbox();
                }));
            }
        }

        private System.Windows.Input.ICommand checkButtonChangeDateCommand;

        public System.Windows.Input.ICommand CheckButtonChangeDateCommand
        {
            get
            {
                return checkButtonChangeDateCommand ?? (checkButtonChangeDateCommand = new DelegateCommand(() => { DoCheckButtonChangeDateCommand(); }));
            }
        }

        private System.Windows.Input.ICommand checkButtonGroupCommand;

        public System.Windows.Input.ICommand CheckButtonGroupCommand
        {
            get
            {
                return checkButtonGroupCommand ?? (checkButtonGroupCommand = new DelegateCommand(() => { DoCheckButtonGroupCommand(); }));
            }
        }

        private System.Windows.Input.ICommand selectedEndOrderPeriod;

        public System.Windows.Input.ICommand SelectedEndOrderPeriod
        {
            get
            {
                // Only recomputes the VOP checkbox; getVopBasedOnOrders reads DLG_116_EDIT_DATUM
                // as its start date, so a changed period end can change the result.
                return selectedEndOrderPeriod ?? (selectedEndOrderPeriod = new DelegateCommand(() => { SetupVopCheckbox(); }));
            }
        }

        #endregion CommandProperties

        /// <summary>
        /// Built by SetIniFilePath in InitFromModel; every INI read and write below depends on it,
        /// so they must not run before InitFromModel.
        /// </summary>
        private string IniFilePath { get; set; }

        private ProfiCash.Interfaces.Services.IApplicantAccountService applicantAccountService;

        private ProfiCash.Interfaces.Helper.IVOPHelper vopHelper;

        /// <summary>
        /// The base caption is only a starting display name; InitFromModel replaces DisplayName for
        /// every known mode.
        /// </summary>
        public JobCreationPaymentViewModel(ProfiCash.Interfaces.Services.IApplicantAccountService applicantAccountService, ProfiCash.Interfaces.Helper.IVOPHelper vopHelper) : base(ProfiCash.Common.Resources.Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions)
        {
            this.applicantAccountService = applicantAccountService;
            this.vopHelper = vopHelper;
        }

        /// <summary>
        /// The order of steps matters. The INI path is set before any INI read, and the custom
        /// callback is registered before the backend dialog is opened. The date and ANZLAST
        /// handlers are attached after the opening CallBackend, so values the backend writes while
        /// opening are not echoed back through dlg_char. Finally gvType, booking mode and VOP are
        /// derived from the state the backend has loaded.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            SetIniFilePath();

            HeaderVorgaben.Visible = true;
            DialogMode = t;
            DLG_116_CHECKBOX_VOP.Visible = false;
            // Modes "11", "12", "1160", "1135" and "1301" show the cancel button, and "1" to "4"
            // do not. An unknown mode keeps the constructor's title and leaves the headings and
            // icon unset.
            switch (t)
            {
                case "11":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_HBCI;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_HBCI;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
                case "12":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_EBICS;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_EBICS;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;

                case "1160":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_HBCI_EXT_SEPA;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_HBCI;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
                case "1135":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_DTAZV_EXT;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
                case "1301":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_EBICS;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
                case "1":
                    DisplayName = Captions.JobCreationPayment_TITLE_SEPA_XML_DATEI_ERSTELLEN;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML;
                    HeaderIcon = "32px/document-color-green-new_sepa";
                    break;
                case "2":
                    DisplayName = Captions.JobCreationPayment_TITLE_SEPA_XML_DATEI_WIEDERHOLEN;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML_WEITERE;
                    HeaderIcon = "32px/document-color-green-refresh_sepa";
                    break;
                case "3":
                    DisplayName = Captions.JobCreationPayment_TITLE_SEPA_XML_DATEI_STORNIEREN;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML_WEITERE;
                    HeaderVorgaben.Visible = false;
                    HeaderIcon = "32px/document-color-green-cancel-2_sepa";
                    break;
                case "4":
                    DisplayName = Captions.JobCreationPayment_TITLE_SEPA_XML_DATEI_LOESCHEN;
                    DLG_116_LBOX.Headings = Captions.DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML_WEITERE;
                    HeaderVorgaben.Visible = false;
                    HeaderIcon = "32px/document-color-green-trash_sepa";
                    break;
            }
            DLG_116_CHECKBOX_EINZELAUFTR.Enabled = true;
            DLG_116_CHECKBOX_BATCHBOOKING.Enabled = true;
            DLG_116_CHECKBOX_EINZELAUFTR.PropertyChanged += CHECKBOX_EINZELAUFTR_BATCHBOOKING_Changed;
            DLG_116_CHECKBOX_BATCHBOOKING.PropertyChanged += CHECKBOX_EINZELAUFTR_BATCHBOOKING_Changed;
            // Any change to the list selection recomputes both the VOP and the booking-mode
            // checkboxes.
            DLG_116_LBOX.SelectedValues.CollectionChanged += SelectedValues_CollectionChanged;
            this.RegisterCustomCallback(this.CustomCallback);
            // The action itself is empty; this call exists to hand the mode string t to the
            // backend for dialog 116. Every later CallBackend passes an empty parameter.
            this.CallBackend(DLG, (db, win) =>
            {
            }, t);
            // Unnötige Unterstriche entfernen:
            DLG_116_TEXT_LB.Value = DLG_116_TEXT_LB.Value.Replace("_", "");

            // Any property change on either date member is forwarded to the backend as a dlg_char
            // with that member's Id.
            DLG_116_EDIT_AUSF_DATUM.PropertyChanged += DLG_116_EDIT_AUSF_DATUM_Changed;
            DLG_116_EDIT_DATUM.PropertyChanged += DLG_116_EDIT_DATUM_Changed;

            DLG_116_TEXT_ANZLAST.PropertyChanged += aktuelleJobsInformationen;
            // setGvType reads the radio state the backend has just set. SetBookingMode runs before
            // SetupVopCheckbox because the VOP parameters read the single-order checkbox it
            // assigns.
            setGvType();
            SetBookingMode();
            SetupVopCheckbox();

            // For modes "1160" and "1301", a file name already held in the edit field is parsed so
            // the VOP state can depend on its contents.
            showPainInformation(DLG_116_EDIT_DTADATEI.Value);
            IsEnabledJobView = true;
        }

        /// <summary>
        /// Returns the number of selected rows, the account resolved from the row's alias and
        /// whether the dummy row is selected. A row resolves only when exactly one row is selected.
        /// For example, "12345678\tX\tABC" splits into three parts and looks up alias "ABC". With
        /// no selection, or with several, the result is (count, null, false), and a null
        /// SelectedValues counts as 0.
        /// </summary>
        private (int, IApplicantAccount, bool) GetSelectedAccount()
        {
            int anzSelectedKontos = DLG_116_LBOX.SelectedValues?.Count ?? 0;
            if (anzSelectedKontos == 1)
            {
                string[] kontoStrTeile = DLG_116_LBOX.SelectedValues[0].Text.Split(new char[] { '\t' });

                // A row with fewer than two parts is treated like the dummy row "99999999": no
                // account, isDummy true.
                if (kontoStrTeile.Length < 2 || kontoStrTeile[0].Equals("99999999"))
                {
                    return (anzSelectedKontos, null, true);
                }

                // The alias is the third tab-separated part. A row with exactly two parts has no
                // alias and resolves to no account.
                if (kontoStrTeile.Length < 3)
                {
                    return (anzSelectedKontos, null, false);
                }

                string kuerzel = kontoStrTeile[2];

                IApplicantAccount account = applicantAccountService.GetByAlias(kuerzel);

                return (anzSelectedKontos, account, false);
            }

            return (anzSelectedKontos, null, false);
        }

        /// <summary>
        /// Returns two default flags for the single-order checkbox, read from the company INI with
        /// "D116" and a key name chosen by mode. For example, mode "1135" reads "einzelauftrag" and
        /// "einzelauftrag_extern". Only the exact value "1" gives true. Modes "1" to "4" and
        /// unknown modes read nothing and return (false, false).
        /// </summary>
        private (bool, bool) GetBookingSettingsForCompany()
        {
            //default values from .ini, from company
            var ini = new FileInfo(IniFilePath);
            var iniReader = new IniFileHelper(ini.FullName);

            string sectionHbciDta = "";
            string sectionEbics = "";
            switch (DialogMode)
            {
                case "11":
                case "1160":
                case "1135":
                    sectionHbciDta = "einzelauftrag";
                    sectionEbics = "einzelauftrag_extern";
                    break;

                case "12":
                case "1301":
                    sectionHbciDta = "einzelauftrag_ebics";
                    sectionEbics = "einzelauftrag_extern_ebics";
                    break;
            }

            bool defaultFlagHbciDta = false;
            bool defaultFlagEbics = false;
            if (!String.IsNullOrEmpty(sectionHbciDta))
            {
                defaultFlagHbciDta = "1".Equals(iniReader.IniReadValue("D" + DLG, sectionHbciDta));
            }
            if (!String.IsNullOrEmpty(sectionEbics))
            {
                defaultFlagEbics = "1".Equals(iniReader.IniReadValue("D" + DLG, sectionEbics));
            }

            return (defaultFlagHbciDta, defaultFlagEbics);
        }

        /// <summary>
        /// Returns null when there is no account; otherwise asks the VOP parameter service whether
        /// opting out is possible for that alias, account number, BLZ and gvType.
        /// </summary>
        private bool? GetVopSettingsForAccount(IApplicantAccount acc, int gvType)
        {
            bool? vopOptOut = null;
            if (acc != null)
            {
                vopOptOut = IoC.Get<IVopParameterService>().CanVopOptOut(acc.Alias, acc.KtoNr, acc.BLZ, gvType);
            }

            return vopOptOut;
        }

        /// <summary>
        /// The path is the configured "daten" directory, a backslash, the company number padded to
        /// four digits and "_EIN.ini". A directory "base" and company 42 give "base\0042_EIN.ini".
        /// This throws if there is no current user or company.
        /// </summary>
        private void SetIniFilePath()
        {
            var currentUserService = IoC.Get<IUserService>();
            var currentUser = currentUserService.GetCurrentUser();
            var company = currentUser.Company;

            var configService = new ConfigurationService();
            var datenPath = configService.GetValue<string>("daten", "INI");
            IniFilePath = datenPath + "\\" + company.Nr.ToString("D4") + "_EIN.ini";
        }

        /// <summary>
        /// Reads the "extern_vop_hbci" key under "D116"; only "1" yields true.
        /// </summary>
        private bool GetVoPSettingFromIniFile()
        {
            //default values from .ini, from company
            var ini = new FileInfo(IniFilePath);
            var iniReader = new IniFileHelper(ini.FullName);

            string sectionName = "extern_vop_hbci";
            bool defaultFlag = "1".Equals(iniReader.IniReadValue("D" + DLG, sectionName));

            return defaultFlag;
        }

        /// <summary>
        /// Writes the same key that GetVoPSettingFromIniFile reads, as "1" or "0".
        /// </summary>
        private void SetVoPSettingToIniFile(bool value)
        {
            var ini = new FileInfo(IniFilePath);
            var iniWriter = new IniFileHelper(ini.FullName);

            string sectionName = "extern_vop_hbci";
            iniWriter.IniWriteValue("D" + DLG, sectionName, value ? "1" : "0");
        }

        /// <summary>
        /// Three cases are handled. With the dummy row, batch booking is hidden and single-order
        /// takes the second (external) INI flag. With a resolved account, single-order takes the
        /// first flag, and batch booking copies account.SEPAeinzel only when that flag is false; a
        /// flag of true with SEPAeinzel true gives single-order on and batch off. Otherwise (no
        /// row, several rows, or an alias that resolves to nothing) batch booking is disabled.
        /// Single-order is then checked only if at most one row is selected and either INI flag is
        /// set.
        /// </summary>
        private void SetBookingMode()
        {
            (int anzSelectedKontos, IApplicantAccount account, bool isDummy) = GetSelectedAccount();
            (bool defaultFlagHbciDta, bool defaultFlagEbics) = GetBookingSettingsForCompany();

            if (isDummy)
            {
                DLG_116_CHECKBOX_BATCHBOOKING.Enabled = true;
                DLG_116_CHECKBOX_BATCHBOOKING.Visible = false;
                DLG_116_CHECKBOX_EINZELAUFTR.Enabled = true;
                DLG_116_CHECKBOX_EINZELAUFTR.Checked = defaultFlagEbics;
                DLG_116_CHECKBOX_BATCHBOOKING.Checked = false;
                return;
            }

            if (account != null)
            {
                bool isSepaEinzelAuftrag = account.SEPAeinzel;

                DLG_116_CHECKBOX_BATCHBOOKING.Enabled = true;
                DLG_116_CHECKBOX_BATCHBOOKING.Visible = true;
                DLG_116_CHECKBOX_EINZELAUFTR.Enabled = true;
                DLG_116_CHECKBOX_EINZELAUFTR.Checked = defaultFlagHbciDta;
                DLG_116_CHECKBOX_BATCHBOOKING.Checked = !defaultFlagHbciDta ? isSepaEinzelAuftrag : false;
            }
            else
            {
                DLG_116_CHECKBOX_BATCHBOOKING.Enabled = false;
                DLG_116_CHECKBOX_BATCHBOOKING.Visible = true;
                DLG_116_CHECKBOX_EINZELAUFTR.Enabled = true;
                DLG_116_CHECKBOX_EINZELAUFTR.Checked = false;
                if (anzSelectedKontos <= 1)
                {
                    DLG_116_CHECKBOX_EINZELAUFTR.Checked = defaultFlagHbciDta || defaultFlagEbics;
                }
                DLG_116_CHECKBOX_BATCHBOOKING.Checked = false;
            }
        }

        /// <summary>
        /// Derives the VOP checkbox from the mode, the selection, the VOP helper and either the
        /// stored orders or the loaded file, and writes Enabled, Visible and Checked together at
        /// the end.
        /// </summary>
        private void SetupVopCheckbox()
        {
            if ("1".Equals(DialogMode) || "2".Equals(DialogMode) || "3".Equals(DialogMode) || "4".Equals(DialogMode))
            {
                DLG_116_CHECKBOX_VOP.Enabled = false;
                DLG_116_CHECKBOX_VOP.Visible = false;
                DLG_116_CHECKBOX_VOP.Checked = false;
                return;
            }

            (int anzSelectedKontos, IApplicantAccount account, bool isDummy) = GetSelectedAccount();

            if (anzSelectedKontos > 1)
            {
                // With several rows selected and the INI value "Vop_pruefung_deaktiviert" equal to
                // 1, the checkbox is offered unchecked and the helper is skipped. With any other
                // value the helper decides as usual.
                int paramVopPruefungDeaktiviert = IoC.Get<IConfigurationService>().GetValue<int>("Vop_pruefung_deaktiviert", "INI");
                if (1 == paramVopPruefungDeaktiviert)
                {
                    DLG_116_CHECKBOX_VOP.Enabled = true;
                    DLG_116_CHECKBOX_VOP.Visible = true;
                    DLG_116_CHECKBOX_VOP.Checked = false;
                    return;
                }
            }

            ProfiCash.Interfaces.Helper.VOPParams vopParams = new ProfiCash.Interfaces.Helper.VOPParams
            {
                directDebit = (DLG_116_RADIOBUTTON_2.Checked && DLG_116_RADIOBUTTON_2.Visible) ? true : false,
                singleOrderPerJob = DLG_116_CHECKBOX_EINZELAUFTR.Checked,
                isDummySelected = isDummy,
                DLG = DLG,
                selectedAccount = account,
                gvType = gvType,
                DialogMode = DialogMode
            };

            ProfiCash.Interfaces.Helper.VOPStatus vopStatus = vopHelper.getVOPStatus(vopParams);

            // The two conditions are exact complements. File-based modes take VOP from the parsed
            // file, and all other modes refine the helper's result with the account's stored
            // orders.
            if (DialogMode != "1160" && DialogMode != "1301")
            {
                vopStatus = getVopBasedOnOrders(vopStatus, DLG_116_EDIT_DATUM.Value);
            }

            if (DialogMode == "1160" || DialogMode == "1301")
            {
                if (PaymentSummaryInformation != null)
                {
                    // altNeu forces VOP on and locked, and nein hides it and turns it off. Any
                    // other VopType, or no parsed file, keeps the helper's result.
                    if (PaymentSummaryInformation.VopType == VopType.altNeu)
                    {
                        vopStatus.vopEnabled = false;
                        vopStatus.vopActive = true;
                    }
                    else if (PaymentSummaryInformation.VopType == VopType.nein)
                    {
                        vopStatus.vopEnabled = false;
                        vopStatus.vopActive = false;
                        vopStatus.vopVisible = false;
                    }
                }
            }

            DLG_116_CHECKBOX_VOP.Enabled = vopStatus.vopEnabled;
            DLG_116_CHECKBOX_VOP.Visible = vopStatus.vopVisible;
            DLG_116_CHECKBOX_VOP.Checked = vopStatus.vopActive;
        }

        /// <summary>
        /// Refines the helper's status with the stored orders of the single selected account,
        /// passing the order type that matches the checked radio button and the given start date. A
        /// hidden status is returned unchanged without loading any orders.
        /// </summary>
        private ProfiCash.Interfaces.Helper.VOPStatus getVopBasedOnOrders(ProfiCash.Interfaces.Helper.VOPStatus initialVopStatus, DateTime startDate)
        {
            if (!initialVopStatus.vopVisible)
            {
                return initialVopStatus;
            }

            // A null SelectedValues gives a null count, which is not equal to 1, so the initial
            // status is returned.
            int? selectedKontenCount = DLG_116_LBOX.SelectedValues?.Count;
            Dictionary<string, int> categoryLimits = new Dictionary<string, int>();

            if (selectedKontenCount == 1)
            {
                string[] kontoStrTeile = DLG_116_LBOX.SelectedValues[0].Text.Split(new char[] { '\t' });

                // A row without an alias part cannot be matched to orders, so the helper's status
                // stands.
                if (kontoStrTeile.Count() < 3)
                {
                    return initialVopStatus;
                }

                string kuerzel = kontoStrTeile[2];

                IPaymentOrderService paymentOrderService = IoC.Get<IPaymentOrderService>();
                IEnumerable<IPaymentOrder> paymentOrders = paymentOrderService.GetAllOrdersbyAlias(kuerzel);
                ProfiCash.Interfaces.Helper.VOPStatus vopStatus = new ProfiCash.Interfaces.Helper.VOPStatus();

                if (DLG_116_RADIOBUTTON_1.Checked)
                {
                    vopStatus = vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders.ToList(), DialogMode, VopOrderTypeSelection.UBERWEISUNGEN, startDate);
                }
                else if (DLG_116_RADIOBUTTON_2.Checked)
                {
                    vopStatus = vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders.ToList(), DialogMode, VopOrderTypeSelection.LASTSCHRIFT, startDate);
                }
                else if (DLG_116_RADIOBUTTON_3.Checked)
                {
                    vopStatus = vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders.ToList(), DialogMode, VopOrderTypeSelection.ALL, startDate);
                }
                else if (DLG_116_RADIOBUTTON_TUE.Checked)
                {
                    vopStatus = vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders.ToList(), DialogMode, VopOrderTypeSelection.TERMINIERTE_UBERWEISUNGEN, startDate);
                }
                else if (DLG_116_RADIOBUTTON_DAE.Checked)
                {
                    vopStatus = vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders.ToList(), DialogMode, VopOrderTypeSelection.DAUERAUFTRAGE, startDate);
                }

                return vopStatus;
            }

            return initialVopStatus;
        }

        private void SelectedValues_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SetupVopCheckbox();
            SetBookingMode();
        }

        /// <summary>
        /// Reacts only to "Checked" changes and keeps single-order (Id 13) and batch booking (Id
        /// 50) mutually exclusive. Checking one clears and disables the other. Unchecking either
        /// re-enables single-order, and enables batch booking only when exactly one row is
        /// selected. The VOP state is recomputed first because it depends on the single-order flag.
        /// </summary>
        private void CHECKBOX_EINZELAUFTR_BATCHBOOKING_Changed(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            var checkbox = sender as CheckbuttonMember;
            if (e.PropertyName.Equals("Checked"))
            {
                SetupVopCheckbox();

                if (checkbox.Checked)
                {
                    if (checkbox.Id == 13)
                    {
                        DLG_116_CHECKBOX_BATCHBOOKING.Checked = false;
                        DLG_116_CHECKBOX_BATCHBOOKING.Enabled = false;
                    }
                    else if (checkbox.Id == 50)
                    {
                        DLG_116_CHECKBOX_EINZELAUFTR.Checked = false;
                        DLG_116_CHECKBOX_EINZELAUFTR.Enabled = false;
                    }
                }
                else
                {
                    DLG_116_CHECKBOX_EINZELAUFTR.Enabled = true;
                    DLG_116_CHECKBOX_BATCHBOOKING.Enabled = DLG_116_LBOX.SelectedValues?.Count == 1;
                }
            }
        }

        /// <summary>
        /// The test for "Job" is case-sensitive; any other ANZLAST text is shown only in the dialog
        /// itself.
        /// </summary>
        private void aktuelleJobsInformationen(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(DLG_116_TEXT_ANZLAST.Value) && DLG_116_TEXT_ANZLAST.Value.Contains("Job"))
            {
                var mainVm = IoC.Get<IMainWindowViewModel>();
                mainVm.ShowMessageBox(DLG_116_TEXT_ANZLAST.Value, "Job-Erstellung");
            }
        }

        /// <summary>
        /// Handles commands sent by the backend, and returns "0:" for every command, including
        /// unknown ones, which are ignored. "open_dlg_201" opens the dispatcher dialog with the
        /// backend's parameter and the current VOP state. "afterdestroy" selects or adds the job
        /// execution view, initialised with the parameter. "JobCreationFinished" posts a status
        /// message.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            switch (command)
            {
                case "open_dlg_201":
                    var jobCreatePaymentDispatcherViewModel = IoC.Get<IJobCreationPaymentDispatcherViewModel>();
                    jobCreatePaymentDispatcherViewModel.InitFromModel(parameter);

                    (int anzSelectedKontos, IApplicantAccount acc, bool isDummy) = GetSelectedAccount();

                    var vopParams = new ProfiCash.Interfaces.Helper.VOPParams
                    {
                        directDebit = (DLG_116_RADIOBUTTON_2.Checked && DLG_116_RADIOBUTTON_2.Visible) ? true : false,
                        singleOrderPerJob = DLG_116_CHECKBOX_EINZELAUFTR.Checked,
                        isDummySelected = isDummy,
                        DLG = DLG,
                        selectedAccount = acc,
                        gvType = gvType,
                        DialogMode = DialogMode
                    };

                    // This is a snapshot of the checkbox as the user left it, not a fresh
                    // computation, so a manual toggle carries over to the dispatcher.
                    var vopStatus = new ProfiCash.Interfaces.Helper.VOPStatus
                    {
                        vopVisible = DLG_116_CHECKBOX_VOP.Visible,
                        vopEnabled = DLG_116_CHECKBOX_VOP.Enabled,
                        vopActive = DLG_116_CHECKBOX_VOP.Checked
                    };

                    jobCreatePaymentDispatcherViewModel.SetupVOP(vopStatus, vopParams, DLG_116_CHECKBOX_MANUELL.Checked);

                    // The manual-distribution checkbox chooses both the dispatcher title and the
                    // flag passed to SetupVOP.
                    var dispatcherTitle = DLG_116_CHECKBOX_MANUELL.Checked ? Captions.JobCreationPaymentDispatcher_TITLE_1 : Captions.JobCreationPaymentDispatcher_TITLE_2;

                    var mainViewModel = IoC.Get<IMainWindowViewModel>();
                    mainViewModel?.ShowDialog(dispatcherTitle, jobCreatePaymentDispatcherViewModel);
                    break;

                case "afterdestroy":
                    var mainVm = IoC.Get<IMainWindowViewModel>();
                    if (mainVm != null)
                    {
                        mainVm.SelectAndAddViewModelIfNotExists<IJobExecutionViewModel>((vm) =>
                        {
                            vm.InitFromModel(parameter);
                        });
                    }
                    break;

                case "JobCreationFinished":
                    StatusHelper.Show($@"{DisplayName} beendet!");
                    break;
            }

            return "0:";
        }
        /// <summary>
        /// Only the dialog view mode caps the size at 1200 by 900; any other mode leaves the
        /// current limits as they are.
        /// </summary>
        public override ViewMode ViewMode
        {
            get
            {
                return base.ViewMode;
            }
            set
            {
                if (value == ViewMode.Dialog)
                {
                    this.MaxHeight = 900;
                    this.MaxWidth = 1200;
                }

                base.ViewMode = value;
            }
        }

        protected override void ExecuteCancelCommand()
        {
            this.Close();
        }

        private bool isEnabledJobView = true;

        public bool IsEnabledJobView
        {
            get { return isEnabledJobView; }
            set { Set(ref isEnabledJobView, value); }
        }

        /// <summary>
        /// The view is disabled while button Id 1 is sent to the backend and enabled again once
        /// CallBackend returns. A backend result of 2 closes this view; any other result keeps it
        /// open.
        /// </summary>
        private void DoCreateJobs()
        {
            IsEnabledJobView = false;
            this.CallBackend(DLG, (db, win) =>
            {
                int ret = db.dlg_button(win, 1);

                if (ret == 2)
                {
                    this.Close();
                }

            }, "");
            IsEnabledJobView = true;
        }

        /// <summary>
        /// Sends the Id of DLG_116_PUSHBUTTON_ANZEIGE (36) to the backend; the returned value is
        /// not used.
        /// </summary>
        private void DoShowOrders()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 36);
            }, "");
        }

        /// <summary>
        /// Filled by showPainInformation from the parsed SEPA file, and read by SetupVopCheckbox
        /// only in modes "1160" and "1301".
        /// </summary>
        private ProfiCash.Interfaces.Helper.PaymentSummaryInformation paymentSummaryInformation;

        public ProfiCash.Interfaces.Helper.PaymentSummaryInformation PaymentSummaryInformation
        {
            get { return paymentSummaryInformation; }
            set { Set(ref paymentSummaryInformation, value); }
        }

        /// <summary>
        /// Acts only when the file field is non-empty and the mode is "1160" or "1301". The file is
        /// resolved against the "daten" directory; Path.Combine returns the file itself when it is
        /// already absolute, as it is after the file dialog, while "a.xml" becomes "daten\a.xml". A
        /// missing file clears the field and leaves the previous summary. A null parser result also
        /// keeps the old summary. Otherwise the summary is replaced and VOP recomputed.
        /// </summary>
        private void showPainInformation(string file)
        {
            if (!String.IsNullOrEmpty(DLG_116_EDIT_DTADATEI.Value))
            {
                if (DialogMode.Equals("1160") || DialogMode.Equals("1301"))
                {
                    var configService = IoC.Get<IConfigurationService>();
                    string datenPath = configService.GetValue<string>("daten", "INI");
                    string path = Path.Combine(datenPath, file);
                    if (!File.Exists(path))
                    {
                        DLG_116_EDIT_DTADATEI.Value = string.Empty;
                        return;
                    }

                    var painVisitor = IoC.Get<IXmlParser>().SepaPain(path);
                    if (painVisitor == null)
                    {
                        return;
                    }
                    var paymentInformation = painVisitor.GetPaymentSummaryInformation(DialogMode.Equals("1301"), path);
                    PaymentSummaryInformation = paymentInformation;
                    SetupVopCheckbox();
                }
            }
        }

        /// <summary>
        /// A cancelled dialog returns null or empty, in which case the field and the summary stay
        /// unchanged.
        /// </summary>
        private void ShowFileDialog()
        {
            string dummySelectedFile = ShowOpenFileDialog(Captions.JobCreationPayment_FILE);

            if (!String.IsNullOrEmpty(dummySelectedFile))
            {
                DLG_116_EDIT_DTADATEI.Value = dummySelectedFile;
                showPainInformation(dummySelectedFile);
            }
        }
        /// <summary>
        /// The current field value is passed as the starting file; the result is null if no main
        /// window view model can be resolved.
        /// </summary>
        private string ShowOpenFileDialog(string description)
        {
            return IoC.Get<IMainWindowViewModel>()?.ShowOpenFileDialog(description, "SEPA-XML-Datei (*.xml)|*.xml|Alle Dateien (*.*)|*.*", DLG_116_EDIT_DTADATEI.Value);
        }

        /// <summary>
        /// Each radio and checkbox forwarder sends the Id of its matching dialog member, here 8 for
        /// DLG_116_RADIOBUTTON_1; return values are not used.
        /// </summary>
        private void DoRadioButton1Command()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 8);
            }, "");
        }

        private void DoRadioButton2Command()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 9);
            }, "");
        }

        private void DoRadioButton3Command()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 10);
            }, "");
        }

        private void DoRadioButtonTUECommand()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 11);
            }, "");
        }

        private void DoRadioButtonDAECommand()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 12);
            }, "");
        }

        /// <summary>
        /// Id 21 is DLG_116_CHECKBOX_CHG_AUSDATUM, which starts hidden.
        /// </summary>
        private void DoCheckButtonChangeDateCommand()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 21);
            }, "");
        }

        /// <summary>
        /// Id 29 is DLG_116_CHECKBOX_GRUPPE.
        /// </summary>
        private void DoCheckButtonGroupCommand()
        {
            this.CallBackend(DLG, (db, win) =>
            {
                int retValue = db.dlg_button(win, 29);
            }, "");
        }

        /// <summary>
        /// The sender is cast directly, so this handler must stay attached to DateMember instances
        /// only.
        /// </summary>
        private void DLG_116_EDIT_AUSF_DATUM_Changed(object sender, PropertyChangedEventArgs e)
        {
            var model = (DateMember)sender;
            dlg_char(model.Id);
        }

        private void DLG_116_EDIT_DATUM_Changed(object sender, PropertyChangedEventArgs e)
        {
            var model = (DateMember)sender;
            dlg_char(model.Id);
        }

        /// <summary>
        /// Tells the backend that the member with this Id changed; DLG_116_EDIT_DATUM sends 16 and
        /// DLG_116_EDIT_AUSF_DATUM sends 19.
        /// </summary>
        private void dlg_char(int id)
        {
            this.CallBackend(DLG, (db, win) =>
            {
                db.dlg_char(win, id);
            }, "");
        }

        /// <summary>
        /// Uses the same mapping as the radio commands. If no radio button is checked, gvType keeps
        /// its previous value, which is 0 on a fresh instance.
        /// </summary>
        private void setGvType()
        {
            if (DLG_116_RADIOBUTTON_1.Checked)
            {
                gvType = 1;
            }
            else if (DLG_116_RADIOBUTTON_2.Checked)
            {
                gvType = 2;
            }
            else if (DLG_116_RADIOBUTTON_3.Checked)
            {
                gvType = 0;
            }
            else if (DLG_116_RADIOBUTTON_TUE.Checked)
            {
                gvType = 4;
            }
            else if (DLG_116_RADIOBUTTON_DAE.Checked)
            {
                gvType = 5;
            }
        }
    }
}
