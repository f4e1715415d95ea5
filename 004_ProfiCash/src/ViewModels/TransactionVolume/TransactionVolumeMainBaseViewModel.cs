namespace ProfiCash.ViewModels.TransactionVolume
{
    using Caliburn.Micro;
    using DevExpress.Data;
    using DevExpress.Mvvm;
    using DevExpress.Utils.Localization;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using ProfiCash.Common;
    using ProfiCash.Common.Collections;
    using ProfiCash.Common.Resources;
    using ProfiCash.Helpers;
    using ProfiCash.Interfaces.Behaviors;
    using ProfiCash.Interfaces.Common;
    using ProfiCash.Interfaces.DragAndDrop;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Models.TransactionVolume;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.TransactionVolume;
    using ProfiCash.Interfaces.ViewModels;
    using ProfiCash.Interfaces.ViewModels.Base;
    using ProfiCash.Interfaces.ViewModels.TransactionVolume;
    using ProfiCash.Properties;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// A base implementation of <see cref="ITransactionVolumeMainBaseViewModel"/>.
    /// </summary>
    public abstract class TransactionVolumeMainBaseViewModel : TransactionVolumeBaseViewModel, ITransactionVolumeMainBaseViewModel
    {
        #region Fields

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="RowDoubleClickCommand"/>.
        /// </summary>
        protected ICommand rowDoubleClickCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="DetailRowDoubleClickCommand"/>.
        /// </summary>
        protected ICommand detailRowDoubleClickCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="EditCommand"/>.
        /// </summary>
        protected ICommand editCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="VhuDeleteCommand"/>.
        /// </summary>
        protected ICommand vhuDeleteCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="FilterChangedCommand"/>.
        /// </summary>
        private ICommand filterChangedCommand;

        /// <summary>
        /// The current <see cref="ITransactionVolumeItemViewModel"/>.
        /// </summary>
        protected ITransactionVolumeItemViewModel selectedItemViewModel;

        /// <summary>
        /// The <see cref="ISplitEntryService"/>.
        /// </summary>
        protected readonly ISplitEntryService splitEntryService;

        /// <summary>
        /// The <see cref="IBalanceService"/>.
        /// </summary>
        protected IBalanceService balanceService;

        /// <summary>
        /// The <see cref="IVhuService"/>.
        /// </summary>
        protected IVhuService vhuService;

        /// <summary>
        /// A "helper" bool field which contains the current state whether <see cref="ITransactionVolumeItemViewModelBase.IsExpanded"/> of all
        /// <see cref="ITransactionVolumeItemViewModel.ItemViewModels"/> are <c>true</c>, <c>false</c> or in a mixed state.
        /// </summary>
        protected bool? allMasterRowsExpanded;

        /// <summary>
        /// The start saldo.
        /// </summary>
        protected decimal startSaldo;

        /// <summary>
        /// The end saldo.
        /// </summary>
        protected decimal endSaldo;

        /// <summary>
        /// The sum of the outflows.
        /// </summary>
        protected decimal sumOutflow;

        /// <summary>
        /// The sum of the inflows.
        /// </summary>
        protected decimal sumInflow;

        /// <summary>
        /// The value for <see cref="SplitEntriesVisible"/>.
        /// </summary>
        protected bool? splitEntriesVisible = false;

        /// <summary>
        /// The current <see cref="ISplitEntriesEditorViewModel"/>.
        /// </summary>
        protected ISplitEntriesEditorViewModel splitEntriesEditorViewModel;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="CreatePaymentOrderCommand"/>.
        /// </summary>
        private ICommand createPaymentOrderCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="HistoryCommand"/>.
        /// </summary>
        private ICommand historyCommand;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="MatchCommand"/>.
        /// </summary>
        private ICommand matchCommand;

        /// <summary>
        /// The current selected <see cref="ISplitEntryItemViewModel"/>.
        /// </summary>
        private ISplitEntryItemViewModel selectedDetailItemViewModel;

        /// <summary>
        /// <see cref="IHistory"/> items beeing used to create splits if possible.
        /// </summary>
        private IEnumerable<IHistory> historyItems;

        /// <summary>
        /// The <see cref="System.Windows.Input.ICommand"/> implementation for <see cref="GenerateCustomSummaryCommand"/>.
        /// </summary>
        public ICommand generateCustomSummaryCommand;

        /// <summary>
        /// The current <see cref="IVhuItemViewModel"/>.
        /// </summary>
        protected IVhuItemViewModel selectedVhuItemViewModel;

        /// <summary>
        /// The sorted collection of <see cref="IVhuItemViewModel"/>.
        /// </summary>
        protected ObservableRangeCollection<IVhuItemViewModel> sortedVhuItemViewModels;

        /// <summary>
        /// The multiselected collection of <see cref="IVhuItemViewModel"/>.
        /// </summary>
        protected ObservableRangeCollection<IVhuItemViewModel> selectedVhuItemViewModels;

        /// <summary>
        /// The collection of <see cref="IVhuItemViewModel"/>.
        /// </summary>
        protected ObservableRangeCollection<IVhuItemViewModel> vhuItemViewModels;

        /// <summary>
        /// The collection of <see cref="SelectedItemViewModels"/>.
        /// </summary>
        protected ObservableRangeCollection<ITransactionVolumeItemViewModel> selectedItemViewModels;

        /// <summary>
        /// The collection of <see cref="IColumnInfo"/>.
        /// </summary>
        protected ObservableCollection<IColumnInfo> vhuColumns;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets or sets the current selected item, the <see cref="ITransactionVolumeItemViewModel"/>.
        /// </summary>
        /// <value>
        /// The current selected item, the <see cref="ITransactionVolumeItemViewModel"/>.
        /// </value>
        public ITransactionVolumeItemViewModel SelectedItemViewModel
        {
            get
            {
                return this.selectedItemViewModel;
            }

            set
            {
                // Selecting a booking clears the pending payment selection; the two selections are
                // mutually exclusive, and the null check prevents the two setters from recursing
                // into each other.
                if(value != null)
                {
                    SelectedVhuItemViewModel = null;
                }

                this.selectedItemViewModel = value;

                RaisePropertyChanged(() => SelectedItemViewModel);
            }
        }

        /// <summary>
        /// Gets or sets the current selected <see cref="ISplitEntryItemViewModel"/>.
        /// </summary>
        /// <value>
        /// The current selected <see cref="ISplitEntryItemViewModel"/>.
        /// </value>
        public ISplitEntryItemViewModel SelectedDetailItemViewModel
        {
            get
            {
                return this.selectedDetailItemViewModel;
            }

            set
            {
                this.selectedDetailItemViewModel = value;

                RaisePropertyChanged(() => SelectedDetailItemViewModel);
            }
        }

        /// <summary>
        /// Gets or sets the start saldo.
        /// </summary>
        /// <value>
        /// The start saldo.
        /// </value>
        public decimal StartSaldo
        {
            get
            {
                return this.startSaldo;
            }

            set
            {
                if(this.startSaldo != value)
                {
                    this.startSaldo = value;
                
                    RaisePropertyChanged(() => StartSaldo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the end saldo.
        /// </summary>
        /// <value>
        /// The end saldo.
        /// </value>
        public decimal EndSaldo
        {
            get
            {
                return this.endSaldo;
            }

            set
            {
                if(this.endSaldo != value)
                {
                    this.endSaldo = value;
                
                    RaisePropertyChanged(() => EndSaldo);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ISplitEntryItemViewModel"/> are visible or not.
        /// </summary>
        /// <value>
        /// The <see cref="ISplitEntryItemViewModel"/> visible state which is calculated based on the current <see cref="ItemViewModels"/>
        /// and their <see cref="ITransactionVolumeItemViewModelBase.IsExpanded"/> state.
        /// </value>
        public bool? SplitEntriesVisible
        {
            get
            {
                return this.splitEntriesVisible;
            }

            set
            {
                if(this.splitEntriesVisible != value)
                {
                    // Handlers are detached while the flag and AllMasterRowsExpanded change so
                    // that expand notifications raised by items during the switch do not re-enter
                    // UpdateSplitEntriesVisibleState and overwrite the value being set; they are
                    // attached again after PropertyChanged is raised.
                    this.ChangeExpandedChangeEventHandler(this.ItemViewModels, register: false);

                    this.splitEntriesVisible = value;
                    this.AllMasterRowsExpanded = value;

                    RaisePropertyChanged(() => SplitEntriesVisible);

                    this.ChangeExpandedChangeEventHandler(this.ItemViewModels, register: true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current selected item, the <see cref="IVhuItemViewModel"/>.
        /// </summary>
        /// <value>
        /// The current selected item, the <see cref="IVhuItemViewModel"/>.
        /// </value>
        public IVhuItemViewModel SelectedVhuItemViewModel
        {
            get
            {
                return this.selectedVhuItemViewModel;
            }

            set
            {
                // Mirror of SelectedItemViewModel: a non-null pending payment selection clears the
                // booking selection, and assigning null does not touch the other one.
                if(value != null)
                {
                    SelectedItemViewModel = null;
                }

                this.selectedVhuItemViewModel = value;

                RaisePropertyChanged(() => SelectedVhuItemViewModel);
            }
        }

        /// <summary>
        /// Sets a value indicating whether the <see cref="ISplitEntryItemViewModel"/> should be visible or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if <see cref="ISplitEntryItemViewModel"/> should be visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowSplitEntriesVisibleChecked
        {
            set
            {
                // Assigning the current value again is ignored so the setting is not saved
                // needlessly; after the view model is destroyed binding updates are dropped so a
                // closing view cannot overwrite the saved setting.
                if(this.IsDestroyed || value == this.SplitEntriesVisible)
                {
                    return;
                }
                
                // The choice is persisted before the visible state changes, so
                // UpdateSplitEntriesVisibleState falls back to this value when no item has sub
                // items.
                Settings.Default.SplitEntriesVisibleChecked = value;
                Settings.Default.Save();

                this.SplitEntriesVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the current shown payment order state.
        /// </summary>
        /// <value>
        /// The current shown payment order state.
        /// </value>
        public bool IsShowSentPaymentOrderChecked
        {
            get
            {
                return Settings.Default.SentPaymentOrderChecked;
            }

            set
            {
                if(this.IsDestroyed)
                {
                    return;
                }
                
                Settings.Default.SentPaymentOrderChecked = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the payment grid splitter is shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the payment grid splitter is enabled and sent payment orders are shown; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowPaymentGridSplitter
        {
            get
            {
                // The splitter is only reported as shown when sent payment orders are shown as
                // well, even if the splitter setting alone is enabled.
                if(Settings.Default.PaymentGridSplitter && Settings.Default.SentPaymentOrderChecked)
                {
                    return true;
                }


                return false;
            }

            set
            {
                if(this.IsDestroyed)
                {
                    return;
                }

                Settings.Default.PaymentGridSplitter = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="ISplitEntriesEditorViewModel"/>.
        /// </summary>
        /// <value>
        /// The current <see cref="ISplitEntriesEditorViewModel"/>.
        /// </value>
        public ISplitEntriesEditorViewModel SplitEntriesEditorViewModel
        {
            get
            {
                return this.splitEntriesEditorViewModel;
            }

            set
            {
                this.splitEntriesEditorViewModel = value;

                RaisePropertyChanged(() => this.SplitEntriesEditorViewModel);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all master items are expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if all master items are expanded; otherwise, <c>false</c>.
        /// </value>
        public bool? AllMasterRowsExpanded
        {
            get
            {
                return this.allMasterRowsExpanded;
            }

            set
            {
                this.allMasterRowsExpanded = value;

                RaisePropertyChanged(() => AllMasterRowsExpanded);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current user has "split entries" permission or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if the user has "split entries" permission; otherwise, <c>false</c>.
        /// </value>
        public bool HasSplitEntriesPermission
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets a value indicating whether the current user has history permission or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if the user has history permission; otherwise, <c>false</c>.
        /// </value>
        public bool HasHistoryPermission
        {
            get;
            protected set;
        }

        /// <summary>
        /// Name of the <see cref="IDetailContents.DetailContents"/> property for calling it based on reflection.
        /// </summary>
        /// <value>
        /// Name of the <see cref="IDetailContents.DetailContents"/> property.
        /// </value>
        public string DetailContentsPropertyName
        {
            get
            {
                return "DetailContents";
            }
        }

        /// <summary>
        /// Gets the command to expand the <see cref="ISplitEntryItemViewModel"/> on <see cref="RowDoubleClickCommand"/>.
        /// </summary>
        public ICommand RowDoubleClickCommand
        {
            get
            {
                return this.rowDoubleClickCommand ?? (this.rowDoubleClickCommand = new ProfiCash.Common.DelegateCommand<RowDoubleClickEventArgs>(OnRowDoubleClick));
            }
        }

        /// <summary>
        /// Gets the command to expand the <see cref="ISplitEntryItemViewModel"/> on <see cref="RowDoubleClickCommand"/>.
        /// </summary>
        public ICommand DetailRowDoubleClickCommand
        {
            get
            {
                return this.detailRowDoubleClickCommand ?? (this.detailRowDoubleClickCommand = new ProfiCash.Common.DelegateCommand<RowDoubleClickEventArgs>(OnDetailRowDoubleClick));
            }
        }

        /// <summary>
        /// Gets the command to edit the selected <see cref="ISplitEntryItemViewModel"/>.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                return this.editCommand ?? (this.editCommand = new ProfiCash.Common.DelegateCommand(Edit, CanEdit));
            }
        }

        /// <summary>
        /// Gets the command to deleted the selected <see cref="ISplitEntryItemViewModel"/>.
        /// </summary>
        public ICommand VhuDeleteCommand
        {
            get
            {
                return this.vhuDeleteCommand ?? (this.vhuDeleteCommand = new ProfiCash.Common.DelegateCommand(VhuDelete, CanVhuDelete));
            }
        }

        /// <summary>
        /// Gets the command to create a new payment order from transaction volume.
        /// </summary>
        public ICommand CreatePaymentOrderCommand
        {
            get
            {
                return this.createPaymentOrderCommand ?? (this.createPaymentOrderCommand = new ProfiCash.Common.DelegateCommand(CreatePaymentOrder, CanCreatePaymentOrder));
            }
        }

        /// <summary>
        /// Gets the command to create splits based on history.
        /// </summary>
        public ICommand HistoryCommand
        {
            get
            {
                return this.historyCommand ?? (this.historyCommand = new ProfiCash.Common.DelegateCommand(ExecuteHistoryCommand, CanExecuteHistoryCommand));
            }
        }

        /// <summary>
        /// Gets the command to uncouple and couple <see cref="IHistory"/> items to <see cref="ITransactionVolume"/>.
        /// </summary>
        public ICommand MatchCommand
        {
            get
            {
                return this.matchCommand ?? (this.matchCommand = new ProfiCash.Common.DelegateCommand(ExecuteMatchCommand, CanExecuteMatchCommand));
            }
        }

        /// <summary>
        /// Gets the command to update the <see cref="TransactionVolumeBaseViewModel.FilteredItemViewModels"/> on <see cref="FilterChangedCommand"/>.
        /// </summary>
        public ICommand FilterChangedCommand
        {
            get
            {
                return this.filterChangedCommand ?? (this.filterChangedCommand = new ProfiCash.Common.DelegateCommand(this.UpdateSplitEntriesVisibleState));
            }
        }

        /// <summary>
        /// Gets the command to create etc. custom summary values.
        /// </summary>
        public ICommand GenerateCustomSummaryCommand
        {
            get
            {
                return this.generateCustomSummaryCommand ?? (this.generateCustomSummaryCommand = new ProfiCash.Common.DelegateCommand<CustomSummaryEventArgs>((x) => this.GenerateCustomSummary(x)));
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="ITransactionVolumeItemViewModel"/>.
        /// </summary>
        /// <value>
        /// The <see cref="ITransactionVolumeItemViewModel"/> which are currently selected and displaed.
        /// </value>
        public ObservableRangeCollection<ITransactionVolumeItemViewModel> SelectedItemViewModels
        {
            get
            {
                return this.selectedItemViewModels ?? (this.selectedItemViewModels = new ObservableRangeCollection<ITransactionVolumeItemViewModel>());
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="IVhuItemViewModel"/> sorted by group criteria.
        /// </summary>
        /// <value>
        /// The <see cref="IVhuItemViewModel"/> which are currently rendered.
        /// </value>
        public ObservableRangeCollection<IVhuItemViewModel> SortedVhuItemViewModels
        {
            get
            {
                return this.sortedVhuItemViewModels ?? (this.sortedVhuItemViewModels = new ObservableRangeCollection<IVhuItemViewModel>());
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="IVhuItemViewModel"/> which are currently selected and displaed.
        /// </summary>
        /// <value>
        /// The <see cref="IVhuItemViewModel"/> which are currently selected and displaed.
        /// </value>
        public ObservableRangeCollection<IVhuItemViewModel> SelectedVhuItemViewModels
        {
            get
            {
                return this.selectedVhuItemViewModels ?? (this.selectedVhuItemViewModels = new ObservableRangeCollection<IVhuItemViewModel>());
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="IVhuItemViewModel"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IVhuItemViewModel"/> which are currently rendered.
        /// </value>
        public ObservableRangeCollection<IVhuItemViewModel> VhuItemViewModels
        {
            get
            {
                return this.vhuItemViewModels ?? (this.vhuItemViewModels = new ObservableRangeCollection<IVhuItemViewModel>());
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="IColumnInfo"/> which are currently rendered.
        /// </summary>
        /// <value>
        /// The <see cref="IColumnInfo"/> which are currently rendered.
        /// </value>
        public ObservableCollection<IColumnInfo> VhuColumns
        {
            get
            {
                return this.vhuColumns ?? (this.vhuColumns = new ObservableCollection<IColumnInfo>());
            }
        }

        #endregion // Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionVolumeMainBaseViewModel"/> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="transactionVolumeService">The <see cref="ITransactionVolumeService"/>.</param>
        /// <param name="balanceService">The <see cref="IBalanceService"/>.</param>
        /// <param name="vhuService">The <see cref="IVhuService"/>.</param>
        public TransactionVolumeMainBaseViewModel(string caption, ITransactionVolumeService transactionVolumeService, IBalanceService balanceService, IVhuService vhuService)
            : base(caption, transactionVolumeService)
        {
            this.balanceService = balanceService;
            this.vhuService = vhuService;

            this.ItemViewModels.CollectionChanged += this.ItemViewModels_CollectionChanged;

            this.splitEntryService = IoC.Get<ISplitEntryService>();

            IAccessControlService accessControlService = IoC.Get<IAccessControlService>();
            IUser user = IoC.Get<IUserService>().GetCurrentUser();
            this.HasSplitEntriesPermission = accessControlService.HasSplitEntryPermission(user);
            // History access also requires split entry permission, because the history command can
            // create split entries.
            this.HasHistoryPermission = accessControlService.HasPermission(FunctionIDs.ShowOrderHistoryButton.ToString(), user) && this.HasSplitEntriesPermission;
            // Controls whether printed transaction reports carry the start and end balance footer.
            this.PrintDocumentStartEndSaldo = accessControlService.HasPermission(FunctionIDs.AccountBalancesButton.ToString(), user);

            IGlobalChangeNotifyRegistry registry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // Both listeners must be removed again in OnClosed with the same hint and property,
            // otherwise the registry keeps this view model alive and keeps calling it after close.
            registry.AddListener(this.OnDataChangedHandler, "ITransactionVolume", string.Empty);
            registry.AddListener(this.OnDataChangedHandler, "UpdateExpanded", string.Empty);

            // Replaces the process-wide DevExpress grid localizer, which affects every grid
            // control in the application, not only this one.
            XtraLocalizer<GridControlStringId>.Active = new GridControlLocalizerEx();
        }

        /// <summary>
        /// Calls when the current <see cref="TransactionVolumeMainBaseViewModel"/> is being closed.
        /// </summary>
        public override void OnClosed()
        {
            IGlobalChangeNotifyRegistry registry = IoC.Get<IGlobalChangeNotifyRegistry>();

            registry.RemoveListener(this.OnDataChangedHandler, "ITransactionVolume", string.Empty);
            registry.RemoveListener(this.OnDataChangedHandler, "UpdateExpanded", string.Empty);

            base.OnClosed();
        }

        /// <summary>
        /// A method that decides whether <paramref name="dragableItem"/> can be dragged.
        /// </summary>
        /// <param name="itemsSource">The current source of the items.</param>
        /// <param name="dragableItem">The dragable item.</param>
        /// <returns>A value indicating whether the current drag can be started or not.</returns>
        public bool CanDrag(object itemsSource, IDragableItem dragableItem)
        {
            return true;
        }

        /// <summary>
        /// Sets the <see cref="IHistory"/> items into the viewmodels field for reseting the value after ExecuteHistoryCommand is finished '.
        /// </summary>
        /// <param name="historyItems">The <see cref="IHistory"/> items.</param>
        /// <remarks>
        /// ¡¡¡INFO: Call to this method will be made in an async task!!!.
        /// </remarks>.
        public void CreateSplitEntriesFromHistoryCallback(IEnumerable<IHistory> historyItems)
        {
            this.historyItems = historyItems;
        }

        /// <summary>
        /// Updates the <see cref="SplitEntriesVisible"/> to an explicit value or if the value is <c>null</c> calculates its value.
        /// </summary>
        protected void UpdateSplitEntriesVisibleState()
        {
            try
            {
                // Without split entry permission the split rows are always hidden, regardless of
                // the saved setting or item state.
                if(!this.HasSplitEntriesPermission)
                {
                    this.SplitEntriesVisible = false;
                    return;
                }

                // Only the sorted (displayed) items that actually have split entries count; items
                // without sub items cannot be expanded and would otherwise force a false result.
                IEnumerable<ITransactionVolumeItemViewModel> items = this.SortedItemViewModels.Where(x => x.HasSubItems);

                // The names are swapped relative to their meaning: this variable holds the first
                // expanded item and the next one holds the first collapsed item, so both non-null
                // means a mixed state.
                ITransactionVolumeItemViewModel collapsed = items.FirstOrDefault(x => x.IsExpanded);
                ITransactionVolumeItemViewModel expanded = items.FirstOrDefault(x => !x.IsExpanded);

                // if all items with sub items are expanded we set the bool value to "true"
                // if all items with sub items are collapsed we set the bool value to "false"
                // if there are expanded items and collapsed items we set the bool value to "null"
                this.SplitEntriesVisible = collapsed != null && expanded == null ? true :
                                           collapsed == null && expanded != null ? false :
                                           items.Any() ? null :
                                           Settings.Default.SplitEntriesVisibleChecked;
            }
            catch(Exception e)
            {
                // Failures are only logged at debug level, so SplitEntriesVisible keeps its
                // previous value when the calculation throws.
                Log.Debug("UpdateSplitEntriesVisibleState: " + e.ToString());
            }
        }

        /// <summary>
        /// Converts a given <see cref="ITransactionVolume"/> into its corresponding <see cref="ITransactionVolumeItemViewModel"/>.
        /// </summary>
        /// <param name="model">The <see cref="ITransactionVolume"/> to convert.</param>
        /// <returns>
        /// The converted <see cref="ITransactionVolumeItemViewModel"/>.
        /// </returns>
        protected ITransactionVolumeItemViewModel ConvertMethod(ITransactionVolume model)
        {
            ITransactionVolumeItemViewModel viewmodel = IoC.Get<ITransactionVolumeItemViewModel>();
            viewmodel.InitFromModel(model);
            return viewmodel;
        }


        /// <summary>
        /// Converts a given <see cref="ISplitEntry"/> into its corresponding <see cref="ISplitEntryItemViewModel"/>.
        /// </summary>
        /// <param name="model">The <see cref="ISplitEntry"/> to convert.</param>
        /// <returns>
        /// The converted <see cref="ISplitEntryItemViewModel"/>.
        /// </returns>
        protected ISplitEntryItemViewModel ConvertSubItemMethod(ISplitEntry model)
        {
            ISplitEntryItemViewModel viewmodel = IoC.Get<ISplitEntryItemViewModel>();
            viewmodel.InitFromModel(model);
            return viewmodel;
        }

        /// <summary>
        /// A method that decides whether the <see cref="SelectedItemViewModel"/> can be edited or not.
        /// </summary>
        /// <returns>A value indicating whether the <see cref="ISplitEntryItemViewModel"/> can be edited or not.</returns>
        protected bool CanEdit()
        {
            return this.SelectedItemViewModels.Count == 1;
        }

        /// <summary>
        /// A method that decides whether the <see cref="SelectedVhuItemViewModel"/> can be deleted or not.
        /// </summary>
        /// <returns>A value indicating whether the <see cref="IVhuItemViewModel"/> can be edited or not.</returns>
        protected bool CanVhuDelete()
        {
            return this.SelectedVhuItemViewModels.Count == 1;
        }

        /// <summary>
        /// Edits the current <see cref="SelectedItemViewModel"/>.
        /// </summary>
        protected void Edit()
        {
            IoC.Get<IMainWindowViewModel>().ShowTransactionVolume(this, this.SortedItemViewModels, this.SelectedItemViewModel);
        }

        /// <summary>
        /// Deletes the current <see cref="SelectedVhuItemViewModel"/>.
        /// </summary>
        protected void VhuDelete()
        {
            if(SelectedVhuItemViewModel.Datum.HasValue == false )
            {
                return;
            }

            if(SelectedVhuItemViewModel.lfdnr != null && IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Vhu_DeleteMessage, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                IVhu vhu = this.vhuService.GetByPK(SelectedVhuItemViewModel.Datum.Value, SelectedVhuItemViewModel.lfdnr.Value);
                this.vhuService.Delete(vhu);
                VhuItemViewModels.Remove(SelectedVhuItemViewModel);
            }
        }

        /// <summary>
        /// A method that decides whether the <see cref="SelectedItemViewModel"/> can be edited or not.
        /// </summary>
        /// <returns>A value indicating whether the <see cref="ISplitEntryItemViewModel"/> can be edited or not.</returns>
        private bool CanCreatePaymentOrder()
        {
            return this.SelectedItemViewModels.Count == 1;
        }

        /// <summary>
        /// Creates the new payment order from current transaction volume.
        /// </summary>
        private void CreatePaymentOrder()
        {
            IoC.Get<IMainWindowViewModel>().CreateNewPaymentEditorViewFromTransactionVolume(this.SelectedItemViewModel.DataStore.Model);
        }

        /// <summary>
        /// Is called when a <see cref="ITransactionVolumeMainBaseViewModel"/> has been changed which is also shown in this <see cref="ITransactionVolumeGridViewModel"/>.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ChangeArgs"/> instance containing the event data.</param>
        private void OnDataChangedHandler(object sender, ChangeArgs e)
        {
            if(e.Hint == "ITransactionVolume")
            {
                if(e.PropertyName == "item")
                {
                    var oldTV = e.OldValue as ITransactionVolume;
                    var newTV = e.NewValue as ITransactionVolume;

                    // The selected item is identified by the full key of number, alias, booking
                    // date and time, because the replaced item is a new instance and the selection
                    // must be restored onto it afterwards.
                    var isCurrentSelectedItem = oldTV != null && this.SelectedItemViewModel != null &&
                                                this.SelectedItemViewModel.lfdnr == oldTV.lfdnr &&
                                                this.SelectedItemViewModel.Alias == oldTV.Alias &&
                                                this.SelectedItemViewModel.BuDat == oldTV.BuDat &&
                                                this.SelectedItemViewModel.Zeit == oldTV.Zeit;

                    // oldTV is dereferenced here before its null check on the next condition, so
                    // the message must always carry an ITransactionVolume as old value.
                    var oldItem = this.ItemViewModels.FirstOrDefault(x => x.Alias == oldTV.Alias && x.BuDat == oldTV.BuDat && x.lfdnr == oldTV.lfdnr && x.Zeit == oldTV.Zeit);

                    if(oldTV != null && newTV != null && oldItem != null)
                    {
                        ITransactionVolumeItemViewModel newItem = this.ConvertMethod(newTV);

                        // The expand state is read before the old item is replaced, since the new
                        // instance starts collapsed.
                        bool isExpanded = oldItem.IsExpanded;

                        if(isCurrentSelectedItem)
                        {
                            // The selection is cleared before replacing so the grid does not keep
                            // pointing at the removed instance; it is set to the new item after
                            // the replacement.
                            this.SelectedItemViewModel = null;
                        }

                        if(this.HasSplitEntriesPermission)
                        {
                            // Split entries are loaded only with permission; newItem.lfdnr and
                            // BuDat must have values here or Value throws.
                            newItem.SubItemViewModels.AddRange(this.splitEntryService.GetSplitEntriesForSpecificTransactionVolume<ISplitEntryItemViewModel>(newItem.lfdnr.Value, newItem.Alias, newItem.BuDat.Value, this.ConvertSubItemMethod));
                            newItem.HasSubItems = newItem.SubItemViewModels.Any();
                        }

                        // Replace raises CollectionChanged, which unhooks ExpandedChanged from the
                        // old item and hooks it on the new one.
                        this.ItemViewModels.Replace(oldItem, newItem);
                        this.SortedItemViewModels.Replace(oldItem, newItem);

                        if(newItem.HasSubItems)
                        {
                            // re-inits the current IsExpanded state in the new item
                            // to make sure that all other item's still have their IsExpanded state
                            newItem.IsExpanded = isExpanded || (SplitEntriesVisible.HasValue && SplitEntriesVisible.Value);
                        }

                        if(isCurrentSelectedItem)
                        {
                            this.SelectedItemViewModel = newItem;
                        }

                        this.UpdateSplitEntriesVisibleState();
                    }
                }
                else if(e.PropertyName == "list")
                {
                    // A "list" change reloads all data instead of patching single items.
                    this.LoadData();
                }
            }
            else if(e.Hint == "UpdateExpanded" && e.PropertyName == "IsExpanded")
            {
                ITransactionVolume newTV = e.NewValue as ITransactionVolume;
                // Items are matched by sequence number only here, unlike the "item" branch, which
                // also compares alias, date and time; newTV must not be null.
                ITransactionVolumeItemViewModel viewmodel = this.ItemViewModels.FirstOrDefault(x => x.lfdnr == newTV.lfdnr);
                if(viewmodel != null)
                {
                    // The item is expanded only when it has split entries and the saved setting
                    // asks for visible split entries; otherwise it is collapsed.
                    viewmodel.IsExpanded = viewmodel.HasSubItems && Settings.Default.SplitEntriesVisibleChecked;
                }

                this.UpdateSplitEntriesVisibleState();
            }
        }

        /// <summary>
        /// A method that executes the history command.
        /// </summary>
        private async void ExecuteHistoryCommand()
        {
            if(this.SelectedVhuItemViewModel != null)
            {
                // A pending payment opens its historical order only when its history number is
                // positive; null or zero does nothing.
                if(this.SelectedVhuItemViewModel.H_VON_NR != null)
                {
                    if(this.SelectedVhuItemViewModel.H_VON_NR > 0)
                    {
                        this.OpenHistoricalOrderEditor(this.SelectedVhuItemViewModel.H_VON_NR.Value, this.SelectedVhuItemViewModel.U_Alias);
                    }
                }
            }
            else
            {
                if(this.SelectedDetailItemViewModel != null && this.SelectedDetailItemViewModel.HisLfdnr != null && this.SelectedDetailItemViewModel.HisLfdnr > 0)
                {
                    // Inside this branch the selected detail item always has a positive history
                    // number, so the fallback to the first sub item is never reached.
                    long hisLfdNr = this.SelectedDetailItemViewModel != null && this.SelectedDetailItemViewModel.HisLfdnr > 0 ? this.SelectedDetailItemViewModel.HisLfdnr.Value :
                                    this.SelectedItemViewModel.SubItemViewModels[0].HisLfdnr.Value;

                    string alias = this.SelectedDetailItemViewModel != null ? this.SelectedDetailItemViewModel.Alias :
                                   this.SelectedItemViewModel != null ? this.SelectedItemViewModel.Alias :
                                   this.Account.Alias;

                    this.OpenHistoricalOrderEditor(hisLfdNr, alias);
                }
                else if(this.SelectedItemViewModel != null && this.SelectedItemViewModel.HasSubItems
                        && this.SelectedItemViewModel.SubItemViewModels[0].HisLfdnr != null
                        && this.SelectedItemViewModel.SubItemViewModels[0].HisLfdnr > 0)
                {
                    // SelectedDetailItemViewModel may still be set here with no positive history
                    // number; it is then skipped for the number, but its alias still takes
                    // precedence over the booking's alias.
                    long hisLfdNr = this.SelectedDetailItemViewModel != null && this.SelectedDetailItemViewModel.HisLfdnr > 0 ? this.SelectedDetailItemViewModel.HisLfdnr.Value :
                                    this.SelectedItemViewModel.SubItemViewModels[0].HisLfdnr.Value;

                    string alias = this.SelectedDetailItemViewModel != null ? this.SelectedDetailItemViewModel.Alias :
                                   this.SelectedItemViewModel != null ? this.SelectedItemViewModel.Alias :
                                   this.Account.Alias;

                    this.OpenHistoricalOrderEditor(hisLfdNr, alias);
                }
                else if(IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreateSplitEntriesFromHistoryMessage, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    // Cleared first so a dialog closed without a selection leaves nothing from an
                    // earlier run; the dialog fills it through
                    // CreateSplitEntriesFromHistoryCallback.
                    this.historyItems = null;
                    await IoC.Get<IMainWindowViewModel>().ShowDialog<IHistoricalOrderGridViewModel>(vm =>
                    {
                        vm.InitForSplitEntryCreation(this.Account.Alias, this.CreateSplitEntriesFromHistoryCallback);
                    });
                    // Runs only after the dialog has been awaited, so the history items chosen by
                    // the callback are available.
                    this.CreateSplitEntriesFromHistory();
                }
            }
        }

        /// <summary>
        /// Opens the historical order editor.
        /// </summary>
        /// <param name="hisLfdNr">The history lfd nr.</param>
        /// <param name="alias">The alias.</param>
        private async void OpenHistoricalOrderEditor(long hisLfdNr, string alias)
        {
            IHistoryService service = IoC.Get<IHistoryService>();
            IHistory model = service.GetByLfdNrAndAlias(hisLfdNr, alias);
            if(model != null)
            {
                IHistoryItemViewModel viewmodel = IoC.Get<IHistoryItemViewModel>();
                viewmodel.InitFromModel(model);

                await IoC.Get<IMainWindowViewModel>().SelectAndReplaceViewModelIfExists<IHistoricalOrderEditorViewModel>(vm =>
                {
                    vm.HistoryItem = viewmodel;
                    vm.OriginalItemViewModel = viewmodel;
                    vm.Parent = null;
                });
            }
            else
            {
                // A history number with no matching record for the alias shows an information
                // message instead of opening an editor.
                IoC.Get<IMainWindowViewModel>().ShowMessageBox($"Keine Zuordnung mit lfd. Nr. {hisLfdNr} möglich!", $"Historischer Auftrag {hisLfdNr}", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// A method that decides whether the history command can be executed or not.
        /// </summary>
        /// <returns>True or false depending on the command can be executed or not.</returns>
        private bool CanExecuteHistoryCommand()
        {
            // With one selected booking or one pending payment the command stays enabled even
            // without a history link, because it can then offer split creation from history.
            return (this.SelectedDetailItemViewModel != null && this.SelectedDetailItemViewModel.HisLfdnr != null && this.SelectedDetailItemViewModel.HisLfdnr > 0) ||
                   this.SelectedItemViewModels.Count == 1 ||
                   this.SelectedVhuItemViewModels.Count == 1;
        }

        /// <summary>
        /// A method that executes the match command.
        /// </summary>
        private async void ExecuteMatchCommand()
        {
            await IoC.Get<IMainWindowViewModel>().ShowDialog<IManualAccountEntriesMatchingViewModel>(vm =>
            {
                vm.Init(this.SelectedItemViewModel.DataStore.Model);
            });

            IGlobalChangeNotifyRegistry registry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // The same model is passed as old and new value so OnDataChangedHandler rebuilds the
            // row and reloads its split entries after matching.
            registry.RaisePropertyChanged("item", null, "ITransactionVolume", string.Empty, this.SelectedItemViewModel.DataStore.Model, this.SelectedItemViewModel.DataStore.Model);
        }

        /// <summary>
        /// A method that decides whether the match command can be executed or not.
        /// </summary>
        /// <returns>True or false depending on the command can be executed or not.</returns>
        private bool CanExecuteMatchCommand()
        {
            return this.SelectedItemViewModels.Count == 1;
        }

        /// <summary>
        /// Creates <see cref="ISplitEntry"/> entries from <see cref="historyItems"/>.
        /// </summary>
        private void CreateSplitEntriesFromHistory()
        {
            // Nothing happens for a null or empty selection, for example when the history dialog
            // was cancelled.
            if(this.historyItems == null || this.historyItems.Any() == false)
            {
                return;
            }

            // The signed sum of the chosen orders is compared with the booking's signed amount; on
            // a mismatch the user must confirm before splits are created. For example, two
            // transfers of 40 and 60 give -100, which matches a booking of -100.
            decimal historyItemsSum = this.historyItems.Sum(x => this.GetAmountFromHistoryItem(x));

            if(historyItemsSum != this.SelectedItemViewModel.BetragVZ && IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreateSplitEntriesFromHistorySumMismatchMessage, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
            {
                return;
            }

            ISplitEntryService splitEntryService = IoC.Get<ISplitEntryService>();
            IHistoryService historyService = IoC.Get<IHistoryService>();

            // New split numbers continue after the highest existing one, starting at 1 when the
            // booking has no numbered split entries; for existing numbers 1 and 3 the next one is
            // 4.
            int nextSplLfdnr = this.SelectedItemViewModel.SubItemViewModels.Any(x => x.SplLfdnr.HasValue) ? this.SelectedItemViewModel.SubItemViewModels.Where(x => x.SplLfdnr.HasValue).Max(x => x.SplLfdnr.Value) : 0;

            IConfigurationService configurationService = IoC.Get<IConfigurationService>();
            // Configuration selects the split text: 1 takes purpose line 1, 2 takes purpose line
            // 2, any other value takes the name.
            int splitInfoType = configurationService.GetValue<int>("SPLITBUCHUNG_MIT_ZWECK", "INI", ConfigFile.ProfiCash);

            foreach(IHistory historyItem in this.historyItems)
            {
                ISplitEntry newSplitEntry = splitEntryService.Create();
                newSplitEntry.Alias = this.SelectedItemViewModel.Alias;
                newSplitEntry.BuDat = this.SelectedItemViewModel.BuDat.Value;
                newSplitEntry.Zeit = this.SelectedItemViewModel.Zeit.GetValueOrDefault();
                newSplitEntry.lfdnr = this.SelectedItemViewModel.lfdnr.Value;
                switch(splitInfoType)
                {
                    case 1:
                        newSplitEntry.Info = historyItem.Zweck1;
                        break;
                    case 2:
                        newSplitEntry.Info = historyItem.Zweck2;
                        break;
                    default:
                        newSplitEntry.Info = historyItem.EName;
                        break;
                }

                newSplitEntry.Kategorie = historyItem.Kategorie;
                newSplitEntry.UKategorie = historyItem.UKategorie;
                newSplitEntry.Betrag = this.GetAmountFromHistoryItem(historyItem);
                newSplitEntry.WKZ = historyItem.WKZ;
                newSplitEntry.SplLfdnr = ++nextSplLfdnr;
                newSplitEntry.HisLfdnr = historyItem.LfdNr;

                // The history entry is linked back to the new split and to the booking's key so
                // the pair can be found from either side.
                historyItem.SplLfdnr = newSplitEntry.SplLfdnr;

                // if this was not an existing history in DB, all this fields are null!
                historyItem.UmsBuDat = this.SelectedItemViewModel.BuDat.Value;
                historyItem.UmsLfdnr = this.SelectedItemViewModel.lfdnr.Value;
                historyItem.UmsZeit = this.SelectedItemViewModel.Zeit.GetValueOrDefault();

                // Each split and its history entry are saved per pass; on the first failure the
                // loop stops, leaving the entries saved so far in the database, and no change
                // notification is raised.
                if(splitEntryService.Update(newSplitEntry) == false || historyService.Update(historyItem) == false)
                {
                    IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                    return;
                }
            }

            IGlobalChangeNotifyRegistry registry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // Same model as old and new value, so the booking row is rebuilt and shows the new
            // split entries.
            registry.RaisePropertyChanged("item", null, "ITransactionVolume", string.Empty, this.SelectedItemViewModel.DataStore.Model, this.SelectedItemViewModel.DataStore.Model);
        }

        /// <summary>
        /// Gets the amount from history item.
        /// </summary>
        /// <param name="item">The <see cref="IHistory"/> item.</param>
        /// <returns> If the order is Ü returns negative amount, otherwise the original amount.</returns>
        private decimal GetAmountFromHistoryItem(IHistory item)
        {
            ITextService textService = IoC.Get<ITextService>();
            string orderType = textService.GetOrderTypeByTxtKey(item.TxtSchl);
            // Order types containing "Ü" are treated as outflows and negated; all other amounts
            // keep their stored sign.
            return orderType.Contains("Ü") ? -item.Betrag : item.Betrag;
        }

        /// <inheritdoc />
        protected override void ExecutePrintCommand()
        {
            // current grid
            if(this.SelectedVhuItemViewModels.Count > 0)
            {
                IGridControlService gridService = this.ServiceContainer.GetService<IGridControlService>("VhuGridService");
                gridService.PrintGrid(link =>
                {
                    var linkList = new List<TemplatedLink>();

                    var r = new SimpleLink(ResourceHelper.GetResource<DataTemplate>("VhuTransactionVolumeReportHeaderTemplate"), 1);
                    r.CreateDetail += (s, e) => e.Data = new
                    {
                        PublisherText = Captions.Ums_ShowSentPaymentOrder,
                        Alias = this.Account?.Alias,
                        Iban = this.Account?.IBAN,
                        Bank = this.Bank?.Name,
                    };
                    linkList.Add(r);

                    link.ReportFooterTemplate = null;
                    link.ReportFooterData = null;
                    linkList.Add(link);

                    return this.AddPrintTemplate(Captions.Ums_ShowSentPaymentOrder, linkList);


                }, false);
            }
            else
            {
                IGridControlService gridService = this.ServiceContainer.GetService<IGridControlService>("TransactionsGridService");
                gridService.PrintGrid(link =>
                {
                    // With selected bookings a clone is printed that holds only the selection, so
                    // the footer totals and end balance reflect those rows without touching this
                    // view model's own items.
                    var clone = (this.SelectedItemViewModels.Count > 0 ? (TransactionVolumeMainBaseViewModel)this.Clone() : this);

                    if(this.SelectedItemViewModels.Count > 0)
                    {
                        clone.itemViewModels = new ObservableRangeCollection<ITransactionVolumeItemViewModel>();
                        clone.ItemViewModels.AddRange(this.SelectedItemViewModels);
                    }
                    else
                    {
                        clone = this;
                    }

                    var linkList = new List<TemplatedLink>();

                    var r = new SimpleLink(ResourceHelper.GetResource<DataTemplate>("TransactionVolumeReportHeaderTemplate"), 1);
                    r.CreateDetail += (s, e) => e.Data = new
                    {
                        PublisherText = this.PrintDocumentTitle,
                        Alias = this.Account?.Alias,
                        Iban = this.Account?.IBAN,
                        Bank = this.Bank?.Name,
                        this.PeriodSelectionViewModel.StartDate,
                        this.PeriodSelectionViewModel.EndDate,
                    };
                    linkList.Add(r);

                    if(this.PrintDocumentStartEndSaldo == true)
                    {
                        link.ReportFooterTemplate = ResourceHelper.GetResource<DataTemplate>("TransactionVolumeReportFooterTemplate");

                        // The printed end balance is the start balance plus every printed row's
                        // signed amount, with null amounts counted as zero; start 500 with rows
                        // -120 and 80 gives 460. Without selection this overwrites EndSaldo of
                        // this view model.
                        decimal sum = clone.StartSaldo;
                        foreach(ITransactionVolumeItemViewModel a in clone.ItemViewModels)
                        {
                            sum += a.BetragVZ.GetValueOrDefault();
                        }

                        clone.EndSaldo = sum;

                        link.ReportFooterData = clone;
                    }
                    else
                    {
                        link.ReportFooterTemplate = null;
                        link.ReportFooterData = null;
                    }

                    linkList.Add(link);

                    return this.AddPrintTemplate(this.PrintDocumentTitle, linkList);


                }, false);
            }
        }

        /// <summary>
        /// Is called when the <see cref="ITransactionVolumeMainBaseViewModel.ItemViewModels"/> collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        protected void ItemViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added items get the ExpandedChanged handler and removed items lose it, so replaced
            // or removed rows no longer report back to this view model.
            this.ChangeExpandedChangeEventHandler(e.NewItems?.Cast<ITransactionVolumeItemViewModel>(), register: true);
            this.ChangeExpandedChangeEventHandler(e.OldItems?.Cast<ITransactionVolumeItemViewModel>(), register: false);
        }

        /// <summary>
        /// Changes the <see cref="ITransactionVolumeItemViewModelBase.ExpandedChanged"/> event handler on all <see cref="ITransactionVolumeMainBaseViewModel.ItemViewModels"/>.
        /// </summary>
        /// <param name="items">The <see cref="ITransactionVolumeItemViewModel"/> items.</param>
        /// <param name="register"><c>true</c> to register the event; <c>false</c> to unregister the event.</param>
        protected void ChangeExpandedChangeEventHandler(IEnumerable<ITransactionVolumeItemViewModel> items, bool register)
        {
            if(items != null)
            {
                foreach(var item in items)
                {
                    if(register == true)
                    {
                        item.ExpandedChanged += this.TransactionVolumeItemViewModel_ExpandedChanged;
                    }
                    else
                    {
                        item.ExpandedChanged -= this.TransactionVolumeItemViewModel_ExpandedChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Is called when the <see cref="ITransactionVolumeItemViewModel"/> is being expanded or collapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void TransactionVolumeItemViewModel_ExpandedChanged(object sender, EventArgs e)
        {
            ITransactionVolumeItemViewModel viewmodel = sender as ITransactionVolumeItemViewModel;
            if(viewmodel != null && viewmodel.IsExpanded)
            {
                // Expanding the grid row is delayed to Loaded priority so the grid has created the
                // row before ExpandRow runs.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.ServiceContainer.GetService<IGridControlService>().ExpandRow(viewmodel);
                    }), DispatcherPriority.Loaded);
            }

            // Every expand or collapse recalculates the all-rows state, including the null mixed
            // state.
            this.UpdateSplitEntriesVisibleState();
        }

        /// <summary>
        /// Is called when the <see cref="ITransactionVolumeGridViewModel"/> is being expanded or collapsed via double click as so <see cref="DetailRowDoubleClickCommand"/>.
        /// </summary>
        /// <param name="e">The <see cref="RowDoubleClickEventArgs"/> instance containing the event data.</param>
        protected void OnRowDoubleClick(RowDoubleClickEventArgs e)
        {
            // Negative row handles belong to group or special rows and hits outside a row are
            // ignored, so only a real data row opens the booking.
            if(e.HitInfo.InRow && e.HitInfo.RowHandle >= 0)
            {
                IoC.Get<IMainWindowViewModel>().ShowTransactionVolume(this, this.SortedItemViewModels, this.SelectedItemViewModel);
            }
        }

        /// <summary>
        /// Is called when the <see cref="ISplitEntryGridViewModel"/> is being double clicked as implemented in <see cref="DetailRowDoubleClickCommand"/>.
        /// </summary>
        /// <param name="e">The <see cref="RowDoubleClickEventArgs"/> instance containing the event data.</param>
        protected void OnDetailRowDoubleClick(RowDoubleClickEventArgs e)
        {
            // A split row opens its historical order only if it references one with a positive
            // history number.
            if(e.HitInfo.InRow && e.HitInfo.RowHandle >= 0 && this.SelectedDetailItemViewModel != null && this.SelectedDetailItemViewModel.HisLfdnr != null && this.SelectedDetailItemViewModel.HisLfdnr > 0)
            {
                this.OpenHistoricalOrderEditor(this.SelectedDetailItemViewModel.HisLfdnr.Value, this.SelectedDetailItemViewModel.Alias);
            }
        }

        /// <summary>
        /// Generates the custom summary for the <see cref="VhuGridViewModel"/> and other grids.
        /// </summary>
        /// <param name="e">The <see cref="CustomSummaryEventArgs"/> instance containing the event data.</param>
        protected virtual void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            GridSummaryItem si = e.Item as GridSummaryItem;
            // Only total summaries are computed; group summaries are left untouched.
            if(!e.IsTotalSummary) return;

            switch (e.SummaryProcess)
            {
                // DevExpress calls Start, then Calculate once per row, then Finalize, so both sums
                // are reset here for every summary item.
                case CustomSummaryProcess.Start:
                    this.sumInflow = 0;
                    this.sumOutflow = 0;
                    break;
                case CustomSummaryProcess.Calculate:
                    // Negative values add to outflows and zero or positive values to inflows; the
                    // field must be a decimal or the cast throws. For 100, -30 and -20, inflow is
                    // 100 and outflow -50.
                    if((decimal)e.FieldValue < 0)
                    {
                        this.sumOutflow += (decimal)e.FieldValue;
                    }
                    else
                    {
                        this.sumInflow += (decimal)e.FieldValue;
                    }
                    break;
                case CustomSummaryProcess.Finalize:
                    // The summary item's tag selects which sum is shown; other tags get no total
                    // value.
                    switch(si.Tag as string)
                    {
                        case "SumInflow":
                            e.TotalValue = this.sumInflow;
                            break;
                        case "SumOutflow":
                            e.TotalValue = this.sumOutflow;
                            break;
                    }
                    break;
            }
        }
    }
}
