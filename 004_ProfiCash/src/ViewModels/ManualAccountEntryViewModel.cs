/*
 * Drives the backend dialog DLG to create or edit one manual account entry; the bound members
 * mirror the dialog's fields, and button presses are forwarded to the backend through
 * PressBackendButton. InitFromModel opens the dialog, sets the payment type from the loaded sign
 * field, subscribes to category changes and snapshots the field values. DoClose compares the
 * fields with that snapshot before discarding edits to an existing entry. Saving sends button 1
 * only for a non-zero amount, while closing sends button 2 and resets the start balance from the
 * parent view model when it is shown.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Data.Extensions;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IManualAccountEntryViewModel), IoCInstantiationType.InstancePerDependency)]
    public class ManualAccountEntryViewModel : BackendViewModel, IManualAccountEntryViewModel
    {
        #region Class ManualAccountEntryViewModelData
        /// <summary>
        /// Snapshot of the editable values, taken after loading and compared later to detect
        /// unsaved changes.
        /// </summary>
        private class ManualAccountEntryViewModelData : IComparable<ManualAccountEntryViewModelData>
        {
            public DateTime EntryDate { get; set; }
            public decimal Amount { get; set; }
            public string Info { get; set; }
            public string Category { get; set; }
            public string Subcategory { get; set; }
            public decimal StartSaldo { get; set; }

            /// <summary>
            /// Only tells equal from different: returns 0 when all six values match (strings
            /// compared ordinally), otherwise 1, also for a null other, so it defines no ordering.
            /// </summary>
            public int CompareTo(ManualAccountEntryViewModelData other)
            {
                if (other == null)
                {
                    return 1;
                }
                bool conditions = false;
                conditions |= EntryDate != other.EntryDate;
                conditions |= Amount != other.Amount;
                conditions |= !string.Equals(Info, other.Info, StringComparison.Ordinal);
                conditions |= !string.Equals(Category, other.Category, StringComparison.Ordinal);
                conditions |= !string.Equals(Subcategory, other.Subcategory, StringComparison.Ordinal);
                conditions |= StartSaldo != other.StartSaldo;

                return conditions ? 1 : 0;
            }
        }
        #endregion 

        #region "CONSTANTS"
        private static int DLG = 156;
        private static string Payment = Captions.ManualAccount_Payment;
        private static string ReceiptOfPayment = Captions.ManualAccount_ReceiptOfPayment;
        #endregion

        private ManualAccountEntryViewModelData originalData;
        private int selectedZahlungsArt;
        /// <summary>
        /// A new list on each get, always Payment then ReceiptOfPayment, so index 0 means payment
        /// and 1 means receipt; SelectedZahlungsArt is an index into it.
        /// </summary>
        public List<string> ZahlungsArten
        {
            get { return new List<string>() { Payment, ReceiptOfPayment }; }
        }
        public int SelectedZahlungsArt
        {
            get { return selectedZahlungsArt; }
            // Setting the index also rewrites the sign field: 0 gives "-", 1 gives "+", and an
            // index TryGetValue finds no item for, such as -1 from IndexOf, falls back to "-".
            set
            {
                Set(ref selectedZahlungsArt, value);
                if (ZahlungsArten.TryGetValue(selectedZahlungsArt, out _))
                {
                    DLG_156_EDIT_SH.Value = Payment == ZahlungsArten[SelectedZahlungsArt] ? "-" : "+";
                }
                else
                {
                    DLG_156_EDIT_SH.Value = "-";
                }
            }
        }

        private decimal startSaldo;
        private bool showStartSaldo;
        private ICommand speichernCommand;
        private ICommand beendenCommand;
        private ICommand closingCommand;
        private ICommand kategorieChangedCommand;
        private IManualAccountEntriesViewModel parentViewModel;
        private decimal initStartSaldo;

        /// <summary>
        /// True once StartSaldo differs from the value taken from the parent at construction or at
        /// the last cancel.
        /// </summary>
        public bool StartSaldoHasChanged => initStartSaldo != StartSaldo;
        public decimal StartSaldo 
        {
            get => startSaldo;
            set => Set(ref startSaldo, value);
        }
        public bool ShowStartSaldo
        {
            get => showStartSaldo;
            set => Set(ref showStartSaldo, value);
        }
        /// <summary>
        /// Builds the signed amount by prefixing the sign field to the amount's text, e.g. "-" and
        /// 12.50 give "-12.50", parsed as -12.50; unparsable text yields 0.
        /// </summary>
        public decimal Betrag
        {
            get
            {
                if (decimal.TryParse((DLG_156_EDIT_SH.Value + DLG_156_EDIT_BETRAG.Value.ToString()).Trim(), out decimal result))
                {
                    return result;
                }
                return 0m;
            }
        }
        /// <summary>
        /// False until KategorieChanged first runs, so the first category change keeps the
        /// subcategory and every later one clears it.
        /// </summary>
        private bool IsClearingUnterkategorie { get; set; }
        public bool IsEditExisting { get; set; }

        /// <summary>
        /// Like the other commands, created on first access and always executable.
        /// </summary>
        public ICommand SpeichernCommand
        {
            get
            {
                if (speichernCommand == null)
                {
                    speichernCommand = new DelegateCommand(() => { DoSpeichern(); }, () => { return true; });
                }
                return speichernCommand;
            }
        }
        public ICommand BeendenCommand
        {
            get
            {
                if (beendenCommand == null)
                {
                    beendenCommand = new DelegateCommand(() => { DoBeenden(); }, () => { return true; });
                }
                return beendenCommand;
            }
        }
        public ICommand ClosingCommand
        {
            get
            {
                if (closingCommand == null)
                {
                    closingCommand = new DelegateCommand<CancelEventArgs>(x => { DoClose(x) ; }, x => { return true; });
                }
                return closingCommand;
            }
        }
        public ICommand KategorieChangedCommand
        {
            get
            {
                if (kategorieChangedCommand == null)
                {
                    kategorieChangedCommand = new DelegateCommand(() => { KategorieChanged(); }, () => { return true; });
                }
                return kategorieChangedCommand;
            }
        }

        #region UI-BINDED PROPERTIES
        /// <summary>
        /// Each Id matches a control of the backend dialog; PressBackendButton takes the same ids,
        /// e.g. 1 here for saving, 2 for DLG_CANCEL and 13 for the category list.
        /// </summary>
        public CaptionMember DLG_156_PUSHBUTTON_SPEI { get; } = new CaptionMember
        {
            Id = 1,
            Default = Captions.SaveCaption
        };
        public StringMember DLG_156_TEXT_DATUM { get; } = new StringMember
        {
            Id = 3
        };
        public DateMember DLG_156_EDIT_DATUM { get; } = new DateMember
		{ 
            Id = 4
		};
        public CaptionMember DLG_156_PUSHBUTTON_DATUM { get; } = new CaptionMember
        {
            Id = 5,
            Default = ""
        };
        public CaptionMember DLG_156_PUSHBUTTON_WKZ { get; } = new CaptionMember
        {
            Id = 6,
            Default = ""
        };
        public StringMember DLG_156_TEXT_BETRAG { get; } = new StringMember
        {
            Id = 7
        };
        public DecimalMember DLG_156_EDIT_BETRAG { get; } = new DecimalMember
        {
            Id = 8
        };
        public StringMember DLG_156_EDIT_SH { get; } = new StringMember
        {
            Id = 9
        };
        public StringMember DLG_156_TEXT_INFO { get; } = new StringMember
        {
            Id = 10
        };
        public EditSListMember DLG_156_LISTEDIT_INFO { get; } = new EditSListMember
        {
            Id = 11
        };
        public StringMember DLG_156_TEXT_KAT { get; } = new StringMember
        {
            Id = 12
        };
        public EditSListMember DLG_156_LISTEDIT_KAT { get; } = new EditSListMember
        {
            Id = 13
        };
        public StringMember DLG_156_TEXT_UKAT { get; } = new StringMember
        {
            Id = 14
        };
        public EditSListMember DLG_156_LISTEDIT_UKAT { get; } = new EditSListMember
        {
            Id = 15
        };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember
        {
            Id = 2,
            Default = Captions.Quit
        };
        #endregion

        public bool ShowCommandButtons { get; set; } = true;

        /// <summary>
        /// Cleared after a successful edit save, so the close that follows skips the discard prompt
        /// and the backend cancel.
        /// </summary>
        private bool IsCancellationNeeded { get; set; } = true;
        /// <summary>
        /// A null title falls back to the ribbon caption. The start balance is copied twice:
        /// StartSaldo is edited, initStartSaldo stays the reference for StartSaldoHasChanged.
        /// </summary>
        public ManualAccountEntryViewModel(IManualAccountEntriesViewModel parentViewModel, string title = null) : base(title ?? Captions.RibbonButton_ManualAccountEntry)
        {
            this.parentViewModel = parentViewModel;
            ShowStartSaldo = parentViewModel.ShowStartSaldo;
            if (ShowStartSaldo)
            {
                StartSaldo = parentViewModel.StartSaldo;
                initStartSaldo = parentViewModel.StartSaldo;
            }
        }
        /// <summary>
        /// The base receives an empty string while t goes to CallBackend; the open callback does
        /// nothing, and any return code other than 1 throws DlgCreateException.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");

            if (parentViewModel != null)
            {
                helper.ViewModel = parentViewModel;
            }

            int rcWKZDlgOpen = CallBackend(DLG, (db, win) => { 
            }, t);
            if (rcWKZDlgOpen != 1)
            {
                throw new DlgCreateException(0);
            }

            // The loaded sign decides the payment type: "+" selects receipt, anything else
            // payment, and the SelectedZahlungsArt setter then writes the sign back in normalized
            // form.
            if (DLG_156_EDIT_SH.Value == "+")
            {
                SelectedZahlungsArt = ZahlungsArten.IndexOf(ReceiptOfPayment);
            }
            else
            {
                SelectedZahlungsArt = ZahlungsArten.IndexOf(Payment);
            }

            // The handler is attached after loading and the snapshot is taken last, so
            // originalData holds the values as the dialog opened.
            DLG_156_LISTEDIT_KAT.PropertyChanged += DLG_156_LISTEDIT_KAT_Changed;
            originalData = GetDataFromControls();
        }

        private ManualAccountEntryViewModelData GetDataFromControls()
        {
            var data = new ManualAccountEntryViewModelData
            {
                EntryDate = DLG_156_EDIT_DATUM.Value,
                Amount = DLG_156_EDIT_BETRAG.Value,
                Info = DLG_156_LISTEDIT_INFO.SelectedItem,
                Category = DLG_156_LISTEDIT_KAT.SelectedItem,
                Subcategory = DLG_156_LISTEDIT_UKAT.SelectedItem,
                StartSaldo = StartSaldo
            };

            return data;
        }

        /// <summary>
        /// Each change of the selected category is passed to the backend as a press of id 13, the
        /// category list's Id.
        /// </summary>
        private void DLG_156_LISTEDIT_KAT_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DLG_156_LISTEDIT_KAT.SelectedItem))
            {
                PressBackendButton(13);
            }
        }

        private void KategorieChanged()
        {
            if (IsClearingUnterkategorie)
            {
                DLG_156_LISTEDIT_UKAT.SelectedItem = null;
            }

            IsClearingUnterkategorie = true;
        }
        /// <summary>
        /// Writes the start balance in unsigned-amount-plus-sign form, e.g. -250 gives amount 250
        /// and sign "-", zero counts as "+", then sends button 1 and returns the backend's code
        /// without the zero-amount check of DoSpeichern.
        /// </summary>
        public int SaveStartSaldo()
        {
            DLG_156_EDIT_BETRAG.Value = Math.Abs(StartSaldo);
            DLG_156_EDIT_SH.Value = StartSaldo >= 0 ? "+" : "-";

            return PressBackendButton(1);
        }

        public void DoSpeichern()
        {
            if (CanBeSaved())
            {
                // Button 1 is the save button (DLG_156_PUSHBUTTON_SPEI). When the backend does not
                // accept the save, the entry is left as it is and the dialog stays open.
                if (PressBackendButton(1) <= 0)
                {
                    return;
                }

                // Resetting the amount to 0 leaves a new-entry dialog open for the next entry, and
                // CanBeSaved refuses another save until a new amount is entered.
                DLG_156_EDIT_BETRAG.Value = 0;

                if (IsEditExisting)
                {
                    string message = "Die manuelle Buchung wurde aktualisiert";

                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, DisplayName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);

                    // With no snapshot IsDirty reports false, and IsCancellationNeeded false makes
                    // DoClose do nothing, so Close neither prompts nor sends button 2.
                    originalData = null;
                    IsCancellationNeeded = false;

                    Close();
                    return;
                }
            }
            else 
            {
                // The currency text comes from the DLG_156_PUSHBUTTON_WKZ caption.
                string message = $"Eine Buchung mit 0,00 {DLG_156_PUSHBUTTON_WKZ.Value} ist nicht möglich.\nGeben Sie einen gültigen Betrag ein.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, DisplayName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }
        }
        /// <summary>
        /// Checks the unsigned amount field only, so the sign plays no part.
        /// </summary>
        private bool CanBeSaved()
        {
            return Math.Abs(DLG_156_EDIT_BETRAG.Value) > 0;
        }

        private void DoBeenden()
        {
            Close();
        }
        /// <summary>
        /// Acts only while IsCancellationNeeded holds. Asks only when an existing entry is being
        /// edited and its fields changed; answering No sets x.Cancel, keeping the window open.
        /// Otherwise the start balance is restored from the snapshot and button 2 is sent to the
        /// backend.
        /// </summary>
        private void DoClose(CancelEventArgs x)
        {
            if (IsCancellationNeeded)
            {
                bool doCancel = true;
                if (IsEditExisting && IsDirty())
                {
                    string message = $"Die manuelle Buchung wurde geändert. Möchten Sie wirklich beenden?";
                    MessageBoxResult dr = IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, DisplayName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                    doCancel = dr == MessageBoxResult.Yes;
                }

                x.Cancel = !doCancel;
                if (doCancel)
                {
                    if (ShowStartSaldo)
                    {
                        StartSaldo = originalData.StartSaldo;
                    }

                    DoCancel(2);
                }
            }
        }

        /// <summary>
        /// The finally block resets the start balance and its reference from the parent even when
        /// the backend call throws; the backend's return code is not used.
        /// </summary>
        private void DoCancel(int action)
        {
            try
            {
                var done = PressBackendButton(action);
            }
            finally
            {
                if (ShowStartSaldo)
                {
                    StartSaldo = parentViewModel.StartSaldo;
                    initStartSaldo = parentViewModel.StartSaldo;
                }
            }
        }

        /// <summary>
        /// Reports false whenever no snapshot exists, e.g. after a successful edit save.
        /// </summary>
        private bool IsDirty()
        {
            bool isDirty = false;

            if (originalData != null)
            {
                var data = GetDataFromControls();
                isDirty = originalData.CompareTo(data) != 0;
            }

            return isDirty;
        }

        /// <summary>
        /// rc stays 0 unless the callback runs and sets it; CallBackend's own return value is
        /// ignored, and callers treat values of 0 or less as not accepted.
        /// </summary>
        private int PressBackendButton(int buttonId)
        {
            int rc = 0;
            CallBackend(DLG, (db, win) => {
                rc = db.dlg_button(win, buttonId);
            }, "");

            return rc;
        }
    }
}
