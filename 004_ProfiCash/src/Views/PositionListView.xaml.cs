using System.Windows;
using System.Windows.Controls;
using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für PositionListView.xaml
    /// </summary>
    public partial class PositionListView : UserControl
    {
        /// <summary>
        /// A layout-only shell for the payment item list. Keep it free of logic so the bound model
        /// owns it.
        /// </summary>
        public PositionListView()
        {
            InitializeComponent();
            Loaded += OnFirstLoaded;
        }

        /// <summary>
        /// The view model's RowClick counts the clicks a grid makes while it starts; this grid
        /// makes none, so the view's first load counts as its start, once: the docking panel
        /// reloads the view whenever its tabs are rebuilt or switched, and a reload is no click.
        /// </summary>
        private void OnFirstLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnFirstLoaded;
            (DataContext as PositionListViewModel)?.RowClickCommand.Execute(null);
        }
    }
}
