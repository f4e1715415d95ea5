/*
 * Code-behind of the ribbon backstage dashboard page; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Ribbon
{
    public partial class RibbonBackstageMenuDashboardView : UserControl
    {
        public RibbonBackstageMenuDashboardView()
        {
            InitializeComponent();
        }
    }
}
