/*
 * A view model for a read-only grid of depot entries, one row per holding, for accounts returned
 * by the account service for the KTO_WERTPAPIER account type. LoadData fills the account list
 * once, then loads and sorts the rows of the selected account on a background task and puts them
 * into the grid in one batch. It then sums the rows into header totals: current value, purchase
 * price, absolute change and percentage change. Changing SelectedAccount after the first load, or
 * a matching change notification from either service, reloads the rows. The same header values
 * feed the header section of the printout, and OnClosed unregisters the listeners that the
 * constructor added.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using IoC = Caliburn.Micro.IoC;

namespace ProfiCash.ViewModels
{
    #region Editor

    [IoCRegistration(typeof(IDepotinformationEditorViewModel), IoCInstantiationType.NEW)]
    public class DepotinformationEditorViewModel : BaseEditorViewModel<IDepotinformationItemViewModel, IDepotinformation>, IDepotinformationEditorViewModel
    {
        #region Public Members

        public event EventHandler OnEditItemVisible;

        /// <summary>
        /// Stays false until the first LoadData has filled AccountList. Until then, setting
        /// SelectedAccount does not start a reload.
        /// </summary>
        private bool initialized = false;
        private decimal changeDisplay = 0m;
        private decimal changeSincePurchaseDisplay = 0m;
        private decimal wpBalanceTotal = 0m;
        private decimal purchasePriceTotal = 0m;
        private DateTime? balanceDate = null;
        private string accountNumber = null;
        private ObservableRangeCollection<IApplicantAccount> allAccounts = null;
        /// <summary>
        /// Created lazily on first access, so AccountList never returns null even before any load.
        /// </summary>
        public ObservableRangeCollection<IApplicantAccount> AccountList => allAccounts ?? (allAccounts = new ObservableRangeCollection<IApplicantAccount>());

        private IApplicantAccount selectedAccount = null;
        private string blz = null;
        public string BLZ { get { return blz; } set { if (blz != value) { blz = value; RaisePropertyChanged(() => BLZ); } } }
        public IApplicantAccount SelectedAccount
        {
            get
            {
                return selectedAccount;
            }
            set
            {
                if (value != selectedAccount)
                {
                    selectedAccount = value;
                    RaisePropertyChanged(() => SelectedAccount);

                    // During the first LoadData, initialized is still false when the first account
                    // is selected. This keeps that load from starting a second, nested reload.
                    if (initialized)
                    {
                        // The async lambda is started and not awaited, so the setter returns at
                        // once while the rows for the new account load in the background.
                        new Action(async () =>
                        {
                            await this.LoadData();
                        }).Invoke();
                    }
                }
            }
        }

        public decimal ChangeSincePurchaseDisplay { get { return changeSincePurchaseDisplay; } set { if (changeSincePurchaseDisplay != value) { changeSincePurchaseDisplay = value; RaisePropertyChanged(() => ChangeSincePurchaseDisplay); } } }
        public decimal ChangeDisplay { get { return changeDisplay; } set { if (changeDisplay != value) { changeDisplay = value; RaisePropertyChanged(() => ChangeDisplay); } } }
        public decimal WPBalanceTotal { get { return wpBalanceTotal; } set { if (wpBalanceTotal != value) { wpBalanceTotal = value; RaisePropertyChanged(() => WPBalanceTotal); } } }
        public decimal PurchasePriceTotal { get { return purchasePriceTotal; } set { if (purchasePriceTotal != value) { purchasePriceTotal = value; RaisePropertyChanged(() => PurchasePriceTotal); } } }

        public DateTime? BalanceDate { get { return balanceDate; } set { if (balanceDate != value) { balanceDate = value; RaisePropertyChanged(() => BalanceDate); } } }
        public string AccountNumber { get { return accountNumber; } set { if (accountNumber != value) { accountNumber = value; RaisePropertyChanged(() => AccountNumber); } } }

        #endregion Public Members

        #region Private Members

        private readonly IDepotinformationService depotinformationService;
        private readonly IApplicantAccountService applicantAccountService;

        private const string KTO_WERTPAPIER = "30";

        #endregion Private Members

        #region ctor

        /// <summary>
        /// Both services call GridDataChanged when their data changes. OnClosed removes these same
        /// handlers, so every editor instance must reach OnClosed to stop receiving notifications.
        /// </summary>
        public DepotinformationEditorViewModel(IDepotinformationService depotinformationService, IApplicantAccountService applicantAccountService) : base(Captions.RibbonButton_DepotinformationCaption)
        {
            this.depotinformationService = depotinformationService;
            this.depotinformationService.AddNotifyListener(GridDataChanged);
            this.applicantAccountService = applicantAccountService;
            this.applicantAccountService.AddNotifyListener(GridDataChanged);
            IsDetailVisible = false;
        }

        /// <summary>
        /// Only notifications whose property name is in S_NOTIFY_ALL cause a reload. The running
        /// load is aborted first, so two loads do not fill ItemViewModels at the same time.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Counts the matching accounts without opening the editor. When there are none, it shows a
        /// warning and throws DlgCreateException with NoAccounts, so the caller can cancel creating
        /// the dialog.
        /// </summary>
        public void CheckForAccounts()
        {
            var applicantAccounts = applicantAccountService.GetByKtoArt(KTO_WERTPAPIER);
            int count = applicantAccounts.Count();

            IMainWindowViewModel mainWindowViewModel = IoC.Get<IMainWindowViewModel>();

            if (count <= 0)
            {
                mainWindowViewModel.ShowMessageBox(Captions.WpdIdent_NoDepotsAvailableMessage,
                                                   Captions.ApplicationName,
                                                   MessageBoxButton.OK,
                                                   MessageBoxImage.Warning,
                                                   MessageBoxResult.OK);

                throw new DlgCreateException(DlgCreateExceptionErrorNr.NoAccounts);
            }
        }

        #endregion ctor

        #region Public Methods

        /// <summary>
        /// The whole body runs inside ILoadDataHelper.LoadData, which passes in tks. Its Token is
        /// given to the service calls and checked for each row, so AbortLoading can stop a load
        /// partway through.
        /// </summary>
        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                if (!initialized)
                {
                    // The account list is built only on the first load. Later reloads keep the
                    // user's current account selection.
                    AccountList.Clear();

                    //Alles Vorhandene Wertpapiere
                    IEnumerable<IApplicantAccount> accountList = null;

                    await Task.Run(() =>
                    {
                        var applicantAccounts = applicantAccountService.GetByKtoArt(KTO_WERTPAPIER, tks.Token);
                        // Accounts are ordered by Alias, and the first one in that order becomes
                        // the default selection.
                        accountList = applicantAccounts.OrderBy(x => x.Alias);
                    }, tks.Token);

                    // With no matching accounts, SelectedAccount stays null. The item query below
                    // is then skipped and the grid stays empty.
                    if (accountList != null && accountList.Any())
                    {
                        AccountList.AddRange(accountList);
                        SelectedAccount = AccountList.First();
                    }

                    initialized = true;
                }

                // Selection and rows are cleared before the new query, so a cancelled or failing
                // load leaves an empty grid rather than rows from the previous account.
                SelectedItemViewModel = null;
                ItemViewModels.Clear();

                //Holen der Depotinformation für das aktuell ausgewählte Kontop
                var itemViewModelList = new List<IDepotinformationItemViewModel>();
                IDepotinformationItemViewModel newItemViewModel = null;

                // Rows are built into a local list on the background task. They reach
                // ItemViewModels only after the task has finished.
                await Task.Run(() =>
                {
                    if (SelectedAccount != null)
                    {
                        // Depot entries are looked up by the selected account's Alias and sorted
                        // by WPNAME before they become item view models.
                        var depotinformationens = depotinformationService.GetByAlias(SelectedAccount.Alias, tks.Token);
                        var depotinformationensOrdered = depotinformationens.OrderBy(x => x.WPNAME);

                        depotinformationensOrdered.ForEach(x =>
                        {
                            // Checked before each row, so a cancellation stops the loop without
                            // building the remaining items.
                            tks.Token.ThrowIfCancellationRequested();
                            newItemViewModel = IoC.Get<IDepotinformationItemViewModel>();
                            newItemViewModel.InitFromModel(x);
                            newItemViewModel.Parent = this;

                            itemViewModelList.Add(newItemViewModel);
                        });
                    }
                }, tks.Token);

                // The service can be absent, for example before a grid is attached. Then the rows
                // are added without the BeginEdit and EndEdit bracket.
                var gridControlService = ServiceContainer.GetService<IGridControlService>();

                //Eventuell aktive Filterung "ausschalten"
                if (gridControlService != null)
                {
                    gridControlService.BeginEdit();
                }

                // All rows are added in one AddRange call between BeginEdit and EndEdit, rather
                // than one at a time.
                ItemViewModels.AddRange(itemViewModelList);

                //Eventuell aktive Filterung "wieder einschalten"
                if (gridControlService != null)
                {
                    gridControlService.EndEdit();
                }

                // Selects the first row, or null when the list is empty. SetHeaderInformation
                // reads this selection for the balance date, so the order of these two steps
                // matters.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();

                SetHeaderInformation();
            });
        }

        /// <summary>
        /// Rebuilds the column definitions from scratch. The order of the array below is the order
        /// of the grid columns.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();

            // The first entry, WPANZAHL, gets SortIndex 0 with ascending order; every other column
            // gets -1 and no sort. Reordering the array therefore changes the default sort column.
            string[] s =
            {
                "WPANZAHL", "WPNAME", "WPREFCODE", "WPKURS", "KURSWKZ",
                "WP_PURCHASE_PRICE", "WPWERT", "WPCHANGE_IN_EUR", "WPCHANGE_IN_PERCENT", "KURSDATUM",
            };

            string firstProperty = s.First();

            s.ForEach(x =>
            {
                // Headers come from the translation service under "WpdIdent" with underscores
                // removed. Every column is read-only. Price, value and change columns are
                // right-aligned, and WPKURS is masked with "f3", three decimals.
                Columns.Add(new ColumnInfo
                {
                    FieldName = x,
                    Header = translationService.GetCaption("WpdIdent", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,

                    EditSettingsHorizontalAlignment = x.Equals("WPWERT") ? EditSettingsHorizontalAlignment.Right :
                                             x.Equals("WPCHANGE_IN_EUR") ? EditSettingsHorizontalAlignment.Right :
                                             x.Equals("WP_PURCHASE_PRICE") ? EditSettingsHorizontalAlignment.Right :
                                             x.Equals("WPKURS") ? EditSettingsHorizontalAlignment.Right :
                                             x.Equals("WPCHANGE_IN_PERCENT") ? EditSettingsHorizontalAlignment.Right :
                                             EditSettingsHorizontalAlignment.Default,
                    Width = x.Equals("WPANZAHL") ? new GridColumnWidth(45, GridColumnUnitType.Pixel) :
                                             x.Equals("WPWERT") ? new GridColumnWidth(35, GridColumnUnitType.Pixel) :
                                             x.Equals("WPKURS") ? new GridColumnWidth(35, GridColumnUnitType.Pixel) :
                                             x.Equals("WP_PURCHASE_PRICE") ? new GridColumnWidth(35, GridColumnUnitType.Pixel) :
                                             x.Equals("WPCHANGE_IN_PERCENT") ? new GridColumnWidth(40, GridColumnUnitType.Pixel) :
                                             x.Equals("KURSDATUM") ? new GridColumnWidth(35, GridColumnUnitType.Pixel) :
                                             new GridColumnWidth(50, GridColumnUnitType.Pixel),

                    MaskType = x == "KURSDATUM" ? MaskType.DateTimeAdvancingCaret :
                               x == "WPWERT" ? MaskType.Numeric :
                               x == "WPCHANGE_IN_EUR" ? MaskType.Numeric :
                               x == "WP_PURCHASE_PRICE" ? MaskType.Numeric :
                               x == "WPKURS" ? MaskType.Numeric : MaskType.None,

                    Mask = x == "KURSDATUM" ? FormatStrings.DateMask :
                           x == "WPWERT" ? FormatStrings.AmountMask :
                           x == "WPCHANGE_IN_EUR" ? FormatStrings.AmountMask :
                           x == "WP_PURCHASE_PRICE" ? FormatStrings.AmountMask :
                           x == "WPKURS" ? "f3" : null,

                    DisplayFormat = x == "WPCHANGE_IN_PERCENT" ? FormatStrings.ChangedPercentageDisplayFormat : null,

                    MinWidth = 50,
                    CellStyleKey = x == "WPCHANGE_IN_EUR" || x == "WPCHANGE_IN_PERCENT" ? "AmountCellStyle" : null,
                    PrintCellStyleKey = x == "WPCHANGE_IN_EUR" ? "AmountPrintCellStyle" : x == "WPCHANGE_IN_PERCENT" ? "AmountPercentagePrintCellStyle" : null,
                });
            });
        }

        /// <summary>
        /// The event is raised with null sender and null arguments, so subscribers must not rely on
        /// either.
        /// </summary>
        protected override void Edit()
        {
            //Stammdaten erfassen zeigen
            base.Edit();

            //Das ist notwendig, weil sonst kann nicht sichergestellt werden, dass nach dem Pull auch der Slider einschwenkt
            //Durch behaviorService.PullProperties wird 'OnEditStarted' aufgerufen und dann wartet der Slider
            if (OnEditItemVisible != null)
            {
                OnEditItemVisible(null, null);
            }
        }

        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // The event is raised only if the base double-click handling has made the detail view
            // visible.
            if (IsDetailVisible == true)
            {
                //Das ist notwendig, weil sonst kann nicht sichergestellt werden, dass nach dem Pull auch der Slider einschwenkt
                //Durch behaviorService.PullProperties wird 'OnEditStarted' aufgerufen und dann wartet der Slider
                if (OnEditItemVisible != null)
                {
                    OnEditItemVisible(null, null);
                }
            }
        }

        /// <summary>
        /// Unregisters exactly the handlers that the constructor added. The native dialog is
        /// destroyed only when a DbContext exists.
        /// </summary>
        public override void OnClosed()
        {
            depotinformationService.RemoveNotifyListener(GridDataChanged);
            applicantAccountService.RemoveNotifyListener(GridDataChanged);
            DbContext?.dbNat.dlg_destroy(DbContext.window);
        }

        #endregion Public Methods

        #region Common Methods

        /// <summary>
        /// Does nothing when no account is selected. In that case the header keeps its previous
        /// values, including the totals.
        /// </summary>
        private void SetHeaderInformation()
        {
            if (SelectedAccount == null)
            {
                return;
            }

            BLZ = SelectedAccount.BLZ.ToString();
            AccountNumber = SelectedAccount.KtoNr.ToString();

            // The balance date is taken from the selected row's STICHTAG. Right after LoadData
            // that is the first row, and with no rows it is null.
            BalanceDate = SelectedItemViewModel != null ? SelectedItemViewModel.STICHTAG : null;
            ComputeHeaderInformation();
        }

        /// <summary>
        /// The totals are sums over all loaded rows, read through WPWERT.Value and KAUFSUMME.Value.
        /// For example, current 1200 and purchase 1000 give a change of 200 and a percentage of
        /// 20.00. A purchase total of 0 gives 0 percent instead of a division by zero. Math.Round
        /// to 2 places uses its default midpoint-to-even rule, so a third of the purchase becomes
        /// 33.33.
        /// </summary>
        private void ComputeHeaderInformation()
        {
            //Summe aktueller Wert
            var current = ItemViewModels.Sum(x => x.WPWERT.Value);

            //Summe Kaufpreise
            var purchasePrice = ItemViewModels.Sum(x => x.KAUFSUMME.Value);

            //Summe Veränderung seit Kauf
            var changeSincePurchase = current - purchasePrice;

            //Prozentuale Veränderung
            var change = (purchasePrice == 0.0m) ? 0.0m : Math.Round((changeSincePurchase / purchasePrice) * 100, 2);

            // All four values are set through their properties, so each one raises PropertyChanged
            // only if it actually changed.
            PurchasePriceTotal = purchasePrice;
            WPBalanceTotal = current;
            ChangeDisplay = change;
            ChangeSincePurchaseDisplay = changeSincePurchase;
        }

        #endregion Common Methods

        #region Printing

        /// <summary>
        /// Prints a header section followed by the grid. The header link is added to the list
        /// before the grid link, which puts it first in the document.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            IGridControlService printControlService = ServiceContainer.GetService<IGridControlService>();

            printControlService.PrintGrid((link) =>
            {
                List<TemplatedLink> links = new List<TemplatedLink>();
                SimpleLink simpleLink = new SimpleLink(ResourceHelper.GetResource<DataTemplate>("DepotInformationtHeaderTemplate"), 1);

                simpleLink.CreateDetail += (s, e) =>
                {
                    // The header data is taken when the detail is created, from
                    // SelectedAccount.Alias and the header properties as they stand at that
                    // moment.
                    e.Data = new { Name = SelectedAccount.Alias, BLZ = BLZ, AccountNumber = AccountNumber, WPBalanceTotal = WPBalanceTotal, BalanceDate = BalanceDate, PurchasePriceTotal = PurchasePriceTotal, ChangeSincePurchase = ChangeSincePurchaseDisplay, Change = ChangeDisplay };
                };

                links.Add(simpleLink);
                links.Add(link);

                return AddPrintTemplate(Captions.WpdIdent_Print_DocumentTitle, links);
            }, false);
        }

        #endregion Printing

        #region Common Methods

        /// <summary>
        /// The editor only displays depot entries, so creating new ones is rejected with an
        /// exception.
        /// </summary>
        public override void New()
        {
            throw new NotImplementedException("DepotinformationEditorViewModel does not support adding new items.");
        }

        /// <summary>
        /// Deleting is rejected in the same way, so the grid's delete command cannot remove depot
        /// entries.
        /// </summary>
        public override void DeleteModel(IDepotinformation model)
        {
            throw new NotImplementedException("DepotinformationEditorViewModel does not support deleting items.");
        }

        #endregion Common Methods
    }
    #endregion Editor
}
