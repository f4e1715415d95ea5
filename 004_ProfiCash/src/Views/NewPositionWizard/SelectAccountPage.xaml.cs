/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.NewPositionWizard
{
    public partial class SelectAccountPage : UserControl
    {
        public SelectAccountPage()
        {
            InitializeComponent();
        }
    }
}
