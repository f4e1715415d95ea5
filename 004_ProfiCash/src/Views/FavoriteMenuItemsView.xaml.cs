using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    public partial class FavoriteMenuItemsView : UserControl
    {
        public FavoriteMenuItemsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The remove command takes the favourite as the source of a routed event, a bar button
        /// item whose DataContext is the favourite, as a ribbon item shows it.
        /// </summary>
        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            var item = new BarButtonItem { DataContext = ((FrameworkElement)sender).DataContext };
            (DataContext as FavoriteMenuItemsViewModel)?.RemoveItemCommand.Execute(new RoutedEventArgs(e.RoutedEvent, item));
        }
    }
}
