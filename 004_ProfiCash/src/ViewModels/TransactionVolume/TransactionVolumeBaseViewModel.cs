/*
 * Base for docked transaction volume views: it holds the account category, account, bank and
 * period selection, builds the main and detail grid column definitions, and prints the grid with a
 * report header. The constructor resolves the services; Init must be called afterwards and builds
 * the header first, which fills the categories, then the accounts of the first category, then
 * selects the first account, and builds the columns after that. Each account change looks up the
 * bank, may reset the period to the default dates and calls the derived LoadData unless updates
 * are paused. A period change also calls LoadData. Derived classes supply LoadData and may
 * override the default period, the day step and the column or header setup.
 */
namespace ProfiCash.ViewModels.TransactionVolume
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows;

    using Caliburn.Micro;

    using DevExpress.Data;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.CodeView;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.Settings;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.LayoutControl;
    using DevExpress.Xpf.Printing;

    using ProfiCash.Common;
    using ProfiCash.Common.Collections;
    using ProfiCash.Common.Resources;
    using ProfiCash.Converters;
    using ProfiCash.Helpers;
    using ProfiCash.Interfaces.Behaviors;
    using ProfiCash.Interfaces.Common;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.Base;
    using ProfiCash.Interfaces.Services.TransactionVolume;
    using ProfiCash.Interfaces.ViewModels;
    using ProfiCash.Interfaces.ViewModels.Base;
    using ProfiCash.Interfaces.ViewModels.TransactionVolume;
    using ProfiCash.Services;
    using ProfiCash.ViewModels.Base;

    using IConfigurationService = ProfiCash.Interfaces.Services.IConfigurationService;
    using ISettingsService = ProfiCash.Interfaces.Services.ISettingsService;

    public abstract class TransactionVolumeBaseViewModel : DockingViewModel, ITransactionVolumeBaseViewModel, ILoadDataViewModel
    {
        /// <summary>
        /// Together with actualMaxWidth, this value only grows through its setter; smaller values
        /// are ignored.
        /// </summary>
        protected double labelMinWidth;
        protected double actualMaxWidth;
        protected ObservableCollection<IColumnInfo> columns;
        protected ObservableRangeCollection<ITransactionVolumeItemViewModel> itemViewModels;
        protected readonly IApplicantAccountService applicantAccountService;
        protected readonly IBankService bankService;
        protected readonly ITransactionVolumeService transactionVolumeService;
        protected IApplicantAccount account;
        protected string accountCategory;
        protected ObservableCollection<string> applicantAccountCategories;
        protected ObservableCollection<IApplicantAccount> applicantAccounts;
        protected IBank bank;
        protected ObservableCollection<IColumnInfo> detailColumns;

        /// <summary>
        /// Set at the end of Init; derived LoadData implementations can check it to skip loads
        /// requested while the header is still being set up.
        /// </summary>
        protected bool isInitialized;
        protected bool showLoadingPanel;
        /// <summary>
        /// While true, OnAccountChanged does not call LoadData; OnAccountCategoryChanging sets it
        /// while it rebuilds the account list.
        /// </summary>
        protected bool pauseItemUpdate;

        /// <summary>
        /// Read by ExecutePrintCommand: when true, the printout gets the footer template with this
        /// view model as its data.
        /// </summary>
        public bool PrintDocumentStartEndSaldo;
        public string PrintDocumentTitle;
        protected ObservableRangeCollection<ITransactionVolumeItemViewModel> sortedItemViewModels;
        protected IPeriodSelectionControlViewModel periodSelectionControlViewModel;

        /// <summary>
        /// Called on account changes (unless paused) and on period selection changes; derived
        /// classes fill ItemViewModels here.
        /// </summary>
        public abstract Task LoadData();

        /// <summary>
        /// Runs from the Account setter, which does not wait for it. Bank is looked up by the
        /// account's BLZ, or set to null when there is no account. The period is reset only while
        /// the current-period button is selected or the dates are in their initial state, so a
        /// period chosen by the user survives an account change.
        /// </summary>
        protected virtual async void OnAccountChanged()
        {
            Bank = Account != null ? bankService.GetByPK(Account.BLZ) : null;

            if (PeriodSelectionViewModel.IsButtonCurrentSelected || PeriodSelectionViewModel.IsDateInitialState)
            {
                var result = this.GetPeriodSelectionStartEndDates();
                // Item1 is the start date and Item2 the end date; the defaults are today and today
                // unless a derived class overrides GetPeriodSelectionStartEndDates.
                PeriodSelectionViewModel.InitializeDefault(result.Item1, result.Item2, 0);
            }

            if (pauseItemUpdate == false)
            {
                await this.LoadData();
            }
        }

        /// <summary>
        /// Lets a caller cancel the load started through ILoadDataHelper before starting another
        /// one.
        /// </summary>
        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        #region ViewModel properties

        public IApplicantAccount Account
        {
            get
            {
                return account;
            }
            set
            {
                // For this interface type the comparison is by reference, so setting the same
                // account object again neither reloads nor raises notifications.
                if (account != value)
                {
                    account = value;
                    // Bank and the period are updated before the Account, IBAN and WKZ
                    // notifications are raised; IBAN and WKZ are raised too because they are
                    // computed from Account.
                    this.OnAccountChanged();

                    this.RaisePropertyChanged(() => Account);
                    this.RaisePropertyChanged(() => IBAN);
                    this.RaisePropertyChanged(() => WKZ);
                }
            }
        }

        public string AccountCategory
        {
            get
            {
                return accountCategory;
            }
            set
            {
                // Setting a new category rebuilds the account list and selects its first account
                // before the AccountCategory notification is raised.
                if (accountCategory != value)
                {
                    accountCategory = value;
                    this.OnAccountCategoryChanging(accountCategory);
                    this.RaisePropertyChanged(() => AccountCategory);
                }
            }
        }

        public bool ShowLoadingPanel
        {
            get
            {
                return showLoadingPanel;
            }
            set
            {
                // No equality check here, so the notification is raised even when the value stays
                // the same.
                showLoadingPanel = value;
                this.RaisePropertyChanged(() => this.ShowLoadingPanel);
            }
        }

        public double LabelMinWidth
        {
            get
            {
                return labelMinWidth;
            }
            set
            {
                // The value can only grow: with 100 stored, setting 80 is ignored and setting 120
                // stores 120 and notifies.
                if (labelMinWidth < value)
                {
                    labelMinWidth = value;
                    this.RaisePropertyChanged(() => LabelMinWidth);
                }
            }
        }

        public double ActualMaxWidth
        {
            get
            {
                return actualMaxWidth;
            }
            set
            {
                // A new maximum is also passed to LabelMinWidth, which takes it only if it is
                // larger than its own value.
                if (actualMaxWidth < value)
                {
                    actualMaxWidth = value;
                    this.LabelMinWidth = actualMaxWidth;
                    this.RaisePropertyChanged(() => ActualMaxWidth);
                }
            }
        }

        public IPeriodSelectionControlViewModel PeriodSelectionViewModel
        {
            get
            {
                return periodSelectionControlViewModel;
            }
            set
            {
                // InitializeHeader assigns a new instance here; OnAccountChanged, the print header
                // and derived loads read its dates.
                periodSelectionControlViewModel = value;
                this.RaisePropertyChanged(() => this.PeriodSelectionViewModel);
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
                // object.Equals is used so that two nulls count as equal and a null on one side
                // does not throw.
                if (object.Equals(bank, value) == false)
                {
                    bank = value;
                    this.RaisePropertyChanged(() => this.Bank);
                }
            }
        }

        public string IBAN
        {
            get
            {
                var result = string.Empty;
                // Returns an empty string when there is no account or its IBAN is null or empty.
                if (string.IsNullOrEmpty(Account?.IBAN) == false)
                {
                    // The IBAN is uppercased and its spaces are removed before grouping.
                    result = Account?.IBAN.ToUpper().Replace(" ", string.Empty);
                    // Grouping is applied only when the text starts with two letters followed by a
                    // letter or digit; otherwise the uppercased text without spaces is returned.
                    if (Regex.IsMatch(result, "^[A-Z]{2}[A-Z0-9]"))
                    {
                        // A space is inserted after every four characters and the trailing space
                        // is trimmed: "ab12cd34ef" becomes "AB12CD34EF" and then "AB12 CD34 EF".
                        result = Regex.Replace(result, ".{4}", "$0 ").Trim();
                    }
                }

                return result;
            }
        }

        public virtual string WKZ
        {
            get
            {
                // Null when no account is selected; derived classes may override it.
                return Account?.WKZ;
            }
        }

        public ObservableCollection<IApplicantAccount> ApplicantAccounts
        {
            get
            {
                // These collection getters create their collection on first access, so callers
                // never get null.
                return applicantAccounts ?? (applicantAccounts = new ObservableCollection<IApplicantAccount>());
            }
        }

        public ObservableCollection<string> ApplicantAccountCategories
        {
            get
            {
                return applicantAccountCategories ?? (applicantAccountCategories = new ObservableCollection<string>());
            }
        }

        public ObservableRangeCollection<ITransactionVolumeItemViewModel> SortedItemViewModels
        {
            get
            {
                return sortedItemViewModels ?? (sortedItemViewModels = new ObservableRangeCollection<ITransactionVolumeItemViewModel>());
            }
        }

        public ObservableRangeCollection<ITransactionVolumeItemViewModel> ItemViewModels
        {
            get
            {
                return itemViewModels ?? (itemViewModels = new ObservableRangeCollection<ITransactionVolumeItemViewModel>());
            }
        }

        public ObservableCollection<IColumnInfo> Columns
        {
            get
            {
                return columns ?? (columns = new ObservableCollection<IColumnInfo>());
            }
        }

        public ObservableCollection<IColumnInfo> DetailColumns
        {
            get
            {
                return detailColumns ?? (detailColumns = new ObservableCollection<IColumnInfo>());
            }
        }
        #endregion

        /// <summary>
        /// The main service is passed in by the derived class; the account and bank services are
        /// resolved from the IoC container.
        /// </summary>
        public TransactionVolumeBaseViewModel(string title, ITransactionVolumeService mainService)
            : base(Guid.Empty, title, Dock.Client, System.Windows.Controls.Orientation.Horizontal)
        {
            transactionVolumeService = mainService;
            applicantAccountService = IoC.Get<IApplicantAccountService>();
            bankService = IoC.Get<IBankService>();
        }

        public virtual void Init()
        {
            // The header must be built first: it creates PeriodSelectionViewModel, which the
            // account change triggered by the category selection reads.
            this.InitializeHeader();
            this.InitializeColumns();

            // Set last, so the load requested by the first account selection during
            // InitializeHeader happens while this is still false.
            isInitialized = true;
        }

        protected virtual void InitializeColumns()
        {
            // Both lists are cleared first, so a repeated call rebuilds the columns instead of
            // appending to them.
            Columns.Clear();
            DetailColumns.Clear();

            var translationService = IoC.Get<ITranslationService>();
            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            // The user's setting decides whether the two category columns exist at all in both
            // grids.
            var categoriesEnabled = settings.IsCategoriesEnabled();

            // The order of this list is the column order in the grid.
            var propertyNames = new List<string>
                                    {
                                        "BuDat",
                                        "ValDat",
                                        "Feld_28",
                                        "Name",
                                        "Zusatz",
                                        "BuText",
                                        "Purpose",
                                        "BetragVZ",
                                        "WKZ",
                                        "AKTO",
                                        "Kategorie",
                                        "UKategorie",
                                        "Info",
                                        "Ref_E2E",
                                        "PurpCode",
                                        "U_Name",
                                        "U_Name_2"
                                    };

            if (!categoriesEnabled)
            {
                // Removal does not change the first entry, so BuDat stays the initial sort column
                // either way.
                propertyNames.Remove("Kategorie");
                propertyNames.Remove("UKategorie");
            }

            // Only the first column gets SortIndex 0 with ascending order; every other column gets
            // -1 and no sort order, so the grid starts sorted by BuDat.
            var firstProperty = propertyNames.First();

            propertyNames.ForEach(
                x =>
                {
                    // One ColumnInfo is created per property name; each setting that varies by
                    // column is chosen by a lambda that is called at once with the name.
                    Columns.Add(
                        new ColumnInfo
                            {
                                FieldName = x,
                                Header = translationService.GetCaption("Ums", x),
                                SortIndex = x == firstProperty ? 0 : -1,
                                SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    x != "BetragVZ" ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                MaskType =
                                    new Func<string, MaskType>(columnName =>
                                     {
                                         // The two date columns get a date mask and BetragVZ a
                                         // regular expression mask; the Mask switch below supplies
                                         // the matching mask string, and other columns have no
                                         // mask.
                                         switch (columnName)
                                         {
                                             case "BuDat":
                                             case "ValDat":
                                                 {
                                                     return MaskType.DateTime;
                                                 }
                                             case "BetragVZ":
                                                 {
                                                     return MaskType.RegEx;
                                                 }
                                             default:
                                                 {
                                                     return MaskType.None;
                                                 }
                                         }
                                     })(x),
                                Mask =
                                    new Func<string, string>(columnName =>
                                     {
                                         switch (columnName)
                                         {
                                             case "BuDat":
                                             case "ValDat":
                                                 {
                                                     return FormatStrings.DateMask;
                                                 }
                                             case "BetragVZ":
                                                 {
                                                     return FormatStrings.AmountMask;
                                                 }
                                             default:
                                                 {
                                                     return null;
                                                 }
                                         }
                                     })(x),
                                Converter = x == "AKTO" ? new IbanToFormattedIban() : null,
                                MinWidth =
                                    new Func<string, double>(columnName =>
                                     {
                                         // Minimum widths in pixels: AKTO, BetragVZ and the
                                         // default are 80, the dates 60, WKZ and Feld_28 50.
                                         switch (columnName)
                                         {
                                             case "AKTO":
                                             case "BetragVZ":
                                                 {
                                                     return 80;
                                                 }
                                             case "BuDat":
                                             case "ValDat":
                                                 {
                                                     return 60;
                                                 }
                                             case "WKZ":
                                             case "Feld_28":
                                                 {
                                                     return 50;
                                                 }
                                             default:
                                                 return 80;
                                         }
                                     })(x),
                                Width =
                                    new Func<string, GridColumnWidth>(columnName =>
                                     {
                                         // Eleven columns get fixed pixel widths; Name, Zusatz,
                                         // BuText, Purpose, U_Name and U_Name_2 fall to the
                                         // default of one star each and share the remaining width
                                         // equally.
                                         switch (columnName)
                                         {
                                             case "AKTO":
                                                 return new GridColumnWidth(160, GridColumnUnitType.Pixel);
                                             case "Ref_E2E":
                                             case "PurpCode":
                                                 return new GridColumnWidth(140, GridColumnUnitType.Pixel);
                                             case "Info":
                                             case "Kategorie":
                                             case "UKategorie":
                                                 return new GridColumnWidth(120, GridColumnUnitType.Pixel);
                                             case "BetragVZ":
                                             case "BuDat":
                                             case "ValDat":
                                                 return new GridColumnWidth(80, GridColumnUnitType.Pixel);
                                             case "WKZ":
                                                 return new GridColumnWidth(70, GridColumnUnitType.Pixel);
                                             case "Feld_28":
                                                 return new GridColumnWidth(50, GridColumnUnitType.Pixel);
                                             default:
                                                 return new GridColumnWidth(1, GridColumnUnitType.Star);
                                         }
                                     })(x),
                                TextWrapping = TextWrapping.Wrap,
                                AcceptReturns = x == "Purpose",
                                CellStyleKey =
                                    new Func<string, string>(columnName =>
                                     {
                                         // Only BetragVZ and Purpose get a cell style key; the
                                         // print style switch below follows the same pattern with
                                         // separate print keys.
                                         switch (columnName)
                                         {
                                             case "BetragVZ":
                                                 {
                                                     return "AmountCellStyle";
                                                 }
                                             case "Purpose":
                                                 {
                                                     return "PurposeCellStyle";
                                                 }
                                             default:
                                                 {
                                                     return null;
                                                 }
                                         }
                                     })(x),
                                PrintCellStyleKey =
                                    new Func<string, string>(columnName =>
                                    {
                                        switch (columnName)
                                        {
                                            case "BetragVZ":
                                            {
                                                return "AmountPrintCellStyle";
                                            }
                                            case "Purpose":
                                            {
                                                return "PurposePrintCellStyle";
                                            }
                                            default:
                                            {
                                                return null;
                                            }
                                        }
                                    })(x),
                                GroupValueTemplateKey = "BankIdentifierGroupValueTemplate",
                                DisplayFormat = x == "BuDat" || x == "ValDat" ? FormatStrings.DateMask : null,
                                BestFit =
                                    new Func<string, BestFitMode>(columnName =>
                                        {
                                            // The dates, the amount and WKZ are best-fitted over
                                            // all rows; the other columns are measured over the
                                            // visible rows only.
                                            switch (columnName)
                                            {
                                                case "BuDat":
                                                case "ValDat":
                                                case "BetragVZ":
                                                case "WKZ":
                                                        {
                                                            return BestFitMode.AllRows;
                                                        }
                                                default:
                                                        {
                                                            return BestFitMode.VisibleRows;
                                                        }
                                            }
                                        })(x),
                                IsVisible =
                                    new Predicate<string>(columnName =>
                                        {
                                            // These seven columns are created but start hidden;
                                            // all others start visible.
                                            switch (columnName)
                                            {
                                                case "Ref_E2E":
                                                case "AKTO":
                                                case "Info":
                                                case "Kategorie":
                                                case "UKategorie":
                                                case "PurpCode":
                                                case "Zusatz":
                                                    return false;
                                                default:
                                                    {
                                                        return true;
                                                    }
                                            }
                                        })(x),
                            });
            });

            // The detail grid has its own shorter column list; Info is first with or without
            // categories, so it is always the initial ascending sort column there.
            propertyNames = new List<string> { "Info", "Kategorie", "UKategorie", "BetragVZ", "WKZ" };
            if (!categoriesEnabled)
            {
                propertyNames.Remove("Kategorie");
                propertyNames.Remove("UKategorie");
            }

            firstProperty = propertyNames.First();
            propertyNames.ForEach(
                x =>
                {
                    // Detail columns do not wrap, have a minimum width of 50, are best-fitted over
                    // all rows, and only BetragVZ gets a mask and cell styles.
                    this.DetailColumns.Add(
                        new ColumnInfo
                            {
                                FieldName = x,
                                Header = translationService.GetCaption("Ums", x),
                                SortIndex = x == firstProperty ? 0 : -1,
                                SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    x != "BetragVZ" ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width =
                                    new Func<string, GridColumnWidth>(columnName =>
                                     {
                                         switch (columnName)
                                         {
                                             case "BetragVZ":
                                                 {
                                                     return new GridColumnWidth(80, GridColumnUnitType.Pixel);
                                                 }
                                             case "WKZ":
                                                 {
                                                     return new GridColumnWidth(70, GridColumnUnitType.Pixel);
                                                 }
                                             default:
                                                 {
                                                     return new GridColumnWidth(1, GridColumnUnitType.Star);
                                                 }
                                         }
                                     })(x),
                                MinWidth = 50,
                                MaskType = x == "BetragVZ" ? MaskType.RegEx : MaskType.None,
                                Mask = x == "BetragVZ" ? FormatStrings.AmountMask : null,
                                TextWrapping = TextWrapping.NoWrap,
                                AcceptReturns = false,
                                CellStyleKey = x == "BetragVZ" ? "AmountDetailCellStyle" : null,
                                PrintCellStyleKey = x == "BetragVZ" ? "AmountDetailPrintCellStyle" : null,
                                FixedWidth = false,
                                BestFit = BestFitMode.AllRows
                            });
                });
        }

        protected virtual void InitializeHeader()
        {
            // Must be assigned before AccountCategory below, because that assignment leads to
            // OnAccountChanged, which reads PeriodSelectionViewModel.
            PeriodSelectionViewModel = IoC.Get<IPeriodSelectionControlViewModel>();
            // With the current-period button selected, the first account change resets the period
            // to GetPeriodSelectionStartEndDates.
            PeriodSelectionViewModel.IsButtonCurrentSelected = true;
            PeriodSelectionViewModel.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
            PeriodSelectionViewModel.StepDayCallback = StepDayCallback;
            ApplicantAccountCategories.AddRange(this.applicantAccountService.GetAllCategories().OrderBy(x => x));
            // Selecting the first category loads its accounts and selects the first account. With
            // no categories the value stays null, the setter sees no change, and no account is
            // selected.
            AccountCategory = ApplicantAccountCategories.FirstOrDefault();
        }

        protected virtual Tuple<DateTime, DateTime> GetPeriodSelectionStartEndDates()
        {
            // Default period is today to today; derived classes may return another range.
            return new Tuple<DateTime, DateTime>(DateTime.Today, DateTime.Today);
        }

        protected virtual DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            // Next moves one day forward; any other direction moves one day back.
            return currentDate.AddDays(direction == StepDirection.Next ? 1 : -1);
        }

        protected virtual void OnAccountCategoryChanging(string newValue)
        {
            // LoadData is suppressed only while the list is cleared and refilled; the flag is
            // reset before Account is assigned, so that assignment can load.
            pauseItemUpdate = true; // add range heavy workload
            this.ApplicantAccounts.Clear();
            var result = this.transactionVolumeService.GetEligibleAccounts(newValue);
            // Accounts are shown in ascending order of Nr.
            this.ApplicantAccounts.AddRange(result.OrderBy(x => x.Nr));
            pauseItemUpdate = false;
            // An empty list sets Account to null. If the first account is the same object as the
            // current one, the setter does nothing and no reload happens.
            this.Account = this.ApplicantAccounts.FirstOrDefault();
        }

        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>()
                .PrintGrid(link =>
                    {
                        // The printout is built from two links in order: a header link, then the
                        // grid link passed in.
                        var result = new List<TemplatedLink>();
                        var headerLink = new SimpleLink(ResourceHelper.GetResource<DataTemplate>("TransactionVolumeReportHeaderTemplate"), 1);
                        headerLink.CreateDetail += (s, e) =>
                            {
                                // The header data is created when the link requests its detail, so
                                // it shows the title, account alias, unformatted IBAN, bank name
                                // and period dates as they are at print time.
                                e.Data =
                                    new
                                    {
                                        Title = this.PrintDocumentTitle,
                                        Account = this.Account?.Alias,
                                        IBAN = this.Account?.IBAN,
                                        Bank = Bank?.Name,
                                        StartDate = this.PeriodSelectionViewModel.StartDate,
                                        EndDate = this.PeriodSelectionViewModel.EndDate,
                                    };
                            };

                        result.Add(headerLink);

                        // The footer is set or cleared on each print, so a setting from an earlier
                        // print does not carry over to this one.
                        if (PrintDocumentStartEndSaldo)
                        {
                            link.ReportFooterTemplate = ResourceHelper.GetResource<DataTemplate>("TransactionVolumeReportFooterTemplate");
                            link.ReportFooterData = this;
                        }
                        else
                        {
                            link.ReportFooterTemplate = null;
                            link.ReportFooterData = null;
                        }

                        result.Add(link);
                        // Both links are passed together with the print title to AddPrintTemplate,
                        // whose result is returned to PrintGrid.
                        return this.AddPrintTemplate(this.PrintDocumentTitle, result);
                    }, false);
        }

        protected virtual async void PeriodSelectionViewModel_SelectionUpdated(object sender, EventArgs e)
        {
            // Period changes always reload; unlike OnAccountChanged, this handler does not check
            // pauseItemUpdate.
            await this.LoadData();
        }
    }
}
