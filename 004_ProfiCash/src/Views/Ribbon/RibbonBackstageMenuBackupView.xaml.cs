/*
 * Code-behind of the ribbon backstage backup page; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Ribbon
{
    public partial class RibbonBackstageMenuBackupView : UserControl
    {
        public RibbonBackstageMenuBackupView()
        {
            InitializeComponent();
        }
    }
}
