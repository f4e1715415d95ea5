/*
 * Code-behind of the ribbon backstage administration menu page; its constructor only loads the
 * XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Ribbon
{
    public partial class RibbonBackstageMenuAdministrationView : UserControl
    {
        public RibbonBackstageMenuAdministrationView()
        {
            InitializeComponent();
        }
    }
}
