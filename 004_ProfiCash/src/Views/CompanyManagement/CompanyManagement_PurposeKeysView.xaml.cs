/*
 * Code-behind with no logic of its own; the constructor just loads the control's XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.CompanyManagement
{
    public partial class CompanyManagement_PurposeKeysView : UserControl
    {
        public CompanyManagement_PurposeKeysView()
        {
            InitializeComponent();
        }
    }
}
