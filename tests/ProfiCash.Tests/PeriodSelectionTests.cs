using System;
using System.Threading;
using System.Threading.Tasks;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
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

        private sealed class Screen : ILoadDataViewModel
        {
            public bool ShowLoadingPanel { get; set; }
            public Task LoadData() => Task.CompletedTask;
            public Task AbortLoading() => ILoadDataHelper.AbortLoading(this);
        }

        [Fact]
        public async Task TwoQuickReloads_WaitForTheRunningLoad_AndBothLoad()
        {
            var screen = new Screen();
            var running = new TaskCompletionSource<bool>();
            var loads = 0;
            var first = screen.LoadData(tks => running.Task);

            // Both reloads cancel the running load and wait for it to end before loading.
            var second = screen.LoadData(tks => Task.Run(() => Interlocked.Increment(ref loads)));
            var third = screen.LoadData(tks => Task.Run(() => Interlocked.Increment(ref loads)));
            running.SetResult(true);

            var all = Task.WhenAll(first, second, third);
            Assert.Same(all, await Task.WhenAny(all, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Equal(2, loads);
        }
    }
}
