using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.POCO;
using ProfiCash.DueDateReminder.ViewModels;

namespace ProfiCash.DueDateReminder
{
    /// <summary>
    /// The list of due items with buttons to start Profi cash or to exit. The view model is the
    /// POCO subclass of MainViewModel, so its virtual properties notify and its services are
    /// injected.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = ViewModelSource.Create(() => new MainViewModel());
        }

        private void OnRowDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((MainViewModel)DataContext).OnRowDoubleClick();
        }
    }
}
