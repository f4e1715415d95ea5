/*
 * Presents backend dialog DLG, a table with count, sum and balance fields. InitFromModel registers
 * a custom callback and opens the dialog, and each public member mirrors one backend control by
 * its Id. Commands press backend buttons: create presses 1, cancel presses 2, and both the
 * not-execute command and a row double-click press 3. The table's column events are hooked in the
 * constructor, so the column numbered 3 gets an amount cell style. In dialog mode the view is
 * capped at 1200 wide by 900 high.
 */
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;


namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDtazvProcessingDispatcherViewModel), IoCInstantiationType.PerRequest)]
    public class DtazvProcessingDispatcherViewModel : BackendViewModel, IDtazvProcessingDispatcherViewModel
    {
        /// <summary>
        /// Dialog number used by every CallBackend call below.
        /// </summary>
        private const int DLG = 249;

        public DtazvProcessingDispatcherViewModel() : base(Captions.RibbonButton_JobExecutionCaption)
        {
            // Subscribed here, before InitFromModel opens the dialog, so every column the table
            // adds afterwards passes through ColumnInfoAdded.
            WIN_249_CUSTOM_TABLE.ColumnInfoAdded += ColumnInfoAdded;
        }

        private void ColumnInfoAdded(object sender, GenericTableMember.ColumnInfoAddedEventArgs columnInfoAddedEventArgs)
        {
            // Only column number 3 is given the named cell style; every other column keeps its
            // default style.
            if (columnInfoAddedEventArgs.ColumnNumber == 3)
            {
                ColumnInfo columnInfo = columnInfoAddedEventArgs.NewColumnInfo;
                columnInfo.CellStyleKey = "AmountDetailCellStyle";
            }
        }

        public override void InitFromModel(System.String t = "")
        {
            base.InitFromModel();
            // Applies the same caps as the ViewMode setter, for a view that is already in dialog
            // mode when it is initialised.
            if (ViewMode == ViewMode.Dialog)
            {
                this.MaxHeight = 900;
                this.MaxWidth = 1200;
            }

            // Registered before the dialog is opened, so any callback made while it opens can
            // reach CustomCallback.
            RegisterCustomCallback(CustomCallback);

            // The empty delegate does no work; the call only reaches dialog DLG with the text t.
            CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
            }, t);
        }

        public override ViewMode ViewMode
        {
            get => base.ViewMode;
            set
            {
                // Caps are set before the base setter runs. Switching to another mode leaves caps
                // set earlier in place.
                if (value == ViewMode.Dialog)
                {
                    this.MaxHeight = 900;
                    this.MaxWidth = 1200;
                }
                base.ViewMode = value;
            }
        }

        private string CustomCallback(string s, string t)
        {
            if (s == "open")
            {
                this.InvokeDelayed(() =>
                {
                });
            }
            // Every message, "open" or not, gets the reply "0:".
            return "0:";
        }

        #region Commands
        private ICommand createCommand;
        public ICommand CreateCommand
        {
            get
            {
                // Created on first use and cached; it can always execute.
                return createCommand ?? (createCommand = new DelegateCommand(DoCreate, () => true));
            }
        }

        private ICommand notExecuteCommand;
        public ICommand NotExecuteCommand
        {
            get
            {
                return notExecuteCommand ?? (notExecuteCommand = new DelegateCommand(DoNotExecute, () => true));
            }
        }

        private ICommand rowDoubleClickCommand;
        public ICommand RowDoubleClickCommand
        {
            get
            {
                // Typed command that receives the grid's RowDoubleClickEventArgs; RowDoubleClick
                // does not read them.
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClick));
            }
        }

        private ICommand rowClickCommand;
        public ICommand RowClickCommand
        {
            get
            {
                return rowClickCommand ?? (rowClickCommand = new DelegateCommand(RowClick));
            }
        }

        protected override void ExecuteCancelCommand()
        {
            CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
                // Button 2 is WIN_CANCEL. The view closes whatever this returns, unlike DoCreate.
                int rc = db.dlg_button(win, 2);
            });
            Close();
        }

        private void DoCreate()
        {
            int rc = 0;
            int ok = 0;
            ok = CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
                // Button 1 is WIN_249_PUSHBUTTON_SPEI. Only a return of 2 closes the view, with
                // Close called inside the backend callback; any other code leaves the view open.
                rc = db.dlg_button(win, 1);
                if (rc == 2)
                {
                    Close();
                }
            });
        }

        private void DoNotExecute()
        {
            int ok = 0;
            ok = CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
                // Button 3 is WIN_249_PUSHBUTTON_NICHT.
                int rc = db.dlg_button(win, 3);
            });
        }

        private void RowDoubleClick(RowDoubleClickEventArgs e)
        {
            CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
                // A double-click presses the same button 3 as NotExecuteCommand, whichever row was
                // clicked.
                int rc = db.dlg_button(win, 3);
            });
        }

        private void RowClick()
        {
        }
        #endregion

        public CaptionMember WIN_249_PUSHBUTTON_SPEI { get; } = new CaptionMember
        {
            Id = 1,
            Default = Captions.DtazvProcessingDispatcher_BTN_ERSTELLEN
        };
        public CaptionMember WIN_249_TEXT_24 { get; } = new CaptionMember
        {
            Id = 4,
            Default = Captions.DtazvProcessingDispatcher_HEADER_INFO
        };
        public CaptionMember WIN_249_GROUPBOX_TABLE { get; } = new CaptionMember
        {
            Id = 17,
            Default = string.Empty
        };
        /// <summary>
        /// Its columns pass through ColumnInfoAdded as the table adds them.
        /// </summary>
        public TableMember WIN_249_CUSTOM_TABLE { get; } = new TableMember
        {
            Id = 18,
        };
        public CaptionMember WIN_249_PUSHBUTTON_NICHT { get; } = new CaptionMember
        {
            Id = 3,
            Default = Captions.DtazvProcessingDispatcher_BTN_AUFTRAEGE_AUSFUEHREN
        };
        /// <summary>
        /// DeferredPropertyChangeEvents is switched off here and on the sum and balance members
        /// below.
        /// </summary>
        public StringMember WIN_249_TEXT_ANZAHL { get; } = new StringMember
        {
            Id = 5,
            DeferredPropertyChangeEvents = false
        };
        public CaptionMember WIN_249_TEXT_28 { get; } = new CaptionMember
        {
            Id = 7,
            Default = Captions.DtazvProcessingDispatcher_SALDO_VOM
        };
        public StringMember WIN_249_TEXT_SUM_DEM { get; } = new StringMember
        {
            Id = 6,
            DeferredPropertyChangeEvents = false
        };
        public CaptionMember WIN_249_TEXT_111 { get; } = new CaptionMember
        {
            Id = 8,
            Default = Captions.DtazvProcessingDispatcher_DEM
        };
        public StringMember WIN_249_TEXT_SUM_EUR { get; } = new StringMember
        {
            Id = 9,
            DeferredPropertyChangeEvents = false
        };
        public CaptionMember WIN_249_TEXT_31 { get; } = new CaptionMember
        {
            Id = 10,
            Default = Captions.DtazvProcessingDispatcher_EUR
        };
        public CaptionMember WIN_249_TEXT_32 { get; } = new CaptionMember
        {
            Id = 11,
            Default = Captions.DtazvProcessingDispatcher_AUFTRAEGE
        };
        public CaptionMember WIN_249_TEXT_33 { get; } = new CaptionMember
        {
            Id = 12,
            DeferredPropertyChangeEvents = false,
            Default = Captions.DtazvProcessingDispatcher_SALDO_NACH_ABZUG
        };
        /// <summary>
        /// Starts hidden, as does WIN_249_TEXT_SALDO_DEM_AB; the EUR members do not set Visible.
        /// </summary>
        public StringMember WIN_249_TEXT_SALDO_DEM { get; } = new StringMember
        {
            Id = 13,
            DeferredPropertyChangeEvents = false,
            Visible = false
        };
        public StringMember WIN_249_TEXT_SALDO_EUR { get; } = new StringMember
        {
            Id = 14,
            DeferredPropertyChangeEvents = false
        };
        public StringMember WIN_249_TEXT_SALDO_DEM_AB { get; } = new StringMember
        {
            Id = 15,
            DeferredPropertyChangeEvents = false,
            Visible = false
        };
        public StringMember WIN_249_TEXT_SALDO_EUR_AB { get; } = new StringMember
        {
            Id = 16,
            DeferredPropertyChangeEvents = false
        };
        public CaptionMember WIN_249_TEXT_42 { get; } = new CaptionMember
        {
            Id = 19,
            Default = string.Empty
        };
        /// <summary>
        /// Id 2 is the button that ExecuteCancelCommand presses before closing.
        /// </summary>
        public CaptionMember WIN_CANCEL { get; } = new CaptionMember
        {
            Id = 2,
            Default = string.Empty
        };
    }
}
