using System;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Controls;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The period picker of the turnover lists, the order history and the request-to-pay grids:
    /// their screens reload on SelectionUpdated and read StartDate and EndDate.
    /// </summary>
    public class PeriodSelectionTests
    {
        [Fact]
        public void MonthChoiceAndStep_SetThePeriodAndAnnounceItOnce()
        {
            var vm = new PeriodSelectionControlViewModel();
            vm.InitializeDefault(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 30);
            Assert.True(vm.IsDateInitialState);
            var updates = 0;
            vm.SelectionUpdated += (s, e) => updates++;

            // December has not begun yet unless this is December: then it is last year's.
            vm.IsButtonDecemberSelected = true;
            var year = DateTime.Today.Month == 12 ? DateTime.Today.Year : DateTime.Today.Year - 1;
            Assert.Equal(new DateTime(year, 12, 1), vm.StartDate);
            Assert.Equal(new DateTime(year, 12, 31), vm.EndDate);
            Assert.Equal(1, updates);
            Assert.False(vm.IsDateInitialState || vm.IsButtonCurrentSelected);

            // A step lands where the screen's callback says and shows the 30 days up to there.
            vm.StepDayCallback = (date, direction) => date.AddDays(direction == StepDirection.Next ? 30 : -30);
            vm.StepDayCommand.Execute(StepDirection.Previous);
            Assert.Equal(new DateTime(2024, 3, 1), vm.Current);
            Assert.Equal(new DateTime(2024, 1, 31), vm.StartDate);
            Assert.Equal(new DateTime(2024, 3, 1), vm.EndDate);
            Assert.True(vm.IsButtonCurrentSelected && !vm.IsButtonDecemberSelected);
            Assert.Equal(2, updates);
        }
    }
}
