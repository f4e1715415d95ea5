/*
 * Contract for a period-selection control holding a Current date, a StartDate to EndDate range,
 * selection flags for shortcut buttons and support for stepping by day. Callers seed it with
 * InitializeDefault, bind the flags, year labels and commands to the control, and listen to
 * SelectionUpdated.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using System;
    using System.Windows.Input;

    using ProfiCash.Common;

    using ViewModels.Base;

    public interface IPeriodSelectionControlViewModel : IPropertyChangedBase
    {
        DateTime Current
        {
            get;
            set;
        }

        DateTime StartDate
        {
            get;
            set;
        }

        DateTime EndDate
        {
            get;
            set;
        }

        bool IsDateInitialState
        {
            get;
            set;
        }

        /// <summary>
        /// One flag per shortcut button: current, the three year buttons and each of the twelve
        /// months.
        /// </summary>
        bool IsButtonCurrentSelected
        {
            get;
            set;
        }

        bool IsButtonCurrentYearSelected
        {
            get;
            set;
        }

        bool IsButtonPreviousYearSelected
        {
            get;
            set;
        }

        bool IsButtonPenultimateYearSelected
        {
            get;
            set;
        }

        bool IsButtonJanuarySelected
        {
            get;
            set;
        }

        bool IsButtonFebruarySelected
        {
            get;
            set;
        }

        bool IsButtonMarchSelected
        {
            get;
            set;
        }

        bool IsButtonAprilSelected
        {
            get;
            set;
        }

        bool IsButtonMaySelected
        {
            get;
            set;
        }

        bool IsButtonJuneSelected
        {
            get;
            set;
        }

        bool IsButtonJulySelected
        {
            get;
            set;
        }

        bool IsButtonAugustSelected
        {
            get;
            set;
        }

        bool IsButtonSeptemberSelected
        {
            get;
            set;
        }

        bool IsButtonOctoberSelected
        {
            get;
            set;
        }

        bool IsButtonNovemberSelected
        {
            get;
            set;
        }

        bool IsButtonDecemberSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only display texts for the three year buttons.
        /// </summary>
        string ButtonCurrentYearLabel
        {
            get;
        }

        string ButtonPreviousYearLabel
        {
            get;
        }

        string ButtonPenultimateYearLabel
        {
            get;
        }

        /// <summary>
        /// Command bound to key presses in the date input.
        /// </summary>
        ICommand DateInputKeyPressCommand
        {
            get;
        }

        ICommand StepDayCommand
        {
            get;
        }

        /// <summary>
        /// Supplies the stepped date: given a date and a StepDirection it returns the new DateTime,
        /// so the stepping rule can be plugged in from outside.
        /// </summary>
        Func<DateTime, StepDirection, DateTime> StepDayCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Shows or hides the buttons that drive StepDayCommand.
        /// </summary>
        bool StepDayButtonsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Raised when the selection has been updated.
        /// </summary>
        event EventHandler SelectionUpdated;

        /// <summary>
        /// Sets the initial range from fromDate to toDate; stepDateRange is 0 when omitted.
        /// </summary>
        void InitializeDefault(DateTime fromDate, DateTime toDate, int stepDateRange = 0);
    }
}
