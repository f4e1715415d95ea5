/*
 * Drives backend dialog 198, which lists manual account entries for a selected account. Each
 * backend control is exposed as a member whose Id is the number sent to the backend. Control flows
 * from WPF commands and member change events into CallBackend calls, and comes back through a
 * registered string callback that either opens an entry dialog or saves a start balance. The edit
 * flag and ItemToEdit are shared between the command handlers and that callback, so edit is set
 * before a button is pressed. Changing the account selection notifies the backend, reselects the
 * first row and refreshes Account and Bank, while the balance text members are parsed into
 * StartSaldo and EndSaldo.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IManualAccountEntriesViewModel))]
    public class ManualAccountEntriesViewModel : BackendViewModel, IManualAccountEntriesViewModel
    {
        #region Members
        /// <summary>
        /// The Id of each member is its control number in the backend, and PressBackendButton
        /// passes these Ids directly; for example, NEU sends 13 and LOE sends 14.
        /// </summary>
        public CaptionMember WIN_198_PUSHBUTTON_AENDERN { get; } = new CaptionMember { Id = 1, Default = Captions.Edit };
        public StringMember WIN_198_TEXT_F_KONTO { get; } = new StringMember { Id = 3 };
        public SListMember WIN_198_LISTEDIT_KONTO { get; } = new SListMember { Id = 4 };
        public TableMember WIN_198_CUSTOM_TABLE { get; } = new TableMember { Id = 5, MultiSelect = false };
        public CaptionMember WIN_198_PUSHBUTTON_TOP { get; } = new CaptionMember { Id = 6, Default = "" };
        public CaptionMember WIN_198_PUSHBUTTON_PREV100 { get; } = new CaptionMember { Id = 7, Default = "" };
        public CaptionMember WIN_198_PUSHBUTTON_PREV { get; } = new CaptionMember { Id = 8, Default = "" };
        public CaptionMember WIN_198_PUSHBUTTON_NEXT { get; } = new CaptionMember { Id = 9, Default = "" };
        public CaptionMember WIN_198_PUSHBUTTON_NEXT100 { get; } = new CaptionMember { Id = 10, Default = "" };
        public CaptionMember WIN_198_PUSHBUTTON_BOT { get; } = new CaptionMember { Id = 11, Default = "" };
        public SListMember WIN_198_PUSHBUTTON_LISTE { get; } = new SListMember { Id = 12 };
        public CaptionMember WIN_198_PUSHBUTTON_NEU { get; } = new CaptionMember { Id = 13, Default = Captions.New };
        public CaptionMember WIN_198_PUSHBUTTON_LOE { get; } = new CaptionMember { Id = 14, Default = Captions.Delete };
        public CaptionMember WIN_198_PUSHBUTTON_STARTSALDO { get; } = new CaptionMember { Id = 15, Default = "" };
        public StringMember WIN_198_TEXT_F_ENDSALDO { get; } = new StringMember { Id = 16 };
        public StringMember WIN_198_TEXT_STARTSALDO_WERT { get; } = new StringMember { Id = 17 };
        public StringMember WIN_198_TEXT_STARTSALDO_SH { get; } = new StringMember { Id = 18 };
        public StringMember WIN_198_TEXT_ENDSALDO_SH { get; } = new StringMember { Id = 19 };
        public StringMember WIN_198_TEXT_ENDSALDO_WERT { get; } = new StringMember { Id = 20 };
        public StringMember WIN_198_TEXT_STARTSALDO_WKZ { get; } = new StringMember { Id = 21 };
        public StringMember WIN_198_TEXT_ENDSALDO_WKZ { get; } = new StringMember { Id = 22 };
        public StringMember WIN_198_TEXT_F_BUCHTEXT { get; } = new StringMember { Id = 23 };
        public StringMember WIN_198_TEXT_MELDUNG { get; } = new StringMember { Id = 24 };
        public StringMember WIN_198_TEXT_DATUM { get; } = new StringMember { Id = 25 };
        public StringMember WIN_198_TEXT_F_DATUM { get; } = new StringMember { Id = 26 };
        public StringMember WIN_198_TEXT_F_INFOKAT { get; } = new StringMember { Id = 27 };
        public StringMember WIN_198_TEXT_BUCHTEXT { get; } = new StringMember { Id = 28 };
        public StringMember WIN_198_TEXT_INFOKAT { get; } = new StringMember { Id = 29 };
        public CaptionMember WIN_198_GROUPBOX_TABLE { get; } = new CaptionMember { Id = 30, Default = "" };

        public CaptionMember DUMMY { get; } = new CaptionMember { Id = 0, Default = "" };

        #endregion Members

        #region Constructor
        /// <summary>
        /// The table handler is attached here rather than in InitFromModel, so it is already in
        /// place before CreateDialog runs.
        /// </summary>
        public ManualAccountEntriesViewModel() : base(Captions.RibbonButton_ManualAccountEntry)
        {
            WIN_198_CUSTOM_TABLE.ColumnInfoAdded += ColumnInfoAdded;
        }

        /// <summary>
        /// Adjusts each column description as the table adds it, keyed by column position and by
        /// the caption the backend supplied; more than one rule can apply to the same column.
        /// </summary>
        private void ColumnInfoAdded(object sender, GenericTableMember.ColumnInfoAddedEventArgs columnInfoAddedEventArgs)
        {
            // Column 0 is shown as a date: the converter turns the legacy date text into a
            // DateTime, and the mask controls input.
            if (columnInfoAddedEventArgs.ColumnNumber == 0)
            {
                columnInfoAddedEventArgs.NewColumnInfo.Converter = new LegacyDateFormatToDateTimeConverter();
                columnInfoAddedEventArgs.NewColumnInfo.MaskType = MaskType.DateTimeAdvancingCaret;
                columnInfoAddedEventArgs.NewColumnInfo.Mask = FormatStrings.DateMask;
            }
            // Amount styles apply only to columns whose original caption is exactly "Betrag"
            // (ordinal, case-sensitive), and only at positions 2 and 4. The key is built from the
            // position, so column 4 uses "AmountCellStyle4" and "AmountPrintCellStyle4". A
            // "Betrag" column at any other position keeps its default style.
            if (columnInfoAddedEventArgs.OriginalCaption.Equals("Betrag", StringComparison.Ordinal))
            {
                switch (columnInfoAddedEventArgs.ColumnNumber)
                {
                    case 2:
                    case 4:
                        var columnInfo = columnInfoAddedEventArgs.NewColumnInfo;
                        columnInfo.CellStyleKey = $"AmountCellStyle{columnInfoAddedEventArgs.ColumnNumber}";
                        columnInfo.PrintCellStyleKey = $"AmountPrintCellStyle{columnInfoAddedEventArgs.ColumnNumber}";
                        break;
                }
            }

            // && binds tighter than ||, so column 3 gets the currency header only when its caption
            // is null or empty, while column 5 gets it whatever its caption.
            if (columnInfoAddedEventArgs.ColumnNumber == 3 && string.IsNullOrEmpty(columnInfoAddedEventArgs.OriginalCaption) ||
                columnInfoAddedEventArgs.ColumnNumber == 5)
            {
                var columnInfo = columnInfoAddedEventArgs.NewColumnInfo;
                columnInfo.Header = Captions.ManualAccount_Currency;
            }
        }
        #endregion Constructor

        #region Properties
        public decimal EndSaldo
        {
            get => endSaldo;
            set => Set(ref endSaldo, value);
        }

        public decimal StartSaldo
        {
            get => startSaldo;
            set => Set(ref startSaldo, value);
        }

        /// <summary>
        /// Mirrors the current visibility of the start-balance button member each time it is read.
        /// </summary>
        public bool ShowStartSaldo => WIN_198_PUSHBUTTON_STARTSALDO.Visible;

        public bool BankAndAccountVisible
        {
            get => bankAndAccountVisible;
            set => Set(ref bankAndAccountVisible, value);
        }

        public IBank Bank
        {
            get => bank;
            set
            {
                Set(ref bank, value);
                // The value is stored first and the flag recomputed afterwards, so the visibility
                // check always sees the new bank; the Account setter follows the same order.
                RefreshBankAndAccountVisible();
            }

        }

        private void RefreshBankAndAccountVisible()
        {
            // True only when both a bank name and an account IBAN are non-empty; a null Bank or
            // Account counts as empty, so the flag stays false until both lookups in
            // RefreshIbanAndBank have returned values.
            BankAndAccountVisible = !string.IsNullOrEmpty(Bank?.Name) && !string.IsNullOrEmpty(Account?.IBAN);
        }

        public IApplicantAccount Account
        {
            get => account;
            set
            {
                Set(ref account, value);
                RefreshBankAndAccountVisible();
            }
        }

        public IManualAccountEntryViewModel ItemToEdit
        {
            get => itemToEdit;
            set => Set(ref itemToEdit, value);
        }

        /// <summary>
        /// A constant false, so this view never shows the loading panel.
        /// </summary>
        public bool ShowLoadingPanel => false;
        #endregion Properties

        #region Fields
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        private const int DLG = 198;
        private decimal endSaldo;
        private decimal startSaldo;
        private bool bankAndAccountVisible;
        private IBank bank;
        private IApplicantAccount account;
        private IManualAccountEntryViewModel itemToEdit;

        /// <summary>
        /// OnNewCommand sets this to false and OnEditCommand to true, each before pressing the
        /// backend button. CustomCallback reads it when building the entry dialog, to decide
        /// whether that dialog edits an existing entry.
        /// </summary>
        private bool edit;
        #endregion Fields

        #region Methods
        /// <summary>
        /// The base InitFromModel is called without t. The handlers for the account list and both
        /// balance pairs are attached before CreateDialog, so any value change made while the
        /// dialog is created is already seen; the custom callback is registered last.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            WIN_198_LISTEDIT_KONTO.PropertyChanged += KontoChanged;
            WIN_198_TEXT_STARTSALDO_WERT.PropertyChanged +=
                WIN_198_TEXT_STARTSALDO_Changed;
            WIN_198_TEXT_STARTSALDO_SH.PropertyChanged +=
                WIN_198_TEXT_STARTSALDO_Changed;
            WIN_198_TEXT_ENDSALDO_WERT.PropertyChanged +=
                WIN_198_TEXT_ENDSALDO_WERT_Changed;
            WIN_198_TEXT_ENDSALDO_SH.PropertyChanged +=
                WIN_198_TEXT_ENDSALDO_WERT_Changed;
            CreateDialog();
            RegisterCustomCallback(CustomCallback);
        }

        private void WIN_198_TEXT_ENDSALDO_WERT_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to either the value text or its sign text recomputes the balance from both,
            // so the result is correct whichever of the two updates first.
            EndSaldo = betragShToDecimal(WIN_198_TEXT_ENDSALDO_WERT.Value, WIN_198_TEXT_ENDSALDO_SH.Value);
        }

        private void WIN_198_TEXT_STARTSALDO_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StartSaldo = betragShToDecimal(WIN_198_TEXT_STARTSALDO_WERT.Value, WIN_198_TEXT_STARTSALDO_SH.Value);
        }

        /// <summary>
        /// Prefixes the trimmed sign text to the trimmed amount and parses the result with the
        /// current culture; for example, sign "-" and amount " 100 " give "-100", which parses to
        /// -100. Null parts become empty strings, and any text that fails to parse, including an
        /// empty result, yields 0.
        /// </summary>
        private decimal betragShToDecimal(string betrag, string sh) =>
            decimal.TryParse(sh?.Trim() + betrag?.Trim(), out var result)
                ? result
                : 0;

        private void CreateDialog()
        {
            // The action is empty, so the whole effect of this step comes from CallBackend being
            // invoked for dialog 198.
            CallBackend(DLG, (db, win) => { });
        }

        /// <summary>
        /// Handles backend requests by name: unknown names are ignored and every call returns "0:".
        /// For both known names, the work is handed to InvokeDelayed instead of running inside the
        /// callback.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            switch (s)
            {
                case "open_dlg_156":
                    InvokeDelayed(() =>
                    {
                        // Builds the entry view model from the backend data t; its start-balance
                        // option is shown only when an existing entry is edited and the
                        // start-balance button is visible. The new model becomes ItemToEdit, which
                        // OnStartSaldoChanged later inspects.
                        var manualAccountEntry = new ManualAccountEntryViewModel(this);
                        manualAccountEntry.InitFromModel(t);
                        manualAccountEntry.ShowStartSaldo = edit ? WIN_198_PUSHBUTTON_STARTSALDO.Visible : false;
                        manualAccountEntry.IsEditExisting = edit;
                        ItemToEdit = manualAccountEntry;
                        IoC.Get<IMainWindowViewModel>()?.ShowDialog(Captions.RibbonButton_ManualAccountEntry, manualAccountEntry);
                    });

                    break;

                case "change_start_saldo":
                    InvokeDelayed(() =>
                    {
                        // the first model entry is used to display a new manual account entry
                        // in a dialog, whilest the second one is used to set the start saldo
                        // * sharing one model causes problems
                        // * re-using the same account entry is causing a wrong start saldo
                        // * preventing this behaviour is not easy (because it is used in more than one place)
                        var startSaldo = ItemToEdit.StartSaldo;
                        var betrag = ItemToEdit.Betrag;
                        // The dialog's entry model is dropped here, after its start balance has
                        // been copied out on the line above.
                        itemToEdit = null;
                        // A fresh entry model built from the same t receives the copied start
                        // balance, and the using block disposes of it right after SaveStartSaldo.
                        using (var manualAccountEntry = new ManualAccountEntryViewModel(this))
                        {
                            manualAccountEntry.InitFromModel(t);
                            manualAccountEntry.StartSaldo = startSaldo;
                            manualAccountEntry.SaveStartSaldo();
                        }
                    });
                    break;
            }

            return "0:";
        }

        private void KontoChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of SelectedItem triggers the reload; other property notifications from
            // the list member are ignored.
            if (e.PropertyName == "SelectedItem")
            {
                handleKontoChanged();
            }
        }

        /// <summary>
        /// The steps run in order. First, the backend is told that control 4, the account list,
        /// changed. Then the first row is selected and account and bank are looked up from the new
        /// selection. Finally, ItemToEdit is cleared so that no entry of the previous account
        /// remains as the edit target.
        /// </summary>
        private void handleKontoChanged()
        {
            CallBackend(DLG, (db, win) => db.dlg_char(win, 4));
            SelectFirstOrder();
            RefreshIbanAndBank();
            ItemToEdit = null;
        }

        /// <summary>
        /// Replaces any selection with the first row; with an empty table, the selection is left as
        /// it is.
        /// </summary>
        private void SelectFirstOrder()
        {
            if (WIN_198_CUSTOM_TABLE.Values.Count > 0)
            {
                var firstOrder = WIN_198_CUSTOM_TABLE.Values[0];
                WIN_198_CUSTOM_TABLE.SelectedValues.Clear();
                WIN_198_CUSTOM_TABLE.SelectedValues.Add(firstOrder);
            }
        }

        private void RefreshIbanAndBank()
        {
            // With no account selected, Account and Bank keep their previous values.
            if (WIN_198_LISTEDIT_KONTO.SelectedItem != null)
            {
                var accountService = IoC.Get<IApplicantAccountService>();
                // The selected list item serves as the account alias, and the account's BLZ is the
                // key for the bank lookup, so Account has to be set before Bank.
                Account = accountService.GetByAlias(WIN_198_LISTEDIT_KONTO.SelectedItem);

                var bankService = IoC.Get<IBankService>();
                Bank = bankService.GetByPK(Account.BLZ);
            }
        }

        private ICommand rowDoubleClickCommand;

        public ICommand RowDoubleClickCommand
        {
            get
            {
                // Created on first access and then cached in the field, so every read returns the
                // same instance; the other commands follow the same pattern.
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClick));
            }
        }

        private void RowDoubleClick(RowDoubleClickEventArgs e)
        {
            // A double click starts editing when the selection list has items or a selected value
            // exists; unlike EditCommand, it does not check the edit button's Enabled state.
            if (WIN_198_CUSTOM_TABLE.SelectedValues.Count > 0 || WIN_198_CUSTOM_TABLE.SelectedValue != null)
            {
                OnEditCommand();
            }
        }

        private ICommand newCommand;

        public ICommand NewCommand
        {
            get
            {
                // CanExecute follows the Enabled value of the NEU member.
                return newCommand ?? (newCommand = new DelegateCommand(OnNewCommand,
                                          () => WIN_198_PUSHBUTTON_NEU.Enabled));
            }
        }

        public void OnNewCommand()
        {
            // edit is cleared before the press, so the entry dialog built in the callback treats
            // the entry as new and hides its start-balance option.
            edit = false;
            PressBackendButton(WIN_198_PUSHBUTTON_NEU.Id);
            ReselectOrder();
        }

        private ICommand editCommand;

        public ICommand EditCommand
        {
            get
            {
                return editCommand ?? (editCommand = new DelegateCommand(OnEditCommand,
                                           () => WIN_198_PUSHBUTTON_AENDERN.Enabled && EntriesSelected()));
            }
        }

        public void OnEditCommand()
        {
            edit = true;
            PressBackendButton(WIN_198_PUSHBUTTON_AENDERN.Id);

            // Must run after the edit press; on a null ItemToEdit it does nothing.
            OnStartSaldoChanged();

            ReselectOrder();
        }

        /// <summary>
        /// Writing null and then the element at the same index replaces the first selected value
        /// with the instance currently held in Values; for example, a selection at index 3 becomes
        /// null and then Values[3]. A selected value no longer found in Values (index -1) is left
        /// untouched, and with no selection the first row is selected instead.
        /// </summary>
        private void ReselectOrder()
        {
            if (WIN_198_CUSTOM_TABLE.SelectedValues.Count > 0)
            {
                var idx = WIN_198_CUSTOM_TABLE.Values.IndexOf(WIN_198_CUSTOM_TABLE.SelectedValues[0]);
                if (idx >= 0)
                {
                    // reset selection such that it does match to the current view
                    WIN_198_CUSTOM_TABLE.SelectedValues[0] = null;
                    WIN_198_CUSTOM_TABLE.SelectedValues[0] = WIN_198_CUSTOM_TABLE.Values.ElementAt(idx);
                }
            }
            else
            {
                SelectFirstOrder();
            }
        }

        private ICommand deleteCommand;

        public ICommand DeleteCommand
        {
            get
            {
                // Delete, like edit, requires exactly one selected row and an enabled backend
                // button.
                return deleteCommand ?? (deleteCommand = new DelegateCommand(OnDeleteCommand,
                        () => WIN_198_PUSHBUTTON_LOE.Enabled && EntriesSelected()));
            }
        }

        public void OnDeleteCommand()
        {
            PressBackendButton(WIN_198_PUSHBUTTON_LOE.Id);
            // After a delete, the selection moves to the first row rather than to a neighbour of
            // the deleted entry.
            SelectFirstOrder();
        }

        /// <summary>
        /// True only when exactly one value is selected and SelectedValue is also non-null; an
        /// empty or multi-row selection returns false.
        /// </summary>
        private bool EntriesSelected() => WIN_198_CUSTOM_TABLE.SelectedValue != null && WIN_198_CUSTOM_TABLE.SelectedValues.Count == 1;

        public void OnStartSaldoChanged()
        {
            // A null ItemToEdit or an unchanged start balance presses nothing; only
            // StartSaldoHasChanged being true sends button 15.
            if (ItemToEdit?.StartSaldoHasChanged == true)
            {
                PressBackendButton(WIN_198_PUSHBUTTON_STARTSALDO.Id);
            }
        }

        private int PressBackendButton(int buttonId)
        {
            // rc is captured by the lambda and stays 0 unless CallBackend runs the action, in
            // which case it holds the value returned by dlg_button.
            var rc = 0;
            CallBackend(DLG, (db, win) => { rc = db.dlg_button(win, buttonId); });
            return rc;
        }
        #endregion Methods

        /// <summary>
        /// The report footer template, bound to this view model, is attached only while the date
        /// text member is visible. The single grid link is then passed with the document title to
        /// AddPrintTemplate.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>().PrintGrid(link =>
            {
                var linksToPrint = new System.Collections.Generic.List<DevExpress.Xpf.Printing.TemplatedLink>();
                if (WIN_198_TEXT_DATUM.Visible)
                {
                    link.ReportFooterTemplate = ResourceHelper.GetResource<DataTemplate>("ManualAccountEntriesReportFooterTemplate");
                    link.ReportFooterData = this;
                }

                linksToPrint.Add(link);

                return AddPrintTemplate(Common.Resources.Captions.ManualAccount_Print_Document_Title, linksToPrint);
            });
        }
    }
}
