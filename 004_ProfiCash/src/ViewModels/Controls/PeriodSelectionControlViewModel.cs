namespace ProfiCash.ViewModels.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Input;

    using DevExpress.Mvvm;

    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.ViewModels;
    using ProfiCash.ViewModels.Base;

    /// <summary>
    /// The period picker above the turnover lists, the order history and the request-to-pay grids.
    /// One choice is selected at a time: the current period (the day Current, or the
    /// stepDateRange days up to it), one of the last three years, one month (the most recent one
    /// of that name that has begun), or free dates typed into StartDate and EndDate. Each screen
    /// has its own instance.
    /// </summary>
    [IoCRegistration(typeof(IPeriodSelectionControlViewModel), IoCInstantiationType.MultiInstance)]
    public class PeriodSelectionControlViewModel : PropertyChangedBase, IPeriodSelectionControlViewModel
    {
        #region Fields

        /// <summary>
        /// January to December keep the numbers of their months.
        /// </summary>
        private enum Period
        {
            None = 0,
            January = 1,
            February,
            March,
            April,
            May,
            June,
            July,
            August,
            September,
            October,
            November,
            December,
            Current,
            CurrentYear,
            PreviousYear,
            PenultimateYear
        }

        private Period selected;
        private DateTime current = DateTime.Today;
        private DateTime startDate = DateTime.Today;
        private DateTime endDate = DateTime.Today;
        private int stepDateRange;
        private bool isDateInitialState;
        private bool stepDayButtonsVisible = true;
        private ICommand dateInputKeyPressCommand;
        private ICommand stepDayCommand;

        #endregion

        public event EventHandler SelectionUpdated;

        #region Dates

        /// <summary>
        /// The date the current period ends on and the step buttons move from. While the current
        /// choice is selected, a new value moves the period with it.
        /// </summary>
        public DateTime Current
        {
            get { return this.current; }
            set
            {
                this.current = value;
                this.RaisePropertyChanged(() => this.Current);
                if (this.selected == Period.Current)
                {
                    this.ApplySelection();
                }
            }
        }

        /// <summary>
        /// A typed date makes the period a free one: no button stays selected. The new period is
        /// announced by DateInputKeyPressCommand (Enter in a date field).
        /// </summary>
        public DateTime StartDate
        {
            get { return this.startDate; }
            set
            {
                if (this.Set(ref this.startDate, value))
                {
                    this.OnDateTyped();
                }
            }
        }

        public DateTime EndDate
        {
            get { return this.endDate; }
            set
            {
                if (this.Set(ref this.endDate, value))
                {
                    this.OnDateTyped();
                }
            }
        }

        /// <summary>
        /// True from InitializeDefault until the user chooses a period.
        /// </summary>
        public bool IsDateInitialState
        {
            get { return this.isDateInitialState; }
            set { this.Set(ref this.isDateInitialState, value); }
        }

        #endregion

        #region Buttons

        public bool IsButtonCurrentSelected { get { return this.selected == Period.Current; } set { this.Select(Period.Current, value); } }

        public bool IsButtonCurrentYearSelected { get { return this.selected == Period.CurrentYear; } set { this.Select(Period.CurrentYear, value); } }

        public bool IsButtonPreviousYearSelected { get { return this.selected == Period.PreviousYear; } set { this.Select(Period.PreviousYear, value); } }

        public bool IsButtonPenultimateYearSelected { get { return this.selected == Period.PenultimateYear; } set { this.Select(Period.PenultimateYear, value); } }

        public bool IsButtonJanuarySelected { get { return this.selected == Period.January; } set { this.Select(Period.January, value); } }

        public bool IsButtonFebruarySelected { get { return this.selected == Period.February; } set { this.Select(Period.February, value); } }

        public bool IsButtonMarchSelected { get { return this.selected == Period.March; } set { this.Select(Period.March, value); } }

        public bool IsButtonAprilSelected { get { return this.selected == Period.April; } set { this.Select(Period.April, value); } }

        public bool IsButtonMaySelected { get { return this.selected == Period.May; } set { this.Select(Period.May, value); } }

        public bool IsButtonJuneSelected { get { return this.selected == Period.June; } set { this.Select(Period.June, value); } }

        public bool IsButtonJulySelected { get { return this.selected == Period.July; } set { this.Select(Period.July, value); } }

        public bool IsButtonAugustSelected { get { return this.selected == Period.August; } set { this.Select(Period.August, value); } }

        public bool IsButtonSeptemberSelected { get { return this.selected == Period.September; } set { this.Select(Period.September, value); } }

        public bool IsButtonOctoberSelected { get { return this.selected == Period.October; } set { this.Select(Period.October, value); } }

        public bool IsButtonNovemberSelected { get { return this.selected == Period.November; } set { this.Select(Period.November, value); } }

        public bool IsButtonDecemberSelected { get { return this.selected == Period.December; } set { this.Select(Period.December, value); } }

        public string ButtonCurrentYearLabel => DateTime.Today.Year.ToString(CultureInfo.CurrentCulture);

        public string ButtonPreviousYearLabel => (DateTime.Today.Year - 1).ToString(CultureInfo.CurrentCulture);

        public string ButtonPenultimateYearLabel => (DateTime.Today.Year - 2).ToString(CultureInfo.CurrentCulture);

        #endregion

        #region Stepping

        /// <summary>
        /// Enter in a date field: the typed period is announced.
        /// </summary>
        public ICommand DateInputKeyPressCommand => this.dateInputKeyPressCommand ?? (this.dateInputKeyPressCommand = new DelegateCommand(this.RaiseSelectionUpdated));

        public ICommand StepDayCommand => this.stepDayCommand ?? (this.stepDayCommand = new DelegateCommand<StepDirection>(this.StepDay));

        public Func<DateTime, StepDirection, DateTime> StepDayCallback { get; set; }

        public bool StepDayButtonsVisible
        {
            get { return this.stepDayButtonsVisible; }
            set { this.Set(ref this.stepDayButtonsVisible, value); }
        }

        #endregion

        /// <summary>
        /// Sets the default period without changing the selected button; Current becomes its
        /// last day, and a step covers stepDateRange days up to the new Current.
        /// </summary>
        public void InitializeDefault(DateTime fromDate, DateTime toDate, int stepDateRange = 0)
        {
            this.stepDateRange = stepDateRange;
            this.current = toDate;
            this.RaisePropertyChanged(() => this.Current);
            this.IsDateInitialState = true;
            this.SetPeriod(fromDate, toDate);
        }

        private void StepDay(StepDirection direction)
        {
            // The caller decides where a step lands (next booking day, next order date, 30 days).
            this.current = this.StepDayCallback(this.current, direction);
            this.RaisePropertyChanged(() => this.Current);
            this.IsDateInitialState = false;
            this.selected = Period.Current;
            this.RaiseButtonsChanged();
            this.ApplySelection();
        }

        private void Select(Period period, bool value)
        {
            if (!value)
            {
                // A radio button that the newly checked one clears reports false: nothing else
                // changes.
                if (this.selected == period)
                {
                    this.selected = Period.None;
                    this.RaiseButtonsChanged();
                }

                return;
            }

            if (this.selected == period)
            {
                return;
            }

            this.selected = period;
            this.IsDateInitialState = false;
            this.RaiseButtonsChanged();
            this.ApplySelection();
        }

        private void ApplySelection()
        {
            var today = DateTime.Today;
            switch (this.selected)
            {
                case Period.None:
                    return;
                case Period.Current:
                    this.SetPeriod(this.current.AddDays(-this.stepDateRange), this.current);
                    return;
                case Period.CurrentYear:
                case Period.PreviousYear:
                case Period.PenultimateYear:
                    var year = today.Year - (this.selected - Period.CurrentYear);
                    this.SetPeriod(new DateTime(year, 1, 1), new DateTime(year, 12, 31));
                    return;
                default:
                    // A month that has not begun this year is last year's.
                    var month = (int)this.selected;
                    var first = new DateTime(month > today.Month ? today.Year - 1 : today.Year, month, 1);
                    this.SetPeriod(first, first.AddMonths(1).AddDays(-1));
                    return;
            }
        }

        private void SetPeriod(DateTime start, DateTime end)
        {
            if (this.startDate == start && this.endDate == end)
            {
                return;
            }

            this.startDate = start;
            this.endDate = end;
            this.RaisePropertyChanged(() => this.StartDate);
            this.RaisePropertyChanged(() => this.EndDate);
            this.RaiseSelectionUpdated();
        }

        private void OnDateTyped()
        {
            this.IsDateInitialState = false;
            if (this.selected != Period.None)
            {
                this.selected = Period.None;
                this.RaiseButtonsChanged();
            }
        }

        private void RaiseSelectionUpdated()
        {
            this.SelectionUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseButtonsChanged()
        {
            this.RaisePropertyChanged(() => this.IsButtonCurrentSelected);
            this.RaisePropertyChanged(() => this.IsButtonCurrentYearSelected);
            this.RaisePropertyChanged(() => this.IsButtonPreviousYearSelected);
            this.RaisePropertyChanged(() => this.IsButtonPenultimateYearSelected);
            this.RaisePropertyChanged(() => this.IsButtonJanuarySelected);
            this.RaisePropertyChanged(() => this.IsButtonFebruarySelected);
            this.RaisePropertyChanged(() => this.IsButtonMarchSelected);
            this.RaisePropertyChanged(() => this.IsButtonAprilSelected);
            this.RaisePropertyChanged(() => this.IsButtonMaySelected);
            this.RaisePropertyChanged(() => this.IsButtonJuneSelected);
            this.RaisePropertyChanged(() => this.IsButtonJulySelected);
            this.RaisePropertyChanged(() => this.IsButtonAugustSelected);
            this.RaisePropertyChanged(() => this.IsButtonSeptemberSelected);
            this.RaisePropertyChanged(() => this.IsButtonOctoberSelected);
            this.RaisePropertyChanged(() => this.IsButtonNovemberSelected);
            this.RaisePropertyChanged(() => this.IsButtonDecemberSelected);
        }
    }
}
