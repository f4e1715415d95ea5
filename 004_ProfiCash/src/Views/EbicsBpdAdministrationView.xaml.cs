/*
 * User control code-behind with no behaviour beyond construction, which loads the content declared
 * in the matching XAML.
 */
using System.Windows.Controls;
using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for EbicsBpdAdministrationView.xaml
    /// </summary>
    public partial class EbicsBpdAdministrationView : UserControl
    {
        public EbicsBpdAdministrationView()
        {
            InitializeComponent();
        }

    }
}
