using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class FavoriteMenuItemsView : UserControl
    {
        public FavoriteMenuItemsView()
        {
            InitializeComponent();
        }
    }
}
