/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class CreditorIdentifierMaintenanceView : UserControl
    {
        public CreditorIdentifierMaintenanceView()
        {
            InitializeComponent();
        }
    }
}
