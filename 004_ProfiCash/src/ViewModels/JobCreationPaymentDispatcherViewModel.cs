/*
 * Forwards user actions in dialog 201 to the native backend as control ids and keeps the VOP check
 * box in line with the rows of the table. InitFromModel opens the backend dialog and subscribes to
 * the list button. SetupVOP stores the initial VOP parameters that later recalculations copy from.
 * After an assign, an exclude or a row double-click, setupVOPCheckbox reads the table.
 * GetAccountInfo looks for a single source in the first field of the rows without the asterisk
 * prefix, vopHelper computes a status for it, and getVopBasedOnOrders narrows that status using
 * the payment orders loaded by the key in each row. The date and amount columns of the table get
 * edit masks as their column info is added.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Linq;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered so that the IoC container resolves it through
    /// IJobCreationPaymentDispatcherViewModel, with the InstancePerDependency instantiation type.
    /// </summary>
    [IoCRegistration(typeof(IJobCreationPaymentDispatcherViewModel), IoCInstantiationType.InstancePerDependency)]
    public class JobCreationPaymentDispatcherViewModel : BackendViewModel, IJobCreationPaymentDispatcherViewModel
    {      
        #region Private members

        /// <summary>
        /// Dialog number sent with every CallBackend call; the member properties carry the same
        /// number in their WIN_201 prefix.
        /// </summary>
        private const int DLG = 201;

        private ICommand createCommand;
        private ICommand assignCommand;
        private ICommand notExecuteCommand;
        private ICommand rowDoubleClickCommand;
        private ICommand rowClickCommand;
        /// <summary>
        /// Injected through the constructor; resolves the alias that GetAccountInfo finds in the
        /// table to an IApplicantAccount.
        /// </summary>
        private IApplicantAccountService applicantAccountService;
        /// <summary>
        /// Injected helper that computes a VOP status. A single recalculation calls it twice: once
        /// from parameters in setupVOPCheckbox and once from the loaded orders in
        /// getVopBasedOnOrders.
        /// </summary>
        private IVOPHelper vopHelper;

        #endregion

        #region Public properties

        /// <summary>
        /// Always executable; sends id 1, the Id of WIN_201_PUSHBUTTON_SPEI, and then closes the
        /// view.
        /// </summary>
        public ICommand CreateCommand
        {
            get
            {
                    if(createCommand == null)
                        createCommand = new DelegateCommand(DoCreate, () => { return true; });
                    return createCommand;
            }       
        }

         /// <summary>
         /// Sends id 6, the Id of WIN_201_PUSHBUTTON_ZUORDNEN, and then recalculates the VOP check
         /// box.
         /// </summary>
         public ICommand AssignCommand
        {
            get
            {
                    if(assignCommand == null)
                        assignCommand = new DelegateCommand(DoAssign, () => { return true; });
                    return assignCommand;
            }       
        }

         /// <summary>
         /// Sends id 8, the Id of WIN_201_PUSHBUTTON_NICHT, and then recalculates the VOP check
         /// box.
         /// </summary>
         public ICommand NotExecuteCommand
        {
            get
            {
                    if(notExecuteCommand == null)
                        notExecuteCommand = new DelegateCommand(DoNotExecute, () => { return true; });
                    return notExecuteCommand;
            }       
        }

        /// <summary>
        /// Receives the grid's double-click arguments. RowDoubleClick uses the selected row's text,
        /// not these arguments, to decide between ids 6 and 8.
        /// </summary>
        public ICommand RowDoubleClickCommand
        {
            get
            {
                if (rowDoubleClickCommand == null)
                    rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClick);
                return rowDoubleClickCommand;
            }
        }

        public ICommand RowClickCommand
        {
            get
            {
                if (rowClickCommand == null)
                    rowClickCommand = new DelegateCommand(RowClick);
                return rowClickCommand;
            }
        }
        /// <summary>
        /// Holds an empty VOPParams until SetupVOP replaces it. setupVOPCheckbox copies
        /// directDebit, singleOrderPerJob, DLG, gvType and DialogMode from here, and
        /// getVopBasedOnOrders reads DialogMode from here.
        /// </summary>
        private VOPParams vopInitialParamas = new VOPParams();
        // --- Members ---

        public CaptionMember WIN_201_PUSHBUTTON_SPEI { get; private
        set; } = new CaptionMember()
        {
            Id = 1,
            Default = String.Empty
        };
        public StringMember WIN_201_TEXT_6 { get; private
        set; } = new StringMember()
        {
            Id = 3,
        };
        public CaptionMember WIN_201_GROUPBOX_TABLE { get; private
        set; } = new CaptionMember()
        {
            Id = 5,
            Default = String.Empty
        };
        public CaptionMember WIN_201_PUSHBUTTON_ZUORDNEN { get; private
        set; } = new CaptionMember()
        {
            Id = 6,
            Default = Common.Resources.Captions.JobCreationPaymentDispatcher_ASSIGN_ACCOUNT
        };
        /// <summary>
        /// Each row is read as tab-separated text. GetAccountInfo treats field 0 as an account
        /// alias, and getVopBasedOnOrders treats field 8 as the key of a payment order.
        /// </summary>
        public TableMember WIN_201_CUSTOM_TABLE { get; private
        set; } = new TableMember()
        {
            Id = 4,
        };
        public SListMember WIN_201_LISTBUTTON_KONTO { get; private
        set; } = new SListMember()
        {
            Id = 7,
        };
        public CaptionMember WIN_201_PUSHBUTTON_NICHT { get; private
        set; } = new CaptionMember()
        {
            Id = 8,
            Default = String.Empty
        };
        public CaptionMember WIN_201_TEXT_8 { get; private
        set; } = new CaptionMember()
        {
            Id = 9,
            Default = Captions.JobCreationPaymentDispatcher_UEBERWEISUNGEN
        };
        public CaptionMember WIN_201_TEXT_9 { get; private
        set; } = new CaptionMember()
        {
            Id = 10,
            Default = Captions.JobCreationPaymentDispatcher_LASTSCHRIFTEN
        };
        public CaptionMember WIN_201_TEXT_12a { get; private
        set; } = new CaptionMember()
        {
            Id = 13,
            Default = Captions.JobCreationPaymentDispatcher_BETRAG
        };
        public CaptionMember WIN_201_TEXT_13 { get; private
        set; } = new CaptionMember()
        {
            Id = 14,
            Default = Captions.JobCreationPaymentDispatcher_BETRAG
        };
        public CaptionMember WIN_201_TEXT_DM { get; private
        set; } = new CaptionMember()
        {
            Id = 17,
            Default = Captions.EUR
        };
        public CaptionMember WIN_201_TEXT_EUR { get; private
        set; } = new CaptionMember()
        {
            Id = 20,
        };
        public CaptionMember WIN_201_TEXT_DM2 { get; private
        set; } = new CaptionMember()
        {
            Id = 21,
            Default = Captions.EUR
        };
        public CaptionMember WIN_201_TEXT_EUR2 { get; private
        set; } = new CaptionMember()
        {
            Id = 22,
        };
        public CaptionMember WIN_CANCEL { get; private
        set; } = new CaptionMember()
        {
            Id = 2,
            Default = String.Empty
        };
        public StringMember WIN_201_ANZUEB { get; private
        set; } = new StringMember()
        {
            Id = 11,
            DeferredPropertyChangeEvents = false
        };
        public StringMember WIN_201_ANZLAST { get; private
        set; } = new StringMember()
        {
            Id = 12,
            DeferredPropertyChangeEvents = false
        };
        public StringMember WIN_201_SUM_UEB { get; private
        set; } = new StringMember()
        {
            Id = 15,
            DeferredPropertyChangeEvents = false
        };
        public StringMember WIN_201_SUM_LAST { get; private
        set; } = new StringMember()
        {
            Id = 16,
            DeferredPropertyChangeEvents = false
        };
        /// <summary>
        /// Its Visible, Enabled and Checked values are overwritten from VOPStatus results by
        /// SetupVOP and setupVOPCheckbox, and directly by the configuration branch of
        /// setupVOPCheckbox.
        /// </summary>
        public CheckbuttonMember WIN_201_CHECKBOX_VOP { get; private
        set; } = new CheckbuttonMember()
        {
            Id = 24,
        };
        /// <summary>
        /// Set to 0 at the start of InitFromModel and to 1 by SetupVOP when the check box is
        /// visible, so the 1 holds only if SetupVOP runs after InitFromModel.
        /// </summary>
        public IntMember VOP_OVERRIDE { get; private
        set; } = new IntMember()
        {
            Id = 23,
        };
        #endregion

        #region Constructors

        /// <summary>
        /// The mask handler is subscribed in the constructor, so it is in place before
        /// InitFromModel opens the backend dialog.
        /// </summary>
        public JobCreationPaymentDispatcherViewModel(IApplicantAccountService applicantAccountService, IVOPHelper vopHelper) : base(Captions.RibbonButton_JobExecutionCaption)
        {
            this.applicantAccountService = applicantAccountService;
            this.vopHelper = vopHelper;
            WIN_201_CUSTOM_TABLE.ColumnInfoAdded += ColumnInfoAdded;
        }

        /// <summary>
        /// Column 1 gets a date mask with an advancing caret. Column 5 gets a numeric amount mask
        /// and the AmountDetailCellStyle cell style. Every other column keeps its defaults.
        /// </summary>
        private void ColumnInfoAdded(Object sender, GenericTableMember.ColumnInfoAddedEventArgs columnInfoAddedEventArgs)
        {
            // Fill in column info's mask
            if (columnInfoAddedEventArgs.ColumnNumber == 1)
            {
                ColumnInfo columnInfo = columnInfoAddedEventArgs.NewColumnInfo;
                columnInfo.MaskType = MaskType.DateTimeAdvancingCaret;
                columnInfo.Mask = Common.Resources.FormatStrings.DateMask;
            }
            if (columnInfoAddedEventArgs.ColumnNumber == 5)
            {
                ColumnInfo columnInfo = columnInfoAddedEventArgs.NewColumnInfo;
                columnInfo.MaskType = MaskType.Numeric;
                columnInfo.Mask = Common.Resources.FormatStrings.AmountMask;
                columnInfo.CellStyleKey = "AmountDetailCellStyle";
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// vopParams is always stored, but the check box is changed only when it is already
        /// visible, so a hidden check box keeps its state and VOP_OVERRIDE is left unchanged.
        /// Visible itself is then overwritten from vopInitialStatus, so this call can hide the
        /// check box.
        /// </summary>
        public void SetupVOP(VOPStatus vopInitialStatus, VOPParams vopParams, bool manualDistribution)
        {
            vopInitialParamas = vopParams;
            if (WIN_201_CHECKBOX_VOP.Visible)
            {
                VOP_OVERRIDE.Value = 1;
                WIN_201_CHECKBOX_VOP.Enabled = vopInitialStatus.vopEnabled;
                WIN_201_CHECKBOX_VOP.Visible = vopInitialStatus.vopVisible;
                WIN_201_CHECKBOX_VOP.Checked = vopInitialStatus.vopActive;
            }          
        }

        /// <summary>
        /// VOP_OVERRIDE is reset before base initialisation and before the backend dialog opens.
        /// The list button handler is attached only after the backend call.
        /// </summary>
        public override void InitFromModel(string t = "")
        {    
            VOP_OVERRIDE.Value = 0;
            base.InitFromModel();
            RegisterCustomCallback(CustomCallback);
            CallBackend(DLG, (db, win) =>
            {

            }, t);
            WIN_201_LISTBUTTON_KONTO.PropertyChanged += WIN_201_LISTBUTTON_KONTO_PropertyChanged;
        }

        /// <summary>
        /// Returns "0:" to the backend for every message string s.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            if (s == "open")
            {
                InvokeDelayed(() =>
                {
                }
                );
            }
            return "0:";
        }

        /// <summary>
        /// In dialog mode the view is capped at 1200 wide and 900 high before the base setter runs;
        /// other modes leave the limits as they are.
        /// </summary>
        public override ViewMode ViewMode
        {
            get { return base.ViewMode; }
            set
            {
                if (value == ViewMode.Dialog)
                {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }

                base.ViewMode = value;
            }
        }
        /// <summary>
        /// Sends id 2, the Id of WIN_CANCEL, to the backend before closing, so the backend is told
        /// of the cancel as well.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 2);
            });
            Close();
        }
        /// <summary>
        /// Unlike assign and exclude, create closes the view instead of recalculating the VOP check
        /// box.
        /// </summary>
        private void DoCreate()
        {
            int err = 0;
            err = CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 1);
            });
            Close();
        }
        /// <summary>
        /// The check box is recalculated after the backend call, so it reflects the table as it
        /// stands once the backend has handled id 6.
        /// </summary>
        private void DoAssign()
        {
            int err = 0;
            err = CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 6);
            });
            setupVOPCheckbox();
        }
        private void DoNotExecute()
        {
            int err = 0;
            err = CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 8);
            });
            setupVOPCheckbox();
        }

        /// <summary>
        /// Any property change on WIN_201_LISTBUTTON_KONTO, not only a new selection, sends id 7,
        /// the list button's own Id, to the backend.
        /// </summary>
        private void WIN_201_LISTBUTTON_KONTO_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                int err = db.dlg_button(win, 7);
            });
        }

        /// <summary>
        /// Does nothing without a selection. A selected row whose trimmed text starts with six
        /// asterisks is sent as id 6, the id AssignCommand sends. Any other row is sent as id 8,
        /// the id NotExecuteCommand sends. The VOP check box is recalculated after either call.
        /// </summary>
        private void RowDoubleClick(RowDoubleClickEventArgs e)
        {
            if (WIN_201_CUSTOM_TABLE.SelectedValue != null)
            {
                String text = WIN_201_CUSTOM_TABLE.SelectedValue.Text;

                if (text.Trim().StartsWith("******"))
                {
                    CallBackend(DLG, (db, win) =>
                    {
                        int err = db.dlg_button(win, 6);
                    });
                }
                else
                {
                    CallBackend(DLG, (db, win) =>
                    {
                        int err = db.dlg_button(win, 8);
                    });
                }
                setupVOPCheckbox();
            }
        }
        private void RowClick()
        {
        }


        /// <summary>
        /// Scans the rows without the asterisk prefix and reads the first tab-separated field of
        /// each. The first field equal to "99999999" returns (null, true) at once. A second
        /// distinct value returns (null, false). Otherwise the single value is looked up with
        /// GetByAlias. An empty table, or one with only prefixed rows, gives (null, false).
        /// Example: A, A gives (GetByAlias(A), false). A, B gives (null, false). A, 99999999 gives
        /// (null, true).
        /// </summary>
        private (IApplicantAccount, bool) GetAccountInfo()
        {
            // if at the selected accounts more than one source account return null;
            string account = "";
            foreach (GenericGridRowData cell in WIN_201_CUSTOM_TABLE.Values)
            {
                if (!cell.Text.Trim().StartsWith("******"))
                {
                    string[] row = cell.Text.Trim().Split('\t');
                    if (row[0].Trim().Equals("99999999"))
                    {
                        return (null, true);
                    }
                    if (row[0].Trim() != account && account != "")
                    {
                        return (null, false);
                    }
                    account = row[0].Trim();
                }

            }
            if (account != "")
            {
                var accountInfo = applicantAccountService.GetByAlias(account);
                return (accountInfo, false);
            }
            else
            {
                return (null, false);
            }
        }
        /// <summary>
        /// Counts the rows whose trimmed text does not start with the asterisk prefix;
        /// getVopBasedOnOrders hides the check box when this count is zero.
        /// </summary>
        private int GetNumberOfActiveOrders()
        {
            int i = 0;
            foreach (GenericGridRowData cell in WIN_201_CUSTOM_TABLE.Values)
            {
                if (!cell.Text.Trim().StartsWith("******"))
                {
                    i++;
                }
            }
            return i;
        }
        /// <summary>
        /// Does nothing while WIN_201_LISTBUTTON_KONTO is hidden. Without a resolved account, which
        /// covers the 99999999 row, mixed first fields and an empty table, the check box is shown,
        /// enabled and unchecked only when the INI setting Vop_pruefung_deaktiviert in the Einstell
        /// file is 1. Any other value leaves the check box unchanged. With an account, new
        /// parameters are built from the stored initial ones plus the account and the dummy flag.
        /// </summary>
        private void setupVOPCheckbox()
        {
            if (!WIN_201_LISTBUTTON_KONTO.Visible)
                return;
            var (selectedAccount, isDummySelected) = GetAccountInfo();
            if (selectedAccount == null)
            {
                var service = IoC.Get<IConfigurationService>();
                int vopConfiguration = service.GetValue<int>("Vop_pruefung_deaktiviert", "INI", ConfigFile.Einstell);
                if (vopConfiguration == 1)
                {
                    WIN_201_CHECKBOX_VOP.Enabled = true;
                    WIN_201_CHECKBOX_VOP.Visible = true;
                    WIN_201_CHECKBOX_VOP.Checked = false;                    
                }
            }
            else
            {
                VOPParams newVopParams = new VOPParams();
                newVopParams.directDebit = this.vopInitialParamas.directDebit;
                newVopParams.singleOrderPerJob = this.vopInitialParamas.singleOrderPerJob;
                newVopParams.isDummySelected = isDummySelected;
                newVopParams.DLG = this.vopInitialParamas.DLG;
                newVopParams.selectedAccount = selectedAccount;
                newVopParams.gvType = this.vopInitialParamas.gvType;
                newVopParams.DialogMode = this.vopInitialParamas.DialogMode;

                // The helper's status is narrowed by the orders in the table before its three
                // flags are applied to the check box.
                var vopStatus = vopHelper.getVOPStatus(newVopParams);
                var vopActiveAfterVOPState = getVopBasedOnOrders(vopStatus);
                WIN_201_CHECKBOX_VOP.Enabled = vopActiveAfterVOPState.vopEnabled;
                WIN_201_CHECKBOX_VOP.Visible = vopActiveAfterVOPState.vopVisible;
                WIN_201_CHECKBOX_VOP.Checked = vopActiveAfterVOPState.vopActive;
            }
        }

        /// <summary>
        /// A status that is already invisible is returned unchanged. With no active rows, all three
        /// flags are cleared. With active rows and a single account, the orders of those rows go to
        /// the helper. Without an account the input status is returned. GetAccountInfo is run again
        /// here instead of reusing the caller's result.
        /// </summary>
        private VOPStatus getVopBasedOnOrders(VOPStatus initialVopStatus)
        {
            if (!initialVopStatus.vopVisible)
                return initialVopStatus;
            VOPStatus vopFinalStatus = new VOPStatus();
            vopFinalStatus = initialVopStatus;
            int iNumerOfActiveOrdeers = GetNumberOfActiveOrders();
            if (iNumerOfActiveOrdeers == 0)
            {
                vopFinalStatus.vopActive = false;
                vopFinalStatus.vopEnabled = false;
                vopFinalStatus.vopVisible = false;
                return vopFinalStatus;
            }
            else
            {
                var (selectedAccount, isDummySelected) = GetAccountInfo();
                if (selectedAccount != null)
                {
                    var sortOrderMapper = new System.Collections.Generic.Dictionary<string, int>();
                    var service = IoC.Get<IPaymentOrderService>();

                    sortOrderMapper.Add("SEPA-Überweisung", 0);
                    sortOrderMapper.Add("SEPA-Umbuchung", 0);
                    sortOrderMapper.Add("Euro-Eil-Überweisung", 0);
                    sortOrderMapper.Add("SEPA-Basis-Lastschrift", 0);
                    sortOrderMapper.Add("SEPA-Firmen-Lastschrift", 0);
                    sortOrderMapper.Add("Echtzeit-Überweisung", 0);
                    sortOrderMapper.Add("Euro-Eil-Lastschrift", 0);
                    sortOrderMapper.Add("Terminierte-Überweisung", 0);
                    sortOrderMapper.Add("Daueraufträge", 0);
                    var paymentOrders = new System.Collections.Generic.List<ProfiCash.Interfaces.Models.PaymentOrder.IPaymentOrder>();
                    foreach (GenericGridRowData cell in WIN_201_CUSTOM_TABLE.Values)
                    {
                        if (!cell.Text.Trim().StartsWith("******"))
                        {
                            var split = cell.ToString().Split('\t');
                            // Rows with eight or fewer tab-separated fields are skipped; for the
                            // others, field 8 is parsed as the key, and Convert.ToInt64 throws a
                            // FormatException when that field is not an integer.
                            if (split.Count() > 8)
                            {
                                var pk = Convert.ToInt64(split[8].Trim());
                                var po = service.GetByPK(pk);
                                paymentOrders.Add(po);
                            }
                        }
                    }
                    // All order types and the current time are passed; the dialog mode comes from
                    // the stored initial parameters, and the helper's result replaces the input
                    // status.
                    var curentVopState = this.vopHelper.GetVopBasedOnOrders(initialVopStatus, paymentOrders, this.vopInitialParamas.DialogMode, VopOrderTypeSelection.ALL, DateTime.Now, true);
                    return curentVopState;
                }
                else
                {
                    return initialVopStatus;
                }
            }
        }

        #endregion
    }
}
