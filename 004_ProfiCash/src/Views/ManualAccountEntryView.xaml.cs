/*
 * WPF user control code-behind with no state or handlers; constructing it loads the content
 * declared in its XAML file.
 */
using DevExpress.Xpf.LayoutControl;

namespace ProfiCash.Views
{
    using System.Windows.Controls;

    using DevExpress.Xpf.Printing;

    using ProfiCash.ViewModels;

    /// <summary>
    /// Interaction logic for ManualAccountEntryView.xaml
    /// </summary>
    public partial class ManualAccountEntryView : UserControl
    {
        public ManualAccountEntryView()
        {
            InitializeComponent();
        }
    }
}
