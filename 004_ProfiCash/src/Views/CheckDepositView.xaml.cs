/*
 * WPF user control code-behind whose constructor only loads the XAML-defined content; it holds no
 * logic.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    using ProfiCash.ViewModels;

    /// <summary>
    /// Interaction logic for CheckDepositView.xaml
    /// </summary>
    public partial class CheckDepositView : UserControl
    {
        public CheckDepositView()
        {
            InitializeComponent();
        }
    }
}
