using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The non-visual pieces of the DevExpress stand-in that view-model logic runs through: commands
    /// and POCO view models (the reminder's MainViewModel is one).
    /// </summary>
    public class DevExpressStandInTests
    {
        public class PocoViewModel
        {
            public int Saved;

            public virtual string Name { get; set; }

            public virtual bool CanSaveNow { get; set; }

            public void Save()
            {
                Saved++;
            }

            public bool CanSave()
            {
                return CanSaveNow;
            }
        }

        [Fact]
        public void CommandRunsItsDelegateOnlyWhenItCanExecute()
        {
            var allowed = false;
            var runs = new List<string>();
            var command = new DelegateCommand(() => runs.Add("plain"), () => allowed);
            var typed = new DelegateCommand<string>(s => runs.Add(s), s => s != "no");

            command.Execute(null);
            Assert.False(command.CanExecute(null));
            allowed = true;
            command.Execute(null);
            typed.Execute("no");
            typed.Execute("yes");

            Assert.Equal(new[] { "plain", "yes" }, runs);
        }

        [Fact]
        public void PocoViewModelRaisesPropertyChangedAndOffersCommandsForItsMethods()
        {
            var viewModel = ViewModelSource.Create(() => new PocoViewModel());
            var changed = new List<string>();
            ((INotifyPropertyChanged)viewModel).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            viewModel.Name = "A";
            viewModel.Name = "A";
            viewModel.Name = "B";
            var saveCommand = (ICommand)viewModel.GetType().GetProperty("SaveCommand").GetValue(viewModel);
            saveCommand.Execute(null);
            viewModel.CanSaveNow = true;
            saveCommand.Execute(null);

            Assert.Equal(new[] { "Name", "Name", "CanSaveNow" }, changed);
            Assert.Equal("B", viewModel.Name);
            Assert.Equal(1, viewModel.Saved);
            Assert.IsAssignableFrom<ISupportServices>(viewModel);
        }
    }
}
