/*
 * Code-behind of the ribbon backstage protocols page; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Ribbon
{
    public partial class RibbonBackstageMenuProtocolsView : UserControl
    {
        public RibbonBackstageMenuProtocolsView()
        {
            InitializeComponent();
        }
    }
}
