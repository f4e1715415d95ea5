/*
 * Code-behind of the manual account entries matching control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.TransactionVolume
{
    public partial class ManualAccountEntriesMatchingView : UserControl
    {
        public ManualAccountEntriesMatchingView()
        {
            InitializeComponent();
        }
    }
}
