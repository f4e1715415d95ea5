// ReSharper disable UnusedMember.Global

namespace ProfiCash.ViewModels
{
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using ProfiCash.Common.Attributes;
    using ProfiCash.Common.Resources;
    using ProfiCash.Helpers;
    using ProfiCash.Interfaces.Behaviors;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.Base;
    using ProfiCash.Interfaces.ViewModels;
    using ProfiCash.Interfaces.ViewModels.Base;
    using ProfiCash.Services.Base;
    using ProfiCash.ViewModels.Base;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using DevExpress.Xpf.Grid;
    using ProfiCash.Common;
    using ProfiCash.Services;
    using ICustomer = ProfiCash.Interfaces.Models.ICustomer;
    using IService = ProfiCash.Interfaces.Services.Base.IService;
    using IoC = Caliburn.Micro.IoC;

    /// <summary>
    /// Registered as transient, so each resolve of IPositionListViewModel yields a new instance
    /// with its own listener registration, editor state and reload flag.
    /// </summary>
    [IoCRegistration(typeof(IPositionListViewModel), IoCInstantiationType.Transient)]
    public class PositionListViewModel : BackendViewModel, IPositionListViewModel
    {
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class; the WIN_200_ members carry
        /// the same number in their names.
        /// </summary>
        private const int DLG = 200;
        private IPositionService positionListService;

        public event EventHandler OnDetailVisible;

        /// <summary>
        /// The Ids match the numbers sent to dlg_button further down: 9 for print, 10 for delete,
        /// 11 for edit, 12 for new and 13 for the checkbox.
        /// </summary>
        public CaptionMember WIN_200_PUSHBUTTON_FIND { get; } = new CaptionMember { Id = 1, Default = string.Empty };

        public CaptionMember WIN_200_OK { get; } = new CaptionMember { Id = 3, Default = string.Empty };

        public StringMember WIN_200_TEXT_155 { get; } = new StringMember { Id = 4 };

        public SListMember WIN_200_LISTBUTTON_SORT { get; } = new SListMember { Id = 5 };

        public StringMember WIN_200_TEXT_156 { get; } = new StringMember { Id = 6 };

        public SListMember WIN_200_LISTEDIT_SUCH { get; } = new SListMember { Id = 7 };

        public CaptionMember WIN_200_PUSHBUTTON_DATUM { get; } = new CaptionMember { Id = 8, Default = string.Empty };

        public CaptionMember WIN_200_PUSHBUTTON_AKTIVIEREN { get; } = new CaptionMember { Id = 9, Default = Captions.Pos_Mand_druck };

        public CaptionMember WIN_200_PUSHBUTTON_LOE { get; } = new CaptionMember { Id = 10, Default = Captions.Delete };

        public CaptionMember WIN_200_PUSHBUTTON_MEHR { get; } = new CaptionMember { Id = 11, Default = Captions.Edit };

        public CaptionMember WIN_200_PUSHBUTTON_NEU { get; } = new CaptionMember { Id = 12, Default = Captions.New };

        /// <summary>
        /// A change of Checked reaches the backend only after LoadData has attached
        /// Win200Checkbox1OnPropertyChanged.
        /// </summary>
        public CheckbuttonMember WIN_200_CHECKBOX_1 { get; } = new CheckbuttonMember { Id = 13 };

        /// <summary>
        /// After LoadData the selection is reset to the first row; after ReloadData it is restored
        /// by row position.
        /// </summary>
        public TableMember WIN_200_CUSTOM_TABLE { get; } = new TableMember { Id = 14 };

        public CaptionMember WIN_200_GROUPBOX_TABLE { get; } = new CaptionMember { Id = 15, Default = string.Empty };

        public PositionListViewModel()
            : base(Captions.RibbonButton_MandatesCaption)
        {
            this.positionListService = IoC.Get<IPositionService>();
            // Listens with an empty key; OnClosed removes the listener with the same arguments, so
            // the two calls must change together.
            this.positionListService.AddNotifyListener(this.GridDataChanged, string.Empty);
        }
        
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            // Backend requests for this view model go to CustomCallback only after the base
            // initialisation has run.
            this.RegisterCustomCallback(this.CustomCallback);
        }

        private bool showLoadingPanel;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool ShowLoadingPanel
        {
            get
            {
                return this.showLoadingPanel;
            }

            set
            {
                this.showLoadingPanel = value;
                this.RaisePropertyChanged(() => this.ShowLoadingPanel);
            }
        }

        public async Task LoadData()
        {
            // The helper supplies tks; its token goes to Task.Run, so a cancellation stops the
            // backend task only if it has not started yet.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var enabled = this.WIN_200_CHECKBOX_1.Enabled;
                // The checkbox is locked for the load, and its earlier Enabled value is restored
                // in finally together with EndEdit, even when the backend call throws.
                this.WIN_200_CHECKBOX_1.Enabled = false;

                var grid = this.ServiceContainer.GetService<IGridControlService>();
                grid.BeginEdit();
                try
                {
                    // The delegate is empty; all work is left to CallBackend itself with the extra
                    // string argument.
                    await Task.Run(
                        () => this.CallBackend(
                            DLG,
                            (db, ptr) =>
                            {
                            }, "14000"), tks.Token);
                }
                finally
                {
                    grid.EndEdit();
                    this.WIN_200_CHECKBOX_1.Enabled = enabled;
                }

                this.RaisePropertyChanged(() => this.WIN_200_CUSTOM_TABLE);

                // Attached only after the load, so changes to Checked made while loading reach no
                // handler.
                this.WIN_200_CHECKBOX_1.PropertyChanged += this.Win200Checkbox1OnPropertyChanged;

                // With at least one row, the selection becomes exactly the first row; an empty
                // table leaves the selection untouched.
                if (this.WIN_200_CUSTOM_TABLE.Values.Any())
                {
                    var first_val = this.WIN_200_CUSTOM_TABLE.Values[0];
                    this.WIN_200_CUSTOM_TABLE.SelectedValues.Clear();
                    this.WIN_200_CUSTOM_TABLE.SelectedValues.Add(first_val);
                }
            });
        }
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only property names listed in GlobalConstants.S_NOTIFY_ALL trigger a reload;
            // ReloadData itself returns at once if a reload or checkbox round trip is already
            // running.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await this.ReloadData();
            }
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        private bool reloadingData;
        /// <summary>
        /// Turns a user toggle of the checkbox into backend button 13, the checkbox's Id.
        /// reloadingData is shared with ReloadData, so only one of the two backend calls runs at a
        /// time.
        /// </summary>
        private async void Win200Checkbox1OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // WIN_200_CHECKBOX_1
            if (this.reloadingData || propertyChangedEventArgs.PropertyName != nameof(this.WIN_200_CHECKBOX_1.Checked))
            {
                return;
            }

            this.reloadingData = true;
            // Detached first, so the assignment on the next line does not re-enter this handler.
            this.WIN_200_CHECKBOX_1.PropertyChanged -= this.Win200Checkbox1OnPropertyChanged;
            // Reverts the toggle the user just made before the backend is asked to handle button
            // 13.
            this.WIN_200_CHECKBOX_1.Checked = !this.WIN_200_CHECKBOX_1.Checked;

            var enabled = this.WIN_200_CHECKBOX_1.Enabled;
            this.WIN_200_CHECKBOX_1.Enabled = false;

            this.ShowLoadingPanel = true;
            
            var grid = this.ServiceContainer.GetService<IGridControlService>();
            // BeginEdit runs on the application dispatcher; the matching EndEdit in finally runs
            // even when the backend call throws.
            Application.Current.Dispatcher.Invoke(grid.BeginEdit);

            try
            {
                await Task.Run(
                    () => this.CallBackend(
                        DLG,
                        (db, win) =>
                        {
                            db.dlg_button(win, 13);
                        }));
            }
            catch (Exception e)
            {
                // Backend errors are shown in a message box instead of escaping this async void
                // handler.
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(e.Message, Captions.RibbonButton_MandatesCaption);
            }
            finally
            {
                Application.Current.Dispatcher.Invoke(grid.EndEdit);

                this.ShowLoadingPanel = false;

                this.WIN_200_CHECKBOX_1.Enabled = enabled;
                // Reattaching the handler here and clearing the flag last keeps further toggles
                // out until the table has been refreshed.
                this.WIN_200_CHECKBOX_1.PropertyChanged += this.Win200Checkbox1OnPropertyChanged;
                this.RaisePropertyChanged(() => this.WIN_200_CUSTOM_TABLE);

                this.reloadingData = false;
            }
        }

        /// <summary>
        /// Refreshes through button -99 and keeps the selected row by position. Example: with row 3
        /// selected before and at least 4 rows after, row 3 is selected again even if it now holds
        /// another record; with 3 rows or fewer, or nothing selected (-1), the selection is not
        /// set.
        /// </summary>
        public async Task ReloadData()
        {
            if (this.reloadingData)
            {
                // A reload requested while one is running is dropped, not queued.
                return;
            }

            this.reloadingData = true;

            var enabled = this.WIN_200_CHECKBOX_1.Enabled;
            this.WIN_200_CHECKBOX_1.Enabled = false;

            var selectedIndex = -1;
            if (this.WIN_200_CUSTOM_TABLE.SelectedValue != null)
            {
                selectedIndex = this.WIN_200_CUSTOM_TABLE.Values.IndexOf(this.WIN_200_CUSTOM_TABLE.SelectedValue);
            }

            this.ShowLoadingPanel = true;

            var grid = this.ServiceContainer.GetService<IGridControlService>();
            // Grid updates are bracketed on the dispatcher; EndEdit in finally pairs with this
            // call on every path.
            Application.Current.Dispatcher.Invoke(grid.BeginEdit);

            try
            {
                await Task.Run(
                    () => this.CallBackend(
                        DLG,
                        (db, win) =>
                        {
                            db.dlg_button(win, -99);
                        }));
            }
            catch (Exception e)
            {
                // A failed reload is reported in a message box; the finally block still restores
                // the grid, selection, panel and checkbox.
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(e.Message, Captions.RibbonButton_MandatesCaption);
            }
            finally
            {
                Application.Current.Dispatcher.Invoke(grid.EndEdit);

                if (selectedIndex >= 0 && selectedIndex < this.WIN_200_CUSTOM_TABLE.Values.Count)
                {
                    this.WIN_200_CUSTOM_TABLE.SelectedValue = this.WIN_200_CUSTOM_TABLE.Values[selectedIndex];
                }

                this.ShowLoadingPanel = false;

                this.WIN_200_CHECKBOX_1.Enabled = enabled;
                this.RaisePropertyChanged(() => this.WIN_200_CUSTOM_TABLE);

                this.reloadingData = false;
            }
        }

        /// <summary>
        /// Opens the mandate editor in edit mode. GetNewByIban supplies BLZ and KtoNr, and
        /// InitFromModel receives eight tab-separated fields: 131, 0, alias, BLZ, account number,
        /// IBAN and two empty fields. Lookup errors propagate to the caller, which in
        /// open_new_editor reports them and closes the editor.
        /// </summary>
        private void EditMandate(string alias, string iban)
        {
            var edit_mandate = new MandatesViewModel(this, null);
            edit_mandate.InEditMode = true;

            var accountService = IoC.Get<ICustomerAccountService>();
            var account = accountService.GetNewByIban(alias, iban);
            var blz = account.BLZ.ToString();
            var kto = account.KtoNr.ToString();
            edit_mandate.InitFromModel(131 + "\t" + 0 + "\t" + alias + "\t" + blz + "\t" + kto + "\t" + iban + "\t" + "" + "\t" + "");
            this.ItemToEdit = edit_mandate;
        }

        /// <summary>
        /// Dispatches backend requests by the name in s, with t as payload. Every case, including
        /// unknown names, answers "0:". The two editor cases hand their UI work to InvokeDelayed,
        /// while open_dlg_128 shows its dialog directly inside the callback.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            switch (s)
            {
                case "open_dlg_131":
                    this.InvokeDelayed(() =>
                    {
                        var edit_mandate = new MandatesViewModel(this, null);
                        edit_mandate.InEditMode = true;

                        edit_mandate.InitFromModel(t);
                        this.ItemToEdit = edit_mandate;
                        // When the payload left the customer alias empty, alias, name, IBAN and
                        // BIC are filled from Model: the name comes from the customer found by
                        // alias and the BIC from the bank found by the account's BLZ. This
                        // dereferences Model, which this class sets only in open_new_editor.
                        if (string.IsNullOrEmpty(edit_mandate.DLG_131_EDIT_KND_ALIAS.Value))
                        {
                            var cs = IoC.Get<ICustomerService>();
                            var CustomerToEdit = cs.GetByPK(this.Model.Alias);

                            var ca = IoC.Get<ICustomerAccountService>();
                            var CustomerAccountToEdit = ca.GetNewByIban(this.Model.Alias, this.Model.Iban);

                            var bs = IoC.Get<IBankService>();
                            var BankToEdit = bs.GetByPK(CustomerAccountToEdit.BLZ);
                            
                            edit_mandate.DLG_131_EDIT_KND_ALIAS.Value = this.Model.Alias;
                            edit_mandate.DLG_131_EDIT_KND_NAME.Value = CustomerToEdit.Name;
                            edit_mandate.DLG_131_EDIT_IBAN.Value = this.Model.Iban;
                            edit_mandate.DLG_131_EDIT_BIC.Value = BankToEdit.BIC;
                        }
                    });
                    break;
                case "open_new_editor":
                    // The current position is read and then cleared here; when there is none, the
                    // callback does nothing further.
                    var context = Helper.GetDbContext(14000);
                    var position = IoC.Get<IPositionService>().GetCurrent(context);
                    if (position != null)
                    {
                        IoC.Get<IPositionService>().ClearCurrent(context);
                        this.InvokeDelayed(() =>
                        {
                            // Only OrgAlias and OrgIban are set here; after OK the code reads
                            // Alias, Iban, CustomerName and both flags from this Model.
                            this.Model = new MyModel()
                            {
                                OrgAlias = position.Alias,
                                OrgIban = position.IBAN,
                            };
                            var dialog_service = this.ServiceContainer.GetRequiredService<IDialogService>();
                            var result = dialog_service.ShowDialog(
                                MessageButton.OKCancel,
                                Captions.Npw_Title,
                                this);
                            if (result == MessageResult.OK)
                            {
                                // ok becomes false only when creating the account fails; the
                                // mandate editor is then not opened.
                                var ok = true;

                                // A new customer is created with GetNew for the alias, given the
                                // entered name and saved with Update.
                                if (this.Model.IsNewCustomer)
                                {
                                    var customerService = IoC.Get<ICustomerService>();
                                    var customer = customerService.GetNew(this.Model.Alias);
                                    customer.Name = this.Model.CustomerName;
                                    customerService.Update(customer);
                                }

                                if (this.Model.IsNewAccount)
                                {
                                    var accountService = IoC.Get<ICustomerAccountService>();

                                    try
                                    {
                                        var account = accountService.GetNewByIban(this.Model.Alias, this.Model.Iban);
                                        accountService.Update(account);
                                    }
                                    catch (Exception e)
                                    {
                                        // The message adds a hint to create the bank connection
                                        // directly at the payee or payer first.
                                        var extraMessage = "\n\n" + "Die Bankverbindung zum Kunden kann mit dieser IBAN nicht angelegt werden. Bitte versuchen sie zunächst die Bankverbindung direkt beim Zahlungsempfänger/-pflichten anzulegen";
                                        IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(e.Message + extraMessage, "Mandat neu erstellen");
                                        ok = false;
                                    }
                                }
                                
                                if (ok)
                                {
                                    // The detail view is shown before EditMandate; if that throws,
                                    // CloseEditor hides it again and releases the editor.
                                    this.IsDetailVisible = true;
                                    var alias = this.Model.Alias;
                                    var iban = this.Model.Iban;

                                    try
                                    {
                                        this.EditMandate(alias, iban);
                                    }
                                    catch (Exception e)
                                    {
                                        IoC.Get<IMainWindowViewModel>().ShowMessageBoxError($"Fehler beim Erstellen eines Mandates.\n\n{e.Message}", "Mandat neu erstellen");
                                        this.CloseEditor();
                                    }
                                }
                            }
                        });
                    }
                    break;
                case "open_dlg_128":
                    // Resolved, initialised with payload t, shown through the navigation service
                    // and disposed once ShowDialog returns.
                    var dlg = IoC.Get<IAsk128DialogViewModel>();
                    dlg.InitFromModel(t);
                    var nav = IoC.Get<INavigationService>();
                    nav.ShowDialog(Captions.Cim_Titel, dlg);
                    dlg.Dispose();
                    break;
            }
            return "0:";
        }

        private MandatesViewModel itemToEdit;
        public MandatesViewModel ItemToEdit
        {
            get
            {
                return this.itemToEdit;
            }

            set
            {
                // Set raises the change notification for the editor binding; CloseEditor writes
                // the backing field directly instead.
                this.Set(ref this.itemToEdit, value, nameof(this.ItemToEdit));
            }
        }


        /// <summary>
        /// Starts at -1; while it is negative, IsDetailVisible reports null. RowClick raises it
        /// step by step: -1 to 0, 0 to 1, 1 to 2, and only the fourth click reaches the closing
        /// logic.
        /// </summary>
        private int initializationCounter = -1;
        private bool? isDetailVisible = false;
        /// <summary>
        /// null means not yet initialised; RowClick and RowDoubleClick then neither close nor open
        /// the editor.
        /// </summary>
        public bool? IsDetailVisible
        {
            get
            {
                if (this.initializationCounter < 0)
                {
                    return null;
                }

                return this.isDetailVisible;
            }

            set
            {
                this.Set(ref this.isDetailVisible, value, nameof(this.IsDetailVisible));
            }
        }

        /// <summary>
        /// Printing always covers all rows, never just the selection.
        /// </summary>
        public bool PrintOnlySelectedRows => false;

        private GenericGridRowData LastSelectedValue = null;
        
        /// <summary>
        /// Hides the detail, lets the editor run its OnClosed, then drops it through the backing
        /// field, so no ItemToEdit notification is raised here.
        /// </summary>
        public void CloseEditor()
        {
            this.IsDetailVisible = false;
            this.ItemToEdit?.OnClosed();
            this.itemToEdit = null;
        }

        /// <summary>
        /// Sends button 11 for edit or 12 for new, the Ids of MEHR and NEU. The detail is shown and
        /// OnDetailVisible is raised, with null sender and args, only after the backend call
        /// returns.
        /// </summary>
        public void OpenEditor(bool edit)
        {
            this.CallBackend(
                DLG,
                (db, win) =>
                {
                    db.dlg_button(win, edit ? 11 : 12);
                });

            this.IsDetailVisible = true;
            this.OnDetailVisible?.Invoke(null, null);
        }

        public override void OnClosed()
        {
            // An open editor is closed first; the grid listener is removed before the base cleanup
            // runs.
            if (this.ItemToEdit != null)
            {
                this.CloseEditor();
            }

            this.positionListService.RemoveNotifyListener(this.GridDataChanged, string.Empty);
            base.OnClosed();
        }

        /// <summary>
        /// A double-click first closes an open editor. Because CloseEditor sets the flag to false,
        /// the second check then reopens the editor in edit mode for the current selection; with no
        /// selection it stays closed.
        /// </summary>
        private void RowDoubleClick(RowDoubleClickEventArgs e)
        {
            if (this.IsDetailVisible.HasValue)
            {
                if (this.IsDetailVisible.Value)
                {
                    this.CloseEditor();
                }
            }
            
            if (this.IsDetailVisible.HasValue)
            {
                if (!this.IsDetailVisible.Value)
                {
                    var table = this.WIN_200_CUSTOM_TABLE;
                    // A row counts as selected if SelectedValues is non-empty or SelectedValue is
                    // set.
                    var any = table.SelectedValues.Count > 0 || table.SelectedValue != null;

                    if (any)
                    {
                        this.LastSelectedValue = table.SelectedValue;
                        this.OpenEditor(true);
                    }
                }
            }
        }

        private System.Windows.Input.ICommand rowDoubleClickCommand;
        /// <summary>
        /// Each command is created on first read and then cached, here and for the commands below.
        /// </summary>
        public System.Windows.Input.ICommand RowDoubleClickCommand
            => this.rowDoubleClickCommand ?? (this.rowDoubleClickCommand = new ProfiCash.Common.DelegateCommand<RowDoubleClickEventArgs>(this.RowDoubleClick));

        /// <summary>
        /// The first three clicks only advance initializationCounter; later clicks close an open
        /// editor without opening another.
        /// </summary>
        private void RowClick()
        {
            if (this.initializationCounter <= 1)
            {
                this.initializationCounter++;
                return;
            }

            if (this.IsDetailVisible.HasValue)
            {
                if (this.IsDetailVisible.Value)
                {
                    this.CloseEditor();
                }
            }
        }

        private System.Windows.Input.ICommand rowClickCommand;
        public System.Windows.Input.ICommand RowClickCommand
            => this.rowClickCommand ?? (this.rowClickCommand = new ProfiCash.Common.DelegateCommand(this.RowClick));



        private System.Windows.Input.ICommand newCommand;
        /// <summary>
        /// CanExecute follows NEU's Enabled flag.
        /// </summary>
        public System.Windows.Input.ICommand NewCommand
            => this.newCommand ??
               (this.newCommand = new ProfiCash.Common.DelegateCommand(this.OnNewCommand, () => this.WIN_200_PUSHBUTTON_NEU.Enabled));

        /// <summary>
        /// null until assigned; open_new_editor replaces it with a fresh instance each time.
        /// </summary>
        public MyModel Model { get; set; }

        /// <summary>
        /// Sends only button 12; unlike OpenEditor(false), it neither shows the detail nor raises
        /// OnDetailVisible.
        /// </summary>
        public void OnNewCommand()
        {
            this.CallBackend(
                DLG,
                (db, win) =>
                {
                    db.dlg_button(win, 12);
                });
        }
        private System.Windows.Input.ICommand editCommand;
        /// <summary>
        /// CanExecute follows MEHR's Enabled flag; execution goes through OpenEditor(true), so the
        /// detail view is shown as well.
        /// </summary>
        public System.Windows.Input.ICommand EditCommand
            => this.editCommand ??
               (this.editCommand = new ProfiCash.Common.DelegateCommand(this.OnEditCommand, () => this.WIN_200_PUSHBUTTON_MEHR.Enabled));

        public void OnEditCommand()
        {
            this.OpenEditor(true);
        }

        private System.Windows.Input.ICommand deleteCommand;
        /// <summary>
        /// CanExecute follows LOE's Enabled flag; button 10 is LOE's Id.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
            => this.deleteCommand ??
               (this.deleteCommand = new ProfiCash.Common.DelegateCommand(this.OnDeleteCommand,
                   () => this.WIN_200_PUSHBUTTON_LOE.Enabled));

        public void OnDeleteCommand()
        {
            this.CallBackend(
                DLG,
                (db, win) =>
                {
                    db.dlg_button(win, 10); //loeschen
                });
        }

        /// <summary>
        /// Button 9 is AKTIVIEREN's Id, and CanExecutePrintCommand follows that same button's
        /// Enabled flag.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            this.CallBackend(
                DLG,
                (db, win) =>
                {
                    db.dlg_button(win, 9); //Mandatsbrief drucken
                });
        }

        

        protected override bool CanExecutePrintCommand()
            => this.WIN_200_PUSHBUTTON_AKTIVIEREN.Enabled;

        private System.Windows.Input.ICommand viewLoadedCommand;
        public System.Windows.Input.ICommand ViewLoadedCommand
            => this.viewLoadedCommand ??
               (this.viewLoadedCommand = new ProfiCash.Common.DelegateCommand(this.ViewLoaded, () => true));

        /// <summary>
        /// Navigates the wizard to "SelectCustomerPage", passing the current Model (null unless
        /// assigned earlier) and this view model.
        /// </summary>
        public void ViewLoaded()
        {
            var ws = this.ServiceContainer.GetRequiredService<IWizardService>();
            ws.Navigate("SelectCustomerPage", null, Model, this);
        }
    }
}
