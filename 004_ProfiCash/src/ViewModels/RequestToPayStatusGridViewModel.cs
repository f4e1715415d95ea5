/*
 * Shows request-to-pay entries for one applicant account within a date period, excluding cancelled
 * requests and those not yet in a job. Category, account and period form a chain. Setting
 * AccountCategory reloads ApplicantAccounts and selects their first entry, while setting Account
 * looks up the bank, may reset the period and reloads the grid; a period update from the selection
 * control reloads as well. pauseItemUpdate suppresses the period-driven reload while these steps
 * adjust state. Init has to run before LoadData or any account change, because both dereference
 * PeriodSelectionViewModel. A turnover command opens a PDF preview of the turnover list for a
 * single paid row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Services;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IRequestToPayStatusGridViewModel), IoCInstantiationType.InstancePerDependency)]
    public class RequestToPayStatusGridViewModel : RequestToPayGridBaseViewModel, IRequestToPayStatusGridViewModel
    {
        protected ICommand showTurnoverCommand;
        /// <summary>
        /// While true, SelectionUpdated from the period control does not reload the grid;
        /// OnAccountChanged and OnAccountCategoryChanging toggle it around their own updates.
        /// </summary>
        protected bool pauseItemUpdate = false;
        /// <summary>
        /// bankName, bank and iBAN are written directly by LoadData and OnAccountChanged, bypassing
        /// the property setters; change notifications for BankName and IBAN come from the Account
        /// setter instead.
        /// </summary>
        string bankName;
        IBank bank;
        string iBAN;
        protected string accountCategory = null;
        protected IApplicantAccount account = null;
        protected IPeriodSelectionControlViewModel periodSelectionControlViewModel = null;
        protected ObservableRangeCollection<string> applicantAccountCategories = null;
        protected ObservableRangeCollection<IApplicantAccount> applicantAccounts = null;

        protected bool CanShowTurnover()
        {
            var selectedRtpItem = SelectedItemViewModels.FirstOrDefault();
            // Enabled only when exactly one row is selected and its status is PAID, for
            // example two selected rows leave it disabled.
            return (SelectedItemViewModels.Count == 1 && selectedRtpItem != null) ? selectedRtpItem.Status == RequestToPayStatus.PAID.ToString() : false;
        }

        /// <summary>
        /// Created on first access and then reused; DelegateCommand uses CanShowTurnover as its
        /// can-execute check.
        /// </summary>
        public ICommand ShowTurnoverCommand => showTurnoverCommand ?? (showTurnoverCommand = new DelegateCommand(showTurnover, CanShowTurnover));

        public bool IsUmsatzButtonDisabled { get; set; } = true;

        /// <summary>
        /// Returns without action when nothing is selected or the selected row has no turnover.
        /// </summary>
        private async void showTurnover()
        {
            if (SelectedItemViewModel is null) return;

            if (SelectedItemViewModel.HasTurnover)
            {
                // The turnover document is built from the selected row's OrderId before the
                // preview tab is opened.
                var document = RequestToPayTurnoverHelper.CreateRtpTurnoverList(SelectedItemViewModel.OrderId);

                var mainWindowVm = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
                // The first callback sets the tab title and the second loads the prepared document
                // into the preview view model; a new GUID string is passed on every call.
                await mainWindowVm.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                {
                    vm.DisplayName = TabLimitHelper.GetTabTitle("Zahlungsanforderung/Umsatz");
                }, (vm, exists) =>
                {
                    vm.LoadData(document);
                }, Guid.NewGuid().ToString());

            }
        }

        #region Constructor

        /// <summary>
        /// Subscribes the inherited GlobalItemChanged handler to both the service and the global
        /// registry under "IRequestToPay"; unlike the history grid it leaves the grid localizer
        /// untouched.
        /// </summary>
        public RequestToPayStatusGridViewModel(IRequestToPayService requestToPayService)
            : base(Captions.RequestToPayEntriesCaption)
        {
            this.requestToPayService = requestToPayService;

            IsDetailVisible = false;

            requestToPayService.AddNotifyListener(GlobalItemChanged);
            var changedRegistry = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            changedRegistry.AddListener(GlobalItemChanged, "IRequestToPay");
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Both the default period (today minus 30 days to today plus 30 days) and each step of the
        /// period control use this 30-day size.
        /// </summary>
        private readonly int STEPDATERANGE = 30;

        /// <summary>
        /// The setter stores the value without raising a change notification; bindings learn of
        /// changes through the notifications raised in the Account setter.
        /// </summary>
        public string BankName
        {
            get
            {
                return bankName;
            }
            set
            {
                if (bankName != value)
                {
                    bankName = value;
                }
            }
        }

        public IBank Bank
        {
            get
            {
                return bank;
            }

            set
            {
                // Compared with Equals, so an equal but different IBank instance does not replace
                // the stored one.
                if (!Equals(bank, value))
                {
                    bank = value;
                }
            }
        }
        public string IBAN
        {
            get
            {
                return iBAN;
            }
            set
            {
                if (iBAN != value)
                {
                    iBAN = value;
                }
            }
        }

        /// <summary>
        /// The value is stored before OnAccountCategoryChanging runs, so the account reload sees
        /// the new category. The property notification is raised only after the account list has
        /// been rebuilt and the first account selected.
        /// </summary>
        public string AccountCategory
        {
            get
            {
                return accountCategory;
            }
            set
            {
                if (accountCategory != value)
                {
                    accountCategory = value;
                    OnAccountCategoryChanging(accountCategory);
                    RaisePropertyChanged(() => AccountCategory);
                }
            }
        }

        /// <summary>
        /// Compared by reference. OnAccountChanged is async void and sets bank, bankName and iBAN
        /// before its first await, so the IBAN and BankName notifications below already carry the
        /// new account's values while the reload may still be running.
        /// </summary>
        public IApplicantAccount Account
        {
            get
            {
                return account;
            }
            set
            {
                if (account != value)
                {
                    account = value;
                    OnAccountChanged();
                    RaisePropertyChanged(() => Account);
                    RaisePropertyChanged(() => IBAN);
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        public IPeriodSelectionControlViewModel PeriodSelectionViewModel
        {
            get
            {
                return periodSelectionControlViewModel;
            }
            // No equality check: every assignment raises the notification, even the same instance.
            set
            {
                periodSelectionControlViewModel = value;
                RaisePropertyChanged(() => PeriodSelectionViewModel);
            }
        }

        /// <summary>
        /// Both collections are created on first access, so callers always get a non-null
        /// collection.
        /// </summary>
        public ObservableRangeCollection<string> ApplicantAccountCategories => applicantAccountCategories ?? (applicantAccountCategories = new ObservableRangeCollection<string>());

        public ObservableRangeCollection<IApplicantAccount> ApplicantAccounts => applicantAccounts ?? (applicantAccounts = new ObservableRangeCollection<IApplicantAccount>());

        #endregion Properties

        #region Initialization

        public void Init()
        {
            InitializePeriodSelection();
        }

        /// <summary>
        /// The period control is created only once; later calls leave the existing one and its
        /// event subscription unchanged.
        /// </summary>
        protected void InitializePeriodSelection()
        {
            if (PeriodSelectionViewModel == null)
            {
                PeriodSelectionViewModel = Caliburn.Micro.IoC.Get<IPeriodSelectionControlViewModel>();
                var period = GetPeriodSelectionStartEndDates();
                // InitializeDefault runs before the SelectionUpdated handler is attached, so
                // setting the default period cannot trigger a load from here.
                PeriodSelectionViewModel.InitializeDefault(period.Item1, period.Item2, STEPDATERANGE);
                PeriodSelectionViewModel.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
                PeriodSelectionViewModel.StepDayCallback = StepDayCallback;
            }
        }

        public override async System.Threading.Tasks.Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<IRequestToPayItemViewModel>();

                // Fills the category list only while no accounts are loaded. Setting
                // AccountCategory to the first sorted category cascades into
                // OnAccountCategoryChanging and the Account setter, whose OnAccountChanged starts
                // a LoadData of its own. If there are no categories, FirstOrDefault yields null,
                // which equals the initial value, so the setter does nothing and no account is
                // chosen.
                if (ApplicantAccounts is null || ApplicantAccounts?.Count == 0 || ApplicantAccountCategories is null)
                {
                    var applicantAccountService = Caliburn.Micro.IoC.Get<IApplicantAccountService>();

                    ApplicantAccountCategories.Clear();
                    ApplicantAccountCategories.AddRange(applicantAccountService.GetAllCategories().OrderBy(x => x));

                    AccountCategory = ApplicantAccountCategories.FirstOrDefault();

                    // Re-reads into the backing fields the values OnAccountChanged may have just
                    // stored, without raising notifications.
                    bankName = bank?.Name;
                    iBAN = Account?.IBAN;
                }

                // As in the history grid, querying and building item view models happen off the
                // calling thread with the load's cancellation token, and the collection is
                // replaced only after the await.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Filters by the selected period and the account alias; a null Account passes
                    // a null alias, and what that means is up to the service. Cancelled requests
                    // are excluded as well as those not yet in a job.
                    var items = requestToPayService.Filter(PeriodSelectionViewModel.StartDate, PeriodSelectionViewModel.EndDate, Account?.Alias, tks.Token)
                        .Where(rtpOrder => rtpOrder.Status != RequestToPayStatus.CANCELLED.ToString() && rtpOrder.Status != RequestToPayStatus.ORDERCREATED.ToString());

                    items.ForEach(x =>
                    {
                        var itemVm = Caliburn.Micro.IoC.Get<IRequestToPayItemViewModel>();
                        itemVm.InitFromModel(x);
                        itemVm.Parent = this;
                        models.Add(itemVm);
                    });
                }, tks.Token);

                var gridService = ServiceContainer.GetService<IGridControlService>();

                // Without a grid service the replacement still happens, just outside the
                // BeginEdit/EndEdit bracket; an empty result leaves the selection null.
                gridService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridService?.EndEdit();
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        /// <summary>
        /// Same layout scheme as the history grid, but the field list adds HasTurnover, and fifteen
        /// fields start visible, including UpdateDatum, UpdateZeit and HasTurnover.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();

            var settingsService = Caliburn.Micro.IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            var showCustomerId = settings.IsCustomerIdEnabled();

            var translationService = Caliburn.Micro.IoC.Get<ITranslationService>();
            var columns = new List<string>
            {
                "LfdNr", "AAlias", "ABLZ", "AKtoNr", "ZAlias", "ZName", "ZBLZ", "ZKtoNr", "ZIBAN", "WKZ", "E2e_ref", "Zweck1", "Zweck2", "Zweck3", "Zweck4", "Abldat", "Zahldat",
                "Belegname", "Belegpath", "Zahlart", "Status", "Betrag", "JobNr", "UpdateDatum", "UpdateZeit", "TurnoverNumber", "OrderId", "HasTurnover", "ErstDatum"
            };

            if (!showCustomerId)
            {
                columns.Remove("ZAlias");
            }

            var sumColumns = new List<string> { "Betrag" };

            // LfdNr stays first whether or not ZAlias is removed, so it is the only column sorted
            // (index 0, ascending).
            var firstColumnName = columns.First();

            foreach (var column in columns)
            {
                // Style keys differ by output: HasTurnover uses CheckmarkCellStyle on screen and
                // CheckmarkTextCellStyle in print, Status uses StatusCellStyle and
                // StatusPrintCellStyle, and Betrag the amount styles in both.
                Columns.Add(new ColumnInfo()
                {
                    FieldName = column,
                    Header = translationService.GetCaption("RTP", column),
                    SortIndex = (column == firstColumnName) ? 0 : -1,
                    SortOrder = (column == firstColumnName) ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = sumColumns.Contains(column) ? "AmountDetailCellStyle" : ((column == "HasTurnover") ? "CheckmarkCellStyle" : ((column == "Status") ? "StatusCellStyle" : null)),
                    PrintCellStyleKey = sumColumns.Contains(column) ? "AmountDetailPrintCellStyle" : ((column == "HasTurnover") ? "CheckmarkTextCellStyle" : ((column == "Status") ? "StatusPrintCellStyle" : null)),
                    MaskType = getMaskType(column),
                    Mask = getMask(column),
                    Converter = getConverter(column),
                    EditSettingsHorizontalAlignment = sumColumns.Contains(column) ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = sumColumns.Contains(column) ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Pixel),
                    MinWidth = (column == "Status") ? 100 : 50,
                    IsVisible = (
                        column == "AAlias"
                        || column == "ZAlias"
                        || column == "Zweck1"
                        || column == "Abldat"
                        || column == "Status"
                        || column == "Betrag"
                        || column == "ZName"
                        || column == "ZIBAN"
                        || column == "WKZ"
                        || column == "E2e_ref"
                        || column == "Zahldat"
                        || column == "UpdateDatum"
                        || column == "HasTurnover"
                        || column == "UpdateZeit"
                        || column == "ErstDatum"
                    )
                });
            }
        }

        #endregion Initialization

        #region Protected

        protected override void OnRowClick()
        {
            // With exactly one row selected the flag becomes TurnoverNumber > 0, for example 3
            // gives true and 0 gives false. With no row or several rows selected it is true. The
            // value is stored in a plain auto-property.
            IsUmsatzButtonDisabled = SelectedItemViewModel != null && SelectedItemViewModels.Count == 1 ? SelectedItemViewModel.TurnoverNumber > 0 : true;
        }

        protected override void OnRowDoubleClick()
        {
            OpenRequestToPay();
        }

        protected virtual async void PeriodSelectionViewModel_SelectionUpdated(object sender, EventArgs e)
        {
            // Period changes made while pauseItemUpdate is set, for example during
            // OnAccountChanged's period reset, do not reload.
            if (!pauseItemUpdate)
            {
                await LoadData();
            }
        }

        protected virtual DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            // Next moves the date 30 days forward; any other direction moves it 30 days back.
            return currentDate.AddDays(direction == StepDirection.Next ? STEPDATERANGE : -1 * STEPDATERANGE);
        }

        protected virtual async void OnAccountChanged()
        {
            // A null account or a destroyed view model stops here, so bank, bankName, iBAN and the
            // grid rows keep their previous values.
            if (Account is null || IsDestroyed) return;

            // The caller's pause state is saved so that a change made inside an already paused
            // sequence does not reload.
            var oldPause = pauseItemUpdate;

            var bankService = Caliburn.Micro.IoC.Get<IBankService>();
            bank = Account  != null ? bankService.GetByPK(Account.BLZ) : null;
            bankName = bank?.Name;

            iBAN = Account?.IBAN;

            // The period is reset to the default window only when the "current" button is active
            // or the dates are still in their initial state; a user-chosen period is kept.
            if (PeriodSelectionViewModel.IsButtonCurrentSelected || PeriodSelectionViewModel.IsDateInitialState)
            {
                // Pausing around InitializeDefault stops a SelectionUpdated raised by the reset
                // from loading before the account-related fields are settled.
                pauseItemUpdate = true;

                var period = GetPeriodSelectionStartEndDates();
                PeriodSelectionViewModel.InitializeDefault(period.Item1, period.Item2, STEPDATERANGE);

                pauseItemUpdate = false;
            }

            // Restores the saved state. When OnAccountCategoryChanging sets Account, the pause is
            // already false, so exactly this call reloads.
            pauseItemUpdate = oldPause;
            if (!pauseItemUpdate)
            {
                await LoadData();
            }

        }

        protected virtual Tuple<DateTime, DateTime> GetPeriodSelectionStartEndDates()
        {
            // The window is centred on today, reaching STEPDATERANGE days back and forward.
            return new Tuple<DateTime, DateTime>(DateTime.Today.AddDays(-1 * STEPDATERANGE), DateTime.Today.AddDays(STEPDATERANGE));
        }


        protected virtual void OnAccountCategoryChanging(string newValue)
        {
            // Paused while the account list is rebuilt, sorted by Nr.
            pauseItemUpdate = true;

            var applicantAccountService = Caliburn.Micro.IoC.Get<IApplicantAccountService>();

            var accounts = applicantAccountService.GetByCategory(newValue);
            ApplicantAccounts.Clear();
            ApplicantAccounts.AddRange(accounts.OrderBy(x => x.Nr));

            pauseItemUpdate = false;

            // Picks the first account, or null for an empty category. Null makes OnAccountChanged
            // return early, so the grid keeps its old rows. Assigning the account that is already
            // selected changes nothing and causes no reload.
            Account = ApplicantAccounts.FirstOrDefault();

            pauseItemUpdate = false;
        }

        #endregion Protected

        #region Private

        /// <summary>
        /// Same mapping as the history grid: four date fields as DateTime, Betrag as Numeric,
        /// everything else None.
        /// </summary>
        private static MaskType getMaskType(string columnName)
        {
            switch (columnName)
            {
                case "Abldat":
                case "Zahldat":
                case "UpdateDatum":
                case "ErstDatum":
                    return MaskType.DateTime;
                case "Betrag":
                    return MaskType.Numeric;
                default:
                    return MaskType.None;
            }
        }

        /// <summary>
        /// Unlike the history grid, all four date fields get the date mask here, not only Abldat
        /// and Zahldat.
        /// </summary>
        private static string getMask(string columnName)
        {
            switch (columnName)
            {
                case "Betrag":
                    return FormatStrings.AmountMask;
                case "Abldat":
                case "Zahldat":
                case "UpdateDatum":
                case "ErstDatum":
                    return FormatStrings.DateMask;
                default:
                    return null;
            }
        }

        /// <summary>
        /// HasTurnover gets a BooleanToCheckmarkConverter and ZIBAN the IBAN formatter, each
        /// created anew per call.
        /// </summary>
        private static IValueConverter getConverter(string columnName)
        {
            switch (columnName)
            {
                case "ZIBAN":
                    return new IbanToFormattedIban();
                case "HasTurnover":
                    return new BooleanToCheckmarkConverter();
                default:
                    return null;
            }
        }

        #endregion Private
    }
}
