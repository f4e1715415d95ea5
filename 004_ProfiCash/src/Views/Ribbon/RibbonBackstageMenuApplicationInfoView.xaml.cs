/*
 * Code-behind of the ribbon backstage application info page; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Ribbon
{
    public partial class RibbonBackstageMenuApplicationInfoView : UserControl
    {
        public RibbonBackstageMenuApplicationInfoView()
        {
            InitializeComponent();
        }
    }
}
